// Stands in for Xamarin.Forms: Application, pages and navigation (Page, ContentPage, NavigationPage, INavigation, MultiPage, TabbedPage, CarouselPage), alerts answered by the host.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    #region ' Navigation '

    public interface INavigation
    {
        IReadOnlyList<Page> ModalStack { get; }
        IReadOnlyList<Page> NavigationStack { get; }
        void InsertPageBefore(Page page, Page before);
        Task<Page> PopAsync();
        Task<Page> PopAsync(bool animated);
        Task<Page> PopModalAsync();
        Task<Page> PopModalAsync(bool animated);
        Task PopToRootAsync();
        Task PopToRootAsync(bool animated);
        Task PushAsync(Page page);
        Task PushAsync(Page page, bool animated);
        Task PushModalAsync(Page page);
        Task PushModalAsync(Page page, bool animated);
        void RemovePage(Page page);
    }

    public interface IPageContainer<out T> where T : Page
    {
        T CurrentPage { get; }
    }

    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(Page page)
        {
            this.Page = page;
        }

        public Page Page { get; private set; }
    }

    /// <summary>The Navigation of any element: the NavigationPage above it for the stack, the Application for modal pages.</summary>
    internal sealed class NavigationProxy : INavigation
    {
        readonly Element prp_Owner;

        public NavigationProxy(Element u_Owner)
        {
            this.prp_Owner = u_Owner;
        }

        NavigationPage FindNavigationPage()
        {
            for (Element lc_Element = this.prp_Owner; lc_Element != null; lc_Element = lc_Element.Parent)
            {
                if (lc_Element is NavigationPage) return (NavigationPage)lc_Element;
            }
            return null;
        }

        NavigationPage RequireNavigationPage(string u_Method)
        {
            NavigationPage lc_Page = this.FindNavigationPage();
            if (lc_Page == null) throw new InvalidOperationException(u_Method + " is not supported globally on Android, please use a NavigationPage.");
            return lc_Page;
        }

        static Application RequireApplication()
        {
            if (Application.Current == null) throw new InvalidOperationException("There is no Application.Current");
            return Application.Current;
        }

        public IReadOnlyList<Page> ModalStack
        {
            get { return Application.Current == null ? new List<Page>() : Application.Current.ModalPages.ToList(); }
        }

        public IReadOnlyList<Page> NavigationStack
        {
            get
            {
                NavigationPage lc_Page = this.FindNavigationPage();
                return lc_Page == null ? new List<Page>() : lc_Page.Stack.ToList();
            }
        }

        public void InsertPageBefore(Page page, Page before) { this.RequireNavigationPage("InsertPageBefore").InsertPageBeforeCore(page, before); }
        public Task<Page> PopAsync() { return this.PopAsync(true); }
        public Task<Page> PopAsync(bool animated) { return this.RequireNavigationPage("PopAsync").PopAsync(animated); }
        public Task<Page> PopModalAsync() { return this.PopModalAsync(true); }
        /// <summary>
        /// The animated flag is ignored here and in PushModalAsync below, and both finish at once;
        /// Xamarin.Forms passes the flag on to the platform's modal transition.
        /// </summary>
        public Task<Page> PopModalAsync(bool animated) { return RequireApplication().PopModal(); }
        public Task PopToRootAsync() { return this.PopToRootAsync(true); }
        public Task PopToRootAsync(bool animated) { return this.RequireNavigationPage("PopToRootAsync").PopToRootAsync(animated); }
        public Task PushAsync(Page page) { return this.PushAsync(page, true); }
        public Task PushAsync(Page page, bool animated) { return this.RequireNavigationPage("PushAsync").PushAsync(page, animated); }
        public Task PushModalAsync(Page page) { return this.PushModalAsync(page, true); }
        public Task PushModalAsync(Page page, bool animated) { return RequireApplication().PushModal(page); }
        public void RemovePage(Page page) { this.RequireNavigationPage("RemovePage").RemovePageCore(page); }
    }

    #endregion

    #region ' Page '

    public class Page : VisualElement
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create("Title", typeof(string), typeof(Page), null);
        public static readonly BindableProperty IconImageSourceProperty = BindableProperty.Create("IconImageSource", typeof(ImageSource), typeof(Page), null);
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create("Padding", typeof(Thickness), typeof(Page), default(Thickness));
        public static readonly BindableProperty IsBusyProperty = BindableProperty.Create("IsBusy", typeof(bool), typeof(Page), false);
        public static readonly BindableProperty BackgroundImageSourceProperty = BindableProperty.Create("BackgroundImageSource", typeof(ImageSource), typeof(Page), null);

        public string Title { get { return (string)this.GetValue(TitleProperty); } set { this.SetValue(TitleProperty, value); } }
        public ImageSource IconImageSource { get { return (ImageSource)this.GetValue(IconImageSourceProperty); } set { this.SetValue(IconImageSourceProperty, value); } }
        public Thickness Padding { get { return (Thickness)this.GetValue(PaddingProperty); } set { this.SetValue(PaddingProperty, value); } }
        public bool IsBusy { get { return (bool)this.GetValue(IsBusyProperty); } set { this.SetValue(IsBusyProperty, value); } }
        public ImageSource BackgroundImageSource { get { return (ImageSource)this.GetValue(BackgroundImageSourceProperty); } set { this.SetValue(BackgroundImageSourceProperty, value); } }

        #region ' Appearing '

        bool prp_HasAppeared;

        internal bool HasAppeared
        {
            get { return this.prp_HasAppeared; }
        }

        public event EventHandler Appearing;
        public event EventHandler Disappearing;

        protected virtual void OnAppearing() { }
        protected virtual void OnDisappearing() { }

        internal virtual Page CurrentChild
        {
            get { return null; }
        }

        public void SendAppearing()
        {
            if (this.prp_HasAppeared) return;
            this.prp_HasAppeared = true;
            this.OnAppearing();
            this.Appearing?.Invoke(this, EventArgs.Empty);
            Page lc_Child = this.CurrentChild;
            if (lc_Child != null) lc_Child.SendAppearing();
            if (Application.Current != null) Application.Current.SendPageAppearing(this);
        }

        public void SendDisappearing()
        {
            if (!this.prp_HasAppeared) return;
            Page lc_Child = this.CurrentChild;
            if (lc_Child != null) lc_Child.SendDisappearing();
            this.prp_HasAppeared = false;
            this.OnDisappearing();
            this.Disappearing?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region ' Back button '

        protected virtual bool OnBackButtonPressed()
        {
            Application lc_Application = this.RealParent as Application;
            if (lc_Application == null || this == lc_Application.MainPage) return false;
            lc_Application.PopModal();
            return true;
        }

        public bool SendBackButtonPressed()
        {
            return this.OnBackButtonPressed();
        }

        #endregion

        #region ' Alerts (answered by the host) '

        public Task DisplayAlert(string title, string message, string cancel)
        {
            // In this stub the alert goes to Host.ShowAlert rather than to a platform dialog, and
            // the returned task is the one that call gives back.
            return Host.ShowAlert(new HostAlert(HostAlertKind.Alert, this, title, message, null, cancel, null, null, null, null));
        }

        public async Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
        {
            string lc_Answer = await Host.ShowAlert(new HostAlert(HostAlertKind.Alert, this, title, message, accept, cancel, null, null, null, null));
            // The result comes from comparing the host's answer text with accept. A null answer,
            // or any other text, counts as cancel. If accept and cancel have the same text, every
            // answer counts as accept.
            return lc_Answer != null && lc_Answer == accept;
        }

        public Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons)
        {
            return Host.ShowAlert(new HostAlert(HostAlertKind.ActionSheet, this, title, null, null, cancel, destruction, buttons, null, null));
        }

        public Task<string> DisplayPromptAsync(string title, string message, string accept = "OK", string cancel = "Cancel", string placeholder = null,
            int maxLength = -1, Keyboard keyboard = null, string initialValue = "")
        {
            // maxLength and keyboard are not passed on, so the prompt here has no length limit or
            // keyboard setting. Xamarin.Forms applies both to the prompt's entry.
            return Host.ShowAlert(new HostAlert(HostAlertKind.Prompt, this, title, message, accept, cancel, null, null, placeholder, initialValue));
        }

        #endregion

        /// <summary>
        /// ForceLayout and LayoutChildren have empty bodies here; in Xamarin.Forms the page lays
        /// out its children into its area, less Padding.
        /// </summary>
        public void ForceLayout() { }
        protected virtual void LayoutChildren(double x, double y, double width, double height) { }
    }

    [ContentProperty("Content")]
    public class ContentPage : Page
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create("Content", typeof(View), typeof(ContentPage), null,
            propertyChanged: (b, o, n) =>
            {
                if (o != null) ((ContentPage)b).RemoveLogicalChild((View)o);
                if (n != null) ((ContentPage)b).AddLogicalChild((View)n);
            });

        public View Content { get { return (View)this.GetValue(ContentProperty); } set { this.SetValue(ContentProperty, value); } }
    }

    #endregion

    #region ' NavigationPage '

    public class NavigationPage : Page, IPageContainer<Page>
    {
        public static readonly BindableProperty HasNavigationBarProperty = BindableProperty.CreateAttached("HasNavigationBar", typeof(bool), typeof(NavigationPage), true);
        public static readonly BindableProperty HasBackButtonProperty = BindableProperty.CreateAttached("HasBackButton", typeof(bool), typeof(NavigationPage), true);
        public static readonly BindableProperty BackButtonTitleProperty = BindableProperty.CreateAttached("BackButtonTitle", typeof(string), typeof(NavigationPage), null);
        public static readonly BindableProperty BarBackgroundColorProperty = BindableProperty.Create("BarBackgroundColor", typeof(Color), typeof(NavigationPage), Color.Default);
        public static readonly BindableProperty BarTextColorProperty = BindableProperty.Create("BarTextColor", typeof(Color), typeof(NavigationPage), Color.Default);

        readonly List<Page> prp_Stack = new List<Page>();

        public NavigationPage()
        {
        }

        public NavigationPage(Page root)
        {
            this.PushPage(root);
        }

        public static bool GetHasNavigationBar(BindableObject page) { return (bool)page.GetValue(HasNavigationBarProperty); }
        public static void SetHasNavigationBar(BindableObject page, bool value) { page.SetValue(HasNavigationBarProperty, value); }
        public static bool GetHasBackButton(Page page) { return (bool)page.GetValue(HasBackButtonProperty); }
        public static void SetHasBackButton(Page page, bool value) { page.SetValue(HasBackButtonProperty, value); }
        public static string GetBackButtonTitle(BindableObject page) { return (string)page.GetValue(BackButtonTitleProperty); }
        public static void SetBackButtonTitle(BindableObject page, string value) { page.SetValue(BackButtonTitleProperty, value); }

        public Color BarBackgroundColor { get { return (Color)this.GetValue(BarBackgroundColorProperty); } set { this.SetValue(BarBackgroundColorProperty, value); } }
        public Color BarTextColor { get { return (Color)this.GetValue(BarTextColorProperty); } set { this.SetValue(BarTextColorProperty, value); } }

        internal IReadOnlyList<Page> Stack
        {
            get { return this.prp_Stack; }
        }

        public Page CurrentPage
        {
            get { return this.prp_Stack.Count == 0 ? null : this.prp_Stack[this.prp_Stack.Count - 1]; }
        }

        public Page RootPage
        {
            get { return this.prp_Stack.Count == 0 ? null : this.prp_Stack[0]; }
        }

        public int StackDepth
        {
            get { return this.prp_Stack.Count; }
        }

        internal override Page CurrentChild
        {
            get { return this.CurrentPage; }
        }

        public event EventHandler<NavigationEventArgs> Pushed;
        public event EventHandler<NavigationEventArgs> Popped;
        public event EventHandler<NavigationEventArgs> PoppedToRoot;

        void PushPage(Page u_Page)
        {
            if (u_Page == null) throw new ArgumentNullException("page");
            // Only this stack is checked, so a page that already has a parent elsewhere is
            // accepted here. Xamarin.Forms throws for any page whose parent is already set.
            if (this.prp_Stack.Contains(u_Page)) throw new InvalidOperationException("Page must not already have a parent.");
            this.prp_Stack.Add(u_Page);
            this.AddLogicalChild(u_Page);
            this.OnPropertyChanged(nameof(this.CurrentPage));
        }

        public Task PushAsync(Page page)
        {
            return this.PushAsync(page, true);
        }

        /// <summary>
        /// The animated flag is ignored and the returned task is already complete; Xamarin.Forms
        /// completes the task after the platform's navigation.
        /// </summary>
        public Task PushAsync(Page page, bool animated)
        {
            Page lc_Old = this.CurrentPage;
            this.PushPage(page);
            if (this.HasAppeared)
            {
                if (lc_Old != null) lc_Old.SendDisappearing();
                page.SendAppearing();
            }
            this.Pushed?.Invoke(this, new NavigationEventArgs(page));
            return Task.CompletedTask;
        }

        public Task<Page> PopAsync()
        {
            return this.PopAsync(true);
        }

        public Task<Page> PopAsync(bool animated)
        {
            if (this.prp_Stack.Count <= 1) return Task.FromResult<Page>(null);
            Page lc_Popped = this.CurrentPage;
            this.prp_Stack.RemoveAt(this.prp_Stack.Count - 1);
            if (lc_Popped.HasAppeared) lc_Popped.SendDisappearing();
            this.RemoveLogicalChild(lc_Popped);
            this.OnPropertyChanged(nameof(this.CurrentPage));
            if (this.HasAppeared) this.CurrentPage.SendAppearing();
            this.Popped?.Invoke(this, new NavigationEventArgs(lc_Popped));
            return Task.FromResult(lc_Popped);
        }

        public Task PopToRootAsync()
        {
            return this.PopToRootAsync(true);
        }

        public Task PopToRootAsync(bool animated)
        {
            if (this.prp_Stack.Count <= 1) return Task.CompletedTask;
            Page lc_Top = this.CurrentPage;
            if (lc_Top.HasAppeared) lc_Top.SendDisappearing();
            while (this.prp_Stack.Count > 1)
            {
                Page lc_Page = this.prp_Stack[this.prp_Stack.Count - 1];
                this.prp_Stack.RemoveAt(this.prp_Stack.Count - 1);
                this.RemoveLogicalChild(lc_Page);
            }
            this.OnPropertyChanged(nameof(this.CurrentPage));
            if (this.HasAppeared) this.RootPage.SendAppearing();
            // The event carries only the root page here, while Xamarin.Forms passes
            // PoppedToRootEventArgs that also list the pages removed.
            this.PoppedToRoot?.Invoke(this, new NavigationEventArgs(this.RootPage));
            return Task.CompletedTask;
        }

        internal void RemovePageCore(Page u_Page)
        {
            if (u_Page == null) throw new ArgumentNullException("page");
            if (u_Page == this.CurrentPage && u_Page == this.RootPage) throw new InvalidOperationException("Cannot remove root page when it is also the currently displayed page.");
            if (u_Page == this.CurrentPage)
            {
                this.PopAsync(false);
                return;
            }
            if (!this.prp_Stack.Remove(u_Page)) throw new ArgumentException("Page to remove must be contained on this Navigation Page");
            this.RemoveLogicalChild(u_Page);
        }

        internal void InsertPageBeforeCore(Page u_Page, Page u_Before)
        {
            int lc_Index = this.prp_Stack.IndexOf(u_Before);
            if (lc_Index < 0) throw new ArgumentException("before must be a child of the NavigationPage", "before");
            // Neither page nor before is checked for null here, nor whether page is already on the
            // stack. Xamarin.Forms throws in each of these cases, while this stub would insert a
            // second copy.
            this.prp_Stack.Insert(lc_Index, u_Page);
            this.AddLogicalChild(u_Page);
        }

        protected override bool OnBackButtonPressed()
        {
            Page lc_Current = this.CurrentPage;
            if (lc_Current != null && lc_Current.SendBackButtonPressed()) return true;
            if (this.StackDepth > 1)
            {
                this.PopAsync();
                return true;
            }
            return base.OnBackButtonPressed();
        }
    }

    #endregion

    #region ' MultiPage, TabbedPage, CarouselPage '

    [ContentProperty("Children")]
    public abstract class MultiPage<T> : Page, IPageContainer<T> where T : Page
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create("ItemsSource", typeof(System.Collections.IEnumerable), typeof(MultiPage<>), null,
            propertyChanged: (b, o, n) => ((MultiPage<T>)b).OnItemsSourceChanged((System.Collections.IEnumerable)o, (System.Collections.IEnumerable)n));
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create("ItemTemplate", typeof(DataTemplate), typeof(MultiPage<>), null,
            propertyChanged: (b, o, n) => ((MultiPage<T>)b).RebuildFromItems());
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create("SelectedItem", typeof(object), typeof(MultiPage<>), null, BindingMode.TwoWay);

        readonly ElementCollection<T> prp_Children;
        T prp_CurrentPage;

        protected MultiPage()
        {
            this.prp_Children = new ElementCollection<T>(this);
            this.prp_Children.CollectionChanged += this.OnChildrenChanged;
        }

        public IList<T> Children
        {
            get { return this.prp_Children; }
        }

        public System.Collections.IEnumerable ItemsSource { get { return (System.Collections.IEnumerable)this.GetValue(ItemsSourceProperty); } set { this.SetValue(ItemsSourceProperty, value); } }
        public DataTemplate ItemTemplate { get { return (DataTemplate)this.GetValue(ItemTemplateProperty); } set { this.SetValue(ItemTemplateProperty, value); } }
        public object SelectedItem { get { return this.GetValue(SelectedItemProperty); } set { this.SetValue(SelectedItemProperty, value); } }

        public T CurrentPage
        {
            get { return this.prp_CurrentPage; }
            set
            {
                if (this.prp_CurrentPage == value) return;
                T lc_Old = this.prp_CurrentPage;
                this.OnPropertyChanging();
                this.prp_CurrentPage = value;
                if (this.HasAppeared && lc_Old != null) lc_Old.SendDisappearing();
                this.OnPropertyChanged();
                this.OnCurrentPageChanged();
                if (value != null && this.ItemsSource != null) this.SelectedItem = value.BindingContext;
                if (this.HasAppeared && value != null) value.SendAppearing();
            }
        }

        internal override Page CurrentChild
        {
            get { return this.prp_CurrentPage; }
        }

        public event EventHandler CurrentPageChanged;
        public event EventHandler<NotifyCollectionChangedEventArgs> PagesChanged;

        protected virtual void OnCurrentPageChanged()
        {
            this.CurrentPageChanged?.Invoke(this, EventArgs.Empty);
        }

        protected abstract T CreateDefault(object item);

        void OnChildrenChanged(object u_Sender, NotifyCollectionChangedEventArgs u_Args)
        {
            if (this.prp_CurrentPage == null && this.prp_Children.Count > 0) this.CurrentPage = this.prp_Children[0];
            else if (this.prp_CurrentPage != null && !this.prp_Children.Contains(this.prp_CurrentPage)) this.CurrentPage = this.prp_Children.Count > 0 ? this.prp_Children[0] : null;
            this.PagesChanged?.Invoke(this, u_Args);
        }

        #region ' Items '

        void OnItemsSourceChanged(System.Collections.IEnumerable u_Old, System.Collections.IEnumerable u_New)
        {
            if (u_Old is INotifyCollectionChanged) ((INotifyCollectionChanged)u_Old).CollectionChanged -= this.OnItemsChanged;
            if (u_New is INotifyCollectionChanged) ((INotifyCollectionChanged)u_New).CollectionChanged += this.OnItemsChanged;
            this.RebuildFromItems();
        }

        void OnItemsChanged(object u_Sender, NotifyCollectionChangedEventArgs u_Args)
        {
            if (UiDispatcher.IsInvokeRequired) UiDispatcher.Post(this.RebuildFromItems, false);
            else this.RebuildFromItems();
        }

        void RebuildFromItems()
        {
            System.Collections.IEnumerable lc_Items = this.ItemsSource;
            if (lc_Items == null) return;
            object lc_Selected = this.prp_CurrentPage != null ? this.prp_CurrentPage.BindingContext : null;
            this.prp_Children.Clear();
            foreach (object lc_Item in lc_Items.Cast<object>().ToList())
            {
                this.prp_Children.Add(this.CreatePage(lc_Item));
            }
            T lc_Current = this.prp_Children.FirstOrDefault(p => object.Equals(p.BindingContext, lc_Selected));
            if (lc_Current != null) this.CurrentPage = lc_Current;
        }

        T CreatePage(object u_Item)
        {
            DataTemplate lc_Template = this.ItemTemplate;
            DataTemplateSelector lc_Selector = lc_Template as DataTemplateSelector;
            if (lc_Selector != null) lc_Template = lc_Selector.SelectTemplate(u_Item, this);
            object lc_Content = lc_Template != null ? lc_Template.CreateContent() : null;
            if (lc_Content is ViewCell) lc_Content = ((ViewCell)lc_Content).View;
            T lc_Page = lc_Content as T;
            if (lc_Page == null && lc_Content is View && typeof(T).IsAssignableFrom(typeof(ContentPage)))
            {
                lc_Page = (T)(Page)new ContentPage { Content = (View)lc_Content };
            }
            if (lc_Page == null) lc_Page = this.CreateDefault(u_Item);
            lc_Page.BindingContext = u_Item;
            return lc_Page;
        }

        #endregion

        protected override bool OnBackButtonPressed()
        {
            if (this.prp_CurrentPage != null && this.prp_CurrentPage.SendBackButtonPressed()) return true;
            return base.OnBackButtonPressed();
        }
    }

    public interface IConfigPlatform
    {
    }

    public interface IConfigElement<out T> where T : Element
    {
        T Element { get; }
    }

    public interface IPlatformElementConfiguration<out TConsumer, out TElement> : IConfigElement<TElement> where TConsumer : IConfigPlatform where TElement : Element
    {
    }

    public interface IElementConfiguration<out TElement> where TElement : Element
    {
        IPlatformElementConfiguration<T, TElement> On<T>() where T : IConfigPlatform;
    }

    internal sealed class PlatformElementConfiguration<TConsumer, TElement> : IPlatformElementConfiguration<TConsumer, TElement>
        where TConsumer : IConfigPlatform where TElement : Element
    {
        public PlatformElementConfiguration(TElement u_Element)
        {
            this.Element = u_Element;
        }

        public TElement Element { get; private set; }
    }

    public class TabbedPage : MultiPage<Page>, IElementConfiguration<TabbedPage>
    {
        public static readonly BindableProperty BarBackgroundColorProperty = BindableProperty.Create("BarBackgroundColor", typeof(Color), typeof(TabbedPage), Color.Default);
        public static readonly BindableProperty BarTextColorProperty = BindableProperty.Create("BarTextColor", typeof(Color), typeof(TabbedPage), Color.Default);
        public static readonly BindableProperty SelectedTabColorProperty = BindableProperty.Create("SelectedTabColor", typeof(Color), typeof(TabbedPage), Color.Default);
        public static readonly BindableProperty UnselectedTabColorProperty = BindableProperty.Create("UnselectedTabColor", typeof(Color), typeof(TabbedPage), Color.Default);

        public Color BarBackgroundColor { get { return (Color)this.GetValue(BarBackgroundColorProperty); } set { this.SetValue(BarBackgroundColorProperty, value); } }
        public Color BarTextColor { get { return (Color)this.GetValue(BarTextColorProperty); } set { this.SetValue(BarTextColorProperty, value); } }
        public Color SelectedTabColor { get { return (Color)this.GetValue(SelectedTabColorProperty); } set { this.SetValue(SelectedTabColorProperty, value); } }
        public Color UnselectedTabColor { get { return (Color)this.GetValue(UnselectedTabColorProperty); } set { this.SetValue(UnselectedTabColorProperty, value); } }

        protected override Page CreateDefault(object item)
        {
            return new Page { Title = item == null ? null : item.ToString() };
        }

        public IPlatformElementConfiguration<T, TabbedPage> On<T>() where T : IConfigPlatform
        {
            return new PlatformElementConfiguration<T, TabbedPage>(this);
        }
    }

    public class CarouselPage : MultiPage<ContentPage>
    {
        protected override ContentPage CreateDefault(object item)
        {
            return new ContentPage();
        }
    }

    #endregion

    #region ' Application '

    public class AppThemeChangedEventArgs : EventArgs
    {
        public AppThemeChangedEventArgs(OSAppTheme appTheme)
        {
            this.RequestedTheme = appTheme;
        }

        public OSAppTheme RequestedTheme { get; private set; }
    }

    public class Application : Element
    {
        static Application s_Current;

        public Application()
        {
            s_Current = this;
        }

        public static Application Current
        {
            get { return s_Current; }
            set { s_Current = value; }
        }

        #region ' Main page and modal pages '

        Page prp_MainPage;
        readonly List<Page> prp_ModalPages = new List<Page>();
        bool prp_Running;

        public Page MainPage
        {
            get { return this.prp_MainPage; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                if (this.prp_MainPage == value) return;
                this.OnPropertyChanging();
                Page lc_Old = this.prp_MainPage;
                if (lc_Old != null)
                {
                    lc_Old.SendDisappearing();
                    this.RemoveLogicalChild(lc_Old);
                }
                this.prp_MainPage = value;
                this.AddLogicalChild(value);
                this.OnPropertyChanged();
                if (this.prp_Running) this.PostAppearing();
            }
        }

        internal IReadOnlyList<Page> ModalPages
        {
            get { return this.prp_ModalPages; }
        }

        internal Page TopPage
        {
            get { return this.prp_ModalPages.Count > 0 ? this.prp_ModalPages[this.prp_ModalPages.Count - 1] : this.prp_MainPage; }
        }

        /// <summary>The platform shows the new page on its next pass, as Android does after a MainPage change.</summary>
        void PostAppearing()
        {
            UiDispatcher.Post(() =>
            {
                Page lc_Top = this.TopPage;
                if (lc_Top != null && this.prp_Running) lc_Top.SendAppearing();
            }, false);
        }

        internal Task PushModal(Page u_Page)
        {
            if (u_Page == null) throw new ArgumentNullException("page");
            Page lc_Old = this.TopPage;
            this.prp_ModalPages.Add(u_Page);
            this.AddLogicalChild(u_Page);
            if (this.prp_Running)
            {
                if (lc_Old != null) lc_Old.SendDisappearing();
                u_Page.SendAppearing();
            }
            this.ModalPushed?.Invoke(this, new ModalPushedEventArgs(u_Page));
            return Task.CompletedTask;
        }

        internal Task<Page> PopModal()
        {
            if (this.prp_ModalPages.Count == 0) throw new InvalidOperationException("PopModalAsync failed because modal stack is currently empty.");
            Page lc_Page = this.prp_ModalPages[this.prp_ModalPages.Count - 1];
            this.prp_ModalPages.RemoveAt(this.prp_ModalPages.Count - 1);
            lc_Page.SendDisappearing();
            this.RemoveLogicalChild(lc_Page);
            if (this.prp_Running && this.TopPage != null) this.TopPage.SendAppearing();
            this.ModalPopped?.Invoke(this, new ModalPoppedEventArgs(lc_Page));
            return Task.FromResult(lc_Page);
        }

        public event EventHandler<ModalPushedEventArgs> ModalPushed;
        public event EventHandler<ModalPoppedEventArgs> ModalPopped;

        /// <summary>Raised for each page that appears (the platform creates its renderers then).</summary>
        public event EventHandler<Page> PageAppearing;

        internal void SendPageAppearing(Page u_Page)
        {
            this.PageAppearing?.Invoke(this, u_Page);
        }

        #endregion

        #region ' Resources and theme '

        ResourceDictionary prp_Resources;
        public ResourceDictionary Resources
        {
            get
            {
                if (this.prp_Resources == null) this.Resources = new ResourceDictionary();
                return this.prp_Resources;
            }
            set
            {
                if (this.prp_Resources != null) this.prp_Resources.ValuesChanged -= this.OnResourcesChanged;
                this.prp_Resources = value;
                if (value != null) value.ValuesChanged += this.OnResourcesChanged;
                this.OnPropertyChanged();
                this.ReapplyDynamicResourcesDeep();
            }
        }

        internal override ResourceDictionary LocalResources
        {
            get { return this.prp_Resources; }
        }

        void OnResourcesChanged(object u_Sender, EventArgs u_Args)
        {
            this.ReapplyDynamicResourcesDeep();
        }

        OSAppTheme prp_UserAppTheme;
        public OSAppTheme UserAppTheme
        {
            get { return this.prp_UserAppTheme; }
            set
            {
                if (this.prp_UserAppTheme == value) return;
                OSAppTheme lc_Old = this.RequestedTheme;
                this.prp_UserAppTheme = value;
                this.OnPropertyChanged();
                if (lc_Old != this.RequestedTheme) this.RequestedThemeChanged?.Invoke(this, new AppThemeChangedEventArgs(this.RequestedTheme));
            }
        }

        public OSAppTheme RequestedTheme
        {
            // With no user theme set, this stub always reports Light, whereas Xamarin.Forms then
            // takes the system's theme from the platform.
            get { return this.prp_UserAppTheme == OSAppTheme.Unspecified ? OSAppTheme.Light : this.prp_UserAppTheme; }
        }

        public event EventHandler<AppThemeChangedEventArgs> RequestedThemeChanged;

        #endregion

        #region ' Properties and lifecycle '

        /// <summary>
        /// Starts empty on each run; Xamarin.Forms fills this dictionary from values saved by
        /// earlier runs.
        /// </summary>
        public IDictionary<string, object> Properties { get; } = new Dictionary<string, object>();

        public Task SavePropertiesAsync()
        {
            // Nothing is saved here; in Xamarin.Forms this writes Properties to the app's storage.
            return Task.CompletedTask;
        }

        protected virtual void OnStart() { }
        protected virtual void OnSleep() { }
        protected virtual void OnResume() { }

        internal bool IsRunning
        {
            get { return this.prp_Running; }
        }

        internal void SendStart()
        {
            this.prp_Running = true;
            this.OnStart();
            this.PostAppearing();
        }

        internal void SendSleep()
        {
            this.OnSleep();
        }

        internal void SendResume()
        {
            this.OnResume();
        }

        #endregion
    }

    public class ModalPushedEventArgs : EventArgs
    {
        public ModalPushedEventArgs(Page modal) { this.Modal = modal; }
        public Page Modal { get; private set; }
    }

    public class ModalPoppedEventArgs : EventArgs
    {
        public ModalPoppedEventArgs(Page modal) { this.Modal = modal; }
        public Page Modal { get; private set; }
    }

    #endregion
}

