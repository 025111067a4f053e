/*
 * Backs a waiter PIN login screen. A keypad command builds a PIN of at most four characters, and
 * the login command connects, logs in and loads application data on a background thread.
 * LoginCommand first raises CloseLoadingPage and then awaits z_LoginTask, which runs Connect,
 * Login and AppDataLoad in order and shows its own alerts on failure. Afterwards LoginCommand
 * reads the engine's IsLogin and IsAppDataLoad flags to choose between a licence test followed by
 * the waiter pages, or a vibration and a return to the login page. IsRunning serves as a shared
 * busy flag, and alerts and navigation are posted to the main thread. The other commands log out
 * first and then open the settings page or the customer QR scan page.
 */
using Solletia.Basic.Exceptions;
using GARVETRA.AppEngine;
using GARVETRA.AppEngine.AppConfiguration;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;
using GARVETRA.Resources.Language;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Xamarin.Forms;
using static GARVETRA.AppEngine.AppEngine;
using static GARVETRA.AppEngine.AppNavigation;

namespace GARVETRA.UI.NavigationViewModel
{
    /// <summary>
    /// WaiterLoginViewModel
    /// </summary>
    public class WaiterLoginViewModel : BaseViewModel
    {
        #region constants

        /// <summary>
        /// CONST_ClassName
        /// </summary>
        private const string CONST_ClassName = "WaiterLogin";

        #endregion

        #region private fields

        /// <summary>
        /// Command - OpenSettingCommand
        /// </summary>
        private System.Windows.Input.ICommand _OpenSettingCommand = null;

        /// <summary>
        /// Command - QRCodeCommand
        /// </summary>
        private System.Windows.Input.ICommand _QRCodeCommand = null;

        /// <summary>
        /// numberCommand -  ICommand
        /// </summary>
        public System.Windows.Input.ICommand NumberCommand
        {
            get
            {
                // Each read creates a new command that passes the key's string parameter to
                // NumberClicked. The PIN setter raises a change for NumberCommand, so bindings
                // fetch a fresh instance after every PIN change.
                return new Xamarin.Forms.Command<string>((x) => this.NumberClicked(x));
            }
        }

        /// <summary>
        /// Command -  LoginCommand
        /// </summary>
        private System.Windows.Input.ICommand _LoginCommand = null;

        /// <summary>
        /// Command - LogoTouchCommand
        /// </summary>
        private System.Windows.Input.ICommand _LogoTouchCommand = null;        
        /// <summary>
        /// Page View
        /// </summary>
        private ContentPage _Page = null;

        /// <summary>
        /// PIN
        /// </summary>
        private string prp_PIN = null;
        #endregion
        #region public properties

        /// <summary>
        /// Command - OpenSettingCommand
        /// </summary>
        public System.Windows.Input.ICommand OpenSettingCommand
        {
            get => _OpenSettingCommand;
            private set { if (Equals(_OpenSettingCommand, value)) return; _OpenSettingCommand = value; this.OnPropertyChanged(nameof(this.OpenSettingCommand)); }
        }

        /// <summary>
        /// Command - QRCodeCommand
        /// </summary>
        public System.Windows.Input.ICommand QRCodeCommand
        {
            get => _QRCodeCommand;
            private set { if (Equals(_QRCodeCommand, value)) return; _QRCodeCommand = value; this.OnPropertyChanged(nameof(this.QRCodeCommand)); }
        }
        /// <summary>
        /// Command -  LoginCommand
        /// </summary>
        public System.Windows.Input.ICommand LoginCommand
        {
            get => _LoginCommand;
            private set { if (Equals(_LoginCommand, value)) return; _LoginCommand = value; this.OnPropertyChanged(nameof(this.LoginCommand)); }
        }

