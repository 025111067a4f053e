using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using GARVETRA.AppEngine;
using GARVETRA.AppEngine.AppConfiguration;
using Xamarin.Forms;
using Xunit;

namespace GARVETRA.Tests.App
{
    // The app's tests share one UI thread, one Application.Current and one phone: they run one after another.
    [CollectionDefinition(TestPhone.Collection, DisableParallelization = true)]
    public class AppCollection
    {
    }

    /// <summary>
    /// A phone with the app on it, started the way Android starts it (SplashActivity → MainActivity → App) through the
    /// stand-ins, and driven through the Xamarin.Forms stand-in's host API.
    /// </summary>
    public sealed class TestPhone : IDisposable
    {
        public const string Collection = "App";

        public string Folder { get; }

        /// <summary>
        /// Phones are made only through Start, so each one has its own temporary folder, and
        /// Dispose deletes it.
        /// </summary>
        TestPhone(string u_Folder)
        {
            Folder = u_Folder;
        }

        /// <summary>A fresh phone; the settings given are what the user had saved before (Preferences).</summary>
        public static TestPhone Start(IDictionary<string, string> u_Preferences = null)
        {
            // Both hosts are reset and the main thread entered before any preference is written or
            // the app launched, so nothing runs on what an earlier test left.
            Host.Reset();
            ActivityHost.Reset();
            Host.EnterMainThread();
            // The GUID ("N" form, 32 hex digits) gives each phone its own device folder, so one
            // test's files never reach the next.
            string lc_Folder = Path.Combine(Path.GetTempPath(), "garvetra-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(lc_Folder);
            Host.DeviceFolder = lc_Folder;
            // Preferences are written before the launch, so the app finds them as settings saved
            // earlier. A null dictionary means none.
            foreach (var lc_Pair in u_Preferences ?? new Dictionary<string, string>())
            {
                Xamarin.Essentials.Preferences.Set(lc_Pair.Key, lc_Pair.Value);
            }
            var lc_Phone = new TestPhone(lc_Folder);
            ActivityHost.Launch(typeof(GARVETRA.Droid.MainActivity).Assembly);
            // The launch is settled here, so the phone handed back already shows its first page.
            lc_Phone.Settle();
            return lc_Phone;
        }

        /// <summary>The phone after the user chose a demo mode in the demo settings (the app saved the mode it then got).</summary>
        public static TestPhone StartDemo(UserSettings.enm_DemoMode u_DemoMode)
        {
            // The demo mode is saved together with the web service mode it gets. Any demo mode
            // other than the three named ones maps to Menu_FoodDelivery.
            AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode lc_Mode = u_DemoMode switch
            {
                UserSettings.enm_DemoMode.MobileWaiter => AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.MobileWaiter,
                UserSettings.enm_DemoMode.Menu_ReadOnly => AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_ReadOnly,
                UserSettings.enm_DemoMode.Menu_WithOrders => AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_WithOrders,
                _ => AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_FoodDelivery,
            };
            // Both values are saved as the enums' integer values in text, e.g. "1" rather than a
            // name.
            return Start(new Dictionary<string, string>
            {
                ["UserSettings.DemoMode"] = ((int)u_DemoMode).ToString(),
                ["UserSettings.WebServiceMode"] = ((int)lc_Mode).ToString(),
            });
        }

        /// <summary>The engine MainActivity created (App registers it).</summary>
        public AppEngine.AppEngine Engine => DependencyService.Get<AppEngine.AppEngine>();

        public Page Page => Host.CurrentPage;

        /// <summary>Runs the UI queue until nothing has happened for a moment.</summary>
        public void Settle(double u_MaxSeconds = 20)
        {
            // Pending activity work runs both before and after the UI queue, because either one
            // can queue work for the other. Idle means 500 ms with nothing happening, capped at
            // u_MaxSeconds.
            ActivityHost.RunPending();
            Host.RunUntilIdle(TimeSpan.FromMilliseconds(500), TimeSpan.FromSeconds(u_MaxSeconds));
            ActivityHost.RunPending();
        }

        /// <summary>Runs the phone until the condition holds (fails the test after the time-out).</summary>
        public void WaitFor(Func<bool> u_Condition, double u_Seconds = 60, string u_What = null)
        {
            // Activity work keeps running inside the condition, so waiting never stalls it. On
            // time-out the assertion shows the screen as it was.
            bool lc_Done = Host.RunUntil(() => { ActivityHost.RunPending(); return u_Condition(); }, TimeSpan.FromSeconds(u_Seconds));
            Assert.True(lc_Done, "timed out waiting for " + (u_What ?? "the condition") + "; screen:\n" + Screen);
        }

        public void WaitForPage<T>(double u_Seconds = 60) where T : Page
        {
            WaitFor(() => Host.CurrentPage is T, u_Seconds, typeof(T).Name);
        }

        /// <summary>Waits for an alert and returns it (unanswered).</summary>
        public HostAlert WaitForAlert(double u_Seconds = 60)
        {
            WaitFor(() => Host.PendingAlert != null, u_Seconds, "an alert");
            return Host.PendingAlert;
        }

        /// <summary>Waits for an alert, answers it with its button and returns its message.</summary>
        public string AlertMessage() => Answer(WaitForAlert(30).Accept ?? "OK");

        /// <summary>The phone's back button.</summary>
        public void Back()
        {
            Host.Back();
            Settle();
        }

        /// <summary>A tab of the tab bar, by its title.</summary>
        public void TapTab(string u_Title)
        {
            // The brackets are trimmed from both ends of a tab's text, so "[Bill]" matches "Bill".
            // First throws if no tab has the title.
            Host.Tap(Host.Walk().First(x => x.Kind == "tab" && x.Text.Trim('[', ']') == u_Title).Element);
            Settle();
        }

        /// <summary>The bill open on the phone.</summary>
        public GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses.cls_BillOpen Bill => Engine.RunTimeData.BillFeatures.BillOpen;

        /// <summary>Answers the alert (waiting for it a while if it is still on its way) and returns its message.</summary>
        public string Answer(string u_Button)
        {
            // The message is taken before the alert is answered, and only then is the phone
            // settled.
            string lc_Message = WaitForAlert(30).Message;
            Host.Answer(u_Button);
            Settle();
            return lc_Message;
        }

        /// <summary>An element on the screen; the phone keeps running a while for it to appear (work still on its way).</summary>
        public Element Find(string u_NameOrText)
        {
            // An element already on screen is returned without running the phone. Otherwise the
            // phone runs up to 30 s, and a miss throws with the screen dump.
            Element lc_Element = Host.Find(u_NameOrText);
            if (lc_Element == null)
            {
                Host.RunUntil(() => { ActivityHost.RunPending(); return (lc_Element = Host.Find(u_NameOrText)) != null; }, TimeSpan.FromSeconds(30));
            }
            return lc_Element ?? throw new Xunit.Sdk.XunitException("'" + u_NameOrText + "' is not on the screen:\n" + Screen);
        }

        public void Tap(string u_NameOrText)
        {
            Host.Tap(Find(u_NameOrText));
            Settle();
        }

        public void LongPress(string u_NameOrText)
        {
            Host.LongPress(Find(u_NameOrText));
            Settle();
        }

        public void Type(string u_NameOrText, string u_Text)
        {
            Host.SetText(Find(u_NameOrText), u_Text);
            Settle();
        }

        public void SelectRow(string u_List, int u_Row)
        {
            Host.SelectRow(Find(u_List), u_Row);
            Settle();
        }

        public void LongPressRow(string u_List, int u_Row)
        {
            Host.LongPressRow(Find(u_List), u_Row);
            Settle();
        }

        public IList<View> Rows(string u_List) => Host.Rows(Find(u_List));

        /// <summary>The current page as the host shows it.</summary>
        public string Screen => string.Join("\n", Host.Walk().Select(x => x.ToString()));

        public bool Shows(string u_Text) => Host.Walk().Any(x => x.Text != null && x.Text.Contains(u_Text, StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// The waiter's PIN login on the login page: digits on the keypad, OK, the loading screen, then the licence check,
        /// which refuses on this machine. Returns the licence message after answering it.
        /// </summary>
        public string LoginWaiter(string u_PIN)
        {
            // Each digit is tapped and settled on its own, so the keypad sees the digits in order.
            foreach (char lc_Digit in u_PIN)
            {
                // The keypad's key: the last element showing the digit (the PIN label above it shows typed digits too).
                Host.Tap(Host.Walk().Last(x => x.Text == lc_Digit.ToString()).Element);
                Settle();
            }
            Tap("OK");
            // The 120 s wait covers the loading screen before the licence check answers.
            HostAlert lc_Alert = WaitForAlert(120);
            // Cancel comes before Accept so the refusal is dismissed rather than confirmed. "OK"
            // is the last fallback.
            return Answer(lc_Alert.Cancel ?? lc_Alert.Accept ?? "OK");
        }

        /// <summary>Behind the licence check: opens the waiter's pages the way the login command does when the check passes.</summary>
        public void OpenWaiterPagesAsLoginDoes()
        {
            // Navigation must run on the main thread. The WaitFor below drives the queue that runs
            // it.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Engine.GARVETRANavigation.GoPage(AppNavigation.enm_GARVETRA_PageNumbers.WaiterTabbedPage, false);
                await System.Threading.Tasks.Task.Delay(0);
                await Engine.GARVETRANavigation.GoPage(AppNavigation.enm_GARVETRA_PageNumbers.Waiter_Tables, false);
            });
            // The page can be current before its list of tables exists, so both are awaited.
            WaitFor(() => Host.CurrentPage is GARVETRA.UI.WaiterPages.Tables.WaiterTablesPage && Host.Find("fro_ListView_Tables") != null, 60, "the tables");
            Settle();
        }

        public void Dispose()
        {
            try
            {
                // A failing AppSleep is swallowed so the resets and the folder deletion always
                // run. Engine is null when nothing registered one.
                Engine?.AppSleep();
            }
            catch (Exception)
            {
            }
            Host.Reset();
            ActivityHost.Reset();
            // Deletion is best effort, so a file still held open doesn't fail a test that passed.
            try { Directory.Delete(Folder, true); } catch (Exception) { }
        }
    }
}
