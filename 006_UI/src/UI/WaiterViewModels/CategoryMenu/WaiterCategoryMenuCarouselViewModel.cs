/*
 * Backs a waiter page with a quick-sale keypad, the open bill's item list, a long-press menu for
 * bill items and a popup for picking one of several bills. Keypad presses build up QuickSaleText.
 * Enter decodes that text with QuickSale.DecodeInputString and then does one of three things:
 * opens a new bill for a table, loads an existing bill, or adds a stock card item to the open
 * bill. Every action works on the shared _AppEngine.RunTimeData state: BillFeatures.BillOpen,
 * BillOpenItemSelected and StockCardsFeatures.StockCard_Selected. The IsRunning flag turns away a
 * second press of Enter, send or print while one is still running. The constructor subscribes
 * eh_DataChanges to RunTimeData.DataChanges, so Dispose must be called to unsubscribe. Controls
 * are found on _Page by name, so the page has to declare fro_Popup_Items_LongPress,
 * fro_Popup_Bills, fro_ListView_BillItems and lbl_Category.
 */
using Solletia.Basic;
using Solletia.Basic.Exceptions;
using Solletia.OBERON.Shared.Common.QuickSale;
using GARVETRA.AppEngine;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;
using GARVETRA.Interfaces.Message;
using GARVETRA.Resources.Language;

using Syncfusion.XForms.PopupLayout;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Input;

using Xamarin.Forms;

namespace GARVETRA.UI.WaiterViewModels.CategoryMenu
{
    /// <summary>
    /// Implements IDisposable so that the DataChanges subscription made in the constructor can be
    /// removed.
    /// </summary>
    public class WaiterCategoryMenuCarouselViewModel : BaseViewModel, IDisposable
    {
        #region ' Konstanty '
        /// <summary>
        /// This text goes unchanged to the base constructor and starts every TrackError message, so
        /// log entries from this view model carry this text rather than the class name.
        /// </summary>
        private const string CONST_ClassName = "WaiterCategoryMenuTabbedViewModel";
        #endregion

        #region ' Právomoci '
        /// <summary>
        /// The page that owns the named popups, list view and label, and that shows alerts and
        /// prompts; it is touched only inside BeginInvokeOnMainThread, or in commands that run on
        /// the UI thread.
        /// </summary>
        CarouselPage _Page;

        /// <summary>
        /// Flash state of the quick-sale frame. Only z_QuickSale_ItemAdd_BlinkColor writes it and
        /// only QuickSaleFrameOutlineColor reads it. It starts as None, the enum's default value.
        /// </summary>
        private enm_QuickSale_Enter_Status lc_QuickSale_Item_AddStatus;
        /// <summary>
        /// None gives the normal frame colour, OK a green flash and Error a red flash.
        /// </summary>
        private enum enm_QuickSale_Enter_Status
        {
            None,
            OK,
            Error
        }
        #endregion

        #region ' Prírodzené vlastnosti '
        /// <summary>
        /// Assigned once in InitializeCommands. Like the other command properties, the setter skips
        /// PropertyChanged when the same instance is assigned again.
        /// </summary>
        public ICommand BackCommand
        {
            get => cmd_BackCommand;
            private set
            {
                if (Equals(cmd_BackCommand, value))
                    return;

                cmd_BackCommand = value;
                OnPropertyChanged(nameof(BackCommand));
            }
        }
        ICommand cmd_BackCommand;
        /// <summary>
        /// Its setter is public, unlike most commands here, so a binding or outside code can swap
        /// the handler.
        /// </summary>
        public ICommand CategoryTouchUpCommand
        {
            get => cmd_CategoryTouchUpCommand;
            set
            {
                if (Equals(cmd_CategoryTouchUpCommand, value))
                    return;

                cmd_CategoryTouchUpCommand = value;
                OnPropertyChanged(nameof(CategoryTouchUpCommand));
            }
        }
        ICommand cmd_CategoryTouchUpCommand;
        /// <summary>
        /// Builds a new Command on every read; each keypad button passes its key string, such as
        /// "7", "C" or "BackSpace", to z_KeyBoardClicked. The QuickSaleText setter raises a change
        /// for this property, so bindings read it again and get a fresh instance.
        /// </summary>
        public ICommand KeyboardCommand
        {
            get
            {
                return new Command<string>((x) =>
                {
                    z_KeyBoardClicked(x);
                });
            }
        }
        /// <summary>
        /// Runs z_KeyboardEnter and logs any exception it throws.
        /// </summary>
        public ICommand EnterCommand
        {
            get => cmd_EnterCommand;
            private set
            {
                if (Equals(cmd_EnterCommand, value))
                    return;

                cmd_EnterCommand = value;
                OnPropertyChanged(nameof(EnterCommand));
            }
        }
        ICommand cmd_EnterCommand;
        /// <summary>
        /// Sends the open bill's unsent items through z_BillOpenSendOrder.
        /// </summary>
        public ICommand BillSendOrderCommand
        {
            get => cmd_BillSendOrderCommand;
            private set
            {
                if (Equals(cmd_BillSendOrderCommand, value))
                    return;

                cmd_BillSendOrderCommand = value;
                OnPropertyChanged(nameof(BillSendOrderCommand));
            }
        }
        ICommand cmd_BillSendOrderCommand;
        /// <summary>
        /// Deletes BillOpenItemSelected, which the long-press command sets before the menu that
        /// offers delete is shown.
        /// </summary>
        public ICommand BillItemDeleteCommand
        {
            get => cmd_BillItemDeleteCommand;
            private set
            {
                if (Equals(cmd_BillItemDeleteCommand, value))
                    return;

                cmd_BillItemDeleteCommand = value;
                OnPropertyChanged(nameof(BillItemDeleteCommand));
            }
        }
        ICommand cmd_BillItemDeleteCommand;
        /// <summary>
        /// Bound from the fro_Popup_Bills list; its parameter is the cls_BillOpen the user picked
        /// there.
        /// </summary>
        public ICommand BillLoadCommand
        {
            get => cmd_BillLoadCommand;
            set
            {
                if (Equals(cmd_BillLoadCommand, value))
                    return;

                cmd_BillLoadCommand = value;
                OnPropertyChanged(nameof(BillLoadCommand));
            }
        }
        ICommand cmd_BillLoadCommand;
        /// <summary>
        /// Stores the pressed item and its stock card as the current selection, then opens the
        /// long-press popup.
        /// </summary>
        public ICommand BillTextItemLongPressCommand
        {
            get => cmd_BillTextItemLongPressCommand;
            private set
            {
                if (Equals(cmd_BillTextItemLongPressCommand, value))
                    return;

                cmd_BillTextItemLongPressCommand = value;
                OnPropertyChanged(nameof(BillTextItemLongPressCommand));
            }
        }
        ICommand cmd_BillTextItemLongPressCommand;
        /// <summary>
        /// A tap on a bill item; opens the text page for the item through z_BillOpenSpecifications.
        /// </summary>
        public ICommand BillTextItemTouchUpCommand
        {
            get => cmd_BillTextItemTouchUpCommand;
            set
            {
                if (Equals(cmd_BillTextItemTouchUpCommand, value))
                    return;

                cmd_BillTextItemTouchUpCommand = value;
                OnPropertyChanged(nameof(BillTextItemTouchUpCommand));
            }
        }
        ICommand cmd_BillTextItemTouchUpCommand;


