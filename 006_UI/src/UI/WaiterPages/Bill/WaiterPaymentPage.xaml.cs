/*
 * Code-behind for the waiter bill payment page, which binds the page to a WaiterPaymentViewModel
 * created in the constructor and forwards user input to it. Each time the page appears, it shows
 * or hides the hotel accounts tab depending on whether that payment type exists. It also syncs the
 * open bill into the view model and fills the payment type list once. Entry focus, unfocus and
 * completion events commit tender amounts and the total with tip. An NFC handler looks up hotel
 * accounts by tag serial number. Dispose releases the view model, the control references and the
 * NFC subscription.
 */
using Solletia.Basic.Exceptions;
using GARVETRA.AppEngine;
using static GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses.HotelAccountsFeatures;
using GARVETRA.Interfaces.Message;
using GARVETRA.Resources.Language;
using GARVETRA.UI.WaiterViewModels.Bill;
using Plugin.NFC;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Xamarin.Forms;
using static GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses.PaymentTypesFeatures.cls_PaymentType;

namespace GARVETRA.UI.WaiterPages.Bill
{
    public partial class WaiterPaymentPage : ContentPage, IDisposable
    {
        #region Constant(s)

        /// <summary>
        /// Constant class
        /// </summary>
        private const string CONST_ClassName = "WaiterPaymentPage";

        #endregion Constant(s)

        #region Private variable(s)

        /// <summary>
        /// BillPaymentViewModel
        /// </summary>
        private WaiterPaymentViewModel _BillPaymentViewModel;

        /// <summary>
        /// Glob application properties
        /// </summary>
        private GARVETRA.AppEngine.AppEngine _AppEngine;

        /// <summary>
        /// NFCIsMapped
        /// </summary>
        private bool tmp_NFCIsMapped;

        /// <summary>
        /// To detect redundant calls
        /// </summary>
        private bool disposedValue;

        #endregion Private variable(s)

        #region Construktor

        /// <summary>
        /// Construkor
        /// </summary>
        /// <param name="u_AppEngine"></param>
        public WaiterPaymentPage(GARVETRA.AppEngine.AppEngine u_AppEngine)
        {
            try
            {
                // This function loads graphic components
                InitializeComponent();

                // Prepare page properties
                _AppEngine = u_AppEngine;

                // Prepare page ViewModel
                _BillPaymentViewModel = new WaiterPaymentViewModel(this, u_AppEngine);

                // Init BindingContext
                this.BindingContext = _BillPaymentViewModel;
            }
            catch (Exception error)
            {
                // Constructor errors are logged rather than rethrown, so a failure here leaves the
                // page without a view model or binding context.
                _AppEngine.TrackError(error, TraceEventType.Error, 3, $"{CONST_ClassName} - Constructor: {error.Message}.");
            }
        }

        #endregion Construktor

        #region Override functions