namespace Xamarin.Forms.PlatformConfiguration
{
    public sealed class Android : IConfigPlatform
    {
    }

    public sealed class iOS : IConfigPlatform
    {
    }
}

namespace Xamarin.Forms.PlatformConfiguration.AndroidSpecific
{
    using FormsElement = Xamarin.Forms.TabbedPage;

    public enum ToolbarPlacement
    {
        Default,
        Top,
        Bottom
    }

    public static class TabbedPage
    {
        public static readonly BindableProperty IsSwipePagingEnabledProperty = BindableProperty.CreateAttached("IsSwipePagingEnabled", typeof(bool), typeof(TabbedPage), true);
        public static readonly BindableProperty IsSmoothScrollEnabledProperty = BindableProperty.CreateAttached("IsSmoothScrollEnabled", typeof(bool), typeof(TabbedPage), true);
        public static readonly BindableProperty ToolbarPlacementProperty = BindableProperty.CreateAttached("ToolbarPlacement", typeof(ToolbarPlacement), typeof(TabbedPage), ToolbarPlacement.Top);

        public static bool GetIsSwipePagingEnabled(BindableObject element) { return (bool)element.GetValue(IsSwipePagingEnabledProperty); }
        public static void SetIsSwipePagingEnabled(BindableObject element, bool value) { element.SetValue(IsSwipePagingEnabledProperty, value); }
        public static bool GetIsSmoothScrollEnabled(BindableObject element) { return (bool)element.GetValue(IsSmoothScrollEnabledProperty); }
        public static void SetIsSmoothScrollEnabled(BindableObject element, bool value) { element.SetValue(IsSmoothScrollEnabledProperty, value); }
        public static ToolbarPlacement GetToolbarPlacement(BindableObject element) { return (ToolbarPlacement)element.GetValue(ToolbarPlacementProperty); }
        public static void SetToolbarPlacement(BindableObject element, ToolbarPlacement value) { element.SetValue(ToolbarPlacementProperty, value); }

        public static IPlatformElementConfiguration<Android, FormsElement> SetIsSwipePagingEnabled(this IPlatformElementConfiguration<Android, FormsElement> config, bool value)
        {
            SetIsSwipePagingEnabled(config.Element, value);
            return config;
        }

        public static IPlatformElementConfiguration<Android, FormsElement> SetIsSmoothScrollEnabled(this IPlatformElementConfiguration<Android, FormsElement> config, bool value)
        {
            SetIsSmoothScrollEnabled(config.Element, value);
            return config;
        }
    }
}

namespace Xamarin.Forms.PlatformConfiguration.iOSSpecific
{
    public enum StatusBarHiddenMode
    {
        Default,
        True,
        False
    }
}
