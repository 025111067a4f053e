using System;
using System.Collections.Generic;
using System.Linq;
using GARVETRA.AppEngine.AppConfiguration;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;
using GARVETRA.UI.NavigationPages;
using GARVETRA.UI.WaiterPages.Bill;
using GARVETRA.UI.WaiterPages.CategoryMenu;
using GARVETRA.UI.WaiterPages.Tables;
using Microsoft.AspNetCore.Builder;
using Syncfusion.SfNavigationDrawer.XForms;
using Xamarin.Forms;
using Xunit;

namespace GARVETRA.Tests.App
{
    /// <summary>
    /// The waiter's tables (WaiterTabbedPage → WaiterTablesPage, Table_View), tried behind the licence check:
    /// the test logs in, sees the licence refusal, then opens the waiter's pages the way the login does on success.
    /// </summary>
    [Collection(TestPhone.Collection)]
    public class WaiterTablesTests
    {
        #region ' Helpers '

        static TestPhone DemoTables()
        {
            // The licence refuses this demo login, so the waiter's pages are opened the way a
            // successful login would open them.
            TestPhone lc_Phone = TestPhone.StartDemo(UserSettings.enm_DemoMode.MobileWaiter);
            lc_Phone.LoginWaiter("1234");
            lc_Phone.OpenWaiterPagesAsLoginDoes();
            // The tables page must be the first tab shown; every test starts from it.
            Assert.IsType<WaiterTablesPage>(lc_Phone.Page);
            return lc_Phone;
        }

        /// <summary>The shown tables of the selected zone: the texts of each table's tile.</summary>
        static List<string[]> Tiles(TestPhone u_Phone)
        {
            // Texts are taken in tree order, so x[0] is the table number and the last text is the
            // table's name.
            return u_Phone.Rows("fro_ListView_Tables").Select(x => Host.Walk(x).Where(i => i.Text != null).Select(i => i.Text).ToArray()).ToList();
        }

        static View Tile(TestPhone u_Phone, string u_Number)
        {
            // A tile is matched by its first text, the table number. First throws if the selected
            // zone has no such table.
            return u_Phone.Rows("fro_ListView_Tables").First(x => Host.Walk(x).First(i => i.Text != null).Text == u_Number);
        }

        static void TapTable(TestPhone u_Phone, string u_Number)
        {
            Host.Tap(Tile(u_Phone, u_Number));
            // Settle lets the navigation or popup the tap starts finish before the next step looks
            // at the screen.
            u_Phone.Settle();
        }

        static void LongPressTable(TestPhone u_Phone, string u_Number)
        {
            Host.LongPress(Tile(u_Phone, u_Number));
            u_Phone.Settle();
        }

        static void WaitForTab<T>(TestPhone u_Phone) where T : Page
        {
            // Waits until the tab is current and no alert is pending, so a stray alert fails the
            // wait rather than a later assertion.
            u_Phone.WaitFor(() => u_Phone.Engine.GARVETRANavigation.TabbedPage.CurrentPage is T && Host.PendingAlert == null, 30, typeof(T).Name);
            u_Phone.Settle();
        }

        /// <summary>The bill page's menu (the drawer a swipe opens on a phone; the host has no swipe).</summary>
        static void BillMenu(TestPhone u_Phone, string u_Item)
        {
            ((SfNavigationDrawer)u_Phone.Find("fro_navigationDrawer_Bill")).IsOpen = true;
            // Settle first, so the drawer's items exist before one is tapped.
            u_Phone.Settle();
            u_Phone.Tap(u_Item);
            // Both menu actions used here continue on the tables page, where the target table is
            // picked.
            u_Phone.WaitForPage<WaiterTablesPage>(10);
        }

        #endregion

