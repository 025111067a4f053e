/*
 * End-to-end tests of the waiter's bill: ordering, sending, split, payment and card terminals, all
 * driven through a TestPhone and its Host helpers. Each test builds a fresh logged-in phone with
 * Waiter, either in demo mode or against an in-process web server that StartServer binds to a free
 * local port. Order, TapTable and SendOrder chain the tables page, the categories and the food
 * menu into a bill. WaitFor polls a condition until its time limit, so an assertion only follows
 * once the UI and the engine have caught up. Tests in one xUnit collection never run in parallel,
 * so the shared phone host and static device state are used by one test at a time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using GARVETRA.AppEngine.AppConfiguration;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;
using GARVETRA.UI.WaiterPages.Bill;
using GARVETRA.UI.WaiterPages.CategoryMenu;
using GARVETRA.UI.WaiterPages.FoodMenu;
using GARVETRA.UI.WaiterPages.Tables;
using Microsoft.AspNetCore.Builder;
using OBERONServer;
using Xamarin.Forms;
using Xunit;

namespace GARVETRA.Tests.App
{
    /// <summary>
    /// The waiter's bill, its split and its payment, tried behind the licence check: log in, see the refusal,
    /// open the waiter's pages as the login does on success, order on a table from the food menu, then the bill tab.
    /// </summary>
    [Collection(TestPhone.Collection)]
    public class WaiterBillTests
    {
        #region ' Helpers '

        /// <summary>
        /// Preference values are stored as strings, so the enum member is cast to its integer and
        /// written out as digits.
        /// </summary>
        static readonly string DemoMobileWaiter = ((int)UserSettings.enm_DemoMode.MobileWaiter).ToString();
        /// <summary>
        /// Same integer-as-string form, here for the web service mode that both demo and server
        /// runs use.
        /// </summary>
        static readonly string MobileWaiter = ((int)AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.MobileWaiter).ToString();

        /// <summary>The waiter behind the licence check on the tables page (demo, or the server stand-in at u_Address).</summary>
        static TestPhone Waiter(string u_Address = null, bool u_PhoneIsTerminal = false)
        {
            // Demo mode is on only when no address is given; with an address it is "0", so the
            // phone talks to the server instead.
            Dictionary<string, string> lc_Preferences = new Dictionary<string, string>
            {
                ["UserSettings.DemoMode"] = u_Address == null ? DemoMobileWaiter : "0",
                ["UserSettings.WebServiceMode"] = MobileWaiter,
                ["UserSettings.Waiter_PaymentTerminal"] = u_PhoneIsTerminal.ToString(),
                ["UserSettings.NFC_IsEnabled"] = "True",
            };
            // Connection settings are written only for server runs; demo runs have no address to
            // reach.
            if (u_Address != null)
            {
                lc_Preferences["WebServiceSettings.IPAddress"] = u_Address;
                lc_Preferences["WebServiceSettings.UserName"] = "garvetra";
                lc_Preferences["WebServiceSettings.UserPassword"] = "garvetra";
                lc_Preferences["WebServiceSettings.SSL"] = "False";
            }
            TestPhone lc_Phone = TestPhone.Start(lc_Preferences);
            // The demo and the server runs log in with different codes, chosen by whether an
            // address was given.
            lc_Phone.LoginWaiter(u_Address == null ? "1234" : "1111");
            // Logging in alone stops at the licence refusal, so the waiter's pages are opened the
            // way a successful login would open them.
            lc_Phone.OpenWaiterPagesAsLoginDoes();
            return lc_Phone;
        }

        static WebApplication StartServer()
        {
            // Port 0 lets the system pick a free port, so parallel runs never collide; the bound
            // address is read back from Urls once the server has started.
            WebApplication lc_Server = OBERONServerHost.Build("http://127.0.0.1:0", null, null);
            // StartAsync runs on a pool thread and the test blocks until it completes, so Urls
            // already holds the real port when Waiter gets the address.
            Task.Run(() => lc_Server.StartAsync()).GetAwaiter().GetResult();
            return lc_Server;
        }

        static void StopServer(WebApplication u_Server)
        {
            // Stop before dispose, on a pool thread, blocking until both finish; callers put this
            // in finally so a failed test still frees the port.
            Task.Run(async () => { await u_Server.StopAsync(); await u_Server.DisposeAsync(); }).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Each item becomes name, units and price with VAT, joined by "; ". "0.##" drops trailing
        /// zeros, so 2 units read "2", and the invariant culture keeps a dot, e.g. "Garlic soup 2
        /// 6.40".
        /// </summary>
        static string Items(TestPhone u_Phone) => string.Join("; ", u_Phone.Bill.Items.Select(x => x.ItemValues.Name + " " + x.ItemValues.Amount_Unit.ToString("0.##", CultureInfo.InvariantCulture) + " " + x.ItemValues.Price_WithVAT.ToString("0.00", CultureInfo.InvariantCulture)));

        /// <summary>
        /// The tabbed page's current tab, which can differ from Host.CurrentPage when a page is
        /// pushed on top, as the split and payment pages are.
        /// </summary>
        static Page Tab(TestPhone u_Phone) => u_Phone.Engine.GARVETRANavigation.TabbedPage.CurrentPage;

        /// <summary>A tap on a table of the tables page: a free one gets a new bill (categories), one with a bill loads it (bill tab).</summary>
        static void TapTable(TestPhone u_Phone, string u_Number)
        {
            // The table row is matched by the first text inside it, which must equal the table
            // number exactly.
            u_Phone.WaitFor(() => Host.Find("fro_ListView_Tables") != null, 30, "the tables");
            Host.Tap(u_Phone.Rows("fro_ListView_Tables").First(x => Host.Walk(x).First(i => i.Text != null).Text == u_Number));
            // Either page counts as arrival: the categories carousel for a free table, the bill
            // page for one that already has a bill.
            u_Phone.WaitFor(() => Tab(u_Phone) is WaiterCategoryCarouselPage || Tab(u_Phone) is WaiterBillPage, 60, "table " + u_Number);
            u_Phone.Settle();
        }

        /// <summary>A new bill on a free table: the food menu of the category, a tap on each meal, then the bill tab.</summary>
        static void Order(TestPhone u_Phone, string u_Table, string u_Category, params string[] u_Meals)
        {
            TapTable(u_Phone, u_Table);
            // A nonzero IDNum means the new bill has been created before any category is tapped.
            u_Phone.WaitFor(() => u_Phone.Bill.IDNum != 0 && Host.Find("fro_ListView_Categories") != null, 60, "the categories of a new bill");
            u_Phone.Tap(u_Category);
            u_Phone.WaitFor(() => Tab(u_Phone) is WaiterFoodMenuPage && u_Phone.Shows(u_Meals[0]), 20, "the food menu");
            // The starting count is taken before the taps; on a new bill it is 0, so three taps
            // wait for units summing to 3.
            int lc_Count = u_Phone.Bill.Items.Count;
            foreach (string lc_Meal in u_Meals)
            {
                u_Phone.Tap(lc_Meal);
            }
            // Units are summed rather than items counted, because merged taps raise one item's
            // amount: two garlic soups are one item of 2.
            u_Phone.WaitFor(() => u_Phone.Bill.Items.Sum(x => x.ItemValues.Amount_Unit) == lc_Count + u_Meals.Length, 20, "the meals on the bill");
            u_Phone.TapTab("Bill");
        }

        /// <summary>Send order on the bill tab: the items go to the service and the tables page comes back.</summary>
        static void SendOrder(TestPhone u_Phone)
        {
            u_Phone.Tap("Send order");
            // Sent items have a nonzero IDNum; the wait ends only when every item has one and the
            // tables page is back.
            u_Phone.WaitFor(() => Tab(u_Phone) is WaiterTablesPage && u_Phone.Bill.Items.All(x => x.IDNum != 0), 60, "the order sent");
            u_Phone.Settle();
        }

        /// <summary>The row of a meal on the bill (its item view and its swipe view).</summary>
        static View BillRow(TestPhone u_Phone, string u_Meal, string u_List = "fro_ListView_BillItems") => u_Phone.Rows(u_List).First(x => Host.Walk(x).Any(i => i.Text == u_Meal));

        static void TapInRow(TestPhone u_Phone, string u_Meal, string u_Text)
        {
            // The tap goes to the first view in the row with the given text, so two buttons with
            // the same text would hit the first one only.
            Host.Tap(Host.Walk(BillRow(u_Phone, u_Meal)).First(x => x.Text == u_Text).Element);
            u_Phone.Settle();
        }

        /// <summary>The bill's menu: the swipe from the edge opens the drawer, then one of its items.</summary>
        static void Menu(TestPhone u_Phone, string u_Item)
        {
            u_Phone.Tap("swipe: open drawer");
            u_Phone.Tap(u_Item);
        }

        /// <summary>
        /// The split page's chosen amount per item, e.g. "Garlic soup 1; Fish soup 0" when one of
        /// two garlic soups is picked.
        /// </summary>
        static string ToSplit(TestPhone u_Phone) => string.Join("; ", u_Phone.Bill.Items.Select(x => x.ItemValues.Name + " " + x.AmountSplit.ToString("0.##", CultureInfo.InvariantCulture)));

        static string Total(TestPhone u_Phone) => u_Phone.Bill.Show_PriceTotal_WithCurrency;

        /// <summary>
        /// Read from the engine's open bills, not from the screen; Single throws when no bill or
        /// more than one has that name.
        /// </summary>
        static decimal BillTotal(TestPhone u_Phone, string u_Name) => u_Phone.Engine.RunTimeData.BillsOpenFeatures.BillsOpen.Single(x => x.Show_Name == u_Name).TotalPrice;

        /// <summary>
        /// Only valid while the payment page is on top, since the cast assumes its binding context
        /// is the payment view model.
        /// </summary>
        static string Status(TestPhone u_Phone) => ((GARVETRA.UI.WaiterViewModels.Bill.WaiterPaymentViewModel)Host.CurrentPage.BindingContext).Show_StatusText;

        #endregion

        /// <summary>
        /// Two garlic soups at 3.20 and a fish soup at 3.90 make 6.40 + 3.90 = 10.30, the total the
        /// first asserts check.
        /// </summary>
        [Fact]
        public void Demo_Bill_PlusMinus_Reorder_SendOnlyPrintOrder_Discounts_SwipeDelete_DeleteBill()
        {
            using (TestPhone lc_Phone = Waiter())
            {
                Order(lc_Phone, "5", "Soups", "Garlic soup", "Garlic soup", "Fish soup");
                Assert.IsType<WaiterBillPage>(Tab(lc_Phone));
                Assert.Equal("Garlic soup 2 6.40; Fish soup 1 3.90", Items(lc_Phone));
                Assert.True(lc_Phone.Shows("DEMO - Table 5 - 1") && lc_Phone.Shows("10.30 €") && lc_Phone.Shows("2 portion"));

                // "9" and "8" are the texts of the row's tap targets that add and remove one unit:
                // one more fish soup gives 6.40 + 7.80 = 14.20, one garlic soup less gives 3.20 +
                // 7.80 = 11.00.
                TapInRow(lc_Phone, "Fish soup", "9");
                lc_Phone.WaitFor(() => Total(lc_Phone) == "14.20 €", 20, "one more fish soup");
                TapInRow(lc_Phone, "Garlic soup", "8");
                lc_Phone.WaitFor(() => Items(lc_Phone) == "Garlic soup 1 3.20; Fish soup 2 7.80", 20, "one garlic soup less");

                // Unsent items can be reordered among themselves.
                Menu(lc_Phone, "Reorder items");
                Assert.True(lc_Phone.Shows("Tap to end reordering."));
                // Drags the second row to the first place; only the drag's success is asserted,
                // not the new order.
                Assert.True(((Syncfusion.ListView.XForms.SfListView)lc_Phone.Find("fro_ListView_BillItems")).HostDrag(1, 0));
                lc_Phone.Tap("Tap to end reordering.");

                // Send only: to the service without the kitchen's order; Print order prints it once.
                Menu(lc_Phone, "Send only");
                // Still two items after sending, now all with IDs, while none has yet reached the
                // order book.
                lc_Phone.WaitFor(() => lc_Phone.Bill.Items.Count == 2 && lc_Phone.Bill.Items.All(x => x.IDNum != 0), 60, "the items sent");
                Assert.Equal(2, lc_Phone.Bill.GetCountItemsNotOrderBook());
                Menu(lc_Phone, "Print order");
                // Print order puts both items in the order book, so a second print has nothing
                // left and answers with the alert.
                lc_Phone.WaitFor(() => lc_Phone.Bill.GetCountItemsNotOrderBook() == 0, 60, "the order printed");
                Menu(lc_Phone, "Print order");
                Assert.Equal("All items of the bill 'Table 5' are already printed.", lc_Phone.WaitForAlert(30).Message);
                lc_Phone.Answer("OK");
                lc_Phone.TapTab("Tables");
                // 3.20 + 7.80 = 11.00, read back from the open bills once the tables page has
                // reloaded them.
                lc_Phone.WaitFor(() => BillTotal(lc_Phone, "DEMO - Table 5 - 1") == 11.00m, 60, "the bill's total on the tables");

                // A table with a bill: the bill tab; sent items have no + / − any more.
                TapTable(lc_Phone, "5");
                Assert.IsType<WaiterBillPage>(Tab(lc_Phone));
                // After sending, the row no longer has the "9" target, so the amount can't be
                // raised from the bill any more.
                Assert.DoesNotContain(Host.Walk(BillRow(lc_Phone, "Fish soup")), x => x.Text == "9");
                Menu(lc_Phone, "Reorder items");
                Assert.Equal("The bill has no items to send.", lc_Phone.Answer("OK"));
                lc_Phone.Tap("swipe: close drawer");

                Menu(lc_Phone, "Discount");
                lc_Phone.Answer("10");
                // 10 % off 11.00 is 9.90, spread over the items: 3.20 becomes 2.88 and 7.80
                // becomes 7.02.
                lc_Phone.WaitFor(() => Total(lc_Phone) == "9.90 €", 30, "10 % off the bill");
                Assert.Equal("Garlic soup 1 2.88; Fish soup 2 7.02", Items(lc_Phone));

                // The item discount needs an OBERON interface of 28.11.2022 or newer: the demo client tells none.
                lc_Phone.LongPress("Fish soup");
                lc_Phone.Tap("Discount on item");
                Assert.StartsWith("Táto funkcionalita vyžaduje novšiu verziu OBERON API.", lc_Phone.Answer("OK"));

                // A bill with items can't be deleted; swiped away one by one, the empty bill can.
                Menu(lc_Phone, "Delete");
                Assert.Equal("Vymazať je možné len nulový účet.", lc_Phone.Answer("OK"));
                // "D" in a row removes that item; only after both are gone does Delete accept the
                // bill with its 0.00 total.
                TapInRow(lc_Phone, "Garlic soup", "D");
                lc_Phone.WaitFor(() => lc_Phone.Bill.Items.Count == 1, 20, "the garlic soup deleted");
                TapInRow(lc_Phone, "Fish soup", "D");
                lc_Phone.WaitFor(() => lc_Phone.Bill.Items.Count == 0 && Total(lc_Phone) == "0.00 €", 20, "the bill empty");
                Menu(lc_Phone, "Delete");
                lc_Phone.WaitFor(() => Tab(lc_Phone) is WaiterTablesPage && lc_Phone.Bill.IDNum == 0, 30, "the bill deleted");
                // Deleting the last bill leaves no open bill on any table.
                Assert.Empty(lc_Phone.Engine.RunTimeData.BillsOpenFeatures.BillsOpen);
            }
        }

        /// <summary>
        /// Each move, merge and mode change is checked both on the shown bill and on the engine's
        /// list of open bills.
        /// </summary>
        [Fact]
        public void Demo_Bill_ChangeTable_MergeBills_MergeItems_ThroughTheTablesModes()
        {
            using (TestPhone lc_Phone = Waiter())
            {
                Order(lc_Phone, "5", "Soups", "Garlic soup");
                // two quick taps on Send order send the order once
                Element lc_Send = lc_Phone.Find("Send order");
                // Two taps in a row on the same button; the later single "Garlic soup 1 3.20"
                // shows the order was sent once.
                Host.Tap(lc_Send);
                Host.Tap(lc_Send);
                lc_Phone.WaitFor(() => Tab(lc_Phone) is WaiterTablesPage && lc_Phone.Bill.Items.All(x => x.IDNum != 0), 60, "the order sent");
                lc_Phone.Settle();
                TapTable(lc_Phone, "5");
                Assert.Equal("Garlic soup 1 3.20", Items(lc_Phone));

                // Change table: the tables page asks for the table, the bill moves there with its items.
                Menu(lc_Phone, "Change table");
                // Change table switches the tables page into a mode where the next table tap
                // chooses the target instead of opening a bill.
                lc_Phone.WaitFor(() => Tab(lc_Phone) is WaiterTablesPage && lc_Phone.Shows("Select the table to move the bill to."), 20, "the move mode");
                TapTable(lc_Phone, "6");
                lc_Phone.WaitFor(() => lc_Phone.Bill.Show_Name == "DEMO - Table 6 - 1" && Items(lc_Phone) == "Garlic soup 1 3.20", 60, "the bill on table 6");
                Assert.Null(Host.PendingAlert);
                // Table 5's bill is gone from the list and only the moved one remains, so the move
                // did not copy it.
                Assert.Equal(new[] { "DEMO - Table 6 - 1" }, lc_Phone.Engine.RunTimeData.BillsOpenFeatures.BillsOpen.Select(x => x.Show_Name));

                // Merge bills: the bill of table 7 goes into the one on table 6.
                lc_Phone.TapTab("Tables");
                Order(lc_Phone, "7", "Soups", "Garlic soup");
                SendOrder(lc_Phone);
                TapTable(lc_Phone, "7");
                Menu(lc_Phone, "Merge bills");
                lc_Phone.WaitFor(() => Tab(lc_Phone) is WaiterTablesPage && lc_Phone.Shows("Select the bill to merge with."), 20, "the merge mode");
                TapTable(lc_Phone, "6");
                // Both single garlic soups sit on table 6's bill as two items, and table 7 keeps
                // no bill.
                lc_Phone.WaitFor(() => lc_Phone.Bill.Show_Name == "DEMO - Table 6 - 1" && Items(lc_Phone) == "Garlic soup 1 3.20; Garlic soup 1 3.20", 60, "the merged bill");
                Assert.Null(Host.PendingAlert);
                Assert.Single(lc_Phone.Engine.RunTimeData.BillsOpenFeatures.BillsOpen);

                // Merge items: the same meals at the same price become one item.
                Menu(lc_Phone, "Merge items");
                // Two items of the same meal at 3.20 each collapse into one item of 2 at 6.40.
                lc_Phone.WaitFor(() => Items(lc_Phone) == "Garlic soup 2 6.40", 30, "the items merged");

                // Ordered with merging off, a meal stays two items; with merging on, one more meal adds to one of them.
                lc_Phone.Engine.AppConfigurationGARVETRA.UserSettings.Waiter_MergeItems = false;
                lc_Phone.TapTab("Tables");
                // Table 5 is free again since its bill moved, so Order starts a new bill there;
                // with merging off the two taps stay two items.
                Order(lc_Phone, "5", "Soups", "Garlic soup", "Garlic soup");
                lc_Phone.Engine.AppConfigurationGARVETRA.UserSettings.Waiter_MergeItems = true;
                lc_Phone.TapTab("Categories");
                lc_Phone.Tap("Soups");
                lc_Phone.WaitFor(() => Tab(lc_Phone) is WaiterFoodMenuPage && lc_Phone.Shows("Garlic soup"), 20, "the food menu");
                lc_Phone.Tap("Garlic soup");
                // The third tap with merging on joins one existing item, so the bill reads one
                // item of 1 and one of 2.
                lc_Phone.WaitFor(() => lc_Phone.Bill.Items.Sum(x => x.ItemValues.Amount_Unit) == 3, 20, "the third soup");
                Assert.Equal("Garlic soup 1 3.20; Garlic soup 2 6.40", Items(lc_Phone));
            }
        }

        /// <summary>
        /// The full bill is 10.30; the split moves 3.20 + 3.90 = 7.10 to a sub-bill and leaves 3.20
        /// on the first.
        /// </summary>
        [Fact]
        public void Demo_Split_RefusedUnsentOrNothingChosen_AmountsChosen_SubBillGetsThemWithTheirPrices()
        {
            using (TestPhone lc_Phone = Waiter())
            {
                Order(lc_Phone, "5", "Soups", "Garlic soup", "Garlic soup", "Fish soup");
                Menu(lc_Phone, "Split bill");
                // Split is refused while any item is unsent, and the bill page stays on top.
                Assert.Equal("The bill has unsent items. Send them first.", lc_Phone.Answer("OK"));
                Assert.IsType<WaiterBillPage>(Host.CurrentPage);
                SendOrder(lc_Phone);
                TapTable(lc_Phone, "5");
                Menu(lc_Phone, "Split bill");
                lc_Phone.WaitForPage<WaiterBillSplitPage>(20);

                lc_Phone.Tap("Create new bill");
                Assert.Equal("No items are selected for the split.", lc_Phone.Answer("OK"));

                // + (a tap), split the whole amount, edit, clear: the badges and the sum to split follow.
                lc_Phone.Tap("Garlic soup");
                // A tap adds one to the chosen amount; the shown sum to split follows, 3.20 for
                // one garlic soup.
                lc_Phone.WaitFor(() => ToSplit(lc_Phone) == "Garlic soup 1; Fish soup 0" && lc_Phone.Shows("3.20 €"), 10, "one garlic soup to split");
                lc_Phone.LongPress("Fish soup");
                lc_Phone.Tap("Split whole amount");
                // Split whole amount picks the fish soup's single unit: 3.20 + 3.90 = 7.10.
                lc_Phone.WaitFor(() => ToSplit(lc_Phone) == "Garlic soup 1; Fish soup 1" && lc_Phone.Shows("7.10 €"), 10, "the fish soup to split");
                lc_Phone.LongPress("Garlic soup");
                lc_Phone.Tap("Edit amount");
                lc_Phone.Answer("2");
                lc_Phone.WaitFor(() => ToSplit(lc_Phone) == "Garlic soup 2; Fish soup 1", 10, "two garlic soups to split");
                lc_Phone.LongPress("Garlic soup");
                lc_Phone.Tap("Clear amount");
                // Clear amount sets the garlic soup back to 0, leaving only the fish soup's 3.90.
                lc_Phone.WaitFor(() => ToSplit(lc_Phone) == "Garlic soup 0; Fish soup 1" && lc_Phone.Shows("3.90 €"), 10, "the garlic soup cleared");
                lc_Phone.Tap("Garlic soup");
                lc_Phone.WaitFor(() => ToSplit(lc_Phone) == "Garlic soup 1; Fish soup 1" && lc_Phone.Shows("7.10 €"), 10, "one garlic soup and the fish soup to split");
                // The row itself is the badge view, and its badge shows the chosen amount.
                Assert.Equal("1", ((Syncfusion.XForms.BadgeView.SfBadgeView)BillRow(lc_Phone, "Garlic soup")).BadgeText);

                lc_Phone.Tap("Create new bill");
                // The sub-bill is numbered 2 on the same table and becomes the bill shown.
                lc_Phone.WaitFor(() => Host.CurrentPage is WaiterBillPage && lc_Phone.Bill.Show_Name == "DEMO - Table 5 - 2", 60, "the sub-bill");
                Assert.Equal("Garlic soup 1 3.20; Fish soup 1 3.90", Items(lc_Phone));
                Assert.Equal("7.10 €", Total(lc_Phone));
                lc_Phone.WaitFor(() => lc_Phone.Engine.RunTimeData.BillsOpenFeatures.BillsOpen.Count == 2, 30, "two bills on the table");
                // 10.30 − 7.10 = 3.20 stays on the first bill.
                Assert.Equal(3.20m, BillTotal(lc_Phone, "DEMO - Table 5 - 1"));
                Assert.Equal(7.10m, BillTotal(lc_Phone, "DEMO - Table 5 - 2"));
            }
        }

        /// <summary>
        /// The due amount is 10.30, two garlic soups and a fish soup, and every tender check is
        /// traced from it.
        /// </summary>
        [Fact]
        public void Demo_Payment_TendersChangeTip_TooLittleRefused_CashRegistersReceipt_InternalBill()
        {
            using (TestPhone lc_Phone = Waiter())
            {
                Order(lc_Phone, "5", "Soups", "Garlic soup", "Garlic soup", "Fish soup");
                SendOrder(lc_Phone);
                TapTable(lc_Phone, "5");
                lc_Phone.TapTab("Payment");
                lc_Phone.WaitForPage<WaiterPaymentPage>(20);
                Assert.Equal("10.30", ((Entry)lc_Phone.Find("fro_CashValue")).Text);

                lc_Phone.Type("fro_CashValue", "20");
                // 20 paid in cash against 10.30 due gives 9.70 back.
                Assert.Equal("9.70", ((GARVETRA.UI.WaiterViewModels.Bill.WaiterPaymentViewModel)Host.CurrentPage.BindingContext).Show_CashReturnValue);
                lc_Phone.Tap("Meal voucher");
                // Choosing a tender moves the whole amount due into its field and empties the cash
                // field.
                lc_Phone.WaitFor(() => ((Entry)lc_Phone.Find("fro_StationeryValue")).Text == "10.30" && ((Entry)lc_Phone.Find("fro_CashValue")).Text == "", 10, "the meal voucher takes the amount due");
                lc_Phone.Tap("Cash");
                lc_Phone.WaitFor(() => ((Entry)lc_Phone.Find("fro_CashValue")).Text == "10.30", 10, "cash takes it back");

                // A tip: the price with tip raises the amount due; the tip page offers rounded sums.
                lc_Phone.Type("fro_TotalWithTipValue", "12");
                // A total with tip of 12 against 10.30 gives a 1.70 tip and raises the cash due to
                // 12.00.
                lc_Phone.WaitFor(() => lc_Phone.Shows("1.70") && ((Entry)lc_Phone.Find("fro_CashValue")).Text == "12.00" && lc_Phone.Shows("12.00 €"), 10, "the tip");
                lc_Phone.Tap("Tip for the waiter");
                lc_Phone.WaitForPage<WaiterTipPage>(10);
                Assert.True(lc_Phone.Shows("+1 - 12€") && lc_Phone.Shows("+5 - 16€"));
                // Back returns to the payment page and the tip typed there is kept, as the change
                // of 8.00 shows later.
                Assert.True(Host.Back());
                lc_Phone.WaitForPage<WaiterPaymentPage>(10);

                lc_Phone.Type("fro_CashValue", "5");
                lc_Phone.Tap("Print bill");
                // 5 in cash is less than the 12.00 due, so printing is refused.
                Assert.Equal("The payment is too small.", lc_Phone.Answer("OK"));
                lc_Phone.Type("fro_CashValue", "20");
                lc_Phone.Tap("Print bill");
                lc_Phone.WaitFor(() => Status(lc_Phone) == "The bill was registered [DEMO-0001].", 60, "the receipt number");
                // 20 − 12.00 = 8.00 back, because the tip stays in the amount due.
                Assert.Equal("8.00", ((GARVETRA.UI.WaiterViewModels.Bill.WaiterPaymentViewModel)Host.CurrentPage.BindingContext).Show_CashReturnValue);
                lc_Phone.WaitFor(() => lc_Phone.Engine.RunTimeData.BillsOpenFeatures.BillsOpen.Count == 0, 30, "the bill closed");

                // An internal bill (no fiscal receipt): a payment type of the second tab, after a question.
                lc_Phone.TapTab("Tables");
                Order(lc_Phone, "6", "Soups", "Fish soup");
                SendOrder(lc_Phone);
                TapTable(lc_Phone, "6");
                lc_Phone.TapTab("Payment");
                lc_Phone.Tap("Internal bill");
                // The last text in each payment type row is its name; the list must hold exactly
                // these two, in this order.
                Assert.Equal(new[] { "Owner", "Employees" }, lc_Phone.Rows("fro_ListView_PaymentTypes").Select(x => Host.Walk(x).Last().Text));
                lc_Phone.Tap("Employees");
                // The question is answered Yes, so the bill is registered without a fiscal receipt
                // and the table is free again.
                Assert.Equal("The payment 'Employees' does not issue a fiscal bill. Do you want to continue?", lc_Phone.Answer("Yes"));
                lc_Phone.WaitFor(() => Tab(lc_Phone) is WaiterTablesPage && lc_Phone.Engine.RunTimeData.BillsOpenFeatures.BillsOpen.Count == 0, 60, "the internal bill registered");
            }
        }

        [Fact]
        public void Demo_CardOnThePhone_MockTerminal_FailAndCancelRefused_OverBalanceRefused_SameBillPaidByCard()
        {
            // Phone as terminal: card payments open the mock terminal page on the phone itself.
            using (TestPhone lc_Phone = Waiter(null, true))
            {
                Order(lc_Phone, "5", "Soups", "Fish soup");
                SendOrder(lc_Phone);
                TapTable(lc_Phone, "5");
                lc_Phone.TapTab("Payment");
                lc_Phone.Tap("Payment card");
                // The card field takes the whole amount due, one fish soup at 3.90.
                lc_Phone.WaitFor(() => ((Entry)lc_Phone.Find("fro_PaymentCardValue")).Text == "3.90", 10, "the card takes the amount due");

                // Each pair is a terminal button and the text the following alert must end with;
                // both must leave the bill unregistered on the payment page.
                foreach ((string lc_Button, string lc_Message) in new[] { ("Neúspešná platba", "Nedostatočný kredit na karte."), ("Zrušenie platby", "Platba bola prerušená používateľom.") })
                {
                    lc_Phone.Tap("Print bill");
                    lc_Phone.WaitForPage<MockPaymentTerminalPage>(30);
                    Assert.True(lc_Phone.Shows("3.90") && lc_Phone.Shows("EUR"));
                    lc_Phone.Tap(lc_Button);
                    Assert.EndsWith(lc_Message, lc_Phone.WaitForAlert(30).Message);
                    lc_Phone.Answer("OK");
                    Assert.IsType<WaiterPaymentPage>(Host.CurrentPage);
                    Assert.Equal("The bill was not registered.", Status(lc_Phone));
                }

                // The bill opened again shows the refused payments: the card pays it anew, never more than the balance.
                lc_Phone.TapTab("Tables");
                TapTable(lc_Phone, "5");
                lc_Phone.TapTab("Payment");
                lc_Phone.Tap("Payment card");
                // The typed 30 is above the 3.90 still due, so an alert refuses it and the field
                // goes back to 3.90.
                lc_Phone.Type("fro_PaymentCardValue", "30");
                Assert.Equal("Suma v platidle Karta (30.00 EUR) nemôže prekročiť zostatok na úhradu (3.90 EUR).", lc_Phone.AlertMessage());
                Assert.Equal("3.90", ((Entry)lc_Phone.Find("fro_PaymentCardValue")).Text);
                lc_Phone.Tap("Print bill");
                lc_Phone.WaitForPage<MockPaymentTerminalPage>(30);
                // The terminal is asked for 3.90, never for the refused 30.00.
                Assert.True(lc_Phone.Shows("3.90") && !lc_Phone.Shows("30.00"));
                lc_Phone.Tap("btn_ContactlessPayment");
                // The contactless button approves, and the bill is registered with a receipt
                // number and no alert left open.
                lc_Phone.WaitFor(() => Host.CurrentPage is WaiterPaymentPage && Status(lc_Phone) == "The bill was registered [DEMO-0001].", 60, "the card payment approved and registered");
                Assert.Null(Host.PendingAlert);
            }
        }

        /// <summary>
        /// Against the server: two garlic soups at 3.20 and a beef broth at 2.90, then a second
        /// bill with one broth.
        /// </summary>
        [Fact]
        public void Server_ItemDiscount_HotelAccountByKeyCard_CardOnTheCashRegister()
        {
            WebApplication lc_Server = StartServer();
            try
            {
                // Authority is host and port of the bound address, the form the IP address
                // preference takes.
                using (TestPhone lc_Phone = Waiter(new Uri(lc_Server.Urls.First()).Authority))
                {
                    Order(lc_Phone, "1", "Soups", "Garlic soup", "Garlic soup", "Beef broth");
                    SendOrder(lc_Phone);
                    TapTable(lc_Phone, "1");

                    // The server's interface is new enough for a discount on one sent item.
                    lc_Phone.LongPress("Beef broth");
                    lc_Phone.Tap("Discount on item");
                    lc_Phone.Answer("50");
                    // Half off the 2.90 broth is 1.45, so 6.40 + 1.45 = 7.85.
                    lc_Phone.WaitFor(() => Total(lc_Phone) == "7.85 €", 30, "half off the broth");
                    Assert.Equal("Garlic soup 2 6.40; Beef broth 1 1.45", Items(lc_Phone));

                    // Hotel accounts: the tab lists them; a guest's key card (NFC) keeps only the guest's.
                    lc_Phone.TapTab("Payment");
                    lc_Phone.Tap("Hotel accounts");
                    lc_Phone.WaitFor(() => lc_Phone.Rows("fro_ListView_HotelAccounts").Count == 2, 20, "the hotel accounts");
                    // Presents a key card to the NFC plugin; the list then narrows from two
                    // accounts to the card holder's one.
                    Assert.True(Plugin.NFC.CrossNFC.Present("04A1B2C3"));
                    lc_Phone.WaitFor(() => lc_Phone.Rows("fro_ListView_HotelAccounts").Count == 1 && lc_Phone.Shows("Room 101") && lc_Phone.Shows("John Smith"), 20, "the guest's account");
                    lc_Phone.Tap("Room 101");
                    Assert.Equal("Do you want to charge the bill to the hotel account 'John Smith'?", lc_Phone.Answer("Yes"));
                    lc_Phone.WaitFor(() => Tab(lc_Phone) is WaiterTablesPage && lc_Phone.Engine.RunTimeData.BillsOpenFeatures.BillsOpen.Count == 0, 60, "the bill on the account");
                    // The engine's lookup runs on a pool thread while WaitFor polls, and only the
                    // refreshed Items are checked, not the returned value.
                    Task<Solletia.Basic.Exceptions.ZalvonoException> lc_Accounts = Task.Run(() => lc_Phone.Engine.RunTimeData.HotelAccountsFeatures.GetHotelAccounts("04A1B2C3"));
                    lc_Phone.WaitFor(() => lc_Accounts.IsCompleted, 30, "the guest's account again");
                    // The account now owes the 7.85 charged from this bill.
                    Assert.Equal(7.85m, lc_Phone.Engine.RunTimeData.HotelAccountsFeatures.Items.Single(x => x.RoomName == "Room 101").PriceToPay);

                    // A card on the cash register's terminal (SetBillOpenDoBankTerminal): approved, then registered.
                    Order(lc_Phone, "2", "Soups", "Beef broth");
                    SendOrder(lc_Phone);
                    TapTable(lc_Phone, "2");
                    lc_Phone.TapTab("Payment");
                    lc_Phone.Tap("Payment card");
                    // The phone is not the terminal here, so the card field takes the 2.90 due and
                    // the payment goes through the cash register.
                    lc_Phone.WaitFor(() => ((Entry)lc_Phone.Find("fro_PaymentCardValue")).Text == "2.90", 10, "the card takes the amount due");
                    lc_Phone.Tap("Print bill");
                    // The server's receipt number starts with the current year and a slash, unlike
                    // the demo's numbers.
                    lc_Phone.WaitFor(() => Status(lc_Phone)?.StartsWith("The bill was registered [" + DateTime.Now.Year + "/") == true, 60, "the receipt number");
                    Assert.Null(Host.PendingAlert);
                }
            }
            finally
            {
                // Stops the server even when an assertion above threw, so its port is released.
                StopServer(lc_Server);
            }
        }

        [Fact]
        public void Server_CardOnThePhone_GPTom_ErrorAndCancelRefused_SameBillApproved()
        {
            WebApplication lc_Server = StartServer();
            try
            {
                // The phone is the terminal, so the card payment goes to the device class whose
                // next outcome the test sets.
                using (TestPhone lc_Phone = Waiter(new Uri(lc_Server.Urls.First()).Authority, true))
                {
                    Order(lc_Phone, "1", "Soups", "Beef broth");
                    SendOrder(lc_Phone);
                    TapTable(lc_Phone, "1");
                    lc_Phone.TapTab("Payment");
                    lc_Phone.Tap("Payment card");

                    // The terminal fails, then the customer cancels on it: each payment refused, the bill not registered.
                    foreach (CN.Nexgo.Smartconnect.GPTomDevice.enm_Outcome lc_Outcome in new[] { CN.Nexgo.Smartconnect.GPTomDevice.enm_Outcome.Error, CN.Nexgo.Smartconnect.GPTomDevice.enm_Outcome.Cancelled })
                    {
                        // A static field: the outcome is set before each tap, and the failing run
                        // must not leak into other tests.
                        CN.Nexgo.Smartconnect.GPTomDevice.NextOutcome = lc_Outcome;
                        lc_Phone.Tap("Print bill");
                        // Both the error and the cancel end in the same alert, and the bill stays
                        // unregistered.
                        Assert.StartsWith("Platobná transakcia nebola vykonaná.", lc_Phone.WaitForAlert(60).Message);
                        lc_Phone.Answer("OK");
                        Assert.Equal("The bill was not registered.", Status(lc_Phone));
                    }

                    // The bill opened again: the terminal approves the next card payment, registered.
                    lc_Phone.TapTab("Tables");
                    TapTable(lc_Phone, "1");
                    lc_Phone.TapTab("Payment");
                    lc_Phone.Tap("Payment card");
                    lc_Phone.Tap("Print bill");
                    lc_Phone.WaitFor(() => Host.CurrentPage is WaiterPaymentPage && Status(lc_Phone)?.StartsWith("The bill was registered [") == true, 60, "the card payment approved and registered");
                    Assert.Null(Host.PendingAlert);
                }
            }
            finally
            {
                // Resets the shared static outcome to Completed in finally, so later tests start
                // with an approving device even if this one failed.
                CN.Nexgo.Smartconnect.GPTomDevice.NextOutcome = CN.Nexgo.Smartconnect.GPTomDevice.enm_Outcome.Completed;
                StopServer(lc_Server);
            }
        }
    }
}
