/*
 * Builds the Xamarin.Forms application object around an AppEngine created elsewhere. It registers
 * that engine as a DependencyService singleton and keeps it in a property that raises change
 * notifications. Startup differs by platform: on iOS the constructor picks the first page from the
 * cash register web service mode, hands the engine the navigation of MainPage and calls AppStart.
 * On Android the constructor only merges style dictionaries, and OnStart does the same routing,
 * then starts App Center and calls AppStart. OnSleep and OnResume pass lifecycle changes to the
 * engine, and unhandled and unobserved task exceptions are sent to the crash analytics logger.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Solletia.CrashAnalytics.AppEngine;

using Syncfusion.Licensing;

using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

using Xamarin.Forms;

using GARVETRA.AppEngine;
using GARVETRA.AppEngine.AppConfiguration;

namespace GARVETRA
    {
    public partial class App : Application
        {
        /// <summary>
        /// Backing field for _AppEngine; it is set once in the constructor.
        /// </summary>
        AppEngine.AppEngine prp_AppEngine;
        /// <summary>
        /// The setter ignores an engine equal to the current one by object.Equals; otherwise it
        /// stores the engine and raises the bindable property-change notification under the name
        /// _AppEngine.
        /// </summary>
        AppEngine.AppEngine _AppEngine
            {
            get { return this.prp_AppEngine; }
            set
                {
                if (object.Equals(this.prp_AppEngine, value))
                    {
                    return;
                    }

                this.prp_AppEngine = value;
                this.OnPropertyChanged("_AppEngine");
                }
            }



        /// <summary>
        /// u_FontSize is used only on Android, where it selects the font style dictionary. Any
        /// failure in the steps below goes to the outer catch and is only written to the console,
        /// so construction never throws but can leave later steps undone.
        /// </summary>
        public App(AppEngine.AppEngine u_AppEngine, string u_FontSize)
            {
            try
                {
                // The license is registered before InitializeComponent loads the XAML resources.
                SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");

                InitializeComponent();

                // Makes this same engine instance available through DependencyService elsewhere in
                // the app.
                Xamarin.Forms.DependencyService.RegisterSingleton<AppEngine.AppEngine>(u_AppEngine);

                this._AppEngine = u_AppEngine;


                // A platform that is neither Android nor iOS skips both branches and goes straight
                // to SetUIEnvironment.
                if (Device.RuntimePlatform == Device.Android)
                    {
                    LoadStyles(u_FontSize);
                    }
                else if (Device.RuntimePlatform == Device.iOS)
                    {

                    // Only MobileWaiter opens the waiter login; Menu_WithOrders and every other
                    // mode open the customer QR code scan page.
                    if (this._AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.MobileWaiter)
                        {
                        this._AppEngine.GARVETRANavigation.SetNavigationPage(AppNavigation.enm_GARVETRA_PageNumbers.Waiter_WelcomeLogin);
                        }
                    else if (this._AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_WithOrders)
                        {
                        this._AppEngine.GARVETRANavigation.SetNavigationPage(AppNavigation.enm_GARVETRA_PageNumbers.Customer_WelcomeScanQRCode);
                        }
                    else
                        {
                        this._AppEngine.GARVETRANavigation.SetNavigationPage(AppNavigation.enm_GARVETRA_PageNumbers.Customer_WelcomeScanQRCode);
                        }

                    // Application.Current is this instance, so this reads back the MainPage
                    // present after SetNavigationPage. If that page is null, the next line throws
                    // and the outer catch ends construction.
                    this.MainPage = Current.MainPage;


                    // Assigned before AppStart so the engine already holds the navigation of the
                    // shown page when it starts.
                    this._AppEngine.GARVETRANavigation.Navigation = this.MainPage.Navigation;

                    this._AppEngine.AppStart();
                    }

                // Runs on every platform, after whichever branch ran.
                this._AppEngine.ThisDevice.SetUIEnvironment();


                // The nested try keeps a crash analytics setup failure from being reported as a
                // constructor error. Both handlers are subscribed before analytics is initialized,
                // so they are in place even if initialization fails.
                try
                    {
                    AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                    TaskScheduler.UnobservedTaskException += new EventHandler<UnobservedTaskExceptionEventArgs>(TaskScheduler_UnobservedTaskException);

                    AnalyticsArgs lc_AnalyticsArgs = new AnalyticsArgs()
                        {
                        AppName = "GARVETRA",
                        Version = "9.5.2024",
                        APIVersion = "28.11.2022",
                        DeviceID = u_AppEngine.ThisDevice.DeviceIdentifier,
                        DeviceInfo = u_AppEngine.ThisDevice.DeviceName
                        };

                    // The app and device identity is passed in before SendAnalytics is called.
                    LogEngine.AnalyticsEngine.InitAnalytics(lc_AnalyticsArgs);
                    LogEngine.AnalyticsEngine.SendAnalytics();
                    }
                catch (Exception ex)
                    {
                    System.Console.WriteLine("CrashAnalytics error: " + ex.Message);
                    }
                }
            catch (Exception l_Exception)
                {
                System.Console.WriteLine("App Constructor Error " + l_Exception.Message);
                }
            }


        /// <summary>
        /// Merges the platform theme, then the app theme, then exactly one font style dictionary.
        /// Matching is exact and case-sensitive: "Large" picks LargeFontStyle, while "large", null
        /// or any unknown value falls back to NormalFontStyle, the same as "Normal".
        /// </summary>
        void LoadStyles(string u_FontSize)
            {
            try
                {
                this.Resources.MergedDictionaries.Add(Styles.PlatformTheme.SharedInstance);
                this.Resources.MergedDictionaries.Add(Styles.AppTheme.SharedInstance);

                if (u_FontSize == "Small")
                    {
                    this.Resources.MergedDictionaries.Add(Styles.SmallFontStyle.SharedInstance);
                    }
                else if (u_FontSize == "Normal")
                    {
                    this.Resources.MergedDictionaries.Add(Styles.NormalFontStyle.SharedInstance);
                    }
                else if (u_FontSize == "Large")
                    {
                    this.Resources.MergedDictionaries.Add(Styles.LargeFontStyle.SharedInstance);
                    }
                else if (u_FontSize == "Huge")
                    {
                    this.Resources.MergedDictionaries.Add(Styles.HugeFontStyle.SharedInstance);
                    }
                else
                    {
                    this.Resources.MergedDictionaries.Add(Styles.NormalFontStyle.SharedInstance);
                    }
                }
            catch (Exception ex)
                {
                System.Console.WriteLine(ex.Message);
                }
            }


        /// <summary>
        /// On Android, the page routing that the iOS constructor does happens here instead. It is
        /// followed by App Center startup for Analytics and Crashes and then AppStart. On other
        /// platforms OnStart does nothing. Failures go to the engine's TrackError with event id 1
        /// instead of the console.
        /// </summary>
        protected override void OnStart()
            {
            try
                {
                if (Device.RuntimePlatform == Device.Android)
                    {
                    if (this._AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.MobileWaiter)
                        {
                        this._AppEngine.GARVETRANavigation.SetNavigationPage(AppNavigation.enm_GARVETRA_PageNumbers.Waiter_WelcomeLogin);
                        }
                    else if (this._AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_WithOrders)
                        {
                        this._AppEngine.GARVETRANavigation.SetNavigationPage(AppNavigation.enm_GARVETRA_PageNumbers.Customer_WelcomeScanQRCode);
                        }
                    else
                        {
                        this._AppEngine.GARVETRANavigation.SetNavigationPage(AppNavigation.enm_GARVETRA_PageNumbers.Customer_WelcomeScanQRCode);
                        }

                    this.MainPage = Current.MainPage;

                    this._AppEngine.GARVETRANavigation.Navigation = this.MainPage.Navigation;

                    AppCenter.Start("YOUR_APPCENTER_APP_SECRET", typeof(Analytics), typeof(Crashes));

                    this._AppEngine.AppStart();
                    }
                }
            catch (Exception l_Exception)
                {
                this._AppEngine.TrackError(l_Exception, TraceEventType.Error, 1, "App.xaml.cs - AppStart: " + l_Exception.Message + ".");
                }
            }


        /// <summary>
        /// Records whether the last OnSleep actually called AppSleep, so OnResume calls AppResume
        /// only to match it. It starts false, so a resume with no earlier sleep does nothing. If
        /// AppSleep throws, the value from the previous sleep is kept.
        /// </summary>
        bool lc_IsSleepEnabled_LastState;
        protected override void OnSleep()
            {
            try
                {
                // IsSleepEnabled is read at sleep time; a later change to it does not affect the
                // matching resume.
                if (this._AppEngine.IsSleepEnabled == true)
                    {
                    this._AppEngine.AppSleep();
                    lc_IsSleepEnabled_LastState = true;
                    }
                else
                    {
                    lc_IsSleepEnabled_LastState = false;
                    }
                }
            catch (Exception e)
                {
                this._AppEngine.TrackError(e, TraceEventType.Error, 1, "App.xaml.cs - OnSleep: " + e.Message + ".");
                }
            }

        protected override void OnResume()
            {
            try
                {
                if (lc_IsSleepEnabled_LastState == true)
                    {
                    this._AppEngine.AppResume();
                    }
                }
            catch (Exception e)
                {
                this._AppEngine.TrackError(e, TraceEventType.Error, 1, "App.xaml.cs - OnResume: " + e.Message + ".");
                }
            }

        ///////////////////////////////////////////////////
        /// CrashAnalytics relevant methods

        void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
            {
            // Errors while logging are discarded so the handler itself raises nothing.
            try
                {
                // The cast throws if the thrown object is not an Exception, and the empty catch
                // swallows that too.
                Exception lc_Exception = (Exception)e.ExceptionObject;

                LogEngine.AnalyticsEngine.LogAnalytics(lc_Exception, "CurrentDomain UnhandledException", LogEngine.enm_LogTraceEventNumber.unexpected_exception);
                }
            catch
                {
                }
            }


        /// <summary>
        /// Logs task exceptions that were never observed. SetObserved is not called, so the
        /// runtime's default handling of the exception is unchanged.
        /// </summary>
        void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
            {
            try
                {
                LogEngine.AnalyticsEngine.LogAnalytics(e.Exception, "TaskScheduler UnobservedTaskException", LogEngine.enm_LogTraceEventNumber.unexpected_exception);
                }
            catch
                {
                }
            }
        }
    }
