// Stands in for Syncfusion.ListView.XForms (SfListView): a row realised per item, selection, item tap / hold / drag events, the right swipe template and the layouts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Syncfusion.ListView.XForms
{
    #region ' Enums and event args '

    /// <summary>
    /// The SelectionMode here has no SingleDeselect member. Syncfusion's SelectionMode has
    /// SingleDeselect, where tapping the selected item clears the selection.
    /// </summary>
    public enum SelectionMode { None, Single, Multiple }
    public enum AutoFitMode { None, Height, DynamicHeight }
    /// <summary>
    /// OnDragIndicator is not a member here. In SfListView, DragStartMode is a flags enum that also
    /// has OnDragIndicator, which starts a drag from a DragIndicatorView.
    /// </summary>
    public enum DragStartMode { None, OnHold }
    /// <summary>
    /// Dragging is not a member here, so HostDrag raises only Start and then Drop. Syncfusion's
    /// DragAction also has Dragging, which is raised repeatedly while the item moves.
    /// </summary>
    public enum DragAction { Start, Drop }
    public enum Orientation { Vertical, Horizontal }
    public enum CachingStrategy { RecycleTemplate, CreateNewTemplate }

    public class ItemTappedEventArgs : EventArgs
    {
        internal ItemTappedEventArgs(object u_ItemData)
        {
            this.ItemData = u_ItemData;
        }

        public object ItemData { get; private set; }
    }

    public class ItemHoldingEventArgs : EventArgs
    {
        internal ItemHoldingEventArgs(object u_ItemData)
        {
            this.ItemData = u_ItemData;
        }

        public object ItemData { get; private set; }
    }

    public class ItemSelectionChangedEventArgs : EventArgs
    {
        internal ItemSelectionChangedEventArgs(IList<object> u_AddedItems, IList<object> u_RemovedItems)
        {
            this.AddedItems = u_AddedItems;
            this.RemovedItems = u_RemovedItems;
        }

        public IList<object> AddedItems { get; private set; }
        public IList<object> RemovedItems { get; private set; }
    }

    public class ItemDraggingEventArgs : EventArgs
    {
        internal ItemDraggingEventArgs(DragAction u_Action, object u_ItemData, int u_OldIndex, int u_NewIndex)
        {
            this.Action = u_Action;
            this.ItemData = u_ItemData;
            this.OldIndex = u_OldIndex;
            this.NewIndex = u_NewIndex;
        }

        public DragAction Action { get; private set; }
        public object ItemData { get; private set; }
        public int OldIndex { get; private set; }
        public int NewIndex { get; private set; }
        public bool Cancel { get; set; }
    }

    #endregion

    #region ' Layouts '

    public abstract class LayoutBase : BindableObject
    {
        /// <summary>Nothing is scrolled here: every row is realised and the host sees them all.</summary>
        public void ScrollToRowIndex(int rowIndex, bool disableAnimation = false)
        {
        }
    }

    public class LinearLayout : LayoutBase
    {
    }

    public class GridLayout : LayoutBase
    {
        public static readonly BindableProperty SpanCountProperty = BindableProperty.Create("SpanCount", typeof(int), typeof(GridLayout), 1);

        public int SpanCount { get { return (int)this.GetValue(SpanCountProperty); } set { this.SetValue(SpanCountProperty, value); } }
    }

    #endregion

    public class SfListView : View, IHostItemsView
    {
        #region ' Bindable properties '

        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create("ItemsSource", typeof(object), typeof(SfListView), null,
            propertyChanged: (b, o, n) => ((SfListView)b).prp_Rows.Source = n as IEnumerable);
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create("ItemTemplate", typeof(DataTemplate), typeof(SfListView), null,
            propertyChanged: (b, o, n) => ((SfListView)b).prp_Rows.Rebuild());
        public static readonly BindableProperty RightSwipeTemplateProperty = BindableProperty.Create("RightSwipeTemplate", typeof(DataTemplate), typeof(SfListView), null,
            propertyChanged: (b, o, n) => ((SfListView)b).prp_Rows.Rebuild());
        public static readonly BindableProperty AllowSwipingProperty = BindableProperty.Create("AllowSwiping", typeof(bool), typeof(SfListView), false,
            propertyChanged: (b, o, n) => ((SfListView)b).prp_Rows.Rebuild());
        public static readonly BindableProperty SelectionModeProperty = BindableProperty.Create("SelectionMode", typeof(SelectionMode), typeof(SfListView), SelectionMode.Single);
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create("SelectedItem", typeof(object), typeof(SfListView), null, BindingMode.TwoWay);
        public static readonly BindableProperty SelectedItemsProperty = BindableProperty.Create("SelectedItems", typeof(ObservableCollection<object>), typeof(SfListView), null,
            defaultValueCreator: b => new ObservableCollection<object>());
        public static readonly BindableProperty LayoutManagerProperty = BindableProperty.Create("LayoutManager", typeof(LayoutBase), typeof(SfListView), null,
            defaultValueCreator: b => new LinearLayout());
        public static readonly BindableProperty AutoFitModeProperty = BindableProperty.Create("AutoFitMode", typeof(AutoFitMode), typeof(SfListView), AutoFitMode.None);
        public static readonly BindableProperty DragStartModeProperty = BindableProperty.Create("DragStartMode", typeof(DragStartMode), typeof(SfListView), DragStartMode.None);
        public static readonly BindableProperty ItemSpacingProperty = BindableProperty.Create("ItemSpacing", typeof(Thickness), typeof(SfListView), default(Thickness));
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create("Padding", typeof(Thickness), typeof(SfListView), default(Thickness));
        public static readonly BindableProperty IsScrollBarVisibleProperty = BindableProperty.Create("IsScrollBarVisible", typeof(bool), typeof(SfListView), true);
        public static readonly BindableProperty IsScrollingEnabledProperty = BindableProperty.Create("IsScrollingEnabled", typeof(bool), typeof(SfListView), true);
        public static readonly BindableProperty OrientationProperty = BindableProperty.Create("Orientation", typeof(Orientation), typeof(SfListView), Orientation.Vertical);
        public static readonly BindableProperty SelectionBackgroundColorProperty = BindableProperty.Create("SelectionBackgroundColor", typeof(Color), typeof(SfListView), Color.Default);
        public static readonly BindableProperty ListViewCachingStrategyProperty = BindableProperty.Create("ListViewCachingStrategy", typeof(CachingStrategy), typeof(SfListView), CachingStrategy.RecycleTemplate);

        public object ItemsSource { get { return this.GetValue(ItemsSourceProperty); } set { this.SetValue(ItemsSourceProperty, value); } }
        public DataTemplate ItemTemplate { get { return (DataTemplate)this.GetValue(ItemTemplateProperty); } set { this.SetValue(ItemTemplateProperty, value); } }
        public DataTemplate RightSwipeTemplate { get { return (DataTemplate)this.GetValue(RightSwipeTemplateProperty); } set { this.SetValue(RightSwipeTemplateProperty, value); } }
        public bool AllowSwiping { get { return (bool)this.GetValue(AllowSwipingProperty); } set { this.SetValue(AllowSwipingProperty, value); } }
        public SelectionMode SelectionMode { get { return (SelectionMode)this.GetValue(SelectionModeProperty); } set { this.SetValue(SelectionModeProperty, value); } }
        public object SelectedItem { get { return this.GetValue(SelectedItemProperty); } set { this.SetValue(SelectedItemProperty, value); } }
        public ObservableCollection<object> SelectedItems { get { return (ObservableCollection<object>)this.GetValue(SelectedItemsProperty); } set { this.SetValue(SelectedItemsProperty, value); } }
        public LayoutBase LayoutManager { get { return (LayoutBase)this.GetValue(LayoutManagerProperty); } set { this.SetValue(LayoutManagerProperty, value); } }
        public AutoFitMode AutoFitMode { get { return (AutoFitMode)this.GetValue(AutoFitModeProperty); } set { this.SetValue(AutoFitModeProperty, value); } }
        public DragStartMode DragStartMode { get { return (DragStartMode)this.GetValue(DragStartModeProperty); } set { this.SetValue(DragStartModeProperty, value); } }
        public Thickness ItemSpacing { get { return (Thickness)this.GetValue(ItemSpacingProperty); } set { this.SetValue(ItemSpacingProperty, value); } }
        public Thickness Padding { get { return (Thickness)this.GetValue(PaddingProperty); } set { this.SetValue(PaddingProperty, value); } }
        public bool IsScrollBarVisible { get { return (bool)this.GetValue(IsScrollBarVisibleProperty); } set { this.SetValue(IsScrollBarVisibleProperty, value); } }
        public bool IsScrollingEnabled { get { return (bool)this.GetValue(IsScrollingEnabledProperty); } set { this.SetValue(IsScrollingEnabledProperty, value); } }
        public Orientation Orientation { get { return (Orientation)this.GetValue(OrientationProperty); } set { this.SetValue(OrientationProperty, value); } }
        public Color SelectionBackgroundColor { get { return (Color)this.GetValue(SelectionBackgroundColorProperty); } set { this.SetValue(SelectionBackgroundColorProperty, value); } }
        public CachingStrategy ListViewCachingStrategy { get { return (CachingStrategy)this.GetValue(ListViewCachingStrategyProperty); } set { this.SetValue(ListViewCachingStrategyProperty, value); } }

        #endregion

        #region ' Rows '

        readonly ItemRows prp_Rows;

        public SfListView()
        {
            this.prp_Rows = new ItemRows(this, this.TemplateFor);
        }

        public event EventHandler<ItemTappedEventArgs> ItemTapped;
        public event EventHandler<ItemHoldingEventArgs> ItemHolding;
        public event EventHandler<ItemSelectionChangedEventArgs> SelectionChanged;
        public event EventHandler<ItemDraggingEventArgs> ItemDragging;

        public void RefreshView()
        {
            this.prp_Rows.Rebuild();
        }

        public void RefreshListViewItem(int startIndex = -1, int endIndex = -1, bool canReload = false)
        {
            // startIndex, endIndex and canReload are ignored, and every row is rebuilt. SfListView
            // refreshes only the items in the given range.
            this.prp_Rows.Rebuild();
        }

        /// <summary>The row of an item: its item template, and beside it the right swipe template when swiping is allowed (the host cannot swipe, so it stays shown).</summary>
        DataTemplate TemplateFor(object u_Item)
        {
            DataTemplate lc_Swipe = this.AllowSwiping ? this.RightSwipeTemplate : null;
            if (lc_Swipe == null) return this.ItemTemplate;
            return new DataTemplate(() => new StackLayout { Children = { this.CreateView(this.ItemTemplate, u_Item), this.CreateView(lc_Swipe, u_Item) } });
        }

        View CreateView(DataTemplate u_Template, object u_Item)
        {
            if (u_Template is DataTemplateSelector) u_Template = ((DataTemplateSelector)u_Template).SelectTemplate(u_Item, this);
            object lc_Content = u_Template == null ? null : u_Template.CreateContent();
            ViewCell lc_Cell = lc_Content as ViewCell;
            if (lc_Cell != null)
            {
                lc_Content = lc_Cell.View;
                lc_Cell.View = null;
            }
            return lc_Content as View ?? new Label { Text = u_Item == null ? null : u_Item.ToString() };
        }

        object ItemAt(int u_Index)
        {
            if (u_Index < 0 || u_Index >= this.prp_Rows.Items.Count) throw new ArgumentOutOfRangeException("index");
            return this.prp_Rows.Items[u_Index];
        }

        #endregion

        #region ' Host '

        IList<View> IHostItemsView.Rows
        {
            get { return this.prp_Rows.Rows.ToList(); }
        }

        /// <summary>A tap on row <paramref name="index"/>: ItemTapped, then the selection as SelectionMode says, then SelectionChanged.</summary>
        void IHostItemsView.HostSelect(int index)
        {
            object lc_Item = this.ItemAt(index);
            this.ItemTapped?.Invoke(this, new ItemTappedEventArgs(lc_Item));
            List<object> lc_Added = new List<object>();
            List<object> lc_Removed = new List<object>();
            switch (this.SelectionMode)
            {
                case SelectionMode.None:
                    return;
                case SelectionMode.Single:
                    if (object.Equals(this.SelectedItem, lc_Item)) return;
                    lc_Removed.AddRange(this.SelectedItems);
                    this.SelectedItems.Clear();
                    this.SelectedItems.Add(lc_Item);
                    lc_Added.Add(lc_Item);
                    this.SelectedItem = lc_Item;
                    break;
                case SelectionMode.Multiple:
                    if (this.SelectedItems.Remove(lc_Item)) lc_Removed.Add(lc_Item);
                    else
                    {
                        this.SelectedItems.Add(lc_Item);
                        lc_Added.Add(lc_Item);
                    }
                    this.SelectedItem = this.SelectedItems.LastOrDefault();
                    break;
            }
            // No SelectionChanging event comes before SelectionChanged here. SfListView raises
            // SelectionChanging first, and a handler can cancel the change there.
            this.SelectionChanged?.Invoke(this, new ItemSelectionChangedEventArgs(lc_Added, lc_Removed));
        }

        void IHostItemsView.HostLongPress(int index)
        {
            this.ItemHolding?.Invoke(this, new ItemHoldingEventArgs(this.ItemAt(index)));
        }

        /// <summary>
        /// Host hook: drags row <paramref name="oldIndex"/> to <paramref name="newIndex"/> when DragStartMode allows it (ItemDragging Start, then Drop).
        /// False when it may not start or a handler cancels. As with Syncfusion's default (the drag-drop controller does not update the source), the items keep their order.
        /// </summary>
        public bool HostDrag(int oldIndex, int newIndex)
        {
            if (this.DragStartMode == DragStartMode.None) return false;
            object lc_Item = this.ItemAt(oldIndex);
            foreach (DragAction lc_Action in new[] { DragAction.Start, DragAction.Drop })
            {
                ItemDraggingEventArgs lc_Args = new ItemDraggingEventArgs(lc_Action, lc_Item, oldIndex, lc_Action == DragAction.Start ? oldIndex : newIndex);
                this.ItemDragging?.Invoke(this, lc_Args);
                if (lc_Args.Cancel) return false;
            }
            return true;
        }

        #endregion
    }
}
