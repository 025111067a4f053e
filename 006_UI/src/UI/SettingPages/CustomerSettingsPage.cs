using GARVETRA.AppEngine;
using GARVETRA.UI.SettingViewModels;
using System;
using System.Diagnostics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.SettingPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerSettingsPage : ContentPage
    {
        /// <summary>
        /// A constant string storing the class name for tracking purposes.
        /// </summary>
        private const string CONST_ClassName = "CustomerSettingsPage";

        /// <summary>
        /// A reference to the ViewModel handling the logic for the CustomerSettingsPage.
        /// </summary>
        private CustomerSettingsViewModel _CustomerSettingsViewModel;

        /// <summary>
        /// A reference to the application's main engine, handling data and application-level events.
        /// </summary>
        private AppEngine.AppEngine _AppEngine;

        /// <summary>
        /// Constructor for the CustomerSettingsPage. Initializes the page and sets up the ViewModel.
        /// </summary>
        /// <param name="u_AppEngine">Reference to the main application engine.</param>
        public CustomerSettingsPage(AppEngine.AppEngine u_AppEngine)
        {
            // Failures while building the page are logged through the engine rather than thrown,
            // so the caller still receives a page object, possibly without a binding context.
            try
            {
                InitializeComponent();

                //Receive reference
                _AppEngine = u_AppEngine;

                //Register ViewModel
                _CustomerSettingsViewModel = new CustomerSettingsViewModel(this, u_AppEngine);
                // The binding context is set only after the ViewModel is fully constructed, so the
                // XAML bindings pick up its loaded values when they attach.
                BindingContext = _CustomerSettingsViewModel;
            }
            catch (Exception ex)
            {
                //Ex
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - Constructor: {ex.Message}.", true);
            }
        }
    }
}
