/*
 * Connects the tables page to its view model and the app engine, and handles the page's lifecycle.
 * The constructor builds the controls, creates the view model with this page and the engine, and
 * makes it the binding source. When the page appears, the loading page is closed. When it
 * disappears, this tab is recorded as the previous page. The back button is swallowed, and Dispose
 * releases the view model and the control references once.
 */
using GARVETRA.AppEngine;
using GARVETRA.UI.WaiterViewModels.Tables;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.WaiterPages.Tables
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WaiterTablesPage : ContentPage, IDisposable
    {
        // --<< VARIABLES DE CLASS >>------------------------------------------------------------------------------------
        const string CONST_ClassName = nameof(WaiterTablesPage);

        WaiterTablesViewModel _TablesViewModel;
        AppEngine.AppEngine _AppEngine;

        bool disposedValue;

        // --<< CONSTRUCTOR >>-------------------------------------------------------------------------------------------
        public WaiterTablesPage(AppEngine.AppEngine u_AppEngine)
        {
            try
            {
                InitializeComponent();

                _AppEngine = u_AppEngine;

                // Assigning BindingContext next activates the paths set in InitializeComponent,
                // such as IsRunning and BackCommand, against this view model.
                _TablesViewModel = new WaiterTablesViewModel(this, _AppEngine);

                BindingContext = _TablesViewModel;
            }
            catch (Exception u_Exception)
            {
                // Construction errors are logged through the engine and not rethrown, so the
                // caller still receives the page object.
                _AppEngine.TrackError(u_Exception, System.Diagnostics.TraceEventType.Error, 3, string.Format("{0} - WaiterTablesPage - Constructor: {1}.", CONST_ClassName, u_Exception.Message), true);
            }
        }

        // --<< OVERRIDE METHODS >>--------------------------------------------------------------------------------------
        protected override void OnAppearing()
        {
            base.OnAppearing();

            try
            {
                // Runs on every appearance; a failure here is only written to the console.
                _AppEngine.OnAplicationLoading(new AppEngine.AppEngine.cls_AplicationLoadingEventArgs(AppEngine.AppEngine.cls_AplicationLoadingEventArgs.enm_AplicationLoading.CloseLoadingPage));
            }
            catch (Exception u_Exception)
            {
                Console.WriteLine(u_Exception.Message);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            try
            {
                // Marks Waiter_Tables as the navigation's PreviousPage whenever this page leaves
                // the screen; any exception is ignored.
                _AppEngine.GARVETRANavigation.PreviousPage = AppNavigation.enm_GARVETRA_TabbedPageNumbers.Waiter_Tables;
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Returning true marks the back press as handled, so it never pops this page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            //NOT CLOSABLE PAGE
            return true;
        }

        // --<< DISPOSE >>-----------------------------------------------------------------------------------------------
        protected virtual void Dispose(bool disposing)
        {
            // The disposedValue flag makes second and later calls do nothing.
            if (!disposedValue)
            {
                try
                {
                    if (disposing)
                    {
                        // Managed cleanup runs only when called from Dispose(); the view model is
                        // disposed before the control fields are cleared.
                        _TablesViewModel.Dispose();

                        fro_GridPage = null;
                        fro_HeaderSelectionModeIndicator = null;
                        fro_Popup_Bills_LongPress = null;
                        fro_Popup_Bills_TouchUp = null;
                        fro_TabView_Zones = null;
                    }
                }
                catch (Exception u_Exception)
                {
                    _AppEngine.TrackError(u_Exception, System.Diagnostics.TraceEventType.Error, 3, string.Format("{0} - Dispose: {1}.", CONST_ClassName, u_Exception.Message), true);
                }
                // Set even if cleanup threw, so a failed dispose is not retried.
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            // Cleanup is already done, so the runtime is told not to finalize this object.
            GC.SuppressFinalize(this);
        }
    }
}