        /// <summary>
        /// Command - LogoTouchCommand
        /// </summary>
        public System.Windows.Input.ICommand LogoTouchCommand
        {
            get => _LogoTouchCommand;
            private set { if (Equals(_LogoTouchCommand, value)) return; _LogoTouchCommand = value; this.OnPropertyChanged(nameof(this.LogoTouchCommand)); }
        }
        #endregion
        #region constructors
        /// <summary>
        /// Constructor of class
        /// </summary>
        public WaiterLoginViewModel(ContentPage u_Page, GARVETRA.AppEngine.AppEngine u_AppEngine) : base(u_AppEngine, CONST_ClassName)
        {
            try
            {
                this._Page = u_Page;

                this.InitializeCommands();

                // The PIN starts as an empty string rather than null, so keypad input and login
                // checks can start from a valid value.
                this.prp_PIN = string.Empty;
            }
            catch (Exception ex)
            {
                this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - WaiterLoginViewModel - Constructor: {ex.Message}.");
            }
        }
        #endregion
        #region public properties
        /// <summary>
        /// IN - Field - PIN
        /// </summary>
        public string PIN
        {
            get { return this.prp_PIN; }
            set
            {
                // String equality here is ordinal. An unchanged PIN returns without raising either
                // notification.
                if (this.prp_PIN == value) return;
                this.prp_PIN = value;
                //for refreshing value in numbercommand
                this.OnPropertyChanged(nameof(this.NumberCommand));
                this.OnPropertyChanged(nameof(this.PIN));
            }
        }

        public string PIN_Caption
        {
            get
            {
                // Any demo mode other than DemoDisabled adds the demo marker to the caption. The
                // value is computed on each read and raises no change notification of its own.
                if (this._AppEngine.AppConfigurationGARVETRA.UserSettings.DemoMode != UserSettings.enm_DemoMode.DemoDisabled)
                    return "PIN (DEMO):";
                else
                    return "PIN:";
            }
        }

        /// <summary>
        /// Callers use this to make bindings re-read PIN_Caption, for example after the demo mode
        /// setting has changed.
        /// </summary>
        public void RefreshUI()
        {
            try
            {
                this.OnPropertyChanged(nameof(this.PIN_Caption));
            }
            catch (Exception ex)
            {
                this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - RefreshUI error: {ex.Message}.");
            }
        }
        #endregion
        #region private methods

