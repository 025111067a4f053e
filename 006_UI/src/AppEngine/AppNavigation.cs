/*
 * Drives page navigation for a Xamarin.Forms app. It installs a root NavigationPage holding either
 * the customer QR-scan page or the waiter login page. It then pushes, pops and removes pages on
 * that root's stack and switches tabs on a shared waiter or customer TabbedPage. GoPage maps each
 * page number to a tab index, a stack operation, or a newly created page handed to
 * z_NavigationPushAsync, which brings back an existing page of the same type instead of stacking a
 * duplicate. The Navigation stack, the current TabbedPage, the root page number and the
 * PreviousPage tab index are shared by all methods, and Navigation must be assigned (normally by
 * SetNavigationPage) before any other call. The public methods return a Task that only queues the
 * UI work on the main thread, so awaiting it does not wait for the page change to finish.
 */
using Solletia.Basic;
using Solletia.Basic.Exceptions;
using System.Diagnostics;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.CommunityToolkit.Extensions;
using System;
using System.Linq;
using GARVETRA.AppEngine;
using GARVETRA.UI.NavigationPages;
using GARVETRA.UI.CustomerPages.FoodMenu;
using GARVETRA.UI.WaiterPages.FoodMenu;

namespace GARVETRA.AppEngine
{
    /// <summary>
    /// Dispose also disposes the AppEngine passed to the constructor, so the engine's lifetime ends
    /// with this object.
    /// </summary>
    public class AppNavigation:IDisposable
    {
        /// <summary>
        /// Prefix written into every message this class logs, so entries can be matched to it.
        /// </summary>
        private const string CONST_ClassName = "AppNavigation";

        /// <summary>
        /// Payload of the UserAction event: the requested action plus an optional page-mode text.
        /// </summary>
        public class cls_UserActionEventArgs : EventArgs
        {
            /// <summary>
            /// Values are explicit and not consecutive; None (0) is what an unset action holds.
            /// </summary>
            public enum enm_UserAction
            {
                None = 0,
                SelectMenuCategories = 2,
                BillOpenMerge = 5,
                BillOpenMoveToOtherTable = 6,
                BillOpenItemsReorder = 7,
                BillOpenItemsRefreshListView = 8,
                BillScrollToLastItem = 9
            }
            public enm_UserAction UserAction { get; set; }
            /// <summary>
            /// Stays null unless the caller passes it to the constructor.
            /// </summary>
            public string PageModeText { get; set; }


            public cls_UserActionEventArgs(enm_UserAction u_UserAction, string u_PageModeText = null)
            {
                this.UserAction = u_UserAction;
                this.PageModeText = u_PageModeText;
            }

        }

        /// <summary>
        /// Holds the last BillItemOrderTextPage that GoPage created, so the next request can
        /// dispose it before building a new one; Dispose of this class does not release it.
        /// </summary>
        GARVETRA.UI.WaiterPages.Bill.BillItemOrderTextPage lc_BillItemOrderTextPage = null;
        /// <summary>
        /// Same role for the waiter food-menu select page, which GoPage pushes directly rather than
        /// through z_NavigationPushAsync.
        /// </summary>
        GARVETRA.UI.WaiterPages.FoodMenu.WaiterFoodMenuSelectPage lc_WaiterFoodMenuSelectPage = null;


        /// <summary>
        /// Handlers receive only the arguments object, with no sender.
        /// </summary>
        public delegate void UserActionEventHandler(cls_UserActionEventArgs u_UserActionEventArgs);
        public event UserActionEventHandler UserAction;

        /// <summary>
        /// Raises UserAction to all subscribers. Any exception a handler throws is swallowed here,
        /// so it never reaches the caller, and handlers later in the invocation list are skipped.
        /// </summary>
        public virtual void OnUserAction(cls_UserActionEventArgs u_UserActionEventArgs)
        {
            try
            {
                // The null-conditional call makes raising with no subscribers a no-op.
                UserAction?.Invoke(u_UserActionEventArgs);
            }
            catch (Exception exc)
            {
                // error
            }
        }

        /// <summary>
        /// Page identifiers used by GoPage and SetNavigationPage. GoPage handles every member
        /// except None: tab members select a child of TabbedPage, the two welcome members pop to
        /// the root, WorkAfterConnect may rebuild the root, and the rest create a page and push it.
        /// None and any undefined value reach the default case and do nothing.
        /// </summary>
        public enum enm_GARVETRA_PageNumbers
        {
            None = 0,
            WaiterTabbedPage = 1,
            CustomerTabbedPage = 2,
            Customer_WelcomeScanQRCode = 15,
            Waiter_WelcomeLogin = 16,
            LoadingScreen = 17,
            SelectLanguage = 18,
            WorkAfterConnect = 19,
            Waiter_CategoryMenu = 21,
            Customer_CategoryMenu = 22,
            Waiter_FoodMenu = 31,
            Customer_FoodMenu = 32,
            Waiter_FoodMenuSelect = 33,
            Customer_FoodMenuSelect = 34,
            FoodMenuItemDetail = 35,
            FoodMenuAlergens = 36,
            Waiter_FoodMenuSearch = 37,
            Waiter_Tables = 41,
            Customer_CompanyInfo = 42,
            CustomerDelivery_CompanyInfo = 43,
            CustomerDelivery_OrderInfo = 45,
            Waiter_Bill = 51,
            Waiter_BillItemsSplit = 52,
            Customer_Bill = 53,
            Waiter_BillPayment = 55,
            Customer_PaymentWelcome = 61,
            Customer_PaymentTip = 63,
            Customer_PaymentSelect = 64,
            CustomerDelivery_PaymentWelcome = 71,
            CustomerDelivery_DeliveryRateSelect = 75,
            CustomerDelivery_PreviewBill = 76,
            CustomerDelivery_PaymentPersondata = 78,
            CustomerDelivery_PaymentSelect = 79,
            Settings_Main = 90,
            Settings_WebServiceSettings = 91,
            Settings_DemoSettings = 92,
            Setting_User = 94,
            Settings_Logs = 95,
            Settings_AboutBox = 97,
            Settings_NFC = 98,
            BillOrderTextPage = 201
        }

