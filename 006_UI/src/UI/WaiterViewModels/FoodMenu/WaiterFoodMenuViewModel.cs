/*
 * Drives the waiter's food menu page. It exposes the menu categories, the active category and the
 * open bill for binding, plus commands that change the open bill. A tap adds one unit of a stock
 * card to the bill. A long press stores the card in `StockCard_Selected` and opens a popup; every
 * popup command then works on that shared card: edit or delete its unsent bill item, write an
 * order note, toggle a course separator, or open the side dish, detail and specification pages.
 * Bill operations return a `ZalvonoException` whose `false` `Result` becomes an alert marshalled
 * to the main thread. The constructor hooks engine events and messenger handlers that only
 * `Dispose` removes.
 */
using CommunityToolkit.Mvvm.Messaging;
using Solletia.Basic;
using Solletia.Basic.Exceptions;
using GARVETRA.AppEngine;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;
using static GARVETRA.AppEngine.AppNavigation;
using static GARVETRA.AppEngine.RunTimeData;
using GARVETRA.Interfaces.Message;
using GARVETRA.Messages.Common.FoodMenu;
using GARVETRA.Resources.Language;
using GARVETRA.UI.WaiterPages.FoodMenu;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;


namespace GARVETRA.UI.WaiterViewModels.FoodMenu
{
    /// <summary>
    /// Implements IDisposable because the constructor subscribes to `RunTimeData` events and
    /// registers with `WeakReferenceMessenger.Default`; until Dispose runs, those engine events
    /// keep this instance reachable and keep calling its handlers.
    /// </summary>
    internal class WaiterFoodMenuViewModel : BaseViewModel, IDisposable
    {
        /// <summary>
        /// Nazov triedy pre logovanie
        /// </summary>
        private const string CONST_ClassName = "WaiterFoodMenuViewModel";

        #region Cmd

        /// <summary>
        /// Each command property below follows the same pattern: a backing field, and a setter that
        /// raises PropertyChanged only when a different instance is assigned. All of them are
        /// filled once by InitializeCommands during construction.
        /// </summary>
        ICommand _BackCommand;
        /// <summary>
        /// Spat
        /// </summary>
        public ICommand BackCommand
        {
            get => _BackCommand;
            // Private setter, so only code in this class can replace the back command;
            // InitializeCommands assigns it.
            private set
            {
                // Equals short-circuits reassignment of the same command instance so bound views
                // are not notified needlessly.
                if (Equals(_BackCommand, value)) return;
                _BackCommand = value;
                OnPropertyChanged(nameof(BackCommand));
            }
        }

        /// <summary>
        /// Runs on a tap and receives the tapped `cls_StockCard` as its parameter; see
        /// MenuItemTouchUp.
        /// </summary>
        ICommand _MenuItemTouchUpCommand;
        /// <summary>
        /// Stlaceni polozky v menu
        /// </summary>
        public ICommand MenuItemTouchUpCommand
        {
            get => _MenuItemTouchUpCommand;
            set 
            {
                if (Equals(_MenuItemTouchUpCommand, value)) return;
                _MenuItemTouchUpCommand = value;
                OnPropertyChanged(nameof(MenuItemTouchUpCommand));
            }
        }

        /// <summary>
        /// Receives the pressed `cls_StockCard`; MenuItemLongPress stores it as the selected card
        /// that every popup command later reads.
        /// </summary>
        ICommand _MenuItemLongPressCommand;
        /// <summary>
        /// Dlho drzime prst na polozke v menu
        /// </summary>
        public ICommand MenuItemLongPressCommand
        {
            get => _MenuItemLongPressCommand;
            set 
            { 
                if (Equals(_MenuItemLongPressCommand, value)) return;
                _MenuItemLongPressCommand = value;
                OnPropertyChanged(nameof(MenuItemLongPressCommand));
            }
        }

        /// <summary>
        /// Edits the unit amount of the unsent bill item that belongs to `StockCard_Selected`; the
        /// whole flow is the lambda built in InitializeCommands.
        /// </summary>
        ICommand _PopupEditAmountCommand;
        /// <summary>
        /// Upravy POL/POD
        /// </summary>
        public ICommand PopupEditAmountCommand
        {
            get => _PopupEditAmountCommand;
            private set
            {
                if (Equals(_PopupEditAmountCommand, value)) return;
                _PopupEditAmountCommand = value;
                OnPropertyChanged(nameof(PopupEditAmountCommand));
            }
        }

        /// <summary>
        /// Deletes the unsent bill item of `StockCard_Selected`; see z_BillItemDelete.
        /// </summary>
        ICommand _PopupDeleteAmountCommand;
        /// <summary>
        /// Vymaz z objednavky
        /// </summary>
        public ICommand PopupDeleteAmountCommand
        {
            get => _PopupDeleteAmountCommand;
            set 
            {
                if (Equals(_PopupDeleteAmountCommand, value)) return;
                _PopupDeleteAmountCommand = value;
                OnPropertyChanged(nameof(PopupDeleteAmountCommand));
            }
        }

