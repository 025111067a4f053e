/*
 * Backs an about screen by exposing version strings and a device identifier for binding, plus
 * three commands built once in the constructor. The app version comes from Xamarin.Essentials
 * VersionTracking, and the service and interface versions come from
 * _AppEngine.RunTimeData.ServiceVersionInfo. These are recomputed on every read and raise no
 * change notifications of their own. The two URL commands set IsRunning, await a Task that hands a
 * fixed address to Launcher.OpenAsync on a thread-pool thread, then clear IsRunning. BackCommand
 * delegates to the engine's navigation. Failures are reported through _AppEngine.TrackError with
 * the class-name prefix, except in GoBack, which discards them.
 */
using GARVETRA.AppEngine;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Essentials;
using System.Windows.Input;

namespace GARVETRA.UI.SettingViewModels
{
    /// <summary>
    /// Display-only view model: it writes no settings, and its only state beyond the commands is
    /// the page reference passed to the constructor.
    /// </summary>
    public class AboutViewModel : BaseViewModel
    {
        // Constants

        const string CONST_ClassName = "About";

        // Variables

        ContentPage _Page;

        ICommand m_BackCommand;
        ICommand m_UrlSolletiaCommand;
        ICommand m_UrlSolletiaHelpCommand;

        // === Public ================================================================
        // Properties =======================================================

        // Commands ------------------------------------------------
        public ICommand BackCommand
        {
            get { return m_BackCommand; }
            // The Equals check skips PropertyChanged when the same command instance is assigned
            // again; the setter is private, so only InitializeCommands assigns it.
            private set { if (Equals(m_BackCommand, value)) { return; } m_BackCommand = value; OnPropertyChanged(nameof(BackCommand)); }
        }
        public ICommand UrlSolletiaCommand
        {
            get { return m_UrlSolletiaCommand; }
            private set { if (Equals(m_UrlSolletiaCommand, value)) { return; } m_UrlSolletiaCommand = value; OnPropertyChanged(nameof(UrlSolletiaCommand)); }
        }
        public ICommand UrlSolletiaHelpCommand
        {
            get { return m_UrlSolletiaHelpCommand; }
            private set { if (Equals(m_UrlSolletiaHelpCommand, value)) { return; } m_UrlSolletiaHelpCommand = value; OnPropertyChanged(nameof(UrlSolletiaHelpCommand)); }
        }

        // Properties ---------------------------------------------------
        public string GARVETRACurrentVersion { get { return VersionTracking.CurrentVersion; } }
        /// <summary>
        /// Returns a fixed literal instead of reading build or runtime data, so it changes only
        /// when this line is edited.
        /// </summary>
        public string GARVETRACurrentVersionDate { get { return "9.5.2024"; } }
        public string OBERONVersion { get { return _AppEngine.RunTimeData.ServiceVersionInfo.OBERONVersion; } }
        public string OBERONVersionDate
        {
            get
            {
                // A default-constructed DateTime (DateTime.MinValue) is treated as "no date
                // known", and the view shows an empty string instead of the minimum date.
                if (_AppEngine.RunTimeData.ServiceVersionInfo.OBERONVersionDate == new DateTime())
                    return string.Empty;

                // Formats as two-digit day, two-digit month and four-digit year separated by dots,
                // independent of the time part.
                return _AppEngine.RunTimeData.ServiceVersionInfo.OBERONVersionDate.ToString("dd.MM.yyyy");
            }
        }
        public string InterfaceVersion
        {
            get
            {
                // Normalises a null interface version to an empty string, so bindings never
                // receive null from this property.
                if (string.IsNullOrEmpty(_AppEngine.RunTimeData.ServiceVersionInfo.InterfaceVersion))
                    return string.Empty;

                return _AppEngine.RunTimeData.ServiceVersionInfo.InterfaceVersion;
            }
        }

