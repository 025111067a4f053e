using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Solletia.Basic.Exceptions;
using GARVETRA.AppEngine;
using GARVETRA.AppEngine.AppConfiguration;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;
using static GARVETRA.AppEngine.AppNavigation;
using GARVETRA.Resources.Language;
using Xamarin.Forms;

namespace GARVETRA.UI.CustomerViewModels.Bill
{
    /// <summary>
    /// ViewModel for handling the customer payment flow when the payment token has been scanned.
    /// Responsible for validating bill state and guiding the customer through tip and payment selection pages.
    /// </summary>
    public class CustomerPaymentWelcomeViewModel : BaseViewModel, IDisposable
    {
        /// <summary>
        /// Fixed class name put in every TrackError message so log entries can be traced back to
        /// this view model.
        /// </summary>
        private const String CONST_ClassName = "CustomerPaymentWelcomeViewModel";

        /// <summary>
        /// Command for navigating back to the previous page.
        /// </summary>
        public System.Windows.Input.ICommand BackCommand { get; private set; }

        /// <summary>
        /// Command for navigating to the next page in the payment process.
        /// </summary>
        public System.Windows.Input.ICommand ButtonNextCommand { get; private set; }

        /// <summary>
        /// Module level variable to hold reference to the page.
        /// </summary>
        private ContentPage _Page;

        #region Properties

        private cls_BillOpen prp_BillOpen;

        /// <summary>
        /// Gets or sets the open bill object associated with the customer.
        /// </summary>
        public cls_BillOpen BillOpen
        {
            get
            {
                return prp_BillOpen;
            }
            set
            {
                // Reference equality: assigning the same instance raises no notifications, so
                // changes made inside the existing bill need RefreshUI instead.
                if (prp_BillOpen == value) { return; }
                prp_BillOpen = value;
                // Both dependent properties read BillOpen, so they are re-announced whenever a
                // different bill instance is assigned.
                OnPropertyChanged(nameof(IsVisibleNextButton));
                OnPropertyChanged(nameof(TextItemsInfo));
                OnPropertyChanged(nameof(BillOpen));
            }
        }

        /// <summary>
        /// Gets a value indicating whether the next navigation button should be visible.
        /// Returns false if the bill is not open or there are no items in the bill.
        /// </summary>
        public Boolean IsVisibleNextButton
        {
            get
            {
                // Any exception while reading the bill, including BillOpen not yet assigned, shows
                // the button. Tapping it still runs z_BillRegister_Validation before anything is
                // sent.
                try
                {
                    if (BillOpen.IsEmpty == true) { return false; }
                    else
                    {
                        if (BillOpen.Items.Count == 0) { return false; }
                        else { return true; }
                    }
                }
                catch (Exception)
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Gets a message about the current bill items, or a fallback message if there are no items.
        /// </summary>
        public String TextItemsInfo
        {
            get
            {
                try
                {
                    // Read-only menu mode takes precedence: its message is shown whatever the bill
                    // contains.
                    if (_AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_ReadOnly)
                    {
                        return AppResources.lbl_CustomerPayment_eMenuReadOnly_Info;
                    }
                    else
                    {
                        // An empty bill and a bill with zero items give the same message.
                        if (BillOpen.IsEmpty == true)
                        {
                            return AppResources.lbl_CustomerPayment_NoItems_Info;
                        }

                        if (BillOpen.Items.Count == 0)
                        {
                            return AppResources.lbl_CustomerPayment_NoItems_Info;
                        }
                    }

                    return AppResources.lbl_CustomerPayment_Items_Info;
                }
                catch (Exception)
                {
                    // If the bill cannot be read, the no-items text is shown. This is the opposite
                    // fallback to IsVisibleNextButton, which shows the button on error.
                    return AppResources.lbl_CustomerPayment_NoItems_Info;
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="CustomerPaymentWelcomeViewModel"/>.
        /// </summary>
        /// <param name="u_Page">Reference to the content page.</param>
        public CustomerPaymentWelcomeViewModel(ContentPage u_Page, GARVETRA.AppEngine.AppEngine u_AppEngine) : base(u_AppEngine, CONST_ClassName)
        {
            // Constructor errors are logged and not rethrown, so the page still gets a view model
            // even if command setup failed.
            try
            {
                _Page = u_Page;
                InitializeCommands();
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - Constructor: {ex.Message}.");
            }
        }

        /// <summary>
        /// Binds the <see cref="BackCommand"/> and <see cref="ButtonNextCommand"/> to their respective action methods.
        /// </summary>
        private void InitializeCommands()
        {
            // Each command wraps an async method that catches and logs its own exceptions.
            BackCommand = new Command(async () => await GoBack());
            ButtonNextCommand = new Command(async () => await OpenPagePaymentTip());
        }

        #endregion Constructor

        #region Functions and Procedures

        /// <summary>
        /// Navigates back to the tabbed page.
        /// </summary>
        public async Task GoBack()
        {
            try
            {
                await _AppEngine.GARVETRANavigation.GoBackTabbedPage();
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - GoBack: {ex.Message}.");
            }
        }

        #endregion

        #region Open Pages ▷

        /// <summary>
        /// Opens the next payment tip or payment selection page based on customer tips setting.
        /// Validates the bill before navigating.
        /// </summary>
        private async Task OpenPagePaymentTip()
        {
            try
            {
                ZalvonoException myEx = null;
                myEx = ZalvonoException.GetDefault();

                // Validation runs before IsRunning is set, so a failed check shows its alert
                // without a busy indicator.
                myEx = z_BillRegister_Validation();
                if (!myEx.Result)
                {
                    // The alert is posted to the main thread and not awaited, so the method
                    // returns before the user dismisses it.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // Show problem detected
                        await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                    });
                    return;
                }

                IsRunning = true;

                // Reloads the open bill by its IDNum before moving on. The load's own validation
                // is switched off by u_IgnoreValidation; the checks that apply here are the ones
                // above.
                var tmp_TaskResultLoad = _AppEngine.RunTimeData.BillFeatures.BillLoad(true, _AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum, u_IgnoreValidation: true);
                await tmp_TaskResultLoad;
                if (!tmp_TaskResultLoad.Result.Result)
                {
                    // Error number 10 also clears the local bill and rebinds it. The page then
                    // shows the empty state: next button hidden and the no-items text.
                    if (tmp_TaskResultLoad.Result.ErrNumber == 10)
                    {
                        _AppEngine.RunTimeData.BillFeatures.BillClear();
                        _AppEngine.RunTimeData.BillFeatures.BillOpen.RefreshUI();
                        this.BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;
                    }

                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // Show Bill ERROR
                        await _Page.DisplayAlert("GARVETRA", tmp_TaskResultLoad.Result.Message, "OK");
                    });

                    IsRunning = false;
                    return;
                }

                IsRunning = false;

                // With customer tips set to None, the tip page is skipped and the customer goes
                // straight to payment selection.
                if (_AppEngine.AppConfigurationGARVETRA.CashRegisterCustomerTips == AppConfigurationGARVETRA.enm_CashRegisterCustomerTips.None)
                {
                    await _AppEngine.GARVETRANavigation.GoPage(AppEngine.AppNavigation.enm_GARVETRA_PageNumbers.Customer_PaymentSelect);
                    return;
                }

                await _AppEngine.GARVETRANavigation.GoPage(AppEngine.AppNavigation.enm_GARVETRA_PageNumbers.Customer_PaymentTip);
                return;
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - OpenPagePaymentTip: {ex.Message}.");
            }
        }

        #endregion

        #region UI_Rendering

        /// <summary>
        /// Refreshes the UI by triggering property change notifications for the bill and button visibility.
        /// </summary>
        public void RefreshUI()
        {
            try
            {
                OnPropertyChanged(nameof(BillOpen)); // Actualiza todas las propiedades del BillOpen
                OnPropertyChanged(nameof(IsVisibleNextButton));
                OnPropertyChanged(nameof(TextItemsInfo));
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 1, $"{CONST_ClassName} - RefreshUI error: {ex.Message}.");
            }
        }