        [Fact]
        public void Demo_ZonesAndTables_FreeTableOpensBill_TableWithBillLoadsIt_BackLogsOut()
        {
            using (TestPhone lc_Phone = DemoTables())
            {
                // Zones as tabs, the first one selected, with its tables (number, name).
                Assert.Equal(new[] { "[Restaurant]", "Terrace", "Priame objednávky" }, Host.Walk().Where(x => x.Kind == "TabViewItem").Select(x => x.Text));
                Assert.Equal(Enumerable.Range(1, 12).Select(x => x.ToString()).Concat(new[] { "91", "92" }), Tiles(lc_Phone).Select(x => x[0]));
                Assert.Equal("Table 1", Tiles(lc_Phone)[0].Last());
                lc_Phone.Tap("Terrace");
                Assert.Equal(Enumerable.Range(21, 16).Select(x => x.ToString()), Tiles(lc_Phone).Select(x => x[0]));
                // Switches back, because the next taps look for table 1 among the shown tiles.
                lc_Phone.Tap("Restaurant");

                // A free table: a new bill on it, then the categories to order from.
                TapTable(lc_Phone, "1");
                WaitForTab<WaiterCategoryCarouselPage>(lc_Phone);
                long lc_Bill = lc_Phone.Bill.IDNum;
                Assert.NotEqual(0, lc_Bill);
                Assert.Equal(1, lc_Phone.Bill.IDNumBillOpenDefinition);

                // The table now shows its bill; tapping it loads that bill and shows it.
                lc_Phone.Tap("Tables");
                // A bill with nothing ordered shows a total of 0.00€ on the tile.
                Assert.Contains("0.00€", Tiles(lc_Phone)[0]);
                TapTable(lc_Phone, "1");
                WaitForTab<WaiterBillPage>(lc_Phone);
                Assert.Equal(lc_Bill, lc_Phone.Bill.IDNum);
                Assert.True(lc_Phone.Shows("DEMO - Table 1 - 1"));

                // Back (the header's arrow) logs the waiter out to the login page.
                lc_Phone.Tap("Tables");
                // "O" is the header's back arrow.
                lc_Phone.Tap("O");
                lc_Phone.WaitForPage<WaiterLoginPage>(10);
                Assert.False(lc_Phone.Engine.IsLogin);
            }
        }

        [Fact]
        public void Demo_LongPressPopup_NewWithName_New_Load_Delete()
        {
            using (TestPhone lc_Phone = DemoTables())
            {
                // The table is given one bill first, so the long press lists exactly one.
                TapTable(lc_Phone, "2");
                WaitForTab<WaiterCategoryCarouselPage>(lc_Phone);
                lc_Phone.Tap("Tables");

                // Long press: the table's bills and the two ways to open one more.
                LongPressTable(lc_Phone, "2");
                Assert.Single(lc_Phone.Rows("fro_ListView_Bills"));
                Assert.True(lc_Phone.Shows("DEMO - Table 2 - 1") && lc_Phone.Shows("New bill with name"));

                // A name is required ...
                lc_Phone.Tap("New bill with name");
                lc_Phone.Answer("OK");
                lc_Phone.WaitForAlert(10);
                Assert.Equal("Názov podúčtu musí obsahovať aspoň jeden znak.", lc_Phone.Answer("OK"));
                // The refused name opened no bill; the table still has only its first one.
                Assert.Equal(1, lc_Phone.Engine.RunTimeData.WaiterTablesFeatures.GetCountBillsOpenInTable(2));

                // ... and names the new bill.
                lc_Phone.Tap("New bill with name");
                lc_Phone.Answer("Anna");
                WaitForTab<WaiterCategoryCarouselPage>(lc_Phone);
                Assert.Equal("Anna", lc_Phone.Bill.SubBillName);

                lc_Phone.Tap("Tables");
                LongPressTable(lc_Phone, "2");
                lc_Phone.Tap("New bill");
                WaitForTab<WaiterCategoryCarouselPage>(lc_Phone);
                // That makes three bills: the first one, "Anna" and the unnamed one.
                Assert.Equal(3, lc_Phone.Engine.RunTimeData.WaiterTablesFeatures.GetCountBillsOpenInTable(2));

                // A tap on a table with several bills asks which one to load.
                lc_Phone.Tap("Tables");
                TapTable(lc_Phone, "2");
                Assert.Equal(3, lc_Phone.Rows("fro_ListView_Bills").Count);
                lc_Phone.Tap("DEMO - Table 2 - Anna");
                WaitForTab<WaiterBillPage>(lc_Phone);
                Assert.Equal("Anna", lc_Phone.Bill.SubBillName);

                // Delete: the bill's swipe button in the long-press list.
                lc_Phone.Tap("Tables");
                LongPressTable(lc_Phone, "2");
                // "D" is the delete button in the first bill's row.
                Host.Tap(Host.Walk(lc_Phone.Rows("fro_ListView_Bills")[0]).First(x => x.Text == "D").Element);
                // Deletion finishes after the tap returns, so the test waits for the count to drop
                // from 3 to 2.
                lc_Phone.WaitFor(() => lc_Phone.Engine.RunTimeData.WaiterTablesFeatures.GetCountBillsOpenInTable(2) == 2, 10, "the bill deleted");
                lc_Phone.Settle();
                Assert.Null(Host.PendingAlert);
            }
        }

