/*
 * Shows the delivery company-info screen as a Xamarin.Forms page whose binding context is a
 * DeliveryCompanyInfoViewModel, built from this page and the shared AppEngine. Each time the page
 * appears, it asks the engine to close the loading page and has the view model refresh the company
 * info. Only on the first appearance does it also scroll the content back to the top. On
 * disappearing it adjusts the navigation's PreviousPage, the back button is swallowed, and Dispose
 * releases the view model at most once.
 */
using System;
using System.Diagnostics;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using GARVETRA.AppEngine;
using GARVETRA.UI.DeliveryViewModels.CompanyInfo;

namespace GARVETRA.UI.DeliveryPages.CompanyInfo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeliveryCompanyInfoPage : ContentPage, IDisposable
    {
        #region Vars
        #region Const
        private const string CONST_ClassName = "DeliveryCompanyInfoPage";
        #endregion
        #region Objects
        private GARVETRA.UI.DeliveryViewModels.CompanyInfo.DeliveryCompanyInfoViewModel _DeliveryCompanyInfoViewModel;
        GARVETRA.AppEngine.AppEngine _AppEngine;
        #endregion
        #region Temporary
        /// <summary>
        /// Set in the finally block after the first OnAppearing, even if that call threw, so the
        /// scroll-to-top happens only on the first display.
        /// </summary>
        private bool tmp_WasShown = false;
        /// <summary>
        /// Guards Dispose(bool) so that a second call does nothing.
        /// </summary>
        private bool disposedValue;
        #endregion
        #endregion
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="DeliveryCompanyInfoPage"/> class.
        /// </summary>
        /// <param name="u_AppEngine">The u application engine.</param>
        public DeliveryCompanyInfoPage(GARVETRA.AppEngine.AppEngine u_AppEngine)
        {
            try
            {
                InitializeComponent();

                _AppEngine = u_AppEngine;

                _DeliveryCompanyInfoViewModel = new GARVETRA.UI.DeliveryViewModels.CompanyInfo.DeliveryCompanyInfoViewModel(this, _AppEngine);
                this.BindingContext = _DeliveryCompanyInfoViewModel;

            }
            catch (Exception ex)
            {
                // Constructor failures are reported through the engine's TrackError, tagged with
                // the class name and "Constructor".
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - Constructor: {1}.", CONST_ClassName, ex.Message), true);
            }
        }
        #endregion
        #region Custom Methods
        protected override void OnAppearing()
        {
            base.OnAppearing();

            try
            {
                _AppEngine.OnAplicationLoading(new AppEngine.AppEngine.cls_AplicationLoadingEventArgs(AppEngine.AppEngine.cls_AplicationLoadingEventArgs.enm_AplicationLoading.CloseLoadingPage));

                _DeliveryCompanyInfoViewModel.SetCompanyInfoUI();

                if (!tmp_WasShown)
                {
                    // The scroll is posted to the main thread, so it runs after OnAppearing
                    // returns; passing false jumps to the top with no animation.
                    Device.BeginInvokeOnMainThread(async () =>
                                                  {
                                                      //---- Sets the ScrollView at the Top
                                                      await fro_ScrollView_CompanyInfo.ScrollToAsync(0, 0, false);
                                                  });
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message); //Occasionally runs into issues when trying to display UI whilst the Loading Page is still appearing - Just ignore & allow the UI to display
            }
            finally
            {
                tmp_WasShown = true; //Detects whether the Page has opened for the first time or whether it is just becoming visible after going behind another page
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            try
            {
                // Unless the previous page is Delivery_CompanyInfo, it is reset to Waiter_Tables
                // when leaving; any exception here is ignored.
                if (_AppEngine.GARVETRANavigation.PreviousPage != AppNavigation.enm_GARVETRA_TabbedPageNumbers.Delivery_CompanyInfo)
                {
                    _AppEngine.GARVETRANavigation.PreviousPage = AppEngine.AppNavigation.enm_GARVETRA_TabbedPageNumbers.Waiter_Tables;
                }
            }
            catch (Exception)
            {

            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so the hardware back button never
            // pops this page.
            return true;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    try
                    {
                        // Runs only when called through the public Dispose; errors are tracked
                        // rather than rethrown.
                        _DeliveryCompanyInfoViewModel.Dispose();
                        fro_ScrollView_CompanyInfo = null;
                    }
                    catch (Exception ex)
                    {
                        _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - Dispose: {1}.", CONST_ClassName, ex.Message), true);
                    }
                }

                // Set even when releasing the view model failed, so disposal is not retried.
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
