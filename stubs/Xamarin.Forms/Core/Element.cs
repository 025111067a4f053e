// Stands in for Xamarin.Forms: the element tree (Element, NavigableElement, VisualElement, View), NameScope, dynamic resources and effects.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Xamarin.Forms.Internals
{
    public interface INameScope
    {
        object FindByName(string name);
        void RegisterName(string name, object scopedElement);
        void UnregisterName(string name);
    }

    public class NameScope : INameScope
    {
        public static readonly BindableProperty NameScopeProperty = BindableProperty.CreateAttached("NameScope", typeof(INameScope), typeof(NameScope), null);

        readonly Dictionary<string, object> prp_Names = new Dictionary<string, object>();

        public object FindByName(string name)
        {
            object lc_Value;
            return name != null && this.prp_Names.TryGetValue(name, out lc_Value) ? lc_Value : null;
        }

        public void RegisterName(string name, object scopedElement)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentException("name");
            // A name that is already registered is written to the trace and ignored here, so the
            // first element keeps the name; Xamarin.Forms throws an ArgumentException for a
            // duplicate name instead.
            if (this.prp_Names.ContainsKey(name))
            {
                XfTrace.Write("NameScope: '" + name + "' is registered twice; the first one stays");
                return;
            }
            this.prp_Names[name] = scopedElement;
        }

        public void UnregisterName(string name)
        {
            this.prp_Names.Remove(name);
        }

        internal IEnumerable<string> Names
        {
            get { return this.prp_Names.Keys; }
        }

        public static INameScope GetNameScope(BindableObject bindable)
        {
            return (INameScope)bindable.GetValue(NameScopeProperty);
        }

        public static void SetNameScope(BindableObject bindable, INameScope value)
        {
            bindable.SetValue(NameScopeProperty, value);
        }
    }
}

namespace Xamarin.Forms
{
    using Xamarin.Forms.Internals;

    public class ElementEventArgs : EventArgs
    {
        public ElementEventArgs(Element element)
        {
            this.Element = element;
        }

        public Element Element { get; private set; }
    }

    public abstract class Element : BindableObject
    {
        #region ' Identity '

        string prp_StyleId;
        public string StyleId
        {
            get { return this.prp_StyleId; }
            set
            {
                if (this.prp_StyleId == value) return;
                this.prp_StyleId = value;
                this.OnPropertyChanged();
            }
        }

        public string AutomationId { get; set; }
        public string ClassId { get; set; }
        public Guid Id { get; } = Guid.NewGuid();

        #endregion

        #region ' Parent and logical children '

        Element prp_Parent;
        public Element Parent
        {
            get { return this.prp_Parent; }
            set
            {
                if (this.prp_Parent == value) return;
                this.OnPropertyChanging();
                this.prp_Parent = value;
                if (value != null && !this.HasLocalBindingContext) SetInheritedBindingContext(this, value.BindingContext);
                else if (value != null) this.GetBinding(BindingContextProperty)?.OnContextChanged();
                if (value != null) this.ReapplyDynamicResourcesDeep();
                this.OnParentSet();
                this.OnPropertyChanged();
            }
        }

        public Element RealParent
        {
            get { return this.prp_Parent; }
        }

        readonly List<Element> prp_LogicalChildren = new List<Element>();

        public IReadOnlyList<Element> LogicalChildren
        {
            get { return this.prp_LogicalChildren.AsReadOnly(); }
        }

        public event EventHandler<ElementEventArgs> ChildAdded;
        public event EventHandler<ElementEventArgs> ChildRemoved;

        /// <summary>Makes u_Child a logical child: its Parent becomes this, it inherits the BindingContext and the host walks it.</summary>
        protected internal void AddLogicalChild(Element u_Child)
        {
            if (u_Child == null || this.prp_LogicalChildren.Contains(u_Child)) return;
            this.prp_LogicalChildren.Add(u_Child);
            this.OnChildAdded(u_Child);
        }

        protected internal void InsertLogicalChild(int u_Index, Element u_Child)
        {
            if (u_Child == null || this.prp_LogicalChildren.Contains(u_Child)) return;
            this.prp_LogicalChildren.Insert(Math.Max(0, Math.Min(u_Index, this.prp_LogicalChildren.Count)), u_Child);
            this.OnChildAdded(u_Child);
        }

