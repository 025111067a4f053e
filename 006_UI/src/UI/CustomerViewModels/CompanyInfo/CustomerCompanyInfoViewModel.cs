/*
 * View model behind the customer company info page. It shows the company logo, the company or
 * branch name, a welcome text and a top text rendered as HTML. SetCompanyInfoUI copies these
 * values from run-time data into private fields on a background task, then raises notifications
 * through RefreshUI; the getters return only those cached fields, so the page stays blank until it
 * runs. The call-waiter command asks for confirmation and then marks the bill for service. The
 * back command returns to the QR scan welcome page, logs out and clears the web service settings.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;

using System.Diagnostics;
using Xamarin.Essentials;
using Xamarin.Forms;

using Solletia.Basic.Exceptions;
using GARVETRA.AppEngine;
using AppConfiguration = GARVETRA.AppEngine.AppConfiguration;

namespace GARVETRA.UI.CustomerViewModels.CompanyInfo
{
    /// <summary>
    /// Uses _AppEngine, IsRunning and OnPropertyChanged from BaseViewModel.
    /// </summary>
    public class CustomerCompanyInfoViewModel : BaseViewModel, IDisposable
    {

        #region "PART 1. VARIABLES & INITIALIZATION"
        private const string CONST_ClassName = "CustomerCompanyInfoViewModel";

        private ICommand prp_BackCommand;
        private ICommand prp_CallWaiterCommand;

        /// <summary>
        /// Commands are set once in InitializeCommands. The setter raises a notification only when
        /// the reference changes.
        /// </summary>
        public ICommand BackCommand
        {
            get { return this.prp_BackCommand; }
            private set
            {
                if (object.Equals(this.prp_BackCommand, value))
                {
                    return;
                }
                this.prp_BackCommand = value;
                this.OnPropertyChanged("BackCommand");
            }
        }

        public ICommand CallWaiterCommand
        {
            get { return this.prp_CallWaiterCommand; }
            private set
            {
                if (object.Equals(this.prp_CallWaiterCommand, value))
                {
                    return;
                }
                this.prp_CallWaiterCommand = value;
                this.OnPropertyChanged("CallWaiterCommand");
            }
        }

        private ContentPage _Page;

        /// <summary>
        /// Cached display values, written only by SetCompanyInfoUI. The public getters return them
        /// without reading run-time data.
        /// </summary>
        private ImageSource prp_Company_Image;
        private string prp_Company_Name;
        private string prp_FoodMenu_WelcomeText;
        private string prp_FoodMenu_TextTop;

   


        /// <summary>
        /// Errors are logged, not thrown. A failure in InitializeCommands leaves the commands null.
        /// </summary>
        public CustomerCompanyInfoViewModel(ContentPage u_Page, GARVETRA.AppEngine.AppEngine u_AppEngine)
        : base(u_AppEngine, CONST_ClassName)
        {
            try
            {
                this._Page = u_Page;
                _AppEngine = u_AppEngine;
                InitializeCommands();
            }
            catch (Exception myException)
            {
                _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - CustomerCompanyInfoViewModel Constructor: {1}.", CONST_ClassName, myException.Message));
            }
        }

        public ImageSource Company_Image
        {
            get { return this.prp_Company_Image; }
        }

        public string Company_Name
        {
            get { return this.prp_Company_Name; }
        }

        public string FoodMenu_WelcomeText
        {
            get { return this.prp_FoodMenu_WelcomeText; }
        }

        public string FoodMenu_TextTop
        {
            get { return this.prp_FoodMenu_TextTop; }
        }

        /// <summary>
        /// Builds a new HtmlWebViewSource on every read. A null top text is replaced with an empty
        /// string and stored back before being passed through GetHtmlContent. Any exception is
        /// logged and the property returns null.
        /// </summary>
        public HtmlWebViewSource FoodMenu_TextTop_HtmlWebViewSource
        {
            get
            {
                try
                {
                    HtmlWebViewSource prp_HtmlWebViewSource_Return = new HtmlWebViewSource();
                    if (this.prp_FoodMenu_TextTop == null)
                    {
                        this.prp_FoodMenu_TextTop = string.Empty;
                    }
                    prp_HtmlWebViewSource_Return.Html = _AppEngine.RunTimeData.GetHtmlContent(this.prp_FoodMenu_TextTop);
                    return prp_HtmlWebViewSource_Return;
                }
                catch (Exception myException)
                {
                    _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - FoodMenu_TextTop_HtmlWebViewSource: {1}.", CONST_ClassName, myException.Message));
                }
                return null;
            }
        }

        /// <summary>
        /// True only in Menu_WithOrders mode. An exception while reading the configuration hides
        /// the button by returning false.
        /// </summary>
        public bool IsVisibleCallWaiterButton
        {
            get
            {
                try
                {
                    if (_AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_WithOrders)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (Exception myException)
                {
                    return false;
                }
            }
        }


        private void InitializeCommands()
        {
            try
            {
                this.BackCommand = new Command(async () => await GoBack());

                this.CallWaiterCommand = new Command(async () => await CustomerCallWaiter());
            }
            catch (Exception myException)
            {
                _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - InitializeCommands: {1}.", CONST_ClassName, myException.Message));
            }
        }
        #endregion


        #region "PART 2. OPERATIONAL SUBS"
        /// <summary>
        /// Runs on a thread-pool thread, with IsRunning true for the whole copy and cleared in
        /// finally even after an error.
        /// </summary>
        public Task SetCompanyInfoUI()
        {
            return Task.Run(() =>
            {
                try
                {

                    //---------- Prepare context LOADING, Start -----------
                    this.IsRunning = true;

                    this.prp_Company_Image = _AppEngine.RunTimeData.CompanyInfo.LogoImage;
                    // The branch name wins whenever it is non-empty. For example, Name "A" with
                    // Branch_Name "B" shows "B", and with an empty Branch_Name it shows "A".
                    if (string.IsNullOrEmpty(_AppEngine.RunTimeData.CompanyInfo.Branch_Name))
                    {
                        this.prp_Company_Name = _AppEngine.RunTimeData.CompanyInfo.Name;
                    }
                    else
                    {
                        this.prp_Company_Name = _AppEngine.RunTimeData.CompanyInfo.Branch_Name;
                    }


                    //Texts
                    this.prp_FoodMenu_WelcomeText = _AppEngine.RunTimeData.FoodMenuFeatures.FoodMenuInfo.WelcomeText;
                    this.prp_FoodMenu_TextTop = _AppEngine.RunTimeData.FoodMenuFeatures.FoodMenuInfo.TextTop;

                    // Notifies bindings only after all four fields are set. If a read above
                    // throws, RefreshUI is skipped and the page keeps its earlier values.
                    this.RefreshUI();
                    //---------- Prepare context LOADING, End -----------

                }
                catch (Exception myException)
                {
                    _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - Load_StockCardDetails: {1}.", CONST_ClassName, myException.Message));
                }
                finally
                {
                    this.IsRunning = false;
                }
            });
        }

        /// <summary>
        /// FoodMenu_TextTop itself is not notified. Bindings that need the top text should use
        /// FoodMenu_TextTop_HtmlWebViewSource, which is rebuilt on each read.
        /// </summary>
        public void RefreshUI()
        {
            try
            {
                this.OnPropertyChanged("Company_Image");
                this.OnPropertyChanged("Company_Name");

                this.OnPropertyChanged("FoodMenu_WelcomeText");
                this.OnPropertyChanged("FoodMenu_TextTop_HtmlWebViewSource");
            }
            catch (Exception myException)
            {
                _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - RefreshUI: {1}.", CONST_ClassName, myException.Message));
            }
        }


        /// <summary>
        /// Navigates first, then logs out, then clears the web service settings. If navigation
        /// throws, the last two steps are skipped because they share the same try block.
        /// </summary>
        public async Task GoBack()
        {
            try
            {
                await _AppEngine.GARVETRANavigation.GoPage(AppNavigation.enm_GARVETRA_PageNumbers.Customer_WelcomeScanQRCode, false);
                _AppEngine.Logout(false);
                _AppEngine.RunTimeData.WebServiceSettings.Clear();
            }
            catch (Exception myException)
            {
                _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - GoBack: {1}.", CONST_ClassName, myException.Message));
            }
        }



        /// <summary>
        /// Awaits DisplayAlert directly, so it relies on the command being run from the UI thread.
        /// </summary>
        private async Task CustomerCallWaiter()
        {
            try
            {
                //Create object to catche error & warning messages from subs.
                ZalvonoException myEx = null;
                myEx = ZalvonoException.GetDefault();


                //Ask question if not cancelled
                if (await this._Page.DisplayAlert("GARVETRA", GARVETRA.Resources.Language.AppResources.msg_BillSetState_CustomerCallServiceQuestion, GARVETRA.Resources.Language.AppResources.msgBox_Yes, GARVETRA.Resources.Language.AppResources.msgBox_No) == false)
                {
                    return;
                }



                // Passes true to mark the bill as needing service. A false Result shows the
                // returned message and skips the thank-you alert.
                myEx = _AppEngine.RunTimeData.BillFeatures.CustomerSetCallService(true);
                if (myEx.Result == false)
                {
                    await this._Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                    return;
                }


                await this._Page.DisplayAlert("GARVETRA", GARVETRA.Resources.Language.AppResources.msg_BillSetState_CustomerCallServiceThanks, "OK");
            }
            catch (Exception myException)
            {
                _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - OpenPageCategoryMenu: {1}.", CONST_ClassName, myException.Message));
            }
        }
        
        #endregion





        #region "PART 10. SCRAP AREA"
        /// <summary>
        /// Navigates to the category menu page and logs any navigation error.
        /// </summary>
        private async Task OpenPageCategory()
        {
            try
            {
                await _AppEngine.GARVETRANavigation.GoPage(AppNavigation.enm_GARVETRA_PageNumbers.Customer_CategoryMenu, false);
            }
            catch (Exception myException)
            {
                _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - OpenPageCategoryMenu: {1}.", CONST_ClassName, myException.Message));
            }
        }

        private async Task OpenPageFoodMenu()
        {
            try
            {
                await _AppEngine.GARVETRANavigation.GoPage(AppNavigation.enm_GARVETRA_PageNumbers.Customer_FoodMenu, false);
            }
            catch (Exception myException)
            {
                _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - OpenPageCategoryMenu: {1}.", CONST_ClassName, myException.Message));
            }
        }

        private async Task OpenPageBill()
        {
            try
            {
                await _AppEngine.GARVETRANavigation.GoPage(AppNavigation.enm_GARVETRA_PageNumbers.Customer_Bill, false);
            }
            catch (Exception myException)
            {
                _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - OpenPageBill: {1}.", CONST_ClassName, myException.Message));
            }
        }

        /// <summary>
        /// Food delivery mode opens the delivery payment welcome page. Every other mode opens the
        /// customer payment welcome page.
        /// </summary>
        private async Task OpenPageBillPayment()
        {
            try
            {
                if (_AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_FoodDelivery)
                {
                    await _AppEngine.GARVETRANavigation.GoPage(AppNavigation.enm_GARVETRA_PageNumbers.CustomerDelivery_PaymentWelcome, false);
                }
                else
                {
                    await _AppEngine.GARVETRANavigation.GoPage(AppNavigation.enm_GARVETRA_PageNumbers.Customer_PaymentWelcome, false);
                }
            }
            catch (Exception myException)
            {
                _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - OpenPageBillPayment: {1}.", CONST_ClassName, myException.Message));
            }
        }

        #endregion



        #region "PART 15. Dispose resources"
        private bool disposedValue = false;

        /// <summary>
        /// Only drops the cached logo reference. This view model subscribes to no events, so there
        /// is nothing to unsubscribe.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                try
                {
                    if (disposing)
                    {
                        this.prp_Company_Image = null;
                    }
                }
                catch (Exception myException)
                {
                    this._AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - Dispose: {1}.", CONST_ClassName, myException.Message));
                }

                // Set even if clearing failed, so later Dispose calls do nothing.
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
