/*
 * Backs a page that lists stock cards for adding food to the open bill. A tap adds one unit of the
 * tapped card through the app engine, leaves the page and broadcasts a FoodSelectedMessage. A long
 * press stores the card as the engine's selected stock card and shows a popup found on the page by
 * name. That popup's edit and delete commands look up the open bill's item for the selected card,
 * then change its amount or remove it, and refresh the card. Each engine call returns a result
 * object, and when it reports failure its message is shown as an alert on the UI thread.
 */
using System;
using System.Windows.Input;
using Solletia.Basic.Exceptions;
using Xamarin.Forms;
using GARVETRA.Messages.Common;
using GARVETRA.Resources.Language;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;
using Syncfusion.XForms.PopupLayout;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Messaging;
using GARVETRA.Messages.Common.FoodMenu;
using System.Diagnostics;

namespace GARVETRA.UI.WaiterViewModels.FoodMenu
{
    public class WaiterFoodMenuSelectViewModel : BaseViewModel
    {
        /// <summary>
        /// Prefix for every message passed to TrackError, and also handed to the base constructor.
        /// </summary>
        private const string CONST_ClassName = "WaiterFoodMenuSelectViewModel";

        private ICommand _BackCommand;
        public ICommand BackCommand { get => _BackCommand; private set { SetProperty(ref _BackCommand, value); } }
        private ICommand _MenuItemTouchUpCommand;
        public ICommand MenuItemTouchUpCommand { get => _MenuItemTouchUpCommand; set { SetProperty(ref _MenuItemTouchUpCommand, value); } }
        private ICommand _MenuItemLongPressCommand;
        public ICommand MenuItemLongPressCommand { get => _MenuItemLongPressCommand; set { SetProperty(ref _MenuItemLongPressCommand, value); } }

        private ICommand _PopupEditAmountCommand;
        public ICommand PopupEditAmountCommand { get => _PopupEditAmountCommand; private set { SetProperty(ref _PopupEditAmountCommand, value); } }
        private ICommand _PopupDeleteAmountCommand;
        public ICommand PopupDeleteAmountCommand { get => _PopupDeleteAmountCommand; set { SetProperty(ref _PopupDeleteAmountCommand, value); } }

        /// <summary>
        /// Used for navigation, alerts, the amount prompt and finding the long-press popup by its
        /// x:Name, so the page must define an SfPopupLayout named fro_Popup_Items_LongPress.
        /// </summary>
        private ContentPage _Page;

        /// <summary>
        /// Errors here are logged and not rethrown, so a failure in InitializeCommands leaves
        /// commands null instead of failing page creation.
        /// </summary>
        public WaiterFoodMenuSelectViewModel(ContentPage u_Page, GARVETRA.AppEngine.AppEngine u_AppEngine) : base(u_AppEngine, CONST_ClassName)
        {
            try
            {
                _Page = u_Page;
                InitializeCommands();
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - Constructor: {1}.", CONST_ClassName, ex.Message));
            }
        }

        /// <summary>
        /// Read from the engine on every get, so the binding only sees a new value after RefreshUI
        /// raises PropertyChanged; the same holds for ActiveBillName.
        /// </summary>
        public string StockCardName
        {
            get
            {
                return _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.Name;
            }
        }
        public string ActiveBillName
        {
            get
            {
                return _AppEngine.RunTimeData.BillFeatures.BillOpen.Show_Name;
            }
        }

