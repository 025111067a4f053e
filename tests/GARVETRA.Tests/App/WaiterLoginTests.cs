using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using GARVETRA.AppEngine.AppConfiguration;
using GARVETRA.AppEngine.Communication;
using GARVETRA.UI.NavigationPages;
using Microsoft.AspNetCore.Builder;
using OBERONServer;
using Syncfusion.XForms.ProgressBar;
using Xamarin.Forms;
using Xunit;

namespace GARVETRA.Tests.App
{
    /// <summary>
    /// The waiter's PIN login — keypad, loading screen, data load, then the licence check, which refuses here.
    /// </summary>
    [Collection(TestPhone.Collection)]
    public class WaiterLoginTests
    {
        [Fact]
        public void Demo_PinLogin_ShowsLoadingScreen_LoadsData_LicenceRefuses()
        {
            using (TestPhone lc_Phone = TestPhone.StartDemo(UserSettings.enm_DemoMode.MobileWaiter))
            {
                foreach (char lc_Digit in "1234")
                {
                    WaiterServer.TapKey(lc_Phone, lc_Digit.ToString());
                }
                Assert.Equal("1234", ((Label)lc_Phone.Find("lbl_WaiterPin")).Text);

                // OK: the loading screen follows the engine's loading steps until the data is in, then the licence check answers.
                List<double> lc_Progress = new List<double>();
                Host.Tap(lc_Phone.Find("OK"));
                lc_Phone.WaitFor(() =>
                {
                    // The bar is polled, so only the values present at each poll are recorded.
                    // Contains keeps each value once.
                    if (Host.CurrentPage is LoadingScreenPage && Host.Find("CircularProgressBar") is SfCircularProgressBar lc_Bar && !lc_Progress.Contains(lc_Bar.Progress))
                    {
                        lc_Progress.Add(lc_Bar.Progress);
                    }
                    // The wait ends on the first pending alert, which in demo mode is the licence
                    // refusal and not a login error.
                    return Host.PendingAlert != null;
                }, 120, "the licence check");

                // Every recorded value could be zero if the bar was only shown and never advanced.
                // At least one value above zero proves the loading steps moved it.
                Assert.Contains(lc_Progress, x => x > 0);
                Assert.True(lc_Phone.Engine.IsLogin && lc_Phone.Engine.IsAppDataLoad);
                // The demo data has 30 tables. The server test expects 11, which tells the two
                // data sources apart.
                Assert.Equal(30, lc_Phone.Engine.RunTimeData.WaiterTablesFeatures.Tables.Count);
                // The refusal text contains this device's identifier, so the expected text is
                // built from the engine's own value rather than written out.
                string lc_Licence = string.Format("Licencia aplikácie GARVETRA pre toto zariadenie ({0}) nebola licenčným serverom pridelená.", lc_Phone.Engine.ThisDevice.DeviceIdentifier);
                // Answer returns the alert's text, and the assertion compares it with the built
                // message.
                Assert.Equal(lc_Licence, lc_Phone.Answer("OK"));

                // Back on the login page, the loading screen gone and the PIN cleared; no waiter page was opened.
                Assert.IsType<WaiterLoginPage>(lc_Phone.Page);
                // A single page on the stack means nothing was pushed over the login page.
                Assert.Single(lc_Phone.Engine.GARVETRANavigation.Navigation.NavigationStack);
                Assert.True(string.IsNullOrEmpty(((Label)lc_Phone.Find("lbl_WaiterPin")).Text));
                Assert.Null(lc_Phone.Engine.GARVETRANavigation.TabbedPage);
            }
        }

