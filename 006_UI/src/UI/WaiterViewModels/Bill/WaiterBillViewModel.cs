/*
 * Runs the waiter's open-bill page. It exposes bindable state and commands that turn taps, long
 * presses and popup or drawer menu choices into calls on the shared bill features of the app
 * engine, then reports results through alerts, list scrolling and navigation. Most handlers do
 * their work on a thread-pool task through Task.Run and post alerts, prompts and control changes
 * to the main thread with Device.BeginInvokeOnMainThread. The bill on screen is
 * RunTimeData.BillFeatures.BillOpen, reassigned to BillOpen whenever the DataChanges event reports
 * a selected or changed open bill; this class both listens to that event and raises it after
 * sends, deletes and item removals. Popup item actions work on BillFeatures.BillOpenItemSelected,
 * which the tap and long-press commands set before the popup or page opens, and IsRunning from the
 * base view model is raised around the longer server operations.
 */
using GARVETRA.AppEngine;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;
using static GARVETRA.AppEngine.AppNavigation;
using static GARVETRA.AppEngine.RunTimeData;
using GARVETRA.Messages.WaiterPages.Bill;
using Solletia.Basic.Exceptions;
using Solletia.Basic;
using GARVETRA.Resources.Language;
using Syncfusion.ListView.XForms;
using Syncfusion.SfNavigationDrawer.XForms;
using Syncfusion.XForms.PopupLayout;
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using CommunityToolkit.Mvvm.Messaging;

namespace GARVETRA.UI.WaiterViewModels.Bill
{
    public class WaiterBillViewModel: BaseViewModel
    {
        /// <summary>
        /// Prefix placed in front of every error text this class passes to TrackError or the
        /// logger, so each logged line can be traced back to this view model and the failing
        /// handler named after it.
        /// </summary>
        private const string CONST_ClassName = "WaiterBillViewModel";

        /// <summary>
        /// Lowest server interface date for which the per-item discount is offered.
        /// z_LongPressCommandDiscountToItem compares it with
        /// RunTimeData.ServiceVersionInfo.InterfaceDateChange and refuses with a message when the
        /// server reports an earlier date.
        /// </summary>
        public readonly DateTime CONST_LUKULLOCALSERVER_SETDISCOUNTTOITEMMINIMUMVERSION = new DateTime(2022, 11, 27);

        public ICommand BackCommand { get; private set; }
        public ICommand QuickSaleCommand { get; private set; }
        public ICommand PageModeIndicatorCommand { get; private set; }
        public ICommand BillSendOrderCommand { get; private set; }
        public ICommand BillItemDeleteCommand { get; private set; }
        public ICommand BillItemIncreaseCommand { get; private set; }
        public ICommand BillItemDecreaseCommand { get; private set; }
        public ICommand BillTextItemTouchUpCommand { get; private set; }
        public ICommand BillItemLongPressedCommand { get; private set; }
        public ICommand PopupEditAmountCommand { get; private set; }
        public ICommand PopupOrderNoticeCommand { get; private set; }
        public ICommand PopupCourseSeparatorAfterCommand { get; private set; }
        /// <summary>
        /// Computed on every read from the currently selected bill item; when no item is selected
        /// the null-conditional yields null and the property falls back to false.
        /// </summary>
        public bool CourseSeparatorAfter => _AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected?.CourseSeparatorAfter ?? false;
        public ICommand PopupDiscountItemCommand { get; private set; }
        public ICommand PopupAddNewItemAsCommand { get; private set; }
        public ICommand BillOpenAppMenuSplitCommand { get; private set; }
        public ICommand BillOpenAppMenuMergeItemsCommand { get; private set; }
        public ICommand BillOpenAppMenuMergeCommand { get; private set; }
        public ICommand BillOpenAppMenuItemsReorderEnableCommand { get; private set; }
        public ICommand BillOpenAppMenuChangingTableCommand { get; private set; }
        public ICommand BillOpenAppMenuSetDiscountCommand { get; private set; }
        public ICommand BillOpenAppMenuOnlySendCommand { get; private set; }
        public ICommand BillOpenAppMenuPrintOrderCommand { get; private set; }
        public ICommand BillOpenAppMenuRefreshCommand { get; private set; }
        public ICommand BillOpenAppMenuDelete { get; private set; }

        /// <summary>
        /// Page this view model serves; its named Syncfusion controls are found through FindByName
        /// and its alerts and prompts are shown through it, so the control names used below must
        /// match the page's XAML names.
        /// </summary>
        ContentPage _Page;

        /// <summary>
        /// Backing field of BillOpen; after each rebind it refers to the same instance as
        /// RunTimeData.BillFeatures.BillOpen.
        /// </summary>
        cls_BillOpen prp_BillOpen = null;    // Aktuálny BillOpen

        
        /// <summary>
        /// Current page mode. BillOpenItemsReorder while the waiter is reordering items, None
        /// otherwise; the long-press command checks it before opening the item popup.
        /// </summary>
        cls_UserActionEventArgs.enm_UserAction prp_UserAction = cls_UserActionEventArgs.enm_UserAction.None;
        /// <summary>
        /// Text of the mode indicator; it holds the cancel label while reordering and is emptied
        /// when the mode ends.
        /// </summary>
        string prp_PageModeText = string.Empty;
        bool prp_PageModeIndicatorVisible;

        

        /// <summary>
        /// Commands are built before the DataChanges subscription, and the handler is then called
        /// once by hand with ActiveBillOpenSelected so the current open bill is bound at once
        /// instead of waiting for the first event. Any exception is logged and the instance stays
        /// partly set up.
        /// </summary>
        public WaiterBillViewModel(ContentPage u_Page, AppEngine.AppEngine u_AppEngine): base(u_AppEngine, CONST_ClassName)
        {
            try
            {
                _Page = u_Page;

                InitializeCommands();

                // Undone in Dispose(bool); as long as this subscription exists, RunTimeData holds
                // a reference to this view model through the delegate and keeps calling it.
                _AppEngine.RunTimeData.DataChanges += eh_DataChanges;
                eh_DataChanges(new cls_DataChangesEventArgs(cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenSelected));
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} WaiterBillViewModel - Constructor: {1}.", CONST_ClassName, ex.Message));
            }
        }

        