        /// <summary>
        /// Indices into TabbedPage.Children, which GoBackTabbedPage casts to int. Waiter, customer
        /// and delivery members share numbers, so Waiter_Tables, Customer_CompanyInfo and
        /// Delivery_CompanyInfo are all 0 and compare equal. A value names a tab position, not a
        /// particular page.
        /// </summary>
        public enum enm_GARVETRA_TabbedPageNumbers
        {
            Waiter_Tables = 0,
            Waiter_Categories = 1,
            Waiter_eMenu = 2,
            Waiter_Bill = 3,
            Waiter_BillPayment = 4,
            Customer_CompanyInfo = 0,
            Customer_Categories = 1,
            Customer_eMenu = 2,
            Customer_Bill = 3,
            Customer_BillPayment = 4,
            Delivery_CompanyInfo = 0,
            Delivery_BillPayment = 4
        }

        /// <summary>
        /// Stack that every push and pop goes through. SetNavigationPage points it at the new root
        /// NavigationPage. Until that method or the public setter assigns it, it is null and the
        /// navigation methods cannot run.
        /// </summary>
        private INavigation prp_Navigation;
        public INavigation Navigation
        {
            get { return this.prp_Navigation; }
            set { this.prp_Navigation = value; }
        }

        /// <summary>
        /// Read-only. It is set once in the constructor and cleared by Dispose after the engine is
        /// disposed. It also supplies the Logger that every logging catch block writes to.
        /// </summary>
        private AppEngine prp_AppEngine;
        public AppEngine AppEngine
        {
            get { return this.prp_AppEngine; }
        }

        /// <summary>
        /// The waiter or customer tabbed page, created lazily by GoPage and reused while the same
        /// kind is requested. The tab-switch cases in GoPage and GoBackTabbedPage dereference it,
        /// so one of the two tabbed-page cases must run first.
        /// </summary>
        private TabbedPage prp_TabbedPage;
        public TabbedPage TabbedPage
        {
            get { return this.prp_TabbedPage; }
            set { this.prp_TabbedPage = value; }
        }


        /// <summary>
        /// Records which root SetNavigationPage last installed; it changes only for the two root
        /// values that method accepts. The WorkAfterConnect case of GoPage reads it to decide
        /// whether the root must be rebuilt.
        /// </summary>
        private enm_GARVETRA_PageNumbers prp_NavigationPage;
        public enm_GARVETRA_PageNumbers NavigationPage
        {
            get { return this.prp_NavigationPage; }
            set { this.prp_NavigationPage = value; }
        }

        /// <summary>
        /// Tab index that GoBackTabbedPage returns to. GoPage resets it to 0 each time a tabbed
        /// page is shown, and the public setter lets callers choose another tab.
        /// </summary>
        private enm_GARVETRA_TabbedPageNumbers prp_PreviousPage;
        public enm_GARVETRA_TabbedPageNumbers PreviousPage
        {
            get { return this.prp_PreviousPage; }
            set { this.prp_PreviousPage = value; }
        }

        /// <summary>
        /// Only stores the engine; the catch would log through that same engine.
        /// </summary>
        public AppNavigation(AppEngine u_AppEngine)
        {
            try
            {
                this.prp_AppEngine = u_AppEngine;
            }
            catch (Exception exc)
            {
                this.AppEngine.Logger.TraceEvent(TraceEventType.Error, 3, String.Format("{0} - Constructor error: {1}.", CONST_ClassName, exc.Message));
            }
        }