        [Fact]
        public void Server_WrongPin_BackToLoginWithMessageAndVibration_AnnasPin_LicenceRefuses()
        {
            // The server is started outside the try block, so a failed start leaves nothing for
            // finally to stop.
            WebApplication lc_Server = WaiterServer.Start();
            try
            {
                using (TestPhone lc_Phone = TestPhone.Start())
                {
                    WaiterServer.ConnectBySettings(lc_Phone, lc_Server);

                    foreach (char lc_Digit in "9876")
                    {
                        WaiterServer.TapKey(lc_Phone, lc_Digit.ToString());
                    }
                    lc_Phone.Tap("OK");
                    lc_Phone.WaitForAlert(90);
                    // A wrong PIN is refused after the server round trip, so the wait is for the
                    // alert rather than a page.
                    Assert.Equal("Wrong PIN.", lc_Phone.Answer("OK"));
                    Assert.Contains(Host.TraceLines, x => x.StartsWith("Vibration"));
                    Assert.IsType<WaiterLoginPage>(lc_Phone.Page);
                    Assert.Single(lc_Phone.Engine.GARVETRANavigation.Navigation.NavigationStack);
                    // Neither flag may be set after a refused PIN; the correct PIN below sets
                    // both.
                    Assert.False(lc_Phone.Engine.IsLogin || lc_Phone.Engine.IsAppDataLoad);

                    // C clears the keypad, so LoginWaiter starts from an empty PIN whatever the
                    // refused attempt left behind.
                    WaiterServer.TapKey(lc_Phone, "C");
                    Assert.StartsWith("Licencia aplikácie GARVETRA", lc_Phone.LoginWaiter("1111"));
                    Assert.True(lc_Phone.Engine.IsLogin && lc_Phone.Engine.IsAppDataLoad);
                    // The server's data has 11 tables, unlike the demo's 30.
                    Assert.Equal(11, lc_Phone.Engine.RunTimeData.WaiterTablesFeatures.Tables.Count);
                    Assert.IsType<WaiterLoginPage>(lc_Phone.Page);
                }
            }
            finally
            {
                WaiterServer.Stop(lc_Server);
            }
        }

        [Fact]
        public void Demo_NoPin_AsksForIt_WithoutLoggingIn()
        {
            using (TestPhone lc_Phone = TestPhone.StartDemo(UserSettings.enm_DemoMode.MobileWaiter))
            {
                lc_Phone.Tap("OK");
                lc_Phone.WaitForAlert(90);
                Assert.Equal("Enter your PIN.", lc_Phone.Answer("OK"));
                Assert.IsType<WaiterLoginPage>(lc_Phone.Page);
                Assert.False(lc_Phone.Engine.IsLogin);
                // Without a PIN the login stops before any web service client is created.
                Assert.Null(lc_Phone.Engine.WebServiceClient);
            }
        }
    }

    /// <summary>
    /// The OBERON server stand-in in-process for the waiter's jobs, the app pointed at it the way a user does it (the web
    /// service settings page), another waiter's phone on the same server, and the engine's clock for its background worker.
    /// </summary>
    internal static class WaiterServer
    {
        /// <summary>The server on a free port, or again on the address where it ran before.</summary>
        public static WebApplication Start(string u_Url = "http://127.0.0.1:0")
        {
            // With the default port 0 a free port is chosen. Passing an earlier address brings the
            // server back on the same address.
            WebApplication lc_Server = OBERONServerHost.Build(u_Url);
            // Task.Run starts the server on the thread pool, so the blocking wait does not depend
            // on the calling thread's synchronization context.
            Task.Run(() => lc_Server.StartAsync()).GetAwaiter().GetResult();
            return lc_Server;
        }

        public static void Stop(WebApplication u_Server)
        {
            // The server is stopped before it is disposed, both inside one blocking wait.
            Task.Run(async () => { await u_Server.StopAsync(); await u_Server.DisposeAsync(); }).GetAwaiter().GetResult();
        }

        public static string Address(WebApplication u_Server) => new Uri(u_Server.Urls.First()).Authority;