        /// <summary>
        /// Opens the order note page for the selected card's unsent bill item, splitting off one
        /// unit first when the item holds more; see OpenPageOrderNotice.
        /// </summary>
        ICommand _PopupOrderNoticeCommand;
        /// <summary>
        /// Objednavka do kuchyne
        /// </summary>
        public ICommand PopupOrderNoticeCommand
        {
            get => _PopupOrderNoticeCommand;
            set 
            { 
                if (Equals(_PopupOrderNoticeCommand, value)) return;
                _PopupOrderNoticeCommand = value;
                OnPropertyChanged(nameof(PopupOrderNoticeCommand));
            }
        }

        /// <summary>
        /// Toggles `CourseSeparatorAfter` on the bill's last item rather than on the selected
        /// card's item.
        /// </summary>
        ICommand _PopupSplitMealsCommand;
        /// <summary>
        /// Rozdelenie chodov
        /// </summary>
        public ICommand PopupSplitMealsCommand
        {
            get => _PopupSplitMealsCommand;
            set
            {
                if (Equals(_PopupSplitMealsCommand, value)) return;
                _PopupSplitMealsCommand = value;
                OnPropertyChanged(nameof(PopupSplitMealsCommand));
            }
        }

        /// <summary>
        /// Opens the side dish selection for `StockCard_Selected` when its side dish codes allow
        /// it; see OpenPageSideDishes.
        /// </summary>
        ICommand _PopupOpenSideDishesCommand;
        /// <summary>
        /// Zobrazenie sprievodnych jedal v POD
        /// </summary>
        public ICommand PopupOpenSideDishesCommand
        {
            get => _PopupOpenSideDishesCommand;
            set 
            {
                if (Equals(_PopupOpenSideDishesCommand, value)) return;
                _PopupOpenSideDishesCommand = value;
                OnPropertyChanged(nameof(PopupOpenSideDishesCommand));
            }
        }

        ICommand _PopupOpenDetailCommand;
        /// <summary>
        /// Zobrazenie detailov v POD
        /// </summary>
        public ICommand PopupOpenDetailCommand
        {
            get => _PopupOpenDetailCommand;
            set 
            { 
                if (Equals(_PopupOpenDetailCommand, value)) return;
                _PopupOpenDetailCommand = value;
                OnPropertyChanged(nameof(PopupOpenDetailCommand));
            }
        }

        ICommand _PopupAddSpecificationsCommand;
        /// <summary>
        /// Pridanie specifikacie
        /// </summary>
        public ICommand PopupAddSpecificationsCommand
        {
            get => _PopupAddSpecificationsCommand;
            set 
            {
                if (Equals(_PopupAddSpecificationsCommand, value)) return;
                _PopupAddSpecificationsCommand = value;
                OnPropertyChanged(nameof(PopupAddSpecificationsCommand));
            }
        }

        ICommand _OpenWaiterFoodMenuSearchCommand;
        /// <summary>
        /// Otvorenie stranky vyhladavania
        /// </summary>
        public ICommand OpenWaiterFoodMenuSearchCommand
        {
            get => _OpenWaiterFoodMenuSearchCommand;
            set
            {
                if (Equals(_OpenWaiterFoodMenuSearchCommand, value)) return;
                _OpenWaiterFoodMenuSearchCommand = value;
                OnPropertyChanged(nameof(OpenWaiterFoodMenuSearchCommand));
            }
        }

        #endregion Cmd

        /// <summary>
        /// Objednavkova stranka
        /// </summary>
        readonly ContentPage _Page;

        #region Property

        /// <summary>
        /// Holds the same collection reference as `MenuCategoriesFeatures.Items`.
        /// eh_MenuCategory_PropertyChanged writes this field directly and then raises the
        /// notification itself, so the view refreshes even when the reference has not changed.
        /// </summary>
        ObservableCollection<cls_MenuCategory>? prp_MenuCategory_Items;
        /// <summary>
        /// Kategorie menu
        /// </summary>
        public ObservableCollection<cls_MenuCategory>? MenuCategory_Items
        {
            get => prp_MenuCategory_Items;
            set 
            {
                if (Equals(prp_MenuCategory_Items, value)) return;
                prp_MenuCategory_Items = value;
                OnPropertyChanged(nameof(MenuCategory_Items));
            }
        }

        /// <summary>
        /// Nazov aktivnej kategorie
        /// </summary>
        public string? ActiveCategoryName
        {
            // Null when `MenuCategoriesFeatures` or its `SelectedCategory` is null, thanks to the
            // null-conditional chain.
            get => _AppEngine.RunTimeData.MenuCategoriesFeatures?.SelectedCategory?.Name;
        }