        #region TabbedPage
        /// <summary>
        /// Steps back within the tabbed page. If the current tab already is the PreviousPage tab,
        /// it moves one tab to the left based on the page's type; otherwise it jumps to the
        /// PreviousPage tab. Example: with PreviousPage 3 and the WaiterBillPage at index 3
        /// showing, the type check selects Children[2]. With PreviousPage 0 and the bill tab
        /// showing, it selects Children[0].
        /// </summary>
        public Task GoBackTabbedPage()
        {
            return Task.Run(() =>
            {
                try
                {
                    // Tab changes must run on the UI thread; the surrounding Task.Run finishes as
                    // soon as this callback is queued.
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                        await Task.Delay(0);

                        // ak je btnBack v tom istom ,TabbedPage
                        if (this.TabbedPage.CurrentPage == TabbedPage.Children[(int)this.PreviousPage])
                        {
                            Page p = TabbedPage.CurrentPage;

                            // The checks are independent ifs and each page type matches at most
                            // one of them. A current page whose type is not listed leaves the tab
                            // unchanged.
                            if (p is GARVETRA.UI.WaiterPages.CategoryMenu.WaiterCategoryCarouselPage) { TabbedPage.CurrentPage = TabbedPage.Children[0]; }
                            if (p is GARVETRA.UI.WaiterPages.FoodMenu.WaiterFoodMenuPage) { TabbedPage.CurrentPage = TabbedPage.Children[1]; }
                            if (p is GARVETRA.UI.WaiterPages.Bill.WaiterBillPage) { TabbedPage.CurrentPage = TabbedPage.Children[2]; }
                            if (p is GARVETRA.UI.WaiterPages.Bill.WaiterPaymentPage) { TabbedPage.CurrentPage = TabbedPage.Children[3]; }

                            // Customer pages step back to the same indices as their waiter
                            // counterparts.
                            if (p is GARVETRA.UI.CustomerPages.CategoryMenu.CustomerCategoryMenuPage) { TabbedPage.CurrentPage = TabbedPage.Children[0]; }
                            if (p is GARVETRA.UI.CustomerPages.FoodMenu.CustomerFoodMenuPage) { TabbedPage.CurrentPage = TabbedPage.Children[1]; }
                            if (p is GARVETRA.UI.CustomerPages.Bill.CustomerBillPage) { TabbedPage.CurrentPage = TabbedPage.Children[2]; }
                            if (p is GARVETRA.UI.CustomerPages.Bill.CustomerPaymentWelcomePage) { TabbedPage.CurrentPage = TabbedPage.Children[3]; }
                            // The delivery payment page also steps back to index 3, as the
                            // customer payment page does.
                            if (p is GARVETRA.UI.DeliveryPages.Bill.DeliveryPaymentWelcomePage) { TabbedPage.CurrentPage = TabbedPage.Children[3]; }
                        }
                        else
                        {
                            this.TabbedPage.CurrentPage = TabbedPage.Children[(int)this.PreviousPage];
                        }
                        }
                        catch (Exception exc)
                        {
                            // Errors thrown inside the UI callback are logged here, because the
                            // outer catch only sees errors raised while queuing it.
                            this.AppEngine.Logger.TraceEvent(TraceEventType.Error, 3, String.Format("{0} - GoBackTabbedPage: {1}.", CONST_ClassName, exc.Message));
                        }
                    });
                }
                catch (Exception exc)
                {
                    this.AppEngine.Logger.TraceEvent(TraceEventType.Error, 3, String.Format("{0} - GoBackTabbedPage: {1}.", CONST_ClassName, exc.Message));
                }
            });
        }
        #endregion TabbedPage

        #region ContentPage
        /// <summary>
        /// Takes one given page out of the stack wherever it sits. The scan runs from the top down
        /// to index 1, so the root page is never touched. If the page is on top it is popped
        /// without animation; otherwise it is removed in place.
        /// </summary>
        public Task PopContentPage(ContentPage u_ContentPage)
        {
            return Task.Run(() =>
            {
                try
                {
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
                    {
                        for (int i = this.Navigation.NavigationStack.Count - 1; i > 0; i--)
                        {
                            // Matching and removal go through
                            // AppEngine.GARVETRANavigation.Navigation, while the count and the pop
                            // use this object's Navigation. Both must refer to the same stack for
                            // the indices to line up.
                            if (this.AppEngine.GARVETRANavigation.Navigation.NavigationStack.ElementAt(i) == u_ContentPage)
                            {
                                // The scan continues after a match. Removing index i only shifts
                                // the pages above it, so the lower indices still point at the same
                                // pages.
                                if (i == this.Navigation.NavigationStack.Count - 1)
                                {
                                    await this.Navigation.PopAsync(false);
                                }
                                else
                                {
                                    this.AppEngine.GARVETRANavigation.Navigation.RemovePage(u_ContentPage);
                                }
                            }
                        }
                    });
                }
                catch (Exception exc)
                {
                    this.AppEngine.Logger.TraceEvent(TraceEventType.Error, 3, String.Format("{0} - PopContentPage: {1}.", CONST_ClassName, exc.Message));
                }
            });
        }

        /// <summary>
        /// Pops the top page, animated by default; awaiting the task only waits until the pop is
        /// queued.
        /// </summary>
        public Task GoBack(bool u_Animated = true)
        {
            return Task.Run(() =>
            {
                try
                {
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
                    {
                        await this.Navigation.PopAsync(u_Animated);
                    });
                }
                catch (Exception exc)
                {
                    this.AppEngine.Logger.TraceEvent(TraceEventType.Error, 3, String.Format("{0} - GoBack: {1}.", CONST_ClassName, exc.Message));
                }
            });
        }

        #endregion ContentPage

        /// <summary>
        /// Pops content pages from the top until it reaches the first page that is not a
        /// ContentPage, such as a tabbed page. It then optionally navigates to the given page
        /// number and stops. Example: with [root, tabbed, A, B] it pops B and A, then calls GoPage
        /// without animation; with None it simply stops at the tabbed page.
        /// </summary>
        public Task PopToTabbedPage(enm_GARVETRA_PageNumbers u_GARVETRA_NavigationPageNumber, bool u_Animated = true)
        {
            return Task.Run(() =>
            {
                try
                {
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
                    {
                        // The bound is read once, but each pop shrinks the stack by one while i
                        // drops by one, so i always points at the current top page.
                        for (int i = this.Navigation.NavigationStack.Count - 1; i > 0; i--)
                        {
                            if (this.Navigation.NavigationStack[i] is ContentPage)
                            {
                                await this.Navigation.PopAsync(u_Animated);

                            }
                            else
                            {
                                // None means unwind only; any other value is handed to GoPage, for
                                // example to select a tab.
                                if (u_GARVETRA_NavigationPageNumber != enm_GARVETRA_PageNumbers.None)
                                {
                                    // This await only waits until GoPage has queued its work.
                                    await GoPage(u_GARVETRA_NavigationPageNumber, false);
                                }

                                // If no non-ContentPage sits above the root, the loop pops
                                // everything down to the root and GoPage is never called.
                                return;
                            }
                        }
                    });

                }
                catch (Exception exc)
                {
                    this.AppEngine.Logger.TraceEvent(TraceEventType.Error, 3, String.Format("{0} - PopToTabbedPage: {1}.", CONST_ClassName, exc.Message));
                }
            });
        }

        /// <summary>
        /// Replaces the whole app root with a new NavigationPage around either the customer QR-scan
        /// page or the waiter login page, and records which one it is. Any other value goes to
        /// ZalvonoException.Throw, and the method returns without changing MainPage, NavigationPage
        /// or Navigation.
        /// </summary>
        public void SetNavigationPage(enm_GARVETRA_PageNumbers u_GARVETRA_NavigationPageNumber)
        {
            try
            {
                switch (u_GARVETRA_NavigationPageNumber)
                {
                    // The new NavigationPage has the QR-scan page as its root, so a later
                    // PopToRootAsync returns to it.
                    case enm_GARVETRA_PageNumbers.Customer_WelcomeScanQRCode: Xamarin.Forms.Application.Current.MainPage = new Xamarin.Forms.NavigationPage(new UI.NavigationPages.CustomerScanQRCodePage(this.AppEngine));
                        // Recorded for the WorkAfterConnect case of GoPage.
                        this.prp_NavigationPage = u_GARVETRA_NavigationPageNumber;
                        break;
                    case enm_GARVETRA_PageNumbers.Waiter_WelcomeLogin: Xamarin.Forms.Application.Current.MainPage = new Xamarin.Forms.NavigationPage(new UI.NavigationPages.WaiterLoginPage(this.AppEngine));
                        this.prp_NavigationPage = u_GARVETRA_NavigationPageNumber;
                        break;

                    default: ZalvonoException.Throw("Nesprávne zvolená NavigationPage.", 0);
                        return;

                }

                // From here on, every push and pop targets the new root's stack. TabbedPage is not
                // reset here.
                this.Navigation = ((Xamarin.Forms.NavigationPage)Xamarin.Forms.Application.Current.MainPage).Navigation;
            }
            catch (Exception exc)
            {
                this.AppEngine.Logger.TraceEvent(TraceEventType.Error, 3, String.Format("{0} - GoNavigationPage: {1}.", CONST_ClassName, exc.Message));
            }
        }

        /// <summary>
        /// Navigates to one page by number, entirely on the UI thread. Tab members only change
        /// TabbedPage.CurrentPage. Most other members create a fresh page and pass it to
        /// z_NavigationPushAsync, which may show an existing page of that type instead. The task
        /// completes once the work is queued.
        /// </summary>
        public Task GoPage(enm_GARVETRA_PageNumbers u_GARVETRA_PageNumber, bool u_Animation = true)
        {
            return Task.Run(() =>
            {
                try
                {
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                        switch (u_GARVETRA_PageNumber)
                        {
                            // Coming from customer mode raises Dispose_CustomerTabbedPage and then
                            // replaces the page. Staying in waiter mode raises
                            // Refresh_WaiterTabbedPage and reuses the existing instance.
                            case enm_GARVETRA_PageNumbers.WaiterTabbedPage:

                                if (this.TabbedPage == null)
                                {
                                    this.TabbedPage = new UI.NavigationPages.WaiterTabbedPage(this.AppEngine);  // po spusteni a prihlaseni
                                }
                                else if (this.TabbedPage is CustomerTabbedPage)
                                {
                                    this.AppEngine.RunTimeData
                                    .OnDataChanges(new RunTimeData.cls_DataChangesEventArgs(RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.Dispose_CustomerTabbedPage));

                                    this.TabbedPage = new UI.NavigationPages.WaiterTabbedPage(this.AppEngine);  // po spusteni a prihlaseni
                                }
                                else
                                {
                                    this.AppEngine.RunTimeData
                                       .OnDataChanges(new RunTimeData.cls_DataChangesEventArgs(RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.Refresh_WaiterTabbedPage));

                                }

                                // The tab-back target starts at index 0.
                                this.PreviousPage = enm_GARVETRA_TabbedPageNumbers.Waiter_Tables;

                                // This call is not awaited, so the push is queued on its own. If
                                // the tabbed page is already on the stack, that instance is
                                // brought back instead of pushing a second one.
                                z_NavigationPushAsync(u_GARVETRA_PageNumber, this.TabbedPage, u_Animation);

                                break;

                            // Mirror of the waiter case: a waiter tabbed page is replaced after
                            // Dispose_WaiterTabbedPage is raised, and a customer one is reused
                            // after Refresh_CustomerTabbedPage.
                            case enm_GARVETRA_PageNumbers.CustomerTabbedPage:

                                if (this.TabbedPage == null)
                                {
                                    this.TabbedPage = new UI.NavigationPages.CustomerTabbedPage(this.AppEngine);  // po spusteni a prihlaseni
                                }
                                else if (this.TabbedPage is WaiterTabbedPage)
                                {
                                    this.AppEngine.RunTimeData
                                       .OnDataChanges(new RunTimeData.cls_DataChangesEventArgs(RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.Dispose_WaiterTabbedPage));

                                    this.TabbedPage = new UI.NavigationPages.CustomerTabbedPage(this.AppEngine);  // po spusteni a prihlaseni
                                }
                                else
                                {
                                    this.AppEngine.RunTimeData
                                       .OnDataChanges(new RunTimeData.cls_DataChangesEventArgs(RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.Refresh_CustomerTabbedPage));
                                }

                                // Both branches assign the same value, so PreviousPage becomes 0
                                // in every mode.
                                if (this.AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_FoodDelivery)
                                {
                                    this.PreviousPage = enm_GARVETRA_TabbedPageNumbers.Waiter_Tables;
                                }
                                else
                                {
                                    this.PreviousPage = enm_GARVETRA_TabbedPageNumbers.Waiter_Tables;
                                }

                                z_NavigationPushAsync(u_GARVETRA_PageNumber, this.TabbedPage, u_Animation);

                                break;

                            // Only unwinds to whatever root SetNavigationPage installed; no new
                            // welcome page is created.
                            case enm_GARVETRA_PageNumbers.Customer_WelcomeScanQRCode:
                                await Navigation.PopToRootAsync();
                                break;

                            // Same as the QR-scan case; which kind of root is installed is not
                            // checked.
                            case enm_GARVETRA_PageNumbers.Waiter_WelcomeLogin:
                                await Navigation.PopToRootAsync();
                                break;

                            case enm_GARVETRA_PageNumbers.LoadingScreen:
                                // Loading and language pages go through z_NavigationPushAsync, so
                                // a second request while one is on the stack brings the existing
                                // page back instead of stacking another.
                                UI.NavigationPages.LoadingScreenPage p = new UI.NavigationPages.LoadingScreenPage(this.AppEngine);
                                z_NavigationPushAsync(u_GARVETRA_PageNumber, p, u_Animation);
                                break;

                            case enm_GARVETRA_PageNumbers.SelectLanguage:
                                UI.NavigationPages.SelectLanguagePage x_22 = new UI.NavigationPages.SelectLanguagePage(this.AppEngine);
                                z_NavigationPushAsync(u_GARVETRA_PageNumber, x_22, u_Animation);
                                break;

                            // Makes the root match the configured mode. A login root in
                            // MobileWaiter mode, or a QR-scan root in any other mode, just unwinds
                            // to the root. A mismatch rebuilds the root through SetNavigationPage.
                            // With any other NavigationPage value, nothing happens.
                            case enm_GARVETRA_PageNumbers.WorkAfterConnect:

                                if (this.NavigationPage == enm_GARVETRA_PageNumbers.Waiter_WelcomeLogin)
                                {
                                    if (this.AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.MobileWaiter)
                                    {
                                        await Navigation.PopToRootAsync();
                                    }
                                    else
                                    {
                                        this.SetNavigationPage(enm_GARVETRA_PageNumbers.Customer_WelcomeScanQRCode);
                                    }
                                }
                                else if (this.NavigationPage == enm_GARVETRA_PageNumbers.Customer_WelcomeScanQRCode)
                                {
                                    if (this.AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.MobileWaiter)
                                    {
                                        this.SetNavigationPage(enm_GARVETRA_PageNumbers.Waiter_WelcomeLogin);
                                    }
                                    else
                                    {
                                        await Navigation.PopToRootAsync();
                                    }
                                }
                                break;

                            // WaiterTabbedPage

                            case enm_GARVETRA_PageNumbers.Waiter_Tables:
                                // Index 0 in either tabbed page; Customer_CompanyInfo and
                                // CustomerDelivery_CompanyInfo select the same child.
                                this.TabbedPage.CurrentPage = this.TabbedPage.Children[0];
                                break;

                            case enm_GARVETRA_PageNumbers.Customer_CompanyInfo:
                                this.TabbedPage.CurrentPage = this.TabbedPage.Children[0];
                                break;

                            case enm_GARVETRA_PageNumbers.CustomerDelivery_CompanyInfo:
                                this.TabbedPage.CurrentPage = this.TabbedPage.Children[0];
                                break;

                            // Created fresh on each call, then deduplicated by type in
                            // z_NavigationPushAsync.
                            case enm_GARVETRA_PageNumbers.CustomerDelivery_OrderInfo:

                                UI.DeliveryPages.Bill.DeliveryOrderInfoPage x_1 = null;

                                x_1 = new UI.DeliveryPages.Bill.DeliveryOrderInfoPage(this.AppEngine);

                                z_NavigationPushAsync(u_GARVETRA_PageNumber, x_1, u_Animation);

                                break;

                            case enm_GARVETRA_PageNumbers.Waiter_CategoryMenu:
                                // The category tab is index 1 for waiter and customer alike.
                                this.TabbedPage.CurrentPage = this.TabbedPage.Children[1];
                                break;

                            case enm_GARVETRA_PageNumbers.Customer_CategoryMenu:
                                this.TabbedPage.CurrentPage = this.TabbedPage.Children[1];
                                break;

                            case enm_GARVETRA_PageNumbers.Waiter_FoodMenu:
                                // Food-menu tabs sit at index 2 in both tabbed pages.
                                this.TabbedPage.CurrentPage = this.TabbedPage.Children[2];
                                break;

                            // Disposes the previous instance held in the field before creating a
                            // new one. The new page is pushed directly without animation, skipping
                            // the duplicate check in z_NavigationPushAsync, so each call adds a
                            // page to the stack.
                            case enm_GARVETRA_PageNumbers.Waiter_FoodMenuSelect:

                                if (this.lc_WaiterFoodMenuSelectPage != null)
                                {
                                    this.lc_WaiterFoodMenuSelectPage.Dispose();
                                    this.lc_WaiterFoodMenuSelectPage = null;
                                }

                                this.lc_WaiterFoodMenuSelectPage = new UI.WaiterPages.FoodMenu.WaiterFoodMenuSelectPage(this.AppEngine);

                                await Navigation.PushAsync(this.lc_WaiterFoodMenuSelectPage, false);


                                break;

                            case enm_GARVETRA_PageNumbers.Waiter_FoodMenuSearch:


                                // Also pushed directly without animation, so each call stacks
                                // another search page.
                                WaiterFoodMenuSearchPage x_2 = null;

                                x_2 = new UI.WaiterPages.FoodMenu.WaiterFoodMenuSearchPage(this.AppEngine);

                                await Navigation.PushAsync(x_2, false);

                                break;

                            case enm_GARVETRA_PageNumbers.Customer_FoodMenu:
                                this.TabbedPage.CurrentPage = this.TabbedPage.Children[2];
                                break;

                            case enm_GARVETRA_PageNumbers.Customer_FoodMenuSelect:

                                // Same direct push as the search page; no duplicate check.
                                CustomerFoodMenuSelectPage x_3 = null;

                                x_3 = new UI.CustomerPages.FoodMenu.CustomerFoodMenuSelectPage(this.AppEngine);

                                await Navigation.PushAsync(x_3, false);

                                break;


                            case enm_GARVETRA_PageNumbers.FoodMenuItemDetail:

                                // Goes through z_NavigationPushAsync, so if an item detail page is
                                // already on the stack, that page is shown and the new instance is
                                // dropped.
                                UI.CustomerPages.FoodMenu.CustomerFoodMenuItemDetailPage x_7 = null;

                                x_7 = new UI.CustomerPages.FoodMenu.CustomerFoodMenuItemDetailPage(this.AppEngine);

                                z_NavigationPushAsync(u_GARVETRA_PageNumber, x_7, u_Animation);

                                break;

                            case enm_GARVETRA_PageNumbers.FoodMenuAlergens:

                                // Same deduplicated push as the item detail page.
                                UI.CustomerPages.FoodMenu.CustomerFoodMenuAllergensPage x_9 = null;

                                x_9 = new UI.CustomerPages.FoodMenu.CustomerFoodMenuAllergensPage(this.AppEngine);

                                z_NavigationPushAsync(u_GARVETRA_PageNumber, x_9, u_Animation);
                                break;
                            case enm_GARVETRA_PageNumbers.Waiter_Bill:
                                // Bill tabs sit at index 3 in both tabbed pages.
                                this.TabbedPage.CurrentPage = this.TabbedPage.Children[3];
                                break;

                            case enm_GARVETRA_PageNumbers.Waiter_BillItemsSplit:

                                // A new split page is built on every call; z_NavigationPushAsync
                                // then decides whether it or an existing one is shown.
                                UI.WaiterPages.Bill.WaiterBillSplitPage x_5 = null;

                                if (x_5 == null)
                                {
                                    x_5 = new UI.WaiterPages.Bill.WaiterBillSplitPage(this.AppEngine);

                                }

                                z_NavigationPushAsync(u_GARVETRA_PageNumber, x_5, u_Animation);

                                break;

                            case enm_GARVETRA_PageNumbers.Customer_Bill:
                                this.TabbedPage.CurrentPage = this.TabbedPage.Children[3];
                                break;

                            case enm_GARVETRA_PageNumbers.Waiter_BillPayment:
                                // Index 4 holds the payment tab in both tabbed pages, so
                                // Customer_PaymentWelcome below selects the same child.
                                this.TabbedPage.CurrentPage = this.TabbedPage.Children[4];
                                break;

                            case enm_GARVETRA_PageNumbers.Customer_PaymentWelcome:
                                this.TabbedPage.CurrentPage = this.TabbedPage.Children[4];
                                break;

                            case enm_GARVETRA_PageNumbers.Customer_PaymentTip:

                                // The payment tip and payment select pages are created fresh and
                                // pushed through the duplicate check.
                                UI.CustomerPages.Bill.CustomerPaymentTipPage x_14 = null;

                                x_14 = new UI.CustomerPages.Bill.CustomerPaymentTipPage(this.AppEngine);

                                z_NavigationPushAsync(u_GARVETRA_PageNumber, x_14, u_Animation);

                                break;

                            case enm_GARVETRA_PageNumbers.Customer_PaymentSelect:

                                UI.CustomerPages.Bill.CustomerPaymentSelectPage x_4 = null;

                                x_4 = new UI.CustomerPages.Bill.CustomerPaymentSelectPage(this.AppEngine);

                                z_NavigationPushAsync(u_GARVETRA_PageNumber, x_4, u_Animation);

                                break;

                            case enm_GARVETRA_PageNumbers.CustomerDelivery_PaymentWelcome:

                                // Each delivery bill-flow page follows the same pattern: a new
                                // instance, then z_NavigationPushAsync.
                                UI.DeliveryPages.Bill.DeliveryPaymentWelcomePage x_15 = null;

                                x_15 = new UI.DeliveryPages.Bill.DeliveryPaymentWelcomePage(this.AppEngine);

                                z_NavigationPushAsync(u_GARVETRA_PageNumber, x_15, u_Animation);

                                break;

                            case enm_GARVETRA_PageNumbers.CustomerDelivery_DeliveryRateSelect:

                                UI.DeliveryPages.Bill.DeliveryRateSelectPage x_16 = null;

                                x_16 = new UI.DeliveryPages.Bill.DeliveryRateSelectPage(this.AppEngine);

                                z_NavigationPushAsync(u_GARVETRA_PageNumber, x_16, u_Animation);

                                break;

                            case enm_GARVETRA_PageNumbers.CustomerDelivery_PreviewBill:

                                UI.DeliveryPages.Bill.DeliveryPreviewBillPage x_17 = null;

                                x_17 = new UI.DeliveryPages.Bill.DeliveryPreviewBillPage(this.AppEngine);

                                z_NavigationPushAsync(u_GARVETRA_PageNumber, x_17, u_Animation);

                                break;

                            case enm_GARVETRA_PageNumbers.CustomerDelivery_PaymentPersondata:

                                UI.DeliveryPages.Bill.DeliveryPaymentPersonDataPage x_6 = null;

                                x_6 = new UI.DeliveryPages.Bill.DeliveryPaymentPersonDataPage(this.AppEngine);

                                z_NavigationPushAsync(u_GARVETRA_PageNumber, x_6, u_Animation);

                                break;

                            case enm_GARVETRA_PageNumbers.CustomerDelivery_PaymentSelect:

                                UI.DeliveryPages.Bill.DeliveryPaymentSelectPage x_8 = null;

                                x_8 = new UI.DeliveryPages.Bill.DeliveryPaymentSelectPage(this.AppEngine);

                                z_NavigationPushAsync(u_GARVETRA_PageNumber, x_8, u_Animation);

                                break;

                            // Application Settings

                            case enm_GARVETRA_PageNumbers.Settings_Main:

                                // Settings pages follow the same pattern of a new instance passed
                                // to z_NavigationPushAsync.
                                UI.SettingPages.MainSettingsPage x_18 = null;

                                x_18 = new UI.SettingPages.MainSettingsPage(this.AppEngine);

                                z_NavigationPushAsync(u_GARVETRA_PageNumber, x_18, u_Animation);
                                break;

                            case enm_GARVETRA_PageNumbers.Settings_DemoSettings:

                                UI.SettingPages.DemoSettingsPage x_19 = null;

                                x_19 = new UI.SettingPages.DemoSettingsPage(this.AppEngine);

                                z_NavigationPushAsync(u_GARVETRA_PageNumber, x_19, u_Animation);
                                break;

                            case enm_GARVETRA_PageNumbers.Settings_AboutBox:

                                UI.SettingPages.AboutPage x_20 = null;

                                x_20 = new UI.SettingPages.AboutPage(this.AppEngine);

                                z_NavigationPushAsync(u_GARVETRA_PageNumber, x_20, u_Animation);
                                break;


                            case enm_GARVETRA_PageNumbers.Settings_NFC:

                                UI.SettingPages.NFCSettingsPage x_21 = null;

                                x_21 = new UI.SettingPages.NFCSettingsPage(this.AppEngine);

                                z_NavigationPushAsync(u_GARVETRA_PageNumber, x_21, u_Animation);
                                break;

                            case enm_GARVETRA_PageNumbers.Setting_User:


                                // The user settings page depends on the configured mode: waiter
                                // settings in MobileWaiter mode, customer settings in every other
                                // mode.
                                if (this.AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.MobileWaiter)
                                {
                                    UI.SettingPages.WaiterSettingsPage x_11 = new UI.SettingPages.WaiterSettingsPage(this.AppEngine);
                                    z_NavigationPushAsync(u_GARVETRA_PageNumber, x_11, u_Animation);

                                }
                                else
                                {
                                    UI.SettingPages.CustomerSettingsPage x_12 = new UI.SettingPages.CustomerSettingsPage(this.AppEngine);
                                    z_NavigationPushAsync(u_GARVETRA_PageNumber, x_12, u_Animation);

                                }
                                break;

                            case enm_GARVETRA_PageNumbers.Settings_Logs:

                                UI.SettingPages.LoggingSettingsPage x_13 = new UI.SettingPages.LoggingSettingsPage(this.AppEngine);
                                z_NavigationPushAsync(u_GARVETRA_PageNumber, x_13, u_Animation);

                                break;


                            case enm_GARVETRA_PageNumbers.Settings_WebServiceSettings:


                                UI.SettingPages.WebServiceSettingsPage x_10 = null;

                                x_10 = new UI.SettingPages.WebServiceSettingsPage(this.AppEngine);

                                z_NavigationPushAsync(u_GARVETRA_PageNumber, x_10, u_Animation);
                                break;


                            // Disposes the previously created order-text page before building the
                            // next one, and keeps the new one in the field. Through
                            // z_NavigationPushAsync it is pushed only if no page of this type is
                            // already on the stack.
                            case enm_GARVETRA_PageNumbers.BillOrderTextPage:

                                if (this.lc_BillItemOrderTextPage != null)
                                {
                                    this.lc_BillItemOrderTextPage.Dispose();
                                    this.lc_BillItemOrderTextPage = null;
                                }

                                this.lc_BillItemOrderTextPage = new UI.WaiterPages.Bill.BillItemOrderTextPage(this.AppEngine);

                                z_NavigationPushAsync(u_GARVETRA_PageNumber, this.lc_BillItemOrderTextPage, u_Animation);

                                break;

                            // None and undefined values fall through without navigating.
                            default:
                                break;
                        }
                        }
                        catch (Exception exc)
                        {
                            // Errors inside the UI callback are logged here; the outer catch only
                            // covers queuing.
                            this.AppEngine.Logger.TraceEvent(TraceEventType.Error, 3, String.Format("{0} - GoPage {1}.", CONST_ClassName, exc.Message));
                        }
                    });
                }
                catch (Exception exc)
                {
                    this.AppEngine.Logger.TraceEvent(TraceEventType.Error, 3, String.Format("{0} - GoPage {1}.", CONST_ClassName, exc.Message));
                }
            });
        }

        /// <summary>
        /// Shows a page while keeping at most one copy of its type on the path back. If no page of
        /// the same runtime type is on the stack, the given page is pushed. Otherwise the given
        /// instance is not used: walking down from just below the top, pages are removed until a
        /// same-type page is found (and then the top page is popped without animation), or until a
        /// tabbed page stops the walk. Example: [root, tabbed, B, A] with a new B pops A, leaving B
        /// on top; [root, tabbed, A, B] with a new B removes A, leaving [root, tabbed, B].
        /// </summary>
        private void z_NavigationPushAsync(enm_GARVETRA_PageNumbers u_GARVETRA_PageNumber, Page u_GotoPage, bool u_Animation = true)
        {
            try
            {
                Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
                {
                    // A value of -1 after the search means no page of this type is on the stack.
                    int x_Pos = -1;

                    for (int i = Navigation.NavigationStack.Count - 1; i >= 0; i--)
                    {
                        if (Navigation.NavigationStack[i].GetType() == u_GotoPage.GetType())
                        {
                            x_Pos = i;
                            break;
                        }
                    }

                    if (x_Pos == -1)
                    {
                        await Navigation.PushAsync(u_GotoPage, u_Animation);
                    }
                    else
                    {
                        // Starts below the top page and never reaches index 0, so the top page is
                        // only ever popped and the root always stays. Removing index i shifts only
                        // the pages above it, so the next lower index is still valid.
                        for (int i = Navigation.NavigationStack.Count - 2; i >= 1; i--)
                        {
                            if (Navigation.NavigationStack[i].GetType() == u_GotoPage.GetType())
                            {
                                await Navigation.PopAsync(false);
                                break;
                            }
                            else if (Navigation.NavigationStack[i] is WaiterTabbedPage || Navigation.NavigationStack[i] is CustomerTabbedPage)
                            {
                                break;

                            }
                            else
                            {
                                Navigation.RemovePage(Navigation.NavigationStack[i]);
                            }
                        }
                    }
                });
            }
            catch (Exception exc)
            {
                this.AppEngine.Logger.TraceEvent(TraceEventType.Error, 3, String.Format("{0} - NavigationPushAsync: {1}.", CONST_ClassName, exc.Message));
            }
        }


        #region IDisposable Support

        /// <summary>
        /// Makes Dispose idempotent; later calls do nothing.
        /// </summary>
        private bool disposedValue = false;

        /// <summary>
        /// Disposes the engine given to the constructor, whatever the value of disposing. An
        /// exception from the engine's Dispose is ignored, and the object is still marked disposed.
        /// Afterwards the AppEngine property returns null.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                try
                {

                    if (prp_AppEngine != null)
                    {
                        prp_AppEngine.Dispose();
                        prp_AppEngine = null;
                    }


                }
                catch (Exception exc)
                {
                    // ignore
                }

                this.disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);

            // Tells the garbage collector not to run a finalizer for this object, the usual
            // pairing with Dispose(true).
            GC.SuppressFinalize(this);
        }

        #endregion IDisposable Support
    }
}
