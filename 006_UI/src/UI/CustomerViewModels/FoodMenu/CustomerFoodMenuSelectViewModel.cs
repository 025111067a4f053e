/*
 * Handles the food menu item list where a customer adds items to the open bill. A tap on an item
 * adds one unit of that stock card to the open bill, refreshes the card and returns to the tabbed
 * page. A long press stores the card as the selected stock card in run-time data and opens the
 * popup named fro_Popup_Items_LongPress. The popup's edit and delete commands find the unsent bill
 * line for the selected card's IDNum, then either prompt for a new amount and set it or delete the
 * line, showing main-thread alerts for failures. IsRunning serves as a shared busy flag; taps are
 * ignored while it is set.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Input;
using Solletia.Basic;
using Solletia.Basic.Exceptions;
using GARVETRA.AppEngine;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;
using GARVETRA.Resources.Language;
using Xamarin.Forms;

namespace GARVETRA.UI.CustomerViewModels.FoodMenu
{
    public class CustomerFoodMenuSelectViewModel : BaseViewModel, System.IDisposable
    {
        #region Constants, Data Types

        private const string CONST_ClassName = "CustomerFoodMenuSelectViewModel";       //Sem pis meno triedy kvôli odchytávaniu chýb

        #endregion Constants, Data Types


        #region Private FIELDS

        //Commands
        private ICommand _BackCommand;
        private ICommand _MenuItemTouchUpCommand;
        private ICommand _MenuItemLongPressCommand;
        private ICommand _PopupEditAmountCommand;
        private ICommand _PopupDeleteAmountCommand;

        //Other
        private ContentPage _Page;
        #endregion Private FIELDS


        #region Public PROPERTY

        //Commands
        public ICommand BackCommand { get => _BackCommand; private set { if (Equals(_BackCommand, value)) return; _BackCommand = value; OnPropertyChanged(nameof(BackCommand)); } }
        public ICommand MenuItemTouchUpCommand { get => _MenuItemTouchUpCommand; set { if (Equals(_MenuItemTouchUpCommand, value)) return; _MenuItemTouchUpCommand = value; OnPropertyChanged(nameof(MenuItemTouchUpCommand)); } }
        public ICommand MenuItemLongPressCommand { get => _MenuItemLongPressCommand; set { if (Equals(_MenuItemLongPressCommand, value)) return; _MenuItemLongPressCommand = value; OnPropertyChanged(nameof(MenuItemLongPressCommand)); } }
        public ICommand PopupEditAmountCommand { get => _PopupEditAmountCommand; private set { if (Equals(_PopupEditAmountCommand, value)) return; _PopupEditAmountCommand = value; OnPropertyChanged(nameof(PopupEditAmountCommand)); } }
        public ICommand PopupDeleteAmountCommand { get => _PopupDeleteAmountCommand; set { if (Equals(_PopupDeleteAmountCommand, value)) return; _PopupDeleteAmountCommand = value; OnPropertyChanged(nameof(PopupDeleteAmountCommand)); } }

        #endregion Public PROPERTY


        #region CONSTRUCTOR, DESTRUCTOR

        //CONSTRUCTOR
        public CustomerFoodMenuSelectViewModel(ContentPage u_Page, AppEngine.AppEngine u_AppEngine) : base(u_AppEngine, CONST_ClassName)
        {
            try
            {
                //Zapamätaj si inštanciu stránky
                _Page = u_Page;

                //Pridelenie Commands, KeyboardButtonCommands, ListaCommands
                InitializeCommands();
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - Constructor: {ex.Message}.");
            }
        }
        #endregion CONSTRUCTOR, DESTRUCTOR


        #region DESTRUCTOR

        #region IDisposable Support
        private bool disposedValue = false;

        /// <summary>
        /// Only the first call counts; disposedValue makes later calls return at once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                //Sem vlož uvolnenie managed state (managed objects).
                try
                {
                    //Disponovanie našich objektov

                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - Dispose: {ex.Message}.");
                }

                disposedValue = true;
            }
        }

        // Tento kód pridáva správne implementovaný vzorec jednorazového odstránenia, pretože sa ním implementuje IDisposable.
        public void Dispose()
        {
            // Needitujte tento kód. Vložte vyčistiaci kód do Dispose(bool prekryteľný) vyššie.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
        #endregion DESTRUCTOR



        #region PUBLIC Properties

        /// <summary>
        /// Both names are read live from run-time data on each get, so the UI sees changes only
        /// when RefreshUI raises their notices.
        /// </summary>
        public string StockCardName => _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.Name;
        public string ActiveBillName => _AppEngine.RunTimeData.BillFeatures.BillOpen.Show_Name;

        #endregion PUBLIC Properties


        #region PRIVATE METHODS
        private void InitializeCommands()
        {
            BackCommand = new Command(async () => await GoBack());
            // The stock card arrives as the binding's command parameter, typed by
            // Command<cls_StockCard>.
            MenuItemTouchUpCommand = new Command<cls_StockCard>(async (o_StockCard) => await MenuItemTouchUp(o_StockCard));
            MenuItemLongPressCommand = new Command<cls_StockCard>(async (o_StockCard) => await MenuItemLongPress(o_StockCard));
            // The popup is closed first because a prompt follows. The amount is changed and the
            // selected card refreshed only when an unsent line is found and the answer is numeric.
            PopupEditAmountCommand = new Command(async () =>
            {
                try
                {
                    z_PopupMenuClose();
                    IsRunning = true;

                    //Pokus vyhľadaj prv, či existuje položky s tým isteným IDstock v stave máj vytvorená a neposlaná
                    ZalvonoException myEx = ZalvonoException.GetDefault();

                    cls_BillOpenItem tmp_BillOpenItem  = null;
                    myEx = _AppEngine.RunTimeData.BillFeatures.BillOpen.GetBillOpenItemNotSend(_AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.IDNum, ref tmp_BillOpenItem);
                    if(!myEx.Result)
					{
                        // Error number 9170 from the lookup gets a localized message from the
                        // resources; any other failure shows the message carried by the result.
                        if (myEx.ErrNumber == 9170)
						{
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillItemDeleteFromEMenu_NotFound, "OK");
                            });
                        }
						else
						{
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                            });
                        }
                        return;
					}

                    //Vstup od používateľa, koľko chce opraviť množstvo danej položky
                    string tmpResult = await _Page.DisplayPromptAsync(AppResources.inputBox_BillItem_EnterAmount_Title, AppResources.inputBox_BillItem_EnterAmount_Text, "OK", AppResources.msgBox_Close, null, 10, Keyboard.Numeric, string.Empty);
                    // Null means the prompt was closed without OK; the popup is closed again and
                    // nothing changes. An empty answer is not null and goes on to the numeric
                    // check.
                    if (tmpResult == null)
					{
                        z_PopupMenuClose();
                        return;
					}
                    // Non-numeric input such as '2a' gets an alert quoting the value and stops;
                    // numeric input such as '2' is converted by Numerics.ValDec and passed on as
                    // the new amount.
                    if (!Numerics.IsNumeric(tmpResult))
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", $"Zadaná hodnota '{tmpResult}' nie je číslo.", "OK");
                        });
                        return;
                    }

                    // The worker task is awaited, so the card refresh below follows the amount
                    // change; the navigation back inside it is only queued to the main thread and
                    // may run later.
                    await z_BillItemEditAmount(tmp_BillOpenItem, Numerics.ValDec(tmpResult));

                    _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.RefreshUI();
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - PopupEditAmountCommand: {ex.Message}.");
                }
                finally
                {
                    // Every early return above also passes through finally, so the busy flag is
                    // cleared on cancel and on errors.
                    IsRunning = false;
                }
            });
            PopupDeleteAmountCommand = new Command(async () =>
            {
                // The delete runs entirely in z_BillItemDelete, which closes the popup, sets the
                // busy flag and handles its own errors.
                await z_BillItemDelete();
            });
        }
        /// <summary>
        /// The flag is raised before the try, so every exit, including the no-bill return, clears
        /// it in finally.
        /// </summary>
        private async Task MenuItemTouchUp(cls_StockCard u_StockCard)
        {
            if (IsRunning) return;   //pokiaľ už nejaké pridanie v tejto FoodMenu skupine beží, tak počkaj na skončenie pridanie predtým než pridáš niečo aj tu

            IsRunning = true;
            try
            {
                //Prv si vytvor exception parameter
                ZalvonoException myEx = ZalvonoException.GetDefault();

                //Skontroluj či existuje active Bill
                if (string.IsNullOrWhiteSpace(_AppEngine.RunTimeData.BillFeatures?.BillOpen.Name))
                {
                    // A missing bill features object or a blank open bill name counts as no active
                    // bill; the add is refused with an alert.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillItemAdd_NoActiveBill, "OK");
                    });
                    return;
                }

                IsRunning = true;   //Informácia, že pridáš položku do Billu. Pri deaktivácii sa to odzrkadlí aj tu

                //Logika posielaj do CashRegister
                myEx = _AppEngine.RunTimeData.BillFeatures.BillItemAdd(u_StockCard, decimal.One, true);
                // A failed add clears the flag and alerts, yet the code still refreshes the card
                // and returns to the tabbed page.
                if (!myEx.Result)
                {
                    IsRunning = false;
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                    });
                }

                u_StockCard.RefreshUI();

                await Task.Delay(300);  //Získaj krátkodobú pauzu, aby nedošlo pokus o vstup do stránky CustomerBillViewPage v momente, kedy sa ešte vykonáva aSync task ostjadni_StockCard.RefreshUI();

                //Vráť sa na predchádzajúcu stránku
                await _AppEngine.GARVETRANavigation.PopToTabbedPage(AppNavigation.enm_GARVETRA_PageNumbers.None, false);
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - z_BillOpenItemAddTask: {ex.Message}.");
            }
            finally
            {
                IsRunning = false;  //Info, že neprebieha pridávanie položky do Billu
            }
        }
        /// <summary>
        /// The pressed card becomes the selected stock card before the popup opens, because the
        /// popup's edit and delete commands read StockCard_Selected rather than taking a parameter.
        /// The popup is found by name on the page and shown on the main thread.
        /// </summary>
        private async Task MenuItemLongPress(cls_StockCard u_StockCard)
        {
            try
            {
                ZalvonoException myEx = ZalvonoException.GetDefault();

                _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected = u_StockCard;

                Device.BeginInvokeOnMainThread(async () =>
                {
                    (_Page.FindByName("fro_Popup_Items_LongPress") as Syncfusion.XForms.PopupLayout.SfPopupLayout).Show(false);
                    await Task.Delay(0);
                });

                await Task.Delay(0);
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - MenuItemLongPress: {ex.Message}.");
            }
            finally
            {
                IsRunning = false;  //Info, že neprebieha pridávanie položky do Billu
            }
        }

        /// <summary>
        /// Sets the amount on a worker thread. On success it waits 300 ms on the main thread and
        /// then navigates back through the navigation service with true; on failure it alerts.
        /// Exceptions are logged and the task still completes normally.
        /// </summary>
        Task z_BillItemEditAmount(cls_BillOpenItem u_BillOpenItem, decimal u_Amount)
        {
            return Task.Run(() =>
            {
                try
                {
                    ZalvonoException myEx = ZalvonoException.GetDefault();

                    //Prips nové množstvo
                    myEx = _AppEngine.RunTimeData.BillFeatures.BillItemAmountSet(u_BillOpenItem, u_Amount);
                    if (!myEx.Result)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                        });
                    }
                    else
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await Task.Delay(300);
                            await _AppEngine.GARVETRANavigation.GoBack(true);
                        });
                    }


                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - z_BillItemEditAmount: {ex.Message}.");
                }

                return;
            });
        }
        /// <summary>
        /// Runs on a worker thread and raises the busy flag there, clearing it in finally. The line
        /// for the selected card's IDNum is looked up first and only a found line is deleted, with
        /// true passed to BillItemDelete; the selected card is refreshed after both outcomes unless
        /// an exception occurs.
        /// </summary>
        Task z_BillItemDelete()
        {
            return Task.Run(() =>
            {
                try
                {
                    //Prv si vytvor exception parameter
                    ZalvonoException myEx = ZalvonoException.GetDefault();

                    z_PopupMenuClose();    //zatvor popup load, pretože pokračuje dialógové okno

                    IsRunning = true;

                    //Vyhľadanie danej položky v BillOpen
                    cls_BillOpenItem tmp_BillOpenItem = null;
                    myEx = _AppEngine.RunTimeData.BillFeatures.BillOpen.GetBillOpenItemNotSend(_AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.IDNum, ref tmp_BillOpenItem);
                    if (!myEx.Result)
                    {
                        // Same result handling as the edit command: 9170 maps to the localized
                        // not-found text, anything else shows the result message.
                        if (myEx.ErrNumber == 9170)
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillItemDeleteFromEMenu_NotFound, "OK");
                            });
                        }
                        else
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                            });
                        }
                    }
                    else
                    {
                        //Finálne zmazávanie danej položky z Billu
                        myEx = _AppEngine.RunTimeData.BillFeatures.BillItemDelete(true, tmp_BillOpenItem);
                        if (!myEx.Result)
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                            });
                        }
                    }

                    _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.RefreshUI();
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - z_BillItemDelete: {ex.Message}.");
                }
                finally
                {
                    IsRunning = false;  //Info, že neprebieha delete
                }
            });
        }

        /// <summary>
        /// Returns straight to the tabbed page rather than one level back, with None as the page
        /// number.
        /// </summary>
        public async Task GoBack()
        {
            try
            {
                //Skus sa vrátiť rovno na tabbed page
                await _AppEngine.GARVETRANavigation.PopToTabbedPage(AppNavigation.enm_GARVETRA_PageNumbers.None, false);
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - GoBack: {ex.Message}.");
            }
        }
        /// <summary>
        /// The lookup and Dismiss are queued to the main thread, so this returns before the popup
        /// closes, and a missing popup is skipped. The edit command calls it at its start and again
        /// on cancel; the delete path calls it before its lookup.
        /// </summary>
        private void z_PopupMenuClose()
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    Syncfusion.XForms.PopupLayout.SfPopupLayout tmp_Control = _Page.FindByName("fro_Popup_Items_LongPress") as Syncfusion.XForms.PopupLayout.SfPopupLayout;
                    if (tmp_Control != null) tmp_Control.Dismiss();
                });
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - z_PopupMenuClose: {ex.Message}.");
            }
        }

        /// <summary>
        /// Notifies only the two header names, which are read live from run-time data.
        /// </summary>
        public void RefreshUI()
        {
            try
            {
                //Tu je Zoznam properties ktoré ideš refreshovať

                OnPropertyChanged(nameof(StockCardName));
                OnPropertyChanged(nameof(ActiveBillName));
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - RefreshUI: {ex.Message}.");
            }
        }
        #endregion PRIVATE METHODS
    }
}
