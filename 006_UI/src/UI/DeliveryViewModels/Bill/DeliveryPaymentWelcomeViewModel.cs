/*
 * Backs the first delivery payment page. It reports whether the bill has items and lets the user
 * continue to delivery rate selection. IsVisibleNextButton and TextItemsInfo are derived from the
 * BillOpen property and re-announced whenever BillOpen is set or RefreshUI is called.
 * ButtonNextCommand validates the bill and shows any failure as an alert; otherwise it asks the
 * engine's delivery time features for a time and opens the rate selection page. Dispose drops the
 * bill reference.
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
    public class DeliveryPaymentWelcomeViewModel : BaseViewModel, IDisposable
    {
        #region Constants
        private const string CONST_ClassName = "DeliveryPaymentWelcomeViewModel";
        #endregion

        #region Commands
        private ICommand m_BackCommand;
        public ICommand BackCommand
        {
            get { return m_BackCommand; }
            private set
            {
                if (object.Equals(m_BackCommand, value))
                    return;

                m_BackCommand = value;
                OnPropertyChanged("BackCommand");
            }
        }

        private ICommand m_ButtonNextCommand;
        public ICommand ButtonNextCommand
        {
            get { return m_ButtonNextCommand; }
            private set
            {
                if (object.Equals(m_ButtonNextCommand, value))
                    return;

                m_ButtonNextCommand = value;
                OnPropertyChanged("ButtonNextCommand");
            }
        }
        #endregion

        #region Fields
        private ContentPage _Page;
        #endregion

        #region Properties
        private cls_BillOpen prp_BillOpen;
        public cls_BillOpen BillOpen
        {
            get { return prp_BillOpen; }
            set
            {
                // The derived properties are announced along with BillOpen because both are
                // computed from it.
                if (prp_BillOpen == value)
                    return;

                prp_BillOpen = value;
                OnPropertyChanged("IsVisibleNextButton");
                OnPropertyChanged("TextItemsInfo");
                OnPropertyChanged("BillOpen");
            }
        }

        /// <summary>
        /// True only when BillOpen is not IsEmpty and has at least one item. If reading the bill
        /// throws, for example while BillOpen is still null, the catch returns true and the button
        /// stays visible.
        /// </summary>
        public bool IsVisibleNextButton
        {
            get
            {
                try
                {
                    if (BillOpen.IsEmpty)
                    {
                        return false;
                    }
                    else
                    {
                        if (BillOpen.Items.Count == 0)
                        {
                            return false;
                        }
                    }

                    return true;
                }
                catch (Exception)
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Gives the no-items text for an empty bill, a bill with zero items, or any exception such
        /// as a null BillOpen; otherwise the items text. On error this leans the opposite way from
        /// IsVisibleNextButton.
        /// </summary>
        public string TextItemsInfo
        {
            get
            {
                try
                {
                    if (BillOpen.IsEmpty)
                    {
                        return AppResources.lbl_CustomerDeliveryPayment_NoItems_Info;
                    }
                    else
                    {
                        if (BillOpen.Items.Count == 0)
                        {
                            return AppResources.lbl_CustomerDeliveryPayment_NoItems_Info;
                        }
                    }

                    return AppResources.lbl_CustomerDeliveryPayment_Items_Info;
                }
                catch (Exception)
                {
                    return AppResources.lbl_CustomerDeliveryPayment_NoItems_Info;
                }
            }
        }

        #endregion

        /// <summary>
        /// BillOpen is not assigned here, so both derived properties fall back to their catch
        /// branches until the owner sets it.
        /// </summary>
        public DeliveryPaymentWelcomeViewModel(ContentPage u_Page, AppEngine.AppEngine u_AppEngine) : base(u_AppEngine, CONST_ClassName)
        {
            try
            {
                _Page = u_Page;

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
            ButtonNextCommand = new Command(async () => { await ButtonNext(); });
        }

        /// <summary>
        /// Picks the company info page by web service mode: Menu_FoodDelivery opens the delivery
        /// variant, and any other mode opens the customer one.
        /// </summary>
        private async Task OpenPageCompanyInfoMenu()
        {
            try
            {
                if (_AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppEngine.AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_FoodDelivery)
                {
                    await _AppEngine.GARVETRANavigation.GoPage(AppEngine.AppNavigation.enm_GARVETRA_PageNumbers.CustomerDelivery_CompanyInfo, false);
                }
                else
                {
                    await _AppEngine.GARVETRANavigation.GoPage(AppEngine.AppNavigation.enm_GARVETRA_PageNumbers.Customer_CompanyInfo, false);
                }
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - OpenPageCategoryMenu: {1}.", CONST_ClassName, ex.Message));
            }
        }

        /// <summary>
        /// Needed when the bill's contents change but its reference does not, since the BillOpen
        /// setter notifies only on a new reference. Failures here are logged at level 1.
        /// </summary>
        public void RefreshUI()
        {
            try
            {
                OnPropertyChanged("BillOpen");
                OnPropertyChanged("IsVisibleNextButton");
                OnPropertyChanged("TextItemsInfo");
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 1, string.Format("{0} - RefreshUI error: {1}.", CONST_ClassName, ex.Message));
            }
        }

        public async Task GoBack()
        {
            try
            {
                // Back navigation here goes through GoBackTabbedPage, not GoBack.
                await _AppEngine.GARVETRANavigation.GoBackTabbedPage();
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - GoBack: {1}.", CONST_ClassName, ex.Message));
            }
        }

        /// <summary>
        /// IsRunning stays true for the whole step. It is cleared in finally, which also covers the
        /// early return after a failed validation.
        /// </summary>
        private async Task ButtonNext()
        {
            ZalvonoException myEx = null;
            try
            {
                myEx = ZalvonoException.GetDefault();
                IsRunning = true;

                myEx = z_Bill_Validation();
                if (!myEx.Result)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                    });

                    return;
                }

                // The delivery time is requested from the engine before the rate page opens.
                // Navigation does not depend on the returned result.
                myEx = _AppEngine.RunTimeData.DeliveryTimeFeatures.GetDeliveryTime(true);

                await _AppEngine.GARVETRANavigation.GoPage(AppEngine.AppNavigation.enm_GARVETRA_PageNumbers.CustomerDelivery_DeliveryRateSelect, false);
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - ButtonNext: {1}.", CONST_ClassName, ex.Message));
            }
            finally
            {
                IsRunning = false;
            }
        }

        /// <summary>
        /// Checks run in order and the first failure wins: already registered, which reads the view
        /// model's BillOpen, then empty, no items, and a non-zero IDNum, which read the engine's
        /// run-time bill. A registered bill with IDNum 5 reports the registered message. A null
        /// BillOpen throws, and the exception is logged at level 1 and returned as a result
        /// carrying only its message.
        /// </summary>
        private ZalvonoException z_Bill_Validation()
        {
            ZalvonoException myEx = null;
            myEx = ZalvonoException.GetDefault();

            try
            {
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

                if(_AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum != 0)
                {
                    myEx = ZalvonoException.Get(AppResources.msg_Bill_Delivery_AlreadySend);
                    return myEx;
                }

                myEx.Result = true;
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 1, string.Format("{0} - z_BillRegister_Validation: {1}.", CONST_ClassName, ex.Message));
                myEx = ZalvonoException.Get(ex.Message);
            }

            return myEx;
        }

        #region IDisposable Support
        private bool disposedValue = false; 

        /// <summary>
        /// Clears the bill reference only when called with true. The disposedValue flag turns any
        /// later call into a no-op.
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
                    }
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - Dispose: {1}.", CONST_ClassName, ex.Message));
                }

                disposedValue = true;
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