        public cls_BillOpen BillOpen
        {
            get
            {
                return prp_BillOpen;
            }
            set
            {
                // Compares references, so assigning the same instance again raises no
                // PropertyChanged; the refresh and delete paths call RefreshUI on the bill itself
                // before assigning it.
                if (prp_BillOpen == value) return;
                prp_BillOpen = value;
                OnPropertyChanged();
            }
        }

        public cls_UserActionEventArgs.enm_UserAction UserAction
        {
            get
            {
                return prp_UserAction;
            }
            set
            {
                // Enum comparison; setting the mode already in force raises nothing.
                if (prp_UserAction == value) return;
                prp_UserAction = value;
                OnPropertyChanged();
            }
        }
        
        public string PageModeText
        {
            get
            {
                return prp_PageModeText;
            }
            set
            {
                // Ordinal comparison, so a change that only differs in letter case still counts as
                // a change and raises the notification.
                if (string.Equals(prp_PageModeText, value, StringComparison.Ordinal) == true)return;
                prp_PageModeText = value;
                OnPropertyChanged();
            }
        }

        public bool PageModeIndicatorVisible
        {
            get
            {
                return prp_PageModeIndicatorVisible;
            }
            set
            {
                if (prp_PageModeIndicatorVisible == value) return;
                prp_PageModeIndicatorVisible = value;
                OnPropertyChanged();
                // DefaultModeObjectsVisible has no setter of its own, so its change is announced
                // here; setting this property to true makes DefaultModeObjectsVisible false and
                // both bindings update together.
                OnPropertyChanged(nameof(DefaultModeObjectsVisible));
            }
        }
        public bool DefaultModeObjectsVisible => !PageModeIndicatorVisible;

