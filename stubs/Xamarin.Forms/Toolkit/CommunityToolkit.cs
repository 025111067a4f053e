// Stands in for Xamarin.CommunityToolkit: TouchEffect commands, XCT.Init, IAsyncCommand / AsyncCommand / CommandFactory, TabView / TabViewItem, StatusBarEffect.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Xamarin.CommunityToolkit.Helpers
{
    public static class XCT
    {
        public static void Init()
        {
        }
    }
}

namespace Xamarin.CommunityToolkit.Extensions
{
    /// <summary>Holds the namespace the app imports; the app calls none of its extension methods.</summary>
    public static class NavigationExtensions
    {
    }
}

namespace Xamarin.CommunityToolkit.UI.Views.Options
{
    /// <summary>Holds the namespace the app imports.</summary>
    public class MessageOptions
    {
    }
}

namespace Xamarin.CommunityToolkit.Effects
{
    /// <summary>Touch commands attached to any view; the host's Tap / LongPress run them.</summary>
    public class TouchEffect : RoutingEffect
    {
        /// <summary>
        /// Setting these attached properties only stores the value, since none has a change
        /// callback; in the toolkit, setting a command also adds a TouchEffect to the view's
        /// Effects.
        /// </summary>
        public static readonly BindableProperty CommandProperty = BindableProperty.CreateAttached("Command", typeof(ICommand), typeof(TouchEffect), null);
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.CreateAttached("CommandParameter", typeof(object), typeof(TouchEffect), null);
        public static readonly BindableProperty LongPressCommandProperty = BindableProperty.CreateAttached("LongPressCommand", typeof(ICommand), typeof(TouchEffect), null);
        public static readonly BindableProperty LongPressCommandParameterProperty = BindableProperty.CreateAttached("LongPressCommandParameter", typeof(object), typeof(TouchEffect), null);

        public TouchEffect() : base("Xamarin.CommunityToolkit.TouchEffect")
        {
        }

        public static ICommand GetCommand(BindableObject bindable) { return (ICommand)bindable.GetValue(CommandProperty); }
        public static void SetCommand(BindableObject bindable, ICommand value) { bindable.SetValue(CommandProperty, value); }
        public static object GetCommandParameter(BindableObject bindable) { return bindable.GetValue(CommandParameterProperty); }
        public static void SetCommandParameter(BindableObject bindable, object value) { bindable.SetValue(CommandParameterProperty, value); }
        public static ICommand GetLongPressCommand(BindableObject bindable) { return (ICommand)bindable.GetValue(LongPressCommandProperty); }
        public static void SetLongPressCommand(BindableObject bindable, ICommand value) { bindable.SetValue(LongPressCommandProperty, value); }
        public static object GetLongPressCommandParameter(BindableObject bindable) { return bindable.GetValue(LongPressCommandParameterProperty); }
        public static void SetLongPressCommandParameter(BindableObject bindable, object value) { bindable.SetValue(LongPressCommandParameterProperty, value); }
    }

    public class StatusBarEffect : RoutingEffect
    {
        public StatusBarEffect() : base("Xamarin.CommunityToolkit.StatusBarEffect")
        {
        }
    }
}

namespace Xamarin.CommunityToolkit.ObjectModel
{
    public interface IAsyncCommand : ICommand
    {
        Task ExecuteAsync();
        void RaiseCanExecuteChanged();
    }

    public class AsyncCommand : IAsyncCommand
    {
        readonly Func<Task> prp_Execute;
        readonly Func<object, bool> prp_CanExecute;

        public AsyncCommand(Func<Task> execute, Func<object, bool> canExecute = null)
        {
            if (execute == null) throw new ArgumentNullException(nameof(execute));
            this.prp_Execute = execute;
            this.prp_CanExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return this.prp_CanExecute == null || this.prp_CanExecute(parameter);
        }

        public Task ExecuteAsync()
        {
            return this.prp_Execute();
        }

        /// <summary>As in the toolkit: the task runs on the UI thread and a fault surfaces there.</summary>
        public async void Execute(object parameter)
        {
            await this.ExecuteAsync();
        }

        public void RaiseCanExecuteChanged()
        {
            this.CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public static class CommandFactory
    {
        public static IAsyncCommand Create(Func<Task> execute)
        {
            return new AsyncCommand(execute);
        }

        public static IAsyncCommand Create(Func<Task> execute, Func<bool> canExecute)
        {
            return new AsyncCommand(execute, o => canExecute());
        }
    }
}

namespace Xamarin.CommunityToolkit.UI.Views
{
    public enum TabStripPlacement
    {
        Top,
        Bottom
    }

