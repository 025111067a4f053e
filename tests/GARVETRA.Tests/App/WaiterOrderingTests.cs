/*
 * Tests the waiter's ordering screens by driving the app's real pages through the test host: it
 * taps elements found by their text, name or command parameter, then waits until the open bill or
 * the current page reaches the expected state. Most tests start from the demo data, using the
 * helper that builds a new bill on table 5. The last test runs against an in-process server, with
 * a second client logged into the same server to read back what the phone stored. The helpers
 * share no state except the phone each test passes in and the host's global trace and page state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARVETRA.AppEngine.AppConfiguration;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;
using GARVETRA.UI.CustomerPages.FoodMenu;
using GARVETRA.UI.WaiterPages.Bill;
using GARVETRA.UI.WaiterPages.CategoryMenu;
using GARVETRA.UI.WaiterPages.FoodMenu;
using Microsoft.AspNetCore.Builder;
using Syncfusion.XForms.EffectsView;
using Xamarin.Forms;
using Xunit;

namespace GARVETRA.Tests.App
{
    /// <summary>
    /// The waiter's ordering — categories and quick sale, food menu, search, side dishes, item detail and
    /// allergens, order texts, specifications — tried behind the licence check: log in, see the refusal, open the
    /// waiter's pages as the login does on success, tap a free table (a new bill, the categories tab).
    /// </summary>
    [Collection(TestPhone.Collection)]
    public class WaiterOrderingTests
    {
        #region ' Helpers '

        /// <summary>Demo waiter behind the licence check, a new bill on table 5, the categories page.</summary>
        static TestPhone DemoBill(IDictionary<string, string> u_Settings = null)
        {
            // Both the demo mode and the web-service mode are stored as the integer value of their
            // enum, written as a string, so the phone starts as a mobile waiter working on demo
            // data.
            Dictionary<string, string> lc_Preferences = new Dictionary<string, string>
            {
                ["UserSettings.DemoMode"] = ((int)UserSettings.enm_DemoMode.MobileWaiter).ToString(),
                ["UserSettings.WebServiceMode"] = ((int)AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.MobileWaiter).ToString(),
            };
            // Overrides are applied with the indexer, so a caller's key replaces the default of
            // the same name and a new key is added. A null argument means no overrides. For
            // example, passing Waiter_ShowImages = "False" adds that key alongside the two
            // defaults.
            foreach (var lc_Pair in u_Settings ?? new Dictionary<string, string>()) { lc_Preferences[lc_Pair.Key] = lc_Pair.Value; }
            // The phone must be started with these preferences before any login, because the login
            // reads the mode from them.
            TestPhone lc_Phone = TestPhone.Start(lc_Preferences);
            // The login's result, the licence refusal text, is ignored here. What matters is that
            // the login has loaded the data, including the tables that OpenTable taps next.
            lc_Phone.LoginWaiter("1234");
            // The refused login leaves the phone on the login page, so the waiter pages are opened
            // here. This must happen before OpenTable, because both the tables list and Tab depend
            // on the tabbed page existing.
            lc_Phone.OpenWaiterPagesAsLoginDoes();
            OpenTable(lc_Phone, "5");
            return lc_Phone;
        }

        /// <summary>A tap on a free table: a new bill on it, then the categories tab.</summary>
        static void OpenTable(TestPhone u_Phone, string u_Number)
        {
            // A table row is recognised by the first element under it that carries text, compared
            // with the table number. First throws if no such table row exists in the loaded data.
            Host.Tap(u_Phone.Rows("fro_ListView_Tables").First(x => Host.Walk(x).First(i => i.Text != null).Text == u_Number));
            // Three conditions must all hold before the table counts as open. The categories tab
            // must be current, the bill must have a nonzero IDNum (so it has been created), and
            // the categories list must be on screen. The wait gives up after 60 seconds and names
            // what it was waiting for.
            u_Phone.WaitFor(() => Tab(u_Phone) is WaiterCategoryCarouselPage && u_Phone.Bill.IDNum != 0 && Host.CurrentPage.FindByName("fro_ListView_Categories") != null, 60, "the categories of a new bill");
            // Settle lets queued UI work finish, so the next tap lands on a page that is fully
            // built.
            u_Phone.Settle();
        }

        /// <summary>
        /// This works only after the waiter pages are open; while TabbedPage is still null, reading
        /// CurrentPage throws a NullReferenceException.
        /// </summary>
        static Page Tab(TestPhone u_Phone) => u_Phone.Engine.GARVETRANavigation.TabbedPage.CurrentPage;

        /// <summary>
        /// Each bill item is rendered as its name plus its amount, formatted "0.##" in the
        /// invariant culture, and the items are joined by "; " in bill order. For example, two
        /// lemonades give "Lemonade 2", and an amount of 1.5 would give "Lemonade 1.5". This is why
        /// tests can compare the whole bill as a single string.
        /// </summary>
        static string Items(TestPhone u_Phone) => string.Join("; ", u_Phone.Bill.Items.Select(x => x.ItemValues.Name + " " + x.ItemValues.Amount_Unit.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture)));

        /// <summary>A swipe of the categories carousel to its second page (the open bill and the quick-sale keypad).</summary>
        static void SwipeToKeypad(TestPhone u_Phone)
        {
            // Moves from the carousel's first page, the category tiles, to the page holding the
            // bill list and the quick-sale keypad.
            u_Phone.Tap("swipe: next page");
        }

        /// <summary>Keys of the quick-sale keypad (its labels show the same texts as the entered code above them).</summary>
        static void Keys(TestPhone u_Phone, string u_Keys)
        {
            // Each character of the string is one key, including "*", "/" and "C". For example,
            // "2*52" taps four keys.
            foreach (char lc_Key in u_Keys)
            {
                // A key is found by its command parameter rather than by its text. First throws if
                // no key sends that character.
                Host.Tap(Host.Walk().Select(x => x.Element).OfType<SfEffectsView>().First(x => x.TouchDownCommandParameter as string == lc_Key.ToString()));
                // Settling after every key makes each keystroke update the entered code before the
                // next one is tapped.
                u_Phone.Settle();
            }
        }

        /// <summary>
        /// The cast works only while the categories carousel is the current tab; on any other tab
        /// it throws an InvalidCastException.
        /// </summary>
        static GARVETRA.UI.WaiterViewModels.CategoryMenu.WaiterCategoryMenuCarouselViewModel Keypad(TestPhone u_Phone) => (GARVETRA.UI.WaiterViewModels.CategoryMenu.WaiterCategoryMenuCarouselViewModel)Tab(u_Phone).BindingContext;

        static string QuickSaleText(TestPhone u_Phone) => Keypad(u_Phone).QuickSaleText;

        /// <summary>
        /// The count is taken over every trace line of the run, so tests compare it with a count
        /// taken earlier instead of expecting a fixed number.
        /// </summary>
        static int Vibrations() => Host.TraceLines.Count(x => x.StartsWith("Vibration"));

        /// <summary>The categories (the tab, then the carousel's first page), the tile of that name → the food menu.</summary>
        static void OpenCategory(TestPhone u_Phone, string u_Category)
        {
            // If another tab is current, such as the food menu, this switches back to the
            // categories tab.
            if (!(Tab(u_Phone) is WaiterCategoryCarouselPage)) { u_Phone.TapTab("Categories"); }
            // If the categories list is missing, the carousel is on its keypad page, so tapping
            // "Categories" moves it back to the tiles.
            if (!Host.Walk().Any(x => x.Name == "fro_ListView_Categories")) { u_Phone.Tap("Categories"); }
            u_Phone.Tap(u_Category);
            // The food menu must both be current and show the category's name, so that a menu left
            // over from an earlier category does not satisfy the wait.
            u_Phone.WaitFor(() => Tab(u_Phone) is WaiterFoodMenuPage && u_Phone.Shows(u_Category), 20, "the food menu of " + u_Category);
        }

        /// <summary>
        /// A row matches if any element in it shows exactly the given name. First throws when no
        /// row does.
        /// </summary>
        static View MenuRow(TestPhone u_Phone, string u_List, string u_Name) => u_Phone.Rows(u_List).First(x => Host.Walk(x).Any(i => i.Text == u_Name));

        /// <summary>The badge of a food-menu tile (the count not yet sent).</summary>
        static string Badge(TestPhone u_Phone, string u_Name) => ((Syncfusion.XForms.BadgeView.SfBadgeView)MenuRow(u_Phone, "fro_CollectionView_StockCards", u_Name)).BadgeText ?? "";

        /// <summary>The long-press popup of a menu tile, then one of its items.</summary>
        static void MenuPopup(TestPhone u_Phone, string u_Name, string u_Item)
        {
            // The long press opens the tile's popup, and the tap then picks one of its entries by
            // text.
            u_Phone.LongPress(u_Name);
            u_Phone.Tap(u_Item);
        }

        /// <summary>The Save button of a page's new-text popup (the page has a Save button of its own).</summary>
        static void PopupSave(TestPhone u_Phone, string u_Popup)
        {
            // The search is limited to the popup's own elements, so the page's Save button, which
            // has the same text, is never hit.
            Host.Tap(Host.Walk(u_Phone.Find(u_Popup)).First(x => x.Text == "Save").Element);
            u_Phone.Settle();
        }

        /// <summary>The delete swipe item of a text's row.</summary>
        static void SwipeDelete(TestPhone u_Phone, string u_Text)
        {
            // The delete action is matched by its label text inside the row that shows the given
            // text.
            Host.Tap(Host.Walk(MenuRow(u_Phone, "fro_ListView_BillTextItems", u_Text)).First(x => x.Text == "Vymazať").Element);
            u_Phone.Settle();
        }

        /// <summary>
        /// The last text-carrying element of each row is read as that row's text.
        /// </summary>
        static List<string> Texts(TestPhone u_Phone) => u_Phone.Rows("fro_ListView_BillTextItems").Select(x => Host.Walk(x).Last(i => i.Text != null).Text).ToList();

        #endregion

        /// <summary>
        /// The five categories must appear in the demo data's order. Opening Soups must then filter
        /// the menu down to that category.
        /// </summary>
        [Fact]
        public void Demo_CategoryTileOpensMenu_QuickSaleAddsTwo_UnknownCodeRefused_SendOrder()
        {
            using (TestPhone lc_Phone = DemoBill())
            {
                // Each category tile's name is read from the last element of its row.
                Assert.Equal(new[] { "Soups", "Main courses", "Side dishes", "Desserts", "Drinks" }, lc_Phone.Rows("fro_ListView_Categories").Select(x => Host.Walk(x).Last().Text));
                OpenCategory(lc_Phone, "Soups");
                Assert.True(lc_Phone.Shows("Garlic soup") && !lc_Phone.Shows("Beef steak"));

                lc_Phone.TapTab("Categories");
                SwipeToKeypad(lc_Phone);
                // A new bill is named after the mode, the table and the bill's number on that
                // table, so this is the first bill on table 5.
                Assert.True(lc_Phone.Shows("DEMO - Table 5 - 1"));
                // "2*52" means an amount of 2 for the item code 52. The result is one bill row
                // with amount 2, not two rows.
                Keys(lc_Phone, "2*52");
                Assert.Equal("2*52", QuickSaleText(lc_Phone));
                lc_Phone.Tap("ENT");
                // After ENT, the item is added and the entered code is cleared. Both must hold
                // before the test moves on.
                lc_Phone.WaitFor(() => Items(lc_Phone) == "Lemonade 2" && QuickSaleText(lc_Phone) == "", 20, "two lemonades");
                Assert.Single(lc_Phone.Rows("fro_ListView_BillItems"));

                // An unknown code adds nothing: the frame blinks red, the phone vibrates, the code stays to be mended.
                int lc_Vibrations = Vibrations();
                Keys(lc_Phone, "99");
                lc_Phone.Tap("ENT");
                // The only sign of the refusal the test waits for is a new vibration trace line.
                lc_Phone.WaitFor(() => Vibrations() > lc_Vibrations, 20, "the refusal");
                Assert.Equal("Lemonade 2", Items(lc_Phone));
                Assert.Equal("99", QuickSaleText(lc_Phone));
                Keys(lc_Phone, "C");
                Assert.Equal("", QuickSaleText(lc_Phone));

                lc_Phone.Tap("Send order");
                // An item gets a nonzero IDNum once the service has accepted it. That is the
                // test's sign that the order was sent.
                lc_Phone.WaitFor(() => lc_Phone.Bill.Items.Count == 1 && lc_Phone.Bill.Items[0].IDNum != 0, 30, "the order sent");
                lc_Phone.Settle();
                lc_Phone.Tap("Send order");
                // A second send, with nothing unsent left on the bill, is answered with an alert
                // instead of another call.
                Assert.Equal("The bill has no items to send.", lc_Phone.Answer("OK"));
            }
        }

        /// <summary>
        /// This test covers the bill-row popup. It refuses an amount that is not a number, accepts
        /// a new amount, sets a course separator, sends without printing, prints once, and refuses
        /// both a second print and an edit of a sent item. It then opens a second bill on the table
        /// and loads the first one back.
        /// </summary>
        [Fact]
        public void Demo_BillItemPopup_EditAmount_Separator_OnlySend_SentItemRefused_BillsPopupLoadsPicked()
        {
            using (TestPhone lc_Phone = DemoBill())
            {
                SwipeToKeypad(lc_Phone);
                Keys(lc_Phone, "52");
                lc_Phone.Tap("ENT");
                lc_Phone.WaitFor(() => Items(lc_Phone) == "Lemonade 1", 20, "a lemonade");

                lc_Phone.LongPress("52 - Lemonade");
                lc_Phone.Tap("Edit amount");
                // The popup asks for the amount; answering "x" leads to the alert checked two
                // lines below.
                lc_Phone.Answer("x");
                lc_Phone.WaitForAlert(10);
                // The refusal message quotes the text that was entered.
                Assert.Equal("Zadaná hodnota 'x' nie je číslo.", lc_Phone.Answer("OK"));
                lc_Phone.LongPress("52 - Lemonade");
                lc_Phone.Tap("Edit amount");
                lc_Phone.Answer("4");
                lc_Phone.WaitFor(() => Items(lc_Phone) == "Lemonade 4", 20, "four lemonades");
                lc_Phone.LongPress("52 - Lemonade");
                lc_Phone.Tap("Course separator");
                // The separator is a flag on the bill item itself, here the only item.
                lc_Phone.WaitFor(() => lc_Phone.Bill.Items[0].CourseSeparatorAfter, 20, "the course separator");

                // Only send: to the kitchen without printing; a sent item can no longer be changed.
                lc_Phone.LongPress("52 - Lemonade");
                lc_Phone.Tap("Send only");
                // As with Send order, a nonzero IDNum shows the item reached the service.
                lc_Phone.WaitFor(() => lc_Phone.Bill.Items.Count == 1 && lc_Phone.Bill.Items[0].IDNum != 0, 30, "the item sent");
                lc_Phone.Settle();
                lc_Phone.LongPress("52 - Lemonade");
                lc_Phone.Tap("Print order");
                // The keypad view model's IsRunning falls back to false when the print job ends.
                // No alert may be pending, because this first print of the sent item succeeds.
                lc_Phone.WaitFor(() => !Keypad(lc_Phone).IsRunning, 30, "the order printed");
                lc_Phone.Settle();
                Assert.Null(Host.PendingAlert);
                lc_Phone.LongPress("52 - Lemonade");
                lc_Phone.Tap("Print order");
                lc_Phone.WaitForAlert(20);
                // The second print of the same item finds nothing left to print, so it is refused
                // with an alert naming the bill.
                Assert.Equal("All items of the bill 'Table 5' are already printed.", lc_Phone.Answer("OK"));
                lc_Phone.LongPress("52 - Lemonade");
                lc_Phone.Tap("Edit amount");
                Assert.Equal("The item has already been sent and can't be changed.", lc_Phone.Answer("OK"));

                // A second bill on the table; "/5" lists the table's bills, the picked one is loaded.
                Keys(lc_Phone, "/*5");
                lc_Phone.Tap("ENT");
                lc_Phone.WaitFor(() => lc_Phone.Bill.Show_Name == "DEMO - Table 5 - 2", 20, "the second bill");
                lc_Phone.WaitFor(() => QuickSaleText(lc_Phone) == "", 10, "the keypad cleared");
                Keys(lc_Phone, "/5");
                // "/5" without "*" lists the bills of table 5 instead of creating a new one.
                lc_Phone.Tap("ENT");
                lc_Phone.WaitFor(() => Host.Find("fro_ListView_Bills") != null, 20, "the bills popup");
                // The popup lists both bills of the table.
                Assert.Equal(2, lc_Phone.Rows("fro_ListView_Bills").Count);
                lc_Phone.Tap("DEMO - Table 5 - 1");
                lc_Phone.WaitFor(() => lc_Phone.Bill.Show_Name == "DEMO - Table 5 - 1" && lc_Phone.Shows("52 - Lemonade"), 20, "the first bill loaded");
                // Picking a bill both loads it and closes the popup.
                Assert.Null(Host.Find("fro_ListView_Bills"));
            }
        }

        /// <summary>
        /// This test covers food-menu tiles: a tap adds one item, the badge shows the unsent count,
        /// and the search box filters the menu. It also covers the tile popup's amount edit, order
        /// notice, separator and delete.
        /// </summary>
        [Fact]
        public void Demo_FoodMenu_TapAddsOne_BadgeCountsUnsent_SearchFilters_PopupEditDeleteNoticeSeparator()
        {
            using (TestPhone lc_Phone = DemoBill())
            {
                OpenCategory(lc_Phone, "Soups");
                // Images are on by default, so the tile contains an image element.
                Assert.Contains(Host.Walk(MenuRow(lc_Phone, "fro_CollectionView_StockCards", "Garlic soup")), x => x.Kind == "image");
                lc_Phone.Tap("Garlic soup");
                lc_Phone.Tap("Garlic soup");
                // Two taps on the same tile raise one bill row to an amount of 2, and the badge
                // follows it.
                lc_Phone.WaitFor(() => Badge(lc_Phone, "Garlic soup") == "2", 20, "the badge 2");
                Assert.Equal("Garlic soup 2", Items(lc_Phone));

                // The search box: three letters search the whole menu, fewer show the category again.
                lc_Phone.Type("fro_SearchBar_StockCards", "che");
                // Three typed letters search the whole menu, not only Soups.
                Assert.Equal(new[] { "Fried cheese" }, lc_Phone.Rows("fro_CollectionView_StockCards").Select(x => Host.Walk(x).First(i => i.Text != null).Text));
                lc_Phone.Type("fro_SearchBar_StockCards", "ch");
                // Two letters are too few to search, so the two Soups tiles are shown again.
                Assert.Equal(2, lc_Phone.Rows("fro_CollectionView_StockCards").Count);

                MenuPopup(lc_Phone, "Garlic soup", "Edit amount");
                lc_Phone.Answer("3");
                // The amount edit changes the bill row and the tile's badge together.
                lc_Phone.WaitFor(() => Items(lc_Phone) == "Garlic soup 3" && Badge(lc_Phone, "Garlic soup") == "3", 20, "three soups");

                // An order notice for an item of 3: one of them is split off for the notice.
                MenuPopup(lc_Phone, "Garlic soup", "Order notice");
                lc_Phone.WaitForPage<BillItemOrderTextPage>(20);
                lc_Phone.Tap("Rare");
                lc_Phone.Tap("Save");
                lc_Phone.WaitFor(() => Tab(lc_Phone) is WaiterFoodMenuPage && Host.CurrentPage is WaiterFoodMenuPage, 20, "the food menu");
                // The notice applies to one portion, so the row of 3 is split into 2 and 1. The
                // split-off row comes second, and it carries the notice.
                Assert.Equal("Garlic soup 2; Garlic soup 1", Items(lc_Phone));
                Assert.Equal("Rare", lc_Phone.Bill.Items[1].PrinterOrderNotice);

                MenuPopup(lc_Phone, "Garlic soup", "Course separator");
                // The separator goes on the second row, the one the split appended.
                lc_Phone.WaitFor(() => lc_Phone.Bill.Items[1].CourseSeparatorAfter, 20, "the separator after the last item");

                MenuPopup(lc_Phone, "Garlic soup", "Delete amount");
                // The delete removes one of the two rows, leaving a single item on the bill.
                lc_Phone.WaitFor(() => lc_Phone.Bill.Items.Count == 1, 20, "one deleted");
                MenuPopup(lc_Phone, "Fish soup", "Delete amount");
                // Fish soup was never ordered, so deleting it is refused instead of doing nothing
                // silently.
                Assert.Equal("The item was not found on the bill.", lc_Phone.Answer("OK"));
            }
        }

        /// <summary>
        /// ENT with no code entered opens the full-text search. The test picks a result there and
        /// checks that the bill is sorted by category.
        /// </summary>
        [Fact]
        public void Demo_Search_FullText_AddsResult_ClosesAfterSearch()
        {
            using (TestPhone lc_Phone = DemoBill())
            {
                SwipeToKeypad(lc_Phone);
                lc_Phone.Tap("ENT");
                lc_Phone.WaitForPage<WaiterFoodMenuSearchPage>(20);
                lc_Phone.Type("fro_WaiterFoodMenuSearchBar", "s");
                // A single letter returns no results.
                Assert.Empty(lc_Phone.Rows("fro_Zalvono_ListView"));
                lc_Phone.Type("fro_WaiterFoodMenuSearchBar", "so");
                Assert.Equal(new[] { "Garlic soup", "Fish soup" }, lc_Phone.Rows("fro_Zalvono_ListView").Select(x => Host.Walk(x).First(i => i.Text != null).Text));
                // Focusing the search entry selects its whole text (the Android head's entry renderer).
                lc_Phone.Tap("fro_WaiterFoodMenuSearchBar");
                // The whole two-letter text "so" is selected, so the selection length equals the
                // text length, 2.
                Assert.Equal(2, ((Entry)lc_Phone.Find("fro_WaiterFoodMenuSearchBar")).SelectionLength);
                lc_Phone.Tap("Garlic soup");
                // By default, picking a result closes the search. The carousel's content page is
                // then current again, with the soup on the bill.
                lc_Phone.WaitFor(() => Host.CurrentPage is ContentPage lc_Page && lc_Page.Parent is WaiterCategoryCarouselPage && Items(lc_Phone) == "Garlic soup 1", 20, "back on the bill with the soup");

                // A drink goes before the soup (its category comes first); its bottle deposit follows it.
                Keys(lc_Phone, "53");
                lc_Phone.Tap("ENT");
                // The drink's category comes before the soup's, so the beer is listed first, and
                // its deposit item is placed after the soup.
                lc_Phone.WaitFor(() => Items(lc_Phone) == "Bottled beer 1; Garlic soup 1; Bottle deposit 1", 20, "the beer sorted before the soup");
            }
        }

        /// <summary>
        /// This test checks two settings overridden through DemoBill: menu images off, and the
        /// search page staying open after a pick.
        /// </summary>
        [Fact]
        public void Demo_SettingsOff_MenuWithoutImages_SearchStaysOpen()
        {
            using (TestPhone lc_Phone = DemoBill(new Dictionary<string, string> { ["UserSettings.Waiter_ShowImages"] = "False", ["UserSettings.Waiter_ClosePageAfterSearch"] = "False" }))
            {
                OpenCategory(lc_Phone, "Soups");
                // With images off, the same tile has no image element.
                Assert.DoesNotContain(Host.Walk(MenuRow(lc_Phone, "fro_CollectionView_StockCards", "Garlic soup")), x => x.Kind == "image");

                lc_Phone.TapTab("Categories");
                SwipeToKeypad(lc_Phone);
                lc_Phone.Tap("ENT");
                lc_Phone.WaitForPage<WaiterFoodMenuSearchPage>(20);
                lc_Phone.Type("fro_WaiterFoodMenuSearchBar", "so");
                lc_Phone.Tap("Garlic soup");
                lc_Phone.Tap("Garlic soup");
                lc_Phone.WaitFor(() => Items(lc_Phone) == "Garlic soup 2", 20, "two soups");
                // Because the search stays open, two picks add two soups and the search page is
                // still current.
                Assert.IsType<WaiterFoodMenuSearchPage>(lc_Phone.Page);
            }
        }

        /// <summary>
        /// A main course asks for its specification first and then offers side dishes. The test
        /// then edits and deletes the side dish through the side-dish page's popup.
        /// </summary>
        [Fact]
        public void Demo_SideDishes_SpecificationFirst_ThenSideDish_EditAndDeleteAmount()
        {
            using (TestPhone lc_Phone = DemoBill())
            {
                OpenCategory(lc_Phone, "Main courses");
                lc_Phone.Tap("Beef steak");

                // The steak requires a specification, then its side dishes are offered.
                lc_Phone.WaitForPage<BillItemOrderTextPage>(20);
                Assert.Equal(new[] { "Rare", "Medium rare", "Well done" }, Texts(lc_Phone));
                lc_Phone.Tap("Medium rare");
                lc_Phone.Tap("Save");
                // Saving the specification leads straight to the side-dish choice, not back to the
                // menu.
                lc_Phone.WaitForPage<WaiterFoodMenuSelectPage>(20);
                Assert.Equal(new[] { "French fries", "Boiled potatoes", "Steamed vegetables" }, lc_Phone.Rows("fro_SfListVieweMenuItems").Select(x => Host.Walk(x).First(i => i.Text != null).Text));
                lc_Phone.Tap("Steamed vegetables");
                lc_Phone.WaitFor(() => Host.CurrentPage is WaiterFoodMenuPage && lc_Phone.Bill.Items.Count == 2, 20, "back on the menu");
                cls_BillOpenItem lc_Steak = lc_Phone.Bill.Items.Single(x => x.ItemValues.Name == "Beef steak");
                Assert.Equal("Medium rare", lc_Steak.PrinterOrderNotice);
                // The side dish is added as its own bill item and is flagged as a side dish.
                Assert.True(lc_Phone.Bill.Items.Single(x => x.ItemValues.Name == "Steamed vegetables").SideDishSeparator);

                MenuPopup(lc_Phone, "Beef steak", "Side dishes");
                lc_Phone.WaitForPage<WaiterFoodMenuSelectPage>(20);
                MenuPopup(lc_Phone, "French fries", "Edit amount");
                // French fries were not chosen, so editing them is refused with an alert.
                Assert.Equal("The item was not found on the bill.", lc_Phone.Answer("OK"));
                MenuPopup(lc_Phone, "Steamed vegetables", "Edit amount");
                lc_Phone.Answer("2");
                // After the amount is edited, the side-dish page closes and the food menu is
                // current again.
                lc_Phone.WaitFor(() => Host.CurrentPage is WaiterFoodMenuPage && Items(lc_Phone).Contains("Steamed vegetables 2"), 20, "two portions, back on the menu");

                MenuPopup(lc_Phone, "Beef steak", "Side dishes");
                lc_Phone.WaitForPage<WaiterFoodMenuSelectPage>(20);
                MenuPopup(lc_Phone, "Steamed vegetables", "Delete amount");
                // Deleting the side dish leaves only the steak on the bill.
                lc_Phone.WaitFor(() => Items(lc_Phone) == "Beef steak 1", 20, "the side dish deleted");
            }
        }

        /// <summary>
        /// This test opens the item detail from the demo data, then the allergens page from the
        /// detail's allergen line, and goes back twice to reach the menu.
        /// </summary>
        [Fact]
        public void Demo_ItemDetail_FromService_Allergens()
        {
            using (TestPhone lc_Phone = DemoBill())
            {
                OpenCategory(lc_Phone, "Soups");
                MenuPopup(lc_Phone, "Garlic soup", "Detail");
                lc_Phone.WaitFor(() => Host.CurrentPage is CustomerFoodMenuItemDetailPage && lc_Phone.Shows("Garlic soup with cheese and croutons."), 20, "the detail");
                Assert.True(lc_Phone.Shows("180 kcal") && lc_Phone.Shows("with cheese and croutons"));
                // Tapping the allergen line shown on the detail opens the allergens page.
                lc_Phone.Tap("1, 7");
                lc_Phone.WaitForPage<CustomerFoodMenuAllergensPage>(20);
                Assert.True(lc_Phone.Shows("Allergens"));
                Host.Back();
                lc_Phone.Settle();
                // The first Back leaves the allergens page and the second leaves the detail.
                Host.Back();
                lc_Phone.WaitFor(() => Host.CurrentPage is WaiterFoodMenuPage, 20, "the food menu");
            }
        }

        /// <summary>
        /// This test covers order texts. Picked texts are appended, a new text already in the list
        /// is refused, and a new text can be added and a saved one deleted. Saving then writes the
        /// picked texts into the item's notice.
        /// </summary>
        [Fact]
        public void Demo_OrderTexts_PickAppends_Save_AddDuplicateRefused_AddAndDeleteSaved()
        {
            using (TestPhone lc_Phone = DemoBill())
            {
                OpenCategory(lc_Phone, "Soups");
                lc_Phone.Tap("Garlic soup");
                MenuPopup(lc_Phone, "Garlic soup", "Order notice");
                lc_Phone.WaitForPage<BillItemOrderTextPage>(20);
                Assert.Contains("Bez pečiva", Texts(lc_Phone));

                lc_Phone.Tap("Well done");
                lc_Phone.Tap("Nie pikantné");
                // Each picked text is appended to the notice, with ", " between texts.
                Assert.True(lc_Phone.Shows("Well done, Nie pikantné"));

                lc_Phone.Tap("+");
                lc_Phone.Type("fro_Entry_NewSpecification", "rare");
                PopupSave(lc_Phone, "fro_Popup_OrderPage_NewText");
                // The lowercase "rare" is refused as a text that already exists, and the popup
                // stays open so the text can be changed.
                Assert.Equal("Špecifikácia 'rare' už existuje v zozname špecifikácií. Zvoľte iný názov.", lc_Phone.Answer("OK"));
                lc_Phone.Type("fro_Entry_NewSpecification", "Extra hot");
                PopupSave(lc_Phone, "fro_Popup_OrderPage_NewText");
                // A new text both appears in the list and closes the popup.
                lc_Phone.WaitFor(() => Texts(lc_Phone).Contains("Extra hot") && Host.Find("fro_Entry_NewSpecification") == null, 20, "the new text");
                SwipeDelete(lc_Phone, "Chladené");
                lc_Phone.WaitFor(() => !Texts(lc_Phone).Contains("Chladené"), 20, "the text deleted");

                lc_Phone.Tap("Save");
                lc_Phone.WaitFor(() => Host.CurrentPage is WaiterFoodMenuPage, 20, "the food menu");
                // Only the picked texts become the notice; adding and deleting list entries does
                // not change it.
                Assert.Equal("Well done, Nie pikantné", lc_Phone.Bill.Items[0].PrinterOrderNotice);
            }
        }

        /// <summary>
        /// This test edits a menu item's specifications. An empty new text is not added, a new one
        /// is appended, and a deleted one is removed; the next order of the item shows the edited
        /// list.
        /// </summary>
        [Fact]
        public void Demo_Specifications_AddAndDelete_NewTextNotEnteredRefused()
        {
            using (TestPhone lc_Phone = DemoBill())
            {
                OpenCategory(lc_Phone, "Main courses");
                MenuPopup(lc_Phone, "Beef steak", "Add specification");
                lc_Phone.WaitForPage<WaiterFoodMenuEditSpecificationsPage>(20);
                // The selected stock card is captured before any edit, so the test can check that
                // its own specification list changes.
                cls_StockCard lc_Steak = lc_Phone.Engine.RunTimeData.StockCardsFeatures.StockCard_Selected;
                Assert.Equal(new[] { "Rare", "Medium rare", "Well done" }, Texts(lc_Phone));

                // Save with no text typed: nothing is added, the popup stays open.
                lc_Phone.Tap("+");
                PopupSave(lc_Phone, "fro_Popup_NewSpecification_NewText");
                // Saving with nothing typed adds nothing and keeps the popup open.
                Assert.Equal(3, Texts(lc_Phone).Count);
                Assert.NotNull(Host.Find("fro_Entry_NewSpecification"));

                lc_Phone.Type("fro_Entry_NewSpecification", "Blue");
                PopupSave(lc_Phone, "fro_Popup_NewSpecification_NewText");
                lc_Phone.WaitFor(() => lc_Steak.eMenuSpecifications.Contains("Blue") && Host.Find("fro_Entry_NewSpecification") == null, 20, "the new specification");
                SwipeDelete(lc_Phone, "Rare");
                lc_Phone.WaitFor(() => !lc_Steak.eMenuSpecifications.Contains("Rare"), 20, "the specification deleted");
                // The remaining specifications keep their order, and the new one is appended at
                // the end.
                Assert.Equal(new[] { "Medium rare", "Well done", "Blue" }, Texts(lc_Phone));

                lc_Phone.Tap("Save");
                lc_Phone.WaitFor(() => Host.CurrentPage is WaiterFoodMenuPage, 20, "the food menu");
                lc_Phone.Tap("Beef steak");
                lc_Phone.WaitForPage<BillItemOrderTextPage>(20);
                // Ordering the steak now offers the edited list, so the edit outlasts the page it
                // was made on.
                Assert.Equal(new[] { "Medium rare", "Well done", "Blue" }, Texts(lc_Phone));
            }
        }

        /// <summary>
        /// This test repeats the quick sale, the detail, the order texts and the specifications
        /// against the in-process server. A second client logged into the same server reads back
        /// what the phone stored.
        /// </summary>
        [Fact]
        public void Server_QuickSaleSend_Detail_OrderTextsAndSpecificationsStoredOnServer()
        {
            WebApplication lc_Server = WaiterServer.Start();
            try
            {
                using (TestPhone lc_Phone = TestPhone.Start())
                {
                    WaiterServer.ConnectBySettings(lc_Phone, lc_Server);
                    // The second client logs in with its own PIN before this phone's waiter login.
                    // It is used only to read from the server.
                    var lc_Peter = WaiterServer.OtherWaiter(lc_Phone, lc_Server);
                    lc_Phone.LoginWaiter("1111");
                    lc_Phone.OpenWaiterPagesAsLoginDoes();
                    OpenTable(lc_Phone, "5");

                    SwipeToKeypad(lc_Phone);
                    Keys(lc_Phone, "2*43");
                    lc_Phone.Tap("ENT");
                    // "2*43" adds two espressos as one row of amount 2.
                    lc_Phone.WaitFor(() => Items(lc_Phone) == "Espresso 2", 30, "two espressos");
                    lc_Phone.Tap("Send order");
                    lc_Phone.WaitFor(() => lc_Phone.Bill.Items.Count == 1 && lc_Phone.Bill.Items[0].IDNum != 0, 30, "the order sent");
                    OBERONCashRegisterService.BillOpen lc_OnServer = null;
                    Assert.True(lc_Peter.GetBillOpen(lc_Phone.Bill.IDNum, ref lc_OnServer).Result);
                    // The server holds the sent bill under the IDNum the phone received, with
                    // exactly one item.
                    Assert.Equal("Espresso", Assert.Single(lc_OnServer.Items).Name);

                    OpenCategory(lc_Phone, "Soups");
                    MenuPopup(lc_Phone, "Garlic soup", "Detail");
                    // The detail text here comes from the server, so it differs from the demo
                    // detail.
                    lc_Phone.WaitFor(() => lc_Phone.Shows("Creamy garlic soup with melted cheese and toasted croutons."), 30, "the detail from the server");
                    Assert.True(lc_Phone.Shows("Energy 210 kcal") && lc_Phone.Shows("1, 7"));
                    Host.Back();
                    lc_Phone.WaitFor(() => Host.CurrentPage is WaiterFoodMenuPage, 20, "the food menu");

                    lc_Phone.Tap("Garlic soup");
                    MenuPopup(lc_Phone, "Garlic soup", "Order notice");
                    lc_Phone.WaitForPage<BillItemOrderTextPage>(20);
                    // The order texts are the server's list, in the order it returns them.
                    Assert.Equal(new[] { "Chilled", "No side dish", "Not spicy", "Without bread" }, Texts(lc_Phone));
                    lc_Phone.Tap("+");
                    lc_Phone.Type("fro_Entry_NewSpecification", "Extra hot");
                    PopupSave(lc_Phone, "fro_Popup_OrderPage_NewText");
                    lc_Phone.WaitFor(() => Texts(lc_Phone).Contains("Extra hot"), 30, "the new text");
                    SwipeDelete(lc_Phone, "Chilled");
                    lc_Phone.WaitFor(() => !Texts(lc_Phone).Contains("Chilled"), 30, "the text deleted");
                    OBERONCashRegisterService.OrderPrinterText[] lc_Texts = null;
                    Assert.True(lc_Peter.GetOrderPrinterTexts(ref lc_Texts).Result);
                    Assert.Contains(lc_Texts, x => x.Text == "Extra hot");
                    // The second client's reading shows that adding and deleting a text changed
                    // the server's list, not only the phone's.
                    Assert.DoesNotContain(lc_Texts, x => x.Text == "Chilled");
                    Host.Back();
                    lc_Phone.WaitFor(() => Host.CurrentPage is WaiterFoodMenuPage, 20, "the food menu");

                    OpenCategory(lc_Phone, "Main courses");
                    MenuPopup(lc_Phone, "Beef steak", "Add specification");
                    lc_Phone.WaitForPage<WaiterFoodMenuEditSpecificationsPage>(20);
                    lc_Phone.Tap("+");
                    lc_Phone.Type("fro_Entry_NewSpecification", "Blue");
                    PopupSave(lc_Phone, "fro_Popup_NewSpecification_NewText");
                    lc_Phone.WaitFor(() => Texts(lc_Phone).Contains("Blue") && Host.Find("fro_Entry_NewSpecification") == null, 30, "the new specification");
                    OBERONCashRegisterService.StockCard[] lc_Cards = null;
                    Assert.True(lc_Peter.GetStockCards(false, ref lc_Cards).Result);
                    // The server's stock card holds the steak's specifications with the new one
                    // appended last.
                    Assert.Equal(new[] { "Rare", "Medium", "Well done", "Blue" }, lc_Cards.Single(x => x.Name == "Beef steak").eMenuSpecifications);
                }
            }
            finally
            {
                // The server is stopped and disposed even when an assertion fails, so its port is
                // released for later tests.
                WaiterServer.Stop(lc_Server);
            }
        }
    }
}