        protected internal void RemoveLogicalChild(Element u_Child)
        {
            if (u_Child == null) return;
            int lc_Index = this.prp_LogicalChildren.IndexOf(u_Child);
            if (lc_Index < 0) return;
            this.prp_LogicalChildren.RemoveAt(lc_Index);
            this.OnChildRemoved(u_Child, lc_Index);
        }

        protected virtual void OnChildAdded(Element child)
        {
            child.Parent = this;
            this.ChildAdded?.Invoke(this, new ElementEventArgs(child));
        }

        protected virtual void OnChildRemoved(Element child, int oldLogicalIndex)
        {
            if (child.Parent == this) child.Parent = null;
            this.ChildRemoved?.Invoke(this, new ElementEventArgs(child));
        }

        protected virtual void OnParentSet()
        {
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
        }

        protected override void OnBindingContextChanged()
        {
            object lc_Context = this.BindingContext;
            foreach (Element lc_Child in this.prp_LogicalChildren.ToArray())
            {
                SetInheritedBindingContext(lc_Child, lc_Context);
            }
            base.OnBindingContextChanged();
        }

        #endregion

        #region ' Effects '

        ObservableCollection<Effect> prp_Effects;
        public IList<Effect> Effects
        {
            get
            {
                if (this.prp_Effects == null)
                {
                    this.prp_Effects = new ObservableCollection<Effect>();
                    this.prp_Effects.CollectionChanged += (s, e) =>
                    {
                        if (e.OldItems != null) foreach (Effect lc_Effect in e.OldItems) lc_Effect.Detach();
                        if (e.NewItems != null) foreach (Effect lc_Effect in e.NewItems) lc_Effect.Attach(this);
                    };
                }
                return this.prp_Effects;
            }
        }

        #endregion

        #region ' Names '

        internal INameScope FindNameScope()
        {
            for (Element lc_Element = this; lc_Element != null; lc_Element = lc_Element.prp_Parent)
            {
                INameScope lc_Scope = NameScope.GetNameScope(lc_Element);
                if (lc_Scope != null) return lc_Scope;
            }
            return null;
        }

        public object FindByName(string name)
        {
            INameScope lc_Scope = this.FindNameScope();
            // With no name scope on this element or any ancestor, this stub returns null;
            // Xamarin.Forms throws an InvalidOperationException because the element is not in a
            // name scope.
            return lc_Scope == null ? null : lc_Scope.FindByName(name);
        }

        #endregion

        #region ' Resources '

        internal bool TryFindResource(string u_Key, out object r_Value)
        {
            for (Element lc_Element = this; lc_Element != null; lc_Element = lc_Element.prp_Parent)
            {
                ResourceDictionary lc_Resources = lc_Element.LocalResources;
                if (lc_Resources != null && lc_Resources.TryGetValue(u_Key, out r_Value)) return true;
            }
            Application lc_Application = Application.Current;
            if (lc_Application != null && lc_Application.LocalResources != null && lc_Application.LocalResources.TryGetValue(u_Key, out r_Value)) return true;
            r_Value = null;
            return false;
        }

        internal virtual ResourceDictionary LocalResources
        {
            get { return null; }
        }

        public void SetDynamicResource(BindableProperty property, string key)
        {
            Slot lc_Slot = this.GetSlot(property, true);
            if (lc_Slot.Binding != null)
            {
                lc_Slot.Binding.Detach();
                lc_Slot.Binding = null;
            }
            lc_Slot.DynamicResourceKey = key;
            this.ApplyDynamicResource(property, key);
        }

        public void RemoveDynamicResource(BindableProperty property)
        {
            Slot lc_Slot = this.GetSlot(property, false);
            if (lc_Slot != null) lc_Slot.DynamicResourceKey = null;
        }

        void ApplyDynamicResource(BindableProperty u_Property, string u_Key)
        {
            object lc_Value;
            if (this.TryFindResource(u_Key, out lc_Value))
            {
                this.SetValueCore(u_Property, lc_Value, SetValueFlags.FromDynamicResource);
            }
        }

        internal void ReapplyDynamicResourcesDeep()
        {
            foreach (KeyValuePair<BindableProperty, Slot> lc_Pair in this.GetSlots())
            {
                if (lc_Pair.Value.DynamicResourceKey != null) this.ApplyDynamicResource(lc_Pair.Key, lc_Pair.Value.DynamicResourceKey);
            }
            foreach (Element lc_Child in this.prp_LogicalChildren.ToArray()) lc_Child.ReapplyDynamicResourcesDeep();
        }