    public class TabSelectionChangedEventArgs : EventArgs
    {
        public int NewPosition { get; set; }
        public int OldPosition { get; set; }
    }

    /// <summary>Tabs over contents: the tab headers are tappable, the selected tab's content is shown.</summary>
    [ContentProperty("TabItems")]
    public class TabView : ContentView
    {
        /// <summary>
        /// These strip and indicator settings are only stored and nothing in this stub reads them,
        /// whereas the toolkit's TabView uses them to lay out and color its tab strip.
        /// </summary>
        public static readonly BindableProperty TabStripBackgroundColorProperty = BindableProperty.Create("TabStripBackgroundColor", typeof(Color), typeof(TabView), Color.Default);
        public static readonly BindableProperty TabContentBackgroundColorProperty = BindableProperty.Create("TabContentBackgroundColor", typeof(Color), typeof(TabView), Color.Default);
        public static readonly BindableProperty TabIndicatorColorProperty = BindableProperty.Create("TabIndicatorColor", typeof(Color), typeof(TabView), Color.Default);
        public static readonly BindableProperty TabStripHeightProperty = BindableProperty.Create("TabStripHeight", typeof(double), typeof(TabView), 48.0);
        public static readonly BindableProperty TabStripPlacementProperty = BindableProperty.Create("TabStripPlacement", typeof(TabStripPlacement), typeof(TabView), TabStripPlacement.Top);
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create("SelectedIndex", typeof(int), typeof(TabView), -1, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((TabView)b).OnSelectedIndexChanged((int)o, (int)n));

        ObservableCollection<TabViewItem> prp_TabItems;

        public TabView()
        {
            this.TabItems = new ObservableCollection<TabViewItem>();
        }

        public ObservableCollection<TabViewItem> TabItems
        {
            get { return this.prp_TabItems; }
            set
            {
                if (this.prp_TabItems != null)
                {
                    this.prp_TabItems.CollectionChanged -= this.OnTabItemsChanged;
                    foreach (TabViewItem lc_Item in this.prp_TabItems) this.RemoveLogicalChild(lc_Item);
                }
                this.prp_TabItems = value;
                if (value != null)
                {
                    value.CollectionChanged += this.OnTabItemsChanged;
                    foreach (TabViewItem lc_Item in value) this.AddLogicalChild(lc_Item);
                }
                this.EnsureSelection();
            }
        }

        public Color TabStripBackgroundColor { get { return (Color)this.GetValue(TabStripBackgroundColorProperty); } set { this.SetValue(TabStripBackgroundColorProperty, value); } }
        public Color TabContentBackgroundColor { get { return (Color)this.GetValue(TabContentBackgroundColorProperty); } set { this.SetValue(TabContentBackgroundColorProperty, value); } }
        public Color TabIndicatorColor { get { return (Color)this.GetValue(TabIndicatorColorProperty); } set { this.SetValue(TabIndicatorColorProperty, value); } }
        public double TabStripHeight { get { return (double)this.GetValue(TabStripHeightProperty); } set { this.SetValue(TabStripHeightProperty, value); } }
        public TabStripPlacement TabStripPlacement { get { return (TabStripPlacement)this.GetValue(TabStripPlacementProperty); } set { this.SetValue(TabStripPlacementProperty, value); } }
        public int SelectedIndex { get { return (int)this.GetValue(SelectedIndexProperty); } set { this.SetValue(SelectedIndexProperty, value); } }

        public event EventHandler<TabSelectionChangedEventArgs> SelectionChanged;

        void OnTabItemsChanged(object u_Sender, NotifyCollectionChangedEventArgs u_Args)
        {
            if (u_Args.Action == NotifyCollectionChangedAction.Reset)
            {
                foreach (Element lc_Child in System.Linq.Enumerable.ToList(this.LogicalChildren)) if (lc_Child is TabViewItem) this.RemoveLogicalChild(lc_Child);
            }
            if (u_Args.OldItems != null) foreach (TabViewItem lc_Item in u_Args.OldItems) this.RemoveLogicalChild(lc_Item);
            if (u_Args.NewItems != null) foreach (TabViewItem lc_Item in u_Args.NewItems) this.AddLogicalChild(lc_Item);
            this.EnsureSelection();
        }

