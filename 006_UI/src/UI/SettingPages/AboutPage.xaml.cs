/*
 * Builds the settings "About" page from its compiled XAML and binds it to an AboutViewModel
 * created with this page and the shared AppEngine. Any exception during construction is reported
 * through the AppEngine and not rethrown.
 */
using System;
using System.Diagnostics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.SettingPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [XamlFilePath("UI\\SettingPages\\AboutPage.xaml")]
    public partial class AboutPage : ContentPage
    {
        // ========================================================================
        // PRIVATE CONSTANTS
        // ========================================================================
		#region PRIVATE CONSTANTS

        private const string CONST_ClassName = "AboutPage";

        #endregion

        // ========================================================================
        // PRIVATE ATTRIBUTES
        // ========================================================================
        #region PRIVATE ATTRIBUTES

        private UI.SettingViewModels.AboutViewModel _AboutViewModel;
        /// <summary>
        /// Kept so the constructor's catch block can report errors through the engine.
        /// </summary>
        private AppEngine.AppEngine _AppEngine;

        #endregion

        // ========================================================================
        // CONSTRUCTOR
        // ========================================================================
        #region CONSTRUCTOR

        /// <summary>
        /// AboutPage
        /// </summary>
        /// <param name="u_AppEngine">AppEngine</param>
        public AboutPage(AppEngine.AppEngine u_AppEngine)
		{
			try
			{
                // Loads the compiled XAML layout and creates its controls, before the view model
                // is bound to them.
                InitializeComponent ();

                // AppEngine
                _AppEngine = u_AppEngine;

                // AboutViewModel
                _AboutViewModel = new UI.SettingViewModels.AboutViewModel(this, u_AppEngine);
                // XAML bindings on this page resolve against the view model from here on.
                BindingContext = _AboutViewModel;
            }
			catch (Exception ex)
			{
                // Reports the failure as an Error, with the class name and message. Because
                // nothing is rethrown, the caller still receives the page.
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - Constructor: {1}.", CONST_ClassName, ex.Message), true, null);
            }
        }

		#endregion
	}
}