        #endregion
    }

    public interface IEffectControlProvider
    {
    }

    public abstract class Effect
    {
        public Element Element { get; private set; }
        public bool IsAttached { get; private set; }
        public string ResolveId { get; protected set; }

        internal void Attach(Element u_Element)
        {
            this.Element = u_Element;
            this.IsAttached = true;
            this.OnAttached();
        }

        internal void Detach()
        {
            this.OnDetached();
            this.IsAttached = false;
            this.Element = null;
        }

        protected virtual void OnAttached() { }
        protected virtual void OnDetached() { }

        public static Effect Resolve(string name)
        {
            // Every name gives a NullEffect that carries only the ResolveId here; Xamarin.Forms
            // first looks for an effect registered under that name, creates it if found, and falls
            // back to a NullEffect only when none is registered.
            return new NullEffect { ResolveId = name };
        }

        sealed class NullEffect : Effect
        {
        }
    }

    public class RoutingEffect : Effect
    {
        protected RoutingEffect(string effectId)
        {
            this.ResolveId = effectId;
        }
    }

    public abstract class NavigableElement : Element
    {
        public static readonly BindableProperty StyleProperty = BindableProperty.Create("Style", typeof(Style), typeof(NavigableElement), null,
            propertyChanged: (b, o, n) =>
            {
                if (o != null) ((Style)o).UnApply(b);
                if (n != null) ((Style)n).Apply(b);
            });

        public Style Style
        {
            get { return (Style)this.GetValue(StyleProperty); }
            set { this.SetValue(StyleProperty, value); }
        }

        public IList<string> StyleClass { get; set; }

        NavigationProxy prp_Navigation;
        public INavigation Navigation
        {
            get
            {
                if (this.prp_Navigation == null) this.prp_Navigation = new NavigationProxy(this);
                return this.prp_Navigation;
            }
        }
    }

    public class FocusEventArgs : EventArgs
    {
        public FocusEventArgs(VisualElement visualElement, bool isFocused)
        {
            this.VisualElement = visualElement;
            this.IsFocused = isFocused;
        }

        public bool IsFocused { get; private set; }
        public VisualElement VisualElement { get; private set; }
    }

    public class VisualElement : NavigableElement
    {
        #region ' Bindable properties '

        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create("BackgroundColor", typeof(Color), typeof(VisualElement), Color.Default);
        public static readonly BindableProperty BackgroundProperty = BindableProperty.Create("Background", typeof(Brush), typeof(VisualElement), null);
        public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create("IsVisible", typeof(bool), typeof(VisualElement), true);
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create("IsEnabled", typeof(bool), typeof(VisualElement), true,
            propertyChanged: (b, o, n) => ((VisualElement)b).ChangeVisualState());
        public static readonly BindableProperty OpacityProperty = BindableProperty.Create("Opacity", typeof(double), typeof(VisualElement), 1.0);
        public static readonly BindableProperty InputTransparentProperty = BindableProperty.Create("InputTransparent", typeof(bool), typeof(VisualElement), false);
        public static readonly BindableProperty WidthRequestProperty = BindableProperty.Create("WidthRequest", typeof(double), typeof(VisualElement), -1.0);
        public static readonly BindableProperty HeightRequestProperty = BindableProperty.Create("HeightRequest", typeof(double), typeof(VisualElement), -1.0);
        public static readonly BindableProperty MinimumWidthRequestProperty = BindableProperty.Create("MinimumWidthRequest", typeof(double), typeof(VisualElement), -1.0);
        public static readonly BindableProperty MinimumHeightRequestProperty = BindableProperty.Create("MinimumHeightRequest", typeof(double), typeof(VisualElement), -1.0);
        public static readonly BindableProperty ScaleProperty = BindableProperty.Create("Scale", typeof(double), typeof(VisualElement), 1.0);
        public static readonly BindableProperty RotationProperty = BindableProperty.Create("Rotation", typeof(double), typeof(VisualElement), 0.0);
        public static readonly BindableProperty TranslationXProperty = BindableProperty.Create("TranslationX", typeof(double), typeof(VisualElement), 0.0);
        public static readonly BindableProperty TranslationYProperty = BindableProperty.Create("TranslationY", typeof(double), typeof(VisualElement), 0.0);
        static readonly BindablePropertyKey IsFocusedPropertyKey = BindableProperty.CreateReadOnly("IsFocused", typeof(bool), typeof(VisualElement), false);
        public static readonly BindableProperty IsFocusedProperty = IsFocusedPropertyKey.BindableProperty;