        /// <summary>Start page → settings → web service: address, device user, Connect → the waiter's login page.</summary>
        public static void ConnectBySettings(TestPhone u_Phone, WebApplication u_Server)
        {
            u_Phone.Tap("s");
            u_Phone.Tap("Web service");
            u_Phone.Type("Web service address", Address(u_Server));
            u_Phone.Type("User name", "garvetra");
            u_Phone.Type("Password", "garvetra");
            u_Phone.Tap("Connect");
            // Reaching the waiter's login page is the proof that Connect succeeded.
            u_Phone.WaitForPage<WaiterLoginPage>(90);
        }

        /// <summary>A key of the login keypad (the PIN label and the QR button above it may show the same text).</summary>
        public static void TapKey(TestPhone u_Phone, string u_Key)
        {
            // The label and the QR button come before the keypad in the walk, so Last picks the
            // key even when they show the same text.
            Host.Tap(Host.Walk().Last(x => x.Text == u_Key).Element);
            u_Phone.Settle();
        }

        /// <summary>Another waiter's phone (Peter) on the same server: the app's own client, logged in with his PIN.</summary>
        public static WebServiceClientOBERON OtherWaiter(TestPhone u_Phone, WebApplication u_Server)
        {
            WebServiceClientOBERON lc_Client = new WebServiceClientOBERON(u_Phone.Engine);
            // Result blocks on each call, and a false result fails the test at once.
            Assert.True(lc_Client.Initialize(Address(u_Server), false).Result);
            Assert.True(lc_Client.LoginWithPIN("peters-phone", "2222").Result);
            return lc_Client;
        }

        /// <summary>The other waiter opens a bill on a table with one item already sent to the kitchen; returns its IDNum.</summary>
        public static long OpenBill(WebServiceClientOBERON u_Client, long u_Table, string u_Item, decimal u_Price)
        {
            OBERONCashRegisterService.BillOpen lc_Bill = new OBERONCashRegisterService.BillOpen() { IDNumBillOpenDefinition = u_Table, Items = new[] { Item(u_Item, u_Price) } };
            // On success ExceptionData carries the new bill's IDNum. Message is shown if the
            // assertion fails.
            Solletia.Basic.Exceptions.ZalvonoException lc_Result = u_Client.SetNewBillOpen(lc_Bill, false);
            Assert.True(lc_Result.Result, lc_Result.Message);
            return Convert.ToInt64(lc_Result.ExceptionData);
        }

        public static OBERONCashRegisterService.BillOpenItem Item(string u_Name, decimal u_Price)
        {
            return new OBERONCashRegisterService.BillOpenItem() { IDNumStock = 1, IDNumStockCard = 101, Name = u_Name, Unit = "portion", VatRate = 10, Amount = 1, PriceWithVATUnit = u_Price, PrinterOrderFlag = 1 };
        }

        /// <summary>
        /// Time passes for the engine's background worker: the given job's interval (Tables, StockCards, ActiveBillOpen)
        /// is over, as if its last run was that long ago. The worker's data is private to AppEngine: set by reflection.
        /// </summary>
        public static void IntervalPassed(AppEngine.AppEngine u_Engine, string u_Job, TimeSpan u_Span)
        {
            // The field and property names must match AppEngine's private members. After a rename
            // GetField returns null and GetValue throws.
            object lc_Data = typeof(AppEngine.AppEngine).GetField("prp_BackgroundWorkerData", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(u_Engine);
            // The property name is built from the job, so "Tables" becomes "Tables_LastExecute".
            PropertyInfo lc_LastExecute = lc_Data.GetType().GetProperty(u_Job + "_LastExecute");
            // Moving the last run back by the span makes the worker's next check see that much
            // time as elapsed.
            lc_LastExecute.SetValue(lc_Data, DateTime.Now - u_Span);
        }

        /// <summary>The phone, asleep now, went to sleep that long ago (the engine's private sleep time, set by reflection).</summary>
        public static void AsleepSince(AppEngine.AppEngine u_Engine, TimeSpan u_Span)
        {
            // Same approach as IntervalPassed: a renamed field makes GetField return null.
            typeof(AppEngine.AppEngine).GetField("lc_SleepDateTime", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(u_Engine, DateTime.Now - u_Span);
        }
    }
}
