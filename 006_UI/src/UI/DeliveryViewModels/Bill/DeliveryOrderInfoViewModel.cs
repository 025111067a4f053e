/*
 * Shows the status of the customer's current delivery order and lets the user continue to choosing
 * a delivery rate. Each display property is computed on every read from the open bill in the app
 * engine's runtime data and from the delivery data kept in user settings, and nothing is cached
 * except the text that WorkState leaves behind. The getters raise no notifications themselves, so
 * the page has to call RefreshUI whenever that shared state changes. Each getter catches its own
 * exceptions and falls back to a neutral value such as "-", an empty string or the theme color, so
 * missing data does not break binding. ButtonNext validates the bill first and navigates on only
 * when every check passes.
 */
using Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen;
using GARVETRA.AppEngine;
using System;
using System.Windows.Input;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using System.Diagnostics;
using Solletia.OBERON.Stock.CashRegisterOBERON;
using static Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen.BillOpen;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;
using Solletia.Basic;
using Solletia.Basic.Exceptions;
using System.Threading.Tasks;
using GARVETRA.Resources.Language;

namespace GARVETRA.UI.DeliveryViewModels.Bill
{
    public class DeliveryOrderInfoViewModel : BaseViewModel
    {
        // local const
        private const string CONST_ClassName = "DeliveryOrderInfoViewModel";


        // local variables
        private ICommand prp_BackCommand;
        private ICommand prp_ButtonNextCommand;
        /// <summary>
        /// The page is kept only to show validation alerts from ButtonNext.
        /// </summary>
        private Xamarin.Forms.ContentPage _Page;
        private cls_BillOpen prp_BillOpen;
        /// <summary>
        /// Filled as a side effect of reading WorkState and exposed read-only through
        /// WorkStateText, so it always holds what the last WorkState read produced.
        /// </summary>
        private string prp_WorkStateText;

        // Commands
        public ICommand BackCommand
        {
            get => prp_BackCommand;
            private set
            {
                // Skipping an equal value keeps a re-assignment from raising a needless
                // PropertyChanged.
                if (object.Equals(prp_BackCommand, value)) return;
                prp_BackCommand = value;
                OnPropertyChanged(nameof(BackCommand));
            }
        }
        public ICommand ButtonNextCommand
        {
            get => prp_ButtonNextCommand;
            private set
            {
                if (object.Equals(prp_ButtonNextCommand, value)) return;
                prp_ButtonNextCommand = value;
                OnPropertyChanged(nameof(ButtonNextCommand));
            }
        }

        // Constructor
        public DeliveryOrderInfoViewModel(Xamarin.Forms.ContentPage u_Page, GARVETRA.AppEngine.AppEngine u_AppEngine) : base(u_AppEngine, CONST_ClassName)
        {
            try
            {
                _Page = u_Page;
                // Commands are created once here; if this throws, the error is logged and the view
                // model keeps null commands.
                InitializeCommands();
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - Constructor: {ex.Message}.");
            }
        }

        // Properties
        public cls_BillOpen BillOpen
        {
            // Only the validation reads this property; the display getters read the app engine's
            // open bill directly instead.
            get => prp_BillOpen;
            set
            {
                if (prp_BillOpen == value) return;
                prp_BillOpen = value;
                OnPropertyChanged(nameof(BillOpen));
            }
        }

        /// <summary>
        /// Order time in the format "dd.MM. HH:mm", so 5 March at 14:07 becomes "05.03. 14:07" and
        /// the year is left out.
        /// </summary>
        public string DateTimeOrder
        {
            get
            {
                try
                {
                    // A nonzero IDNum on the open bill selects the bill's own date; otherwise the
                    // time of the last sent order saved in user settings is used.
                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum != 0)
                    {
                        return _AppEngine.RunTimeData.BillFeatures.BillOpen.DateTime.ToString("dd.MM. HH:mm");
                    }
                    else
                    {
                        // default(DateTime) means no order time was ever stored, so "-" is shown.
                        if (_AppEngine.AppConfigurationGARVETRA.UserSettings.CustomerDeliveryData.LastOrderDateTimeSend == default)
                        {
                            return "-";
                        }
                        return _AppEngine.AppConfigurationGARVETRA.UserSettings.CustomerDeliveryData.LastOrderDateTimeSend.ToString("dd.MM. HH:mm");
                    }
                }
                catch (Exception)
                {
                    return "-";
                }
            }
        }

        /// <summary>
        /// Shows only the hour and minute of the stored delivery time, and only while NowHasOrder
        /// is set; every other case, including an exception, gives "-".
        /// </summary>
        public string DateTimeDelivery
        {
            get
            {
                try
                {
                    if (!_AppEngine.AppConfigurationGARVETRA.UserSettings.CustomerDeliveryData.NowHasOrder)
                    {
                        return "-";
                    }
                    return _AppEngine.AppConfigurationGARVETRA.UserSettings.CustomerDeliveryData.LastOrderDateTimeDelivery.ToString("HH:mm");
                }
                catch (Exception)
                {
                    return "-";
                }
            }
        }