        void EnsureSelection()
        {
            int lc_Count = this.prp_TabItems == null ? 0 : this.prp_TabItems.Count;
            if (lc_Count == 0) this.SelectedIndex = -1;
            else if (this.SelectedIndex < 0 || this.SelectedIndex >= lc_Count) this.SelectedIndex = 0;
            else this.ShowSelected();
        }

        void OnSelectedIndexChanged(int u_Old, int u_New)
        {
            this.ShowSelected();
            this.SelectionChanged?.Invoke(this, new TabSelectionChangedEventArgs { OldPosition = u_Old, NewPosition = u_New });
        }

        void ShowSelected()
        {
            if (this.prp_TabItems == null) return;
            for (int lc_Index = 0; lc_Index < this.prp_TabItems.Count; lc_Index++) this.prp_TabItems[lc_Index].IsSelected = lc_Index == this.SelectedIndex;
        }
    }

    [ContentProperty("Content")]
    public class TabViewItem : TemplatedView, IHostTappable, IHostText
    {
        /// <summary>
        /// The color and font-size pairs are only stored and nothing here reads them, whereas the
        /// toolkit's item switches its header to the Selected values while IsSelected is true.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(TabViewItem), null);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create("TextColor", typeof(Color), typeof(TabViewItem), Color.Default);
        public static readonly BindableProperty TextColorSelectedProperty = BindableProperty.Create("TextColorSelected", typeof(Color), typeof(TabViewItem), Color.Default);
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create("FontSize", typeof(double), typeof(TabViewItem), 14.0);
        public static readonly BindableProperty FontSizeSelectedProperty = BindableProperty.Create("FontSizeSelected", typeof(double), typeof(TabViewItem), 14.0);
        public static readonly BindableProperty ContentProperty = BindableProperty.Create("Content", typeof(View), typeof(TabViewItem), null,
            propertyChanged: (b, o, n) => ((TabViewItem)b).ShowContent((View)o));
        public static readonly BindableProperty IsSelectedProperty = BindableProperty.Create("IsSelected", typeof(bool), typeof(TabViewItem), false,
            propertyChanged: (b, o, n) => ((TabViewItem)b).ShowContent(null));

        public string Text { get { return (string)this.GetValue(TextProperty); } set { this.SetValue(TextProperty, value); } }
        public Color TextColor { get { return (Color)this.GetValue(TextColorProperty); } set { this.SetValue(TextColorProperty, value); } }
        public Color TextColorSelected { get { return (Color)this.GetValue(TextColorSelectedProperty); } set { this.SetValue(TextColorSelectedProperty, value); } }
        public double FontSize { get { return (double)this.GetValue(FontSizeProperty); } set { this.SetValue(FontSizeProperty, value); } }
        public double FontSizeSelected { get { return (double)this.GetValue(FontSizeSelectedProperty); } set { this.SetValue(FontSizeSelectedProperty, value); } }
        public View Content { get { return (View)this.GetValue(ContentProperty); } set { this.SetValue(ContentProperty, value); } }
        public bool IsSelected { get { return (bool)this.GetValue(IsSelectedProperty); } set { this.SetValue(IsSelectedProperty, value); } }

        public event EventHandler TabTapped;

        /// <summary>Only the selected tab's content is on screen.</summary>
        void ShowContent(View u_Old)
        {
            if (u_Old != null) this.RemoveLogicalChild(u_Old);
            View lc_Content = this.Content;
            if (lc_Content == null) return;
            if (this.IsSelected) this.AddLogicalChild(lc_Content);
            else this.RemoveLogicalChild(lc_Content);
        }

        string IHostText.HostText
        {
            // Host-only text: a selected tab's header is wrapped in brackets, so Text "Home" reads
            // "[Home]" while selected and "Home" otherwise.
            get { return (this.IsSelected ? "[" + this.Text + "]" : this.Text); }
        }

        bool IHostTappable.HostTap()
        {
            // Host-only tap: when the parent is a TabView, the tap selects this tab by its
            // position in TabItems before raising TabTapped, and the tap is always reported as
            // handled.
            TabView lc_TabView = this.Parent as TabView;
            if (lc_TabView != null) lc_TabView.SelectedIndex = lc_TabView.TabItems.IndexOf(this);
            this.TabTapped?.Invoke(this, EventArgs.Empty);
            return true;
        }

        bool IHostTappable.HostLongPress()
        {
            return false;
        }
    }
}
