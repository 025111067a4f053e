// Stands in for Xamarin.Forms: DataTemplate / DataTemplateSelector, cells and the items views (CollectionView, CarouselView, IndicatorView, ListView) that realise one row per item.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Internals
{
    public interface IDataTemplate
    {
        Func<object> LoadTemplate { get; set; }
    }

    /// <summary>
    /// The rows of an items view: one element per item, made from the template (a DataTemplateSelector picks per item),
    /// BindingContext = the item, kept in step with INotifyCollectionChanged. Items views of other stand-ins use it too.
    /// </summary>
    public sealed class ItemRows
    {
        readonly Element prp_Owner;
        readonly Func<object, DataTemplate> prp_TemplateFor;
        readonly List<object> prp_Items = new List<object>();
        readonly List<View> prp_Rows = new List<View>();
        IEnumerable prp_Source;
        NotifyCollectionChangedEventHandler prp_Handler;

        public ItemRows(Element owner, Func<object, DataTemplate> templateFor)
        {
            this.prp_Owner = owner;
            this.prp_TemplateFor = templateFor;
        }

        public IReadOnlyList<View> Rows { get { return this.prp_Rows; } }
        public IReadOnlyList<object> Items { get { return this.prp_Items; } }
        public event EventHandler RowsChanged;

        public IEnumerable Source
        {
            get { return this.prp_Source; }
            set
            {
                if (this.prp_Source is INotifyCollectionChanged && this.prp_Handler != null) ((INotifyCollectionChanged)this.prp_Source).CollectionChanged -= this.prp_Handler;
                this.prp_Source = value;
                this.prp_Handler = null;
                INotifyCollectionChanged lc_Notifying = value as INotifyCollectionChanged;
                if (lc_Notifying != null)
                {
                    // weak: a long-lived collection does not keep the rows of a dropped page alive
                    WeakReference<ItemRows> lc_Owner = new WeakReference<ItemRows>(this);
                    NotifyCollectionChangedEventHandler lc_Handler = null;
                    lc_Handler = (s, e) =>
                    {
                        ItemRows lc_Rows;
                        if (lc_Owner.TryGetTarget(out lc_Rows)) lc_Rows.OnCollectionChanged(s, e);
                        else lc_Notifying.CollectionChanged -= lc_Handler;
                    };
                    this.prp_Handler = lc_Handler;
                    lc_Notifying.CollectionChanged += lc_Handler;
                }
                this.Rebuild();
            }
        }

        public int IndexOf(object item)
        {
            return this.prp_Items.IndexOf(item);
        }

        public void Rebuild()
        {
            foreach (View lc_Row in this.prp_Rows) this.prp_Owner.RemoveLogicalChild(lc_Row);
            this.prp_Rows.Clear();
            this.prp_Items.Clear();
            if (this.prp_Source != null)
            {
                List<object> lc_Items;
                lock (this.prp_Source is ICollection ? ((ICollection)this.prp_Source).SyncRoot ?? this : this)
                {
                    lc_Items = this.prp_Source.Cast<object>().ToList();
                }
                foreach (object lc_Item in lc_Items) this.Insert(this.prp_Items.Count, lc_Item);
            }
            this.RowsChanged?.Invoke(this, EventArgs.Empty);
        }

        void Insert(int u_Index, object u_Item)
        {
            View lc_Row = this.CreateRow(u_Item);
            this.prp_Items.Insert(u_Index, u_Item);
            this.prp_Rows.Insert(u_Index, lc_Row);
            this.prp_Owner.AddLogicalChild(lc_Row);
        }

        void RemoveAt(int u_Index)
        {
            View lc_Row = this.prp_Rows[u_Index];
            this.prp_Rows.RemoveAt(u_Index);
            this.prp_Items.RemoveAt(u_Index);
            this.prp_Owner.RemoveLogicalChild(lc_Row);
        }

        View CreateRow(object u_Item)
        {
            DataTemplate lc_Template = this.prp_TemplateFor(u_Item);
            DataTemplateSelector lc_Selector = lc_Template as DataTemplateSelector;
            if (lc_Selector != null) lc_Template = lc_Selector.SelectTemplate(u_Item, this.prp_Owner);
            object lc_Content = lc_Template != null ? lc_Template.CreateContent() : null;
            ViewCell lc_Cell = lc_Content as ViewCell;
            if (lc_Cell != null)
            {
                View lc_View = lc_Cell.View;
                if (lc_View != null) lc_Cell.RemoveLogicalChild(lc_View);
                lc_Content = lc_View;
            }
            // A template whose content is neither a View nor a ViewCell falls back to a Label
            // showing the item's ToString. This covers a TextCell or an ImageCell, and also a
            // missing ItemTemplate. Xamarin.Forms renders those cells with their own bound text
            // and image rather than the item's ToString.
            View lc_Row = lc_Content as View ?? new Label { Text = u_Item == null ? null : u_Item.ToString() };
            lc_Row.BindingContext = u_Item;
            return lc_Row;
        }

        void OnCollectionChanged(object u_Sender, NotifyCollectionChangedEventArgs u_Args)
        {
            if (UiDispatcher.IsInvokeRequired)
            {
                UiDispatcher.Post(this.Rebuild, false);
                return;
            }
            switch (u_Args.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    if (u_Args.NewStartingIndex < 0 || u_Args.NewStartingIndex > this.prp_Items.Count) goto default;
                    for (int lc_Index = 0; lc_Index < u_Args.NewItems.Count; lc_Index++) this.Insert(u_Args.NewStartingIndex + lc_Index, u_Args.NewItems[lc_Index]);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    if (u_Args.OldStartingIndex < 0 || u_Args.OldStartingIndex + u_Args.OldItems.Count > this.prp_Items.Count) goto default;
                    for (int lc_Index = 0; lc_Index < u_Args.OldItems.Count; lc_Index++) this.RemoveAt(u_Args.OldStartingIndex);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    if (u_Args.OldStartingIndex < 0 || u_Args.OldStartingIndex + u_Args.OldItems.Count > this.prp_Items.Count) goto default;
                    for (int lc_Index = 0; lc_Index < u_Args.OldItems.Count; lc_Index++) this.RemoveAt(u_Args.OldStartingIndex);
                    for (int lc_Index = 0; lc_Index < u_Args.NewItems.Count; lc_Index++) this.Insert(u_Args.NewStartingIndex + lc_Index, u_Args.NewItems[lc_Index]);
                    break;
                default:
                    this.Rebuild();
                    return;
            }
            this.RowsChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace Xamarin.Forms
{
    #region ' Templates and cells '

    public class DataTemplate : ElementTemplate
    {
        public DataTemplate() { }
        public DataTemplate(Type type) : base(type) { }
        public DataTemplate(Func<object> loadTemplate) : base(loadTemplate) { }
    }

    public abstract class DataTemplateSelector : DataTemplate
    {
        public DataTemplate SelectTemplate(object item, BindableObject container)
        {
            DataTemplate lc_Template = this.OnSelectTemplate(item, container);
            if (lc_Template is DataTemplateSelector) throw new NotSupportedException("DataTemplateSelector.OnSelectTemplate must not return another DataTemplateSelector");
            return lc_Template;
        }

        protected abstract DataTemplate OnSelectTemplate(object item, BindableObject container);
    }

    public abstract class Cell : Element
    {
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create("IsEnabled", typeof(bool), typeof(Cell), true);

        public bool IsEnabled { get { return (bool)this.GetValue(IsEnabledProperty); } set { this.SetValue(IsEnabledProperty, value); } }

        public event EventHandler Tapped;

        protected virtual void OnTapped()
        {
            this.Tapped?.Invoke(this, EventArgs.Empty);
        }
    }

    [ContentProperty("View")]
    public class ViewCell : Cell
    {
        View prp_View;

        public View View
        {
            get { return this.prp_View; }
            set
            {
                if (this.prp_View == value) return;
                if (this.prp_View != null) this.RemoveLogicalChild(this.prp_View);
                this.prp_View = value;
                if (value != null) this.AddLogicalChild(value);
                this.OnPropertyChanged();
            }
        }
    }

    #endregion

    #region ' Layouts and event args '

    public interface IItemsLayout
    {
    }

    public abstract class ItemsLayout : BindableObject, IItemsLayout
    {
        protected ItemsLayout(ItemsLayoutOrientation orientation)
        {
            this.Orientation = orientation;
        }

        public ItemsLayoutOrientation Orientation { get; private set; }
        public double ItemSpacing { get; set; }
    }

    public class LinearItemsLayout : ItemsLayout
    {
        public LinearItemsLayout(ItemsLayoutOrientation orientation) : base(orientation) { }

        public static readonly IItemsLayout Vertical = new LinearItemsLayout(ItemsLayoutOrientation.Vertical);
        public static readonly IItemsLayout Horizontal = new LinearItemsLayout(ItemsLayoutOrientation.Horizontal);
        /// <summary>
        /// CarouselDefault is a plain horizontal layout here, the same as Horizontal, because this
        /// stub has no snap-point settings; in Xamarin.Forms it also snaps to a single item at a
        /// time, centred.
        /// </summary>
        public static readonly IItemsLayout CarouselDefault = new LinearItemsLayout(ItemsLayoutOrientation.Horizontal);
    }

    public class GridItemsLayout : ItemsLayout
    {
        public GridItemsLayout(ItemsLayoutOrientation orientation) : base(orientation) { this.Span = 1; }
        public GridItemsLayout(int span, ItemsLayoutOrientation orientation) : base(orientation) { this.Span = span; }

        /// <summary>
        /// Span takes any value here, including zero or a negative number; in Xamarin.Forms it is a
        /// bindable property that rejects values below 1.
        /// </summary>
        public int Span { get; set; }
        public double VerticalItemSpacing { get; set; }
        public double HorizontalItemSpacing { get; set; }
    }

    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(IReadOnlyList<object> previousSelection, IReadOnlyList<object> currentSelection)
        {
            this.PreviousSelection = previousSelection;
            this.CurrentSelection = currentSelection;
        }

        public IReadOnlyList<object> PreviousSelection { get; private set; }
        public IReadOnlyList<object> CurrentSelection { get; private set; }
    }

    public class CurrentItemChangedEventArgs : EventArgs
    {
        public CurrentItemChangedEventArgs(object previousItem, object currentItem)
        {
            this.PreviousItem = previousItem;
            this.CurrentItem = currentItem;
        }

        public object PreviousItem { get; private set; }
        public object CurrentItem { get; private set; }
    }

    public class PositionChangedEventArgs : EventArgs
    {
        public PositionChangedEventArgs(int previousPosition, int currentPosition)
        {
            this.PreviousPosition = previousPosition;
            this.CurrentPosition = currentPosition;
        }

        public int PreviousPosition { get; private set; }
        public int CurrentPosition { get; private set; }
    }

    public class ScrollToRequestEventArgs : EventArgs
    {
        internal ScrollToRequestEventArgs(int index, object item, ScrollToPosition position, bool isAnimated)
        {
            this.Index = index;
            this.Item = item;
            this.ScrollToPosition = position;
            this.IsAnimated = isAnimated;
        }

        public int Index { get; private set; }
        public object Item { get; private set; }
        public ScrollToPosition ScrollToPosition { get; private set; }
        public bool IsAnimated { get; private set; }
    }

    public class ItemTappedEventArgs : EventArgs
    {
        public ItemTappedEventArgs(object group, object item, int itemIndex)
        {
            this.Group = group;
            this.Item = item;
            this.ItemIndex = itemIndex;
        }

        public object Group { get; private set; }
        public object Item { get; private set; }
        public int ItemIndex { get; private set; }
    }

    public class SelectedItemChangedEventArgs : EventArgs
    {
        public SelectedItemChangedEventArgs(object selectedItem, int selectedItemIndex)
        {
            this.SelectedItem = selectedItem;
            this.SelectedItemIndex = selectedItemIndex;
        }

        public object SelectedItem { get; private set; }
        public int SelectedItemIndex { get; private set; }
    }

    #endregion

    #region ' ItemsView family '

    public abstract class ItemsView : View, IHostItemsView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create("ItemsSource", typeof(IEnumerable), typeof(ItemsView), null,
            propertyChanged: (b, o, n) => ((ItemsView)b).OnItemsSourceChanged());
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create("ItemTemplate", typeof(DataTemplate), typeof(ItemsView), null,
            propertyChanged: (b, o, n) => ((ItemsView)b).prp_Rows.Rebuild());
        public static readonly BindableProperty EmptyViewProperty = BindableProperty.Create("EmptyView", typeof(object), typeof(ItemsView), null);
        public static readonly BindableProperty HorizontalScrollBarVisibilityProperty = BindableProperty.Create("HorizontalScrollBarVisibility", typeof(ScrollBarVisibility), typeof(ItemsView), ScrollBarVisibility.Default);
        public static readonly BindableProperty VerticalScrollBarVisibilityProperty = BindableProperty.Create("VerticalScrollBarVisibility", typeof(ScrollBarVisibility), typeof(ItemsView), ScrollBarVisibility.Default);
        public static readonly BindableProperty RemainingItemsThresholdProperty = BindableProperty.Create("RemainingItemsThreshold", typeof(int), typeof(ItemsView), -1);

        readonly ItemRows prp_Rows;

        protected ItemsView()
        {
            this.prp_Rows = new ItemRows(this, item => this.ItemTemplate);
            this.prp_Rows.RowsChanged += (s, e) => this.OnRowsChanged();
        }

        public IEnumerable ItemsSource { get { return (IEnumerable)this.GetValue(ItemsSourceProperty); } set { this.SetValue(ItemsSourceProperty, value); } }
        public DataTemplate ItemTemplate { get { return (DataTemplate)this.GetValue(ItemTemplateProperty); } set { this.SetValue(ItemTemplateProperty, value); } }
        public object EmptyView { get { return this.GetValue(EmptyViewProperty); } set { this.SetValue(EmptyViewProperty, value); } }
        public ScrollBarVisibility HorizontalScrollBarVisibility { get { return (ScrollBarVisibility)this.GetValue(HorizontalScrollBarVisibilityProperty); } set { this.SetValue(HorizontalScrollBarVisibilityProperty, value); } }
        public ScrollBarVisibility VerticalScrollBarVisibility { get { return (ScrollBarVisibility)this.GetValue(VerticalScrollBarVisibilityProperty); } set { this.SetValue(VerticalScrollBarVisibilityProperty, value); } }
        public int RemainingItemsThreshold { get { return (int)this.GetValue(RemainingItemsThresholdProperty); } set { this.SetValue(RemainingItemsThresholdProperty, value); } }

        internal ItemRows RowSet
        {
            get { return this.prp_Rows; }
        }

        void OnItemsSourceChanged()
        {
            this.prp_Rows.Source = this.ItemsSource;
        }

        internal virtual void OnRowsChanged() { }

        public event EventHandler<ScrollToRequestEventArgs> ScrollToRequested;

        /// <summary>
        /// groupIndex is ignored here, so the request carries only the flat row index and a null
        /// item; in Xamarin.Forms the group index travels with the request, so grouped lists can
        /// scroll within a group.
        /// </summary>
        public void ScrollTo(int index, int groupIndex = -1, ScrollToPosition position = ScrollToPosition.MakeVisible, bool animate = true)
        {
            this.ScrollToRequested?.Invoke(this, new ScrollToRequestEventArgs(index, null, position, animate));
        }

        /// <summary>
        /// group is ignored here. The index comes from looking the item up among the current rows,
        /// so an item that is not in the source gives an index of -1 while the item itself is still
        /// passed on.
        /// </summary>
        public void ScrollTo(object item, object group = null, ScrollToPosition position = ScrollToPosition.MakeVisible, bool animate = true)
        {
            this.ScrollToRequested?.Invoke(this, new ScrollToRequestEventArgs(this.prp_Rows.IndexOf(item), item, position, animate));
        }

        #region ' Host '

        IList<View> IHostItemsView.Rows
        {
            get { return this.prp_Rows.Rows.ToList(); }
        }

        void IHostItemsView.HostSelect(int index)
        {
            if (index < 0 || index >= this.prp_Rows.Items.Count) throw new ArgumentOutOfRangeException(nameof(index));
            this.HostSelect(index, this.prp_Rows.Items[index]);
        }

        void IHostItemsView.HostLongPress(int index)
        {
        }

        internal virtual void HostSelect(int u_Index, object u_Item) { }

        #endregion
    }

    public abstract class StructuredItemsView : ItemsView
    {
        public static readonly BindableProperty HeaderProperty = BindableProperty.Create("Header", typeof(object), typeof(StructuredItemsView), null,
            propertyChanged: (b, o, n) =>
            {
                if (o is View) ((StructuredItemsView)b).RemoveLogicalChild((View)o);
                if (n is View) ((StructuredItemsView)b).InsertLogicalChild(0, (View)n);
            });
        public static readonly BindableProperty FooterProperty = BindableProperty.Create("Footer", typeof(object), typeof(StructuredItemsView), null,
            propertyChanged: (b, o, n) =>
            {
                if (o is View) ((StructuredItemsView)b).RemoveLogicalChild((View)o);
                if (n is View) ((StructuredItemsView)b).AddLogicalChild((View)n);
            });
        public static readonly BindableProperty ItemsLayoutProperty = BindableProperty.Create("ItemsLayout", typeof(IItemsLayout), typeof(StructuredItemsView), LinearItemsLayout.Vertical);
        public static readonly BindableProperty ItemSizingStrategyProperty = BindableProperty.Create("ItemSizingStrategy", typeof(ItemSizingStrategy), typeof(StructuredItemsView), ItemSizingStrategy.MeasureAllItems);

        public object Header { get { return this.GetValue(HeaderProperty); } set { this.SetValue(HeaderProperty, value); } }
        public object Footer { get { return this.GetValue(FooterProperty); } set { this.SetValue(FooterProperty, value); } }
        public IItemsLayout ItemsLayout { get { return (IItemsLayout)this.GetValue(ItemsLayoutProperty); } set { this.SetValue(ItemsLayoutProperty, value); } }
        public ItemSizingStrategy ItemSizingStrategy { get { return (ItemSizingStrategy)this.GetValue(ItemSizingStrategyProperty); } set { this.SetValue(ItemSizingStrategyProperty, value); } }
    }

    public class SelectableItemsView : StructuredItemsView
    {
        public static readonly BindableProperty SelectionModeProperty = BindableProperty.Create("SelectionMode", typeof(SelectionMode), typeof(SelectableItemsView), SelectionMode.None);
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create("SelectedItem", typeof(object), typeof(SelectableItemsView), null, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SelectableItemsView)b).OnSelectionChanged(o == null ? new object[0] : new[] { o }, n == null ? new object[0] : new[] { n }));
        /// <summary>
        /// Each view gets its own plain List&lt;object&gt;. Adding to or removing from it in code
        /// raises no SelectionChanged and runs no SelectionChangedCommand here; only a host tap in
        /// Multiple mode does, through HostSelect. In Xamarin.Forms the default list reports each
        /// of its own changes as a selection change.
        /// </summary>
        public static readonly BindableProperty SelectedItemsProperty = BindableProperty.Create("SelectedItems", typeof(IList<object>), typeof(SelectableItemsView), null, BindingMode.OneWay,
            defaultValueCreator: b => new List<object>());
        public static readonly BindableProperty SelectionChangedCommandProperty = BindableProperty.Create("SelectionChangedCommand", typeof(ICommand), typeof(SelectableItemsView), null);
        public static readonly BindableProperty SelectionChangedCommandParameterProperty = BindableProperty.Create("SelectionChangedCommandParameter", typeof(object), typeof(SelectableItemsView), null);

        public SelectionMode SelectionMode { get { return (SelectionMode)this.GetValue(SelectionModeProperty); } set { this.SetValue(SelectionModeProperty, value); } }
        public object SelectedItem { get { return this.GetValue(SelectedItemProperty); } set { this.SetValue(SelectedItemProperty, value); } }
        public IList<object> SelectedItems { get { return (IList<object>)this.GetValue(SelectedItemsProperty); } set { this.SetValue(SelectedItemsProperty, value); } }
        public ICommand SelectionChangedCommand { get { return (ICommand)this.GetValue(SelectionChangedCommandProperty); } set { this.SetValue(SelectionChangedCommandProperty, value); } }
        public object SelectionChangedCommandParameter { get { return this.GetValue(SelectionChangedCommandParameterProperty); } set { this.SetValue(SelectionChangedCommandParameterProperty, value); } }

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        void OnSelectionChanged(IReadOnlyList<object> u_Previous, IReadOnlyList<object> u_Current)
        {
            this.SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(u_Previous, u_Current));
            ICommand lc_Command = this.SelectionChangedCommand;
            if (lc_Command != null && lc_Command.CanExecute(this.SelectionChangedCommandParameter)) lc_Command.Execute(this.SelectionChangedCommandParameter);
        }

        internal override void HostSelect(int u_Index, object u_Item)
        {
            switch (this.SelectionMode)
            {
                case SelectionMode.Single:
                    this.SelectedItem = u_Item;
                    break;
                case SelectionMode.Multiple:
                    List<object> lc_Previous = this.SelectedItems.ToList();
                    if (!this.SelectedItems.Remove(u_Item)) this.SelectedItems.Add(u_Item);
                    this.OnSelectionChanged(lc_Previous, this.SelectedItems.ToList());
                    break;
            }
        }
    }

    public class CollectionView : SelectableItemsView
    {
        public static readonly BindableProperty IsGroupedProperty = BindableProperty.Create("IsGrouped", typeof(bool), typeof(CollectionView), false);

        /// <summary>
        /// IsGrouped is only stored here. Rows are made from the top-level items of ItemsSource, so
        /// a grouped source gives one row per group, built from ItemTemplate with the group as its
        /// BindingContext. Xamarin.Forms instead shows a header per group followed by one row per
        /// item in that group.
        /// </summary>
        public bool IsGrouped { get { return (bool)this.GetValue(IsGroupedProperty); } set { this.SetValue(IsGroupedProperty, value); } }
    }

    public class CarouselView : ItemsView
    {
        public static readonly BindableProperty PositionProperty = BindableProperty.Create("Position", typeof(int), typeof(CarouselView), 0, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((CarouselView)b).OnPositionChanged((int)o, (int)n));
        public static readonly BindableProperty CurrentItemProperty = BindableProperty.Create("CurrentItem", typeof(object), typeof(CarouselView), null, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((CarouselView)b).OnCurrentItemChanged(o, n));
        public static readonly BindableProperty IsScrollAnimatedProperty = BindableProperty.Create("IsScrollAnimated", typeof(bool), typeof(CarouselView), true);
        public static readonly BindableProperty IsSwipeEnabledProperty = BindableProperty.Create("IsSwipeEnabled", typeof(bool), typeof(CarouselView), true);
        public static readonly BindableProperty LoopProperty = BindableProperty.Create("Loop", typeof(bool), typeof(CarouselView), true);
        public static readonly BindableProperty PeekAreaInsetsProperty = BindableProperty.Create("PeekAreaInsets", typeof(Thickness), typeof(CarouselView), default(Thickness));
        public static readonly BindableProperty IndicatorViewProperty = BindableProperty.Create("IndicatorView", typeof(IndicatorView), typeof(CarouselView), null,
            propertyChanged: (b, o, n) => ((CarouselView)b).LinkIndicator());
        public static readonly BindableProperty ItemsLayoutProperty = BindableProperty.Create("ItemsLayout", typeof(LinearItemsLayout), typeof(CarouselView), LinearItemsLayout.CarouselDefault);
        public static readonly BindableProperty CurrentItemChangedCommandProperty = BindableProperty.Create("CurrentItemChangedCommand", typeof(ICommand), typeof(CarouselView), null);
        public static readonly BindableProperty PositionChangedCommandProperty = BindableProperty.Create("PositionChangedCommand", typeof(ICommand), typeof(CarouselView), null);

        public int Position { get { return (int)this.GetValue(PositionProperty); } set { this.SetValue(PositionProperty, value); } }
        public object CurrentItem { get { return this.GetValue(CurrentItemProperty); } set { this.SetValue(CurrentItemProperty, value); } }
        public bool IsScrollAnimated { get { return (bool)this.GetValue(IsScrollAnimatedProperty); } set { this.SetValue(IsScrollAnimatedProperty, value); } }
        public bool IsSwipeEnabled { get { return (bool)this.GetValue(IsSwipeEnabledProperty); } set { this.SetValue(IsSwipeEnabledProperty, value); } }
        public bool Loop { get { return (bool)this.GetValue(LoopProperty); } set { this.SetValue(LoopProperty, value); } }
        public Thickness PeekAreaInsets { get { return (Thickness)this.GetValue(PeekAreaInsetsProperty); } set { this.SetValue(PeekAreaInsetsProperty, value); } }
        public IndicatorView IndicatorView { get { return (IndicatorView)this.GetValue(IndicatorViewProperty); } set { this.SetValue(IndicatorViewProperty, value); } }
        public LinearItemsLayout ItemsLayout { get { return (LinearItemsLayout)this.GetValue(ItemsLayoutProperty); } set { this.SetValue(ItemsLayoutProperty, value); } }
        public ICommand CurrentItemChangedCommand { get { return (ICommand)this.GetValue(CurrentItemChangedCommandProperty); } set { this.SetValue(CurrentItemChangedCommandProperty, value); } }
        public ICommand PositionChangedCommand { get { return (ICommand)this.GetValue(PositionChangedCommandProperty); } set { this.SetValue(PositionChangedCommandProperty, value); } }

        public event EventHandler<CurrentItemChangedEventArgs> CurrentItemChanged;
        public event EventHandler<PositionChangedEventArgs> PositionChanged;

        bool prp_Syncing;

        /// <summary>The row the carousel shows now.</summary>
        internal View CurrentRow
        {
            get
            {
                int lc_Position = this.Position;
                IReadOnlyList<View> lc_Rows = this.RowSet.Rows;
                return lc_Position >= 0 && lc_Position < lc_Rows.Count ? lc_Rows[lc_Position] : null;
            }
        }

        internal override void OnRowsChanged()
        {
            IReadOnlyList<object> lc_Items = this.RowSet.Items;
            if (this.IndicatorView != null) this.IndicatorView.Count = lc_Items.Count;
            if (lc_Items.Count == 0)
            {
                this.CurrentItem = null;
                return;
            }
            int lc_Index = this.CurrentItem != null ? this.RowSet.IndexOf(this.CurrentItem) : -1;
            if (lc_Index < 0) lc_Index = Math.Max(0, Math.Min(this.Position, lc_Items.Count - 1));
            this.prp_Syncing = true;
            try
            {
                this.Position = lc_Index;
            }
            finally
            {
                this.prp_Syncing = false;
            }
            this.CurrentItem = lc_Items[lc_Index];
        }

        void OnPositionChanged(int u_Old, int u_New)
        {
            this.PositionChanged?.Invoke(this, new PositionChangedEventArgs(u_Old, u_New));
            ICommand lc_Command = this.PositionChangedCommand;
            // The command always gets null as its parameter here, since this stub has no
            // PositionChangedCommandParameter; in Xamarin.Forms that property's value is passed to
            // both CanExecute and Execute.
            if (lc_Command != null && lc_Command.CanExecute(null)) lc_Command.Execute(null);
            if (this.IndicatorView != null) this.IndicatorView.Position = u_New;
            if (this.prp_Syncing) return;
            IReadOnlyList<object> lc_Items = this.RowSet.Items;
            if (u_New >= 0 && u_New < lc_Items.Count) this.CurrentItem = lc_Items[u_New];
        }

        void OnCurrentItemChanged(object u_Old, object u_New)
        {
            int lc_Index = this.RowSet.IndexOf(u_New);
            if (lc_Index >= 0 && lc_Index != this.Position)
            {
                this.prp_Syncing = true;
                try { this.Position = lc_Index; }
                finally { this.prp_Syncing = false; }
            }
            this.CurrentItemChanged?.Invoke(this, new CurrentItemChangedEventArgs(u_Old, u_New));
            ICommand lc_Command = this.CurrentItemChangedCommand;
            // The command always gets null as its parameter here, since this stub has no
            // CurrentItemChangedCommandParameter; in Xamarin.Forms that property's value is passed
            // to both CanExecute and Execute.
            if (lc_Command != null && lc_Command.CanExecute(null)) lc_Command.Execute(null);
        }

        void LinkIndicator()
        {
            IndicatorView lc_Indicator = this.IndicatorView;
            if (lc_Indicator == null) return;
            lc_Indicator.Count = this.RowSet.Items.Count;
            lc_Indicator.Position = this.Position;
        }

        internal override void HostSelect(int u_Index, object u_Item)
        {
            this.Position = u_Index;
        }
    }

    public class IndicatorView : TemplatedView
    {
        public static readonly BindableProperty PositionProperty = BindableProperty.Create("Position", typeof(int), typeof(IndicatorView), 0, BindingMode.TwoWay);
        public static readonly BindableProperty CountProperty = BindableProperty.Create("Count", typeof(int), typeof(IndicatorView), 0);
        /// <summary>
        /// Count is worked out only once, at the moment ItemsSource is set. If the source is an
        /// ObservableCollection that later grows or shrinks, Count stays stale here, whereas
        /// Xamarin.Forms follows the collection's change events and updates it. A CarouselView
        /// linked through IndicatorView sets Count itself on each row change.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create("ItemsSource", typeof(IEnumerable), typeof(IndicatorView), null,
            propertyChanged: (b, o, n) => ((IndicatorView)b).Count = n == null ? 0 : ((IEnumerable)n).Cast<object>().Count());
        public static readonly BindableProperty IndicatorColorProperty = BindableProperty.Create("IndicatorColor", typeof(Color), typeof(IndicatorView), Color.Default);
        public static readonly BindableProperty SelectedIndicatorColorProperty = BindableProperty.Create("SelectedIndicatorColor", typeof(Color), typeof(IndicatorView), Color.Default);
        public static readonly BindableProperty IndicatorSizeProperty = BindableProperty.Create("IndicatorSize", typeof(double), typeof(IndicatorView), 6.0);
        public static readonly BindableProperty HideSingleProperty = BindableProperty.Create("HideSingle", typeof(bool), typeof(IndicatorView), true);

        public int Position { get { return (int)this.GetValue(PositionProperty); } set { this.SetValue(PositionProperty, value); } }
        public int Count { get { return (int)this.GetValue(CountProperty); } set { this.SetValue(CountProperty, value); } }
        public IEnumerable ItemsSource { get { return (IEnumerable)this.GetValue(ItemsSourceProperty); } set { this.SetValue(ItemsSourceProperty, value); } }
        public Color IndicatorColor { get { return (Color)this.GetValue(IndicatorColorProperty); } set { this.SetValue(IndicatorColorProperty, value); } }
        public Color SelectedIndicatorColor { get { return (Color)this.GetValue(SelectedIndicatorColorProperty); } set { this.SetValue(SelectedIndicatorColorProperty, value); } }
        public double IndicatorSize { get { return (double)this.GetValue(IndicatorSizeProperty); } set { this.SetValue(IndicatorSizeProperty, value); } }
        public bool HideSingle { get { return (bool)this.GetValue(HideSingleProperty); } set { this.SetValue(HideSingleProperty, value); } }
    }

    public enum ListViewSelectionMode
    {
        None,
        Single
    }

    public class ListView : View, IHostItemsView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create("ItemsSource", typeof(IEnumerable), typeof(ListView), null,
            propertyChanged: (b, o, n) => ((ListView)b).prp_Rows.Source = (IEnumerable)n);
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create("ItemTemplate", typeof(DataTemplate), typeof(ListView), null,
            propertyChanged: (b, o, n) => ((ListView)b).prp_Rows.Rebuild());
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create("SelectedItem", typeof(object), typeof(ListView), null, BindingMode.OneWayToSource,
            propertyChanged: (b, o, n) => ((ListView)b).ItemSelected?.Invoke(b, new SelectedItemChangedEventArgs(n, ((ListView)b).prp_Rows.IndexOf(n))));
        public static readonly BindableProperty SelectionModeProperty = BindableProperty.Create("SelectionMode", typeof(ListViewSelectionMode), typeof(ListView), ListViewSelectionMode.Single);
        public static readonly BindableProperty HasUnevenRowsProperty = BindableProperty.Create("HasUnevenRows", typeof(bool), typeof(ListView), false);
        public static readonly BindableProperty RowHeightProperty = BindableProperty.Create("RowHeight", typeof(int), typeof(ListView), -1);
        public static readonly BindableProperty SeparatorVisibilityProperty = BindableProperty.Create("SeparatorVisibility", typeof(SeparatorVisibility), typeof(ListView), SeparatorVisibility.Default);
        public static readonly BindableProperty SeparatorColorProperty = BindableProperty.Create("SeparatorColor", typeof(Color), typeof(ListView), Color.Default);

        readonly ItemRows prp_Rows;

        public ListView()
        {
            this.prp_Rows = new ItemRows(this, item => this.ItemTemplate);
        }

        public IEnumerable ItemsSource { get { return (IEnumerable)this.GetValue(ItemsSourceProperty); } set { this.SetValue(ItemsSourceProperty, value); } }
        public DataTemplate ItemTemplate { get { return (DataTemplate)this.GetValue(ItemTemplateProperty); } set { this.SetValue(ItemTemplateProperty, value); } }
        public object SelectedItem { get { return this.GetValue(SelectedItemProperty); } set { this.SetValue(SelectedItemProperty, value); } }
        public ListViewSelectionMode SelectionMode { get { return (ListViewSelectionMode)this.GetValue(SelectionModeProperty); } set { this.SetValue(SelectionModeProperty, value); } }
        public bool HasUnevenRows { get { return (bool)this.GetValue(HasUnevenRowsProperty); } set { this.SetValue(HasUnevenRowsProperty, value); } }
        public int RowHeight { get { return (int)this.GetValue(RowHeightProperty); } set { this.SetValue(RowHeightProperty, value); } }
        public SeparatorVisibility SeparatorVisibility { get { return (SeparatorVisibility)this.GetValue(SeparatorVisibilityProperty); } set { this.SetValue(SeparatorVisibilityProperty, value); } }
        public Color SeparatorColor { get { return (Color)this.GetValue(SeparatorColorProperty); } set { this.SetValue(SeparatorColorProperty, value); } }

        public event EventHandler<ItemTappedEventArgs> ItemTapped;
        public event EventHandler<SelectedItemChangedEventArgs> ItemSelected;

        IList<View> IHostItemsView.Rows
        {
            get { return this.prp_Rows.Rows.ToList(); }
        }

        void IHostItemsView.HostSelect(int index)
        {
            object lc_Item = this.prp_Rows.Items[index];
            if (this.SelectionMode == ListViewSelectionMode.Single) this.SelectedItem = lc_Item;
            this.ItemTapped?.Invoke(this, new ItemTappedEventArgs(null, lc_Item, index));
        }

        void IHostItemsView.HostLongPress(int index)
        {
        }
    }

    #endregion
}
