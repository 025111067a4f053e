// Stands in for Xamarin.Forms.Platform.Android: Forms.Init (registers the ExportRenderer renderers; Forms.Context is the activity), FormsAppCompatActivity (loads the Xamarin.Forms
// app and passes the activity's lifecycle and back key to it) and the renderers (ViewRenderer, EntryRenderer with its EditText) that Platform creates
// for the views of each page that appears.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Widget;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        /// <summary>The activity that called Init.</summary>
        public static Context Context { get; private set; }

        /// <summary>Registers the renderers that the loaded assemblies export ([assembly: ExportRenderer(element type, renderer type)]).</summary>
        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            foreach (var lc_Assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach (var lc_Export in lc_Assembly.GetCustomAttributesData().Where(a => a.AttributeType == typeof(ExportRendererAttribute)))
                {
                    Platform.Android.Platform.lc_Renderers[(Type)lc_Export.ConstructorArguments[0].Value] = (Type)lc_Export.ConstructorArguments[1].Value;
                }
            }
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public interface IVisualElementRenderer
    {
        void SetElement(VisualElement element);
    }

    public static class Platform
    {
        internal static readonly Dictionary<Type, Type> lc_Renderers = new Dictionary<Type, Type>() { [typeof(Entry)] = typeof(EntryRenderer) };
        static readonly BindableProperty RendererProperty = BindableProperty.CreateAttached("Renderer", typeof(IVisualElementRenderer), typeof(Platform), null);

        /// <summary>A page is shown: each view on it that has no renderer yet gets the one registered for it (a child page gets its own when it appears).</summary>
        internal static void CreateRenderers(Element element, Context context)
        {
            foreach (var lc_Child in element.LogicalChildren.Where(c => !(c is Page)))
            {
                if (lc_Child is VisualElement lc_View && lc_View.GetValue(RendererProperty) == null)
                {
                    lc_View.SetValue(RendererProperty, CreateRendererWithContext(lc_View, context));
                }
                CreateRenderers(lc_Child, context);
            }
        }

        /// <summary>The renderer registered for the element's type (or the nearest base type), attached to the element; null when none is.</summary>
        public static IVisualElementRenderer CreateRendererWithContext(VisualElement element, Context context)
        {
            for (var lc_Type = element.GetType(); lc_Type != null; lc_Type = lc_Type.BaseType)
            {
                if (lc_Renderers.TryGetValue(lc_Type, out var lc_Handler))
                {
                    var lc_Renderer = (IVisualElementRenderer)Activator.CreateInstance(lc_Handler, context);
                    lc_Renderer.SetElement(element);
                    return lc_Renderer;
                }
            }
            return null;
        }
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            this.OldElement = oldElement;
            this.NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public abstract class ViewRenderer<TView, TNative> : global::Android.Views.View, IVisualElementRenderer where TView : View where TNative : global::Android.Views.View
    {
        protected ViewRenderer(Context context)
        {
            this.Context = context;
        }

        public Context Context { get; }
        public TView Element { get; private set; }
        public TNative Control { get; private set; }

        public void SetElement(VisualElement element)
        {
            var lc_Old = this.Element;
            this.Element = (TView)element;
            this.OnElementChanged(new ElementChangedEventArgs<TView>(lc_Old, this.Element));
        }

        protected void SetNativeControl(TNative control)
        {
            this.Control = control;
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
        }
    }

    public class EntryRenderer : ViewRenderer<Entry, EditText>
    {
        public EntryRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            if (e.NewElement != null && this.Control == null)
            {
                this.SetNativeControl(new EditText(this.Context));
                // The entry takes the focus: an EditText that selects all on focus selects the whole text, and the renderer passes the selection to the entry.
                e.NewElement.Focused += (s, a) =>
                {
                    if (this.Control.SelectAllOnFocus)
                    {
                        this.Element.CursorPosition = 0;
                        this.Element.SelectionLength = this.Element.Text?.Length ?? 0;
                    }
                };
            }
            base.OnElementChanged(e);
        }
    }

    public class FormsAppCompatActivity : AndroidX.AppCompat.App.AppCompatActivity
    {
        Application lc_Application;
        bool lc_AppStarted;

        /// <summary>Makes the app the current one; the activity's OnStart that follows OnCreate starts it, as Xamarin.Forms does.</summary>
        protected void LoadApplication(Application application)
        {
            if (application == null)
            {
                throw new ArgumentNullException(nameof(application));
            }
            Application.Current = application;
            this.lc_Application = application;
            application.PageAppearing += (s, p) => Platform.CreateRenderers(p, this);
        }

        protected internal override void OnStart()
        {
            base.OnStart();
            if (this.lc_Application != null && !this.lc_AppStarted)
            {
                this.lc_AppStarted = true;
                Host.Start(this.lc_Application);
            }
        }

        protected internal override void OnRestart()
        {
            base.OnRestart();
            if (this.lc_Application != null)
            {
                Host.Resume();
            }
        }

        protected internal override void OnStop()
        {
            base.OnStop();
            if (this.lc_Application != null)
            {
                Host.Sleep();
            }
        }

        /// <summary>The back key goes to the app's pages first (OnBackButtonPressed, then pop); when none takes it, the activity finishes.</summary>
        public override void OnBackPressed()
        {
            if (this.lc_Application != null && Host.Back())
            {
                return;
            }
            base.OnBackPressed();
        }
    }
}