        public Color BackgroundColor { get { return (Color)this.GetValue(BackgroundColorProperty); } set { this.SetValue(BackgroundColorProperty, value); } }
        public Brush Background { get { return (Brush)this.GetValue(BackgroundProperty); } set { this.SetValue(BackgroundProperty, value); } }
        public bool IsVisible { get { return (bool)this.GetValue(IsVisibleProperty); } set { this.SetValue(IsVisibleProperty, value); } }
        public bool IsEnabled { get { return (bool)this.GetValue(IsEnabledProperty); } set { this.SetValue(IsEnabledProperty, value); } }
        public double Opacity { get { return (double)this.GetValue(OpacityProperty); } set { this.SetValue(OpacityProperty, value); } }
        public bool InputTransparent { get { return (bool)this.GetValue(InputTransparentProperty); } set { this.SetValue(InputTransparentProperty, value); } }
        public double WidthRequest { get { return (double)this.GetValue(WidthRequestProperty); } set { this.SetValue(WidthRequestProperty, value); } }
        public double HeightRequest { get { return (double)this.GetValue(HeightRequestProperty); } set { this.SetValue(HeightRequestProperty, value); } }
        public double MinimumWidthRequest { get { return (double)this.GetValue(MinimumWidthRequestProperty); } set { this.SetValue(MinimumWidthRequestProperty, value); } }
        public double MinimumHeightRequest { get { return (double)this.GetValue(MinimumHeightRequestProperty); } set { this.SetValue(MinimumHeightRequestProperty, value); } }
        public double Scale { get { return (double)this.GetValue(ScaleProperty); } set { this.SetValue(ScaleProperty, value); } }
        public double Rotation { get { return (double)this.GetValue(RotationProperty); } set { this.SetValue(RotationProperty, value); } }
        public double TranslationX { get { return (double)this.GetValue(TranslationXProperty); } set { this.SetValue(TranslationXProperty, value); } }
        public double TranslationY { get { return (double)this.GetValue(TranslationYProperty); } set { this.SetValue(TranslationYProperty, value); } }
        public bool IsFocused { get { return (bool)this.GetValue(IsFocusedProperty); } }

        #endregion

        #region ' Geometry (nothing is measured here) '

        /// <summary>
        /// Position and size are fixed in this stub: X and Y stay 0, Width and Height stay -1 and
        /// Bounds stays (0, 0, -1, -1); in Xamarin.Forms these take the values from the last
        /// layout.
        /// </summary>
        public double X { get { return 0; } }
        public double Y { get { return 0; } }
        public double Width { get { return -1; } }
        public double Height { get { return -1; } }
        public Rectangle Bounds { get { return new Rectangle(0, 0, -1, -1); } }

        public event EventHandler SizeChanged;
        public event EventHandler MeasureInvalidated;

        /// <summary>
        /// Layout ignores its bounds here, so it never changes the geometry or raises SizeChanged;
        /// in Xamarin.Forms it stores the bounds and updates X, Y, Width and Height.
        /// </summary>
        public void Layout(Rectangle bounds) { }
        public void BatchBegin() { }
        public void BatchCommit() { }
        protected virtual void InvalidateMeasure() { this.MeasureInvalidated?.Invoke(this, EventArgs.Empty); }
        protected virtual void OnSizeAllocated(double width, double height) { this.SizeChanged?.Invoke(this, EventArgs.Empty); }

        #endregion

        #region ' Resources '

        ResourceDictionary prp_Resources;
        public ResourceDictionary Resources
        {
            get
            {
                if (this.prp_Resources == null) this.prp_Resources = new ResourceDictionary();
                return this.prp_Resources;
            }
            set
            {
                this.prp_Resources = value;
                this.OnPropertyChanged();
                this.ReapplyDynamicResourcesDeep();
            }
        }

        internal override ResourceDictionary LocalResources
        {
            get { return this.prp_Resources; }
        }

        #endregion

        #region ' Focus '

        static VisualElement s_Focused;

        public event EventHandler<FocusEventArgs> Focused;
        public event EventHandler<FocusEventArgs> Unfocused;

