/*
 * Shows the waiter settings screen by loading its XAML layout, then binding it to a view model
 * built from the page and the shared engine.
 */
using System;
using System.Diagnostics;
using GARVETRA.AppEngine;
using GARVETRA.UI.SettingViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.SettingPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WaiterSettingsPage : ContentPage
    {
        /// <summary>
        /// Prefix that identifies this page in logged error messages.
        /// </summary>
        private const string CONST_ClassName = "WaiterSettingsPage";
               
        private WaiterSettingsViewModel _WaiterSettingsViewModel;

        private AppEngine.AppEngine _AppEngine;
                
        public WaiterSettingsPage(AppEngine.AppEngine u_AppEngine)
        {
            try
            {
                InitializeComponent();
                _AppEngine = u_AppEngine;
                _WaiterSettingsViewModel = new WaiterSettingsViewModel(this, u_AppEngine);
                // The XAML bindings resolve against this view model.
                BindingContext = _WaiterSettingsViewModel;
            }
            catch (Exception e)
            {
                // Constructor failures are logged through the engine, not rethrown.
                _AppEngine.TrackError(e, TraceEventType.Error, 3, String.Format("{0} - Constructor: {1}.", CONST_ClassName, e.Message), true);
            }
        }
    }
}
