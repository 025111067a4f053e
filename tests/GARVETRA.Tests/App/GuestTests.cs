/*
 * Drives the guest side of the app through a test phone against a server started on a free local
 * port in the orders mode, and in the two menu demo modes. The helpers share a fixed order of
 * steps: a test starts the server, builds an AES-encrypted code for table 3, scans it and waits
 * for company info. It may then open a bill through its question, add items, and send once the
 * bill has finished its last change. Results are checked on the screen, in the engine's runtime
 * data, in preferences, and on the server through ServerBill, which reads the bill by the phone's
 * current bill ID. Each test that starts a server stops it in finally, and the no-tips test also
 * writes and deletes a patched seed.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GARVETRA.AppEngine.AppConfiguration;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;
using GARVETRA.UI.CustomerPages.Bill;
using GARVETRA.UI.CustomerPages.CompanyInfo;
using GARVETRA.UI.CustomerPages.FoodMenu;
using GARVETRA.UI.NavigationPages;
using GARVETRA.UI.WaiterPages.Bill;
using GARVETRA.UI.WaiterPages.FoodMenu;
using Microsoft.AspNetCore.Builder;
using OBERONServer;
using Solletia.Basic.Exceptions;
using Solletia.Basic.Security;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.ComboBox;
using Xamarin.Forms;
using Xunit;
using WsBillOpen = OBERONCashRegisterService.BillOpen;

namespace GARVETRA.Tests.App
{
    /// <summary>
    /// The guest's jobs — the start page and the table's QR code, company info and calling the waiter, the menu,
    /// the bill and the payment — on a fresh phone against the server stand-in (hosted here on 127.0.0.1, a free port) and
    /// in the demo mode Menu_ReadOnly.
    /// </summary>
    [Collection(TestPhone.Collection)]
    public class GuestTests
    {
        #region ' Helpers '

        /// <summary>
        /// The seed path is optional and passed on unchanged, and the mode is always the orders
        /// mode.
        /// </summary>
        static WebApplication StartServer(string u_SeedPath = null)
        {
            // Port 0 lets the operating system pick a free port, which TableCode later reads back
            // from Urls.
            WebApplication lc_Server = OBERONServerHost.Build("http://127.0.0.1:0", u_SeedPath, "Menu_WithOrders");
            // Blocking on a pool-thread start keeps the await off the caller's context and
            // rethrows the start's own exception.
            Task.Run(() => lc_Server.StartAsync()).GetAwaiter().GetResult();
            return lc_Server;
        }

        static void StopServer(WebApplication u_Server)
        {
            Task.Run(async () => { await u_Server.StopAsync(); await u_Server.DisposeAsync(); }).GetAwaiter().GetResult();
        }

        /// <summary>The table's login code as the OBERON server prints it (003's parameters, AES with the app's key).</summary>
        static string TableCode(WebApplication u_Server, int u_Table)
        {
            // The plain text is '|'-separated parameters, each ending in '|'. For table 3 it reads
            // "Type=8|S=0|IP=host:port|U=guest|T=3|Z=Restaurant|" before AES encryption under the
            // "WebService" key.
            return Crypto.EncryptText("Type=8|S=0|IP=" + new Uri(u_Server.Urls.First()).Authority + "|U=guest|T=" + u_Table + "|Z=Restaurant|", "WebService", Crypto.PDSAEncryptionTypes.AES);
        }

        /// <summary>The start page's button, then the camera reads the code.</summary>
        static void Scan(TestPhone u_Phone, string u_Code)
        {
            u_Phone.Tap("Scan QR code");
            // The code is presented only after the button's tap, and Settle lets the app process
            // the scan before the caller checks the result.
            ZXing.Mobile.MobileBarcodeScanner.Present(u_Code);
            u_Phone.Settle();
        }

        static void ScanTable(TestPhone u_Phone, WebApplication u_Server)
        {
            // Every table scan uses table 3, which the menu test later finds as the bill's table
            // and definition.
            Scan(u_Phone, TableCode(u_Server, 3));
            u_Phone.WaitForPage<CustomerCompanyInfoPage>(90);
            u_Phone.WaitFor(() => u_Phone.Shows("Main street"), 10, "the company info");
        }

        /// <summary>The bill's name: the question, then a new bill on the code's table.</summary>
        static void OpenBill(TestPhone u_Phone, string u_BillName = "Table 3 - 1")
        {
            u_Phone.Tap("My order");
            Assert.Equal("Do you want to start a new order?", u_Phone.WaitForAlert(10).Message);
            u_Phone.Answer("Yes");
            // The wait needs both a server ID for the bill and the expected name on screen. The
            // default name is "Table 3 - 1" and the demo passes its own.
            u_Phone.WaitFor(() => u_Phone.Bill.IDNum != 0 && u_Phone.Shows(u_BillName), 30, "the new bill");
        }

        static void SendOrder(TestPhone u_Phone)
        {
            // The bill's last change (a delete) done first: the page ignores a send tapped while it still runs.
            u_Phone.WaitFor(() => !((GARVETRA.UI.CustomerViewModels.Bill.CustomerBillViewModel)Host.CurrentPage.BindingContext).IsRunning, 30, "the bill's last change");
            u_Phone.Tap("Send order");
            Assert.Equal("Do you want to send the order?", u_Phone.WaitForAlert(10).Message);
            u_Phone.Answer("Yes");
            Assert.Equal("The order was sent.", u_Phone.AlertMessage());
        }

        /// <summary>The bill as the server holds it, read by the app's client off the UI thread while the phone runs.</summary>
        static WsBillOpen ServerBill(TestPhone u_Phone)
        {
            WsBillOpen lc_Bill = null;
            // The ID is read before the task starts, so the background call never touches the
            // phone's bill.
            long lc_IDNum = u_Phone.Bill.IDNum;
            // The bill is filled through ref, and the returned exception's Result reports success.
            // Host.RunUntil keeps the phone running for up to 60 seconds while the call is waited
            // on.
            Task<ZalvonoException> lc_Task = Task.Run(() => u_Phone.Engine.WebServiceClient.GetBillOpen(lc_IDNum, ref lc_Bill));
            Assert.True(Host.RunUntil(() => lc_Task.IsCompleted, TimeSpan.FromSeconds(60)));
            Assert.True(lc_Task.Result.Result, lc_Task.Result.Message);
            return lc_Bill;
        }

        #endregion

        [Fact]
        public void Start_LanguageThenTableCode_GuestConnectsToItsTable()
        {
            WebApplication lc_Server = StartServer();
            try
            {
                using (TestPhone lc_Phone = TestPhone.Start())
                {
                    // A fresh phone starts on the QR code page.
                    Assert.IsType<CustomerScanQRCodePage>(lc_Phone.Page);

                    // The flags: German, the page's texts and flag follow, the choice is kept; then back to English.
                    Host.Tap(Host.Walk().First(i => i.Element is SfComboBox).Element);
                    lc_Phone.Tap("Deutsch");
                    Assert.True(lc_Phone.Shows("QR-Code scannen") && lc_Phone.Shows("Scannen Sie den QR-Code auf Ihrem Tisch."), lc_Phone.Screen);
                    Assert.Equal("flag_germany.png", Host.Walk().Single(i => i.Name == "Flag").Text);
                    // The language choice is kept in preferences as the two-letter code.
                    Assert.Equal("de", Xamarin.Essentials.Preferences.Get("UserSettings.LanguageCI_UI", string.Empty));
                    Host.Tap(Host.Walk().First(i => i.Element is SfComboBox).Element);
                    lc_Phone.Tap("English");
                    Assert.True(lc_Phone.Shows("Scan QR code"));

                    ScanTable(lc_Phone, lc_Server);
                    Assert.True(lc_Phone.Shows("Main street") && lc_Phone.Shows("Welcome to Bistro Garvetra") && lc_Phone.Shows("Call waiter"), lc_Phone.Screen);
                    // The tabs must appear in exactly this order.
                    Assert.Equal(new[] { "[Info]", "Categories", "eMenu", "Bill", "Payment" }, Host.Walk().Where(i => i.Kind == "tab").Select(i => i.Text));
                    // The scanned code decides the table number, the service mode and loading of
                    // the app data.
                    Assert.Equal(3, lc_Phone.Engine.RunTimeData.QRCodeData.TableNumber);
                    Assert.Equal(AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_WithOrders, lc_Phone.Engine.AppConfigurationGARVETRA.CashRegisterWebServiceMode);
                    Assert.True(lc_Phone.Engine.IsAppDataLoad);
                }
            }
            finally
            {
                StopServer(lc_Server);
            }
        }

        [Fact]
        public void Start_CodesThatDoNotDecodeOrConnect_AreRefusedWithTheirMessage()
        {
            using (TestPhone lc_Phone = TestPhone.Start())
            {
                // Each broken code gets its own message: text that is not a code, an empty code, a
                // code without parameters, then one without an IP part.
                Scan(lc_Phone, "https://example.com/menu");
                Assert.Equal("The QR code has an invalid format.", lc_Phone.AlertMessage());
                Scan(lc_Phone, string.Empty);
                Assert.Equal("The QR code is empty.", lc_Phone.AlertMessage());
                Scan(lc_Phone, Crypto.EncryptText("no parameters", "WebService", Crypto.PDSAEncryptionTypes.AES));
                Assert.Equal("The QR code has no parameters.", lc_Phone.AlertMessage());
                Scan(lc_Phone, Crypto.EncryptText("Type=8|U=guest|T=3|", "WebService", Crypto.PDSAEncryptionTypes.AES));
                Assert.Equal("QR kód, neobsahuje IP adresu.", lc_Phone.AlertMessage());

                // A code whose server does not answer: the connection's message, the guest stays.
                Scan(lc_Phone, Crypto.EncryptText("Type=8|S=0|IP=127.0.0.1:9|U=guest|T=3|", "WebService", Crypto.PDSAEncryptionTypes.AES));
                Assert.Equal("The server can't be reached. Check the connection.", lc_Phone.AlertMessage());

                lc_Phone.Tap("Scan QR code");
                // A null scan result produces no alert and changes nothing: the page stays, and no
                // app data is loaded.
                ZXing.Mobile.MobileBarcodeScanner.Present(null);
                lc_Phone.Settle();
                Assert.Null(Host.PendingAlert);
                Assert.IsType<CustomerScanQRCodePage>(lc_Phone.Page);
                Assert.False(lc_Phone.Engine.IsAppDataLoad);
            }
        }

        [Fact]
        public void CompanyInfo_CallWaiter_SetsTheBillState_NoBillRefused_BackLogsOut()
        {
            WebApplication lc_Server = StartServer();
            try
            {
                using (TestPhone lc_Phone = TestPhone.Start())
                {
                    ScanTable(lc_Phone, lc_Server);

                    lc_Phone.Tap("Call waiter");
                    Assert.Equal("Do you want to call the waiter?", lc_Phone.WaitForAlert(10).Message);
                    lc_Phone.Answer("Yes");
                    // Even after the guest confirms, calling the waiter is refused while no bill
                    // is open.
                    Assert.Equal("No bill is active.", lc_Phone.AlertMessage());

                    lc_Phone.TapTab("Bill");
                    OpenBill(lc_Phone);
                    lc_Phone.TapTab("Info");
                    lc_Phone.Tap("Call waiter");
                    lc_Phone.Answer("Yes");
                    Assert.Equal("Thank you, the waiter will come soon.", lc_Phone.AlertMessage());
                    // The call is stored on the server's bill as its call flag.
                    Assert.True(ServerBill(lc_Phone).IsUserCallService);

                    // The "O" button logs out: the engine is neither logged in nor holding app
                    // data, and the bill's name is cleared.
                    lc_Phone.Tap("O");
                    lc_Phone.WaitForPage<CustomerScanQRCodePage>(10);
                    Assert.False(lc_Phone.Engine.IsLogin || lc_Phone.Engine.IsAppDataLoad);
                    Assert.True(string.IsNullOrEmpty(lc_Phone.Bill.Name));
                }
            }
            finally
            {
                StopServer(lc_Server);
            }
        }

        [Fact]
        public void Menu_CategoriesSwipeTapAndPopup_AddToTheTablesNewBill_UnavailableRefused()
        {
            WebApplication lc_Server = StartServer();
            try
            {
                using (TestPhone lc_Phone = TestPhone.Start())
                {
                    ScanTable(lc_Phone, lc_Server);

                    lc_Phone.TapTab("Categories");
                    lc_Phone.Tap("Main courses");
                    lc_Phone.WaitForPage<CustomerFoodMenuPage>(10);
                    Assert.True(lc_Phone.Shows("Chicken schnitzel"));
                    // Selecting carousel row 0 switches the page to the soups, so items from the
                    // other category disappear.
                    lc_Phone.SelectRow("fro_CarouselView_Categories", 0);
                    Assert.True(lc_Phone.Shows("Soups") && lc_Phone.Shows("Garlic soup") && !lc_Phone.Shows("Chicken schnitzel"), lc_Phone.Screen);

                    // No bill yet: the tap is refused; the bill's name opens one on the code's table.
                    lc_Phone.Tap("Garlic soup");
                    Assert.Equal("No bill is open. Open a bill first.", lc_Phone.AlertMessage());
                    OpenBill(lc_Phone);
                    // The bill belongs to the code's table: its name is "Table 3" and its
                    // definition ID is 3.
                    Assert.Equal("Table 3", lc_Phone.Bill.Name);
                    Assert.Equal(3L, lc_Phone.Bill.IDNumBillOpenDefinition);

                    lc_Phone.Tap("Garlic soup");
                    lc_Phone.Tap("Garlic soup");
                    // Two taps on the same item make one row with amount 2, not two rows.
                    Assert.Single(lc_Phone.Bill.Items);
                    Assert.Equal(2m, lc_Phone.Bill.Items[0].ItemValues.Amount_Unit);

                    // The item's popup: amount, side dishes, detail and allergens.
                    lc_Phone.LongPress("Garlic soup");
                    lc_Phone.Tap("Edit amount");
                    lc_Phone.WaitForAlert(10);
                    lc_Phone.Answer("4");
                    // The answer to the amount question replaces the amount rather than adding to
                    // it.
                    lc_Phone.WaitFor(() => lc_Phone.Bill.Items[0].ItemValues.Amount_Unit == 4m, 10, "the amount 4");

                    lc_Phone.SelectRow("fro_CarouselView_Categories", 1);
                    lc_Phone.Tap("Fried cheese");
                    // Fried cheese asks for a side dish first. The chosen dish becomes a row of
                    // its own, which is why Boiled potatoes is still on the bill after the cheese
                    // is deleted.
                    lc_Phone.WaitForPage<WaiterFoodMenuSelectPage>(10);
                    lc_Phone.Tap("Boiled potatoes");
                    lc_Phone.WaitForPage<CustomerFoodMenuPage>(10);
                    lc_Phone.LongPress("Fried cheese");
                    lc_Phone.Tap("Side dishes");
                    lc_Phone.WaitForPage<CustomerFoodMenuSelectPage>(10);
                    Assert.True(lc_Phone.Shows("French fries") && lc_Phone.Shows("Boiled potatoes"));
                    lc_Phone.Back();
                    lc_Phone.LongPress("Fried cheese");
                    lc_Phone.Tap("Detail");
                    lc_Phone.WaitForPage<CustomerFoodMenuItemDetailPage>(10);
                    lc_Phone.Back();
                    // A long press on an item not on the bill goes straight to its detail page.
                    lc_Phone.LongPress("Chicken schnitzel");
                    lc_Phone.WaitForPage<CustomerFoodMenuItemDetailPage>(10);
                    lc_Phone.WaitFor(() => lc_Phone.Shows("Breaded chicken breast fried in oil.") && lc_Phone.Shows("Energy 540 kcal"), 30, "the item's detail");
                    // Tapping the allergen numbers opens the page that spells them out.
                    lc_Phone.Tap("1, 3, 7");
                    lc_Phone.WaitForPage<CustomerFoodMenuAllergensPage>(10);
                    Assert.True(lc_Phone.Shows("1 Cereals with gluten, 3 Eggs, 7 Milk"));
                    lc_Phone.Back();
                    lc_Phone.Back();

                    lc_Phone.LongPress("Fried cheese");
                    lc_Phone.Tap("Delete amount");
                    // Only the cheese row goes; its side dish row stays.
                    lc_Phone.WaitFor(() => !lc_Phone.Bill.Items.Any(i => i.Show_Name == "Fried cheese"), 10, "the cheese deleted");

                    lc_Phone.SelectRow("fro_CarouselView_Categories", 3);
                    lc_Phone.Tap("Lemonade");
                    // An unavailable item is refused by name and the bill is unchanged.
                    Assert.Equal("The item 'Lemonade' is not available.", lc_Phone.AlertMessage());
                    // The names are sorted so the check does not depend on row order.
                    Assert.Equal(new[] { "Boiled potatoes", "Garlic soup" }, lc_Phone.Bill.Items.Select(i => i.Show_Name).OrderBy(n => n));
                }
            }
            finally
            {
                StopServer(lc_Server);
            }
        }

        [Fact]
        public void Menu_ReadOnlyDemo_TapShowsDetail_AddingAndSendingRefused()
        {
            using (TestPhone lc_Phone = TestPhone.StartDemo(UserSettings.enm_DemoMode.Menu_ReadOnly))
            {
                Assert.True(lc_Phone.Shows("www.company.example"));
                lc_Phone.Tap("Demo");
                lc_Phone.WaitForPage<CustomerCompanyInfoPage>(120);
                lc_Phone.WaitFor(() => lc_Phone.Shows("GARVETRA Demo"), 10, "the demo company");
                // The read-only demo offers no waiter call.
                Assert.False(lc_Phone.Shows("Call waiter"));

                lc_Phone.TapTab("eMenu");
                // In this mode a tap opens the item's detail instead of adding it.
                lc_Phone.Tap("Garlic soup");
                lc_Phone.WaitForPage<CustomerFoodMenuItemDetailPage>(10);
                lc_Phone.Back();
                Assert.Empty(lc_Phone.Bill.Items);

                cls_StockCard lc_Soup = lc_Phone.Engine.RunTimeData.StockCardsFeatures.StockCard_Selected;
                // Adding directly through the engine is refused with the same message, so the
                // read-only rule holds below the pages as well.
                ZalvonoException lc_Add = lc_Phone.Engine.RunTimeData.BillFeatures.BillItemAdd(lc_Soup, 1m);
                Assert.False(lc_Add.Result);
                Assert.Equal("Orders can't be sent from a read-only menu.", lc_Add.Message);

                lc_Phone.TapTab("Bill");
                lc_Phone.Tap("Send order");
                Assert.Equal("Orders can't be sent from a read-only menu.", lc_Phone.AlertMessage());
                lc_Phone.TapTab("Payment");
                // The payment tab only explains the read-only mode and offers no Next.
                Assert.True(lc_Phone.Shows("This menu is read only; ask the waiter to order and pay.") && !lc_Phone.Shows("Next"), lc_Phone.Screen);
            }
        }

        [Fact]
        public void Menu_WithOrdersDemo_GuestOrdersOnADemoTable_SendsTipsAndPays()
        {
            using (TestPhone lc_Phone = TestPhone.StartDemo(UserSettings.enm_DemoMode.Menu_WithOrders))
            {
                lc_Phone.Tap("Demo");
                lc_Phone.WaitForPage<CustomerCompanyInfoPage>(120);
                lc_Phone.TapTab("eMenu");
                OpenBill(lc_Phone, "DEMO - Table 1 - 1");
                lc_Phone.Tap("Garlic soup");
                lc_Phone.SelectRow("fro_CarouselView_Categories", 4);
                lc_Phone.Tap("Mineral water");
                lc_Phone.TapTab("Bill");
                SendOrder(lc_Phone);

                lc_Phone.TapTab("Payment");
                lc_Phone.Tap("Next");
                lc_Phone.WaitForPage<CustomerPaymentTipPage>(30);
                // The bill of 5.00 plus the default tip of 2.00 gives the 7.00 shown.
                Assert.True(lc_Phone.Shows("5.00 €") && lc_Phone.Shows("7.00 €"), lc_Phone.Screen);
                lc_Phone.Tap("Next");
                lc_Phone.WaitForPage<CustomerPaymentSelectPage>(10);
                lc_Phone.Tap("Payment card");
                lc_Phone.Tap("Call waiter");
                lc_Phone.Answer("Yes");
                Assert.Equal("Thank you, the waiter will come soon.", lc_Phone.AlertMessage());
                // After the call the guest is taken back to the bill page.
                lc_Phone.WaitForPage<CustomerBillPage>(30);

                WsBillOpen lc_Bill = ServerBill(lc_Phone);
                Assert.Equal(new[] { "Garlic soup", "Mineral water" }, lc_Bill.Items.Select(i => i.Name).OrderBy(n => n));
                Assert.Equal(WsBillOpen.enm_IsUserRequiredPayment.CreditCard, lc_Bill.IsUserRequiredPayment);
                // The 2.00 tip is stored split into a service part and a preparation part.
                Assert.Equal(2.00m, lc_Bill.TipsService + lc_Bill.TipsPreparation);
            }
        }

        [Fact]
        public void Bill_AmountsDeleteNoteSeparatorReorder_SendThenSentItemsStay()
        {
            WebApplication lc_Server = StartServer();
            try
            {
                using (TestPhone lc_Phone = TestPhone.Start())
                {
                    ScanTable(lc_Phone, lc_Server);
                    lc_Phone.TapTab("eMenu");
                    OpenBill(lc_Phone);
                    lc_Phone.Tap("Garlic soup");
                    lc_Phone.Tap("Beef broth");
                    lc_Phone.TapTab("Bill");
                    // 3.20 for the soup plus 2.90 for the broth is 6.10.
                    Assert.True(lc_Phone.Shows("6.10 €"), lc_Phone.Screen);

                    // + and −; a guest goes no lower than 1.
                    lc_Phone.Tap("9");
                    // "9" raises the soup by one, 6.10 + 3.20 = 9.30, and "8" then lowers it back
                    // to 6.10.
                    lc_Phone.WaitFor(() => lc_Phone.Shows("9.30 €"), 10, "the total after +");
                    lc_Phone.Tap("8");
                    lc_Phone.WaitFor(() => lc_Phone.Shows("6.10 €"), 10, "the total after −");
                    lc_Phone.Tap("8");
                    // At amount 1 a further minus is refused.
                    Assert.Equal("The amount can't be negative.", lc_Phone.AlertMessage());

                    // The popup: order note and course separator.
                    lc_Phone.LongPress("Beef broth");
                    lc_Phone.Tap("Order notice");
                    lc_Phone.WaitForPage<BillItemOrderTextPage>(10);
                    lc_Phone.Type("fro_Entry_Specifications", "no salt");
                    lc_Phone.Tap("Save");
                    lc_Phone.WaitForPage<CustomerBillPage>(10);
                    Assert.True(lc_Phone.Shows("no salt"));
                    lc_Phone.LongPress("Garlic soup");
                    lc_Phone.Tap("Course separator");
                    // The separator is checked on the engine's row rather than on screen.
                    lc_Phone.WaitFor(() => lc_Phone.Bill.Items.Single(i => i.Show_Name == "Garlic soup").CourseSeparatorAfter, 10, "the separator");

                    lc_Phone.Tap("swipe: open drawer");
                    lc_Phone.Tap("Reorder items");
                    Assert.True(lc_Phone.Shows("Tap to end reordering."));
                    SfListView lc_List = (SfListView)lc_Phone.Find("fro_ListView_BillItems");
                    // HostDrag(1, 0) moves the second row to the top and reports success.
                    Assert.True(lc_List.HostDrag(1, 0));

                    // The swipe's delete, then the order goes to the kitchen and comes back from the server.
                    lc_Phone.Tap("Tap to end reordering.");
                    // Ending reordering turns dragging off.
                    Assert.Equal(DragStartMode.None, lc_List.DragStartMode);
                    lc_Phone.TapTab("eMenu");
                    lc_Phone.Tap("Garlic soup");
                    lc_Phone.TapTab("Bill");
                    // Here the extra soup makes a third row instead of raising an existing one.
                    Assert.Equal(3, lc_Phone.Bill.Items.Count);
                    // The last "D" belongs to the bottom row, the one just added.
                    Host.Tap(Host.Walk().Last(i => i.Text == "D").Element);
                    lc_Phone.WaitFor(() => lc_Phone.Bill.Items.Count == 2, 10, "the row deleted");

                    SendOrder(lc_Phone);
                    // After sending, every row carries a server ID.
                    Assert.All(lc_Phone.Bill.Items, i => Assert.NotEqual(0, i.IDNum));
                    Assert.Equal("no salt", lc_Phone.Bill.Items.Single(i => i.Show_Name == "Beef broth").PrinterOrderNotice);
                    // The note and the separator survive the trip to the server and back.
                    Assert.True(lc_Phone.Bill.Items.Single(i => i.Show_Name == "Garlic soup").CourseSeparatorAfter);

                    // Sent rows: no delete, no moving; a new row may not go above them; refresh reloads without a question.
                    lc_Phone.Tap("D");
                    Assert.Equal("An item that was already sent can't be deleted. Ask the waiter.", lc_Phone.AlertMessage());
                    lc_Phone.TapTab("eMenu");
                    lc_Phone.Tap("Garlic soup");
                    lc_Phone.TapTab("Bill");
                    lc_Phone.Tap("swipe: open drawer");
                    lc_Phone.Tap("Reorder items");
                    // Dragging fails both ways: the unsent row cannot move above the sent rows,
                    // and a sent row cannot move.
                    Assert.False(lc_List.HostDrag(0, 2));
                    Assert.False(lc_List.HostDrag(2, 0));
                    lc_Phone.Tap("Tap to end reordering.");
                    lc_Phone.Tap("swipe: open drawer");
                    lc_Phone.Tap("Refresh");
                    Assert.Equal("The bill has unsent items that will be lost. Do you want to refresh it?", lc_Phone.WaitForAlert(10).Message);
                    lc_Phone.Answer("Yes");
                    // Confirming the refresh loses the unsent row: the two sent rows come back and
                    // none is left to send.
                    lc_Phone.WaitFor(() => lc_Phone.Bill.Items.Count == 2 && lc_Phone.Bill.GetCountItemsNeedToSend() == 0, 30, "the bill from the server");
                }
            }
            finally
            {
                StopServer(lc_Server);
            }
        }

        [Fact]
        public void Pay_TipAndPaymentType_SetOnTheService_GuestBackOnTheBill()
        {
            WebApplication lc_Server = StartServer();
            try
            {
                using (TestPhone lc_Phone = TestPhone.Start())
                {
                    ScanTable(lc_Phone, lc_Server);
                    lc_Phone.TapTab("Payment");
                    // An empty bill gets a notice and no Next.
                    Assert.True(lc_Phone.Shows("Your bill has no items yet.") && !lc_Phone.Shows("Next"));

                    lc_Phone.TapTab("eMenu");
                    OpenBill(lc_Phone);
                    lc_Phone.Tap("Garlic soup");
                    lc_Phone.Tap("Beef broth");
                    lc_Phone.TapTab("Payment");
                    lc_Phone.Tap("Next");
                    // Payment is refused until every item has been sent.
                    Assert.Equal("The bill has unsent items. Send them first.", lc_Phone.AlertMessage());

                    lc_Phone.TapTab("Bill");
                    SendOrder(lc_Phone);
                    lc_Phone.TapTab("Payment");
                    lc_Phone.Tap("Next");
                    lc_Phone.WaitForPage<CustomerPaymentTipPage>(30);

                    // The service's tips setting (TipsMedium): the slider at 35, 1.90 € on 6.10 €; then the guest moves it.
                    Assert.Equal("35", Host.Walk().Single(i => i.Kind == "slider").Text);
                    // 6.10 plus the 1.90 tip is 8.00.
                    Assert.True(lc_Phone.Shows("1.90 €") && lc_Phone.Shows("8.00 €"), lc_Phone.Screen);
                    lc_Phone.Type("fro_Slider_Tip", "50");
                    // At 50 the tip is 3.40 and the total 6.10 + 3.40 = 9.50.
                    Assert.True(lc_Phone.Shows("3.40 €") && lc_Phone.Shows("9.50 €"), lc_Phone.Screen);
                    lc_Phone.Tap("Next");
                    lc_Phone.WaitForPage<CustomerPaymentSelectPage>(10);
                    Assert.True(lc_Phone.Shows("9.50 €"));

                    lc_Phone.Tap("Payment card");
                    lc_Phone.Tap("Call waiter");
                    // The question names paying, unlike the plain waiter call.
                    Assert.Equal("Do you want to call the waiter to pay?", lc_Phone.WaitForAlert(10).Message);
                    lc_Phone.Answer("Yes");
                    Assert.Equal("Thank you, the waiter will come soon.", lc_Phone.AlertMessage());
                    lc_Phone.WaitForPage<CustomerBillPage>(30);

                    WsBillOpen lc_Bill = ServerBill(lc_Phone);
                    Assert.Equal(WsBillOpen.enm_IsUserRequiredPayment.CreditCard, lc_Bill.IsUserRequiredPayment);
                    // The 3.40 tip is stored split in halves: 1.70 for service and 1.70 for
                    // preparation.
                    Assert.Equal(1.70m, lc_Bill.TipsService);
                    Assert.Equal(1.70m, lc_Bill.TipsPreparation);
                }
            }
            finally
            {
                StopServer(lc_Server);
            }
        }

        [Fact]
        public void Pay_ServiceWithoutTips_SkipsTheTipPage()
        {
            string lc_Seed = Path.Combine(Path.GetTempPath(), "garvetra-seed-" + Guid.NewGuid().ToString("N") + ".json");
            using (StreamReader lc_Reader = new StreamReader(typeof(OBERONServerSeed).Assembly.GetManifestResourceStream("OBERONServerSeed.json")))
            {
                // Replace changes every quoted "TipsMedium" in the seed to "None".
                File.WriteAllText(lc_Seed, lc_Reader.ReadToEnd().Replace("\"TipsMedium\"", "\"None\""));
            }
            WebApplication lc_Server = StartServer(lc_Seed);
            try
            {
                using (TestPhone lc_Phone = TestPhone.Start())
                {
                    ScanTable(lc_Phone, lc_Server);
                    lc_Phone.TapTab("eMenu");
                    OpenBill(lc_Phone);
                    lc_Phone.Tap("Garlic soup");
                    lc_Phone.TapTab("Bill");
                    SendOrder(lc_Phone);
                    lc_Phone.TapTab("Payment");
                    lc_Phone.Tap("Next");
                    // With tips off, Next goes straight to the payment choice, and the total stays
                    // at the soup's 3.20.
                    lc_Phone.WaitForPage<CustomerPaymentSelectPage>(30);
                    Assert.True(lc_Phone.Shows("3.20 €"));
                }
            }
            finally
            {
                StopServer(lc_Server);
                // The seed file is deleted only after the server built from it has stopped.
                File.Delete(lc_Seed);
            }
        }
    }
}
