/*
 * Shows the demo settings screen and hands its behaviour to a view model created with this page
 * and the app engine, which becomes the binding context. On Android, back presses are routed to
 * the view model's GoBack instead of the default navigation.
 */
using System;
using System.Diagnostics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GARVETRA.UI.SettingViewModels;
using GARVETRA.AppEngine;

namespace GARVETRA.UI.SettingPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DemoSettingsPage : ContentPage
    {
        private const string CONST_ClassName = "DemoSettingsPage";
        private DemoSettingsViewModel _DemoSettingsViewModel;
        private AppEngine.AppEngine _AppEngine;

        public DemoSettingsPage(AppEngine.AppEngine u_AppEngine)
        {
            try
            {
                InitializeComponent();
                this._AppEngine = u_AppEngine;
                this._DemoSettingsViewModel = new DemoSettingsViewModel(this, u_AppEngine);
                this.BindingContext = this._DemoSettingsViewModel;
            }
            catch (Exception ex)
            {
                // Construction errors are reported through the engine with trace level Error and
                // are not rethrown.
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - Constructor: {1}.", CONST_ClassName, ex.Message), true, null);
            }
        }

        /// <summary>
        /// Android back
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                // The override must return synchronously, so the async GoBack is queued on the
                // main thread rather than awaited here.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await this._DemoSettingsViewModel.GoBack();
                });
            }
            // Returning true marks the press as handled on every platform, so the default page pop
            // never runs.
            return true;
        }
    }
}
