/*
 * Hosts the NFC settings screen by creating an NFCSettingsViewModel with the shared app engine,
 * binding it, sending the hardware back button to the view model's asynchronous GoBack, and
 * disposing the view model when the page leaves view.
 */
using System;
using System.Diagnostics;

using GARVETRA.UI.SettingViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.SettingPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NFCSettingsPage : ContentPage
    {
        private const string CONST_ClassName = "NFCSettingsPage";

        NFCSettingsViewModel _WM;
        AppEngine.AppEngine _AppEngine;

        public NFCSettingsPage(AppEngine.AppEngine u_AppEngine)
        {
            try
            {
                InitializeComponent();
                _AppEngine = u_AppEngine;
                _WM = new NFCSettingsViewModel(this, u_AppEngine);
                BindingContext = _WM;
            }
            catch (Exception e)
            {
                // Construction errors are logged through the app engine instead of being rethrown.
                _AppEngine.TrackError(e, TraceEventType.Error, 3, string.Format("{0} - Constructor: {1}.", CONST_ClassName, e.Message), true);
            }
        }

        protected override bool OnBackButtonPressed()
        {
            Device.BeginInvokeOnMainThread(async () => {

                await _WM.GoBack();
            });

            // Returning true cancels the default back navigation, so GoBack, queued on the main
            // thread, handles leaving the page.
            return true;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // The view model is null if the constructor failed before creating it.
            if (_WM != null)
            {
                _WM.Dispose();
            }
        }
    }
}