        #endregion

        #region Validates

        /// <summary>
        /// Performs validations before navigating to the tip or payment selection page.
        /// Checks if the bill is registered or has no items and returns an error if true.
        /// </summary>
        private ZalvonoException z_BillRegister_Validation()
        {
            // Checks run in order and the first one that fails returns its message. Result is set
            // to true only after every check has passed.
            ZalvonoException myException = null;
            myException = ZalvonoException.GetDefault();
            try
            {
                // Element already registered. Error.
                if (BillOpen.IsRegistered == true)
                {
                    myException = ZalvonoException.Get(AppResources.msg_BilRegisterErr_HasRegistered);
                    return myException;
                }

                // The remaining checks read the bill held by RunTimeData, not the BillOpen
                // property of this view model.
                if (_AppEngine.RunTimeData.BillFeatures.BillOpen.IsEmpty == true)
                {
                    myException = ZalvonoException.Get(AppResources.msg_BillSendErr_BillIsEmpty);
                    return myException;
                }

                if (_AppEngine.RunTimeData.BillFeatures.BillOpen.Items.Count == 0)
                {
                    myException = ZalvonoException.Get(AppResources.msg_BilRegisterErr_NoItems);
                    return myException;
                }

                // Verifica si quedan items sin enviar a raiz de errores.
                if (_AppEngine.RunTimeData.BillFeatures.BillOpen.GetCountItemsNeedToSend() != 0)
                {
                    myException = ZalvonoException.Get(AppResources.msg_Bill_NoSendedBillItems);
                    return myException;
                }

                // La primera vez que se intenta enviar con error dejo el campo en blanco y lo que se ingreso se pierde. 

                // Si recibo un Bill que habia intentado registrar y genero error, recibiria tips cero a pesar de hberme seleccionado cero ya antes. 
                _AppEngine.RunTimeData.BillFeatures.BillOpen.TipsService = 0;
                _AppEngine.RunTimeData.BillFeatures.BillOpen.TipsPreparation = 0;

                myException.Result = true;
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 1, $"{CONST_ClassName} - z_BillRegister_Validation: {ex.Message}.");
                // The exception message becomes the failure message that OpenPagePaymentTip shows
                // to the user.
                myException = ZalvonoException.Get(ex.Message);
            }

            return myException;
        }

        #endregion

        #region IDisposable

        private Boolean disposedValue;

        /// <summary>
        /// Releases unmanaged and optionally managed resources used by this ViewModel.
        /// </summary>
        /// <param name="disposing">True to also release managed resources.</param>
        protected virtual void Dispose(Boolean disposing)
        {
            // disposedValue makes repeated Dispose calls do nothing.
            if (!disposedValue)
            {
                try
                {
                    if (disposing)
                    {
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
        /// Disposes this ViewModel and suppresses finalization.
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