        /// <summary>
        /// Initialize Commands
        /// </summary>
        private void InitializeCommands()
        {
            try
            {
                this.OpenSettingCommand = new Command(async () =>
                {
                    try
                    {
                        this.IsRunning = true;
                        await OpenSettingsPageAsync();
                        this.IsRunning = false;
                    }
                    catch (Exception ex)
                    {
                        this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - InitializeCommands - OpenSettingCommand: {ex.Message}.");
                        this.IsRunning = false;
                    }
                });
                // Logs out first and then switches to the customer QR welcome page through
                // SetNavigationPage rather than GoPage.
                this.QRCodeCommand = new Command(() =>
                {
                    try
                    {
                        this.IsRunning = true;
                        this._AppEngine.Logout(true);
                        this._AppEngine.GARVETRANavigation.SetNavigationPage(AppNavigation.enm_GARVETRA_PageNumbers.Customer_WelcomeScanQRCode);
                        this.IsRunning = false;
                    }
                    catch (Exception ex)
                    {
                        this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - InitializeCommands - OpenSettingCommand: {ex.Message}.");
                        this.IsRunning = false;
                    }
                });
                this.LoginCommand = new Command(async () =>
                {
                    // Taps are ignored while a previous login is still marked as running, which
                    // prevents overlapping Connect and Login calls.
                    if (this.IsRunning) { return; }
                    try
                    {
                        ZalvonoException myEx = null;

                        myEx = ZalvonoException.GetDefault();

                        try
                        {
                            // Closes any loading screen that is still open before a new attempt. A
                            // failure here is only written to the console, so the login still goes
                            // ahead.
                            this._AppEngine.OnAplicationLoading(new GARVETRA.AppEngine.AppEngine.cls_AplicationLoadingEventArgs(GARVETRA.AppEngine.AppEngine.cls_AplicationLoadingEventArgs.enm_AplicationLoading.CloseLoadingPage));
                        }
                        catch (Exception ex)
                        {
                            System.Console.WriteLine(ex.Message);
                        }

                        this.IsRunning = true;

                        // Is Login & is Data Loaded
                        await z_LoginTask();

                        // The outcome is read from engine state because z_LoginTask returns no
                        // value and leaves early on its failure paths.
                        if (this._AppEngine.IsAppDataLoad && this._AppEngine.IsLogin)
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                // The licence test runs on the main thread. A failing result
                                // returns to the login page and then shows the message. A passing
                                // result shows its message only if it is flagged as a warning, and
                                // then navigates on.
                                myEx = this._AppEngine.LicenceTest();
                                if (!myEx.Result)
                                {
                                    await this._AppEngine.GARVETRANavigation.GoPage(AppNavigation.enm_GARVETRA_PageNumbers.Waiter_WelcomeLogin, true);
                                    await this._Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                                }
                                else
                                {
                                    if (myEx.IsWarning)
                                    {
                                        await this._Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                                    }

                                    // In MobileWaiter mode the tabbed page is opened first and
                                    // then the tables page. Any other mode opens the
                                    // WorkAfterConnect page instead.
                                    if (this._AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.MobileWaiter)
                                    {
                                        await this._AppEngine.GARVETRANavigation.GoPage(AppNavigation.enm_GARVETRA_PageNumbers.WaiterTabbedPage, false);
                                        await Task.Delay(0);
                                        await this._AppEngine.GARVETRANavigation.GoPage(AppNavigation.enm_GARVETRA_PageNumbers.Waiter_Tables, false);
                                    }
                                    else
                                    {
                                        await this._AppEngine.GARVETRANavigation.GoPage(AppNavigation.enm_GARVETRA_PageNumbers.WorkAfterConnect, true);
                                    }
                                }
                            });
                        }
                        else
                        {
                            // INvelid PIN

                            this._AppEngine.ThisDevice.Vibrate();

                            // On failure the user is sent back to the login page, and
                            // CloseLoadingPage is raised again, because z_LoginTask may already
                            // have navigated to the loading screen.
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await this._AppEngine.GARVETRANavigation.GoPage(AppNavigation.enm_GARVETRA_PageNumbers.Waiter_WelcomeLogin, true);
                                try
                                {
                                    this._AppEngine.OnAplicationLoading(new GARVETRA.AppEngine.AppEngine.cls_AplicationLoadingEventArgs(GARVETRA.AppEngine.AppEngine.cls_AplicationLoadingEventArgs.enm_AplicationLoading.CloseLoadingPage));
                                }
                                catch (Exception ex)
                                {
                                    System.Console.WriteLine(ex.Message);
                                }
                            });
                        }
                    }
                    catch (Exception ex)
                    {
                        this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - InitializeCommands - LoginCommand: {ex.Message}.");
                    }
                    finally
                    {
                        // IsRunning is cleared once the awaited login task ends, even though the
                        // navigation posted to the main thread may still be pending.
                        this.IsRunning = false;
                    }
                });

                this.LogoTouchCommand = new Command(() =>
                {
                });
            }
            catch (Exception ex)
            {
                this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - Initialize_Commands: {ex.Message}.");
            }
        }

        /// <summary>
        /// Go to Settings Page
        /// </summary>
        async Task OpenSettingsPageAsync()
        {
            try
            {
                // The current session is logged out before the settings page opens.
                this._AppEngine.Logout(true);
                await this._AppEngine.GARVETRANavigation.GoPage(AppNavigation.enm_GARVETRA_PageNumbers.Settings_Main, true);
            }
            catch (Exception ex)
            {
                this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - OpenSettingsAsync: {ex.Message}.");
            }
        }

        /// <summary>
        /// Number Clicked
        /// </summary>
        void NumberClicked(string u_Number)
        {
            try
            {
                // A null PIN is treated as empty, so the length check and the concatenation below
                // do not fail.
                if (this.PIN == null)
                    this.PIN = string.Empty;

                // The "C" key clears the whole PIN instead of appending.
                if (u_Number == "C")
                {
                    this.PIN = string.Empty;
                    return;
                }

                // Input is capped at four characters. For example, "123" plus "4" gives "1234",
                // and any further digit is ignored until "C" is pressed.
                if (this.PIN.Length >= 4)
                    return;

                this.PIN += u_Number;
            }
            catch (Exception ex)
            {
                this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - OpenTablesAsync: {ex.Message}.");
            }
        }

        /// <summary>
        /// LoginTask
        /// </summary>
        Task z_LoginTask()
        {
            // The work runs on a thread-pool thread, so the blocking Wait on Connect does not
            // freeze the UI. Every alert is therefore posted back to the main thread.
            return Task.Run(() =>
            {
                try
                {
                    ZalvonoException myEx = null;

                    myEx = ZalvonoException.GetDefault();

                    this._AppEngine.BackgroundWorkerDelayLastExecute(true, true, true);

                    // An empty or whitespace PIN shows the PIN-required message and returns before
                    // any connection is attempted.
                    if (string.IsNullOrWhiteSpace(this.PIN))
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await this._Page.DisplayAlert("GARVETRA", AppResources.msg_Login_PIN_Required, "OK");
                        });
                        return;
                    }

                    this.IsRunning = true;
                    // Connect is awaited synchronously with Wait. Result.Result is the success
                    // flag of the returned ZalvonoException, and on false its message is shown.
                    Task<ZalvonoException> tmp_TaskResult = this._AppEngine.Connect();
                    tmp_TaskResult.Wait();

                    if (!tmp_TaskResult.Result.Result)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await this._Page.DisplayAlert("GARVETRA", tmp_TaskResult.Result.Message, "OK");
                        });
                        this.IsRunning = false;
                        return;
                    }

                    // Login runs only after a successful Connect. On failure the PIN is kept, so
                    // the user can correct it.
                    myEx = this._AppEngine.Login(this.PIN);

                    if (!myEx.Result)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            // When the message exactly matches this fixed text, the localized
                            // wrong-PIN resource is shown. Any other message is shown as the
                            // engine returned it.
                            if (myEx.Message == "Nesprávny osobný prístupový kód (PIN).")
                            {
                                await this._Page.DisplayAlert("GARVETRA", AppResources.msg_WaiterLogin_WrongPIN, "OK");
                            }
                            else
                            {
                                await this._Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                            }
                        });
                    }
                    else
                    {
                        //  Go to
                        this._AppEngine.GARVETRANavigation.GoPage(AppNavigation.enm_GARVETRA_PageNumbers.LoadingScreen, false);

                        // The data load starts right after the loading-screen navigation is
                        // requested, without waiting for that navigation to finish.
                        myEx = this._AppEngine.AppDataLoad(true, true);

                        if (!myEx.Result)
                        {
                            // A failed load raises CloseLoadingPage, so the loading screen's
                            // handler removes that page before the alert appears.
                            this._AppEngine.OnAplicationLoading(new GARVETRA.AppEngine.AppEngine.cls_AplicationLoadingEventArgs(GARVETRA.AppEngine.AppEngine.cls_AplicationLoadingEventArgs.enm_AplicationLoading.CloseLoadingPage));

                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                // This one error number selects the
                                // msg_LoadDataCommon_ErrorTimeout resource. Every other error
                                // shows the engine's own message.
                                if (myEx.ErrNumber == 9210)
                                {
                                    await this._Page.DisplayAlert("GARVETRA", AppResources.msg_LoadDataCommon_ErrorTimeout, "OK");
                                }
                                else
                                {
                                    await this._Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                                }
                            });

                            this.IsRunning = false;
                            return;
                        }

                        // Clear PIN
                        this.PIN = string.Empty;
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged rather than rethrown, so the awaiting LoginCommand
                    // continues and decides its navigation from the engine's login and data flags.
                    this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - z_LoginTask: {ex.Message}.");
                    this.IsRunning = false;
                }
            });
        }
        #endregion
    }
}