        /// <summary>
        /// Builds the commands once; the two stock-card commands expect the binding to pass a
        /// cls_StockCard as the command parameter.
        /// </summary>
        private void InitializeCommands()
        {
            // Pops this page's own navigation stack, while the tap handler pops
            // Application.Current.MainPage instead.
            BackCommand = new Command(async () =>
            {
                await _Page.Navigation.PopAsync();
            });


            // The async lambdas are not awaited by the command, so the handlers catch and log
            // their own exceptions.
            MenuItemTouchUpCommand = new Command<cls_StockCard>(async (u_StockCard) =>
            {
                await MenuItemTouchUp(u_StockCard);
            });

            MenuItemLongPressCommand = new Command<cls_StockCard>(async (u_StockCard) =>
            {
                await MenuItemLongPress(u_StockCard);
            });

            // Edit flow: dismiss the popup, find the bill item for the selected card, prompt for
            // an amount, then set it. The early returns still pass through finally, so IsRunning
            // is cleared on every exit.
            PopupEditAmountCommand = new Command(async () =>
            {
                try
                {
                    // Pohľad
                    z_PopupMenuClose();
                    IsRunning = true;

                    // Exception
                    ZalvonoException myEx = null;
                    myEx = ZalvonoException.GetDefault();

                    // Načítam si BillOpenItem podľa zvoleného SotckCardItem
                    cls_BillOpenItem tmp_BillOpenItem = null;
                    // tmp_BillOpenItem is filled by ref, keyed on the selected card's IDNum; the
                    // result object, not the ref value, decides whether the lookup succeeded.
                    myEx = _AppEngine.RunTimeData.BillFeatures.BillOpen.GetBillOpenItemNotSend(_AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.IDNum, ref tmp_BillOpenItem);
                    if (!myEx.Result)
                    {
                        // Error number 9170 is shown with the localized message from AppResources;
                        // any other failure shows the engine's own message.
                        if (myEx.ErrNumber == 9170)
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillItemDeleteFromEMenu_NotFound, "OK");
                            });
                            return;
                        }
                        else
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                            });
                            return;
                        }
                    }

                    // Vyzvem na zadanie množstva
                    string tmpAmount = await _Page.DisplayPromptAsync(AppResources.inputBox_BillItem_EnterAmount_Title, AppResources.inputBox_BillItem_EnterAmount_Text, "OK", AppResources.msgBox_Close, null, 10, Keyboard.Numeric, string.Empty);
                    // The prompt takes at most 10 characters on a numeric keyboard; a null reply
                    // means the cancel button was pressed, so nothing is edited.
                    if (tmpAmount == null)
                    {
                        z_PopupMenuClose();
                        return;
                    }
                    // The check runs before ValDec, so only text that IsNumeric accepts reaches
                    // the amount setter.
                    if (!Solletia.Basic.Numerics.IsNumeric(tmpAmount))
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", $"Zadaná hodnota '{tmpAmount}' nie je číslo.", "OK");
                        });
                        return;
                    }

                    // Upravím množstvo
                    await z_BillItemEditAmount(tmp_BillOpenItem, Solletia.Basic.Numerics.ValDec(tmpAmount));
                    // Runs after the amount task has finished setting the amount, so the card's UI
                    // reflects the updated bill.
                    _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.RefreshUI();

                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - PopupEditAmountCommand: {1}.", CONST_ClassName, ex.Message));
                }
                finally
                {
                    IsRunning = false;
                }
            });

            // The delete flow handles popup closing and IsRunning inside z_BillItemDelete.
            PopupDeleteAmountCommand = new Command(async () =>
            {
                await z_BillItemDelete();
            });
        }

        /// <summary>
        /// Adds exactly one unit of the tapped card per tap; IsRunning drops taps that arrive while
        /// an earlier tap is still being handled.
        /// </summary>
        private async Task MenuItemTouchUp(cls_StockCard u_StockCard)
        {
            if (IsRunning)
                return;

            IsRunning = true;
            try
            {
                // Exception
                ZalvonoException myEx = null;
                myEx = ZalvonoException.GetDefault();

                // BillOpen, nemam aktivnu uctenku
                if (string.IsNullOrWhiteSpace(_AppEngine.RunTimeData.BillFeatures?.BillOpen.Name))
                {
                    // A null or blank open-bill name counts as no active bill, and the tap stops
                    // before anything is added.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillItemAdd_NoActiveBill, "OK");
                    });
                    return;
                }

                // BillOpen, pridanie polozky
                myEx = _AppEngine.RunTimeData.BillFeatures.BillItemAdd(u_StockCard, 1, true);
                // On failure the engine's message is shown and nothing is navigated or broadcast.
                if (!myEx.Result)
                {
                    IsRunning = false;
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                    });
                    return;
                }

                // Podvrzdim a spravim NAV spat
                await Task.Delay(300);
                // After the 300 ms pause the pop is posted to the UI thread rather than awaited,
                // so the message below is sent without waiting for the pop to finish.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Application.Current.MainPage.Navigation.PopAsync();
                });

                // Posielam správu s výberom
                WeakReferenceMessenger.Default.Send(new FoodSelectedMessage(u_StockCard));
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - MenuItemTouchUp: {1}.", CONST_ClassName, ex.Message));
            }
            finally
            {
                // Cleared on every exit, including the early returns above.
                IsRunning = false;
            }
        }

        /// <summary>
        /// Records the pressed card as the engine-wide selected stock card, which the popup's edit
        /// and delete commands and StockCardName later read, then shows the popup on the UI thread.
        /// </summary>
        private async Task MenuItemLongPress(cls_StockCard u_StockCard)
        {
            try
            {
                // Exception
                ZalvonoException myEx = null;
                myEx = ZalvonoException.GetDefault();

                // Zobrazim PopupMenu a nastavim Commandy
                _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected = u_StockCard;
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // The popup is looked up by name on each long press rather than kept in a
                    // field.
                    SfPopupLayout myPopup = _Page.FindByName("fro_Popup_Items_LongPress") as SfPopupLayout;
                    myPopup.Show(false);
                    await Task.Delay(0);
                });

                await Task.Delay(0);

            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - MenuItemLongPress: {1}.", CONST_ClassName, ex.Message));
            }
            finally
            {
                IsRunning = false;
            }
        }

        /// <summary>
        /// Sets the amount on a thread-pool thread and posts alerts and navigation back to the UI
        /// thread. The returned task completes once the amount is set; on success the engine
        /// navigates back about 300 ms later, after the caller has already continued.
        /// </summary>
        private Task z_BillItemEditAmount(cls_BillOpenItem u_BillOpenItem, decimal u_Amount)
        {
            return Task.Run(() =>
            {
                try
                {
                    ZalvonoException myEx = null;
                    myEx = ZalvonoException.GetDefault();

                    // Nastavim mnozstvo polozky
                    myEx = _AppEngine.RunTimeData.BillFeatures.BillItemAmountSet(u_BillOpenItem, u_Amount);

                    // Meldujem chyby a chodim spat
                    if (!myEx.Result)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                        });
                        return;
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
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - z_BillItemEditAmount: {1}.", CONST_ClassName, ex.Message));
                }
            });
        }
        /// <summary>
        /// Removes the bill item matching the selected card on a thread-pool thread. A failed
        /// lookup skips the delete, but either way the selected card is refreshed at the end and
        /// IsRunning is cleared in finally.
        /// </summary>
        private Task z_BillItemDelete()
        {
            return Task.Run(() =>
            {
                try
                {
                    ZalvonoException myEx = null;
                    myEx = ZalvonoException.GetDefault();

                    // Pohľad
                    z_PopupMenuClose();
                    IsRunning = true;

                    // Nacitam billItem podla moze poctu v stockCardse
                    cls_BillOpenItem tmp_BillOpenItem = null;
                    // Same lookup as the edit command: the selected card's IDNum keys the bill
                    // item returned by ref.
                    myEx = _AppEngine.RunTimeData.BillFeatures.BillOpen.GetBillOpenItemNotSend(_AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.IDNum, ref tmp_BillOpenItem);
                    if (!myEx.Result)
                    {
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
                        // Odstranim polozku
                        myEx = _AppEngine.RunTimeData.BillFeatures.BillItemDelete(true, tmp_BillOpenItem);
                        if (!myEx.Result)
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                            });
                        }
                    }

                    // Refreshnem konkretnu polozku v StockCardse
                    _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.RefreshUI();

                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - z_BillItemDelete: {1}.", CONST_ClassName, ex.Message));
                }
                finally
                {
                    IsRunning = false;
                }
            });
        }

        /// <summary>
        /// Dismisses the long-press popup on the UI thread, and does nothing when the page has no
        /// SfPopupLayout under that name.
        /// </summary>
        private void z_PopupMenuClose()
        {
            try
            {
                // The try only covers posting this action; an exception thrown inside it is not
                // caught here.
                Device.BeginInvokeOnMainThread(() =>
                {
                    SfPopupLayout myPopup = _Page.FindByName("fro_Popup_Items_LongPress") as SfPopupLayout;
                    if (myPopup != null)
                    {
                        myPopup.Dismiss();
                    }
                });
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - z_PopupMenuClose: {1}.", CONST_ClassName, ex.Message));
            }
        }

        /// <summary>
        /// Raises PropertyChanged for both computed properties so bindings re-read the engine
        /// state; call it after the selected card or the open bill changes.
        /// </summary>
        public void RefreshUI()
        {
            try
            {
                OnPropertyChanged("StockCardName");
                OnPropertyChanged("ActiveBillName");
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - RefreshUI: {1}.", CONST_ClassName, ex.Message));
            }
        }
    }
}
