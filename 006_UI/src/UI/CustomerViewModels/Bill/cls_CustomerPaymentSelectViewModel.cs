using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Solletia.Basic.Exceptions;
using GARVETRA.AppEngine;
using Xamarin.Forms;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;
using GARVETRA.Resources.Language;
using static Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen.BillOpen;

namespace GARVETRA.UI.CustomerViewModels.Bill
{
    /// <summary>
    /// Represents the ViewModel for the Customer Payment Select page, responsible for managing
    /// payment method selection, calling the waiter to request the payment, and navigation commands.
    /// Extends BaseViewModel and implements IDisposable.
    /// </summary>
    public class CustomerPaymentSelectViewModel : BaseViewModel, IDisposable
    {
        /// <summary>
        /// Passed to the base view model and used as the prefix of every TrackError message in this
        /// class, so log entries from this page carry this text rather than the type name.
        /// </summary>
        private const String CONST_ClassName = "CustomerPaymentViewModel";
        /// <summary>Command to return to the previous page.</summary>
        public System.Windows.Input.ICommand BackCommand { get; private set; }

        /// <summary>Command to open the main bill page.</summary>
        public System.Windows.Input.ICommand OpenPageBillCommand { get; private set; }

        /// <summary>Command to call the waiter.</summary>
        public System.Windows.Input.ICommand CallWaiterCommand { get; private set; }

        // Page Commands →

        private ContentPage _Page;

        // Properties →

        #region Properties

        private cls_BillOpen prp_BillOpen;

        /// <summary>
        /// Gets or sets the open bill for the current customer context.
        /// </summary>
        public cls_BillOpen BillOpen
        {
            get
            {
                return prp_BillOpen;
            }
            set
            {
                // Skipping a same-reference assignment avoids raising PropertyChanged when the
                // same bill is bound again.
                if (prp_BillOpen == value) { return; }
                prp_BillOpen = value;
                OnPropertyChanged(nameof(BillOpen));
            }
        }


        private Boolean prp_IsCash;

        /// <summary>
        /// Gets or sets whether cash payment option is selected.
        /// </summary>
        public Boolean IsCash
        {
            get
            {
                return prp_IsCash;
            }
            set
            {
                if (prp_IsCash == value) { return; }
                prp_IsCash = value;
                OnPropertyChanged(nameof(IsCash));
            }
        }


        private Boolean prp_IsStationery;

        /// <summary>
        /// Gets or sets whether stationery payment option is selected.
        /// </summary>
        public Boolean IsStationery
        {
            get
            {
                return prp_IsStationery;
            }
            set
            {
                if (prp_IsStationery == value) { return; }
                prp_IsStationery = value;
                OnPropertyChanged(nameof(IsStationery));
            }
        }


        private Boolean prp_IsPaymentCard;

        /// <summary>
        /// Gets or sets whether credit/payment card payment option is selected.
        /// </summary>
        public Boolean IsPaymentCard
        {
            get
            {
                return prp_IsPaymentCard;
            }
            set
            {
                if (prp_IsPaymentCard == value) { return; }
                prp_IsPaymentCard = value;
                OnPropertyChanged(nameof(IsPaymentCard));
            }
        }


        private Boolean prp_IsHotelAccount;

