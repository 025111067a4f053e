/*
 * Hosts the web service settings screen: the constructor builds the XAML layout, then creates a
 * view model from this page and the shared engine and binds to it. Android back presses are routed
 * through that view model.
 */
using GARVETRA.AppEngine;
using GARVETRA.UI.SettingViewModels;
using System;
using System.Diagnostics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.SettingPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WebServiceSettingsPage : ContentPage
    {
        private const string CONST_ClassName = "WebServiceSettingsPage";
        public WebServiceSettingsViewModel _WebServiceSettingsViewModel;
        private AppEngine.AppEngine _AppEngine;

        public WebServiceSettingsPage(AppEngine.AppEngine u_AppEngine)
        {
            try
            {
                InitializeComponent();
                _AppEngine = u_AppEngine;
                // Only after the view model exists can it become the BindingContext that the
                // compiled XAML bindings read from.
                _WebServiceSettingsViewModel = new WebServiceSettingsViewModel(this, u_AppEngine);
                BindingContext = _WebServiceSettingsViewModel;
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - Constructor: {1}.", CONST_ClassName, ex.Message), true, null);
            }
        }
        protected override bool OnBackButtonPressed()
        {
            if (Device.RuntimePlatform == "Android")
            {
                // The async GoBack call is queued onto the main thread, and IsRunning stays true
                // only while it is awaited.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    _WebServiceSettingsViewModel.IsRunning = true;
                    await _WebServiceSettingsViewModel.GoBack();
                    _WebServiceSettingsViewModel.IsRunning = false;
                });
            }

            // Returning true marks the press as handled, so the default back navigation is
            // suppressed; on other platforms the press does nothing.
            return true;
        }
    }
}
