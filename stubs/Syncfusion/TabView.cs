// Stands in for Syncfusion.XForms.TabView (SfTabView, SfTabItem): tabs whose headers the host taps; only the selected tab's content is on screen.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Syncfusion.XForms.TabView
{
    public class SelectionChangedEventArgs : EventArgs
    {
        internal SelectionChangedEventArgs(int u_Index)
        {
            this.Index = u_Index;
        }

        public int Index { get; private set; }
    }

    public class TabItemCollection : ObservableCollection<SfTabItem>
    {
    }

    [ContentProperty("Items")]
    public class SfTabView : View
    {
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create("SelectedIndex", typeof(int), typeof(SfTabView), 0, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SfTabView)b).OnSelectedIndexChanged((int)n));

        public int SelectedIndex { get { return (int)this.GetValue(SelectedIndexProperty); } set { this.SetValue(SelectedIndexProperty, value); } }

        TabItemCollection prp_Items;

        public SfTabView()
        {
            this.Items = new TabItemCollection();
        }

        public TabItemCollection Items
        {
            get { return this.prp_Items; }
            set
            {
                if (this.prp_Items != null)
                {
                    this.prp_Items.CollectionChanged -= this.OnItemsChanged;
                    foreach (SfTabItem lc_Item in this.prp_Items) this.RemoveLogicalChild(lc_Item);
                }
                this.prp_Items = value;
                if (value != null)
                {
                    value.CollectionChanged += this.OnItemsChanged;
                    foreach (SfTabItem lc_Item in value) this.AddLogicalChild(lc_Item);
                }
                this.ShowSelected();
            }
        }

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        void OnItemsChanged(object u_Sender, NotifyCollectionChangedEventArgs u_Args)
        {
            if (u_Args.Action == NotifyCollectionChangedAction.Reset)
            {
                foreach (SfTabItem lc_Item in this.LogicalChildren.OfType<SfTabItem>().ToList()) this.RemoveLogicalChild(lc_Item);
            }
            if (u_Args.OldItems != null) foreach (SfTabItem lc_Item in u_Args.OldItems) this.RemoveLogicalChild(lc_Item);
            if (u_Args.NewItems != null) foreach (SfTabItem lc_Item in u_Args.NewItems) this.AddLogicalChild(lc_Item);
            this.ShowSelected();
        }

        void OnSelectedIndexChanged(int u_Index)
        {
            this.ShowSelected();
            this.SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(u_Index));
        }

        void ShowSelected()
        {
            if (this.prp_Items == null) return;
            for (int lc_Index = 0; lc_Index < this.prp_Items.Count; lc_Index++) this.prp_Items[lc_Index].IsSelected = lc_Index == this.SelectedIndex;
        }
    }

    public class SfTabItem : View, IHostTappable, IHostText
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create("Title", typeof(string), typeof(SfTabItem), null);
        public static readonly BindableProperty ContentProperty = BindableProperty.Create("Content", typeof(View), typeof(SfTabItem), null,
            propertyChanged: (b, o, n) => ((SfTabItem)b).ShowContent((View)o));

        public string Title { get { return (string)this.GetValue(TitleProperty); } set { this.SetValue(TitleProperty, value); } }
        public View Content { get { return (View)this.GetValue(ContentProperty); } set { this.SetValue(ContentProperty, value); } }

        bool prp_IsSelected;

        internal bool IsSelected
        {
            get { return this.prp_IsSelected; }
            set
            {
                if (this.prp_IsSelected == value) return;
                this.prp_IsSelected = value;
                this.ShowContent(null);
            }
        }

        /// <summary>Only the selected tab's content is on screen.</summary>
        void ShowContent(View u_Old)
        {
            if (u_Old != null) this.RemoveLogicalChild(u_Old);
            View lc_Content = this.Content;
            if (lc_Content == null) return;
            if (this.prp_IsSelected) this.AddLogicalChild(lc_Content);
            else this.RemoveLogicalChild(lc_Content);
        }

        string IHostText.HostText
        {
            get { return this.prp_IsSelected ? "[" + this.Title + "]" : this.Title; }
        }

        /// <summary>A tap on the tab's header selects it; on the selected tab there is nothing to do.</summary>
        bool IHostTappable.HostTap()
        {
            SfTabView lc_TabView = this.Parent as SfTabView;
            if (lc_TabView == null || this.prp_IsSelected) return false;
            lc_TabView.SelectedIndex = lc_TabView.Items.IndexOf(this);
            return true;
        }

        bool IHostTappable.HostLongPress()
        {
            return false;
        }
    }
}
