using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Widget;
using GARVETRA.UI.WaiterPages.Bill;
using GARVETRA.UI.WaiterPages.Tables;
using Microsoft.AspNetCore.Builder;
using Xamarin.Forms;
using Xunit;

namespace GARVETRA.Tests.App
{
    /// <summary>
    /// The engine's background worker (one job a tick, each on its interval) and sleep / resume, against the
    /// server stand-in where another waiter works too, and the offline / online notice while the server is away.
    /// A step is driven by letting the job's interval pass and the worker's own timer tick on the phone's UI queue.
    /// </summary>
    [Collection(TestPhone.Collection)]
    public class BackgroundRefreshTests
    {
        /// <summary>
        /// One 5 s worker period plus 1 s of slack, so at least one tick falls inside any wait of
        /// this length.
        /// </summary>
        const double CONST_Tick = 6;    // the worker ticks every 5 s

        static string[] Tile(TestPhone u_Phone, string u_Number)
        {
            // The first text of a row is the table number; First throws if no row has it.
            return u_Phone.Rows("fro_ListView_Tables").Select(x => Host.Walk(x).Where(i => i.Text != null).Select(i => i.Text).ToArray()).First(x => x[0] == u_Number);
        }

        static void RunFor(double u_Seconds)
        {
            // The predicate never holds, so this runs for the full time, handing pending activity
            // work along. It is used where nothing is expected to change.
            Host.RunUntil(() => { ActivityHost.RunPending(); return false; }, TimeSpan.FromSeconds(u_Seconds));
        }

        [Fact]
        public void Server_BillOpenedByOtherWaiter_ShowsOnTablesAtNextRefresh()
        {
            WebApplication lc_Server = WaiterServer.Start();
            try
            {
                using (TestPhone lc_Phone = TestPhone.Start())
                {
                    WaiterServer.ConnectBySettings(lc_Phone, lc_Server);
                    lc_Phone.LoginWaiter("1111");
                    lc_Phone.OpenWaiterPagesAsLoginDoes();
                    Assert.DoesNotContain("7.40€", Tile(lc_Phone, "4"));

                    WaiterServer.OpenBill(WaiterServer.OtherWaiter(lc_Phone, lc_Server), 4, "Fried cheese", 7.40m);
                    // Opening the bill on the server alone changes nothing on the phone; only the
                    // Tables job brings it.
                    Assert.DoesNotContain("7.40€", Tile(lc_Phone, "4"));

                    WaiterServer.IntervalPassed(lc_Phone.Engine, "Tables", TimeSpan.FromSeconds(31));
                    // One tick plus 5 s for the server call.
                    lc_Phone.WaitFor(() => Tile(lc_Phone, "4").Contains("7.40€"), CONST_Tick + 5, "table 4 refreshed");
                    Assert.Equal(1, lc_Phone.Engine.RunTimeData.WaiterTablesFeatures.GetCountBillsOpenInTable(4));
                }
            }
            finally
            {
                WaiterServer.Stop(lc_Server);
            }
        }