        /// <summary>
        /// Farba aktivnej kategorie
        /// </summary>
        public Xamarin.Forms.Brush ActiveCategoryColor
        {
            get
            {
                try
                {
                    // Any exception here, for example a null `MenuCategoriesFeatures` or
                    // `SelectedCategory`, falls through to the catch, which returns a brush built
                    // from an empty color instead of failing the binding.
                    return new SolidColorBrush(_AppEngine.RunTimeData.MenuCategoriesFeatures.SelectedCategory.ItemBackgroundColor);
                }
                catch (Exception)
                {
                    return new SolidColorBrush(System.Drawing.Color.Empty);
                }
            }
        }

        /// <summary>
        /// Povol farbu aktivnej kategori
        /// </summary>
        public bool Enable_CategoryBrush
        {
            get
            {
                try
                {
                    // A color equal to its type's default counts as "no category color", so the
                    // brush is disabled; a missing category throws into the catch and also yields
                    // `false`.
                    if (_AppEngine.RunTimeData.MenuCategoriesFeatures.SelectedCategory.ItemBackgroundColor == default) return false;
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Nazov aktivneho uctu
        /// </summary>
        public string ActiveBillName
        {
            // Read straight through `BillFeatures.BillOpen` with no fallback, so binding this
            // property needs both to be set.
            get => _AppEngine.RunTimeData.BillFeatures.BillOpen.Show_Name;
        }
        #endregion Property

        /// <summary>
        /// Construction order matters: the page is stored first because the handlers and alerts use
        /// it, then the category items are copied and the commands built, then the engine events
        /// are hooked, and the messenger handlers are registered last. Any exception is logged and
        /// swallowed, so the instance can come back only partly wired.
        /// </summary>
        public WaiterFoodMenuViewModel(ContentPage u_Page, AppEngine.AppEngine u_AppEngine) :
            base(u_AppEngine, nameof(WaiterFoodMenuViewModel))
        {
            try
            {
                _Page = u_Page;
                // Writes the field directly; no view is bound yet, so no PropertyChanged is
                // needed.
                prp_MenuCategory_Items = _AppEngine.RunTimeData.MenuCategoriesFeatures.Items;
                InitializeCommands();

                // Both subscriptions are removed again in Dispose(bool); without that call the
                // engine keeps invoking these handlers.
                _AppEngine.RunTimeData.DataChanges += eh_DataChanges;
                _AppEngine.RunTimeData.MenuCategoriesFeatures.PropertyChanged += new PropertyChangedEventHandler(eh_MenuCategory_PropertyChanged);

                // Runs the data-change handler once through the same entry point the engine event
                // uses.
                eh_DataChanges(new cls_DataChangesEventArgs(cls_DataChangesEventArgs.enm_DataChangeEvidence.LoadStockCard));

                z_RegisterMessages();
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - Constructor: {ex.Message}.");
            }
        }

        /// <summary>
        /// Inicializuj prikazy
        /// </summary>
        private void InitializeCommands()
        {
            // Every Command wraps an async lambda; `Command.Execute` does not await it, so each
            // target method catches and logs its own exceptions.
            BackCommand = new Command(async () => await GoBack());
            // The typed Command passes the bound parameter through as a `cls_StockCard`.
            MenuItemTouchUpCommand = new Command<cls_StockCard>(async (u_StockCard) => await MenuItemTouchUp(u_StockCard));
            MenuItemLongPressCommand = new Command<cls_StockCard>(async (u_StockCard) => await MenuItemLongPress(u_StockCard));
            PopupOpenDetailCommand = new Command(async () => await OpenPageFoodMenuDetail());
            PopupAddSpecificationsCommand = new Command(async () => await AddSpecifications());

            // Flow: close the popup, mark busy, find the selected card's unsent bill item, prompt
            // for a number, then set that number as the item's unit amount. Example: the user
            // types "3", `ValDec` turns it into 3, and `BillItemAmountSet(item, 3)` runs on a
            // background task. After that the card's displayed unsent amount is recomputed from
            // the bill.
            PopupEditAmountCommand = new Command(async () => 
            {
                try
                {
                    z_PopupMenuClose();
                    IsRunning = true;
                    ZalvonoException myEx = null;
                    myEx = ZalvonoException.GetDefault();

                    //Skontroluj ci pokrm mame v ucte
                    cls_BillOpenItem tmp_BillOpenItem = null;
                    // Only an item not yet sent can be found here; the item comes back through the
                    // `ref` argument and success is reported in `myEx.Result`.
                    myEx = _AppEngine.RunTimeData.BillFeatures.BillOpen.GetBillOpenItemNotSend(_AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.IDNum, ref tmp_BillOpenItem);
                    if (false.Equals(myEx.Result)) 
                    {
                        // This one error number gets a localized "not found" message; every other
                        // failure shows the engine's own message text.
                        if (myEx.ErrNumber == 9170) //cls_BillOpen: The item was not found on the invoice and cannot be edited
                        {
                            // The alert is queued on the main thread and not awaited, so the
                            // method returns right away and the finally block clears `IsRunning`.
                            Device.BeginInvokeOnMainThread(async () =>
                                await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillItemDeleteFromEMenu_NotFound, "OK"));
                        }
                        else
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                                await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK"));
                        }
                        return;
                    }

                    //Uprav mnozstvo
                    string tmpValue = await _Page.DisplayPromptAsync(AppResources.inputBox_BillItem_EnterAmount_Title, AppResources.inputBox_BillItem_EnterAmount_Text, "OK", AppResources.msgBox_Close, null, 10, Keyboard.Numeric, string.Empty);
                    //Uzivatel zrusil zadavanie
                    if (tmpValue == null)
                    {
                        z_PopupMenuClose();
                        return;
                    }
                    // Input that is not numeric shows an alert with the typed text and leaves the
                    // amount untouched.
                    if (Numerics.IsNumeric(tmpValue).Equals(false))
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                            await _Page.DisplayAlert("GARVETRA", $"Zadaná hodnota '{tmpValue}' nie je číslo.", "OK"));
                        return;
                    }
                    // Awaited so the amount is already stored when the next line reads it back
                    // from the bill.
                    await z_BillItemEditAmount(tmp_BillOpenItem, Numerics.ValDec(tmpValue));

                    // Refreshes the shown unsent amount by asking the bill for the card's total by
                    // `IDNum`, rather than trusting the typed value.
                    _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.Show_ActiveBillAmountNotSend = _AppEngine.RunTimeData.BillFeatures.BillOpen.ActiveBillAmountNotSend_Get(_AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.IDNum);
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(PopupEditAmountCommand)}: {ex.Message}.");
                }
                finally { IsRunning = false; }
            });

