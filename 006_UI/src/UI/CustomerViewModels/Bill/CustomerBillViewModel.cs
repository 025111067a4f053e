/*
 * Drives the customer bill page. It exposes the engine's open bill
 * (RunTimeData.BillFeatures.BillOpen) for binding, and it turns taps, long presses, popup choices
 * and drawer menu items into calls on BillFeatures, StockCardsFeatures and navigation. Most
 * commands run the engine call inside Task.Run and send every alert, popup and list change back
 * with Device.BeginInvokeOnMainThread, because Xamarin.Forms controls must be used on the main
 * thread. BillOpen stays in step through a DataChanges subscription that the constructor adds and
 * Dispose removes. The inherited IsRunning flag acts as a busy guard, and a reorder mode is
 * switched on from the drawer menu and switched off through the page-mode indicator.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Input;
using Solletia.Basic.Exceptions;
using Syncfusion.ListView.XForms;
using Syncfusion.SfNavigationDrawer.XForms;
using Syncfusion.XForms.PopupLayout;
using Xamarin.Forms;
using GARVETRA.AppEngine;
using GARVETRA.AppEngine.AppConfiguration;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;
using static GARVETRA.AppEngine.AppNavigation;
using static GARVETRA.AppEngine.RunTimeData;
using GARVETRA.Resources.Language;


namespace GARVETRA.UI.CustomerViewModels.Bill
{
    /// <summary>
    /// Controls are looked up on the page by name (fro_Popup_Items_LongPress,
    /// fro_ListView_BillItems, fro_navigationDrawer_Bill). The page must declare them with those
    /// names and types, or the member calls after the casts throw and the surrounding catch logs
    /// the error.
    /// </summary>
    public class CustomerBillViewModel
        : BaseViewModel, IDisposable
    {
        #region Declarations

        /// <summary>
        /// Prefix for every TrackError message from this class, and the name handed to the base
        /// view model.
        /// </summary>
        private const string CONST_ClassName = "CustomerBillViewModel";

        public ICommand BackCommand { get; private set; }

        /// <summary>
        /// Bound to the page-mode banner. Executing it leaves reorder mode.
        /// </summary>
        public ICommand PageModeIndicatorCommand { get; private set; }

        public ICommand BillNameTouchCommand { get; private set; }

        public ICommand BillSendOrderCommand { get; private set; }

        public ICommand BillItemDeleteCommand { get; private set; }

        public ICommand BillItemIncreaseCommand { get; private set; }

        public ICommand BillItemDecreaseCommand { get; private set; }

        /// <summary>
        /// Takes the tapped bill item. Only items whose IDNum is 0 open the order text page.
        /// </summary>
        public ICommand BillTextItemTouchUpCommand { get; private set; }

        /// <summary>
        /// Takes the long-pressed bill item and opens the item popup, whose commands then act on
        /// BillOpenItemSelected.
        /// </summary>
        public ICommand BillItemLongPressedCommand { get; private set; }

        public ICommand PopupEditAmountCommand { get; private set; }

        public ICommand PopupOrderNoticeCommand { get; private set; }

        public ICommand PopupCourseSeparatorAfterCommand { get; private set; }

        public ICommand BillOpenAppMenuItemsReorderEnableCommand { get; private set; }

        public ICommand BillOpenAppMenuRefreshCommand { get; private set; }

        /// <summary>
        /// The page this view model serves. It is used for alerts, prompts and FindByName lookups
        /// of its controls.
        /// </summary>
        private ContentPage _Page;

        /// <summary>
        /// Backing field for BillOpen. It is replaced from RunTimeData each time a relevant
        /// data-change event is handled.
        /// </summary>
        private cls_BillOpen prp_BillOpen;
        /// <summary>
        /// Current interaction mode. BillOpenItemsReorder blocks the long-press popup, and
        /// PageModeIndicatorCommand resets it to None.
        /// </summary>
        private cls_UserActionEventArgs.enm_UserAction prp_UserAction;

        private string prp_PageModeText;
        private bool prp_PageModeIndicatorVisible;

        /// <summary>
        /// Starts true, so the send panel shows until reorder mode hides it. The getter still
        /// forces false in Menu_FoodDelivery mode.
        /// </summary>
        private bool prp_IsVisible_Panel_SendOrder = true;

        #endregion


        #region Constructor

        /// <summary>
        /// Stores the page, builds the commands, then subscribes to DataChanges. Exceptions at any
        /// step are logged and not rethrown, so a failure leaves the later steps undone.
        /// </summary>
        public CustomerBillViewModel(ContentPage u_Page, AppEngine.AppEngine u_AppEngine)
            : base(u_AppEngine, CONST_ClassName)
        {
            try
            {
                # region //ViewModel Variables

                _Page = u_Page;

                # endregion

                # region //Commands

                InitializeCommands();

                # endregion


                // The subscription keeps this instance referenced by RunTimeData until Dispose
                // removes the handler.
                _AppEngine.RunTimeData.DataChanges += this.eh_DataChanges;
                // Calls the handler directly with ActiveBillOpenSelected, so BillOpen gets the
                // engine's current bill at once instead of waiting for the next event. The
                // assignment itself is posted to the main thread.
                eh_DataChanges(new cls_DataChangesEventArgs(cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenSelected));
            }
            catch (Exception e)
            {
                _AppEngine.TrackError(e, TraceEventType.Error, 3, string.Format("{0} WaiterBillViewModel - Constructor: {1}.", CONST_ClassName, e.Message));
            }
        }

        #endregion


        #region Properties

        /// <summary>
        /// The setter compares references, so assigning the same instance again raises no
        /// PropertyChanged. The refresh paths call RefreshUI on the bill before reassigning it.
        /// </summary>
        public cls_BillOpen BillOpen
        {
            get { return prp_BillOpen; }
            set
            {
                if (prp_BillOpen == value)
                {
                    return;
                }

                prp_BillOpen = value;
                OnPropertyChanged("BillOpen");
            }
        }

        /// <summary>
        /// True only when the cash register web service mode is Menu_ReadOnly. It has no setter and
        /// raises no notification, so it shows the mode as it was when the binding read it.
        /// </summary>
        public bool BillNameTextReadOnlyIsVisible
        {
            get
            {
                if (_AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_ReadOnly)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Notifies only when the value actually changes. Commands compare against
        /// BillOpenItemsReorder to decide whether reorder mode is active.
        /// </summary>
        public cls_UserActionEventArgs.enm_UserAction UserAction
        {
            get
            {
                return prp_UserAction;
            }
            set
            {
                if (prp_UserAction == value)
                {
                    return;
                }

                prp_UserAction = value;
                OnPropertyChanged("UserAction");
            }
        }

        /// <summary>
        /// Compares ordinally, so null and an empty string count as different values and switching
        /// between them raises PropertyChanged.
        /// </summary>
        public string PageModeText
        {
            get
            {
                return prp_PageModeText;
            }
            set
            {
                if (string.Equals(prp_PageModeText, value, StringComparison.Ordinal))
                {
                    return;
                }

                prp_PageModeText = value;
                OnPropertyChanged("PageModeText");
            }
        }

        /// <summary>
        /// Turning the indicator on switches the page into its alternate mode:
        /// DefaultModeObjectsVisible flips and the send panel is set to match. For example, true
        /// hides the send panel, and false shows it again outside Menu_FoodDelivery.
        /// </summary>
        public bool PageModeIndicatorVisible
        {
            get
            {
                return prp_PageModeIndicatorVisible;
            }
            set
            {
                if (prp_PageModeIndicatorVisible == value)
                {
                    return;
                }

                prp_PageModeIndicatorVisible = value;
                OnPropertyChanged("PageModeIndicatorVisible");

                OnPropertyChanged("DefaultModeObjectsVisible");
                // Copies the default-mode flag into the send panel. The notification on the next
                // line fires even when that setter returned early on an unchanged value.
                IsVisible_Panel_SendOrder = DefaultModeObjectsVisible;
                OnPropertyChanged("IsVisible_Panel_SendOrder");
            }
        }

        /// <summary>
        /// Derived from the indicator, so it has no setter. Its change is announced from the
        /// PageModeIndicatorVisible setter.
        /// </summary>
        public bool DefaultModeObjectsVisible
        {
            get
            {
                return !this.PageModeIndicatorVisible;
            }
        }

        /// <summary>
        /// In Menu_FoodDelivery mode the getter returns false whatever the stored flag holds. The
        /// setter still records the value, but the panel stays hidden.
        /// </summary>
        public bool IsVisible_Panel_SendOrder
        {
            get
            {
                if (_AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_FoodDelivery)
                {
                    return false;
                }

                return prp_IsVisible_Panel_SendOrder;
            }
            set
            {
                if (prp_IsVisible_Panel_SendOrder == value)
                {
                    return;
                }

                prp_IsVisible_Panel_SendOrder = value;
                OnPropertyChanged("IsVisible_Panel_SendOrder");
            }
        }

        #endregion

        
        #region Methods

        /// <summary>
        /// Wraps each worker in a Command. Async lambdas given to Command run fire-and-forget, so
        /// the workers catch and log their own exceptions with TrackError instead of letting them
        /// escape.
        /// </summary>
        private void InitializeCommands()
        {
            this.BackCommand = new Command(async () => await GoBack());
            this.BillNameTouchCommand = new Command(async () => await z_BillOpenCustomerNew());
            this.BillSendOrderCommand = new Command(async () => await z_BillOpenSendOrder());
            this.BillItemIncreaseCommand = new Command<cls_BillOpenItem>(async q => await z_BillItemAmountIncrease(q));
            this.BillItemDecreaseCommand = new Command<cls_BillOpenItem>(async q => await z_BillItemAmountDecrease(q));
            this.BillItemDeleteCommand = new Command<cls_BillOpenItem>(async q => await z_BillItemDelete(q));
            // Records the tapped item and its stock card in RunTimeData first, so the order text
            // page can read them, then navigates.
            this.BillTextItemTouchUpCommand = new Command<cls_BillOpenItem>(q =>
            {
                try
                {
                    ZalvonoException myEx = ZalvonoException.GetDefault();

                    // Items with a nonzero IDNum are ignored here.
                    if (q.IDNum != 0)
                    {
                        return;
                    }

                    _AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected = q;

                    cls_StockCard myStockCard = null;
                    // If the stock card lookup fails, StockCard_Selected is cleared instead of
                    // being left on a previous item's card.
                    myEx = _AppEngine.RunTimeData.StockCardsFeatures.GetStockCard(q.ItemValues.IDNum_StockCard, ref myStockCard);
                    if (!myEx.Result)
                    {
                        _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected = null;
                    }
                    else
                    {
                        _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected = myStockCard;
                    }

                    // GoPage returns a Task but is not awaited, because this lambda is
                    // synchronous. Navigation errors after the first await point are therefore not
                    // caught here.
                    _AppEngine.GARVETRANavigation.GoPage(enm_GARVETRA_PageNumbers.BillOrderTextPage, false);
                }
                catch (Exception myException)
                {
                    _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - BillTextItemTouchUpCommand: {1}.", CONST_ClassName, myException.Message));
                }
            });

            // Selects the item and its stock card in the same way as the tap command, then shows
            // the popup whose commands act on BillOpenItemSelected.
            this.BillItemLongPressedCommand = new Command<cls_BillOpenItem>(q =>
            {
                try
                {
                    ZalvonoException myEx = ZalvonoException.GetDefault();

                    // While reorder mode is active, a long press does nothing here.
                    if (this.UserAction == cls_UserActionEventArgs.enm_UserAction.BillOpenItemsReorder)
                    {
                        return;
                    }

                    _AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected = q;

                    cls_StockCard myStockCard = null;
                    myEx = _AppEngine.RunTimeData.StockCardsFeatures.GetStockCard(q.ItemValues.IDNum_StockCard, ref myStockCard);
                    if (!myEx.Result)
                    {
                        _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected = null;
                    }
                    else
                    {
                        _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected = myStockCard;
                    }

                    // Show must run on the main thread. The cast expects an SfPopupLayout named
                    // fro_Popup_Items_LongPress on the page.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        ((SfPopupLayout)this._Page.FindByName("fro_Popup_Items_LongPress")).Show(false);
                        await Task.Delay(0);
                    });
                }
                catch (Exception myException)
                {
                    _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - BillItemLongPressedCommand: {1}.", CONST_ClassName, myException.Message));
                }
            });

            // Closes the popup, refuses items with a nonzero IDNum, prompts for a number and sets
            // it as the selected item's amount.
            this.PopupEditAmountCommand = new Command(async () =>
            {
                try
                {
                    z_PopupMenuClose();

                    if (_AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected.IDNum != 0)
                    { 
                        Device.BeginInvokeOnMainThread(async () => { await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillItem_NotEditHasSend, "OK"); });
                        return;
                    }

                    // The prompt allows at most 10 characters, uses the numeric keyboard and
                    // starts empty. A null result means the user closed it without confirming.
                    string myInput = await _Page.DisplayPromptAsync(AppResources.inputBox_BillItem_EnterAmount_Title, AppResources.inputBox_BillItem_EnterAmount_Text,
                                                                    "OK", AppResources.msgBox_Close, null, 10, Keyboard.Numeric, string.Empty);
                    if (myInput == null)
                    {
                        z_PopupMenuClose();
                        return;
                    }

                    // Text that IsNumeric rejects produces an alert and stops here, so ValDec only
                    // ever gets text that passed the check.
                    if (!Solletia.Basic.Numerics.IsNumeric(myInput))
                    {
                        Device.BeginInvokeOnMainThread(async () => { await _Page.DisplayAlert("GARVETRA", "Zadaná hodnota '" + myInput + "' nie je číslo.", "OK"); });
                        return;
                    }

                    await z_BillItemEditAmount(_AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected, Solletia.Basic.Numerics.ValDec(myInput));
                }
                catch (Exception myException)
                {
                    _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - PopupEditAmountCommand: {1}.", CONST_ClassName, myException.Message));
                }
            });

            // Applies the same IDNum guard as edit amount, then opens the order text page for
            // BillOpenItemSelected, which the long press set.
            this.PopupOrderNoticeCommand = new Command(async () =>
            {
                try
                {
                    z_PopupMenuClose();

                    if (_AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected.IDNum != 0)
                    {
                        Device.BeginInvokeOnMainThread(async () => { await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillItem_NotEditHasSend, "OK"); });
                        return;
                    }

                    await _AppEngine.GARVETRANavigation.GoPage(enm_GARVETRA_PageNumbers.BillOrderTextPage, false);
                }
                catch (Exception myException)
                {
                    _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - BillItemLongPressedCommand: {1}.", CONST_ClassName, myException.Message));
                }
            });

            // Applies the same guard, then toggles the course separator on the selected item. The
            // toggle is posted to the main thread while this lambda waits 10 ms and finishes.
            this.PopupCourseSeparatorAfterCommand = new Command(async () =>
            {
                try
                {
                    z_PopupMenuClose();

                    if (_AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected.IDNum != 0)
                    {
                        Device.BeginInvokeOnMainThread(async () => { await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillItem_NotEditHasSend, "OK"); });
                        return;
                    }

                    Device.BeginInvokeOnMainThread(async () => { await z_BillItemSetCourseSeparator(_AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected); });
                    await Task.Delay(10);
                }
                catch (Exception myException)
                {
                    _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - PopupCourseSeparatorAfterCommand: {1}.", CONST_ClassName, myException.Message));
                }
            });

            // Enters reorder mode only when GetCountItemsNeedToSend is nonzero. With a count of 0,
            // it shows msg_BillSendErr_NoItems and changes nothing.
            this.BillOpenAppMenuItemsReorderEnableCommand = new Command(async () =>
            {
                try
                {
                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.GetCountItemsNeedToSend() == 0)
                    {
                        Device.BeginInvokeOnMainThread(async () => { await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillSendErr_NoItems, "OK"); });
                        return;
                    }

                    // Marks reorder mode. PageModeIndicatorCommand checks this value before
                    // undoing the steps below.
                    this.UserAction = cls_UserActionEventArgs.enm_UserAction.BillOpenItemsReorder;
                    z_NavigationDrawerClose();

                    this.PageModeText = AppResources.lbl_Status_BillOpenItemReorderCancel;
                    // Showing the indicator also hides the send panel through its setter. The next
                    // line then lets list items be dragged after a hold.
                    this.PageModeIndicatorVisible = true;
                    ((SfListView)this._Page.FindByName("fro_ListView_BillItems")).DragStartMode = DragStartMode.OnHold;

                    await Task.Delay(0);
                }
                catch (Exception myException)
                {
                    _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - BillOpenAppMenuItemsReorderCommand: {1}.", CONST_ClassName, myException.Message));
                }
            });

            // Reloads the open bill. See z_BillOpenAppMenuRefresh.
            this.BillOpenAppMenuRefreshCommand = new Command(async () => await z_BillOpenAppMenuRefresh());

            // Undoes what the enable command set: it clears the text, hides the indicator (which
            // shows the send panel again) and stops dragging. UserAction is reset to None even
            // when reorder mode was not active.
            this.PageModeIndicatorCommand = new Command(async () =>
            {
                try
                {
                    if (this.UserAction == cls_UserActionEventArgs.enm_UserAction.BillOpenItemsReorder)
                    {
                        this.PageModeText = string.Empty;
                        this.PageModeIndicatorVisible = false;

                        z_ListView_DisableItemsReorder();
                    }
                    this.UserAction = cls_UserActionEventArgs.enm_UserAction.None;

                    await Task.Delay(0);
                }
                catch (Exception myException)
                {
                    _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - PageModeIndicatorCommand: {1}.", CONST_ClassName, myException.Message));
                }
            });
        }

        # region //Events

        /// <summary>
        /// Uses ToggleDrawer, which flips the drawer's state. It therefore closes the drawer only
        /// if the drawer is open when the posted action runs.
        /// </summary>
        private void z_NavigationDrawerClose()
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    ((SfNavigationDrawer)this._Page.FindByName("fro_navigationDrawer_Bill")).ToggleDrawer();
                    await Task.Delay(0);
                });
            }
            catch (Exception myException)
            {
                _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - NavigationDrawer_Close: {1}.", CONST_ClassName, myException.Message));
            }
        }

        /// <summary>
        /// Dismisses the long-press popup if the page has one. Unlike the other lookups, it
        /// tolerates a page without that control.
        /// </summary>
        private void z_PopupMenuClose()
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    SfPopupLayout tmp_Popup = (SfPopupLayout)this._Page.FindByName("fro_Popup_Items_LongPress");
                    if (tmp_Popup != null)
                    {
                        tmp_Popup.Dismiss();
                    }
                });
            }
            catch (Exception myException)
            {
                _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - z_PopupMenuClose: {1}.", CONST_ClassName, myException.Message));
            }
        }

        /// <summary>
        /// Scrolls the bill list on the main thread, passing Items.Count as the row index. For
        /// example, 6 items gives ScrollToRowIndex(6). An empty bill skips the call.
        /// </summary>
        private void z_GridScrollLastIndex()
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // Count is read when the posted action runs, not when the scroll was
                    // requested.
                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.Items.Count != 0)
                    {
                        ((SfListView)this._Page.FindByName("fro_ListView_BillItems")).LayoutManager.ScrollToRowIndex(_AppEngine.RunTimeData.BillFeatures.BillOpen.Items.Count, false);
                        await Task.Delay(0);
                    }
                });
            }
            catch (Exception myException)
            {
                _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - z_GridScroolLastIndex: {1}.", CONST_ClassName, myException.Message));
            }
        }

        /// <summary>
        /// Sets DragStartMode directly on the calling thread, unlike the other helpers, which post
        /// to the main thread.
        /// </summary>
        private void z_ListView_DisableItemsReorder()
        {
            try
            {
                ((SfListView)this._Page.FindByName("fro_ListView_BillItems")).DragStartMode = DragStartMode.None;
            }
            catch (Exception myException)
            {
                _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - z_ListView_DisableItemsReorder: {1}.", CONST_ClassName, myException.Message));
            }
        }

        # endregion


        # region //Commands

        /// <summary>
        /// Reloads the open bill through BillFeatures.BillLoad using its IDNum. On a worker, it
        /// closes the drawer and stops with an alert for an empty bill (after refreshing the UI) or
        /// for a bill whose IDNum is 0. The rest runs on the main thread.
        /// </summary>
        private Task z_BillOpenAppMenuRefresh()
        {
            return Task.Run(() =>
            {
                try
                {
                    ZalvonoException myEx = ZalvonoException.GetDefault();

                    this.z_NavigationDrawerClose();
                    // An empty bill still gets RefreshUI and is reassigned, so the list shows its
                    // current state.
                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.IsEmpty)
                    {
                        Device.BeginInvokeOnMainThread(async () => { await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillSendErr_BillIsEmpty, "OK"); });

                        _AppEngine.RunTimeData.BillFeatures.BillOpen.RefreshUI();
                        this.BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;
                        return;
                    }
                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum == 0)
                    {
                        Device.BeginInvokeOnMainThread(async () => { await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillRefresh_NoSendedBill, "OK"); });
                        return;
                    }

                    // Everything from the confirmation to the load runs inside this main-thread
                    // action. The outer Task therefore finishes before the load does, and
                    // IsRunning is managed inside the action.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // If there are unsent items, the user gets a yes/no question. Answering No
                        // cancels the reload before IsRunning is touched.
                        if (_AppEngine.RunTimeData.BillFeatures.BillOpen.GetCountItemsNeedToSend() != 0)
                        {
                            if (!await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillRefresh_NoSendedBillItemsQuestion, AppResources.msgBox_Yes, AppResources.msgBox_No))
                            {
                                return;
                            }
                        }

                        this.IsRunning = true;

                        // BillLoad(true, IDNum, true) returns a Task<ZalvonoException>. Because it
                        // is awaited first, reading .Result below does not block.
                        Task<ZalvonoException> tmp_TaskResultLoad = _AppEngine.RunTimeData.BillFeatures.BillLoad(true, _AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum, true);
                        await tmp_TaskResultLoad;
                        if (!tmp_TaskResultLoad.Result.Result)
                        {   
                            // Error number 10 additionally clears the bill and rebinds the emptied
                            // BillOpen. Every failure then shows the returned message.
                            if (tmp_TaskResultLoad.Result.ErrNumber == 10)  
                            {
                                _AppEngine.RunTimeData.BillFeatures.BillClear();
                                _AppEngine.RunTimeData.BillFeatures.BillOpen.RefreshUI();
                                this.BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;
                            }

                            Device.BeginInvokeOnMainThread(async () => { await _Page.DisplayAlert("GARVETRA", tmp_TaskResultLoad.Result.Message, "OK"); });
                        }
                        else
                        {   
                            // After a successful load, the list scrolls toward its last row.
                            this.z_GridScrollLastIndex();
                        }

                        this.IsRunning = false;
                    });
                }
                catch (Exception myException)
                {
                    _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - BillOpenAppMenuRefresh: {1}.", CONST_ClassName, myException.Message));
                    // Resets IsRunning for exceptions thrown on the worker itself. The posted
                    // action sets and clears the flag on its own.
                    this.IsRunning = false;
                }
            });
        }

        /// <summary>
        /// Sends the bill's unsent items after a confirmation. IsRunning is checked and set on the
        /// caller's thread before Task.Run, so a second tap during a send returns at once.
        /// </summary>
        private async Task z_BillOpenSendOrder()
        {
            if (IsRunning)
            {
                return;
            }
            IsRunning = true;

            await Task.Run(async () =>
            {
                bool tmp_DialogShown = false;
                try
                {
                    IsRunning = true;

                    ZalvonoException myEx = ZalvonoException.GetDefault();

                    // Menu_ReadOnly and Menu_FoodDelivery modes never send from here. Each shows
                    // its own alert, and the early return leaves finally to clear IsRunning.
                    if (this._AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_ReadOnly)
                    {
                        Device.BeginInvokeOnMainThread(async () => { await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillSendErr_eMenuReadOnly, "OK"); });
                        return;
                    }
                    if (this._AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_FoodDelivery)
                    {
                        Device.BeginInvokeOnMainThread(async () => { await _Page.DisplayAlert("GARVETRA", "V režime donášky je možné zaslať objednávku len v záložke 'Platba'.", "OK"); });
                        return;
                    }

                    // An empty bill, or one where GetCountItemsNeedToSend is 0, stops with an
                    // alert before any dialog is shown.
                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.IsEmpty)
                    {
                        Device.BeginInvokeOnMainThread(async () => { await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillSendErr_BillIsEmpty, "OK"); });
                        return;
                    }
                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.GetCountItemsNeedToSend() == 0)
                    {
                        Device.BeginInvokeOnMainThread(async () => { await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillSendErr_NoItems, "OK"); });
                        return;
                    }

                    // From this point the posted action owns IsRunning and clears it after the
                    // user answers, so finally leaves it alone. Example: an empty bill returns
                    // with tmp_DialogShown false and finally clears the flag. A dialog answered No
                    // reaches IsRunning = false inside the action.
                    tmp_DialogShown = true;
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        if (await _Page.DisplayAlert("GARVETRA", AppResources.msg_CustomerBillPage_AskBeforeOrder, AppResources.msgBox_Yes, AppResources.msgBox_No))
                        {
                            // BillSend(true, true) runs on the main thread inside the dialog
                            // action. A warning result takes the same branch as a failure.
                            myEx = _AppEngine.RunTimeData.BillFeatures.BillSend(true, true);
                            if (!myEx.Result || myEx.IsWarning)
                            {
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    // Warnings are shown only in Menu_WithOrders mode, prefixed
                                    // with msg_CustomerBill_CallWaiter. Errors always show the
                                    // returned message. In both cases the list is then scrolled to
                                    // its end.
                                    if (myEx.IsWarning)
                                    {
                                        if (_AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_WithOrders)
                                        {
                                            await _Page.DisplayAlert("GARVETRA", string.Format("{0} - {1}", AppResources.msg_CustomerBill_CallWaiter, myEx.Message), "OK");
                                        }
                                    }
                                    else
                                    {
                                        await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                                    }
                                });

                                this.z_GridScrollLastIndex();
                            }
                            else
                            {
                                // On success, the carousel and category views are told to refresh
                                // through DataChanges. After the OK alert is closed, navigation
                                // raises BillScrollToLastItem.
                                this._AppEngine.RunTimeData.OnDataChanges(new cls_DataChangesEventArgs(cls_DataChangesEventArgs.enm_DataChangeEvidence.Refresh_eMenuCarouselView));
                                this._AppEngine.RunTimeData.OnDataChanges(new cls_DataChangesEventArgs(cls_DataChangesEventArgs.enm_DataChangeEvidence.Refresh_eMenuCategories));

                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillSendOK, "OK");
                                    _AppEngine.GARVETRANavigation.OnUserAction(new cls_UserActionEventArgs(cls_UserActionEventArgs.enm_UserAction.BillScrollToLastItem));
                                });
                            }
                        }
                        IsRunning = false;
                    });
                    await Task.Delay(0);
                }
                catch (Exception myException)
                {
                    _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - OrderSend: {1}.", CONST_ClassName, myException.Message));
                }
                finally
                {
                    if (!tmp_DialogShown)
                    {
                        IsRunning = false;
                    }
                }
            });
        }

        /// <summary>
        /// Offers to open a new bill for the table in QRCodeData. This happens only in
        /// Menu_WithOrders mode, with a nonzero table number and an open bill that is empty with
        /// IDNum 0. Any other state returns without a message.
        /// </summary>
        private Task z_BillOpenCustomerNew()
        {
            return Task.Run(() =>
            {
                // Unlike z_BillOpenSendOrder, this check runs on the worker after Task.Run has
                // started.
                if (IsRunning)
                {
                    return;
                }

                bool tmp_DialogShown = false;
                try
                {
                    ZalvonoException myEx = ZalvonoException.GetDefault();

                    if (_AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode != AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_WithOrders)
                    {
                        return;
                    }

                    if (_AppEngine.RunTimeData.QRCodeData.TableNumber == 0)
                    {
                        return;
                    }

                    if (!_AppEngine.RunTimeData.BillFeatures.BillOpen.IsEmpty)
                    {
                        return;
                    }
                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum != 0)
                    {
                        return;
                    }

                    // Sets the busy flag, and tmp_DialogShown records that the dialog action now
                    // clears it.
                    this.IsRunning = true;
                    tmp_DialogShown = true;
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        if (await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillNew_CustomerQuestion, AppResources.msgBox_Yes, AppResources.msgBox_No))
                        {
                            this.IsRunning = true;

                            BillsOpenDefinitionFeatures.cls_BillOpenDefinition myBillOpenDefinition = null;
                            // The bill definition is looked up by table number. If the lookup
                            // fails, nothing is shown and the action only clears IsRunning.
                            myEx = _AppEngine.RunTimeData.BillOpenDefinitionFeatures.GetBillOpenDefinition(_AppEngine.RunTimeData.QRCodeData.TableNumber, ref myBillOpenDefinition);
                            if (myEx.Result)
                            {
                                // BillNew gets the definition's IDNum and null. On failure, its
                                // message is shown and IsRunning is cleared before returning.
                                myEx = _AppEngine.RunTimeData.BillFeatures.BillNew(myBillOpenDefinition.IDNum, null);
                                if (!myEx.Result)
                                {
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                                    });

                                    this.IsRunning = false;
                                    return;
                                }
                            }

                            this.IsRunning = false;
                        }
                        // Reached on No and on success, so IsRunning ends false whichever way the
                        // dialog was answered.
                        this.IsRunning = false;
                    });
                }
                catch (Exception myException)
                {
                    _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - z_BillOpenCustomerNew: {1}.", CONST_ClassName, myException.Message));
                }
                finally
                {
                    if (!tmp_DialogShown)
                    {
                        IsRunning = false;
                    }
                }
            });
        }

        /// <summary>
        /// Deletes the item through BillItemDelete(true, item) on a worker and holds IsRunning for
        /// the whole call. finally clears the flag on every path.
        /// </summary>
        private Task z_BillItemDelete(cls_BillOpenItem u_BillOpenItem)
        {
            return Task.Run(() =>
            {
                try
                {
                    ZalvonoException myEx = ZalvonoException.GetDefault();

                    this.IsRunning = true;

                    myEx = _AppEngine.RunTimeData.BillFeatures.BillItemDelete(true, u_BillOpenItem);

                    if (!myEx.Result)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await this._Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                        });
                    }
                    else
                    {
                        // On success, ActiveBillOpenChangeValues is raised, which reaches
                        // eh_DataChanges and rebinds BillOpen. Errors from the handlers are logged
                        // by this inner catch.
                        try
                        {
                            this._AppEngine.RunTimeData.OnDataChanges(new cls_DataChangesEventArgs(cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenChangeValues));
                        }
                        catch (Exception myException)
                        {
                            _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - z_BillItemDelete: {1}.", CONST_ClassName, myException.Message));
                        }
                    }
                }
                catch (Exception myException)
                {
                    _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - z_BillItemDelete: {1}.", CONST_ClassName, myException.Message));
                }
                finally
                {
                    this.IsRunning = false;
                }
            });
        }

        /// <summary>
        /// Adds exactly 1 to the item's amount. Unlike delete, this method neither sets IsRunning
        /// nor raises a data-change event, and only a failure produces an alert.
        /// </summary>
        private Task z_BillItemAmountIncrease(cls_BillOpenItem u_BillOpenItem)
        {
            return Task.Run(() =>
            {
                try
                {
                    ZalvonoException myEx = ZalvonoException.GetDefault();

                    myEx = _AppEngine.RunTimeData.BillFeatures.BillItemAmountIncrease(u_BillOpenItem, 1);

                    if (!myEx.Result)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await this._Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                        });
                    }
                }
                catch (Exception myException)
                {
                    _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - z_BillItemAmountIncrease: {1}.", CONST_ClassName, myException.Message));
                }
            });
        }

        /// <summary>
        /// Lowers the amount through BillItemAmountDecrease, which takes no step size here. A
        /// failure shows the returned message.
        /// </summary>
        private Task z_BillItemAmountDecrease(cls_BillOpenItem u_BillOpenItem)
        {
            return Task.Run(() =>
            {
                try
                {
                    ZalvonoException myEx = ZalvonoException.GetDefault();

                    myEx = _AppEngine.RunTimeData.BillFeatures.BillItemAmountDecrease(u_BillOpenItem);

                    if (!myEx.Result)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await this._Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                        });
                    }
                }
                catch (Exception myException)
                {
                    _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - z_BillItemAmountDecrease: {1}.", CONST_ClassName, myException.Message));
                }
            });
        }

        /// <summary>
        /// Sets the amount to the decimal the edit-amount prompt produced. A failure shows the
        /// returned message.
        /// </summary>
        private Task z_BillItemEditAmount(cls_BillOpenItem u_BillOpenItem, decimal u_Amount)
        {
            return Task.Run(() =>
            {
                try
                {
                    ZalvonoException myEx = ZalvonoException.GetDefault();

                    myEx = _AppEngine.RunTimeData.BillFeatures.BillItemAmountSet(u_BillOpenItem, u_Amount);

                    if (!myEx.Result)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await this._Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                        });
                    }
                }
                catch (Exception myException)
                {
                    _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - z_BillItemEditAmount: {1}.", CONST_ClassName, myException.Message));
                }
            });
        }

        /// <summary>
        /// Passes the negation of CourseSeparatorAfter, so the call toggles it. An item at false is
        /// asked to become true, and one at true to become false.
        /// </summary>
        private Task z_BillItemSetCourseSeparator(cls_BillOpenItem u_BillOpenItem)
        {
            return Task.Run(() =>
            {
                try
                {
                    ZalvonoException myEx = ZalvonoException.GetDefault();

                    myEx = _AppEngine.RunTimeData.BillFeatures.BillItemSetCourseSeparator(u_BillOpenItem, !u_BillOpenItem.CourseSeparatorAfter);

                    if (!myEx.Result)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await this._Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                        });
                    }
                }
                catch (Exception myException)
                {
                    _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - z_BillItemSetCourseSeparator: {1}.", CONST_ClassName, myException.Message));
                }
            });
        }

        # endregion


        /// <summary>
        /// Returns through GoBackTabbedPage. Errors are logged, not thrown, since BackCommand runs
        /// this fire-and-forget.
        /// </summary>
        public async Task GoBack()
        {
            try
            {
                await _AppEngine.GARVETRANavigation.GoBackTabbedPage();
            }
            catch (Exception myException)
            {
                _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - GoBack: {1}.", CONST_ClassName, myException.Message));
            }
        }


        /// <summary>
        /// Rebinds BillOpen from RunTimeData for ActiveBillOpenSelected and
        /// ActiveBillOpenChangeValues, and ignores other evidence kinds. The assignment is posted
        /// to the main thread because the event can be raised from worker tasks such as
        /// z_BillItemDelete.
        /// </summary>
        public void eh_DataChanges(cls_DataChangesEventArgs DataChangesEventArgs)
        {
            try
            {
                if (DataChangesEventArgs.DataChangeEvidence == cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenSelected)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        this.BillOpen = this._AppEngine.RunTimeData.BillFeatures.BillOpen;
                        await Task.Delay(0);
                    });
                }

                if (DataChangesEventArgs.DataChangeEvidence == cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenChangeValues)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        this.BillOpen = this._AppEngine.RunTimeData.BillFeatures.BillOpen;
                        await Task.Delay(0);
                    });
                }
            }
            catch (Exception myException)
            {
                _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - eh_DataChanges: {1}.", CONST_ClassName, myException.Message));
            }
        }

        #endregion


        #region IDispose

        /// <summary>
        /// Set after the first Dispose run, so later calls do nothing.
        /// </summary>
        private bool disposedValue;

        /// <summary>
        /// Detaches from DataChanges whether or not disposing is true. Only the disposing path
        /// drops the bill reference, and a failure is logged while the object is still marked
        /// disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                try
                {
                    if (disposing)
                    {
                        this.prp_BillOpen = null;
                    }

                    // Without this, RunTimeData's event keeps the view model alive and still
                    // calling into its page.
                    _AppEngine.RunTimeData.DataChanges -= this.eh_DataChanges;
                }
                catch (Exception myException)
                {
                    _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - Dispose: {1}.", CONST_ClassName, myException.Message));
                }

                disposedValue = true;
            }
        }

        /// <summary>
        /// Dispose(true) does the work, and GC.SuppressFinalize follows the standard dispose
        /// pattern.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
