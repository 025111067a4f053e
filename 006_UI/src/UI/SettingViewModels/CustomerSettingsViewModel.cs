/*
 * View model for a customer settings page whose only binding is BackCommand. The constructor
 * stores the page and the shared app engine, then builds the command. The command awaits GoBack,
 * which steps back through _AppEngine.GARVETRANavigation. Errors in construction or command setup
 * go to _AppEngine.TrackError, while navigation errors inside GoBack are swallowed.
 */
using GARVETRA.AppEngine;
using GARVETRA.Resources.Language;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Essentials;
using System.Windows.Input;

namespace GARVETRA.UI.SettingViewModels
{
    public class CustomerSettingsViewModel : BaseViewModel
    {
        // Constants

        const string CONST_ClassName = "CustomerSettingsViewModel";

        // Variables

        ContentPage _Page;

        ICommand m_BackCommand;

        // === Public ================================================================
        // Properties =======================================================

        // Commands ------------------------------------------------
        public ICommand BackCommand
        {
            get { return m_BackCommand; }
            // Private setter with an equality guard: PropertyChanged fires only when a different
            // command instance is assigned.
            private set { if (Equals(m_BackCommand, value)) { return; } m_BackCommand = value; OnPropertyChanged(nameof(BackCommand)); }
        }

        // === Private ===============================================================
        // Constructors ===============================================
        public CustomerSettingsViewModel(ContentPage u_Page, AppEngine.AppEngine u_AppEngine) : base(u_AppEngine, CONST_ClassName)
        {
            try
            {
                _Page = u_Page;
                _AppEngine = u_AppEngine;
                // Built last so the engine reference is in place before the command's lambda can
                // ever run.
                InitializeCommands();
            }

            catch (System.Exception Ex)
            {
                _AppEngine.TrackError(Ex, TraceEventType.Error, 3, String.Format("{0} - AboutViewModel Constructor: {1}.", CONST_ClassName, Ex.Message));
            }
        }
        // Commands -----------------------------------------------
        private void InitializeCommands()
        {
            try
            {
                // The lambda awaits GoBack, so the command completes only after navigation returns
                // or its exception is discarded.
                BackCommand = new Command(async () =>
                {
                    await GoBack();
                });
            }

            catch (System.Exception Ex)
            {
                _AppEngine.TrackError(Ex, TraceEventType.Error, 3, String.Format("{0} - InitializeCommands: {1}.", CONST_ClassName, Ex.Message));
            }
        }

        // Functions -------------------------------------------------
        public async Task GoBack()
        {
            try
            {
                // The catch is empty, so a failed navigation leaves the user on this page with
                // nothing logged.
                await _AppEngine.GARVETRANavigation.GoBack(true);
            }

            catch (Exception) { }
        }
    }
}
