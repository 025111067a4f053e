/*
 * Shows a loading screen whose bindings come from a LoadingScreenViewModel built from this page
 * and the given AppEngine, and reports any construction error through that engine instead of
 * throwing it.
 */
using System;
using System.Diagnostics;

using Syncfusion.XForms.ProgressBar;

using GARVETRA.AppEngine;
using GARVETRA.UI.NavigationViewModel;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.NavigationPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadingScreenPage : ContentPage
    {
        #region Private Constants
        /// <summary>
        /// Prefix for error messages, giving for example "LoadingScreenPage - Constructor:
        /// &lt;message&gt;.".
        /// </summary>
        private const string CONST_ClassName = "LoadingScreenPage";
        #endregion

        #region Private View Models
        private LoadingScreenViewModel _LoadingScreenViewModel;
        #endregion

        #region Private Global Var
        private AppEngine.AppEngine _AppEngine;
        #endregion

        #region Constructor
        public LoadingScreenPage(AppEngine.AppEngine u_AppEngine)
        {
            try
            {
                // Init Xaml Component
                InitializeComponent();

                // Set global var
                this._AppEngine = u_AppEngine;

                // The engine is stored before this step, so a failure while building the view
                // model can still be logged through it.
                this._LoadingScreenViewModel = new LoadingScreenViewModel(this, u_AppEngine);
                BindingContext = _LoadingScreenViewModel;
            }
            catch (Exception e)
            {
                // The error is logged and not rethrown, so the page can still be created without a
                // binding context.
                this._AppEngine.TrackError(e, TraceEventType.Error, 3, String.Format("{0} - Constructor: {1}.", CONST_ClassName, e.Message), true, null);
            }
        }
        #endregion

        #region Overriden Functions
        /// <summary>
        /// Only defers to the base implementation.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
        #endregion
    }
}
