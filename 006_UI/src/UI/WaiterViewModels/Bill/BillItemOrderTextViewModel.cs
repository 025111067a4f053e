/*
 * Lets the user build the printer notice for one open bill item by tapping predefined
 * specification texts, then writes that notice back to the item. At construction the list is
 * filled from the selected stock card's own specifications or, if it has none, from the shared
 * order printer texts. IsStockCardSpecifications records which source was used, and add and delete
 * then persist to that same source. Tapped texts are appended to OrderText, and the OK command
 * stores OrderText on the selected bill item and closes the page. The async commands run on the
 * thread pool, share the IsRunning flag, and marshal collection edits and dialogs to the main
 * thread.
 */
using Solletia.Basic;
using Solletia.Basic.Exceptions;
using GARVETRA.AppEngine;
using GARVETRA.Messages.Common.FoodMenu;
using GARVETRA.Resources.Language;
using GARVETRA.UI;
using CommunityToolkit.Mvvm.Messaging;
using Syncfusion.XForms.PopupLayout;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GARVETRA.UI.WaiterViewModels.Bill
{
    public class BillItemOrderTextViewModel : BaseViewModel
    {
        #region CONNCTS, VARS, PROPS, ...
        private const string CONST_ClassName = "BillItemOrderTextViewModel";
        #region Commands

        private System.Windows.Input.ICommand _BackCommand;
        public System.Windows.Input.ICommand BackCommand { get => _BackCommand; private set => SetProperty(ref _BackCommand, value); }

        private System.Windows.Input.ICommand _SpecificationTextTouchUpCommand;
        public System.Windows.Input.ICommand SpecificationTextTouchUpCommand { get => _SpecificationTextTouchUpCommand; private set => SetProperty(ref _SpecificationTextTouchUpCommand, value); }

        private System.Windows.Input.ICommand _OKButtonTouchUpCommand;
        public System.Windows.Input.ICommand OKButtonTouchUpCommand { get => _OKButtonTouchUpCommand; private set => SetProperty(ref _OKButtonTouchUpCommand, value); }

        private System.Windows.Input.ICommand _ClearButtonTouchUpCommand;
        public System.Windows.Input.ICommand ClearButtonTouchUpCommand { get => _ClearButtonTouchUpCommand; private set => SetProperty(ref _ClearButtonTouchUpCommand, value); }

        private System.Windows.Input.ICommand _NewOrderTextCommand;
        public System.Windows.Input.ICommand NewOrderTextCommand { get => _NewOrderTextCommand; private set => SetProperty(ref _NewOrderTextCommand, value); }

        private System.Windows.Input.ICommand _SaveNewOrderTextCommand;
        public System.Windows.Input.ICommand SaveNewOrderTextCommand { get => _SaveNewOrderTextCommand; private set => SetProperty(ref _SaveNewOrderTextCommand, value); }

        private System.Windows.Input.ICommand _DeleteOrderTextCommand;
        public System.Windows.Input.ICommand DeleteOrderTextCommand { get => _DeleteOrderTextCommand; private set => SetProperty(ref _DeleteOrderTextCommand, value); }
        #endregion

        /// <summary>
        /// Page that hosts this view model; it is used for navigating back, for dialogs, and for
        /// finding the new-text popup by its name.
        /// </summary>
        private Xamarin.Forms.ContentPage _Page;
        #region Props
        /// <summary>
        /// List bound to the UI; in stock card mode its full contents, in order, are what gets
        /// persisted, because the whole array is written back.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<string> prp_Specifications;
        private string prp_OrderText;
        /// <summary>
        /// Backing field of IsStockCardSpecifications; it stays false unless
        /// z_CreateSpecificationsList finds stock card specifications.
        /// </summary>
        private bool prp_IsSpecificationModeEnabled;
        /// <summary>
        /// Text typed into the new-text popup; it is cleared only after a successful save.
        /// </summary>
        private string prp_NewOrderText;

        #endregion

        #endregion

        #region Constructors, Init, ...
        public BillItemOrderTextViewModel(Xamarin.Forms.ContentPage u_Page, AppEngine.AppEngine u_AppEngine) :
            base(u_AppEngine, CONST_ClassName)
        {
            try
            {

                #region  Props, ...
                _Page = u_Page;
                InitializeCommands();
                // The collection must exist before z_CreateSpecificationsList adds to it;
                // otherwise Add throws and the load ends up only being logged.
                this.prp_Specifications = new System.Collections.ObjectModel.ObservableCollection<string>();
                z_CreateSpecificationsList();
                #endregion

            }
            catch (Exception myE)
            {
                // A failure is only logged; the view model is still returned and may have an empty
                // or partial list.
                _AppEngine.TrackError(myE, System.Diagnostics.TraceEventType.Error, 3, CONST_ClassName + " BillItemOrderTextViewModel - Constructor: " + myE.Message + ".", true);
            }
        }
        #endregion

        #region Proporties
        public System.Collections.ObjectModel.ObservableCollection<string> Specifications
        {
            get => prp_Specifications;
            set
            {
                // Reference comparison: assigning the same collection instance raises no change
                // notification.
                if (Equals(Specifications, value))
                    return;

                prp_Specifications = value;
                OnPropertyChanged("Specifications");
            }
        }

        public string OrderText
        {
            get => prp_OrderText;
            set
            {
                if (prp_OrderText == value)
                    return;

                prp_OrderText = value;
                OnPropertyChanged("OrderText");
            }
        }

        /// <summary>
        /// Read from the currently selected stock card on every get; no change notification is ever
        /// raised for this property.
        /// </summary>
        public string SelectedItem_Name => _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.Name;

        /// <summary>
        /// True when the list came from the selected stock card and is saved through
        /// StockCards_Update_Specifications; false when it came from the cash register printer
        /// texts and is saved through the CashRegister_* calls.
        /// </summary>
        public bool IsStockCardSpecifications
        {
            get => prp_IsSpecificationModeEnabled;
            set
            {
                if (prp_IsSpecificationModeEnabled == value)
                    return;

                prp_IsSpecificationModeEnabled = value;
                OnPropertyChanged("IsStockCardSpecifications");
            }
        }

        public string NewOrderText
        {
            get => prp_NewOrderText;
            set
            {
                if (prp_NewOrderText == value)
                    return;

                prp_NewOrderText = value;
                OnPropertyChanged("NewOrderText");
            }
        }

        #endregion

        private void InitializeCommands()
        {
            // Pops the page without animation.
            BackCommand = new Command(async () => { await _Page.Navigation.PopAsync(false); });
            // The command parameter is the tapped specification text.
            SpecificationTextTouchUpCommand = new Command<string>(async (a) => { await z_SpecificationTouchDown(a); });
            OKButtonTouchUpCommand = new Command<object>(async (a) => { await z_OKButtonTouchUp(); });
            // Clear only empties OrderText; nothing is stored on the bill item until OK.
            ClearButtonTouchUpCommand = new Command<object>((a) => { OrderText = string.Empty; });
            NewOrderTextCommand = new Command<object>(async (a) => { await OpenNewTextPopup(); });
            SaveNewOrderTextCommand = new Command<object>(async (a) => { await SaveNewOrderText(); });
            DeleteOrderTextCommand = new Command<string>(async (a) => { await DeleteOrderText(a); });
        }

        /// <summary>
        /// Passes the current OrderText, the tapped text, the separator ", " and true to
        /// StringApendValue and stores the result. There is no IsRunning guard here, and the setter
        /// runs on a thread-pool thread, so PropertyChanged is raised from there.
        /// </summary>
        private Task z_SpecificationTouchDown(string u_OrderPrinterText) => Task.Run(() =>
        {
            try
            {
                ZalvonoException myEx = ZalvonoException.GetDefault();
                OrderText = Strings.StringApendValue(OrderText, u_OrderPrinterText, ", ", true);
            }
            catch (Exception myE)
            {
                _AppEngine.TrackError(myE, System.Diagnostics.TraceEventType.Error, 3, CONST_ClassName + " - z_BillTextemTouchDown: " + myE.Message + ".", true);
            }
        });

        /// <summary>
        /// IsRunning is checked here but only set inside the task, so this guard ignores a tap that
        /// arrives while an earlier OK is still running.
        /// </summary>
        private async Task z_OKButtonTouchUp()
        {
            if (IsRunning)
                return;

            await Task.Run(async () =>
           {
               try
               {
                   ZalvonoException myEx = ZalvonoException.GetDefault();
                   IsRunning = true;

                   // Without a selected bill item the text is discarded, but the list refresh,
                   // navigation back and message still happen.
                   if (_AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected != null)
                   {
                       _AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected.PrinterOrderNotice = OrderText;
                       _AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected.RefreshUI();
                   }

                   // Asks the navigation layer to refresh the open-items list so the new notice is
                   // shown there.
                   _AppEngine.GARVETRANavigation.OnUserAction(new AppEngine.AppNavigation.cls_UserActionEventArgs(AppEngine.AppNavigation.cls_UserActionEventArgs.enm_UserAction.BillOpenItemsRefreshListView, null));

                   await Task.Delay(0);

                   // Popping must run on the main thread; it is only queued, so the message below
                   // may be sent before the page is gone.
                   Device.BeginInvokeOnMainThread(async () =>
                   {
                       await Xamarin.Forms.Application.Current.MainPage.Navigation.PopAsync();
                   });

                   // Broadcasts a SpecificationSelectedMessage with a null payload to recipients
                   // registered on the default weak-reference messenger.
                   WeakReferenceMessenger.Default.Send(new SpecificationSelectedMessage(null));

               }
               catch (Exception myE)
               {
                   _AppEngine.TrackError(myE, System.Diagnostics.TraceEventType.Error, 3, CONST_ClassName + " - z_OKButtonTouchUp: " + myE.Message + ".", true);
               }
               finally
               {
                   // Reset in finally so that an exception cannot leave the other commands
                   // blocked.
                   IsRunning = false;
               }
           });
        }

        /// <summary>
        /// Removes one specification text from the list and from its backing store, choosing the
        /// store by IsStockCardSpecifications.
        /// </summary>
        private async Task DeleteOrderText(string u_OrderText)
        {
            if (IsRunning)
                return;

            await Task.Run(async () =>
            {
                try
                {
                    ZalvonoException myEx = ZalvonoException.GetDefault();
                    IsRunning = true;

                    // Printer-text mode deletes from the store first and changes the list only on
                    // success, so a failure leaves the list untouched.
                    if (IsStockCardSpecifications == false)
                    {
                        myEx = _AppEngine.RunTimeData.StockCardsFeatures.CashRegister_Delete_PrinterText(u_OrderText);

                        if (myEx.Result == false)
                            Device.BeginInvokeOnMainThread(async () => await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(AppResources.lbl_GARVETRA, myEx.Message, "OK"));
                        else
                            await Device.InvokeOnMainThreadAsync(() => Specifications.Remove(u_OrderText));
                    }
                    else
                    {
                        // Stock card mode edits the list first because the remaining list is the
                        // array that gets saved. On failure the text is added back at the end
                        // rather than at its former position.
                        await Device.InvokeOnMainThreadAsync(() => Specifications.Remove(u_OrderText));
                        myEx = _AppEngine.RunTimeData.StockCardsFeatures.StockCards_Update_Specifications
                            (
                                _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.IDNum_Stock,
                                _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.IDNum,
                                Specifications.ToArray()
                            );

                        if (myEx.Result == false)
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(AppResources.lbl_GARVETRA, myEx.Message, "OK");
                                Specifications.Add(u_OrderText);
                            });

                    }

                    await Task.Delay(0);

                }
                catch (Exception myE)
                {
                    _AppEngine.TrackError(myE, System.Diagnostics.TraceEventType.Error, 3, CONST_ClassName + " - DeleteOrderText: " + myE.Message + ".", true);
                }
                finally
                {
                    IsRunning = false;
                }
            });
        }

        /// <summary>
        /// Shows the popup found on the page under the name fro_Popup_OrderPage_NewText, queued on
        /// the main thread.
        /// </summary>
        private async Task OpenNewTextPopup()
        {
            if (IsRunning)
                return;

            await Task.Run(async () =>
            {
                try
                {
                    SfPopupLayout tmp_Popup = _Page.FindByName("fro_Popup_OrderPage_NewText") as SfPopupLayout;

                    await Task.Delay(0);

                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await Task.Delay(0);
                        tmp_Popup.Show(false);
                    });
                }
                catch (Exception myE)
                {
                    _AppEngine.TrackError(myE, System.Diagnostics.TraceEventType.Error, 3, CONST_ClassName + " - OpenNewTextPopup: " + myE.Message + ".", true);
                }
                finally
                {
                    IsRunning = false;
                }
            });
        }

        /// <summary>
        /// Adds NewOrderText as a specification after a case-insensitive duplicate check, persists
        /// it to the store chosen by IsStockCardSpecifications, then closes the popup.
        /// </summary>
        private async Task SaveNewOrderText()
        {
            if (IsRunning)
                return;

            await Task.Run(async () =>
            {
                try
                {
                    ZalvonoException myEx = ZalvonoException.GetDefault();
                    IsRunning = true;

                    // Both sides are lowercased, so "Spicy" and "spicy" count as duplicates; a
                    // null Specifications is treated as empty.
                    foreach (string tmp_String in Specifications ?? Enumerable.Empty<string>())
                        if (tmp_String.ToLower() == NewOrderText.ToLower())
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await _Page.DisplayAlert("GARVETRA", "Špecifikácia '" + NewOrderText + "' už existuje v zozname špecifikácií. Zvoľte iný názov.", "OK");
                            });
                            // This returns only from the task lambda, so finally still resets
                            // IsRunning. The popup stays open so the user can pick another name.
                            return;
                        }

                    if (IsStockCardSpecifications == false)
                    {
                        // Printer-text mode persists first and adds to the list only on success.
                        myEx = _AppEngine.RunTimeData.StockCardsFeatures.CashRegister_Add_PrinterText(NewOrderText);

                        if (myEx.Result == false)
                            Device.BeginInvokeOnMainThread(async () => await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(AppResources.lbl_GARVETRA, myEx.Message, "OK"));
                        else
                        {
                            await Device.InvokeOnMainThreadAsync(() => Specifications.Add(NewOrderText));
                            // Because the text is cleared only on success, the text typed before a
                            // failed save is still there the next time the popup opens.
                            NewOrderText = string.Empty;
                        }
                    }
                    else
                    {
                        // Stock card mode adds first because the full list, including the new
                        // text, is the array that gets saved; on failure the text is removed again
                        // on the main thread.
                        await Device.InvokeOnMainThreadAsync(() => Specifications.Add(NewOrderText));
                        myEx = _AppEngine.RunTimeData.StockCardsFeatures.StockCards_Update_Specifications
                            (
                                _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.IDNum_Stock,
                                _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.IDNum,
                                Specifications.ToArray()
                            );

                        if (myEx.Result == false)
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(AppResources.lbl_GARVETRA, myEx.Message, "OK");
                                Specifications.Remove(NewOrderText);
                            });
                        else
                            NewOrderText = string.Empty;
                    }

                    // The popup is dismissed after either outcome of the save; the
                    // null-conditional skips this when no popup is found.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        (_Page.FindByName("fro_Popup_OrderPage_NewText") as SfPopupLayout)?.Dismiss();
                    });


                    await Task.Delay(0);
                }
                catch (Exception myE)
                {
                    _AppEngine.TrackError(myE, System.Diagnostics.TraceEventType.Error, 3, CONST_ClassName + " - OpenNewTextPopup: " + myE.Message + ".", true);
                }
                finally
                {
                    IsRunning = false;
                }
            });
        }

        /// <summary>
        /// Fills Specifications once, at construction. For example, eMenuSpecifications of ["A",
        /// "B"] gives those two entries and stock card mode. A null or empty array falls back to
        /// the printer texts and printer-text mode. If both sources are missing, the list stays
        /// empty and the mode stays false.
        /// </summary>
        private void z_CreateSpecificationsList()
        {
            try
            {
                if (_AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.eMenuSpecifications?.Length > 0)
                {
                    foreach (string tmp_Item in _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.eMenuSpecifications)
                        Specifications.Add(tmp_Item);

                    IsStockCardSpecifications = true;
                }
                else if (_AppEngine.RunTimeData.OrderPrinterTextsFeatures.Items != null)
                {

                    foreach (GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses.OrderPrinterTextsFeatures.cls_OrderPrinterText tmp_Item in _AppEngine.RunTimeData.OrderPrinterTextsFeatures.Items ??
                        Enumerable.Empty<GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses.OrderPrinterTextsFeatures.cls_OrderPrinterText>())
                        Specifications.Add(tmp_Item.Text);

                    IsStockCardSpecifications = false;
                }

                // Editing starts from the notice already saved on the selected bill item, so taps
                // append to it rather than replacing it.
                if (_AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected != null)
                    OrderText = _AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected.PrinterOrderNotice;

            }
            catch (Exception myE)
            {
                _AppEngine.TrackError(myE, System.Diagnostics.TraceEventType.Error, 3, CONST_ClassName + " - z_CreateSpecificationsList: " + myE.Message + ".", true);
            }
        }

    }


}