        /// <summary>
        /// Total with two decimals followed by a space and the configured currency mark, so 12.5
        /// gives "12.50 " plus the mark; the decimal separator follows the current culture.
        /// </summary>
        public string PriceWithVAT
        {
            get
            {
                try
                {
                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum != 0)
                    {
                        return _AppEngine.RunTimeData.BillFeatures.BillOpen.TotalPrice.ToString("0.00") + " " + _AppEngine.AppConfigurationGARVETRA.AppConfigurationBase.Common.CurrencyCodeMark;
                    }
                    else
                    {
                        // A stored price of exactly zero counts as no previous order.
                        if (_AppEngine.AppConfigurationGARVETRA.UserSettings.CustomerDeliveryData.LastOrderPriceWithVAT == 0)
                        {
                            return "-";
                        }
                        return _AppEngine.AppConfigurationGARVETRA.UserSettings.CustomerDeliveryData.LastOrderPriceWithVAT.ToString("0.00") + " " + _AppEngine.AppConfigurationGARVETRA.AppConfigurationBase.Common.CurrencyCodeMark;
                    }
                }
                catch (Exception)
                {
                    return "-";
                }
            }
        }

        /// <summary>
        /// Mirrors NowHasOrder and hides the row both when there is no order and when reading the
        /// setting throws.
        /// </summary>
        public Boolean IsVisibleStatusRow
        {
            get
            {
                try
                {
                    if (!_AppEngine.AppConfigurationGARVETRA.UserSettings.CustomerDeliveryData.NowHasOrder)
                    {
                        return false;
                    }
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }

            }
        }

        /// <summary>
        /// Single-letter code for the bill's DeviceTrustFlag; only Waiting, Error and
        /// TrustWithError produce a letter, and a bill with IDNum 0 or any other flag gives an
        /// empty string. ReceiveStateColor follows the same branches.
        /// </summary>
        public string ReceiveState
        {
            get
            {
                try
                {
                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum == 0)
                    {
                        return "";
                    }
                    else
                    {
                        if (_AppEngine.RunTimeData.BillFeatures.BillOpen.DeviceTrustFlag == enm_DeviceTrustFlag.Waiting)
                        {
                            return "Q";
                        }
                        if (_AppEngine.RunTimeData.BillFeatures.BillOpen.DeviceTrustFlag == enm_DeviceTrustFlag.Error)
                        {
                            return "R";
                        }
                        if (_AppEngine.RunTimeData.BillFeatures.BillOpen.DeviceTrustFlag == enm_DeviceTrustFlag.TrustWithError)
                        {
                            return "A";
                        }
                        return "";
                    }
                }
                catch (Exception)
                {
                    return "";
                }

            }
        }

        public System.Drawing.Color ReceiveStateColor
        {
            get
            {
                // Black stays the fallback if reading the dark-mode setting throws.
                System.Drawing.Color _returnValue = System.Drawing.Color.Black;
                try
                {
                    // Theme text color, white in dark mode and black otherwise; it is returned for
                    // IDNum 0, for Waiting, and for any flag not handled below.
                    if (_AppEngine.AppConfigurationGARVETRA.UserSettings.DarkMode)
                    {
                        _returnValue = System.Drawing.Color.White;
                    }
                    else
                    {
                        _returnValue = System.Drawing.Color.Black;
                    }

                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum == 0)
                    {
                        return _returnValue;
                    }
                    else
                    {
                        if (_AppEngine.RunTimeData.BillFeatures.BillOpen.DeviceTrustFlag == enm_DeviceTrustFlag.Waiting)
                        {
                            return _returnValue;
                        }
                        // Error is shown red and TrustWithError green, matching the letters that
                        // ReceiveState returns for the same flags.
                        if (_AppEngine.RunTimeData.BillFeatures.BillOpen.DeviceTrustFlag == enm_DeviceTrustFlag.Error)
                        {
                            return System.Drawing.Color.Red;
                        }
                        if (_AppEngine.RunTimeData.BillFeatures.BillOpen.DeviceTrustFlag == enm_DeviceTrustFlag.TrustWithError)
                        {
                            return System.Drawing.Color.Green;
                        }
                        return _returnValue;
                    }
                }
                catch (Exception)
                {
                    return _returnValue;
                }
            }
        }

        /// <summary>
        /// Returns a single-letter code and, as a side effect, sets the localized text read through
        /// WorkStateText. Checks run top to bottom and the first match wins: no order, then a bill
        /// with IDNum 0, then Error, then any flag other than TrustWithError, and only then the
        /// remaining time.
        /// </summary>
        public string WorkState
        {
            get
            {
                try
                {
                    // Cleared first, so a read that returns early or throws leaves no stale text
                    // from an earlier state.
                    prp_WorkStateText = string.Empty;
                    if (!_AppEngine.AppConfigurationGARVETRA.UserSettings.CustomerDeliveryData.NowHasOrder)
                    {
                        return "";
                    }

                    // An active order whose open bill has IDNum 0 is reported with the Delivery
                    // text.
                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum == 0)
                    {
                        prp_WorkStateText = AppResources.lbl_CustomerDeliveryOrderInfo_S_Delivery;
                        return "C";
                    }
                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.DeviceTrustFlag == enm_DeviceTrustFlag.Error)
                    {
                        prp_WorkStateText = AppResources.lbl_CustomerDeliveryOrderInfo_S_Blocked;
                        return "T";
                    }
                    // Error is already handled above, so any flag here other than TrustWithError
                    // counts as waiting for confirmation.
                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.DeviceTrustFlag != enm_DeviceTrustFlag.TrustWithError)
                    {
                        prp_WorkStateText = AppResources.lbl_CustomerDeliveryOrderInfo_S_WaitingToConfirm;
                        return "T";
                    }

                    // Time left until the bill's delivery time; it becomes negative once that time
                    // has passed.
                    var _timeRemaining = _AppEngine.RunTimeData.BillFeatures.BillOpen.DateTime_Delivery.Subtract(DateTime.Now);
                    // Example with DeliveryTimeMin 30 and delivery at 12:45: at 12:00, 45 minutes
                    // remain, which is more than 30, so the text is WaitingToPrepare; at 12:30, 15
                    // remain, so the result is Preparing ("K") unless the bill is registered.
                    if (_timeRemaining.TotalMinutes > _AppEngine.AppConfigurationGARVETRA.DeliverySettings.DeliveryTimeMin)
                    {
                        prp_WorkStateText = AppResources.lbl_CustomerDeliveryOrderInfo_S_WaitingToPrepare;
                        return "T";
                    }
                    // A registered bill inside the preparation window is reported as Delivery
                    // before the remaining-time checks below are reached.
                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.IsRegistered)
                    {
                        prp_WorkStateText = AppResources.lbl_CustomerDeliveryOrderInfo_S_Delivery;
                        return "C";
                    }
                    if (_timeRemaining.TotalMinutes < _AppEngine.AppConfigurationGARVETRA.DeliverySettings.DeliveryTimeMin & _timeRemaining.TotalMinutes > 0)
                    {
                        prp_WorkStateText = AppResources.lbl_CustomerDeliveryOrderInfo_S_Preparing;
                        return "K";
                    }
                    // Once the delivery time has passed the state stays Preparing; WorkStateColor
                    // shows this case in orange.
                    if (_timeRemaining.TotalMinutes < 0)
                    {
                        prp_WorkStateText = AppResources.lbl_CustomerDeliveryOrderInfo_S_Preparing;
                        return "K";
                    }

                    return "";
                }
                catch (Exception)
                {
                    return "";
                }
            }
        }
        /// <summary>
        /// Only meaningful after WorkState has been read, because that getter is what fills the
        /// text.
        /// </summary>
        public string WorkStateText { get => prp_WorkStateText; }

        /// <summary>
        /// Color for the work-state line; it uses the same branch order as WorkState, except that
        /// IDNum 0 is checked before NowHasOrder and gives green on its own.
        /// </summary>
        public System.Drawing.Color WorkStateColor
        {
            get
            {
                System.Drawing.Color _returnValue = System.Drawing.Color.Black;
                try
                {
                    if (_AppEngine.AppConfigurationGARVETRA.UserSettings.DarkMode)
                    {
                        _returnValue = System.Drawing.Color.White;
                    }
                    else
                    {
                        _returnValue = System.Drawing.Color.Black;
                    }

                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum == 0)
                    {
                        return System.Drawing.Color.Green;
                    }

                    if (!_AppEngine.AppConfigurationGARVETRA.UserSettings.CustomerDeliveryData.NowHasOrder)
                    {
                        return _returnValue;
                    }
                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.DeviceTrustFlag == enm_DeviceTrustFlag.Error)
                    {
                        return System.Drawing.Color.Red;
                    }

                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.DeviceTrustFlag != enm_DeviceTrustFlag.TrustWithError)
                    {
                        return _returnValue;
                    }

                    var _timeRemaining = _AppEngine.RunTimeData.BillFeatures.BillOpen.DateTime_Delivery.Subtract(DateTime.Now);
                    if (_timeRemaining.TotalMinutes > _AppEngine.AppConfigurationGARVETRA.DeliverySettings.DeliveryTimeMin)
                    {
                        return System.Drawing.Color.Green;
                    }
                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.IsRegistered)
                    {
                        return System.Drawing.Color.Green;
                    }
                    if (_timeRemaining.TotalMinutes < _AppEngine.AppConfigurationGARVETRA.DeliverySettings.DeliveryTimeMin & _timeRemaining.TotalMinutes > 0)
                    {
                        return System.Drawing.Color.Green;
                    }
                    // Only an overdue delivery turns orange; every in-time state above is green.
                    if (_timeRemaining.TotalMinutes < 0)
                    {
                        return System.Drawing.Color.Orange;
                    }

                    return _returnValue;
                }
                catch (Exception)
                {
                    return _returnValue;
                }
            }
        }

        /// BUTTONS EVENTS
        // initialize Commands
        private void InitializeCommands()
        {
            // The async lambdas run without anyone awaiting their tasks, so each handler catches
            // and logs its own exceptions.
            BackCommand = new Command(async () => await GoBack());
            ButtonNextCommand = new Command(async () => await ButtonNext());
        }

        // back button
        public async System.Threading.Tasks.Task GoBack()
        {
            try
            {
                await _AppEngine.GARVETRANavigation.GoBack(false);
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - GoBack: {ex.Message}.");
            }
        }

        // main button
        private async System.Threading.Tasks.Task ButtonNext()
        {
            ZalvonoException myEx;
            try
            {
                myEx = null;
                myEx = ZalvonoException.GetDefault();
                // The result object's Message is shown to the user when Result is false.
                myEx = z_Bill_Validation();
                if (!myEx.Result)
                {
                    // The alert is posted to the main thread and not awaited, so ButtonNext
                    // returns right away.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                    });
                    return;
                }

                // Only a bill that passes every check goes on to delivery-rate selection.
                await _AppEngine.GARVETRANavigation.GoPage(AppNavigation.enm_GARVETRA_PageNumbers.CustomerDelivery_DeliveryRateSelect);
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - ButtonNext: {ex.Message}.");
            }
        }

        // Helpers
        public void RefreshUI()
        {
            try
            {
                // Raises change notifications for every display property, so bindings re-run the
                // getters against the current app-engine state.
                OnPropertyChanged(nameof(BillOpen));

                OnPropertyChanged(nameof(DateTimeOrder));
                OnPropertyChanged(nameof(DateTimeDelivery));
                OnPropertyChanged(nameof(PriceWithVAT));
                OnPropertyChanged(nameof(IsVisibleStatusRow));
                OnPropertyChanged(nameof(ReceiveState));
                OnPropertyChanged(nameof(ReceiveStateColor));
                // WorkState is raised before WorkStateText because the text only changes as a side
                // effect of reading WorkState.
                OnPropertyChanged(nameof(WorkState));
                OnPropertyChanged(nameof(WorkStateColor));
                OnPropertyChanged(nameof(WorkStateText));
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - RefreshUI: {ex.Message}.");
            }
        }

        // Validations
        private ZalvonoException z_Bill_Validation()
        {
            ZalvonoException myEx = null;
            myEx = ZalvonoException.GetDefault();
            try
            {
                // Checks run in a fixed order and the first failure returns its localized message:
                // already registered, empty bill, no items, already sent (nonzero IDNum). The
                // first check reads this view model's BillOpen and the others read the app
                // engine's open bill.
                if (BillOpen.IsRegistered)
                {
                    myEx = ZalvonoException.Get(AppResources.msg_BilRegisterErr_HasRegistered);
                    return myEx;
                }

                if (_AppEngine.RunTimeData.BillFeatures.BillOpen.IsEmpty)
                {
                    myEx = ZalvonoException.Get(AppResources.msg_BillSendErr_BillIsEmpty);
                    return myEx;
                }

                if (_AppEngine.RunTimeData.BillFeatures.BillOpen.Items.Count == 0)
                {
                    myEx = ZalvonoException.Get(AppResources.msg_BilRegisterErr_NoItems);
                    return myEx;
                }

                if (_AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum != 0)
                {
                    myEx = ZalvonoException.Get(AppResources.msg_Bill_Delivery_AlreadySend);
                    return myEx;
                }

                // Result is set to true on the default object only after every check has passed.
                myEx.Result = true;
            }
            catch (Exception ex)
            {
                // An exception is logged and turned into a failed result carrying its message,
                // which ButtonNext then shows as an alert.
                _AppEngine.TrackError(ex, TraceEventType.Error, 1, $"{CONST_ClassName} - z_BillRegister_Validation: {ex.Message}.");
                myEx = ZalvonoException.Get(ex.Message);
            }

            return myEx;
        }
    }
}