        [Fact]
        public void Server_Away_TablesJobFails_PingReportsOffline_ServerBack_Online()
        {
            WebApplication lc_Server = WaiterServer.Start();
            List<string> lc_Toasts = new List<string>();
            Action<string> lc_Toast = lc_Text => lc_Toasts.Add(lc_Text);
            Toast.Shown += lc_Toast;
            try
            {
                using (TestPhone lc_Phone = TestPhone.Start())
                {
                    WaiterServer.ConnectBySettings(lc_Phone, lc_Server);
                    // Kept so the restarted server binds the same address the phone's settings
                    // point to.
                    string lc_Address = lc_Server.Urls.First();
                    lc_Phone.LoginWaiter("1111");
                    lc_Phone.OpenWaiterPagesAsLoginDoes();

                    // The server goes away just as the tables are due, the ping a little later: the failed refresh leaves it due.
                    WaiterServer.Stop(lc_Server);
                    // Null so the finally block does not stop it a second time.
                    lc_Server = null;
                    WaiterServer.IntervalPassed(lc_Phone.Engine, "Tables", TimeSpan.FromSeconds(31));
                    WaiterServer.IntervalPassed(lc_Phone.Engine, "Ping", TimeSpan.FromSeconds(20));
                    // One job runs per tick, and the failed Tables job stays due, so the ping may
                    // come only after it. Three ticks are allowed.
                    lc_Phone.WaitFor(() => lc_Toasts.Contains("The app is offline."), 3 * CONST_Tick, "the offline notice");
                    // A failed refresh does not leave the tables page.
                    Assert.IsType<WaiterTablesPage>(lc_Phone.Page);

                    lc_Server = WaiterServer.Start(lc_Address);
                    WaiterServer.IntervalPassed(lc_Phone.Engine, "Ping", TimeSpan.FromSeconds(31));
                    lc_Phone.WaitFor(() => lc_Toasts.Contains("The app is online."), 3 * CONST_Tick, "the online notice");
                }
            }
            finally
            {
                Toast.Shown -= lc_Toast;
                if (lc_Server != null)
                {
                    WaiterServer.Stop(lc_Server);
                }
            }
        }

        [Fact]
        public void Server_Asleep_NoRefresh_ShortSleep_KeepsIntervals_LongSleep_RefreshesActiveBill()
        {
            WebApplication lc_Server = WaiterServer.Start();
            try
            {
                using (TestPhone lc_Phone = TestPhone.Start())
                {
                    WaiterServer.ConnectBySettings(lc_Phone, lc_Server);
                    var lc_Peter = WaiterServer.OtherWaiter(lc_Phone, lc_Server);
                    long lc_Bill = WaiterServer.OpenBill(lc_Peter, 1, "Garlic soup", 3.20m);
                    lc_Phone.LoginWaiter("1111");
                    lc_Phone.OpenWaiterPagesAsLoginDoes();
                    Host.Tap(lc_Phone.Rows("fro_ListView_Tables")[0]);
                    lc_Phone.WaitFor(() => lc_Phone.Page is WaiterBillPage && lc_Phone.Shows("Garlic soup"), 30, "the bill of table 1");

                    // Peter adds to the same bill while the phone is asleep: the worker does not run.
                    Assert.True(lc_Peter.SetNewBillOpenItems(lc_Bill, new[] { WaiterServer.Item("Beef broth", 2.90m) }, false).Result);
                    ActivityHost.Sleep();
                    // The job is due, yet a full tick passes while asleep and the bill still holds
                    // its one item.
                    WaiterServer.IntervalPassed(lc_Phone.Engine, "ActiveBillOpen", TimeSpan.FromSeconds(41));
                    RunFor(CONST_Tick);
                    Assert.Single(lc_Phone.Engine.RunTimeData.BillFeatures.BillOpen.Items);

                    // Back after a short sleep: the intervals start anew, nothing is refreshed at once.
                    ActivityHost.Wake();
                    // Waking after a short sleep restarts the intervals, so the job made due above
                    // does not run in this tick.
                    RunFor(CONST_Tick);
                    Assert.Single(lc_Phone.Engine.RunTimeData.BillFeatures.BillOpen.Items);

                    // Back after a long sleep: the active bill is refreshed at the worker's next step.
                    ActivityHost.Sleep();
                    // Both the sleep and the job's interval are set 16 minutes back before waking.
                    // The refresh is then expected within one tick.
                    WaiterServer.AsleepSince(lc_Phone.Engine, TimeSpan.FromMinutes(16));
                    WaiterServer.IntervalPassed(lc_Phone.Engine, "ActiveBillOpen", TimeSpan.FromMinutes(16));
                    ActivityHost.Wake();
                    lc_Phone.WaitFor(() => lc_Phone.Shows("Beef broth"), CONST_Tick + 5, "the active bill refreshed");
                    Assert.Equal(2, lc_Phone.Engine.RunTimeData.BillFeatures.BillOpen.Items.Count);
                    Assert.IsType<WaiterBillPage>(lc_Phone.Page);
                }
            }
            finally
            {
                WaiterServer.Stop(lc_Server);
            }
        }
    }
}
