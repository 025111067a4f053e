/*
 * Drives the app's settings screens on a TestPhone and checks what the screen shows, what lands in
 * Xamarin.Essentials Preferences and what the engine holds. Each test starts its own phone with
 * TestPhone.Start or StartDemo, moves through the app with tap and back helpers, and compares
 * texts looked up by resource key. Every tap or back settles the UI queue before the next
 * assertion runs. Some tests run a local OBERON server on a free loopback port and stop it in a
 * finally block. The class belongs to the phone collection, so these tests never overlap with the
 * other app tests.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Resources;
using System.Threading.Tasks;
using CN.Nexgo.Smartconnect;
using GARVETRA.AppEngine.AppConfiguration;
using GARVETRA.AppEngine.Communication;
using GARVETRA.UI.NavigationPages;
using GARVETRA.UI.SettingPages;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using OBERONServer;
using Plugin.NFC;
using Syncfusion.XForms.Buttons;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace GARVETRA.Tests.App
{
    /// <summary>
    /// The settings jobs, the way a user reaches them (start page → settings icon → main settings → a settings page).
    /// </summary>
    [Collection(TestPhone.Collection)]
    public class SettingsTests
    {
        /// <summary>
        /// Reads the app's AppResources from the app assembly, so every expected text follows the
        /// app's own language files. The base name must match the embedded resource, or GetString
        /// throws MissingManifestResourceException.
        /// </summary>
        static readonly ResourceManager lc_Texts = new ResourceManager("GARVETRA.Resources.Language.AppResources", typeof(GARVETRA.App).Assembly);

        /// <summary>A UI text of the app (AppResources) in a language.</summary>
        static string Text(string u_Key, string u_Language = "en") => lc_Texts.GetString(u_Key, CultureInfo.GetCultureInfo(u_Language));

        /// <summary>The switches of the current page, top to bottom.</summary>
        static List<SfSwitch> Switches() => Host.Walk().Select(i => i.Element).OfType<SfSwitch>().ToList();

        /// <summary>Something on the screen shows exactly this text.</summary>
        static bool ShowsExactly(string u_Text) => Host.Walk().Any(i => i.Text == u_Text);

        /// <summary>
        /// Taps a switch and settles the UI queue, so that the Preferences write and any alert the
        /// switch starts are finished before the caller asserts.
        /// </summary>
        static void Toggle(TestPhone u_Phone, SfSwitch u_Switch)
        {
            // Host.Tap reports whether the tap was taken; a switch that cannot be tapped fails the
            // test here instead of later on a stale value.
            Assert.True(Host.Tap(u_Switch));
            u_Phone.Settle();
        }

        /// <summary>
        /// Unlike TestPhone.Back, this fails the test when the host has nothing to go back to.
        /// </summary>
        static void Back(TestPhone u_Phone)
        {
            Assert.True(Host.Back());
            u_Phone.Settle();
        }

        /// <summary>The settings icon of the start page (guest scan page or waiter login) and a button of the main settings.</summary>
        static void OpenSettings(TestPhone u_Phone, string u_ButtonKey)
        {
            // Find waits up to 30 seconds for the icon, so this also covers a start page that is
            // still loading.
            u_Phone.Tap("s");
            Assert.IsType<MainSettingsPage>(u_Phone.Page);
            // The button is found by its English text, so this helper works only while the UI
            // language is English.
            u_Phone.Tap(Text(u_ButtonKey));
        }

        /// <summary>Back from a settings page and from the main settings; in demo mode the app reconnects to its demo data.</summary>
        static void BackToStart(TestPhone u_Phone)
        {
            Back(u_Phone);
            Assert.IsType<MainSettingsPage>(u_Phone.Page);
            Back(u_Phone);
            // Either start page is accepted, because the mode decides it: guest modes come back to
            // the scan page and the waiter mode to the login page. The 30 seconds cover the
            // reconnect to the demo data.
            u_Phone.WaitFor(() => u_Phone.Page is CustomerScanQRCodePage || u_Phone.Page is WaiterLoginPage, 30, "the start page");
        }

        static WebApplication StartServer(string u_LogDirectory)
        {
            // Port 0 lets the operating system pick a free port; callers read the real address
            // from Urls after the start.
            WebApplication lc_Server = OBERONServerHost.Build("http://127.0.0.1:0");
            // The log directory is set before the start, so that the first upload already goes to
            // the test's folder.
            lc_Server.Services.GetRequiredService<OBERONService>().LogDirectory = u_LogDirectory;
            // Runs StartAsync on the thread pool and blocks until it ends, so its continuations do
            // not depend on the test thread's context.
            Task.Run(() => lc_Server.StartAsync()).GetAwaiter().GetResult();
            return lc_Server;
        }

        static void StopServer(WebApplication u_Server)
        {
            // Stops the server before disposing it, on the thread pool for the same reason as in
            // StartServer.
            Task.Run(async () => { await u_Server.StopAsync(); await u_Server.DisposeAsync(); }).GetAwaiter().GetResult();
        }

        #region ' Main settings '

        /// <summary>
        /// A fresh install has no saved mode, so the app is in guest mode: the guest settings page
        /// opens, and back from the main settings lands on the scan page.
        /// </summary>
        [Fact]
        public void MainSettings_OpensEachSettingsPage_CustomerSettingsOutsideWaiterMode_ExitClosesTheApp()
        {
            using (TestPhone lc_Phone = TestPhone.Start())
            {
                lc_Phone.Tap("s");
                // Pairs of a resource key for the button and the page type that the button must
                // open.
                foreach ((string lc_Button, Type lc_Page) in new[]
                {
                    ("lbl_WebService", typeof(WebServiceSettingsPage)),
                    ("lbl_Settings_User", typeof(CustomerSettingsPage)),
                    ("lbl_Settings_NFCSupport", typeof(NFCSettingsPage)),
                    ("lbl_Settings_DemoMode", typeof(DemoSettingsPage)),
                    ("lbl_Debug", typeof(LoggingSettingsPage)),
                    ("lbl_AboutApp", typeof(AboutPage)),
                })
                {
                    lc_Phone.Tap(Text(lc_Button));
                    Assert.IsType(lc_Page, lc_Phone.Page);
                    Back(lc_Phone);
                    // Each page must return to the main settings, so the next button in the list
                    // is found.
                    Assert.IsType<MainSettingsPage>(lc_Phone.Page);
                }
                Back(lc_Phone);
                Assert.IsType<CustomerScanQRCodePage>(lc_Phone.Page);

                // Exit app: the app's activity finishes, as after the last back.
                lc_Phone.Tap("s");
                lc_Phone.Tap(Text("lbl_Settings_ExitApp"));
                // No current activity means that the app closed itself.
                Assert.Null(Android.App.ActivityHost.Current);
            }
        }

        [Fact]
        public void MainSettings_Language_ChangesTextsAndIsSaved_DarkMode_SwitchesTheme()
        {
            using (TestPhone lc_Phone = TestPhone.Start())
            {
                lc_Phone.Tap("s");
                // The same page object is kept, so the theme check later shows that the page is
                // restyled in place rather than rebuilt.
                Page lc_Settings = lc_Phone.Page;
                // The title label is captured in English; the later checks read this same label,
                // so they prove its text is swapped and not a new label.
                Label lc_Title = Assert.IsType<Label>(lc_Phone.Find(Text("lbl_Settings")));
                // The row index for the picker is the language's position in SupportLanguages, so
                // the picker must list the languages in that order.
                List<GARVETRA.Helpers.Language.Language> lc_Languages = lc_Phone.Engine.AppConfigurationGARVETRA.SupportLanguages.ToList();

                // Only the English texts ship as a file of their own; another language shows what the resources hold for it.
                Host.SelectRow(lc_Phone.Find("English"), lc_Languages.FindIndex(l => l.CI == "de"));
                lc_Phone.Settle();
                // The UI language is saved at once under LanguageCI_UI, apart from the data
                // language that the Select Language page sets.
                Assert.Equal("de", Preferences.Get("UserSettings.LanguageCI_UI", ""));
                Assert.Equal(Text("lbl_Settings", "de"), lc_Title.Text);
                Assert.True(lc_Phone.Shows(Text("lbl_Settings_DemoMode", "de")));
                // Opening a page after the change checks that newly built pages use the German
                // texts as well.
                lc_Phone.Tap(Text("lbl_Settings_DemoMode", "de"));
                Assert.True(lc_Phone.Shows(Text("lbl_Settings_DemoInfoText", "de")));
                Back(lc_Phone);

                // The picker now shows "Deutsch", so that text finds it.
                Host.SelectRow(lc_Phone.Find("Deutsch"), lc_Languages.FindIndex(l => l.CI == "en"));
                lc_Phone.Settle();
                Assert.Equal("en", Preferences.Get("UserSettings.LanguageCI_UI", ""));
                Assert.Equal(Text("lbl_Settings"), lc_Title.Text);

                Assert.Equal(Color.White, lc_Settings.BackgroundColor);
                // The main settings have a single switch, and it is the dark mode switch.
                Toggle(lc_Phone, Switches().Single());
                Assert.Equal(OSAppTheme.Dark, Application.Current.UserAppTheme);
                Assert.Equal(Color.Black, lc_Settings.BackgroundColor);
                // The choice is saved under UserSettings.DarkMode; the default passed to Get is
                // the opposite value in both checks, so a missing key fails.
                Assert.True(Preferences.Get("UserSettings.DarkMode", false));
                Toggle(lc_Phone, Switches().Single());
                Assert.Equal(OSAppTheme.Light, Application.Current.UserAppTheme);
                Assert.Equal(Color.White, lc_Settings.BackgroundColor);
                Assert.False(Preferences.Get("UserSettings.DarkMode", true));
            }
        }

        /// <summary>The server's log lines (its login line names the data language that the app sent).</summary>
        sealed class ServerLog : ILoggerProvider, ILogger
        {
            public readonly List<string> Lines = new List<string>();
            public ILogger CreateLogger(string u_Category) => this;
            /// <summary>
            /// Scopes are not recorded; null is returned because nothing needs to be disposed.
            /// </summary>
            public IDisposable BeginScope<TState>(TState u_State) => null;
            /// <summary>
            /// Every level is enabled, so the login line is caught whatever level the server uses.
            /// </summary>
            public bool IsEnabled(LogLevel u_Level) => true;
            /// <summary>
            /// The lock guards Add against log calls from several request threads at once.
            /// </summary>
            public void Log<TState>(LogLevel u_Level, EventId u_Event, TState u_State, Exception u_Exception, Func<TState, Exception, string> u_Formatter) { lock (Lines) { Lines.Add(u_Formatter(u_State, u_Exception)); } }
            public void Dispose() { }
        }

        [Fact]
        public void MainSettings_SelectLanguage_ListsTheServersDataLanguages_ChoiceIsSavedAndSentAtTheNextLogin()
        {
            WebApplication lc_Server = WaiterServer.Start();
            ServerLog lc_Log = new ServerLog();
            // The provider is added before the phone connects, so the login lines reach Lines.
            lc_Server.Services.GetRequiredService<ILoggerFactory>().AddProvider(lc_Log);
            try
            {
                using (TestPhone lc_Phone = TestPhone.Start())
                {
                    // The languages come with the app's data (behind the licence check, which refuses).
                    WaiterServer.ConnectBySettings(lc_Phone, lc_Server);
                    // LoginWaiter returns the licence message and answers it; the data languages
                    // are loaded before that check.
                    lc_Phone.LoginWaiter("1111");
                    OpenSettings(lc_Phone, "btn_SelectLanguage");
                    Assert.IsType<SelectLanguagePage>(lc_Phone.Page);
                    // ShowsExactly is used because Shows matches parts of texts without case, so
                    // "English" could match a longer label. The screen dump is the failure
                    // message.
                    Assert.True(ShowsExactly("Slovenčina") && ShowsExactly("English") && ShowsExactly("Deutsch"), lc_Phone.Screen);
                    lc_Phone.Tap("Deutsch");
                    Assert.IsType<MainSettingsPage>(lc_Phone.Page);
                    Assert.Equal("de", Preferences.Get("UserSettings.LanguageCI_Data", ""));

                    // The next login asks for the data in German, and the menu is loaded again.
                    Back(lc_Phone);
                    // The stock cards object from the first login is kept, and the NotSame check
                    // after the second login proves that the menu was loaded again.
                    object lc_StockCards = lc_Phone.Engine.RunTimeData.StockCardsFeatures.StockCards;
                    lc_Phone.LoginWaiter("1111");
                    // Only a line containing "(Hash)" and ending with the German code counts, so a
                    // login line that names another language does not pass.
                    Assert.Contains(lc_Log.Lines, l => l.Contains("(Hash)") && l.EndsWith("data language 'de'"));
                    Assert.NotSame(lc_StockCards, lc_Phone.Engine.RunTimeData.StockCardsFeatures.StockCards);
                }
            }
            finally
            {
                // Runs even when an assertion fails, so the server does not outlive the test.
                StopServer(lc_Server);
            }
        }

        #endregion

        #region ' Demo mode '

        [Fact]
        public void DemoMode_ChosenModeComesBackWithDemoData_DemoOffReturnsToRealService()
        {
            using (TestPhone lc_Phone = TestPhone.Start())
            {
                // A guest mode: the scan page comes back, now on the demo data.
                OpenSettings(lc_Phone, "lbl_Settings_DemoMode");
                lc_Phone.Tap(Text("lbl_Settings_DemoMode_Restaurant"));
                // The restaurant button saves Menu_WithOrders as soon as it is tapped, before the
                // user leaves the page.
                Assert.Equal((int)UserSettings.enm_DemoMode.Menu_WithOrders, Preferences.Get("UserSettings.DemoMode", 0));
                BackToStart(lc_Phone);
                // A company web page that is no longer null shows that the demo data has arrived.
                lc_Phone.WaitFor(() => lc_Phone.Engine.RunTimeData.CompanyInfo.WebPage != null, 30, "the demo company");
                Assert.IsType<CustomerScanQRCodePage>(lc_Phone.Page);
                // The demo mode swaps the engine's web service client for WebServiceClientDemo.
                Assert.IsType<WebServiceClientDemo>(lc_Phone.Engine.WebServiceClient);
                Assert.Equal(AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_WithOrders, lc_Phone.Engine.AppConfigurationGARVETRA.CashRegisterWebServiceMode);
                Assert.True(lc_Phone.Shows(Text("btn_Demo")));
                Assert.True(lc_Phone.Shows(lc_Phone.Engine.RunTimeData.CompanyInfo.WebPage));

                // The waiter: the start page changes to the waiter's login.
                OpenSettings(lc_Phone, "lbl_Settings_DemoMode");
                lc_Phone.Tap(Text("lbl_Settings_DemoMode_Waiter"));
                BackToStart(lc_Phone);
                // BackToStart accepts the scan page too, so this waits for the login page in
                // particular.
                lc_Phone.WaitForPage<WaiterLoginPage>(30);
                Assert.Equal(AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.MobileWaiter, lc_Phone.Engine.AppConfigurationGARVETRA.CashRegisterWebServiceMode);
                Assert.True(lc_Phone.Shows("PIN (DEMO):"));

                // Demo off: the next login goes to the real service, which has no address yet.
                OpenSettings(lc_Phone, "lbl_Settings_DemoMode");
                lc_Phone.Tap(Text("lbl_Settings_DemoMode_None"));
                // The default of -1 is not a mode, so a key that was never written fails.
                Assert.Equal((int)UserSettings.enm_DemoMode.DemoDisabled, Preferences.Get("UserSettings.DemoMode", -1));
                BackToStart(lc_Phone);
                Assert.IsType<WaiterLoginPage>(lc_Phone.Page);
                // No address is saved yet, so the login stops at the unspecified address message
                // instead of the licence check.
                Assert.Equal(Text("msg_ConnectionInitializeUnspecifiedIP"), lc_Phone.LoginWaiter("1234"));
                Assert.IsNotType<WebServiceClientDemo>(lc_Phone.Engine.WebServiceClient);
            }
        }

        #endregion

        #region ' Web service '

        [Fact]
        public void WebService_SavesSettings_AddressThatDoesNotAnswer_GivesConnectionError_LeavesDemoMode()
        {
            int lc_Port;
            // Asks the system for a free loopback port and stops the listener at once, so nothing
            // listens on that port and the connection fails.
            TcpListener lc_Listener = new TcpListener(IPAddress.Loopback, 0);
            lc_Listener.Start();
            lc_Port = ((IPEndPoint)lc_Listener.LocalEndpoint).Port;
            lc_Listener.Stop();

            // The phone starts in demo mode, which the connect attempt must end.
            using (TestPhone lc_Phone = TestPhone.StartDemo(UserSettings.enm_DemoMode.MobileWaiter))
            {
                OpenSettings(lc_Phone, "lbl_WebService");
                Assert.IsType<WebServiceSettingsPage>(lc_Phone.Page);

                lc_Phone.Tap(Text("btn_Connect"));
                // An empty address fails before any connection is tried.
                Assert.Equal(Text("msg_ConnectionInitializeUnspecifiedIP"), lc_Phone.WaitForAlert(30).Message);
                lc_Phone.Answer("OK");

                // Each entry is found through its localised text, so the resource key leads to the
                // field.
                lc_Phone.Type(Text("Entry_IPAddressWebService"), "127.0.0.1:" + lc_Port);
                lc_Phone.Type(Text("Entry_LoginName"), "garvetra");
                lc_Phone.Type(Text("Entry_LoginPassword"), "garvetra");
                // The page's only switch is SSL, as the saved WebServiceSettings.SSL shows below.
                Toggle(lc_Phone, Switches().Single());
                lc_Phone.Tap(Text("btn_Connect"));
                // Up to 60 seconds, because the failed connection attempt must run out first.
                HostAlert lc_Alert = lc_Phone.WaitForAlert(60);
                Assert.Equal(Text("msg_Title_ConnectToWebservice"), lc_Alert.Title);
                Assert.Equal(Text("msg_Connection_DeviceOFF"), lc_Alert.Message);
                lc_Phone.Answer("OK");
                Assert.IsType<WebServiceSettingsPage>(lc_Phone.Page);

                // Saved, and connecting to a server has left demo mode.
                Assert.Equal("127.0.0.1:" + lc_Port, Preferences.Get("WebServiceSettings.IPAddress", ""));
                Assert.Equal("garvetra", Preferences.Get("WebServiceSettings.UserName", ""));
                Assert.Equal("garvetra", Preferences.Get("WebServiceSettings.UserPassword", ""));
                Assert.True(Preferences.Get("WebServiceSettings.SSL", false));
                // Demo mode ends even though the connection failed.
                Assert.Equal((int)UserSettings.enm_DemoMode.DemoDisabled, Preferences.Get("UserSettings.DemoMode", -1));

                // The page opens again with what was saved.
                Back(lc_Phone);
                lc_Phone.Tap(Text("lbl_WebService"));
                Assert.True(lc_Phone.Shows("127.0.0.1:" + lc_Port));
                // IsOn is a nullable bool, so it is compared with Equal and not passed to
                // Assert.True.
                Assert.Equal(true, Switches().Single().IsOn);
            }
        }

        #endregion

        #region ' Waiter settings '

        [Fact]
        public void WaiterSettings_AreSaved_AndShownAgain()
        {
            using (TestPhone lc_Phone = TestPhone.StartDemo(UserSettings.enm_DemoMode.MobileWaiter))
            {
                OpenSettings(lc_Phone, "lbl_Settings_User");
                Assert.IsType<WaiterSettingsPage>(lc_Phone.Page);
                // The first Entry on the page is the waiter PIN, as its saved key shows.
                Host.SetText(Host.Walk().First(i => i.Element is Entry).Element, "4321");
                // The combo box that shows "3" is set to row 0, and the saved value "2" shows that
                // row 0 holds 2 tables.
                Host.SelectRow(lc_Phone.Find("3"), 0);
                lc_Phone.Settle();
                // bill-menu position, category names, side-dish menu, (payment terminal), merge items, close after search, images
                List<SfSwitch> lc_Switches = Switches();
                // Seven switches, in the order that the comment above lists them.
                Assert.Equal(7, lc_Switches.Count);
                // Index 3, the payment terminal, is left alone because toggling it tries to
                // connect a terminal.
                foreach (int lc_Index in new[] { 0, 1, 2, 4, 5, 6 })
                {
                    Toggle(lc_Phone, lc_Switches[lc_Index]);
                }

                Assert.Equal("4321", Preferences.Get("UserSettings.Waiter_PIN", ""));
                Assert.Equal("2", Preferences.Get("UserSettings.Waiter_TablesSpanCount", ""));
                // Toggling switch 0 moves the bill menu to the right.
                Assert.Equal((int)UserSettings.enm_Waiter_BillMenuPosition.Right, Preferences.Get("UserSettings.Waiter_BillMenuPosition", -1));
                foreach (string lc_Setting in new[] { "ShowCategoriesName", "QuickSale_ShowSideDishMenu", "MergeItems", "ClosePageAfterSearch", "ShowImages" })
                {
                    // The default true makes a missing key fail, so each of these five settings
                    // must be saved as false; the setting's name is the failure message.
                    Assert.False(Preferences.Get("UserSettings.Waiter_" + lc_Setting, true), lc_Setting);
                }
                // The engine's in-memory settings are updated too, not only Preferences.
                Assert.False(lc_Phone.Engine.AppConfigurationGARVETRA.UserSettings.Waiter_ShowImages);

                Back(lc_Phone);
                lc_Phone.Tap(Text("lbl_Settings_User"));
                Assert.Equal("4321", ((Entry)Host.Walk().First(i => i.Element is Entry).Element).Text);
                Assert.Contains(Host.Walk(), i => i.Element is Syncfusion.XForms.ComboBox.SfComboBox && i.Text == "2");
                // After the reopen all seven switches are off: the six that were toggled, and the
                // terminal, which was never on.
                Assert.Equal(new bool?[] { false, false, false, false, false, false, false }, Switches().Select(s => s.IsOn));
            }
        }

        [Fact]
        public void WaiterSettings_PaymentTerminal_DemoMockConnects_GPTomNotInstalled_SwitchedBackWithMessage()
        {
            using (TestPhone lc_Phone = TestPhone.StartDemo(UserSettings.enm_DemoMode.MobileWaiter))
            {
                OpenSettings(lc_Phone, "lbl_Settings_User");
                // Index 3 is the payment terminal switch, as in the list of the waiter settings
                // test.
                SfSwitch lc_Terminal = Switches()[3];
                Toggle(lc_Phone, lc_Terminal);
                // The connect runs asynchronously, so the test waits for the switch to stay on.
                lc_Phone.WaitFor(() => lc_Terminal.IsOn == true, 15, "the demo terminal");
                Assert.True(Preferences.Get("UserSettings.Waiter_PaymentTerminal", false));
                // The demo connect succeeds without an alert.
                Assert.Null(Host.PendingAlert);
            }

            // Not a demo: only the saved waiter mode, so the real terminal path runs and the
            // settings page is the waiter's.
            using (TestPhone lc_Phone = TestPhone.Start(new Dictionary<string, string> { ["UserSettings.WebServiceMode"] = ((int)AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.MobileWaiter).ToString() }))
            {
                // A static flag, so the finally block sets it back for the tests that follow.
                GPTomDevice.IsInstalled = false;
                try
                {
                    OpenSettings(lc_Phone, "lbl_Settings_User");
                    SfSwitch lc_Terminal = Switches()[3];
                    Toggle(lc_Phone, lc_Terminal);
                    Assert.Equal(Text("msg_WaiterSettings_TerminalNotInstalled"), lc_Phone.WaitForAlert(15).Message);
                    lc_Phone.Answer("OK");
                    // The app switches the terminal off again after the message and saves false.
                    Assert.Equal(false, lc_Terminal.IsOn);
                    Assert.False(Preferences.Get("UserSettings.Waiter_PaymentTerminal", true));
                }
                finally
                {
                    GPTomDevice.IsInstalled = true;
                }
            }
        }

        #endregion

        #region ' Logging '

        [Fact]
        public void Logging_FileLog_WritesToLogDirectory_UntilStopTime()
        {
            using (TestPhone lc_Phone = TestPhone.Start())
            {
                OpenSettings(lc_Phone, "lbl_Debug");
                string lc_Directory = lc_Phone.Engine.LogDirectory;
                // No log files exist before file logging is switched on.
                Assert.False(Directory.Exists(lc_Directory) && Directory.GetFiles(lc_Directory).Length > 0);

                Toggle(lc_Phone, Switches().Single());
                // Switching logging on sets its stop time one hour ahead; the range of 59 to 61
                // minutes allows for the time the test takes.
                DateTime lc_StopTime = Preferences.Get("UserSettings.FileLoggingStopTime", DateTime.MinValue);
                Assert.InRange(lc_StopTime, DateTime.Now.AddMinutes(59), DateTime.Now.AddMinutes(61));
                // Switching on creates exactly one log file with this name pattern.
                string lc_File = Assert.Single(Directory.GetFiles(lc_Directory, "*GARVETRAAppLog*"));
                lc_Phone.Engine.Logger.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "settings test: on");
                Assert.Contains("settings test: on", File.ReadAllText(lc_File));

                // The stop time passes: the app's background worker closes the file log.
                lc_Phone.Engine.AppConfigurationGARVETRA.UserSettings.FileLoggingStopTime = DateTime.Now.AddSeconds(-1);
                bool lc_Stopped = false;
                // Up to 30 probes of half a second each, about 15 seconds, for the worker to
                // notice.
                for (int lc_Probe = 0; lc_Probe < 30 && !lc_Stopped; lc_Probe++)
                {
                    // A condition that is never true simply runs the phone for 500 ms.
                    Host.RunUntil(() => false, TimeSpan.FromMilliseconds(500));
                    // Each probe line is unique, and the semicolon stops "probe 1;" from matching
                    // inside "probe 10;".
                    string lc_Line = "settings test: probe " + lc_Probe + ";";
                    lc_Phone.Engine.Logger.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, lc_Line);
                    // The log counts as stopped as soon as a probe line no longer reaches the
                    // file.
                    lc_Stopped = !File.ReadAllText(lc_File).Contains(lc_Line);
                }
                Assert.True(lc_Stopped, "the file log still runs after its stop time");
                Back(lc_Phone);
                lc_Phone.Tap(Text("lbl_Debug"));
                // The reopened page shows the switch off.
                Assert.Equal(false, Switches().Single().IsOn);
            }
        }

        [Fact]
        public void Logging_SendLog_ToTheService_ServerKeepsIt()
        {
            // A unique folder for each run, deleted in the finally block.
            string lc_ServerLogs = Path.Combine(Path.GetTempPath(), "garvetra-test-serverlogs-" + Guid.NewGuid().ToString("N"));
            WebApplication lc_Server = StartServer(lc_ServerLogs);
            try
            {
                using (TestPhone lc_Phone = TestPhone.Start())
                {
                    OpenSettings(lc_Phone, "lbl_WebService");
                    lc_Phone.Type(Text("Entry_IPAddressWebService"), new Uri(lc_Server.Urls.First()).Authority);
                    lc_Phone.Type(Text("Entry_LoginName"), "garvetra");
                    lc_Phone.Type(Text("Entry_LoginPassword"), "garvetra");
                    lc_Phone.Tap(Text("btn_Connect"));
                    // A working connection leaves guest mode and shows the waiter login.
                    lc_Phone.WaitForPage<WaiterLoginPage>(30);

                    OpenSettings(lc_Phone, "lbl_Debug");
                    lc_Phone.Tap(Text("btn_SendLog"));
                    // With file logging off there is nothing to send, and the app says so without
                    // asking.
                    Assert.Equal(Text("UploadLogs_LogIsEmpty"), lc_Phone.WaitForAlert(15).Message);
                    lc_Phone.Answer("OK");

                    Toggle(lc_Phone, Switches().Single());
                    lc_Phone.Tap(Text("btn_SendLog"));
                    Assert.Equal(Text("UploadLogs_SendLogQuestion"), lc_Phone.WaitForAlert(15).Message);
                    lc_Phone.Answer(Text("msgBox_Yes"));
                    Assert.Equal(Text("UploadLogs_LogSendOK"), lc_Phone.WaitForAlert(30).Message);
                    lc_Phone.Answer("OK");

                    // The server keeps exactly one file for the upload.
                    string lc_Kept = Assert.Single(Directory.GetFiles(lc_ServerLogs));
                    string lc_Sent = Directory.GetFiles(lc_Phone.Engine.LogDirectory).Single();
                    // FileShare.ReadWrite is needed because the app's logger still holds its log
                    // file open for writing.
                    using (StreamReader lc_Reader = new StreamReader(new FileStream(lc_Sent, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                    {
                        // The kept copy must be the beginning of the local file, which can have
                        // grown since the send, for example with lines about the upload.
                        Assert.StartsWith(File.ReadAllText(lc_Kept), lc_Reader.ReadToEnd());
                    }
                    // An empty copy would pass StartsWith with any file, so it must hold
                    // something.
                    Assert.NotEmpty(File.ReadAllText(lc_Kept));
                }
            }
            finally
            {
                StopServer(lc_Server);
                // Errors are ignored, so that cleanup never hides the test's own result.
                try { Directory.Delete(lc_ServerLogs, true); } catch (Exception) { }
            }
        }

        #endregion

        #region ' About '

        [Fact]
        public void About_ShowsVersionsAndDeviceId_LinksGoThroughLauncher()
        {
            using (TestPhone lc_Phone = TestPhone.StartDemo(UserSettings.enm_DemoMode.MobileWaiter))
            {
                // Back from the settings connects to the demo service, whose versions the page then shows.
                lc_Phone.Tap("s");
                Back(lc_Phone);
                // The versions arrive with that connection, so the page is opened only after they
                // are there.
                lc_Phone.WaitFor(() => lc_Phone.Engine.RunTimeData.ServiceVersionInfo.OBERONVersion != null, 30, "the service versions");
                OpenSettings(lc_Phone, "lbl_AboutApp");
                Assert.IsType<AboutPage>(lc_Phone.Page);
                Assert.True(lc_Phone.Shows(VersionTracking.CurrentVersion));
                Assert.True(ShowsExactly("Demo"));
                Assert.True(ShowsExactly("Local Demo"));
                // The software serial number is shown with " [S]" after it.
                Assert.True(lc_Phone.Shows(lc_Phone.Engine.ThisDevice.SerialNumberSoftware + " [S]"));

                // The company name is a link; both taps go to the launcher, which records the
                // links in order.
                lc_Phone.Tap("Contoso,s.r.o.");
                lc_Phone.Tap(Text("lbl_OnlineUserGuide"));
                // Launching is asynchronous, so the test waits until both links are recorded.
                lc_Phone.WaitFor(() => Host.LaunchedUris.Count == 2, 10, "the launcher");
                Assert.Equal(new[] { "https://vendor.example/", "https://vendor.example/help/oberon/index.html#GARVETRA.html" }, Host.LaunchedUris.Select(u => u.ToString()));
            }
        }

        #endregion

        #region ' NFC '

        [Fact]
        public void NFC_Enable_IsSaved_TestShowsTheTag()
        {
            using (TestPhone lc_Phone = TestPhone.Start())
            {
                OpenSettings(lc_Phone, "lbl_Settings_NFCSupport");
                // Enabling NFC is saved as soon as the switch turns on.
                Toggle(lc_Phone, Switches().Single());
                Assert.True(Preferences.Get("UserSettings.NFC_IsEnabled", false));
                // Before the test is started, no NFC read is waiting, so presenting a tag is not
                // taken.
                Assert.False(CrossNFC.Present("04A1B2C3D4"));

                lc_Phone.Tap("Test NFC");
                Assert.True(CrossNFC.Present("04A1B2C3D4"));
                // A read tag is shown in an alert with its id as the message.
                Assert.Equal("04A1B2C3D4", lc_Phone.WaitForAlert(10).Message);
                lc_Phone.Answer("OK");
                // A tag with an empty id is still taken, and the alert then shows a message that
                // is not empty.
                Assert.True(CrossNFC.Present(""));
                Assert.NotEqual("", lc_Phone.WaitForAlert(10).Message);
                lc_Phone.Answer("OK");

                Back(lc_Phone);
                Assert.IsType<MainSettingsPage>(lc_Phone.Page);
                // Leaving the NFC page ends the read, so presenting a tag is not taken any more.
                Assert.False(CrossNFC.Present("04A1B2C3D4"));
            }
        }

        #endregion
    }
}