        public string InterfaceDateChange
        {
            get
            {
                // Same MinValue rule as OBERONVersionDate: an unset change date is shown as blank.
                if (_AppEngine.RunTimeData.ServiceVersionInfo.InterfaceDateChange == new DateTime())
                    return string.Empty;

                return _AppEngine.RunTimeData.ServiceVersionInfo.InterfaceDateChange.ToString("dd.MM.yyyy");
            }
        }

        public string IDDevice
        {
            get
            {
                // The hardware serial wins whenever it has any non-whitespace character, and the
                // suffix tells which source was used. For example, a hardware serial "ABC1" gives
                // "ABC1 [H]". A blank hardware serial with software serial "X9" gives "X9 [S]". If
                // the software serial is null, string concatenation yields just " [S]".
                if (!String.IsNullOrWhiteSpace(_AppEngine.ThisDevice.SerialNumberHardware))
                    return _AppEngine.ThisDevice.SerialNumberHardware + " [H]";
                else
                    return _AppEngine.ThisDevice.SerialNumberSoftware + " [S]";
            }
        }

        // === Private ===============================================================
        // Constructors ===============================================
        public AboutViewModel(ContentPage u_Page, AppEngine.AppEngine u_AppEngine) : base(u_AppEngine, CONST_ClassName)
        {
            try
            {
                _Page = u_Page;
                _AppEngine = u_AppEngine;
                // Commands must exist before the page binds to them; each private setter raises
                // PropertyChanged, so late assignment still reaches the bindings.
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
                // IsRunning is raised before the launch task starts and lowered after it
                // completes. Exceptions thrown by the task are logged in the catch below.
                UrlSolletiaCommand = new Command(async () =>
                {
                    try
                    {
                        IsRunning = true;
                        await Task_UrlSolletia();
                        IsRunning = false;
                    }

                    catch (System.Exception Ex)
                    {
                        _AppEngine.TrackError(Ex, TraceEventType.Error, 3, String.Format("{0} - InitializeCommands - Task_UrlSolletia: {1}.", CONST_ClassName, Ex.Message));
                    }
                });

                UrlSolletiaHelpCommand = new Command(async () =>
                {
                    try
                    {
                        IsRunning = true;
                        await Task_UrlSolletiaHelp();
                        IsRunning = false;
                    }

                    catch (System.Exception Ex)
                    {
                        _AppEngine.TrackError(Ex, TraceEventType.Error, 3, String.Format("{0} - InitializeCommands - Task_UrlSolletiaHelp: {1}.", CONST_ClassName, Ex.Message));
                    }
                });

                // BackCommand needs no try block of its own because GoBack catches everything it
                // can throw.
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

        // Tasks ---------------------------------------------------
        // Task to open an url in the browser
        public Task Task_UrlSolletia()
        {
            // Task.Run moves the launch call off the caller's thread. The catch logs exceptions
            // raised while building the Uri or starting Launcher.OpenAsync.
            return Task.Run(() =>
            {
                try
                {
                    Launcher.OpenAsync(new Uri("https://vendor.example"));
                }

                catch (System.Exception Ex)
                {
                    _AppEngine.TrackError(Ex, TraceEventType.Error, 3, String.Format("{0} - Task_UrlSolletia: {1}.", CONST_ClassName, Ex.Message));
                }
            });
        }

        public Task Task_UrlSolletiaHelp()
        {
            return Task.Run(() =>
            {
                try
                {
                    // The fragment after '#' is part of the literal and is passed to the launcher
                    // unchanged.
                    Launcher.OpenAsync(new Uri("https://vendor.example/help/oberon/index.html#GARVETRA.html"));
                }

                catch (System.Exception Ex)
                {
                    _AppEngine.TrackError(Ex, TraceEventType.Error, 3, String.Format("{0} - Task_UrlSolletiaHelp: {1}.", CONST_ClassName, Ex.Message));
                }
            });
        }

        // Functions -------------------------------------------------
        public async Task GoBack()
        {
            try
            {
                // Any exception from navigation is discarded here, so pressing back never produces
                // a logged error from this page.
                await _AppEngine.GARVETRANavigation.GoBack(true);
            }

            catch (Exception) { }
        }
    }
}