        /// <summary>
        /// OnAppearing
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The hotel accounts tab is visible only when the payment types include a HotelAccount
            // entry, and this is re-evaluated on every appearance.
            try
            {
                // Check if customer cant pay in hotel accounts
                if (_AppEngine.RunTimeData.PaymentTypesFeatures.GetPaymentType(enm_BillRegisterType.HotelAccount) == null) 
                {
                    // Hide HotelAccount tag house
                    fro_TabView_Tab_HotelAccounts.IsVisible = false;
                }
                else
                {
                    // Unhide HotelAccount tag house
                    fro_TabView_Tab_HotelAccounts.IsVisible = true;
                }

                if (_BillPaymentViewModel.BillOpen != null && _BillPaymentViewModel.BillOpen.IDNum != _AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum)
                    fro_TabView_Main.SelectedIndex = 0;

                _BillPaymentViewModel.BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;

                // This must follow the BillOpen assignment so the page objects are prepared for
                // the current bill.
                _BillPaymentViewModel.PreparePageObjectsForBillRegister();

                // The list is filled only while its ItemsSource is still null, so later
                // appearances keep the first list. The call is not awaited, so the assignment
                // lands later on the main thread.
                if (_AppEngine.RunTimeData.PaymentTypesFeatures.Items != null && fro_ListView_PaymentTypes.ItemsSource == null)
                    z_PaymentTypesSet();
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3,
                    "BillPaymentPage - " + ex.Message + ".");
            }
        }

        #endregion Override functions

        #region Entry funkcie

        /// <summary>
        /// If Entry is focused, select all text
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void EntryFocused(object sender, FocusEventArgs e)
        {
            try
            {
                if (sender is Entry l_Entry)
                {
                    // The text is captured now so the selection length matches the text at focus
                    // time, even though selecting runs later on the main thread.
                    var l_Bridge = l_Entry.Text;

                    if (!String.IsNullOrEmpty(l_Bridge))
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            // Placing the cursor at 0 and selecting the full length selects all
                            // text, so typing replaces the old amount.
                            l_Entry.CursorPosition = 0;

                            l_Entry.SelectionLength = l_Bridge.Length;

                            await Task.Delay(0);

                            return;
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3,
                    "EntryFocused - " + ex.Message + ".");
            }
        }

        /// <summary>
        /// Entry Unfocused
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EntryUnfocused(object sender, FocusEventArgs e)
        {
            try
            {
                // Leaving a field counts as completing it, so an amount is committed even when the
                // user never presses Enter.
                if (sender is Entry)
                    EntryCompleted(sender, e);
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3,
                    "EntryUnfocused - " + ex.Message + ".");
            }
        }

        /// <summary>
        /// Entry Completed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void EntryCompleted(object sender, EventArgs e)
        {
            try
            {
                if (sender != null && sender is Entry l_Entry)
                {
                    // Each of the three tender entries is identified by its StyleId and passes its
                    // own code string to UpdateTender. Any other entry is ignored.
                    switch (l_Entry.StyleId)
                    {
                        case "fro_CashValue":

                            _BillPaymentViewModel.UpdateTender("1", l_Entry.Text);

                            break;

                        case "fro_StationeryValue":

                            _BillPaymentViewModel.UpdateTender("2", l_Entry.Text);

                            break;

                        case "fro_PaymentCardValue":

                            _BillPaymentViewModel.UpdateTender("3", l_Entry.Text);

                            break;

                        default:

                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3,
                    "EntryCompleted - " + ex.Message + ".");
            }
        }

        /// <summary>
        /// fro_TotalWithTipValue_Unfocused
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fro_TotalWithTipValue_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                // Set value to the same place. No Tips
                if (_BillPaymentViewModel.BillOpen == null)
                    return;

                // The total with tip may not drop below the bill total. For example, a total of
                // 12.50 with 10.00 entered is reset to "12.50", the tip is zeroed, and an alert is
                // shown. A non-numeric value makes Convert.ToDecimal throw, and the catch below
                // logs it.
                if (_BillPaymentViewModel.BillOpen.TotalPrice > Convert.ToDecimal(_BillPaymentViewModel.Show_TotalPriceWithTipValue))
                {
                    _BillPaymentViewModel.Show_TotalPriceWithTipValue = _BillPaymentViewModel.BillOpen.TotalPrice.ToString("0.00");

                    _BillPaymentViewModel.BillOpen.TipsService = 0;

                    DependencyService.Get<IMessage>()
                        .LongAlert("Celková suma s obslužným, nemôže byť nižšia ako celková suma dokladu bez obslužného.");
                }

                // The tip is recalculated from the possibly corrected total before the displayed
                // value is reformatted.
                _BillPaymentViewModel.CalculateTipValue();

                // N2 uses the current culture, so 1234.5 may display as "1,234.50", unlike the
                // "0.00" form set above.
                _BillPaymentViewModel.Show_TotalPriceWithTipValue = Convert.ToDecimal(_BillPaymentViewModel.Show_TotalPriceWithTipValue)
                    .ToString("N2");
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3,
                    "fro_TotalWithTipValue_Unfocused - " + ex.Message + ".");
            }
        }

        #endregion Entry funkcie

        #region List View

        /// <summary>
        /// PaymentTypes
        /// </summary>
        private async Task z_PaymentTypesSet()
        {
            // The try covers only scheduling the main-thread work; the assignment itself runs
            // later on the UI thread.
            await Task.Run(() =>
            {
                try
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // Only payment types for NoFiscalBill are listed.
                        fro_ListView_PaymentTypes.ItemsSource =
                            _AppEngine.RunTimeData.PaymentTypesFeatures.GetPaymentTypes(enm_BillRegisterType.NoFiscalBill);
                    });
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3,
                        "z_PaymentTypesSet - " + ex.Message + ".");
                }
            });
        }

        #endregion List View

        #region IDisposable Support / OnDisappearing

        /// <summary>
        /// OnDisappearing
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            try
            {
                // Leaving the page records it as the previous page in the app navigation.
                if (_AppEngine.GARVETRANavigation.PreviousPage != AppNavigation.enm_GARVETRA_TabbedPageNumbers.Waiter_BillPayment)
                    _AppEngine.GARVETRANavigation.PreviousPage = AppNavigation.enm_GARVETRA_TabbedPageNumbers.Waiter_BillPayment;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// On back button pressed
        /// </summary>
        /// <returns></returns>
        protected override bool OnBackButtonPressed()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await _BillPaymentViewModel.GoBack();
            });

            // Returning true stops the default back navigation; the view model's GoBack handles
            // leaving the page instead.
            return true;
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // This flag makes repeated Dispose calls do nothing after the first.
            if (!disposedValue)
            {
                if (disposing)
                {
                    try
                    {
                        _BillPaymentViewModel.Dispose();

                        // The control references are cleared so the page no longer holds them once
                        // disposed.
                        this.fro_ListView_HotelAccounts = null;
                        this.fro_ListView_PaymentTypes = null;
                        this.fro_TabView_Main = null;
                        this.fro_TabView_Tab_HotelAccounts = null;

                        // The NFC handler is detached so the plugin's event no longer references
                        // this page.
                        CrossNFC.Current.OnMessageReceived -= Current_OnMessageReceived;
                    }
                    catch (Exception ex)
                    {
                        _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - Dispose: {ex.Message}.");
                    }
                }

                // This is set even when cleanup threw and was logged, so a failed cleanup is not
                // retried.
                disposedValue = true;
            }
        }

        /// <summary>
        /// This code added to correctly implement the disposable pattern.
        /// </summary>
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing)
            Dispose(true);

            // This prevents finalization from running on an object that Dispose has already
            // cleaned up.
            GC.SuppressFinalize(this);
        }

        #endregion IDisposable Support / OnDisappearing

        private async void Current_OnMessageReceived(Plugin.NFC.ITagInfo tagInfo)
        {
            ZalvonoException myEx = ZalvonoException.GetDefault();

            try
            {
                // A tag without a serial number cannot be matched to an account, so the user is
                // alerted. The finally block still clears IsRunning after this early return.
                if (string.IsNullOrEmpty(tagInfo.SerialNumber))
                {
                    await Application.Current.MainPage.DisplayAlert(AppResources.lbl_GARVETRA, "Bol zosnímaný nepodporovaný chip", "OK");
                    return;
                }

                // IsRunning marks the view model busy while the account lookup is in progress.
                _BillPaymentViewModel.IsRunning = true;

                // Hotel accounts are requested using the tag's serial number as the filter.
                myEx = await _AppEngine.RunTimeData.HotelAccountsFeatures.GetHotelAccounts(tagInfo.SerialNumber);

                if (!myEx.Result )

                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await Application.Current.MainPage.DisplayAlert("GARVETRA", myEx.Message, "OK");
                    });
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3,
                    "Current_OnMessageReceived - " + ex.Message + ".");
            }
            finally
            {
                // Runs on every exit, whether the lookup succeeded, failed, threw or returned
                // early, so the busy state never stays set.
                _BillPaymentViewModel.IsRunning = false;
            }
        }
    }
}
