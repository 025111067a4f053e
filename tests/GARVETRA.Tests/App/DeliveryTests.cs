/*
 * Drives the delivery side of the app through a test phone, either in the delivery demo mode set
 * up through preferences or against a server built from a patched copy of the embedded seed. The
 * server helper writes that seed to a temporary file, starts the server on a free local port and
 * later stops it and deletes the file, so each server test pairs StartServer with StopServer in
 * finally. The checkout tests scan an encrypted delivery code, add items, pick a rate and work
 * through the person data page one refusal at a time before sending. ServerBill then reads the
 * order back through the app's own client. The last test calls the hours check directly with
 * settings built around the present time, and several assertions are skipped late in the evening
 * because they depend on the clock.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GARVETRA.AppEngine.AppConfiguration;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;
using GARVETRA.UI.DeliveryPages.Bill;
using GARVETRA.UI.DeliveryPages.CompanyInfo;
using GARVETRA.UI.NavigationPages;
using Microsoft.AspNetCore.Builder;
using OBERONServer;
using Solletia.Basic.Exceptions;
using Solletia.Basic.Security;
using Xamarin.Forms;
using Xunit;
using WsBillOpen = OBERONCashRegisterService.BillOpen;

namespace GARVETRA.Tests.App
{
    /// <summary>
    /// The delivery jobs — company info and opening hours, order info, ordering and the checkout (delivery rate,
    /// preview, person data, payment, sending the order) — in the demo mode Menu_FoodDelivery and against the server
    /// stand-in in that mode (hosted here on 127.0.0.1, a free port).
    /// </summary>
    [Collection(TestPhone.Collection)]
    public class DeliveryTests
    {
        #region ' Helpers '

        /// <summary>The server in delivery mode; its seed's hours: open 00:00 - 23:30, orders from 00:00, delivery 30 min.</summary>
        static WebApplication StartServer(out string u_SeedPath)
        {
            // A new GUID in "N" form names the file, so each call writes its own seed and parallel
            // or repeated runs do not overwrite one another.
            u_SeedPath = Path.Combine(Path.GetTempPath(), "garvetra-seed-" + Guid.NewGuid().ToString("N") + ".json");
            // The seed is read from a resource embedded in the seed type's assembly; disposing the
            // reader also disposes the resource stream.
            using (StreamReader lc_Reader = new StreamReader(typeof(OBERONServerSeed).Assembly.GetManifestResourceStream("OBERONServerSeed.json")))
            {
                // Each Replace matches the exact JSON text, spacing included, and does nothing if
                // the text differs; the hours then stay as seeded and the hour assertions in
                // ScanDeliveryCode fail. The expected "orders until 23:00" is closing time 23:30
                // less the 30-minute delivery time, just as the demo's 23:09 is 23:59 less 50
                // minutes.
                File.WriteAllText(u_SeedPath, lc_Reader.ReadToEnd()
                    .Replace("\"eMenu_FoodDelivery_OpenHours_From\": \"10:00\"", "\"eMenu_FoodDelivery_OpenHours_From\": \"00:00\"")
                    .Replace("\"eMenu_FoodDelivery_OpenHours_To\": \"22:00\"", "\"eMenu_FoodDelivery_OpenHours_To\": \"23:30\"")
                    .Replace("\"eMenu_FoodDelivery_OrderFrom\": \"10:30\"", "\"eMenu_FoodDelivery_OrderFrom\": \"00:00\"")
                    .Replace("\"eMenu_FoodDelivery_TimeMin\": 45", "\"eMenu_FoodDelivery_TimeMin\": 30"));
            }
            // Port 0 lets the operating system choose a free port. Later code reads the real
            // address from Urls, and the last argument selects the delivery mode.
            WebApplication lc_Server = OBERONServerHost.Build("http://127.0.0.1:0", u_SeedPath, "Menu_FoodDelivery");
            // Starting on a pool thread and blocking with GetAwaiter().GetResult() keeps the await
            // off the caller's context. It also rethrows a failed start's own exception rather
            // than an AggregateException.
            Task.Run(() => lc_Server.StartAsync()).GetAwaiter().GetResult();
            return lc_Server;
        }

        static void StopServer(WebApplication u_Server, string u_SeedPath)
        {
            // The server is stopped before it is disposed, with the same blocking pattern as the
            // start.
            Task.Run(async () => { await u_Server.StopAsync(); await u_Server.DisposeAsync(); }).GetAwaiter().GetResult();
            // The seed file is deleted only after the server is disposed, because the server was
            // built from this path.
            File.Delete(u_SeedPath);
        }

        /// <summary>The delivery guest's code (no table), then the company info of the delivery mode.</summary>
        static void ScanDeliveryCode(TestPhone u_Phone, WebApplication u_Server)
        {
            u_Phone.Tap("Scan QR code");
            // This is the guest code with Z=Delivery and no T= part. Its IP part is host:port from
            // the server's first URL, and the text is encrypted with AES under the "WebService"
            // key. The code is presented after the tap, and Settle lets the app handle it.
            ZXing.Mobile.MobileBarcodeScanner.Present(Crypto.EncryptText("Type=8|S=0|IP=" + new Uri(u_Server.Urls.First()).Authority + "|U=guest|Z=Delivery|", "WebService", Crypto.PDSAEncryptionTypes.AES));
            u_Phone.Settle();
            u_Phone.WaitForPage<DeliveryCompanyInfoPage>(90);
            // The hours shown are the ones the patched seed sets.
            u_Phone.WaitFor(() => u_Phone.Shows("Open hours:  00:00 - 23:30 (orders until 23:00)"), 30, "the opening hours");
        }

        /// <summary>Taps menu items (first page of the menu: soups) and waits until the bill holds them.</summary>
        static void Order(TestPhone u_Phone, params string[] u_Items)
        {
            u_Phone.TapTab("eMenu");
            foreach (string ls_Item in u_Items)
            {
                // The wait compares the sum of unit amounts rather than the row count. Tapping an
                // item already on the bill raises its row's amount, so a new row and a repeated
                // item both raise the sum by exactly 1.
                decimal lc_Amount = u_Phone.Bill.Items.Sum(i => i.ItemValues.Amount_Unit);
                u_Phone.Tap(ls_Item);
                // Each tap is waited out before the next item's baseline is read, so a late change
                // cannot be counted twice.
                u_Phone.WaitFor(() => u_Phone.Bill.Items.Sum(i => i.ItemValues.Amount_Unit) == lc_Amount + 1, 10, ls_Item + " on the bill");
            }
        }

        /// <summary>Payment tab, Next: the delivery rates.</summary>
        static void Checkout(TestPhone u_Phone)
        {
            u_Phone.TapTab("Payment");
            u_Phone.Tap("Next");
            u_Phone.WaitForPage<DeliveryRateSelectPage>(30);
        }

        /// <summary>Next on the person data page: its refusal.</summary>
        static string PersonDataNext(TestPhone u_Phone)
        {
            u_Phone.Tap("Next");
            // The refusal arrives as an alert, and the page type check proves the guest stayed on
            // the person data page.
            string lc_Message = u_Phone.AlertMessage();
            Assert.IsType<DeliveryPaymentPersonDataPage>(u_Phone.Page);
            return lc_Message;
        }

        static void SetTime(TestPhone u_Phone, TimeSpan u_Time)
        {
            // The first TimePicker in the tree gets its text in hh:mm form, with the backslash
            // escaping the colon in the TimeSpan format; 23:45 becomes "23:45".
            Host.SetText(Host.Walk().First(i => i.Element is TimePicker).Element, u_Time.ToString(@"hh\:mm"));
            u_Phone.Settle();
        }

        static WsBillOpen ServerBill(TestPhone u_Phone, long u_IDNum)
        {
            WsBillOpen lc_Bill = null;
            // GetBillOpen fills the bill through ref and reports success in the returned
            // exception's Result. It runs on a pool thread while Host.RunUntil keeps the phone
            // running, and the 60-second limit turns a hang into a failed assertion.
            Task<ZalvonoException> lc_Task = Task.Run(() => u_Phone.Engine.WebServiceClient.GetBillOpen(u_IDNum, ref lc_Bill));
            Assert.True(Host.RunUntil(() => lc_Task.IsCompleted, TimeSpan.FromSeconds(60)));
            Assert.True(lc_Task.Result.Result, lc_Task.Result.Message);
            return lc_Bill;
        }

        #endregion

        [Fact]
        public void CompanyInfo_Demo_HoursDeliveryTime_OrderInfoOfAnEarlierOrder_BackLogsOut()
        {
            // The phone sent an order yesterday (its saved delivery data).
            DateTime lc_Yesterday = DateTime.Today.AddDays(-1);
            // These preferences put the phone in the delivery demo with a last order sent
            // yesterday at 12:00 and delivered at 13:00. The times are stored as DateTime.ToBinary
            // values written in invariant culture.
            using (TestPhone lc_Phone = TestPhone.Start(new Dictionary<string, string>
            {
                ["UserSettings.DemoMode"] = ((int)UserSettings.enm_DemoMode.Menu_FoodDelivery).ToString(),
                ["UserSettings.WebServiceMode"] = ((int)AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_FoodDelivery).ToString(),
                ["UserSettings.CustomerDeliveryData.LastOrderIDNum"] = "7",
                ["UserSettings.CustomerDeliveryData.LastOrderPriceWithVAT"] = "7.50",
                ["UserSettings.CustomerDeliveryData.LastOrderDateTimeSend"] = lc_Yesterday.AddHours(12).ToBinary().ToString(CultureInfo.InvariantCulture),
                ["UserSettings.CustomerDeliveryData.LastOrderDateTimeDelivery"] = lc_Yesterday.AddHours(13).ToBinary().ToString(CultureInfo.InvariantCulture),
            }))
            {
                lc_Phone.Tap("Demo");
                lc_Phone.WaitForPage<DeliveryCompanyInfoPage>(120);
                lc_Phone.WaitFor(() => lc_Phone.Shows("Open hours:  00:00 - 23:59 (orders until 23:09)") && lc_Phone.Shows("GARVETRA Demo"), 30, "the demo's opening hours");
                // From 23:59, the demo's closing time, on, the delivery time line is not checked.
                if (DateTime.Now.TimeOfDay < new TimeSpan(23, 59, 0))
                {
                    lc_Phone.WaitFor(() => lc_Phone.Shows("Delivery time:   50 min."), 30, "the delivery time");
                }

                lc_Phone.Tap("Order info");
                lc_Phone.WaitForPage<DeliveryOrderInfoPage>(10);
                // The order info page shows the saved send time as "dd.MM. HH:mm".
                lc_Phone.WaitFor(() => lc_Phone.Shows(lc_Yesterday.AddHours(12).ToString("dd.MM. HH:mm")), 10, "the last order");
                // For yesterday's order the page shows the price but not the delivery time or a
                // work state.
                Assert.True(lc_Phone.Shows("7.50 €") && !lc_Phone.Shows("13:00") && !lc_Phone.Shows("Work state"), lc_Phone.Screen);

                lc_Phone.Back();
                lc_Phone.WaitForPage<DeliveryCompanyInfoPage>(10);
                // The "O" button logs out: the engine is no longer logged in and the bill is
                // emptied.
                lc_Phone.Tap("O");
                lc_Phone.WaitForPage<CustomerScanQRCodePage>(10);
                Assert.False(lc_Phone.Engine.IsLogin);
                Assert.True(lc_Phone.Bill.IsEmpty);
            }
        }

        [Fact]
        public void Checkout_Server_RatePersonDataCard_OrderReachesServiceAndOrderInfo()
        {
            WebApplication lc_Server = StartServer(out string lc_Seed);
            try
            {
                using (TestPhone lc_Phone = TestPhone.Start())
                {
                    ScanDeliveryCode(lc_Phone, lc_Server);
                    // The delivery time is checked only before 23:30, the patched closing time.
                    if (DateTime.Now.TimeOfDay < new TimeSpan(23, 30, 0))
                    {
                        lc_Phone.WaitFor(() => lc_Phone.Shows("Delivery time:   30 min."), 30, "the delivery time");
                    }
                    // Before the order is sent the bill has no server ID.
                    Assert.Equal(0, lc_Phone.Bill.IDNum);

                    // 12.20: over the zone's minimum (10), under its free delivery (15): the delivery item is added.
                    Order(lc_Phone, "Garlic soup", "Garlic soup", "Beef broth", "Beef broth");
                    Checkout(lc_Phone);
                    lc_Phone.Tap("Villages up to 10 km");
                    lc_Phone.WaitForPage<DeliveryPreviewBillPage>(10);
                    // Each soup costs 3.20 and each broth 2.90, so 2 × 3.20 + 2 × 2.90 = 12.20.
                    // Adding the 2.00 delivery item gives the 14.20 shown.
                    lc_Phone.WaitFor(() => lc_Phone.Shows("14.20 €"), 10, "the total with delivery");
                    Assert.True(lc_Phone.Shows("Villages up to 10 km") && lc_Phone.Shows("Beef broth"), lc_Phone.Screen);

                    lc_Phone.Tap("Next");
                    lc_Phone.WaitForPage<DeliveryPaymentPersonDataPage>(10);
                    // The page refuses in a fixed order: the agreement checkbox, then name, phone
                    // and address, each checked only after the one before passes.
                    Assert.Equal("Confirm the agreement to the processing of personal data.", PersonDataNext(lc_Phone));
                    Host.Tap(Host.Walk().First(i => i.Element is CheckBox).Element);
                    Assert.Equal("Enter your name.", PersonDataNext(lc_Phone));
                    lc_Phone.Type("Name", "Jana Horvathova");
                    Assert.Equal("Enter your phone number.", PersonDataNext(lc_Phone));
                    lc_Phone.Type("Phone", "+421 900 111 222");
                    Assert.Equal("Enter the delivery address.", PersonDataNext(lc_Phone));
                    lc_Phone.Type("Address", "Main street 5, Villagetown");
                    lc_Phone.Type("Notice", "Ring twice");

                    // 23:45 lies after the patched closing time of 23:30.
                    SetTime(lc_Phone, new TimeSpan(23, 45, 0));
                    string lc_Refusal = PersonDataNext(lc_Phone);
                    // After 22:50 a delivery 40 minutes ahead would reach past 23:30, so no time
                    // today can pass and the test ends here.
                    if (DateTime.Now.TimeOfDay > new TimeSpan(22, 50, 0))
                    {
                        // Late in the evening the hours refuse any time today (by one rule or another): the refusal is all.
                        return;
                    }
                    Assert.Equal("The selected time is outside the open hours.", lc_Refusal);
                    // Forty minutes ahead is past the 30-minute minimum and, up to 22:50, no later
                    // than closing: for example 22:50 + 0:40 = 23:30.
                    TimeSpan lc_Delivery = DateTime.Now.AddMinutes(40).TimeOfDay;
                    SetTime(lc_Phone, lc_Delivery);
                    lc_Phone.Tap("Next");
                    lc_Phone.WaitForPage<DeliveryPaymentSelectPage>(10);
                    Assert.True(lc_Phone.Shows("Jana Horvathova") && lc_Phone.Shows("14.20 €"), lc_Phone.Screen);

                    lc_Phone.Tap("Payment card");
                    lc_Phone.Tap("Send order");
                    Assert.Equal("Do you want to send the order?", lc_Phone.WaitForAlert(10).Message);
                    lc_Phone.Answer("Yes");
                    Assert.Equal("The order was sent.", lc_Phone.AlertMessage());
                    lc_Phone.WaitForPage<DeliveryOrderInfoPage>(30);
                    lc_Phone.WaitFor(() => lc_Phone.Shows("Waiting to confirm"), 10, "the order's state");
                    Assert.True(lc_Phone.Shows("14.20 €") && lc_Phone.Shows(lc_Delivery.ToString(@"hh\:mm")), lc_Phone.Screen);

                    // The service has the order with the guest's data, the payment and the delivery item.
                    long lc_IDNum = lc_Phone.Bill.IDNum;
                    // Sending gave the bill a server ID, which is then used to read it back.
                    Assert.NotEqual(0, lc_IDNum);
                    WsBillOpen lc_Bill = ServerBill(lc_Phone, lc_IDNum);
                    Assert.Equal("Jana Horvathova", lc_Bill.BusinessPartner_Name);
                    Assert.Equal("+421 900 111 222", lc_Bill.BusinessPartner_Phone);
                    // The typed address "street, city" arrives split at the comma into street and
                    // city.
                    Assert.Equal("Main street 5", lc_Bill.BusinessPartner_Street);
                    Assert.Equal("Villagetown", lc_Bill.BusinessPartner_City);
                    Assert.Equal("Ring twice", lc_Bill.Notice);
                    Assert.Equal(WsBillOpen.enm_IsUserRequiredPayment.CreditCard, lc_Bill.IsUserRequiredPayment);
                    Assert.Contains(lc_Delivery.ToString(@"hh\:mm"), lc_Bill.DateTime_Delivery);
                    // The chosen rate is a third item with the cash register code DELIVERY, and
                    // the three items add up to the 14.20 shown.
                    Assert.Equal(new[] { "Garlic soup", "Beef broth", "Villages up to 10 km" }, lc_Bill.Items.Select(i => i.Name));
                    Assert.Equal("DELIVERY", lc_Bill.Items[2].CashRegisterCode);
                    Assert.Equal(14.20m, lc_Bill.Items.Sum(i => i.PriceWithVAT));

                    // The guest's data and the order are kept on the phone: the next guest session shows the order from them.
                    Assert.Equal("Main street 5, Villagetown", Xamarin.Essentials.Preferences.Get("UserSettings.CustomerDeliveryData.Address", ""));
                    // The saved last order ID is the one the server gave, and the next session's
                    // order info reads the order from it.
                    Assert.Equal(lc_IDNum, Xamarin.Essentials.Preferences.Get("UserSettings.CustomerDeliveryData.LastOrderIDNum", 0L));
                    lc_Phone.Back();
                    lc_Phone.WaitForPage<DeliveryCompanyInfoPage>(10);
                    lc_Phone.Tap("O");
                    lc_Phone.WaitForPage<CustomerScanQRCodePage>(10);
                    ScanDeliveryCode(lc_Phone, lc_Server);
                    // After the new scan the bill is empty again, yet order info still finds the
                    // saved order.
                    Assert.Equal(0, lc_Phone.Bill.IDNum);
                    lc_Phone.Tap("Order info");
                    lc_Phone.WaitForPage<DeliveryOrderInfoPage>(10);
                    lc_Phone.WaitFor(() => lc_Phone.Shows("On delivery"), 10, "the saved order");
                    Assert.True(lc_Phone.Shows("14.20 €") && lc_Phone.Shows(lc_Delivery.ToString(@"hh\:mm")), lc_Phone.Screen);
                }
            }
            finally
            {
                StopServer(lc_Server, lc_Seed);
            }
        }

        [Fact]
        public void DeliveryRate_MinimumRefused_PickUpWithoutMinimumOrAddress_FreeFromHasNoDeliveryItem()
        {
            WebApplication lc_Server = StartServer(out string lc_Seed);
            try
            {
                using (TestPhone lc_Phone = TestPhone.Start())
                {
                    ScanDeliveryCode(lc_Phone, lc_Server);
                    Order(lc_Phone, "Garlic soup");
                    Checkout(lc_Phone);
                    lc_Phone.Tap("Villages up to 10 km");
                    // One soup at 3.20 is under the rate's minimum of 10, so the rate is refused
                    // and the guest stays on the rate page.
                    Assert.Equal("The minimal order price for this delivery rate is 10 €.", lc_Phone.AlertMessage());
                    Assert.IsType<DeliveryRateSelectPage>(lc_Phone.Page);

                    // Pick-up has no minimum: the total stays 3.20, the bill is marked as pick-up
                    // and the person data page asks for no address.
                    lc_Phone.Tap("Pick up in the bistro");
                    lc_Phone.WaitForPage<DeliveryPreviewBillPage>(10);
                    lc_Phone.WaitFor(() => lc_Phone.Shows("3.20 €"), 10, "the total");
                    Assert.True(lc_Phone.Bill.Delivery_IsPickUp);
                    lc_Phone.Tap("Next");
                    lc_Phone.WaitForPage<DeliveryPaymentPersonDataPage>(10);
                    Assert.True(lc_Phone.Shows("Phone") && !lc_Phone.Shows("Address"), lc_Phone.Screen);

                    // Back to the menu: 15.70 reaches the zone's free delivery (15).
                    lc_Phone.Back();
                    lc_Phone.Back();
                    lc_Phone.Back();
                    // The three Backs leave the person data, preview and rate pages, in that
                    // order.
                    lc_Phone.WaitForPage<DeliveryPaymentWelcomePage>(10);
                    // The bill already holds one soup, so it grows to 4 × 3.20 + 2.90 = 15.70,
                    // which reaches the free delivery amount of 15.
                    Order(lc_Phone, "Garlic soup", "Garlic soup", "Garlic soup", "Beef broth");
                    Checkout(lc_Phone);
                    lc_Phone.Tap("Villages up to 10 km");
                    lc_Phone.WaitForPage<DeliveryPreviewBillPage>(10);
                    lc_Phone.WaitFor(() => lc_Phone.Shows("15.70 €"), 10, "the total without delivery");
                    Assert.False(lc_Phone.Bill.Delivery_IsPickUp);
                    // No delivery item is added. Repeated items raise their rows, so only two rows
                    // remain, and choosing a rate clears the pick-up mark.
                    Assert.Equal(new[] { "Garlic soup", "Beef broth" }, lc_Phone.Bill.Items.Select(i => i.ItemValues.Name));
                }
            }
            finally
            {
                StopServer(lc_Server, lc_Seed);
            }
        }

        [Fact]
        public void OrderDeliveryHoursValidate_EachRuleRefusesWithItsMessage()
        {
            using (TestPhone lc_Phone = TestPhone.Start())
            {
                // Hours around the present moment (the rules only compare times of the day).
                TimeSpan lc_Now = DateTime.Now.TimeOfDay;
                TimeSpan lc_Hour = TimeSpan.FromHours(1);
                Func<cls_DeliverySettings> lc_Open = () => new cls_DeliverySettings()
                {
                    IsTodayOpen = true,
                    OpenHoursFrom = lc_Now - 2 * lc_Hour,
                    OpenHoursTo = lc_Now + 3 * lc_Hour,
                    OrderFrom = lc_Now - lc_Hour,
                    DeliveryTimeMin = 60,
                };
                Func<cls_DeliverySettings, TimeSpan, string> lc_Validate = (u_Settings, u_Time) =>
                {
                    ZalvonoException lc_Result = u_Settings.OrderDeliveryHoursValidate(lc_Phone.Engine, u_Time);
                    return lc_Result.Result ? "OK" : lc_Result.Message;
                };

                // now+1.5h is inside the hours and at least 60 minutes away, so it passes.
                Assert.Equal("OK", lc_Validate(lc_Open(), lc_Now + 1.5 * lc_Hour));
                Assert.Equal("The selected time is outside the open hours.", lc_Validate(lc_Open(), lc_Now + 4 * lc_Hour));
                // A time 10 minutes in the past is under the 60-minute delivery time from now.
                Assert.Equal("The order can't be delivered at the selected time.", lc_Validate(lc_Open(), lc_Now - TimeSpan.FromMinutes(10)));

                cls_DeliverySettings lc_Settings = lc_Open();
                lc_Settings.OpenHoursTo = lc_Now + TimeSpan.FromMinutes(30);
                // Closing 30 minutes from now is sooner than the 60-minute delivery time, so even
                // the closing time itself is refused.
                Assert.Equal("The time for delivery orders today has expired.", lc_Validate(lc_Settings, lc_Settings.OpenHoursTo));
                lc_Settings.OpenHoursTo = lc_Now - TimeSpan.FromMinutes(1);
                // Closing a minute ago makes any time fail with the closed message.
                Assert.Equal("Delivery is closed now.", lc_Validate(lc_Settings, lc_Now + lc_Hour));
                lc_Settings = lc_Open();
                lc_Settings.OrderFrom = lc_Now + TimeSpan.FromMinutes(30);
                // An order start 30 minutes from now is refused although the chosen time lies
                // inside the hours.
                Assert.Equal("The opening time is not valid.", lc_Validate(lc_Settings, lc_Now + 1.5 * lc_Hour));
                lc_Settings = lc_Open();
                lc_Settings.IsTodayOpen = false;
                Assert.Equal("We are closed now.", lc_Validate(lc_Settings, lc_Now + 1.5 * lc_Hour));
                // With every hour left at its default, the settings themselves are refused.
                Assert.Equal("The delivery settings are not valid.", lc_Validate(new cls_DeliverySettings() { IsTodayOpen = true }, lc_Now + lc_Hour));
            }
        }
    }
}
