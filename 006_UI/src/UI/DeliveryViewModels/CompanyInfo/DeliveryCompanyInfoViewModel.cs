/*
 * Backs a delivery company info screen. SetCompanyInfoUI copies the company logo and name, the
 * opening hours, a delivery status line and food menu texts into private fields on a background
 * task. It reads them from the app engine's runtime data and delivery settings. RefreshUI then
 * raises change notifications so bindings reread the get-only properties, which return null until
 * SetCompanyInfoUI has run. Two commands navigate through the app engine: back to the QR scan
 * welcome page, which also logs the customer out, or forward to the delivery order info page.
 * Failures are passed to TrackError and never rethrown.
 */
using GARVETRA.AppEngine;
using GARVETRA.UI.CustomerViewModels;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace GARVETRA.UI.DeliveryViewModels.CompanyInfo
{
    public class DeliveryCompanyInfoViewModel : BaseViewModel, IDisposable
    {
        #region Constructors
        private const string CONST_ClassName = "CustomerCompanyInfoViewModel";

        private ContentPage _Page;

        private ICommand _BackCommand;
        public ICommand BackCommand
        {
            get { return _BackCommand; }
            private set
            {
                // Returning early on an equal value keeps bindings from being notified when the
                // same command is assigned again.
                if (object.Equals(_BackCommand, value))
                {
                    return;
                }
                _BackCommand = value;
                this.OnPropertyChanged("BackCommand");
            }
        }

        private ICommand _OrderInfoCommand;
        public ICommand OrderInfoCommand
        {
            get { return _OrderInfoCommand; }
            private set
            {
                if (object.Equals(_OrderInfoCommand, value))
                {
                    return;
                }
                _OrderInfoCommand = value;
                this.OnPropertyChanged("OrderInfoCommand");
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="u_Page"></param>
        /// <param name="u_AppEngine"></param>
        public DeliveryCompanyInfoViewModel(ContentPage u_Page, AppEngine.AppEngine u_AppEngine) : base(u_AppEngine, CONST_ClassName)
        {
            // If command setup throws, the error is logged and the view model is still returned,
            // with BackCommand or OrderInfoCommand possibly left null.
            try
            {
                _Page = u_Page;
                _AppEngine = u_AppEngine;

                //Initialize Commands
                InitializeCommands();
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 3, string.Format("{0} - DeliveryCompanyInfoViewModel Constructor: {1}.", CONST_ClassName, ex.Message), true);
            }

        }
        #endregion

        #region Properties
        /// <summary>
        /// The backing fields below have no setters. They are written only inside SetCompanyInfoUI,
        /// and by Dispose for the image, so RefreshUI must follow any write for bindings to see it.
        /// </summary>
        private ImageSource prp_Company_Image;
        public ImageSource Company_Image
        {
            get { return prp_Company_Image; }
        }

        private string prp_Company_Name;
        public string Company_Name
        {
            get { return prp_Company_Name; }
        }

        private string prp_FoodMenu_WelcomeText;
        public string FoodMenu_WelcomeText
        {
            get { return prp_FoodMenu_WelcomeText; }
        }

        private string prp_FoodMenu_Status;
        public string FoodMenu_Status
        {
            get { return prp_FoodMenu_Status; }
        }

        private string prp_OpenHours;
        public string OpenHours
        {
            get { return prp_OpenHours; }
        }

        private string prp_FoodMenu_TextTop;
        public string FoodMenu_TextTop
        {
            get { return prp_FoodMenu_TextTop; }
        }

        /// <summary>
        /// Builds a new HtmlWebViewSource on every read from prp_FoodMenu_TextTop, passed through
        /// GetHtmlContent; a null text is first replaced in the field by an empty string. Because
        /// this value is computed, RefreshUI notifies this name and not FoodMenu_TextTop.
        /// </summary>
        public HtmlWebViewSource FoodMenu_TextTop_HtmlWebViewSource
        {
            get
            {
                try
                {
                    HtmlWebViewSource u_HtmlSource = new HtmlWebViewSource();
                    if (prp_FoodMenu_TextTop == null)
                    {
                        prp_FoodMenu_TextTop = string.Empty;
                    }
                    u_HtmlSource.Html = _AppEngine.RunTimeData.GetHtmlContent(prp_FoodMenu_TextTop);

                    return u_HtmlSource;
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 3, string.Format("{0} - FoodMenu_TextTop_HtmlWebViewSource: {1}.", CONST_ClassName, ex.Message), true);
                }

                // Reached only when building the source threw; the binding then receives null.
                return null;
            }
        }

        #endregion

        #region Functions
        /// <summary>
        /// Initialize Commands
        /// </summary>
        private void InitializeCommands()
        {
            // Both commands wrap async methods in async lambdas; each of those methods catches its
            // own exceptions inside the command handler.
            try
            {
                //Back Command
                this.BackCommand = new Command(async () => await GoBack());

                //Order Info
                this.OrderInfoCommand = new Command
                (
                    async () => await DeliveryOrderInfoShowPage()
                );

            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 3, string.Format("{0} - InitializeCommands: {1}.", CONST_ClassName, ex.Message), true);
            }

        }

        /// <summary>
        /// SetCompanyInfoUI
        /// </summary>
        public Task SetCompanyInfoUI()
        {
            // Runs the load on a thread-pool task and returns it so callers can await completion.
            // Inside, the displayed name falls back from Branch_Name to Name when the branch name
            // is null or empty. Opening hours use the escaped TimeSpan pattern hh\:mm, so 8 hours
            // 5 minutes prints as 08:05.
            return Task.Run(() =>
            {
                try
                {
                    // IsRunning is set for the whole load and cleared in finally, even when a step
                    // throws.
                    base.IsRunning = true;
                    prp_Company_Image = _AppEngine.RunTimeData.CompanyInfo.LogoImage;

                    //Company_Name
                    if (string.IsNullOrEmpty(_AppEngine.RunTimeData.CompanyInfo.Branch_Name))
                    {
                        this.prp_Company_Name = _AppEngine.RunTimeData.CompanyInfo.Name;
                    }
                    else
                    {
                        this.prp_Company_Name = _AppEngine.RunTimeData.CompanyInfo.Branch_Name;
                    }

                    //Open_Hours
                    prp_OpenHours = $"{GARVETRA.Resources.Language.AppResources.lbl_CustomerDeliveryCompanyInfo_OpenHours}:  {_AppEngine.AppConfigurationGARVETRA.DeliverySettings.OpenHoursFrom.ToString(@"hh\:mm")} - {_AppEngine.AppConfigurationGARVETRA.DeliverySettings.OpenHoursTo.ToString(@"hh\:mm")} ({GARVETRA.Resources.Language.AppResources.lbl_CustomerDeliveryCompanyInfo_OpenHours_OrderTo} {_AppEngine.AppConfigurationGARVETRA.DeliverySettings.OpenHoursOrderTo.ToString(@"hh\:mm")})";

                    //Status
                    _AppEngine.RunTimeData.DeliveryTimeFeatures.GetDeliveryTime(true);

                    // GetDeliveryTime(true) runs before the status is chosen, and the last branch
                    // reads ActualDeliveryTimeMinutes after it. The checks run in order, so a time
                    // at or after OpenHoursTo, or before OrderFrom, gives Closed before
                    // IsTodayOpen is looked at. With OrderFrom 10:00 and OpenHoursTo 22:00, both
                    // 22:00 and 09:59 show Closed, while 15:00 on an open day shows the delivery
                    // time in minutes.
                    if (DateTime.Now.TimeOfDay >= _AppEngine.AppConfigurationGARVETRA.DeliverySettings.OpenHoursTo)
                    {
                        prp_FoodMenu_Status = GARVETRA.Resources.Language.AppResources.lbl_CustomerDeliveryCompanyInfo_Closed;
                    }
                    else if (DateTime.Now.TimeOfDay < _AppEngine.AppConfigurationGARVETRA.DeliverySettings.OrderFrom)
                    {
                        prp_FoodMenu_Status = GARVETRA.Resources.Language.AppResources.lbl_CustomerDeliveryCompanyInfo_Closed;
                    }
                    else if (!_AppEngine.AppConfigurationGARVETRA.DeliverySettings.IsTodayOpen)
                    {
                        // Only reached between OrderFrom and OpenHoursTo, so TodayIsClosed appears
                        // only inside that window.
                        prp_FoodMenu_Status = GARVETRA.Resources.Language.AppResources.lbl_CustomerDeliveryCompanyInfo_TodayIsClosed;
                    }
                    else
                    {
                        prp_FoodMenu_Status = $"{GARVETRA.Resources.Language.AppResources.lbl_CustomerDeliveryCompanyInfo_DeliveryTime}:   {_AppEngine.RunTimeData.DeliveryTimeFeatures.ActualDeliveryTimeMinutes} min.";
                    }

                    // Menu texts are read last; a failure earlier in the block skips them and
                    // RefreshUI, leaving the previous values in place.
                    prp_FoodMenu_WelcomeText = _AppEngine.RunTimeData.FoodMenuFeatures.FoodMenuInfo.WelcomeText;
                    //FoodMenu_TextTop
                    prp_FoodMenu_TextTop = _AppEngine.RunTimeData.FoodMenuFeatures.FoodMenuInfo.TextTop;

                    //Refresh UI
                    RefreshUI();
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 3, string.Format("{0} - SetCompanyInfoUI: {1}.", CONST_ClassName, ex.Message), true);
                }
                finally
                {
                    base.IsRunning = false;
                }
            });
        }
        /// <summary>
        /// For this all properties are readonly we can call this function to refresh UI bindings, after they have been loaded
        /// </summary>
        public void RefreshUI()
        {
            // Raises PropertyChanged for each displayed property, including the computed HTML
            // source; when called from SetCompanyInfoUI it runs on the background task's thread.
            try
            {
                //Refresh UI
                this.OnPropertyChanged("Company_Image");
                this.OnPropertyChanged("Company_Name");
                this.OnPropertyChanged("FoodMenu_Status");
                this.OnPropertyChanged("OpenHours");
                this.OnPropertyChanged("FoodMenu_WelcomeText");
                this.OnPropertyChanged("FoodMenu_TextTop_HtmlWebViewSource");
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 3, string.Format("{0} - RefreshUI: {1}.", CONST_ClassName, ex.Message), true);
            }
        }

        /// <summary>
        /// GoBack
        /// </summary>
        public async Task GoBack()
        {
            try
            {
                // Navigation runs first; if it throws, the catch skips Logout and the clearing of
                // web service settings.
                await _AppEngine.GARVETRANavigation.GoPage(GARVETRA.AppEngine.AppNavigation.enm_GARVETRA_PageNumbers.Customer_WelcomeScanQRCode, true);

                //We need to reset Customer
                _AppEngine.Logout(false);
                // Logout(false) and clearing WebServiceSettings reset the customer session once
                // the page has been left.
                _AppEngine.RunTimeData.WebServiceSettings.Clear();

             }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 3, string.Format("{0} - GoBack: {1}.", CONST_ClassName, ex.Message), true);
            }
        }

        /// <summary>
        /// Show delivery order info page
        /// </summary>
        private async Task DeliveryOrderInfoShowPage()
        {
            try
            {
                // Passes false to GoPage here, where GoBack passes true.
                await _AppEngine.GARVETRANavigation.GoPage(GARVETRA.AppEngine.AppNavigation.enm_GARVETRA_PageNumbers.CustomerDelivery_OrderInfo, false);
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 3, string.Format("{0} - OrderInfoShowPage: {1}.", CONST_ClassName, ex.Message), true);
            }
        }

        #endregion

        #region IDisposable Support
        private bool disposedValue = false;

        /// <summary>
        /// disposedValue turns every call after the first into a no-op. Only the image reference is
        /// released; the string fields and commands are left as they are.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                try
                {
                    if (disposing)
                    {
                        prp_Company_Image = null;
                    }
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 3, string.Format("{0} - Dispose: {1}.", CONST_ClassName, ex.Message), true);
                }

                disposedValue = true;
            }
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
