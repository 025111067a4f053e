/*
 * Builds the settings page's view model from the shared app engine and binds the page to it, and
 * on Android sends the hardware back button through the view model's asynchronous back navigation.
 */
using System;
using System.Diagnostics;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.UI.Views.Options;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GARVETRA.UI.SettingViewModels;

namespace GARVETRA.UI.SettingPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainSettingsPage : ContentPage
    {
        #region Private Attributes

        /// <summary>
        /// Prefix for logged error messages, so failures name this page.
        /// </summary>
        private const string CONST_ClassName = "MainSettingsPage";

        private MainSettingsViewModel _MainSettingsViewModel;
        private AppEngine.AppEngine _AppEngine;

        #endregion

        #region Constructors

        public MainSettingsPage(AppEngine.AppEngine u_AppEngine)
        {
            try
            {
                this.InitializeComponent();
                this._AppEngine = u_AppEngine;

                this._MainSettingsViewModel = new MainSettingsViewModel(this, u_AppEngine);

                // Set after the view model exists so the XAML bindings resolve against it.
                this.BindingContext = this._MainSettingsViewModel;

            }
            catch (System.Exception e)
            {
                this._AppEngine.TrackError(e, TraceEventType.Error, 3, $"{CONST_ClassName} - Constructor: {e.Message}.", true, null);
            }
        }
        #endregion

        /// <summary>
        /// Returning true consumes the back press, so default navigation never runs; on non-Android
        /// platforms the press does nothing.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                // The override cannot await, so the async work is posted to the main thread, with
                // IsRunning raised around GoBack.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    this._MainSettingsViewModel.IsRunning = true;

                    await this._MainSettingsViewModel.GoBack();

                    this._MainSettingsViewModel.IsRunning = false;
                });
            }
            return true;
        }
    }
}
