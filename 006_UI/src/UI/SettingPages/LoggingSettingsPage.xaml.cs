/*
 * Builds the logging settings page: it loads the compiled XAML, keeps the app engine and creates a
 * LoggingSettingsViewModel from this page and that engine. The view model then becomes the binding
 * context. Exceptions during setup are reported through the engine and not rethrown.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using GARVETRA.AppEngine;
using GARVETRA.UI.SettingViewModels;


namespace GARVETRA.UI.SettingPages
{
    /// <summary>
    /// Logging settings view
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoggingSettingsPage : ContentPage
    {
        #region Fields
        /// <summary>
        /// Prefix for error messages, so logged failures name this page.
        /// </summary>
        private const string CONST_ClassName = "LoggingSettingsPage";

        public LoggingSettingsViewModel _LoggingSettingsViewModel;
        private AppEngine.AppEngine _AppEngine;
        #endregion


        #region Contructor, dedicated methods
        /// <summary>
        /// Logging settings view constructor
        /// </summary>
        public LoggingSettingsPage(AppEngine.AppEngine u_AppEngine)
        {
            try
            {
                this.InitializeComponent();
                _AppEngine = u_AppEngine;

                _LoggingSettingsViewModel = new LoggingSettingsViewModel(this, u_AppEngine);

                this.BindingContext = _LoggingSettingsViewModel;
            }
            catch (Exception e)
            {
                // The message reads "LoggingSettingsPage - Constructor: <exception message>.", and
                // the page stays constructed without its binding context.
                _AppEngine.TrackError(e, TraceEventType.Error, 3, string.Format("{0} - Constructor: {1}.", CONST_ClassName, e.Message), true);
            }
        }
        
        #endregion

    }
}
