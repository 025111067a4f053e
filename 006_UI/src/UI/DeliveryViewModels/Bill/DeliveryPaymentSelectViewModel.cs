/*
 * Drives the last delivery payment step, where the user picks a payment type through the boolean
 * flags and then sends the engine's current open bill. BillSendOrderCommand validates the run-time
 * bill on the thread that runs the command, shows any failure as an alert, asks for a Yes/No
 * confirmation on the main thread and only then calls z_BillOpenSendOrder. Sending runs on a
 * background task guarded by IsRunning. It stamps the bill's payment mode from IsPaymentCard,
 * calls BillSend, and on success navigates to company info and then pops to the order info tab.
 * Errors are logged through the engine's TrackError instead of being rethrown.
 */
using Solletia.Basic.Exceptions;
using Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen;
using GARVETRA.AppEngine;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;
using GARVETRA.Resources.Language;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace GARVETRA.UI.DeliveryViewModels.Bill
{
    public class DeliveryPaymentSelectViewModel : BaseViewModel
    {
        #region Constants
        /// <summary>
        /// Prefix used in every TrackError message from this class, and the name passed to the base
        /// view model.
        /// </summary>
        private const string CONST_ClassName = "DeliveryPaymentViewModel";
        #endregion

        #region Commands
        private ICommand m_BackCommand;
        public ICommand BackCommand
        {
            get { return m_BackCommand; }
            private set
            {
                // Assigning the same command instance again returns here, so bindings get no
                // change notification when nothing changed.
                if (object.Equals(m_BackCommand, value))
                    return;

                m_BackCommand = value;
                OnPropertyChanged("BackCommand");
            }
        }

        private ICommand m_BillSendOrderCommand;
        public ICommand BillSendOrderCommand
        {
            get { return m_BillSendOrderCommand; }
            private set
            {
                if (object.Equals(m_BillSendOrderCommand, value))
                    return;

                m_BillSendOrderCommand = value;
                OnPropertyChanged("BillSendOrderCommand");
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Host page, used only to show alerts; the commands expect it to be set by the constructor
        /// before they run.
        /// </summary>
        private ContentPage _Page;
        #endregion

        #region Properties
        private cls_BillOpen prp_BillOpen;
        public cls_BillOpen BillOpen
        {
            get { return prp_BillOpen; }
            set
            {
                // Uses == on cls_BillOpen, so assigning the same bill object again raises no
                // PropertyChanged even if its contents differ.
                if (prp_BillOpen == value)
                    return;

                prp_BillOpen = value;
                OnPropertyChanged("BillOpen");
            }
        }

        private bool prp_IsCash;
        public bool IsCash
        {
            get { return prp_IsCash; }
            set
            {
                if (prp_IsCash == value)
                    return;

                prp_IsCash = value;
                OnPropertyChanged("IsCash");
            }
        }

        private bool prp_IsStationery;
        public bool IsStationery
        {
            get { return prp_IsStationery; }
            set
            {
                if (prp_IsStationery == value)
                    return;

                prp_IsStationery = value;
                OnPropertyChanged("IsStationery");
            }
        }

        /// <summary>
        /// Only this flag is read when sending: true marks the bill PaidWithPaymentCard, and any
        /// other choice, cash included, marks it PaidAtMakingOrder.
        /// </summary>
        private bool prp_IsPaymentCard;
        public bool IsPaymentCard
        {
            get { return prp_IsPaymentCard; }
            set
            {
                if (prp_IsPaymentCard == value)
                    return;

                prp_IsPaymentCard = value;
                OnPropertyChanged("IsPaymentCard");
            }
        }

        private bool prp_IsHotelAccount;
        public bool IsHotelAccount
        {
            get { return prp_IsHotelAccount; }
            set
            {
                if (prp_IsHotelAccount == value)
                    return;

                prp_IsHotelAccount = value;
                OnPropertyChanged("IsHotelAccount");
            }
        }
        #endregion

        /// <summary>
        /// Cash is preselected. The flags are independent booleans, so setting one does not clear
        /// the others. If InitializeCommands throws, the error is logged and the object is still
        /// returned.
        /// </summary>
        public DeliveryPaymentSelectViewModel(ContentPage u_Page, AppEngine.AppEngine u_AppEngine) : base(u_AppEngine, CONST_ClassName)
        {
            try
            {
                _Page = u_Page;

                IsCash = true;

                InitializeCommands();
            }
            catch (System.Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - Constructor: {1}.", CONST_ClassName, ex.Message));
            }
        }

        private void InitializeCommands()
        {
            BackCommand = new Command(async () => { await GoBack(); });

            // Validation runs synchronously here; only the alerts and the confirmation dialog are
            // posted to the main thread.
            BillSendOrderCommand = new Command(() =>
            {
                ZalvonoException myEx = null;
                myEx = ZalvonoException.GetDefault();

                myEx = z_BillOpenSendOrder_Validation();
                if (!myEx.Result)
                {
                    // The alert is queued and not awaited, so the command returns at once after a
                    // failed check.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                    });

                    return;
                }

                // The confirmation must be answered on the main thread before anything is sent;
                // answering No leaves the bill untouched.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    bool myIsConfirmed = await _Page.DisplayAlert("GARVETRA", AppResources.msg_CustomerBillPage_AskBeforeOrder, AppResources.msgBox_Yes, AppResources.msgBox_No);
                    if (!myIsConfirmed)
                    {
                        return;
                    }

                    await z_BillOpenSendOrder();
                });
            });
        }

        public async Task GoBack()
        {
            try
            {
                await _AppEngine.GARVETRANavigation.GoBack(false);
            }
            catch (System.Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - GoBack: {1}.", CONST_ClassName, ex.Message));
            }
        }


        /// <summary>
        /// Raises PropertyChanged for the name "SelectedPaymentType" so any binding on that name
        /// re-reads it; nothing is recomputed.
        /// </summary>
        public void Refresh_UI()
        {
            try
            {
                OnPropertyChanged("SelectedPaymentType");
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - UI_Update: {1}.", CONST_ClassName, ex.Message));
            }
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure is returned: read-only menu mode,
        /// empty bill, delivery hours, then no items left to send. For example, an empty bill in
        /// Menu_ReadOnly mode reports the read-only message, not the empty one. An exception in any
        /// check is logged and returned as a result built from its message, so callers always
        /// receive a result object.
        /// </summary>
        private ZalvonoException z_BillOpenSendOrder_Validation()
        {
            ZalvonoException myEx = null;
            myEx = ZalvonoException.GetDefault();

            try
            {
                if (_AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppEngine.AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_ReadOnly)
                {
                    myEx = ZalvonoException.Get(AppResources.msg_BillSendErr_eMenuReadOnly);
                    return myEx;
                }

                if (_AppEngine.RunTimeData.BillFeatures.BillOpen.IsEmpty)
                {
                    myEx = ZalvonoException.Get(AppResources.msg_BillSendErr_BillIsEmpty);
                    return myEx;
                }

                // Only the time of day of DateTime_Delivery is checked. A delivery two days ahead
                // at 18:30:00 is passed as 18:30:00. A failing result from the delivery settings
                // is returned unchanged.
                myEx = _AppEngine.AppConfigurationGARVETRA.DeliverySettings.OrderDeliveryHoursValidate(_AppEngine, new TimeSpan(_AppEngine.RunTimeData.BillFeatures.BillOpen.DateTime_Delivery.Hour, _AppEngine.RunTimeData.BillFeatures.BillOpen.DateTime_Delivery.Minute, _AppEngine.RunTimeData.BillFeatures.BillOpen.DateTime_Delivery.Second));
                if (!myEx.Result)
                {
                    return myEx;
                }

                // Counts only items still to be sent, so a bill whose items have all been sent
                // fails here even though it is not empty.
                if (_AppEngine.RunTimeData.BillFeatures.BillOpen.GetCountItemsNeedToSend() == 0)
                {
                    myEx = ZalvonoException.Get(AppResources.msg_BillSendErr_NoItems);
                    return myEx;
                }

                // Reached only after every check has passed.
                myEx.Result = true;
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - z_BillOpenSendOrder_Validation: {1}.", CONST_ClassName, ex.Message));
                myEx = ZalvonoException.Get("BillOpenSendOrder_Validation " + ex.Message);
            }

            return myEx;
        }

        private async Task z_BillOpenSendOrder()
        {
            // Returns at once if a send is already in progress. IsRunning is set inside the
            // background task and cleared in finally, so it is reset even when BillSend or
            // navigation throws.
            if (IsRunning) return;

            await Task.Run(async () =>
            {
                try
                {
                    IsRunning = true;

                    ZalvonoException myEx = null;
                    myEx = ZalvonoException.GetDefault();

                    if (IsPaymentCard)
                    {
                        _AppEngine.RunTimeData.BillFeatures.BillOpen.IsUserRequiredPayment = Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen.BillOpen.enm_IsUserRequiredPayment.PaidWithPaymentCard;
                    }
                    else
                    {
                        _AppEngine.RunTimeData.BillFeatures.BillOpen.IsUserRequiredPayment = Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen.BillOpen.enm_IsUserRequiredPayment.PaidAtMakingOrder;
                    }

                    // The result of BillSend decides the path: on failure its message is shown, on
                    // success the OK alert is shown and navigation follows.
                    myEx = _AppEngine.RunTimeData.BillFeatures.BillSend(true, true);
                    if (!myEx.Result)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                        });
                    }
                    else
                    {
                        // The success alert is queued, not awaited, so the navigation below starts
                        // while it is still on screen.
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillSendOK, "OK");
                        });

                        // Order matters here. Company info is opened first with true as second
                        // argument, then PopToTabbedPage targets the order info page.
                        await _AppEngine.GARVETRANavigation.GoPage(AppEngine.AppNavigation.enm_GARVETRA_PageNumbers.CustomerDelivery_CompanyInfo, true);
                        await Task.Delay(0);

                        await _AppEngine.GARVETRANavigation.PopToTabbedPage(AppEngine.AppNavigation.enm_GARVETRA_PageNumbers.CustomerDelivery_OrderInfo, false);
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
    }
}