            // Deletion also closes the popup and sets the busy flag inside z_BillItemDelete.
            PopupDeleteAmountCommand = new Command(async () => await z_BillItemDelete());
            PopupOrderNoticeCommand = new Command(async () => await OpenPageOrderNotice());

            // Synchronous command with three guards, each of which shows an alert and stops: a
            // blank open bill name, a bill with no last item, and a last item whose `IDNum` is
            // non-zero. Only when all three pass is the course separator toggle queued.
            PopupSplitMealsCommand = new Command(() =>
            {
                try
                {
                    ZalvonoException myEx = null;
                    myEx = ZalvonoException.GetDefault();

                    IsRunning = true;

                    //CASH-2405: Ucet nie je aktivny. Pokladnicu nie je možné otvoriť'.
                    if (string.IsNullOrWhiteSpace(_AppEngine.RunTimeData.BillFeatures?.BillOpen.Name))
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                            await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillItemAdd_NoActiveBill, "OK"));
                        return;
                    }

                    if (_AppEngine.RunTimeData.BillFeatures.BillLastItem is null)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                            await _Page.DisplayAlert("GARVETRA", AppResources.msg_Bill_NotItems, "OK"));
                        return;
                    }

                    // A non-zero `IDNum` blocks the toggle with the `msg_BillItem_NotEditHasSend`
                    // alert.
                    if (_AppEngine.RunTimeData.BillFeatures.BillLastItem.IDNum != 0)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                            await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillItem_NotEditHasSend, "OK"));
                        return;
                    }

                    // The toggle is queued on the main thread and not awaited, so the finally
                    // block resets `IsRunning` before z_BillItemSetCourseSeparator runs.
                    Device.BeginInvokeOnMainThread(async () => await z_BillItemSetCourseSeparator(_AppEngine.RunTimeData.BillFeatures.BillLastItem));
                    z_PopupMenuClose();
                }
                catch (Exception ex)
                {
                    // Errors from this command are logged under the label
                    // "PopupCourseSeparatorAfterCommand", not under the property name.
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - PopupCourseSeparatorAfterCommand: {ex.Message}.");
                }
                finally { IsRunning = false; }
            });

            PopupOpenSideDishesCommand = new Command(async () => await OpenPageSideDishes());
            OpenWaiterFoodMenuSearchCommand = new Command(async () => await OpenWaiterFoodMenuSearch());
        }

        #region Page

        /// <summary>
        /// Otvorenie stranky poznamok k objednavke
        /// </summary>
        /// <returns></returns>
        private async Task OpenPageOrderNotice()
        {
            // The note is always attached to a bill item with exactly one unit. An item with
            // amount 1 is selected directly. Otherwise one unit is split off: for an item with
            // amount 3, the original is set to 2 and a clone is added with amount 1, and that new
            // one-unit item becomes `BillOpenItemSelected` for BillOrderTextPage.
            try
            {
                z_PopupMenuClose();
                IsRunning = true;
                ZalvonoException? myEx = null;
                myEx = ZalvonoException.GetDefault();

                //Nacitaj polozku ucta
                cls_BillOpenItem tmp_BillOpenItem = null!;
                // Same unsent-item lookup as the edit command; a lookup failure returns before any
                // navigation or card refresh.
                myEx = _AppEngine.RunTimeData.BillFeatures.BillOpen.GetBillOpenItemNotSend(_AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.IDNum, ref tmp_BillOpenItem);
                if (false.Equals(myEx.Result))
                {
                    if (myEx.ErrNumber == 9170) //cls_BillOpen: The item was not found on the invoice and cannot be edited
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                            await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillItemDeleteFromEMenu_NotFound, "OK"));
                    }
                    else
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                            await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK"));
                    }
                    return;
                }

                //Ak je mnozstvo v polozke ucta 1 alebo bez limitu tak vypln poznamku do polozky ucta
                if (tmp_BillOpenItem.ItemValues.Amount_Unit.Equals(1))
                {
                    //Order notice and print are set in the invoice item
                    _AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected = tmp_BillOpenItem;
                    //Go
                    await _AppEngine.GARVETRANavigation.GoPage(enm_GARVETRA_PageNumbers.BillOrderTextPage);
                }
                //Ak je mnozstvo v polozke ucta vacsi ako 1
                else
                {
                    // The side dish separator flag is saved before it is cleared on the original,
                    // so the split-off unit can carry it.
                    bool u_StockCardSideDishSeparator = tmp_BillOpenItem.SideDishSeparator;
                    //-1 ku selectu
                    myEx = _AppEngine.RunTimeData.BillFeatures.BillItemAmountSet(tmp_BillOpenItem, tmp_BillOpenItem.ItemValues.Amount_Unit - 1);
                    if (false.Equals(myEx.Result))
                        Device.BeginInvokeOnMainThread(async () =>
                            await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK"));
                    else
                    {
                        //+1 do noveho zapisu
                        tmp_BillOpenItem.SideDishSeparator = false; //Oddelovac hlavnych chodov v druhoch chodov ma byt v polozke s mnozstvom 1. Ak je v selecte tak potom v prazdnej
                        cls_BillOpenItem newBillItem = tmp_BillOpenItem.Clone();
                        newBillItem.SideDishSeparator = u_StockCardSideDishSeparator;
                        // Adds the clone as a new bill entry with amount 1, carrying the saved
                        // separator flag.
                        myEx = _AppEngine.RunTimeData.BillFeatures.BillItemAdd(newBillItem, 1);
                        if (false.Equals(myEx.Result))
                            Device.BeginInvokeOnMainThread(async () =>
                                await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK"));
                        else
                        {
                            //Order notice and print are set in the invoice item
                            _AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected = _AppEngine.RunTimeData.BillFeatures.BillOpen.Items[_AppEngine.RunTimeData.BillFeatures.BillOpen.Items.Count - 1];
                            //Go
                            await _AppEngine.GARVETRANavigation.GoPage(enm_GARVETRA_PageNumbers.BillOrderTextPage);
                        }
                    }
                }

                // Reached after either branch, including when the amount change or the add failed;
                // only the early return for a missing item skips this refresh.
                _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.RefreshUI();
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(OpenPageOrderNotice)}: {ex.Message}.");
            }
            finally { IsRunning = false; }
        }

        /// <summary>
        /// Zvolenie polozky v menu
        /// </summary>
        /// <param name="u_StockCard"></param>
        /// <returns></returns>
        private async Task MenuItemTouchUp(cls_StockCard u_StockCard)
        {
            // `IsRunning` acts as a busy flag: taps that arrive while it is set are dropped, and
            // it is raised inside the background task.
            if (IsRunning)
                return;

            // The add runs on a thread-pool task, which is why alerts inside are marshalled to the
            // main thread.
            await Task.Run(async () => {
                try
                {
                    ZalvonoException myEx = null;
                    myEx = ZalvonoException.GetDefault();

                    IsRunning = true;

                    //CASH-2405: Ucet nie je aktivny. Pokladnicu nie je možné otvoriť'.
                    if (string.IsNullOrWhiteSpace(_AppEngine.RunTimeData.BillFeatures?.BillOpen.Name))
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                            await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillItemAdd_NoActiveBill, "OK"));
                        return;
                    }

                    //Pridaj polozku do ucta
                    myEx = _AppEngine.RunTimeData.BillFeatures.BillItemAdd(u_StockCard, 1, false);
                    if (false.Equals(myEx.Result))
                    {
                        IsRunning = false;
                        Device.BeginInvokeOnMainThread(async () => await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK"));
                        return;
                    }

                    //Selectni polozku v ucte
                    await _AppEngine.RunTimeData.FoodMenuFeatures.MenuItemSelected(u_StockCard);
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(MenuItemTouchUp)}: {ex.Message}.");
                }
                finally { IsRunning = false; }
            });
        }

        /// <summary>
        /// Dlho podrzanie stlaceneho prsta
        /// </summary>
        /// <param name="u_StockCard"></param>
        /// <returns></returns>
        private async Task MenuItemLongPress(cls_StockCard u_StockCard)
        {
            // Does not check `IsRunning`, so a long press always works, and its finally block
            // clears the flag.
            try
            {
                ZalvonoException myEx = null;
                myEx = ZalvonoException.GetDefault();

                // Every popup command reads this shared selection, so it must be set before the
                // popup is shown.
                _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected = u_StockCard;

                //Zobraz popup
                Device.BeginInvokeOnMainThread(async () =>
                {
                    (_Page.FindByName("fro_Popup_Items_LongPress") as Syncfusion.XForms.PopupLayout.SfPopupLayout).Show();
                    await Task.Delay(0);
                });

                await Task.Delay(0);
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(MenuItemLongPress)}: {ex.Message}.");
            }
            finally { IsRunning = false; }
        }

        /// <summary>
        /// Otvorenie stranky s detailami poloky menu
        /// </summary>
        /// <returns></returns>
        private async Task OpenPageFoodMenuDetail()
        {
            try
            {
                // The popup dismissal is queued before navigating, so it is not left open over the
                // detail page.
                z_PopupMenuClose();
                await _AppEngine.GARVETRANavigation.GoPage(enm_GARVETRA_PageNumbers.FoodMenuItemDetail);
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(OpenPageFoodMenuDetail)}: {ex.Message}.");
            }
        }

        /// <summary>
        /// Opens the specification editor. A new WaiterFoodMenuEditSpecificationsPage is built on
        /// each call and pushed without animation on the main thread. Like the tap handler, it does
        /// nothing while `IsRunning` is set.
        /// </summary>
        private async Task AddSpecifications()
        {
            if (IsRunning)
                return;

            await Task.Run(async () => {
                try
                {
                    z_PopupMenuClose();

                    WaiterFoodMenuEditSpecificationsPage _TabbedPage = null!;

                    if (_TabbedPage == null)
                    {
                        _TabbedPage = new WaiterFoodMenuEditSpecificationsPage(_AppEngine);
                    }

                    Device.BeginInvokeOnMainThread(async () =>
                        await _AppEngine.GARVETRANavigation.Navigation.PushAsync(_TabbedPage, false));
                    
                    await Task.Delay(0);
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(AddSpecifications)}: {ex.Message}.");
                }
                finally { IsRunning = false; }
            });
        }

        /// <summary>
        /// Otvorenie ponuky doplnkovych jedal
        /// </summary>
        /// <returns></returns>
        private async Task OpenPageSideDishes()
        {
            // Outcomes for the selected card's side dish codes. Null: nothing happens. A non-empty
            // array whose first element is an empty string: silent return. Any other non-empty
            // array: close the popup, wait, and open Waiter_FoodMenuSelect. An empty array: a long
            // toast-style alert through the `IMessage` dependency service.
            try
            {
                if (_AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.eMenuSideDishCodes != null)
                {
                    //Exit
                    if (_AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.eMenuSideDishCodes.Length != 0 && _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.eMenuSideDishCodes[0] == string.Empty)
                        return;

                    if (_AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.eMenuSideDishCodes.Length != 0)
                    {
                        z_PopupMenuClose();
                        // The 300 ms pause leaves time for the dismissal queued by
                        // z_PopupMenuClose before the page changes.
                        await Task.Delay(300);
                        await _AppEngine.GARVETRANavigation.GoPage(enm_GARVETRA_PageNumbers.Waiter_FoodMenuSelect);
                    }
                    else
                    {
                        //CASH-2513: Sprievodne tovary sa nenasli -> preklad
                        DependencyService.Get<IMessage>().LongAlert(AppResources.msg_Alert_eMenuSideDishNotFound);
                    }
                }

                await Task.Delay(0);
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(OpenPageSideDishes)}: {ex.Message}.");
            }
            finally { IsRunning = false; }
        }
        #endregion Page

        #region Function

        /// <summary>
        /// Uprav mnozstvo pol. na ucte
        /// </summary>
        /// <param name="u_BillOpenItem"></param>
        /// <param name="u_Amount"></param>
        /// <returns></returns>
        private async Task z_BillItemEditAmount(cls_BillOpenItem u_BillOpenItem, decimal u_Amount)
        {
            // Sets the amount on a thread-pool task. Failures become alerts and exceptions are
            // only logged, so callers cannot tell whether the change succeeded.
            await Task.Run(() =>
            {
                try
                {
                    ZalvonoException myEx = null;
                    myEx = ZalvonoException.GetDefault();

                    myEx = _AppEngine.RunTimeData.BillFeatures.BillItemAmountSet(u_BillOpenItem, u_Amount);
                    if (false.Equals(myEx.Result))
                        Device.BeginInvokeOnMainThread(async () =>
                            await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK"));
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(z_BillItemEditAmount)}: {ex.Message}.");
                }
            });
        }

        /// <summary>
        /// Vymaz zo zoznamu na ucte
        /// </summary>
        /// <returns></returns>
        private async Task z_BillItemDelete()
        {
            // Runs on a thread-pool task: close the popup, find the selected card's unsent bill
            // item, then delete it. A failed lookup or a failed delete only shows an alert.
            await Task.Run(() => {
                try
                {
                    ZalvonoException myEx = null;
                    myEx = ZalvonoException.GetDefault();

                    z_PopupMenuClose();
                    IsRunning = true;

                    cls_BillOpenItem tmp_BillOpenItem = null!;
                    // Only an unsent item can be found and deleted.
                    myEx = _AppEngine.RunTimeData.BillFeatures.BillOpen.GetBillOpenItemNotSend(_AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.IDNum, ref tmp_BillOpenItem);
                    if (false.Equals(myEx.Result))
                    {
                        if (myEx.ErrNumber == 9170) //cls_BillOpen: The item was not found on the invoice and cannot be edited
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                                await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillItemDeleteFromEMenu_NotFound, "OK"));
                        }
                        else
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                                await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK"));
                        }
                    }
                    else
                    {
                        // Deletes the found item; the meaning of the leading `true` argument is
                        // defined by BillItemDelete.
                        myEx = _AppEngine.RunTimeData.BillFeatures.BillItemDelete(true, tmp_BillOpenItem);
                        if (false.Equals(myEx.Result))
                            Device.BeginInvokeOnMainThread(async () => await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK"));
                    }

                    // The card's shown unsent amount is cleared in every non-exception path, even
                    // when the lookup or the delete failed.
                    _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.Show_ActiveBillAmountNotSend = "";
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(z_BillItemDelete)}: {ex.Message}.");
                }
                finally { IsRunning = false; }
            });
        }

        /// <summary>
        /// Otvorenie stranky vyhladavania
        /// </summary>
        /// <returns></returns>
        private async Task OpenWaiterFoodMenuSearch()
        {
            // Checks `IsRunning` but never sets it, so this navigation does not block other
            // commands.
            if (IsRunning)
                return;
            
            await Task.Run(async () =>
            {
                try
                {
                    // Navigation is queued on the main thread; the surrounding catch only covers
                    // queuing it, not errors raised during navigation.
                    Device.BeginInvokeOnMainThread(async () =>
                        await _AppEngine.GARVETRANavigation.GoPage(enm_GARVETRA_PageNumbers.Waiter_FoodMenuSearch));
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(OpenWaiterFoodMenuSearch)}: {ex.Message}.");
                }
                await Task.Delay(0);
            });
        }

        /// <summary>
        /// V OWN sa nastavi na select stranku so sprievodnymi tovarmi na konicku,
        /// v S daj do Jedal alebo do sprievodneho jedla
        /// </summary>
        private void z_RegisterMessages()
        {
            try
            {
                // After a specification is chosen, the flow moves on to side dish selection, but
                // only when the selected card has at least one side dish code. The handler body
                // runs on the main thread because the message may arrive from any thread.
                WeakReferenceMessenger.Default.Register<SpecificationSelectedMessage>(this, (sender, SpecificationSelected) =>
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                            if (_AppEngine.RunTimeData.StockCardsFeatures?.StockCard_Selected?.eMenuSideDishCodes == null || _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.eMenuSideDishCodes.Length == 0)
                                return;

                            await _AppEngine.GARVETRANavigation.GoPage(enm_GARVETRA_PageNumbers.Waiter_FoodMenuSelect);
                        }
                        catch (Exception ex)
                        {
                            _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(z_RegisterMessages)} - {nameof(SpecificationSelectedMessage)}: {ex.Message}.");
                        }
                    });
                });

                // Handles a food chosen elsewhere. It stores the food as the selected card and
                // picks the bill item last added under the food's name as the target for the note.
                // Required specifications then open BillOrderTextPage after a 300 ms pause.
                WeakReferenceMessenger.Default.Register<FoodSelectedMessage>(this, (sender, FoodSelected) =>
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                            if (FoodSelected == null)
                                return;

                            if (FoodSelected.Value == null)
                                return;

                            //Zapamataj si zvolene tovar
                            _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected = FoodSelected.Value;

                            //Zapamataj si pozicu v ucte, na ktoru bude mozne zapisat data
                            _AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected = _AppEngine.RunTimeData.BillFeatures?.BillLastItemAdded(FoodSelected?.Value?.Name);

                            if (FoodSelected.Value.eMenuSpecificationIsRequired) //CASH-2081
                            {
                                // Because `?.Length` is lifted: null specifications give `null !=
                                // 0`, which is true, so the page opens; an empty array gives `0 !=
                                // 0`, which is false, so the page stays.
                                if (FoodSelected.Value.eMenuSpecifications?.Length != 0) //CASH-3387
                                {
                                    await Task.Delay(300);
                                    await _AppEngine.GARVETRANavigation.GoPage(enm_GARVETRA_PageNumbers.BillOrderTextPage);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(z_RegisterMessages)} - {nameof(SpecificationSelectedMessage)}: {ex.Message}.");
                        }
                    });
                });
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(z_RegisterMessages)}: {ex.Message}.");
            }
        }

        /// <summary>
        /// Go back
        /// </summary>
        public async Task GoBack()
        {
            try
            {
                //Disable multiplease pressed on go back button
                IsRunning = true;

                await _AppEngine.GARVETRANavigation.GoBackTabbedPage();
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(GoBack)}: {ex.Message}.");
            }
            finally { IsRunning = false; }
        }

        /// <summary>
        /// Ukry vsetke popU menu
        /// </summary>
        private void z_PopupMenuClose()
        {
            try
            {
                // Dismissal is always marshalled to the main thread because callers include
                // thread-pool tasks. The null-conditional call skips a popup that cannot be found
                // on the page.
                Device.BeginInvokeOnMainThread(() =>
                {
                    (_Page.FindByName("fro_Popup_Items_LongPress") as Syncfusion.XForms.PopupLayout.SfPopupLayout)?.Dismiss();
                });
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(z_PopupMenuClose)}: {ex.Message}.");
            }
        }

        /// <summary>
        /// Obnov UI prvkov
        /// </summary>
        public void RefreshUI()
        {
            try
            {
                OnPropertyChanged(nameof(MenuCategory_Items));
                OnPropertyChanged(nameof(ActiveCategoryName));
                OnPropertyChanged(nameof(ActiveCategoryColor));
                OnPropertyChanged(nameof(Enable_CategoryBrush));
                OnPropertyChanged(nameof(ActiveBillName));
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(RefreshUI)}: {ex.Message}.");
            }
        }

        /// <summary>
        /// Nastav oddelovac chodov
        /// </summary>
        /// <param name="u_BillOpenItem"></param>
        /// <returns></returns>
        private async Task z_BillItemSetCourseSeparator(cls_BillOpenItem u_BillOpenItem)
        {
            // Flips the item's current `CourseSeparatorAfter` value, so calling it twice restores
            // the original state. It runs on a thread-pool task and reports failure only by alert.
            await Task.Run(() =>
            {
                try
                {
                    ZalvonoException myEx = null;
                    myEx = ZalvonoException.GetDefault();

                    myEx = _AppEngine.RunTimeData.BillFeatures.BillItemSetCourseSeparator(u_BillOpenItem, !u_BillOpenItem.CourseSeparatorAfter);
                    if (false.Equals(myEx.Result))
                        Device.BeginInvokeOnMainThread(async () =>
                            await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK"));
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(z_BillItemSetCourseSeparator)}: {ex.Message}.");
                }
            });
        }
        #endregion Function

        #region Event

        /// <summary>
        /// Nacitaj znovu kategorie menu s hodnotou pocet
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void eh_MenuCategory_PropertyChanged(object? sender, PropertyChangedEventArgs? e)
        {
            // Any property change on `MenuCategoriesFeatures` re-reads `Items` on the main thread.
            // The field is assigned directly and the notification raised explicitly, so it fires
            // even for the same collection. eh_DataChanges also calls this with null arguments.
            Device.BeginInvokeOnMainThread(async () =>
            {
                prp_MenuCategory_Items = _AppEngine.RunTimeData.MenuCategoriesFeatures.Items;
                OnPropertyChanged(nameof(MenuCategory_Items));
                await Task.Delay(0);
            });
        }

        /// <summary>
        /// Kontrola pre registraciu eventu na hlavnu hodotvosvu stranku 
        /// </summary>
        /// <param name="DataChangesEventArgs"></param>
        private void eh_DataChanges(cls_DataChangesEventArgs DataChangesEventArgs)
        {
            try
            {
                // Selecting another open bill refreshes the bill name and the category color
                // bindings on the main thread.
                if (DataChangesEventArgs.DataChangeEvidence == cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenSelected)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        OnPropertyChanged(nameof(ActiveBillName));
                        OnPropertyChanged(nameof(ActiveCategoryColor));
                        OnPropertyChanged(nameof(Enable_CategoryBrush));
                        await Task.Delay(0);
                    });
                }

                // A change of values on the open bill reloads the category list through the same
                // path as a category property change.
                if (DataChangesEventArgs.DataChangeEvidence == cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenChangeValues)
                    eh_MenuCategory_PropertyChanged(null, null);
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(eh_DataChanges)}: {ex.Message}.");
            }
        }
        #endregion Event

        #region IDisposable Support
        /// <summary>
        /// Guards against repeated disposal, so the unsubscribe steps run once.
        /// </summary>
        private bool disposedValue = false;

        /// <summary>
        /// Unhooks both engine events and every messenger registration of this instance. Exceptions
        /// are swallowed and `disposedValue` is still set, so a failed cleanup is not retried.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                try
                {
                    _AppEngine.RunTimeData.DataChanges -= eh_DataChanges;
                    _AppEngine.RunTimeData.MenuCategoriesFeatures.PropertyChanged -= eh_MenuCategory_PropertyChanged;
                    WeakReferenceMessenger.Default.UnregisterAll(this);
                }
                catch (Exception)
                {
                }
                disposedValue = true;
            }
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code.  Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion IDisposable Support
    }
}
