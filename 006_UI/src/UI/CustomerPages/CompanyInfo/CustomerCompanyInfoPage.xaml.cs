/*
 * Shows a company information page whose bindings come from a CustomerCompanyInfoViewModel built
 * in the constructor with the shared AppEngine. Each time the page appears it asks the AppEngine
 * to close the loading page and has the view model refresh its company info UI, but only the first
 * appearance resets the scroll view to the top. On disappearing it adjusts the navigation's
 * previous-page value, the hardware back button is swallowed, and Dispose passes disposal to the
 * view model once.
 */
using Solletia.OBERON.ApplicationEnvironment;
using GARVETRA.UI.CustomerViewModels.CompanyInfo;
using System;
using System.Diagnostics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.CustomerPages.CompanyInfo
{
    /// <summary>
    /// Represents the CustomerCompanyInfoPage.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerCompanyInfoPage : ContentPage
    {
        #region Const

        /// <summary>
        /// Prefix for messages sent to TrackError, so log entries name this page.
        /// </summary>
        private const string CONST_ClassName = "CustomerCompanyInfoPage";

        #endregion // Const

        #region Fields

        /// <summary>
        /// Created once in the constructor and used as the BindingContext; OnAppearing and Dispose
        /// both call into it.
        /// </summary>
        CustomerCompanyInfoViewModel _CustomerCompanyInfoViewModel;

        AppEngine.AppEngine _AppEngine;

        /// <summary>
        /// Set in the finally block of the first OnAppearing, even if that call throws, so the
        /// scroll reset is attempted at most once per page instance.
        /// </summary>
        bool tmp_WasShown = false;

        #region IDisposable Support

        private bool disposedValue = false; // To detect redundant calls

        #endregion // IDisposable Support

        #endregion // Fields

        #region Constructors

        /// <summary>
        /// Create an instance of CustomerCompanyInfoPage.
        /// </summary>
        /// <param name="u_AppEngine">The AppEngine</param>
        public CustomerCompanyInfoPage(AppEngine.AppEngine u_AppEngine)
        {
            try
            {
                // Builds the XAML controls, including the scroll view that OnAppearing scrolls.
                InitializeComponent();

                this._AppEngine = u_AppEngine;

                //-> Create the viewmodel
                _CustomerCompanyInfoViewModel = new CustomerCompanyInfoViewModel(this, _AppEngine);

                BindingContext = _CustomerCompanyInfoViewModel;
            }
            catch (Exception e)
            {
                _AppEngine.TrackError(e, TraceEventType.Error, 3, string.Format("{0} - Constructor: {1}.", CONST_ClassName, e.Message), true);
            }
        }

        #endregion // Constructors

        #region Methods

        #region Forms DOTNET Methods

        #region Page Events

        /// <summary>
        /// Called when the page appears on the screen
        /// </summary>
        protected override void OnAppearing()
        {
            //-> Page appearing
            base.OnAppearing();
            try
            {
                // Sent on every appearance, not only the first.
                _AppEngine.OnAplicationLoading(new AppEngine.AppEngine.cls_AplicationLoadingEventArgs(AppEngine.AppEngine.cls_AplicationLoadingEventArgs.enm_AplicationLoading.CloseLoadingPage));

                // Refreshes the view model's data each time the page is shown, so returning to the
                // page updates it.
                _CustomerCompanyInfoViewModel.SetCompanyInfoUI();

                // The scroll is posted to the main thread and not awaited here, so OnAppearing
                // returns before it finishes and this catch does not see its exceptions.
                if (!tmp_WasShown)
                    Device.BeginInvokeOnMainThread(async () => await fro_ScrollView_CompanyInfo.ScrollToAsync(0, 0, false));
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            finally
            {
                tmp_WasShown = true;
            }
        }

        /// <summary>
        /// Called when the page disappears from the screen
        /// </summary>
        protected override void OnDisappearing()
        {
            //-> Page Disappearing
            base.OnDisappearing();
            try
            {
                // Unless the previous page is already Customer_CompanyInfo, it is overwritten with
                // Waiter_Tables; any exception here is ignored.
                if (_AppEngine.GARVETRANavigation.PreviousPage != AppEngine.AppNavigation.enm_GARVETRA_TabbedPageNumbers.Customer_CompanyInfo)
                {
                    _AppEngine.GARVETRANavigation.PreviousPage = AppEngine.AppNavigation.enm_GARVETRA_TabbedPageNumbers.Waiter_Tables;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Called when the android back button was pressed
        /// </summary>
        /// <returns>Returns true to cancel standard android navigation</returns>
        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so Android's back navigation never
            // leaves this page through the hardware button.
            return true;
        }

        #endregion // Page Events

        #endregion // Forms DOTNET Methods

        #region Interfaces

        #region IDisposable

        /// <summary>
        /// Dispose the object
        /// </summary>
        /// <param name="disposing">Call dispose or not</param>
        protected virtual void Dispose(bool disposing)
        {
            // Makes repeated Dispose calls do nothing.
            if (!disposedValue)
            {
                try
                {
                    if (disposing)
                    {
                        _CustomerCompanyInfoViewModel.Dispose();
                    }
                }
                catch (Exception e)
                {
                    _AppEngine.TrackError(e, TraceEventType.Error, 3, string.Format("{0} - Dispose: {1}.", CONST_ClassName, e.Message), true);
                }

                // Set even when disposing the view model throws, so a failed disposal is not
                // retried.
                disposedValue = true;
            }
        }

        /// <summary>
        /// Dispose the object
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #endregion // Interfaces

        #endregion //Methods
    }


}