        /// <summary>
        /// Gets or sets whether Room Service/Hotel Account payment option is selected.
        /// </summary>
        public Boolean IsHotelAccount
        {
            get
            {
                return prp_IsHotelAccount;
            }
            set
            {
                if (prp_IsHotelAccount == value) { return; }
                prp_IsHotelAccount = value;
                OnPropertyChanged(nameof(IsHotelAccount));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="CustomerPaymentSelectViewModel"/>, sets up commands and default payment method
        /// </summary>
        /// <param name="u_Page">Reference to the content page.</param>
        /// <param name="u_AppEngine">Reference to the app engine.</param>
        public CustomerPaymentSelectViewModel(ContentPage u_Page, GARVETRA.AppEngine.AppEngine u_AppEngine) : base(u_AppEngine, CONST_ClassName)
        {
            try
            {
                _Page = u_Page;
                // Only a UI default: z_CustomerCallWaiter never reads IsCash and falls back to
                // Cash whenever no other option is set.
                IsCash = true; // Default payment option selected at UI startup
                InitializeCommands();
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - Constructor: {ex.Message}.");
            }
        }

        private void InitializeCommands()
        {
            // Nothing awaits these async lambdas, so each target method catches and logs its own
            // exceptions instead of letting them escape.
            BackCommand = new Command(async () => await GoBack());
            OpenPageBillCommand = new Command(async () => await OpenPageBill());
            CallWaiterCommand = new Command(async () => await z_CustomerCallWaiter());
        }

        #endregion

        #region Open Pages ▷

        /// <summary>
        /// Opens the bill page for the customer.
        /// </summary> 
        private async Task OpenPageBill()
        {
            try
            {
                await _AppEngine.GARVETRANavigation.GoPage(AppEngine.AppNavigation.enm_GARVETRA_PageNumbers.Customer_Bill);
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - OpenPageBill: {ex.Message}.");
            }
        }

        #endregion

        #region Functions and Procedures

        /// <summary>
        /// Navigates to the previous page.
        /// </summary>
        public async Task GoBack()
        {
            try
            {
                await _AppEngine.GARVETRANavigation.GoBack();
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - GoBack: {ex.Message}.");
            }
        }

        /// <summary>
        /// Refreshes UI bindings for the selected payment type.
        /// </summary>
        public void Refresh_UI()
        {
            try
            {
                OnPropertyChanged("SelectedPaymentType");
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - UI_Update: {ex.Message}.");
            }
        }

        /// <summary>
        /// Handles the logic for calling a waiter by the customer, sets the selected payment state,
        /// sends the request to the system, refreshes the bill, and navigates as needed.
        /// </summary>
        private async Task z_CustomerCallWaiter()
        {
            try
            {
                ZalvonoException myException = null;
                enm_IsUserRequiredPayment tmpPaymentType;

                try
                {
                    myException = ZalvonoException.GetDefault();

                    // Confirmation dialog
                    bool tmpAnswer = await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillSetState_CustomerCallServicePaymentQuestion, AppResources.msgBox_Yes, AppResources.msgBox_No);
                    // Declining returns before IsRunning is set; the outer finally still resets
                    // it.
                    if (!tmpAnswer) { return; }

                    // The checks run in order, so when several flags are set the last true one
                    // wins: HotelAccount over PaymentCard over Stationery over Cash.
                    tmpPaymentType = enm_IsUserRequiredPayment.Cash;
                    if (IsStationery)
                    {
                        tmpPaymentType = enm_IsUserRequiredPayment.Stationery;
                    }
                    if (IsPaymentCard)
                    {
                        tmpPaymentType = enm_IsUserRequiredPayment.PaymentCard;
                    }
                    if (IsHotelAccount)
                    {
                        tmpPaymentType = enm_IsUserRequiredPayment.HotelAccount;
                    }

                    // IsRunning brackets the synchronous service call; the outer finally clears it
                    // again if the call throws.
                    IsRunning = true;

                    // Calls the webservice to set requested payment type, tips args.
                    myException = _AppEngine.RunTimeData.BillFeatures.CustomerSetPaymentTypeAndTips(tmpPaymentType
                        , BillOpen.TipsService, BillOpen.TipsPreparation);

                    IsRunning = false;

                    // On failure the service message is shown and the page stays put; no reload or
                    // navigation follows.
                    if (!myException.Result)
                    {
                        await _Page.DisplayAlert("GARVETRA", myException.Message, "OK");
                        return;
                    }

                    // This is queued on the main thread and not awaited, so the bill reload below
                    // starts while the thank-you dialog is still open.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // Show thank you message to user.
                        await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillSetState_CustomerCallServiceThanks, "OK");
                    });

                    // refresh bill
                    var tmp_TaskResultLoad = _AppEngine.RunTimeData.BillFeatures.BillLoad(true, _AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum, u_IgnoreValidation: true);
                    await tmp_TaskResultLoad;
                    // The task was awaited above, so reading Result here does not block.
                    if (!tmp_TaskResultLoad.Result.Result)
                    {
                        // Only error number 10 clears the engine bill and rebinds this page to the
                        // cleared one; any other failure only shows its message.
                        if (tmp_TaskResultLoad.Result.ErrNumber == 10)
                        {
                            _AppEngine.RunTimeData.BillFeatures.BillClear();
                            // Called after BillClear so the refresh reflects the cleared bill
                            // before it is handed to this page.
                            _AppEngine.RunTimeData.BillFeatures.BillOpen.RefreshUI();
                            this.BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;
                        }

                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", tmp_TaskResultLoad.Result.Message, "OK");
                        });
                    }

                    // Reached whether or not the reload succeeded, so a successful payment request
                    // always returns the user to the bill tab.
                    await _AppEngine.GARVETRANavigation.PopToTabbedPage(AppEngine.AppNavigation.enm_GARVETRA_PageNumbers.Customer_Bill);
                    return;
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - z_CustomerCallWaiter: {ex.Message}.");
                    return;
                }
            }
            finally
            {
                // Runs on every exit, including the early returns after a declined dialog or a
                // failed request.
                IsRunning = false;
            }
        }

        #endregion Funcrions and procedures

        #region IDisposable

        private Boolean disposedValue;

        /// <summary>
        /// Internal dispose logic for releasing unmanaged/managed objects.
        /// </summary>
        /// <param name="disposing">True if disposing managed resources; otherwise false for unmanaged only.</param>
        protected virtual void Dispose(Boolean disposing)
        {
            // This guard makes repeated Dispose calls no-ops.
            if (!disposedValue)
            {
                try
                {
                    if (disposing)
                    {
                        // Clears the field directly, so no BillOpen change notification is raised
                        // during disposal.
                        this.prp_BillOpen = null;
                    }
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - Dispose: {ex.Message}.");
                }

                disposedValue = true;
            }
        }

        /// <summary>
        /// Disposes the view model and releases all resources. Also suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        #endregion IDisposable

    }
}