        /// <summary>
        /// This stub sets IsFocused itself and keeps one focused element at a time in a static
        /// field, and it fails only when the element is disabled or hidden; Xamarin.Forms raises
        /// FocusChangeRequested for the platform to handle and returns false when nothing handles
        /// it.
        /// </summary>
        public bool Focus()
        {
            if (this.IsFocused) return true;
            if (!this.IsEnabled || !this.IsVisible) return false;
            VisualElement lc_Previous = s_Focused;
            if (lc_Previous != null && lc_Previous != this) lc_Previous.Unfocus();
            s_Focused = this;
            this.SetValue(IsFocusedPropertyKey, true);
            this.Focused?.Invoke(this, new FocusEventArgs(this, true));
            return true;
        }

        public void Unfocus()
        {
            if (!this.IsFocused) return;
            if (s_Focused == this) s_Focused = null;
            this.SetValue(IsFocusedPropertyKey, false);
            this.Unfocused?.Invoke(this, new FocusEventArgs(this, false));
        }

        #endregion

        protected internal virtual void ChangeVisualState()
        {
            if (VisualStateManager.GetVisualStateGroups(this).Count == 0) return;
            // Only the Normal and Disabled states are chosen here; Xamarin.Forms also moves an
            // enabled element that has focus to the Focused state.
            VisualStateManager.GoToState(this, this.IsEnabled ? VisualStateManager.CommonStates.Normal : VisualStateManager.CommonStates.Disabled);
        }
    }

    public class View : VisualElement
    {
        public static readonly BindableProperty HorizontalOptionsProperty = BindableProperty.Create("HorizontalOptions", typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);
        public static readonly BindableProperty VerticalOptionsProperty = BindableProperty.Create("VerticalOptions", typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);
        public static readonly BindableProperty MarginProperty = BindableProperty.Create("Margin", typeof(Thickness), typeof(View), default(Thickness));

        public LayoutOptions HorizontalOptions { get { return (LayoutOptions)this.GetValue(HorizontalOptionsProperty); } set { this.SetValue(HorizontalOptionsProperty, value); } }
        public LayoutOptions VerticalOptions { get { return (LayoutOptions)this.GetValue(VerticalOptionsProperty); } set { this.SetValue(VerticalOptionsProperty, value); } }
        public Thickness Margin { get { return (Thickness)this.GetValue(MarginProperty); } set { this.SetValue(MarginProperty, value); } }

        GestureCollection prp_GestureRecognizers;
        public IList<IGestureRecognizer> GestureRecognizers
        {
            get
            {
                if (this.prp_GestureRecognizers == null) this.prp_GestureRecognizers = new GestureCollection(this);
                return this.prp_GestureRecognizers;
            }
        }
    }

    /// <summary>Gesture recognizers of a view or span: they are its logical children, so they inherit its BindingContext.</summary>
    internal sealed class GestureCollection : ObservableCollection<IGestureRecognizer>
    {
        readonly Element prp_Owner;

        public GestureCollection(Element u_Owner)
        {
            this.prp_Owner = u_Owner;
        }

        protected override void InsertItem(int index, IGestureRecognizer item)
        {
            base.InsertItem(index, item);
            if (item is Element) this.prp_Owner.AddLogicalChild((Element)item);
        }

        protected override void RemoveItem(int index)
        {
            IGestureRecognizer lc_Item = this[index];
            base.RemoveItem(index);
            if (lc_Item is Element) this.prp_Owner.RemoveLogicalChild((Element)lc_Item);
        }

        protected override void ClearItems()
        {
            foreach (IGestureRecognizer lc_Item in this) if (lc_Item is Element) this.prp_Owner.RemoveLogicalChild((Element)lc_Item);
            base.ClearItems();
        }
    }

    public static class NameScopeExtensions
    {
        public static T FindByName<T>(this Element element, string name)
        {
            object lc_Value = element.FindByName(name);
            // A value of the wrong type is written to the trace and gives default(T) in this stub;
            // Xamarin.Forms casts the found value to T, so a wrong type normally throws an
            // InvalidCastException.
            if (lc_Value is T) return (T)lc_Value;
            if (lc_Value != null) XfTrace.Write("FindByName<" + typeof(T).Name + ">(\"" + name + "\") found a " + lc_Value.GetType().FullName);
            return default(T);
        }
    }
}
