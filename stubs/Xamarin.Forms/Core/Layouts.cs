// Stands in for Xamarin.Forms: layouts and content holders (Layout, Grid, StackLayout, ContentView, Frame, ScrollView, templated views) — children only, no measuring.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    /// <summary>Children of a layout: they become its logical children.</summary>
    internal class ElementCollection<T> : ObservableCollection<T> where T : Element
    {
        readonly Element prp_Owner;

        public ElementCollection(Element u_Owner)
        {
            this.prp_Owner = u_Owner;
        }

        protected override void InsertItem(int index, T item)
        {
            if (item == null) throw new ArgumentNullException("item");
            base.InsertItem(index, item);
            this.prp_Owner.InsertLogicalChild(index, item);
        }

        protected override void RemoveItem(int index)
        {
            T lc_Item = this[index];
            base.RemoveItem(index);
            this.prp_Owner.RemoveLogicalChild(lc_Item);
        }

        protected override void SetItem(int index, T item)
        {
            T lc_Old = this[index];
            base.SetItem(index, item);
            this.prp_Owner.RemoveLogicalChild(lc_Old);
            this.prp_Owner.InsertLogicalChild(index, item);
        }

        protected override void ClearItems()
        {
            List<T> lc_Old = new List<T>(this);
            base.ClearItems();
            foreach (T lc_Item in lc_Old) this.prp_Owner.RemoveLogicalChild(lc_Item);
        }
    }

    public abstract class Layout : View
    {
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create("Padding", typeof(Thickness), typeof(Layout), default(Thickness));
        public static readonly BindableProperty IsClippedToBoundsProperty = BindableProperty.Create("IsClippedToBounds", typeof(bool), typeof(Layout), false);
        public static readonly BindableProperty CascadeInputTransparentProperty = BindableProperty.Create("CascadeInputTransparent", typeof(bool), typeof(Layout), true);

        public Thickness Padding { get { return (Thickness)this.GetValue(PaddingProperty); } set { this.SetValue(PaddingProperty, value); } }
        public bool IsClippedToBounds { get { return (bool)this.GetValue(IsClippedToBoundsProperty); } set { this.SetValue(IsClippedToBoundsProperty, value); } }
        public bool CascadeInputTransparent { get { return (bool)this.GetValue(CascadeInputTransparentProperty); } set { this.SetValue(CascadeInputTransparentProperty, value); } }

        public event EventHandler LayoutChanged;

        /// <summary>
        /// In this stub, ForceLayout only raises LayoutChanged, and it does so every time. In
        /// Xamarin.Forms it sizes the layout again and positions the children, and the event
        /// follows from that.
        /// </summary>
        public void ForceLayout()
        {
            this.LayoutChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// This stub gives LayoutChildren an empty virtual body, so nothing is ever measured or
        /// arranged. In Xamarin.Forms this method is abstract on Layout, and each layout places its
        /// children here.
        /// </summary>
        protected virtual void LayoutChildren(double x, double y, double width, double height) { }
    }

    [ContentProperty("Children")]
    public abstract class Layout<T> : Layout where T : View
    {
        readonly ElementCollection<T> prp_Children;

        protected Layout()
        {
            this.prp_Children = new ElementCollection<T>(this);
        }

        public IList<T> Children
        {
            get { return this.prp_Children; }
        }
    }

    public sealed class StackLayout : Layout<View>
    {
        public static readonly BindableProperty OrientationProperty = BindableProperty.Create("Orientation", typeof(StackOrientation), typeof(StackLayout), StackOrientation.Vertical);
        public static readonly BindableProperty SpacingProperty = BindableProperty.Create("Spacing", typeof(double), typeof(StackLayout), 6.0);

        public StackOrientation Orientation { get { return (StackOrientation)this.GetValue(OrientationProperty); } set { this.SetValue(OrientationProperty, value); } }
        public double Spacing { get { return (double)this.GetValue(SpacingProperty); } set { this.SetValue(SpacingProperty, value); } }
    }

    #region ' Grid '

    public interface IDefinition
    {
        event EventHandler SizeChanged;
    }

    public sealed class RowDefinition : BindableObject, IDefinition
    {
        public static readonly BindableProperty HeightProperty = BindableProperty.Create("Height", typeof(GridLength), typeof(RowDefinition), GridLength.Star,
            propertyChanged: (b, o, n) => ((RowDefinition)b).SizeChanged?.Invoke(b, EventArgs.Empty));

        public RowDefinition() { }
        public RowDefinition(GridLength height) { this.Height = height; }

        public GridLength Height { get { return (GridLength)this.GetValue(HeightProperty); } set { this.SetValue(HeightProperty, value); } }
        public event EventHandler SizeChanged;
    }

    public sealed class ColumnDefinition : BindableObject, IDefinition
    {
        public static readonly BindableProperty WidthProperty = BindableProperty.Create("Width", typeof(GridLength), typeof(ColumnDefinition), GridLength.Star,
            propertyChanged: (b, o, n) => ((ColumnDefinition)b).SizeChanged?.Invoke(b, EventArgs.Empty));

        public ColumnDefinition() { }
        public ColumnDefinition(GridLength width) { this.Width = width; }

        public GridLength Width { get { return (GridLength)this.GetValue(WidthProperty); } set { this.SetValue(WidthProperty, value); } }
        public event EventHandler SizeChanged;
    }

    /// <summary>
    /// This stub collection is a plain ObservableCollection. It does not listen to the SizeChanged
    /// events of its items and has no ItemSizeChanged event. In Xamarin.Forms, changing a row
    /// height or column width is passed on through the collection so that the grid lays itself out
    /// again.
    /// </summary>
    public class DefinitionCollection<T> : ObservableCollection<T> where T : IDefinition
    {
    }

    public sealed class RowDefinitionCollection : DefinitionCollection<RowDefinition>
    {
    }

    public sealed class ColumnDefinitionCollection : DefinitionCollection<ColumnDefinition>
    {
    }

    public class Grid : Layout<View>
    {
        public static readonly BindableProperty RowProperty = BindableProperty.CreateAttached("Row", typeof(int), typeof(Grid), 0);
        public static readonly BindableProperty ColumnProperty = BindableProperty.CreateAttached("Column", typeof(int), typeof(Grid), 0);
        public static readonly BindableProperty RowSpanProperty = BindableProperty.CreateAttached("RowSpan", typeof(int), typeof(Grid), 1);
        public static readonly BindableProperty ColumnSpanProperty = BindableProperty.CreateAttached("ColumnSpan", typeof(int), typeof(Grid), 1);
        public static readonly BindableProperty RowSpacingProperty = BindableProperty.Create("RowSpacing", typeof(double), typeof(Grid), 6.0);
        public static readonly BindableProperty ColumnSpacingProperty = BindableProperty.Create("ColumnSpacing", typeof(double), typeof(Grid), 6.0);
        public static readonly BindableProperty RowDefinitionsProperty = BindableProperty.Create("RowDefinitions", typeof(RowDefinitionCollection), typeof(Grid), null,
            defaultValueCreator: b => new RowDefinitionCollection());
        public static readonly BindableProperty ColumnDefinitionsProperty = BindableProperty.Create("ColumnDefinitions", typeof(ColumnDefinitionCollection), typeof(Grid), null,
            defaultValueCreator: b => new ColumnDefinitionCollection());

        readonly GridElementCollection prp_GridChildren;

        public Grid()
        {
            this.prp_GridChildren = new GridElementCollection(this, (IList<View>)base.Children);
        }

        public new IGridList<View> Children
        {
            get { return this.prp_GridChildren; }
        }

        public double RowSpacing { get { return (double)this.GetValue(RowSpacingProperty); } set { this.SetValue(RowSpacingProperty, value); } }
        public double ColumnSpacing { get { return (double)this.GetValue(ColumnSpacingProperty); } set { this.SetValue(ColumnSpacingProperty, value); } }
        public RowDefinitionCollection RowDefinitions { get { return (RowDefinitionCollection)this.GetValue(RowDefinitionsProperty); } set { this.SetValue(RowDefinitionsProperty, value); } }
        public ColumnDefinitionCollection ColumnDefinitions { get { return (ColumnDefinitionCollection)this.GetValue(ColumnDefinitionsProperty); } set { this.SetValue(ColumnDefinitionsProperty, value); } }

        public static int GetRow(BindableObject bindable) { return (int)bindable.GetValue(RowProperty); }
        public static void SetRow(BindableObject bindable, int value) { bindable.SetValue(RowProperty, value); }
        public static int GetColumn(BindableObject bindable) { return (int)bindable.GetValue(ColumnProperty); }
        public static void SetColumn(BindableObject bindable, int value) { bindable.SetValue(ColumnProperty, value); }
        public static int GetRowSpan(BindableObject bindable) { return (int)bindable.GetValue(RowSpanProperty); }
        public static void SetRowSpan(BindableObject bindable, int value) { bindable.SetValue(RowSpanProperty, value); }
        public static int GetColumnSpan(BindableObject bindable) { return (int)bindable.GetValue(ColumnSpanProperty); }
        public static void SetColumnSpan(BindableObject bindable, int value) { bindable.SetValue(ColumnSpanProperty, value); }

        public interface IGridList<T> : IList<T> where T : View
        {
            void Add(View view, int left, int top);
            void Add(View view, int left, int right, int top, int bottom);
            void AddHorizontal(View view);
            void AddVertical(View view);
        }

        sealed class GridElementCollection : IGridList<View>
        {
            readonly Grid prp_Grid;
            readonly IList<View> prp_Inner;

            public GridElementCollection(Grid u_Grid, IList<View> u_Inner)
            {
                this.prp_Grid = u_Grid;
                this.prp_Inner = u_Inner;
            }

            /// <summary>
            /// This stub sets only the column and row, and it skips any range check. A view keeps
            /// any RowSpan or ColumnSpan it already had, and negative indexes are stored as given.
            /// Xamarin.Forms throws ArgumentOutOfRangeException for a negative left or top, and it
            /// sets both spans to 1.
            /// </summary>
            public void Add(View view, int left, int top)
            {
                SetColumn(view, left);
                SetRow(view, top);
                this.prp_Inner.Add(view);
            }

            /// <summary>
            /// Where right is not greater than left, or bottom is not greater than top, this stub
            /// quietly uses a span of 1. For example, left 3 and right 3 gives ColumnSpan 1.
            /// Xamarin.Forms throws ArgumentOutOfRangeException in those cases and for negative
            /// indexes.
            /// </summary>
            public void Add(View view, int left, int right, int top, int bottom)
            {
                SetColumn(view, left);
                SetRow(view, top);
                SetColumnSpan(view, Math.Max(1, right - left));
                SetRowSpan(view, Math.Max(1, bottom - top));
                this.prp_Inner.Add(view);
            }

            public void AddHorizontal(View view)
            {
                int lc_Column = 0;
                foreach (View lc_View in this.prp_Inner) lc_Column = Math.Max(lc_Column, GetColumn(lc_View) + GetColumnSpan(lc_View));
                this.Add(view, lc_Column, 0);
            }

            public void AddVertical(View view)
            {
                int lc_Row = 0;
                foreach (View lc_View in this.prp_Inner) lc_Row = Math.Max(lc_Row, GetRow(lc_View) + GetRowSpan(lc_View));
                this.Add(view, 0, lc_Row);
            }

            public View this[int index] { get { return this.prp_Inner[index]; } set { this.prp_Inner[index] = value; } }
            public int Count { get { return this.prp_Inner.Count; } }
            public bool IsReadOnly { get { return false; } }
            public void Add(View item) { this.prp_Inner.Add(item); }
            public void Clear() { this.prp_Inner.Clear(); }
            public bool Contains(View item) { return this.prp_Inner.Contains(item); }
            public void CopyTo(View[] array, int arrayIndex) { this.prp_Inner.CopyTo(array, arrayIndex); }
            public IEnumerator<View> GetEnumerator() { return this.prp_Inner.GetEnumerator(); }
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return this.prp_Inner.GetEnumerator(); }
            public int IndexOf(View item) { return this.prp_Inner.IndexOf(item); }
            public void Insert(int index, View item) { this.prp_Inner.Insert(index, item); }
            public bool Remove(View item) { return this.prp_Inner.Remove(item); }
            public void RemoveAt(int index) { this.prp_Inner.RemoveAt(index); }
        }
    }

    #endregion

    #region ' Templates and content '

    public class ElementTemplate : Internals.IDataTemplate
    {
        Func<object> prp_LoadTemplate;

        internal ElementTemplate()
        {
        }

        internal ElementTemplate(Type u_Type)
        {
            if (u_Type == null) throw new ArgumentNullException("type");
            this.prp_LoadTemplate = () => Activator.CreateInstance(u_Type);
        }

        internal ElementTemplate(Func<object> u_LoadTemplate)
        {
            if (u_LoadTemplate == null) throw new ArgumentNullException("loadTemplate");
            this.prp_LoadTemplate = u_LoadTemplate;
        }

        Func<object> Internals.IDataTemplate.LoadTemplate
        {
            get { return this.prp_LoadTemplate; }
            set { this.prp_LoadTemplate = value; }
        }

        public object CreateContent()
        {
            if (this.prp_LoadTemplate == null) throw new InvalidOperationException("LoadTemplate should not be null");
            if (this is DataTemplateSelector) throw new InvalidOperationException("Cannot call CreateContent directly on a DataTemplateSelector");
            return this.prp_LoadTemplate();
        }
    }

    public class ControlTemplate : ElementTemplate
    {
        public ControlTemplate() { }
        public ControlTemplate(Type type) : base(type) { }
        public ControlTemplate(Func<object> createTemplate) : base(createTemplate) { }
    }

    public class TemplatedView : Layout
    {
        public static readonly BindableProperty ControlTemplateProperty = BindableProperty.Create("ControlTemplate", typeof(ControlTemplate), typeof(TemplatedView), null,
            propertyChanged: (b, o, n) => ((TemplatedView)b).ApplyControlTemplate());

        public ControlTemplate ControlTemplate { get { return (ControlTemplate)this.GetValue(ControlTemplateProperty); } set { this.SetValue(ControlTemplateProperty, value); } }

        Element prp_TemplateRoot;

        internal Element TemplateRoot
        {
            get { return this.prp_TemplateRoot; }
        }

        /// <summary>What a ContentPresenter inside the template shows.</summary>
        internal virtual View PresentedContent
        {
            get { return null; }
        }

        internal void ApplyControlTemplate()
        {
            if (this.prp_TemplateRoot != null) this.RemoveLogicalChild(this.prp_TemplateRoot);
            this.prp_TemplateRoot = null;
            View lc_Presented = this.PresentedContent;
            if (this.ControlTemplate == null)
            {
                if (lc_Presented != null && lc_Presented.Parent is ContentPresenter) ((ContentPresenter)lc_Presented.Parent).Content = null;
                if (lc_Presented != null) this.AddLogicalChild(lc_Presented);
                return;
            }
            if (lc_Presented != null) this.RemoveLogicalChild(lc_Presented);
            this.prp_TemplateRoot = this.ControlTemplate.CreateContent() as Element;
            if (this.prp_TemplateRoot == null) return;
            this.AddLogicalChild(this.prp_TemplateRoot);
            this.PresentContent();
            this.OnApplyTemplate();
        }

        internal void PresentContent()
        {
            if (this.prp_TemplateRoot == null) return;
            ContentPresenter lc_Presenter = FindPresenter(this.prp_TemplateRoot);
            if (lc_Presenter != null) lc_Presenter.Content = this.PresentedContent;
        }

        static ContentPresenter FindPresenter(Element u_Element)
        {
            if (u_Element is ContentPresenter) return (ContentPresenter)u_Element;
            foreach (Element lc_Child in u_Element.LogicalChildren)
            {
                ContentPresenter lc_Found = FindPresenter(lc_Child);
                if (lc_Found != null) return lc_Found;
            }
            return null;
        }

        protected virtual void OnApplyTemplate() { }

        protected object GetTemplateChild(string name)
        {
            return this.prp_TemplateRoot == null ? null : this.prp_TemplateRoot.FindByName(name);
        }
    }

    [ContentProperty("Content")]
    public class ContentView : TemplatedView
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create("Content", typeof(View), typeof(ContentView), null,
            propertyChanged: (b, o, n) => ((ContentView)b).OnContentChanged((View)o, (View)n));

        public View Content { get { return (View)this.GetValue(ContentProperty); } set { this.SetValue(ContentProperty, value); } }

        internal override View PresentedContent
        {
            get { return this.Content; }
        }

        void OnContentChanged(View u_Old, View u_New)
        {
            if (u_Old != null)
            {
                this.RemoveLogicalChild(u_Old);
                if (u_Old.Parent is ContentPresenter) ((ContentPresenter)u_Old.Parent).Content = null;
            }
            if (u_New == null) return;
            if (this.TemplateRoot == null) this.AddLogicalChild(u_New);
            else this.PresentContent();
        }
    }

    [ContentProperty("Content")]
    public class ContentPresenter : Layout
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create("Content", typeof(View), typeof(ContentPresenter), null,
            propertyChanged: (b, o, n) =>
            {
                ContentPresenter lc_Presenter = (ContentPresenter)b;
                if (o != null) lc_Presenter.RemoveLogicalChild((View)o);
                if (n != null)
                {
                    Element lc_OldParent = ((View)n).Parent;
                    if (lc_OldParent != null && lc_OldParent != lc_Presenter) lc_OldParent.RemoveLogicalChild((View)n);
                    lc_Presenter.AddLogicalChild((View)n);
                }
            });

        public View Content { get { return (View)this.GetValue(ContentProperty); } set { this.SetValue(ContentProperty, value); } }
    }

    public class Frame : ContentView
    {
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create("BorderColor", typeof(Color), typeof(Frame), Color.Default);
        public static readonly BindableProperty OutlineColorProperty = BorderColorProperty;
        public static readonly BindableProperty HasShadowProperty = BindableProperty.Create("HasShadow", typeof(bool), typeof(Frame), true);
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create("CornerRadius", typeof(float), typeof(Frame), -1.0f);

        public Frame()
        {
            this.Padding = new Thickness(20);
        }

        public Color BorderColor { get { return (Color)this.GetValue(BorderColorProperty); } set { this.SetValue(BorderColorProperty, value); } }
        public Color OutlineColor { get { return this.BorderColor; } set { this.BorderColor = value; } }
        public bool HasShadow { get { return (bool)this.GetValue(HasShadowProperty); } set { this.SetValue(HasShadowProperty, value); } }
        public float CornerRadius { get { return (float)this.GetValue(CornerRadiusProperty); } set { this.SetValue(CornerRadiusProperty, value); } }
    }

    public class ScrolledEventArgs : EventArgs
    {
        public ScrolledEventArgs(double x, double y)
        {
            this.ScrollX = x;
            this.ScrollY = y;
        }

        public double ScrollX { get; private set; }
        public double ScrollY { get; private set; }
    }

    [ContentProperty("Content")]
    public class ScrollView : Layout
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create("Content", typeof(View), typeof(ScrollView), null,
            propertyChanged: (b, o, n) =>
            {
                if (o != null) ((ScrollView)b).RemoveLogicalChild((View)o);
                if (n != null) ((ScrollView)b).AddLogicalChild((View)n);
            });
        public static readonly BindableProperty OrientationProperty = BindableProperty.Create("Orientation", typeof(ScrollOrientation), typeof(ScrollView), ScrollOrientation.Vertical);
        public static readonly BindableProperty HorizontalScrollBarVisibilityProperty = BindableProperty.Create("HorizontalScrollBarVisibility", typeof(ScrollBarVisibility), typeof(ScrollView), ScrollBarVisibility.Default);
        public static readonly BindableProperty VerticalScrollBarVisibilityProperty = BindableProperty.Create("VerticalScrollBarVisibility", typeof(ScrollBarVisibility), typeof(ScrollView), ScrollBarVisibility.Default);

        public View Content { get { return (View)this.GetValue(ContentProperty); } set { this.SetValue(ContentProperty, value); } }
        public ScrollOrientation Orientation { get { return (ScrollOrientation)this.GetValue(OrientationProperty); } set { this.SetValue(OrientationProperty, value); } }
        public ScrollBarVisibility HorizontalScrollBarVisibility { get { return (ScrollBarVisibility)this.GetValue(HorizontalScrollBarVisibilityProperty); } set { this.SetValue(HorizontalScrollBarVisibilityProperty, value); } }
        public ScrollBarVisibility VerticalScrollBarVisibility { get { return (ScrollBarVisibility)this.GetValue(VerticalScrollBarVisibilityProperty); } set { this.SetValue(VerticalScrollBarVisibilityProperty, value); } }

        public double ScrollX { get; private set; }
        public double ScrollY { get; private set; }
        public event EventHandler<ScrolledEventArgs> Scrolled;

        /// <summary>
        /// This stub sets ScrollX and ScrollY at once, raises Scrolled before it returns, ignores
        /// animated, and returns a task that has already completed. In Xamarin.Forms the platform
        /// renderer performs the scroll, and it updates the position and completes the task
        /// afterwards.
        /// </summary>
        public Task ScrollToAsync(double x, double y, bool animated)
        {
            this.ScrollX = x;
            this.ScrollY = y;
            this.Scrolled?.Invoke(this, new ScrolledEventArgs(x, y));
            return Task.CompletedTask;
        }

        /// <summary>
        /// This stub ignores the element and the position and never moves. It raises Scrolled with
        /// the unchanged ScrollX and ScrollY and returns at once. Xamarin.Forms scrolls so that the
        /// element shows at the requested position, and it throws ArgumentException when the
        /// element is not inside this ScrollView.
        /// </summary>
        public Task ScrollToAsync(Element element, ScrollToPosition position, bool animated)
        {
            this.Scrolled?.Invoke(this, new ScrolledEventArgs(this.ScrollX, this.ScrollY));
            return Task.CompletedTask;
        }
    }

    #endregion
}