        /// <summary>
        /// This command and the four after it back the entries of the long-press popup; each first
        /// closes that popup and then works on BillOpenItemSelected or on the whole open bill.
        /// </summary>
        public ICommand PopupEditAmountCommand
        {
            get => cmd_PopupEditAmountCommand;
            private set
            {
                if (Equals(cmd_PopupEditAmountCommand, value))
                    return;

                cmd_PopupEditAmountCommand = value;
                OnPropertyChanged(nameof(PopupEditAmountCommand));
            }
        }
        ICommand cmd_PopupEditAmountCommand;
        public ICommand PopupOrderNoticeCommand
        {
            get => cmd_PopupOrderNoticeCommand;
            private set
            {
                if (Equals(cmd_PopupOrderNoticeCommand, value))
                    return;

                cmd_PopupOrderNoticeCommand = value;
                OnPropertyChanged(nameof(PopupOrderNoticeCommand));
            }
        }
        ICommand cmd_PopupOrderNoticeCommand;
        public ICommand PopupCourseSeparatorAfterCommand
        {
            get => cmd_PopupCourseSeparatorAfterCommand;
            private set
            {
                if (Equals(cmd_PopupCourseSeparatorAfterCommand, value))
                    return;

                cmd_PopupCourseSeparatorAfterCommand = value;
                OnPropertyChanged(nameof(PopupCourseSeparatorAfterCommand));
            }
        }
        ICommand cmd_PopupCourseSeparatorAfterCommand;
        public ICommand PopupOnlySendCommand
        {
            get => cmd_PopupOnlySendCommand;
            private set
            {
                if (Equals(cmd_PopupOnlySendCommand, value))
                    return;

                cmd_PopupOnlySendCommand = value;
                OnPropertyChanged(nameof(PopupOnlySendCommand));
            }
        }
        ICommand cmd_PopupOnlySendCommand;
        public ICommand PopupPrintOrderCommand
        {
            get => cmd_PopupPrintOrderCommand;
            private set
            {
                if (Equals(cmd_PopupPrintOrderCommand, value))
                    return;

                cmd_PopupPrintOrderCommand = value;
                OnPropertyChanged(nameof(PopupPrintOrderCommand));
            }
        }
        ICommand cmd_PopupPrintOrderCommand;
        #endregion

        #region ' Dĺžkové vlastnosti '
        /// <summary>
        /// Read straight from the engine and has no backing field, so it raises no change of its
        /// own; eh_DataChanges raises it by hand.
        /// </summary>
        public string ActiveBillName => _AppEngine.RunTimeData.BillFeatures.BillOpen.Show_Name;
        /// <summary>
        /// Compares by reference, so assigning the same cls_BillOpen instance again raises nothing,
        /// even if its contents changed.
        /// </summary>
        public cls_BillOpen BillOpen
        {
            get => prp_BillOpen;
            set
            {
                if (ReferenceEquals(prp_BillOpen, value))
                    return;

                prp_BillOpen = value;
                OnPropertyChanged(nameof(BillOpen));
            }
        }
        cls_BillOpen prp_BillOpen;
        /// <summary>
        /// Ordinal string comparison; a change also signals KeyboardCommand, besides the text
        /// itself.
        /// </summary>
        public string QuickSaleText
        {
            get => prp_QuickSaleText;
            set
            {
                if (prp_QuickSaleText == value)
                    return;

                prp_QuickSaleText = value;
                // Makes bindings fetch KeyboardCommand again, which builds a new Command instance.
                OnPropertyChanged(nameof(KeyboardCommand));
                OnPropertyChanged(nameof(QuickSaleText));
            }
        }
        string prp_QuickSaleText;
        /// <summary>
        /// Filled only when one bill number matches several bills; the fro_Popup_Bills popup lists
        /// it. The Equals check compares List references, not contents.
        /// </summary>
        public System.Collections.Generic.List<cls_BillOpen> Bills
        {
            get => prp_Bills;
            set
            {
                if (Equals(Bills, value))
                    return;

                prp_Bills = value;
                OnPropertyChanged(nameof(Bills));
            }
        }
        System.Collections.Generic.List<cls_BillOpen> prp_Bills;
        /// <summary>
        /// Red while an Error flash runs and green while an OK flash runs. Otherwise the colour
        /// follows the user's DarkMode setting: white in dark mode, black otherwise.
        /// </summary>
        public System.Drawing.Color QuickSaleFrameOutlineColor
        {
            get
            {
                try
                {
                    if (lc_QuickSale_Item_AddStatus == enm_QuickSale_Enter_Status.Error)
                        return System.Drawing.Color.Red;
                    else if (lc_QuickSale_Item_AddStatus == enm_QuickSale_Enter_Status.OK)
                        return System.Drawing.Color.Green;
                    else
                    {
                        // Used only when the status is None, that is, after a flash ends or before
                        // the first one.
                        if (_AppEngine.AppConfigurationGARVETRA.UserSettings.DarkMode == true)
                            return System.Drawing.Color.White;
                        else
                            return System.Drawing.Color.Black;
                    }
                }
                catch (Exception)
                {
                    // If reading the status or the settings throws, the frame falls back to white
                    // rather than letting the getter throw into the binding.
                    return System.Drawing.Color.White;
                }

            }
        }
        #endregion

        #region ' Konštruktory '
        /// <summary>
        /// The steps run in order: store the page, create the commands, subscribe to data changes,
        /// run the handler once, then clear the text. An exception is logged and not rethrown, so
        /// the steps after the failing one are skipped.
        /// </summary>
        public WaiterCategoryMenuCarouselViewModel(CarouselPage u_Page, AppEngine.AppEngine u_AppEngine) : base(u_AppEngine, CONST_ClassName)
        {
            try
            {
                this._Page = u_Page;

                this.InitializeCommands();
                // This subscription keeps the view model reachable from RunTimeData until Dispose
                // removes it.
                _AppEngine.RunTimeData.DataChanges += eh_DataChanges;
                eh_DataChanges(new RunTimeData.cls_DataChangesEventArgs(RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.LoadMenuCategories));

                // Sets the backing field directly, so construction raises no PropertyChanged for
                // QuickSaleText.
                prp_QuickSaleText = string.Empty;
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} WaiterCategoryMenuViewModel - Constructor: {1}.", CONST_ClassName, ex.Message), true);
            }
        }
        #endregion