        /// <summary>
        /// Creates every ICommand the page binds to. Most delegate to a private async method; the
        /// popup and mode commands keep their logic inline. An async lambda given to Command runs
        /// as fire-and-forget, so each handler or the method it calls catches its own exceptions.
        /// </summary>
        private void InitializeCommands()    // Command inicializácia
        {
            BackCommand = new Command(async () => await GoBack());
            BillSendOrderCommand = new Command(async () => await z_BillOpenSendOrder());
            BillItemIncreaseCommand = new Command<cls_BillOpenItem>(async q => await z_BillItemAmountIncrease(q));
            BillItemDecreaseCommand = new Command<cls_BillOpenItem>(async q => await z_BillItemAmountDecrease(q));
            BillItemDeleteCommand = new Command<cls_BillOpenItem>(async q => await z_BillItemDelete(q));

            // Tap on a bill item: opens the order text page for that item.
            BillTextItemTouchUpCommand = new Command<cls_BillOpenItem>((cls_BillOpenItem q) =>
            {
                try
                {
                    ZalvonoException myEx = ZalvonoException.GetDefault();

                    // Items with IDNum 0 are the ones not yet sent, as every edit guard in this
                    // class treats them; a tap on a sent item does nothing.
                    if (q.IDNum != 0) return;    // Môžeme editovať len nové položky ktoré ešte nie sú odoslané

                    // Nastavenie aktuálnej položky
                    _AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected = q;
                    
                    // The item's stock card is looked up and stored as StockCard_Selected; when
                    // the lookup fails the selection is set to null, so the next page never sees
                    // the card of an item chosen earlier.
                    cls_StockCard StockCard = null;
                    if (_AppEngine.RunTimeData.StockCardsFeatures.GetStockCard(q.ItemValues.IDNum_StockCard, ref StockCard).Result == true)
                    {
                        _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected = StockCard;
                    } else {
                        _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected = null;
                    }

                    // Navigation comes after both selections are set, so the text page opens with
                    // the item and its stock card already in place.
                    _AppEngine.GARVETRANavigation.GoPage(enm_GARVETRA_PageNumbers.BillOrderTextPage, false);
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - BillTextItemTouchUpCommand: {1}.", CONST_ClassName, ex.Message));
                }
            });

            BillItemLongPressedCommand = new Command<cls_BillOpenItem>((cls_BillOpenItem q) =>
            {
                try
                {
                    ZalvonoException myEx = ZalvonoException.GetDefault();

                    // Reorder mode sets the list to start a drag on hold, so during that mode a
                    // long press must not also open the item popup.
                    if (UserAction == cls_UserActionEventArgs.enm_UserAction.BillOpenItemsReorder)
                    {
                        return;
                    }

                    // Unlike a tap, a long press selects sent items as well, because the popup
                    // offers the item discount, which is only allowed on sent items.
                    _AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected = q;
                    cls_StockCard StockCard = null;
                    if (_AppEngine.RunTimeData.StockCardsFeatures.GetStockCard(q.ItemValues.IDNum_StockCard, ref StockCard).Result == true)
                    {
                        _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected = StockCard;
                    } else {
                        _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected = null;
                    }


                    // The popup is shown from the main thread; the popup commands that follow all
                    // read the item selected just above.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        (_Page.FindByName("fro_Popup_Items_LongPress") as SfPopupLayout).Show(false);
                        await Task.Delay(0);
                    });
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - BillItemLongPressedCommand: {1}.", CONST_ClassName, ex.Message));
                }
            });

            // Popup choice to type a new amount for the selected unsent item.
            PopupEditAmountCommand = new Command(async () =>
            {
                try
                {
                    // The popup is dismissed before any check so it does not stay open behind the
                    // alert or the prompt.
                    z_PopupMenuClose();

                    // A sent item keeps its amount; the waiter gets a message and the prompt is
                    // never shown.
                    if (_AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected.IDNum != 0)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillItem_NotEditHasSend, "OK");
                        });
                        return;
                    }

                    // Numeric keyboard and at most 10 characters; the prompt opens empty rather
                    // than with the current amount.
                    string result = await _Page.DisplayPromptAsync(AppResources.inputBox_BillItem_EnterAmount_Title,
                                                                   AppResources.inputBox_BillItem_EnterAmount_Text, "OK",
                                                                   AppResources.msgBox_Close, null,
                                                                   maxLength: 10,
                                                                   initialValue: string.Empty,
                                                                   keyboard: Keyboard.Numeric);

                    // DisplayPromptAsync returns null when the prompt is closed with its cancel
                    // button, so null means the waiter gave up and nothing changes.
                    if (result == null)
                    {
                        z_PopupMenuClose();
                        return;
                    }

                    // Text such as "abc" stops here with a message that repeats the entered value;
                    // only text accepted by IsNumeric reaches ValDec and the amount change.
                    if (result.IsNumeric() == false)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", "Zadaná hodnota '" + result + "' nie je číslo.", "OK");
                        });
                        return;
                    }
                    
                    // Awaited so the handler finishes only after the amount call returns; its
                    // failures are shown by z_BillItemEditAmount itself.
                    await z_BillItemEditAmount(_AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected, result.ValDec());
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - PopupEditSplitAmountCommand: {1}.", CONST_ClassName, ex.Message));
                }
            });

            // Popup choice to write an order note; same sent-item guard as the amount edit, then
            // the same text page a tap opens, using the item already selected by the long press.
            PopupOrderNoticeCommand = new Command(async () =>
            {
                try
                {
                    z_PopupMenuClose();

                    if (_AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected.IDNum != 0)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillItem_NotEditHasSend, "OK");
                        });
                        return;
                    }

                    await _AppEngine.GARVETRANavigation.GoPage(enm_GARVETRA_PageNumbers.BillOrderTextPage, false);
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - BillItemLongPressedCommand: {1}.", CONST_ClassName, ex.Message));
                }
            });

            // Popup choice that switches the course separator after the selected unsent item on or
            // off.
            PopupCourseSeparatorAfterCommand = new Command(async () =>
            {
                try
                {
                    z_PopupMenuClose();

                    if (_AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected.IDNum != 0)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillItem_NotEditHasSend, "OK");
                        });
                        return;
                    }

                    // The toggle is started from the main thread and not awaited;
                    // z_BillItemSetCourseSeparator moves the actual work to a pool task and reads
                    // the flag there.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await z_BillItemSetCourseSeparator(_AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected);
                    });

                    // The handler only yields for 10 ms after posting the toggle and does not wait
                    // for its result.
                    await Task.Delay(10);
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - PopupCourseSeparatorAfterCommand: {1}.", CONST_ClassName, ex.Message));
                }
            });

            PopupDiscountItemCommand = new Command(async () => await z_LongPressCommandDiscountToItem());
            PopupAddNewItemAsCommand = new Command(async () => await z_LongPressCommand_ItemAddAs());

            // Merges the items of this bill on the server; see z_BillOpenAppMenuMergeItems for the
            // preconditions.
            BillOpenAppMenuMergeItemsCommand = new Command(async () => await z_BillOpenAppMenuMergeItems());

            // Drawer choice to merge this bill with another: the drawer closes, BillOpenMerge is
            // announced with its status label, and then the tables page opens.
            BillOpenAppMenuMergeCommand = new Command(() =>
            {
                try 
                {
                    z_NavigationDrawerClose();

                    _AppEngine.GARVETRANavigation.OnUserAction(new cls_UserActionEventArgs(cls_UserActionEventArgs.enm_UserAction.BillOpenMerge, AppResources.lbl_Status_BillOpenMerge));
                    _AppEngine.GARVETRANavigation.GoPage(enm_GARVETRA_PageNumbers.Waiter_Tables, false);
                }
                catch (Exception)
                {
                }
            });

            BillOpenAppMenuSplitCommand = new Command(async () => await z_BillOpenAppMenuSplit());
            // Drawer choice that switches the page into item reorder mode.
            BillOpenAppMenuItemsReorderEnableCommand = new Command(async () =>
            {
                try 
                {
                    // Reordering needs at least one unsent item; with none, the waiter gets the
                    // no-items message and the mode stays unchanged.
                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.GetCountItemsNeedToSend() == 0)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillSendErr_NoItems, "OK");
                        });
                        return;
                    }

                    // The mode is set before dragging is enabled, so by the time a hold can start
                    // a drag the long-press command already ignores it.
                    UserAction = cls_UserActionEventArgs.enm_UserAction.BillOpenItemsReorder;

                    z_NavigationDrawerClose();

                    // The indicator shows the cancel label, and making it visible hides the
                    // default-mode objects through DefaultModeObjectsVisible; the list is then
                    // switched to start a drag on hold.
                    PageModeText = AppResources.lbl_Status_BillOpenItemReorderCancel;
                    PageModeIndicatorVisible = true;
                    
                   (_Page.FindByName("fro_ListView_BillItems") as SfListView).DragStartMode = DragStartMode.OnHold;

                    await Task.Delay(0);
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - BillOpenAppMenuItemsReorderCommand: {1}.", CONST_ClassName, ex.Message));
                }
            });

            // Tap on the mode indicator. Leaving reorder mode clears the indicator and turns
            // dragging off; UserAction is reset to None whatever mode was active.
            PageModeIndicatorCommand = new Command(async () =>
            {
                try 
                {
                    if (UserAction == cls_UserActionEventArgs.enm_UserAction.BillOpenItemsReorder)
                    {
                        PageModeText = string.Empty;
                        PageModeIndicatorVisible = false;
                        z_ListView_DisableItemsReorder();
                    }

                    UserAction = cls_UserActionEventArgs.enm_UserAction.None;

                    await Task.Delay(0); 
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - PageModeIndicatorCommand: {1}.", CONST_ClassName, ex.Message));
                }
            });

            // Drawer choice to move the bill to another table: same order as merge, first the
            // BillOpenMoveToOtherTable action with its status label, then the tables page.
            BillOpenAppMenuChangingTableCommand = new Command(() =>
            { 
                try 
                {
                    z_NavigationDrawerClose();

                    _AppEngine.GARVETRANavigation.OnUserAction(new cls_UserActionEventArgs(cls_UserActionEventArgs.enm_UserAction.BillOpenMoveToOtherTable, AppResources.lbl_Status_BillOpenChangingTable));
                    _AppEngine.GARVETRANavigation.GoPage(enm_GARVETRA_PageNumbers.Waiter_Tables, false);
                }
                catch (Exception)
                {
                }
            });

            // Each remaining drawer command delegates to a private method that closes the drawer
            // and checks the bill first.
            BillOpenAppMenuSetDiscountCommand = new Command(async () => await z_BillOpenAppMenuSetDiscount());

            BillOpenAppMenuOnlySendCommand = new Command(async () => await z_BillOpenAppMenuOnlySend());
            BillOpenAppMenuPrintOrderCommand = new Command(async () => await z_BillOpenAppMenuPrintOrder());
            BillOpenAppMenuRefreshCommand = new Command(async () => await z_BillOpenAppMenuRefresh());
            BillOpenAppMenuDelete = new Command(async () => await z_BillOpenAppMenuDelete());
        }

        /// <summary>
        /// ToggleDrawer flips the drawer's state instead of closing it, so this closes it only when
        /// called while it is open, as from its own menu items. It is posted to the main thread
        /// because most callers run on pool tasks.
        /// </summary>
        private void z_NavigationDrawerClose()
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    (_Page.FindByName("fro_navigationDrawer_Bill") as SfNavigationDrawer).ToggleDrawer();
                    await Task.Delay(0);
                });
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - NavigationDrawer_Close: {1}.", CONST_ClassName, ex.Message));
            }
        }

        /// <summary>
        /// Dismisses the long-press popup on the main thread; when the page has no popup with that
        /// name, nothing happens.
        /// </summary>
        private void z_PopupMenuClose()
        {
            try 
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    SfPopupLayout fro_Popup_Items_LongPress = _Page.FindByName("fro_Popup_Items_LongPress") as SfPopupLayout;
                    if (fro_Popup_Items_LongPress != null)
                    {
                        fro_Popup_Items_LongPress.Dismiss();
                    }
                });
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - z_PopupMenuClose: {1}.", CONST_ClassName, ex.Message));
            }
        }

        /// <summary>
        /// Scrolls the bill list toward its end, passing the item count as the row index: with 7
        /// items it calls ScrollToRowIndex(7). An empty bill is skipped, and the count is read when
        /// the main thread runs the lambda, not when the call is made.
        /// </summary>
        private void z_GridScrollLastIndex()
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.Items.Count != 0)
                    {
                        (_Page.FindByName("fro_ListView_BillItems") as SfListView).LayoutManager.ScrollToRowIndex(_AppEngine.RunTimeData.BillFeatures.BillOpen.Items.Count);
                        await Task.Delay(0);
                    }
                });
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - z_GridScroolLastIndex: {1}.", CONST_ClassName, ex.Message));
            }
        }

        /// <summary>
        /// Counterpart of enabling reorder: DragStartMode goes back to None so a hold no longer
        /// starts a drag. It is not posted to the main thread and sets the control directly.
        /// </summary>
        private void z_ListView_DisableItemsReorder()
        {
            try
            {
                (_Page.FindByName("fro_ListView_BillItems") as SfListView).DragStartMode = DragStartMode.None;
            }
            catch (Exception ex) 
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - z_ListView_DisableItemsReorder: {1}.", CONST_ClassName, ex.Message));
            }
        }

        

        /// <summary>
        /// Opens the split page for a bill that has items and no unsent ones.
        /// </summary>
        private async Task z_BillOpenAppMenuSplit()
        {
            await Task.Run(() =>
            {
                try
                {
                    ZalvonoException myEx = ZalvonoException.GetDefault();

                    z_NavigationDrawerClose();

                    // An empty bill has nothing to split; the waiter gets a message and stays on
                    // the page.
                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.IsEmpty == true) 
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillSendErr_BillIsEmpty, "OK");
                        });
                        return;
                    }

                    // Any unsent item blocks the split; the waiter must send first.
                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.GetCountItemsNeedToSend() != 0)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", AppResources.msg_Bill_NoSendedBillItems, "OK");
                        });
                        return;
                    }
                    
                    _AppEngine.GARVETRANavigation.GoPage(enm_GARVETRA_PageNumbers.Waiter_BillItemsSplit, false);
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - BillOpenAppMenuSplit: {1}.", CONST_ClassName, ex.Message));
                    IsRunning = false;
                }
            });
        }

        /// <summary>
        /// Merges the items of the open bill on the server and reloads it.
        /// </summary>
        private async Task z_BillOpenAppMenuMergeItems()
        {
            await Task.Run(() =>
            {
                try
                {
                    ZalvonoException myEx = null;
                    myEx = ZalvonoException.GetDefault();

                    // The same two guards as the split: the bill must have items and nothing may
                    // be waiting to be sent.
                    z_NavigationDrawerClose();

                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.IsEmpty == true)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillSendErr_BillIsEmpty, "OK");
                        });
                        return;
                    }

                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.GetCountItemsNeedToSend() != 0)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", AppResources.msg_Bill_NoSendedBillItems, "OK");
                        });
                        return;
                    }

                    // Set only after both guards, so the early returns never leave the page marked
                    // busy.
                    IsRunning = true;

                    // The server call uses the bill's IDNum; a failure is shown but the reload
                    // below still runs, so the page reflects whatever state the server holds.
                    myEx = _AppEngine.WebServiceClient.SetBillOpenItemsMerge(_AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum);
                    if (myEx.Result == false)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                        });
                    }

                    // Wait blocks this pool thread until the reload ends, so the scroll below sees
                    // the reloaded items; the outer Result is the task's ZalvonoException and the
                    // inner Result its success flag.
                    Task<ZalvonoException> tmp_TaskResultLoad = _AppEngine.RunTimeData.BillFeatures.BillLoad(true, _AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum, true);
                    tmp_TaskResultLoad.Wait();
                    if (tmp_TaskResultLoad.Result.Result == false)  // načítanie Billu
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", tmp_TaskResultLoad.Result.Message, "OK");
                        });
                    }
                    else 
                    {
                        z_GridScrollLastIndex();
                    }
                    
                    IsRunning = false;
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - BillOpenAppMenuOnlySend: {1}.", CONST_ClassName, ex.Message));
                    IsRunning = false;
                }
            });
        }

        

        /// <summary>
        /// Popup choice to give a discount to the selected sent item.
        /// </summary>
        private async Task z_LongPressCommandDiscountToItem()
        {
            await Task.Run(() => {
                try
                {
                    ZalvonoException myEx = ZalvonoException.GetDefault();

                    // Checked first: with a server interface older than the minimum date, nothing
                    // else is tried and the waiter gets a message asking for a newer server.
                    if (CONST_LUKULLOCALSERVER_SETDISCOUNTTOITEMMINIMUMVERSION > _AppEngine.RunTimeData.ServiceVersionInfo.InterfaceDateChange)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", "Táto funkcionalita vyžaduje novšiu verziu OBERON API. Aktualizujte prosím verziu OBERON-u, minimálne na verziu zo dňa 28.11.2022 a novšiu.", "OK");
                        });
                        return;
                    }

                    // The reverse of the edit guards: a discount needs an item the server already
                    // knows, so an item with IDNum 0 is refused.
                    if (_AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected.IDNum == 0)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", "Zľavu je možné uplatniť len na odoslanú položku.", "OK");
                        });
                        return;
                    }

                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.IsEmpty == true)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillSendErr_BillIsEmpty, "OK");
                        });
                        return;
                    }

                    // The popup is closed only after all three guards pass, so a refused choice
                    // leaves it open behind the message.
                    z_PopupMenuClose();


                    IsRunning = true;

                    // DisplayPromptAsync must run on the main thread, so the prompt, the discount
                    // call and the scroll all happen inside this posted lambda; the pool task
                    // returns as soon as it is posted.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        string result = await _Page.DisplayPromptAsync(AppResources.lbl_Waiter_BillOpen_SetDiscount,
                                                                                   AppResources.msg_Waiter_BillOpen_SetDiscountDescription, "OK",
                                                                                   AppResources.msgBox_Close, null,
                                                                                   maxLength: 10,
                                                                                   initialValue: string.Empty,
                                                                                   keyboard: Keyboard.Numeric);

                        // Cancelled prompt: no discount is set.
                        if (result == null)
                        {
                            return;
                        }

                        if (result.IsNumeric() == false)
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {


                                await _Page.DisplayAlert("GARVETRA", "Zadaná hodnota '" + result + "' nie je číslo.", "OK");

                            });
                            return;
                        }

                        // The discount is applied by the selected item's IDNum with the entered
                        // value turned into a decimal by ValDec.
                        myEx = _AppEngine.RunTimeData.BillFeatures.SetItemDiscount(_AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected.IDNum,
                                                                             result.ValDec());

                        if (myEx.Result == false)
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                            });
                        }
                        else
                        {
                            // Finds the updated item's position by IDNum: if the item with IDNum
                            // 57 sits fourth in Items, index is 3. When no item matches,
                            // FirstOrDefault yields null and IndexOf returns -1 unless the list
                            // holds a null entry.
                            int index =
                                    _AppEngine.RunTimeData.BillFeatures.BillOpen.Items.IndexOf(
                                    _AppEngine.RunTimeData.BillFeatures.BillOpen.Items.Where(BillOpenItem =>
                                    BillOpenItem.IDNum == _AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected.IDNum)
                                    .FirstOrDefault());

                            if (index != -1)
                            {
                                // The index goes out as a ScrollToItemMessage through
                                // WeakReferenceMessenger.Default; recipients registered for that
                                // message receive it, and the messenger keeps no strong reference
                                // to them.
                                WeakReferenceMessenger.Default.Send(new ScrollToItemMessage(index));
                            }

                        }
                    });
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - z_LongPressCommandDiscountToItem: {1}.", CONST_ClassName, ex.Message));
                }
                finally {
                    IsRunning = false;
                }
            });
        }

        /// <summary>
        /// Drawer choice to set a discount on the whole open bill.
        /// </summary>
        private async Task z_BillOpenAppMenuSetDiscount()
        {
            await Task.Run(() => {
                try
                {
                    ZalvonoException myEx = ZalvonoException.GetDefault();

                    z_NavigationDrawerClose();

                    // Same guards as the split and merge: the bill must have items and every item
                    // must already be sent.
                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.IsEmpty == true)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillSendErr_BillIsEmpty, "OK");
                        });
                        return;
                    }

                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.GetCountItemsNeedToSend() != 0)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", AppResources.msg_Bill_NoSendedBillItems, "OK");
                        });
                        return;
                    }

                    IsRunning = true;

                    // The prompt runs on the main thread, as DisplayPromptAsync needs; the pool
                    // task only posts it.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        string result = await _Page.DisplayPromptAsync(AppResources.lbl_Waiter_BillOpen_SetDiscount,
                                                                               AppResources.msg_Waiter_BillOpen_SetDiscountDescription, "OK", 
                                                                               AppResources.msgBox_Close, null,
                                                                               maxLength: 10, 
                                                                               initialValue: string.Empty, 
                                                                               keyboard: Keyboard.Numeric);

                        if (result == null)
                        {
                            return;
                        }

                        if (result.IsNumeric() == false)
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await _Page.DisplayAlert("GARVETRA", "Zadaná hodnota '" + result + "' nie je číslo.", "OK");
                            });
                            return;
                        }

                        // No item is passed, so the value is handed to SetDiscount for the open
                        // bill as a whole; only failures produce an alert.
                        myEx = _AppEngine.RunTimeData.BillFeatures.SetDiscount(result.ValDec());
                        if (myEx.Result == false)
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                            });
                        }
                    });
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - z_BillOpenAppMenuSetDiscount: {1}.", CONST_ClassName, ex.Message));
                }
                finally
                {
                    IsRunning = false;
                }
            });
        }

        /// <summary>
        /// Sends the unsent items of the bill while the page stays open.
        /// </summary>
        private Task z_BillOpenAppMenuOnlySend()
        {
            return Task.Run(() =>
            {
                try
                {
                    ZalvonoException myEx = ZalvonoException.GetDefault();

                    z_NavigationDrawerClose();

                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.IsEmpty == true)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillSendErr_BillIsEmpty, "OK");
                        });
                        return;
                    }

                    // With nothing unsent there is nothing to send, and the no-items message is
                    // shown instead.
                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.GetCountItemsNeedToSend() == 0)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillSendErr_NoItems, "OK");
                        });
                        return;
                    }

                    IsRunning = true;
                    
                    // Same call as the main send button but with false as the second argument; on
                    // success the list scrolls to its end instead of leaving the page.
                    myEx = _AppEngine.RunTimeData.BillFeatures.BillSend(true, false);
                    if (myEx.Result == false)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                        });
                    }
                    else
                    {
                        z_GridScrollLastIndex();
                    }

                    // Raised after success and after failure, so eh_DataChanges rebinds the bill
                    // in both cases.
                    _AppEngine.RunTimeData.OnDataChanges(new cls_DataChangesEventArgs(cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenChangeValues));

                    IsRunning = false;
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - BillOpenAppMenuOnlySend: {1}.", CONST_ClassName, ex.Message));
                    IsRunning = false;
                }
            });
        }

        /// <summary>
        /// Prints the order of a bill that has items; unlike the send, unsent items do not block
        /// it.
        /// </summary>
        private Task z_BillOpenAppMenuPrintOrder()
        {
            return Task.Run(() =>
            {
                try
                {
                    ZalvonoException myEx = ZalvonoException.GetDefault();

                    z_NavigationDrawerClose();

                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.IsEmpty == true)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillSendErr_BillIsEmpty, "OK");
                        });
                        return;
                    }

                    IsRunning = true;
                    myEx = _AppEngine.RunTimeData.BillFeatures.PrintOrder(true);
                    if (myEx.Result == false)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                        });
                    }
                    else
                    {
                        // After a successful print the bill is reloaded from the server, blocking
                        // this pool thread with Wait so the scroll below sees the reloaded items.
                        _AppEngine.RunTimeData.BillFeatures.BillLoad(true, _AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum, true).Wait();
                        z_GridScrollLastIndex();
                    }

                    IsRunning = false;
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - BillOpenAppMenuPrintOrder: {1}.", CONST_ClassName, ex.Message));
                    IsRunning = false;
                }
            });
        }

        /// <summary>
        /// Reloads the open bill from the server.
        /// </summary>
        private Task z_BillOpenAppMenuRefresh()
        {
            return Task.Run(() =>
            {
                try
                {
                    ZalvonoException myEx = ZalvonoException.GetDefault();

                    z_NavigationDrawerClose();

                    // An empty bill is not reloaded; RefreshUI is called on it and it is bound
                    // again so the page matches the local state.
                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.IsEmpty == true)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillSendErr_BillIsEmpty, "OK");
                        });

                        _AppEngine.RunTimeData.BillFeatures.BillOpen.RefreshUI();
                        BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;
                        return;
                    }

                    // A bill with IDNum 0 has no server copy to reload, so the waiter only gets a
                    // message.
                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum == 0)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillRefresh_NoSendedBill, "OK");
                        });
                        return;
                    }


                    // The confirmation question needs an awaited alert on the main thread, so the
                    // rest of the refresh runs inside this posted lambda.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // Only when unsent items exist is the waiter asked; answering No stops the
                        // reload before IsRunning is set.
                        if (_AppEngine.RunTimeData.BillFeatures.BillOpen.GetCountItemsNeedToSend() != 0)
                        {
                            if (await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillRefresh_NoSendedBillItemsQuestion, AppResources.msgBox_Yes, AppResources.msgBox_No) == false)
                            {
                                return;
                            }
                        }

                        IsRunning = true;

                        Task<ZalvonoException> tmp_TaskResultLoad = _AppEngine.RunTimeData.BillFeatures.BillLoad(true, _AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum, true);
                        // Awaited instead of Wait because this lambda runs on the main thread,
                        // where blocking would freeze the page until the load ends.
                        await tmp_TaskResultLoad;
                        if (tmp_TaskResultLoad.Result.Result == false)  // načítanie Billu
                        {
                            // For error number 10 the local bill is also cleared, refreshed and
                            // bound again before the message is shown; any other error leaves the
                            // local bill as it was.
                            if (tmp_TaskResultLoad.Result.ErrNumber == 10)
                            {
                                _AppEngine.RunTimeData.BillFeatures.BillClear();
                                _AppEngine.RunTimeData.BillFeatures.BillOpen.RefreshUI();
                                BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;
                            }

                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await _Page.DisplayAlert("GARVETRA", tmp_TaskResultLoad.Result.Message, "OK");
                            });
                        }
                        else
                        {
                            z_GridScrollLastIndex();
                        }


                        IsRunning = false;
                    });
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - BillOpenAppMenuRefresh: {1}.", CONST_ClassName, ex.Message));
                    IsRunning = false;
                }
            });
        }

        /// <summary>
        /// Deletes the open bill on the server and returns to the tables page.
        /// </summary>
        private Task z_BillOpenAppMenuDelete()
        {
            return Task.Run(() =>
            {
                try
                {
                    ZalvonoException myEx = ZalvonoException.GetDefault();

                    z_NavigationDrawerClose();

                    // Same empty and unsaved checks as the refresh: an empty bill is only
                    // refreshed and rebound, and a bill with IDNum 0 is refused with a message.
                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.IsEmpty == true)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillSendErr_BillIsEmpty, "OK");
                        });
                        _AppEngine.RunTimeData.BillFeatures.BillOpen.RefreshUI();
                        BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;
                        return;
                    }

                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum == 0)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillRefresh_NoSendedBill, "OK");
                        });
                        return;
                    }

                    IsRunning = true;

                    // The bill object itself is passed, together with true as the first argument.
                    myEx = _AppEngine.RunTimeData.BillFeatures.BillDelete(true, _AppEngine.RunTimeData.BillFeatures.BillOpen);
                    if (myEx.Result == false)
                    {
                        // As in the refresh, error number 10 clears the local bill as well; every
                        // failure shows its message and resets IsRunning before returning.
                        if (myEx.ErrNumber == 10)
                        {
                            _AppEngine.RunTimeData.BillFeatures.BillClear();
                            _AppEngine.RunTimeData.BillFeatures.BillOpen.RefreshUI();
                            BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;
                        }

                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                        });

                        IsRunning = false;
                        return;
                    }

                    // On success the local bill is cleared, refreshed and bound, the change event
                    // is raised and IsRunning reset, all before navigation, so the tables page
                    // opens with no bill loaded.
                    _AppEngine.RunTimeData.BillFeatures.BillClear();
                    _AppEngine.RunTimeData.BillFeatures.BillOpen.RefreshUI();
                    BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;

                    _AppEngine.RunTimeData.OnDataChanges(new cls_DataChangesEventArgs(cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenChangeValues));

                    IsRunning = false;

                    _AppEngine.GARVETRANavigation.GoPage(enm_GARVETRA_PageNumbers.Waiter_Tables, true);
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - z_BillOpenAppMenuDelete: {1}.", CONST_ClassName, ex.Message));
                    IsRunning = false;
                }
            });
        }

        /// <summary>
        /// Sends the unsent items and, when the send succeeds without warning, goes back to the
        /// tables page.
        /// </summary>
        private async Task z_BillOpenSendOrder()
        {
            // IsRunning is checked and set before Task.Run, so a second tap that arrives while the
            // task starts returns here instead of sending twice.
            if(IsRunning) return;
            IsRunning = true;

            await Task.Run(async () =>
            {
                try
                {
                    IsRunning = true;

                    ZalvonoException myEx = ZalvonoException.GetDefault();

                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.IsEmpty == true)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillSendErr_BillIsEmpty, "OK");
                        });
                        return;
                    }

                    // A bill whose items are all sent already has nothing to send; the message is
                    // shown and the finally block resets IsRunning.
                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.GetCountItemsNeedToSend() == 0)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillSendErr_NoItems, "OK");
                        });
                        return;
                    }

                    myEx = _AppEngine.RunTimeData.BillFeatures.BillSend(true, true);

                    // The non-short-circuit | evaluates both sides; a successful send that carries
                    // a warning (Result true, IsWarning true) takes this branch too, shows the
                    // full message and keeps the page open with the list scrolled to its end.
                    if (myEx.Result == false | myEx.IsWarning == true)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", myEx.GetFullMessage(), "OK");
                        });
                        z_GridScrollLastIndex();
                    }
                    else
                    {
                        // Runs only after a clean send. Its failure is logged and not shown,
                        // because the order itself has already gone through.
                        myEx = _AppEngine.RunTimeData.MenuCategoriesFeatures.RemoveOrderedAmountFromStockCards();
                        if (myEx.Result == false)
                        {
                            _AppEngine.Logger.TraceEvent(TraceEventType.Error, 2, $"{CONST_ClassName} - RemoveOrderedAmountFromStockCards error: {myEx.Message}.");
                        }

                        // Reloads the list of open bills before the change event and the
                        // navigation, so the tables page opens with current data.
                        _AppEngine.RunTimeData.LoadBillsOpen(true, true, false, true);

                        _AppEngine.RunTimeData.OnDataChanges(new cls_DataChangesEventArgs(cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenChangeValues));

                        // Navigation is posted to the main thread as the last step; the finally
                        // block resets IsRunning even though this post is not awaited.
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _AppEngine.GARVETRANavigation.GoPage(enm_GARVETRA_PageNumbers.Waiter_Tables, true);
                        });
                    }

                    await Task.Delay(0);
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - OrderSend: {1}.", CONST_ClassName, ex.Message));
                }
                finally
                {
                    IsRunning = false;
                }
            });
        }
        
        /// <summary>
        /// Popup choice to add the selected item to the bill once more.
        /// </summary>
        private async Task z_LongPressCommand_ItemAddAs()
        {
            // Leaves at once when another operation is running; IsRunning itself is only set
            // inside the task below.
            if (IsRunning) return;

            
            await Task.Run(async () =>
            {
                try
                {
                    IsRunning = true;

                    z_PopupMenuClose();

                    ZalvonoException myEx = ZalvonoException.GetDefault();

                    // The selected item is passed with 1 as the second argument; the list then
                    // scrolls toward its end.
                    _AppEngine.RunTimeData.BillFeatures.BillItemAdd(_AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected, 1);

                    z_GridScrollLastIndex();
                    await Task.Delay(0);
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - OrderSend: {1}.", CONST_ClassName, ex.Message));
                }
                finally
                {
                    IsRunning = false;
                }
            });
        }

        

        /// <summary>
        /// Removes one item from the bill through BillFeatures.
        /// </summary>
        private async Task z_BillItemDelete(cls_BillOpenItem u_BillOpenItem)
        {
            await Task.Run(() => 
            {
                try
                {
                    ZalvonoException myEx = ZalvonoException.GetDefault();

                    IsRunning = true;

                    myEx = _AppEngine.RunTimeData.BillFeatures.BillItemDelete(true, u_BillOpenItem);
                    if (myEx.Result == false)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                        });
                    }
                    else
                    {
                        // The change event has its own try, so a failing subscriber is logged
                        // under this method's name and IsRunning is still reset below.
                        try
                        {
                            _AppEngine.RunTimeData.OnDataChanges(new cls_DataChangesEventArgs(cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenChangeValues));
                        }
                        catch (Exception ex)
                        {
                            _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - z_BillItemDelete: {1}.", CONST_ClassName, ex.Message));
                        }
                    }           

                    IsRunning = false;
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - z_BillItemDelete: {1}.", CONST_ClassName, ex.Message));
                    IsRunning = false;
                }
            });
        }

        /// <summary>
        /// Raises the item's amount by passing 1; a refusal from BillFeatures is shown as an alert
        /// and nothing else happens.
        /// </summary>
        private Task z_BillItemAmountIncrease(cls_BillOpenItem u_BillOpenItem)
        {
            return Task.Run(() =>
            {
                try
                {
                    ZalvonoException myEx = ZalvonoException.GetDefault();

                    myEx = _AppEngine.RunTimeData.BillFeatures.BillItemAmountIncrease(u_BillOpenItem, 1);
                    if (myEx.Result == false)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                        });
                    }
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - z_BillItemAmountIncrease: {1}.", CONST_ClassName, ex.Message));
                }
            });
        }

        /// <summary>
        /// Lowers the item's amount; no step is passed here, and BillFeatures decides what a
        /// decrease does.
        /// </summary>
        private Task z_BillItemAmountDecrease(cls_BillOpenItem u_BillOpenItem)
        {
            return Task.Run(() =>
            {
                try
                {
                    ZalvonoException myEx = ZalvonoException.GetDefault();

                    myEx = _AppEngine.RunTimeData.BillFeatures.BillItemAmountDecrease(u_BillOpenItem);

                    if (myEx.Result == false)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                        });
                    }
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - z_BillItemAmountDecrease: {1}.", CONST_ClassName, ex.Message));
                }
            });
        }

        /// <summary>
        /// Sets the amount entered in the popup prompt; only failures are reported, as an alert.
        /// </summary>
        private Task z_BillItemEditAmount(cls_BillOpenItem u_BillOpenItem, decimal u_Amount)
        {
            return Task.Run(() =>
            {
                try
                {
                    ZalvonoException myEx = ZalvonoException.GetDefault();
                    myEx = _AppEngine.RunTimeData.BillFeatures.BillItemAmountSet(u_BillOpenItem, u_Amount);
                    if (myEx.Result == false)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                        });
                    }
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - z_BillItemEditAmount: {1}.", CONST_ClassName, ex.Message));
                }
            });
        }

        /// <summary>
        /// Toggles the separator: the item's current CourseSeparatorAfter is negated, so an item
        /// with false is sent true and one with true is sent false.
        /// </summary>
        private Task z_BillItemSetCourseSeparator(cls_BillOpenItem u_BillOpenItem)
        {
            return Task.Run(() =>
            {
                try
                {
                    ZalvonoException myEx = ZalvonoException.GetDefault();

                    myEx = _AppEngine.RunTimeData.BillFeatures.BillItemSetCourseSeparator(u_BillOpenItem, !u_BillOpenItem.CourseSeparatorAfter);
                    if (myEx.Result == false)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                        });
                    }
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - z_BillItemSetCourseSeparator: {1}.", CONST_ClassName, ex.Message));
                }
            });
        }

        /// <summary>
        /// Back button: returns through the tabbed-page navigation; exceptions are logged and the
        /// page stays.
        /// </summary>
        public async Task GoBack()
        {
            try
            {
                await _AppEngine.GARVETRANavigation.GoBackTabbedPage();
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - GoBack: {1}.", CONST_ClassName, ex.Message));
            }
        }

        /// <summary>
        /// Both ActiveBillOpenSelected and ActiveBillOpenChangeValues rebind BillOpen; every other
        /// kind is ignored. The assignment is posted to the main thread because this class raises
        /// the event from pool tasks.
        /// </summary>
        public void eh_DataChanges(cls_DataChangesEventArgs DataChangesEventArgs)
        {
            try
            {
                if (DataChangesEventArgs.DataChangeEvidence == cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenSelected)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;
                        await Task.Delay(0);
                    });
                }

                if (DataChangesEventArgs.DataChangeEvidence == cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenChangeValues)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;
                        await Task.Delay(0);
                    });
                }
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - eh_DataChanges: {1}.", CONST_ClassName, ex.Message));
            }
        }

        #region IDisposable Support
        /// <summary>
        /// Set at the end of the first Dispose call so later calls do nothing.
        /// </summary>
        private bool disposedValue = false; // Zistovanie nadbytočných volaní

        /// <summary>
        /// The reference to the bill is dropped only on an explicit Dispose, while the event
        /// handler is detached in every case; the flag is set even when detaching throws.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                try
                {

                if (disposing)
                {
                        prp_BillOpen = null;
                }

                _AppEngine.RunTimeData.DataChanges -= eh_DataChanges;
                    
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - Dispose: {1}.", CONST_ClassName, ex.Message));
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Tento kód nemeňte. Umiestnite kód na vyčistenie do vyššie uvedenej metódy Dispose(bool disposing).
            Dispose(true);
            // Stops the runtime from running a finalizer, since the cleanup has already been done
            // by the call above.
            GC.SuppressFinalize(this);
        }
        #endregion

    }
}