        [Fact]
        public void Server_MoveAndMerge_StartedOnBill_ShowIndicator_FinishOnTappedTable()
        {
            // The server is stopped in the finally block, even when an assertion fails.
            WebApplication lc_Server = WaiterServer.Start();
            try
            {
                using (TestPhone lc_Phone = TestPhone.Start())
                {
                    WaiterServer.ConnectBySettings(lc_Phone, lc_Server);
                    // Another waiter opens bills on tables 1 and 3 through the server, so the
                    // phone finds them already there.
                    var lc_Peter = WaiterServer.OtherWaiter(lc_Phone, lc_Server);
                    long lc_Soup = WaiterServer.OpenBill(lc_Peter, 1, "Garlic soup", 3.20m);
                    long lc_Broth = WaiterServer.OpenBill(lc_Peter, 3, "Beef broth", 2.90m);
                    lc_Phone.LoginWaiter("1111");
                    lc_Phone.OpenWaiterPagesAsLoginDoes();

                    TapTable(lc_Phone, "1");
                    WaitForTab<WaiterBillPage>(lc_Phone);
                    // Table 1 has a single bill, so the tap loads it straight away instead of
                    // asking which one.
                    Assert.Equal(lc_Soup, lc_Phone.Bill.IDNum);

                    // Move: the tables show the mode's header instead of the back arrow; its X ends the mode.
                    BillMenu(lc_Phone, "Change table");
                    Assert.True(lc_Phone.Shows("Select the table to move the bill to."));
                    // During the mode the back arrow is hidden, so it cannot log the waiter out
                    // mid-move.
                    Assert.DoesNotContain(Host.Walk(), x => x.Text == "O");
                    lc_Phone.Tap("fro_HeaderSelectionModeIndicator");
                    Assert.False(lc_Phone.Shows("Select the table to move the bill to."));
                    lc_Phone.Tap("Bill");
                    // The mode was cancelled, so it is started again for the actual move.
                    BillMenu(lc_Phone, "Change table");

                    // The tapped table gets the bill, the bill page shows it there, the mode ends.
                    TapTable(lc_Phone, "2");
                    WaitForTab<WaiterBillPage>(lc_Phone);
                    Assert.Equal(2, lc_Phone.Bill.IDNumBillOpenDefinition);
                    Assert.Equal("Garlic soup", Assert.Single(lc_Phone.Bill.Items).ItemValues.Name);
                    lc_Phone.Tap("Tables");
                    Assert.False(lc_Phone.Shows("Select the table to move the bill to."));
                    Assert.Equal(0, lc_Phone.Engine.RunTimeData.WaiterTablesFeatures.GetCountBillsOpenInTable(1));

                    // Merge: the tapped table's bill takes this bill's items.
                    lc_Phone.Tap("Bill");
                    BillMenu(lc_Phone, "Merge bills");
                    Assert.True(lc_Phone.Shows("Select the bill to merge with."));
                    TapTable(lc_Phone, "3");
                    WaitForTab<WaiterBillPage>(lc_Phone);
                    Assert.Equal(lc_Broth, lc_Phone.Bill.IDNum);
                    // Sorted, because the order of the merged items is not checked.
                    Assert.Equal(new[] { "Beef broth", "Garlic soup" }, lc_Phone.Bill.Items.Select(x => x.ItemValues.Name).OrderBy(x => x));
                    lc_Phone.Tap("Tables");
                    Assert.False(lc_Phone.Shows("Select the bill to merge with."));
                    // Table 2 is empty after the merge because its bill went into table 3's bill.
                    Assert.Equal(0, lc_Phone.Engine.RunTimeData.WaiterTablesFeatures.GetCountBillsOpenInTable(2));
                }
            }
            finally
            {
                WaiterServer.Stop(lc_Server);
            }
        }
    }
}