        #region ' Príkazy '
        /// <summary>
        /// Must run before the page binds, because the command properties are null until this
        /// assigns them.
        /// </summary>
        private void InitializeCommands()
        {
            #region ' BackCommand '
            this.BackCommand = new Command(async () => await GoBack());
            #endregion

            #region ' CategoryTouchUpCommand '
            // The handler catches and logs its own exceptions, since the lambda's task is not
            // observed by Command.
            this.CategoryTouchUpCommand = new Command<cls_MenuCategory>(async (cls_MenuCategory x) => await this.Task_CategoryTouchUpCommand(x));
            #endregion

            #region ' EnterCommand '
            // Enter on the quick-sale keypad; z_KeyboardEnter applies its own IsRunning guard.
            this.EnterCommand = new Command(async () =>
            {
                try
                {
                    // Spustím enter do quick tlačítko
                    await z_KeyboardEnter();
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - EnterCommand: {1}.", CONST_ClassName, ex.Message), true);
                }
            });
            #endregion

            #region ' PopupLoadCommand '
            // An exception that leaves z_BillLoad here is dropped without logging; z_BillLoad logs
            // the ones raised inside its own try.
            this.BillLoadCommand = new Command<cls_BillOpen>(async (cls_BillOpen x) =>
            {
                try
                {
                    await z_BillLoad(x);
                }
                catch (Exception)
                { }
            });
            #endregion

            #region ' BillSendOrderCommand '
            this.BillSendOrderCommand = new Command(async () => await this.z_BillOpenSendOrder());
            #endregion

            #region ' BillItemDeleteCommand '
            this.BillItemDeleteCommand = new Command(async () => await this.z_BillItemDelete());
            #endregion

            #region ' BillTextItemLongPressCommand '
            // Runs synchronously on the calling thread; only showing the popup is deferred to the
            // main thread.
            this.BillTextItemLongPressCommand = new Command<cls_BillOpenItem>((cls_BillOpenItem x) =>
            {
                try
                {
                    ZalvonoException cmd_TaskResult = ZalvonoException.GetDefault();

                    // Sets the selection before the popup opens, so every popup command acts on
                    // the item that was pressed.
                    this._AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected = x;
                    cls_StockCard lc_StockCard = null;
                    // Looks up the item's stock card by IDNum_StockCard; if the lookup fails,
                    // StockCard_Selected is set to null so no stale card from an earlier item
                    // remains.
                    if (!_AppEngine.RunTimeData.StockCardsFeatures.GetStockCard(x.ItemValues.IDNum_StockCard, ref lc_StockCard).Result)
                        _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected = null;
                    else
                        _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected = lc_StockCard;

                    // The popup is a named control on the page, found by name when the queued
                    // action runs.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        (this._Page.FindByName("fro_Popup_Items_LongPress") as SfPopupLayout).Show(false);
                        await System.Threading.Tasks.Task.Delay(0);
                    });
                }
                catch (System.Exception ex)
                {
                    this._AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - BillTextItemLongPressCommand: {1}.", CONST_ClassName, ex.Message), true);
                }
            });
            #endregion

            #region ' BillTextItemTouchUpCommand '
            this.BillTextItemTouchUpCommand = new Command<cls_BillOpenItem>(async (cls_BillOpenItem x) => await this.z_BillOpenSpecifications(x));
            #endregion

            #region ' PopupEditAmountCommand '
            // Edits the amount of the selected item. Items with a nonzero IDNum are refused with
            // msg_BillItem_NotEditHasSend, so only items with IDNum 0 can be changed.
            this.PopupEditAmountCommand = new Command(async () =>
            {
                try
                {
                    this.z_PopupMenuClose();

                    // Checked after the popup close is queued, so the menu closes whether or not
                    // the edit is allowed.
                    if (this._AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected.IDNum != 0)
                    {
                        Device.BeginInvokeOnMainThread(async () => await this._Page.DisplayAlert("GARVETRA", AppResources.msg_BillItem_NotEditHasSend, "OK"));
                        return;
                    }

                    // A numeric prompt that takes at most 10 characters and starts empty; its
                    // result is null when the user picks the close button.
                    string tmp_Text =
                        await this._Page.DisplayPromptAsync(AppResources.inputBox_BillItem_EnterAmount_Title, AppResources.inputBox_BillItem_EnterAmount_Text, "OK", AppResources.msgBox_Close, null, 10, Keyboard.Numeric, string.Empty);

                    // On cancel, closing the popup again handles a popup that had not yet been
                    // dismissed by the first queued close.
                    if (tmp_Text == null)
                    {
                        this.z_PopupMenuClose();
                        return;
                    }

                    // Only text that passes IsNumeric reaches ValDec. Other input shows an alert
                    // that quotes the entered value, and the amount stays as it was.
                    if (tmp_Text.IsNumeric() == false)
                    {
                        Device.BeginInvokeOnMainThread(async () => await this._Page.DisplayAlert("GARVETRA", "Zadaná hodnota '" + tmp_Text + "' nie je číslo.", "OK"));
                        return;
                    }

                    // The text has already passed IsNumeric; ValDec turns it into the decimal
                    // amount that BillItemAmountSet receives.
                    await this.z_BillItemEditAmount(_AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected, tmp_Text.ValDec());
                }
                catch (System.Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - PopupEditSplitAmountCommand: {1}.", CONST_ClassName, ex.Message), true);
                }
            });
            #endregion

            #region ' PopupOrderNoticeCommand '
            // Opens BillOrderTextPage for the selected item; items with a nonzero IDNum are
            // refused, as in the amount edit.
            this.PopupOrderNoticeCommand = new Command(async () =>
            {
                try
                {
                    this.z_PopupMenuClose();
                    if (this._AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected.IDNum != 0)
                    {
                        Device.BeginInvokeOnMainThread(async () => await this._Page.DisplayAlert("GARVETRA", AppResources.msg_BillItem_NotEditHasSend, "OK"));
                        return;
                    }

                    // The text page works on the item held in BillOpenItemSelected, which the
                    // long-press command set.
                    await this._AppEngine.GARVETRANavigation.GoPage(AppEngine.AppNavigation.enm_GARVETRA_PageNumbers.BillOrderTextPage, false);
                }
                catch (System.Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - BillItemLongPressedCommand: {1}.", CONST_ClassName, ex.Message), true);
                }
            });
            #endregion

            #region ' PopupCourseSeparatorAfterCommand '
            // Toggles the course separator after the selected item; items with a nonzero IDNum are
            // refused.
            this.PopupCourseSeparatorAfterCommand = new Command(async () =>
            {
                try
                {
                    this.z_PopupMenuClose();

                    if (this._AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected.IDNum != 0)
                    {
                        Device.BeginInvokeOnMainThread(async () => await this._Page.DisplayAlert("GARVETRA", AppResources.msg_BillItem_NotEditHasSend, "OK"));
                        return;
                    }

                    // The toggle is queued on the main thread, and the command does not wait for
                    // it to finish.
                    Device.BeginInvokeOnMainThread(async () => await this.z_BillItemSetCourseSeparator(this._AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected));
                    await System.Threading.Tasks.Task.Delay(10);
                }
                catch (System.Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - PopupCourseSeparatorAfterCommand: {1}.", CONST_ClassName, ex.Message), true);
                }
            });
            #endregion

            #region ' PopupOnlySendCommand '
            // Sends the open bill through z_SkipJetOnlySendPrint, which calls BillSend with its
            // second argument false.
            this.PopupOnlySendCommand = new Command(async () => await this.z_SkipJetOnlySendPrint());
            #endregion

            #region ' PopupPrintOrderCommand '
            // Prints the order of the open bill through z_PopupPrintOrder.
            this.PopupPrintOrderCommand = new Command(async () => await this.z_PopupPrintOrder());
            #endregion
        }
        #endregion

        #region   ' Metódy '
        /// <summary>
        /// Only queues the dismissal on the main thread and returns at once. The catch covers the
        /// queuing, not failures inside the queued action.
        /// </summary>
        private void z_PopupMenuClose()
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    SfPopupLayout pop_PopupmenuItem; // Existuje všade.
                    // The cast is direct, so a control with this name that is not an SfPopupLayout
                    // throws inside the queued action; a missing control is skipped by the null
                    // check.
                    pop_PopupmenuItem = (SfPopupLayout)this._Page.FindByName("fro_Popup_Items_LongPress");
                    if (pop_PopupmenuItem != null)
                        pop_PopupmenuItem.Dismiss();

                });
            }
            catch (System.Exception ex)
            {
                this._AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - z_PopupMenuClose: {1}.", CONST_ClassName, ex.Message), true);
            }
        }
        /// <summary>
        /// Runs BillItemAmountSet on a pool thread. A failed ZalvonoException result is shown as an
        /// alert with its Message, and the returned task ends once the engine call returns.
        /// </summary>
        private System.Threading.Tasks.Task z_BillItemEditAmount(
            cls_BillOpenItem u_BillOpenItem, decimal u_Amount)
        {
            return System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    ZalvonoException myEx = null;
                    myEx = ZalvonoException.GetDefault();

                    myEx = _AppEngine.RunTimeData.BillFeatures.BillItemAmountSet(u_BillOpenItem, u_Amount);
                    if (!myEx.Result)
                        Device.BeginInvokeOnMainThread(async () => await this._Page.DisplayAlert("GARVETRA", myEx.Message, "OK"));
                }
                catch (Exception ex)
                {
                    this._AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - z_BillItemEditAmount: {1}.", CONST_ClassName, ex.Message), true);
                }
            });
        }
        /// <summary>
        /// Passes the negation of the item's current CourseSeparatorAfter flag, so each call flips
        /// it: false becomes true and true becomes false.
        /// </summary>
        private System.Threading.Tasks.Task z_BillItemSetCourseSeparator(cls_BillOpenItem u_BillOpenItem)
        {
            return System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    ZalvonoException myEx = null;
                    myEx = ZalvonoException.GetDefault();

                    myEx = _AppEngine.RunTimeData.BillFeatures.BillItemSetCourseSeparator(u_BillOpenItem, !u_BillOpenItem.CourseSeparatorAfter);
                    if (!myEx.Result)
                        Device.BeginInvokeOnMainThread(async () => await this._Page.DisplayAlert("GARVETRA", myEx.Message, "OK"));
                }
                catch (Exception ex)
                {
                    this._AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - z_BillItemSetCourseSeparator: {1}.", CONST_ClassName, ex.Message), true);
                }
            });
        }
        /// <summary>
        /// SetCategory runs before GoPage, so the category is already set when the Waiter_FoodMenu
        /// page opens.
        /// </summary>
        private async System.Threading.Tasks.Task Task_CategoryTouchUpCommand(cls_MenuCategory u_Category)
        {
            try
            {
                this._AppEngine.RunTimeData.MenuCategoriesFeatures.SetCategory(u_Category);
                await this._AppEngine.GARVETRANavigation.GoPage(AppEngine.AppNavigation.enm_GARVETRA_PageNumbers.Waiter_FoodMenu, false);
            }
            catch (System.Exception ex)
            {
                this._AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - OpenMenu: {1}.", CONST_ClassName, ex.Message), true);
            }
        }
        /// <summary>
        /// Prints the order for the open bill, then reloads that bill and scrolls to its last row.
        /// IsRunning blocks overlapping runs, and finally clears it on every exit, early returns
        /// included.
        /// </summary>
        private async System.Threading.Tasks.Task z_PopupPrintOrder()
        {
            #region ' Kontrola '
            // Returns silently when another guarded action is running, without closing the popup.
            if (this.IsRunning) return;
            #endregion

            try
            {
                ZalvonoException myEx = null;

                this.IsRunning = true;
                myEx = ZalvonoException.GetDefault();

                // Zatvorím menu
                this.z_PopupMenuClose();

                // An empty bill gets msg_BillSendErr_BillIsEmpty and is not printed.
                if (this._AppEngine.RunTimeData.BillFeatures.BillOpen.IsEmpty)
                {
                    Device.BeginInvokeOnMainThread(async () => await this._Page.DisplayAlert("GARVETRA", AppResources.msg_BillSendErr_BillIsEmpty, "OK"));
                    return;
                }

                // PrintOrder runs on a pool thread, so the await keeps the calling thread free
                // while it runs.
                var tmp_TaskResult = await System.Threading.Tasks.Task.Run(() => this._AppEngine.RunTimeData.BillFeatures.PrintOrder(true));
                myEx = tmp_TaskResult;
                if (!myEx.Result)
                {
                    Device.BeginInvokeOnMainThread(async () => await this._Page.DisplayAlert("GARVETRA", myEx.Message, "OK"));
                    return;
                }

                // Znovu načítam účet
                await this._AppEngine.RunTimeData.BillFeatures.BillLoad(true, this._AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum, true);
                this.z_GridScroolLastIndex();

                return;
            }
            catch (System.Exception ex)
            {
                this._AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - z_PopupPrintOrder: {1}.", CONST_ClassName, ex.Message), true);
            }
            finally
            {
                this.IsRunning = false;
            }
        }
        /// <summary>
        /// Sends the open bill with BillSend(true, false), on the same guards as z_PopupPrintOrder
        /// plus a check that some items still need sending.
        /// </summary>
        private async System.Threading.Tasks.Task z_SkipJetOnlySendPrint()
        {
            #region ' Kontrola '
            if (this.IsRunning) return;
            #endregion

            try
            {
                ZalvonoException myEx = null;

                this.IsRunning = true;
                myEx = ZalvonoException.GetDefault();

                // Zatvorím menu
                this.z_PopupMenuClose();


                if (this._AppEngine.RunTimeData.BillFeatures.BillOpen.IsEmpty)
                {
                    Device.BeginInvokeOnMainThread(async () => await this._Page.DisplayAlert("GARVETRA", AppResources.msg_BillSendErr_BillIsEmpty, "OK"));
                    return;
                }

                // A bill whose GetCountItemsNeedToSend is 0 gets msg_BillSendErr_NoItems and
                // nothing is sent.
                if (this._AppEngine.RunTimeData.BillFeatures.BillOpen.GetCountItemsNeedToSend() == 0)
                {
                    Device.BeginInvokeOnMainThread(async () => await this._Page.DisplayAlert("GARVETRA", AppResources.msg_BillSendErr_NoItems, "OK"));
                    return;
                }

                var tmp_TaskResult = await System.Threading.Tasks.Task.Run(() => this._AppEngine.RunTimeData.BillFeatures.BillSend(true, false));
                myEx = tmp_TaskResult;
                if (!myEx.Result)
                    Device.BeginInvokeOnMainThread(async () => await this._Page.DisplayAlert("GARVETRA", myEx.Message, "OK"));
                // Raised whether or not the send succeeded, so eh_DataChanges always re-reads
                // BillOpen and the bill name after a send attempt.
                _AppEngine.RunTimeData.OnDataChanges(new RunTimeData.cls_DataChangesEventArgs(RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenChangeValues));

                this.z_GridScroolLastIndex();
                return;
            }
            catch (System.Exception ex)
            {
                this._AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - z_SkipJetOnlySendPrint: {1}.", CONST_ClassName, ex.Message), true);
            }
            finally
            {
                this.IsRunning = false;
            }
        }
        /// <summary>
        /// Edits QuickSaleText by key: "C" clears it, "BackSpace" removes the last character, and
        /// any other key string is appended. Example: "12" with "BackSpace" becomes "1", and "1"
        /// with "5" becomes "15".
        /// </summary>
        private void z_KeyBoardClicked(string u_EnterChar)
        {
            /////////////////////////////////////////////////////////////////////////////////////////
            // Rozmiestnenie Tlačídiel Keyboard
            /////////////////////////////////////////////////////////////////////////////////////////
            /////////////////////////////////////////////////////////////////////////////////////////
            // Tab0 Kód   Kód   Kód   Kód
            // Tab0 Odr   Odr   Odr   RID
            // Tab0 123   321    -    BCK
            // Tab0 7     8      9    C 
            // Tab0 4     5      6    ENT
            // Tab0 1     2      3    .
            // Tab0 0     0     0     0 = Enter
            /////////////////////////////////////////////////////////////////////////////////////////
            /////////////////////////////////////////////////////////////////////////////////////////
            try
            {
                // Resets a null text, for instance after Dispose cleared the field, so Length
                // below does not throw.
                if (this.QuickSaleText == null)
                    this.QuickSaleText = string.Empty;

                if (u_EnterChar == "C")
                {
                    this.QuickSaleText = string.Empty;
                    return;
                }

                if (u_EnterChar == "BackSpace")
                {
                    // BackSpace on empty text does nothing, and C/BackSpace skip the length limit
                    // below, so a full field can still be shortened.
                    if (this.QuickSaleText.Length == 0)
                        return;

                    this.QuickSaleText = this.QuickSaleText
                       .Remove(this.QuickSaleText.Length - 1);

                    return;
                }

                // Once the text holds 22 or more characters, new keys are ignored until C or
                // BackSpace shortens it.
                if (this.QuickSaleText.Length >= 22)
                    return;

                // Inserting at Length appends the whole key string to the end; a multi-character
                // key adds all of its characters.
                this.QuickSaleText = this.QuickSaleText.Insert(this.QuickSaleText.Length, u_EnterChar);
            }
            catch (System.Exception ex)
            {
                this._AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - KeyBoardClicked: {1}.", CONST_ClassName, ex.Message), true);
            }
        }
        /// <summary>
        /// Acts on QuickSaleText. Empty text opens the food menu search. Otherwise the decoded
        /// input is tried in this order: table number, then bill number, then stock code. Each
        /// branch flashes the frame red or green, and only a green flash clears the text.
        /// </summary>
        private async Task z_KeyboardEnter()
        {
            /// Informácie
            /// Enter bude môct použiť dve metódy 
            /// 1 Objednaj si tovar                -> 1234.5          / 5023. 
            /// 2 Otvor si účet                    -> Stôl: 1(S A)    / Stôl: 1(S B)
            /// 3 Otvor mi u_Skladovú položku menu -> Menu:321        / Objednaj si  
            ///////////////////////////////////////////////////////////////////////////

            #region ' Kontrola '
            if (this.IsRunning) return;
            #endregion
            // The body runs on a pool thread, so the blocking Wait and the blink pause below do
            // not hold the UI thread.
            await Task.Run(async () =>
            {
                try
                {
                    ZalvonoException myEx = null;

                    this.IsRunning = true;
                    myEx = ZalvonoException.GetDefault();

                    // Vyhodnotenie Entru.
                    if (string.IsNullOrEmpty(this.QuickSaleText))
                    {
                        // Enter on an empty field is the way to reach the Waiter_FoodMenuSearch
                        // page.
                        await OpenWaiterFoodMenuSearch();
                        return;
                    }

                    QuickSale.stc_UserInputValues tmp_UserInput = QuickSale.DecodeInputString(this.QuickSaleText);
                    // Input that decodes as empty is dropped with no flash and no message, and the
                    // text stays for correction.
                    if (tmp_UserInput.IsEmpty) return;

                    #region ' Stôl '
                    // A table number wins over the other fields: its bill definition is looked up
                    // and a new bill is created from the definition's IDNum.
                    if (!string.IsNullOrEmpty(tmp_UserInput.BillOpenTableNumber))
                    {
                        int tmp_TableNumber = tmp_UserInput.BillOpenTableNumber.ValInt();

                        // Nájdi definíciu BillOpenDefinitionTypes.
                        BillsOpenDefinitionFeatures.cls_BillOpenDefinition tmp_BillOpenDefinition = null;
                        myEx = this._AppEngine.RunTimeData.BillOpenDefinitionFeatures.GetBillOpenDefinition(tmp_TableNumber, ref tmp_BillOpenDefinition);
                        if (!myEx.Result)
                        {
                            // Each failure flashes red, vibrates through the blink, and shows the
                            // engine message as a long toast; the typed text stays for correction.
                            await z_QuickSale_ItemAdd_BlinkColor(enm_QuickSale_Enter_Status.Error);
                            Device.BeginInvokeOnMainThread(() => DependencyService.Get<IMessage>().LongAlert(myEx.Message));
                            return;
                        }

                        // Z definície sa založí účet       
                        myEx = _AppEngine.RunTimeData.BillFeatures.BillNew(tmp_BillOpenDefinition.IDNum);
                        if (!myEx.Result)
                        {
                            await z_QuickSale_ItemAdd_BlinkColor(enm_QuickSale_Enter_Status.Error);
                            Device.BeginInvokeOnMainThread(() => DependencyService.Get<IMessage>().LongAlert(myEx.Message));
                            return;
                        }

                        await z_QuickSale_ItemAdd_BlinkColor(enm_QuickSale_Enter_Status.OK);
                    }
                    #endregion

                    #region ' Sub Účet '
                    else if (!string.IsNullOrEmpty(tmp_UserInput.BillOpenNumber))
                    {
                        int tmp_BillOpenNumber = tmp_UserInput.BillOpenNumber.ValInt();

                        // Nájdi účet.                  
                        List<cls_BillOpen> tmp_BillOpens = null;
                        myEx = _AppEngine.RunTimeData.BillsOpenFeatures.GetBillOpen(tmp_BillOpenNumber, tmp_UserInput.SubBillName, ref tmp_BillOpens);
                        if (!myEx.Result)
                        {
                            await z_QuickSale_ItemAdd_BlinkColor(enm_QuickSale_Enter_Status.Error);
                            Device.BeginInvokeOnMainThread(() => DependencyService.Get<IMessage>().LongAlert(myEx.Message));
                            return;
                        }

                        // With several matches, the list is put into Bills and the picker popup is
                        // shown. The text stays, and the chosen bill is loaded later through
                        // BillLoadCommand.
                        if (tmp_BillOpens.Count > 1)
                        {
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                SfPopupLayout pop_PopupmenuItem; // Existuje všade.
                                pop_PopupmenuItem = (SfPopupLayout)this._Page.FindByName("fro_Popup_Bills");
                                this.Bills = tmp_BillOpens;
                                pop_PopupmenuItem.Show();
                            });
                            return;
                        }

                        System.Threading.Tasks.Task<ZalvonoException> tmp_TaskResultLoad =
                            this._AppEngine.RunTimeData.BillFeatures.BillLoad(true, tmp_BillOpens[0].IDNum, false);
                        // Blocks this pool thread until BillLoad finishes; Result.Result is the
                        // success flag of the returned ZalvonoException.
                        tmp_TaskResultLoad.Wait();

                        if (!tmp_TaskResultLoad.Result.Result)
                        {
                            await z_QuickSale_ItemAdd_BlinkColor(enm_QuickSale_Enter_Status.Error);
                            Device.BeginInvokeOnMainThread(() => DependencyService.Get<IMessage>().LongAlert(tmp_TaskResultLoad.Result.Message));
                            return;
                        }

                        // Scroll and green flash follow only a successful load, so the list shows
                        // the loaded bill's last row.
                        z_GridScroolLastIndex();
                        await z_QuickSale_ItemAdd_BlinkColor(enm_QuickSale_Enter_Status.OK);

                    }
                    #endregion

                    #region ' Kardx Skladu '
                    else if (!string.IsNullOrEmpty(tmp_UserInput.CODE))
                    {
                        cls_StockCard tmp_StockCard = null;

                        myEx = this._AppEngine.RunTimeData.StockCardsFeatures.GetStockCard(GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses.StockCardsFeatures.enm_GetStockCard_ValueType.CashRegisterCode,
                            tmp_UserInput.CODE, ref tmp_StockCard);
                        if (!myEx.Result)
                        {
                            await z_QuickSale_ItemAdd_BlinkColor(enm_QuickSale_Enter_Status.Error);
                            return;
                        }

                        myEx = _AppEngine.RunTimeData.BillFeatures.BillItemAdd(tmp_StockCard, tmp_UserInput.Amount, false);
                        if (!myEx.Result)
                        {
                            await z_QuickSale_ItemAdd_BlinkColor(enm_QuickSale_Enter_Status.Error);
                            Device.BeginInvokeOnMainThread(() => DependencyService.Get<IMessage>().LongAlert(myEx.Message));
                            return;
                        }

                        // Zobraz menu.
                        await this._AppEngine.RunTimeData.FoodMenuFeatures.MenuItemSelected(tmp_StockCard);

                        await z_QuickSale_ItemAdd_BlinkColor(enm_QuickSale_Enter_Status.OK);
                        this.z_GridScroolLastIndex();
                    }
                    else
                    {
                        // Decoded input with none of the three fields set also ends on the search
                        // page.
                        await OpenWaiterFoodMenuSearch();
                    }
                    #endregion

                }
                catch (System.Exception ex)
                {
                    this._AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - z_AddItemToBill: {1}.", CONST_ClassName, ex.Message), true);
                }
                finally
                {
                    this.IsRunning = false;
                }

            });
        }
        /// <summary>
        /// Sends the open bill with BillSend(true, true) and then reloads the open bills. IsRunning
        /// is set on the calling thread before Task.Run, so a second tap before the background work
        /// starts is already rejected.
        /// </summary>
        private System.Threading.Tasks.Task z_BillOpenSendOrder()
        {
            #region ' Kontrola '
            // When a guarded action runs, this returns a completed task, so awaiting callers go on
            // without error.
            if (this.IsRunning) return System.Threading.Tasks.Task.CompletedTask;
            #endregion
            this.IsRunning = true;
            return System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    ZalvonoException myEx = null;

                    myEx = ZalvonoException.GetDefault();
                    // Empty bills and bills with no items to send are refused with a message, and
                    // finally still clears IsRunning.
                    if (this._AppEngine.RunTimeData.BillFeatures.BillOpen.IsEmpty)
                    {
                        Device.BeginInvokeOnMainThread(async () => await this._Page.DisplayAlert("GARVETRA", AppResources.msg_BillSendErr_BillIsEmpty, "OK"));
                        return;
                    }

                    if (this._AppEngine.RunTimeData.BillFeatures.BillOpen.GetCountItemsNeedToSend() == 0)
                    {
                        Device.BeginInvokeOnMainThread(async () => await this._Page.DisplayAlert("GARVETRA", AppResources.msg_BillSendErr_NoItems, "OK"));
                        return;
                    }

                    IsRunning = true;
                    myEx = this._AppEngine.RunTimeData.BillFeatures.BillSend(true, true);
                    if (!myEx.Result)
                        Device.BeginInvokeOnMainThread(async () => await this._Page.DisplayAlert("GARVETRA", myEx.Message, "OK"));
                    else
                    {
                        // Runs only after a successful send, refreshing the open bills and then
                        // scrolling the item list to its end.
                        myEx = this._AppEngine.RunTimeData.LoadBillsOpen(true, true, false, true);
                        this.z_GridScroolLastIndex();
                    }
                }
                catch (System.Exception ex)
                {
                    this._AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - OrderSend: {1}.", CONST_ClassName, ex.Message), true);
                }
                finally
                {
                    IsRunning = false;
                }
            });
        }
        /// <summary>
        /// Loads the bill picked in fro_Popup_Bills: closes the popup, loads by IDNum, then flashes
        /// red or green. IsRunning is set and cleared by this method itself on each path.
        /// </summary>
        private System.Threading.Tasks.Task z_BillLoad(cls_BillOpen u_BillOpen)
        {
            return System.Threading.Tasks.Task.Run(() =>
            {
                ZalvonoException myEx = ZalvonoException.GetDefault();
                try
                {
                    this.IsRunning = true;
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        SfPopupLayout pop_PopupmenuItem; // Existuje všade.
                        pop_PopupmenuItem = (SfPopupLayout)this._Page.FindByName("fro_Popup_Bills");
                        if (pop_PopupmenuItem != null)
                            pop_PopupmenuItem.Dismiss();
                    });

                        // Blocks the pool thread until the load finishes; the popup dismissal
                        // queued above may run at the same time.
                        System.Threading.Tasks.Task<ZalvonoException> tmp_TaskResultLoad =
                            this._AppEngine.RunTimeData.BillFeatures.BillLoad(true, u_BillOpen.IDNum, false);
                        tmp_TaskResultLoad.Wait();
                        if (!tmp_TaskResultLoad.Result.Result)
                        {
                            // The blink task is not awaited, so this method can return while the
                            // flash and its 400 pause are still running.
                            z_QuickSale_ItemAdd_BlinkColor(WaiterCategoryMenuCarouselViewModel.enm_QuickSale_Enter_Status.Error);
                            Device.BeginInvokeOnMainThread(() => DependencyService.Get<IMessage>().LongAlert(tmp_TaskResultLoad.Result.Message));
                            this.IsRunning = false;
                            return;
                        }

                        this.z_GridScroolLastIndex();
                        z_QuickSale_ItemAdd_BlinkColor(WaiterCategoryMenuCarouselViewModel.enm_QuickSale_Enter_Status.OK);
                        this.IsRunning = false;
                        return;
                }
                catch (Exception ex)
                {
                    this._AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - BillLoad: {1}.", CONST_ClassName, ex.Message), true);
                    this.IsRunning = false;
                }
            });
        }
        /// <summary>
        /// Deletes BillOpenItemSelected. An item with a nonzero IDNum needs a yes/no confirmation,
        /// shown as msg_BillItemDelete_Sended_Question; an item with IDNum 0 is deleted at once.
        /// </summary>
        async Task z_BillItemDelete()
        {
            await System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    ZalvonoException myEx = ZalvonoException.GetDefault();

                    if (this._AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected.IDNum != 0)
                    {
                        // The confirmation and the delete after it run on the main thread. The
                        // pool task returns once this is queued, so finally clears IsRunning
                        // before the user answers.
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            bool tmp_Result = await this._Page.DisplayAlert("GARVETRA", AppResources.msg_BillItemDelete_Sended_Question, AppResources.msgBox_Yes, AppResources.msgBox_No);
                            if (tmp_Result)
                            {
                                this.IsRunning = true;

                                // Runs only after the user picked Yes; on success the long-press
                                // popup is closed, and on failure the engine message is shown.
                                myEx = this._AppEngine.RunTimeData.BillFeatures.BillItemDelete(true, _AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected);
                                this.IsRunning = false;
                                if (!myEx.Result)
                                    Device.BeginInvokeOnMainThread(async () => await this._Page.DisplayAlert("GARVETRA", myEx.Message, "OK"));
                                else
                                {
                                    IsRunning = false;
                                    z_PopupMenuClose();
                                }
                            }
                        });
                        return;
                    }

                    this.IsRunning = true;
                    // The direct path for items with IDNum 0; the popup closes only when the
                    // delete succeeds.
                    myEx = this._AppEngine.RunTimeData.BillFeatures.BillItemDelete(true, this._AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected);
                    if (!myEx.Result)
                    {
                        Device.BeginInvokeOnMainThread(async () => await this._Page.DisplayAlert("GARVETRA", myEx.Message, "OK"));
                        return;
                    }

                    this.IsRunning = false;
                    this.z_PopupMenuClose();
                }
                catch (System.Exception ex)
                {
                    this._AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - z_BillItemDelete: {1}.", CONST_ClassName, ex.Message), true);
                }
                finally
                {
                    IsRunning = false;
                }

            });
        }
        /// <summary>
        /// Opens the text page for a tapped bill item. Only items with IDNum 0 get through, and
        /// others get a toast. The selected item and its stock card are set the same way as on long
        /// press.
        /// </summary>
        async Task z_BillOpenSpecifications(cls_BillOpenItem u_BillOpenItem)
        {
            await System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    ZalvonoException myEx = ZalvonoException.GetDefault();

                    if (u_BillOpenItem.IDNum != 0)
                    {
                        Device.BeginInvokeOnMainThread(() => DependencyService.Get<IMessage>().LongAlert(AppResources.msg_BillItem_NotEditHasSend));
                        return;
                    }

                    this.IsRunning = true;
                    // Sets the selection before navigating, so BillOrderTextPage works on the
                    // tapped item and its stock card.
                    this._AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected = u_BillOpenItem;
                    cls_StockCard tmp_StockCard = null;
                    if (!_AppEngine.RunTimeData.StockCardsFeatures.GetStockCard(u_BillOpenItem.ItemValues.IDNum_StockCard, ref tmp_StockCard).Result)
                        _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected = null;
                    else
                        _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected = tmp_StockCard;

                    Device.BeginInvokeOnMainThread(async () =>
                        await this._AppEngine.GARVETRANavigation.GoPage(AppEngine.AppNavigation.enm_GARVETRA_PageNumbers.BillOrderTextPage, false));
                }
                catch (System.Exception ex)
                {
                    this._AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - z_BillItemDelete: {1}.", CONST_ClassName, ex.Message), true);
                }
                finally
                {
                    IsRunning = false;
                }
            });
        }
        /// <summary>
        /// Flashes the quick-sale frame: sets the status, signals the colour, vibrates on Error,
        /// waits Time.Pause(400), then goes back to None and signals again. An OK flash ends by
        /// clearing QuickSaleText.
        /// </summary>
        async Task z_QuickSale_ItemAdd_BlinkColor(enm_QuickSale_Enter_Status u_Status)
        {
            await System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    this.lc_QuickSale_Item_AddStatus = u_Status;

                    // None only refreshes the colour, with no pause and no clearing.
                    if (this.lc_QuickSale_Item_AddStatus == enm_QuickSale_Enter_Status.None)
                    {
                        OnPropertyChanged(nameof(QuickSaleFrameOutlineColor));
                        return;
                    }

                    OnPropertyChanged(nameof(QuickSaleFrameOutlineColor));

                    if (u_Status == enm_QuickSale_Enter_Status.Error)
                        this._AppEngine.ThisDevice.Vibrate();

                    // A blocking pause on the pool thread from Task.Run, so the UI stays
                    // responsive while the colour shows.
                    Solletia.Basic.Timers.Time.Pause(400);

                    this.lc_QuickSale_Item_AddStatus = enm_QuickSale_Enter_Status.None;
                    OnPropertyChanged(nameof(QuickSaleFrameOutlineColor));

                    if (u_Status == enm_QuickSale_Enter_Status.OK)
                        this.QuickSaleText = string.Empty;
                }
                catch (Exception ex)
                {
                    this._AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - z_QuickSale_ItemAdd_BlinkColor: {1}.", CONST_ClassName, ex.Message), true);
                }
            });
        }
        /// <summary>
        /// Scrolls fro_ListView_BillItems to the end on the main thread, and only when the open
        /// bill has items.
        /// </summary>
        void z_GridScroolLastIndex()
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    if (this._AppEngine.RunTimeData.BillFeatures.BillOpen.Items.Count != 0)
                    {
                        (this._Page.FindByName("fro_ListView_BillItems") as Syncfusion.ListView.XForms.SfListView).LayoutManager.ScrollToRowIndex(this._AppEngine.RunTimeData.BillFeatures.BillOpen.Items.Count, false);
                        await System.Threading.Tasks.Task.Delay(0);
                    }
                });
            }
            catch (System.Exception ex)
            {
                this._AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - z_GridScroolLastIndex: {1}.", CONST_ClassName, ex.Message), true);
            }
        }
        /// <summary>
        /// Queues navigation to Waiter_FoodMenuSearch on the main thread; the returned task
        /// finishes once that is queued, not when the page appears.
        /// </summary>
        async Task OpenWaiterFoodMenuSearch()
        {
            await System.Threading.Tasks.Task.Run(async () =>
            {
                try
                {
                    Device.BeginInvokeOnMainThread(async () =>
                        await this._AppEngine.GARVETRANavigation.GoPage(AppEngine.AppNavigation.enm_GARVETRA_PageNumbers.Waiter_FoodMenuSearch, false));
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - OpenWaiterFoodMenuSearch: {1}.", CONST_ClassName, ex.Message), true);
                }
                await System.Threading.Tasks.Task.Delay(0);
            });
        }
        /// <summary>
        /// Goes back through GoBackTabbedPage and logs any exception instead of rethrowing it.
        /// </summary>
        public async Task GoBack()
        {
            try
            {
                await _AppEngine.GARVETRANavigation.GoBackTabbedPage();
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - GoBack: {1}.", CONST_ClassName, ex.Message), true);
            }
        }
        /// <summary>
        /// Public so the page can call it; it queues a gray background on the label named
        /// lbl_Category.
        /// </summary>
        public void HighlightTabIcon()
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // Nastaví sa Tab podľa výberu.
                    (_Page.FindByName("lbl_Category") as Xamarin.Forms.Label).BackgroundColor = Color.Gray;
                    await Task.Delay(0);
                });
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - HighlightTabIcon: {1}.", CONST_ClassName, ex.Message), true);
            }
        }
        #endregion

        #region ' Eventhandlri'
        /// <summary>
        /// Handles only ActiveBillOpenSelected and ActiveBillOpenChangeValues, and both the same
        /// way. Other change kinds, such as the LoadMenuCategories call from the constructor, pass
        /// through without effect.
        /// </summary>
        void eh_DataChanges(RunTimeData.cls_DataChangesEventArgs DataChangesEventArgs)
        {
            try
            {
                if (DataChangesEventArgs.DataChangeEvidence == RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenSelected)
                {
                    // Marshalled to the main thread because the event can be raised from
                    // background code, such as after the send in z_SkipJetOnlySendPrint.
                    Device.BeginInvokeOnMainThread(async () => {
                        // Because BillOpen compares references, assigning the same bill instance
                        // raises nothing here; only ActiveBillName is signalled in every case.
                        this.BillOpen = this._AppEngine.RunTimeData.BillFeatures.BillOpen;
                        OnPropertyChanged(nameof(ActiveBillName));
                        await Task.Delay(0);
                    });
                }

                if (DataChangesEventArgs.DataChangeEvidence == RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenChangeValues)
                {
                    Device.BeginInvokeOnMainThread(async () => {
                        this.BillOpen = this._AppEngine.RunTimeData.BillFeatures.BillOpen;
                        OnPropertyChanged(nameof(ActiveBillName));
                        await Task.Delay(0);
                    });
                }
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - eh_DataChanges: {1}.", CONST_ClassName, ex.Message), true);
            }

        }
        #endregion

        #region ' IDisposable Support'
        /// <summary>
        /// Makes Dispose run its work once; later calls do nothing.
        /// </summary>
        private bool disposedValue = false;

        /// <summary>
        /// Clears the bill and text fields only when disposing is true, but removes the DataChanges
        /// handler on both paths. Without that removal the engine would still hold and call this
        /// view model.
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
                        prp_QuickSaleText = null;
                    }

                    _AppEngine.RunTimeData.DataChanges -= eh_DataChanges;
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - Dispose: {1}.", CONST_ClassName, ex.Message), true);
                }

                disposedValue = true;
            }
        }
        /// <summary>
        /// Callers should call this when the page is dropped, so the engine stops raising
        /// DataChanges into this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
