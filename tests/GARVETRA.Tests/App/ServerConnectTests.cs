/*
 * Drives the app end to end against a locally hosted OBERON server. Each test starts the server
 * and a phone, then taps and types through the web-service settings page to connect. It then
 * checks the engine's client, configuration and stored preferences, or works bills through
 * BillFeatures. StartServer, Address and StopServer bracket every test, with the stop in a finally
 * so the server is shut down even when an assertion fails. Engine calls go through Run so they
 * leave the UI thread while the phone keeps running. All tests share the TestPhone collection, so
 * xUnit does not run them in parallel with others in it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using GARVETRA.AppEngine.AppConfiguration;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;
using GARVETRA.AppEngine.Communication;
using GARVETRA.UI.NavigationPages;
using GARVETRA.UI.SettingPages;
using Microsoft.AspNetCore.Builder;
using OBERONServer;
using Solletia.Basic.Exceptions;
using Solletia.Basic.Security;
using Xamarin.Forms;
using Xunit;

namespace GARVETRA.Tests.App
{
    /// <summary>
    /// The app's real client (WebServiceClientOBERON) against the OBERON server stand-in, hosted here on
    /// 127.0.0.1 at a free port, reached the way a user reaches it: the web-service settings page and its login QR code.
    /// </summary>
    [Collection(TestPhone.Collection)]
    public class ServerConnectTests
    {
        /// <summary>A waiter login code as the OBERON server prints it: its parameters, AES with the app's key.</summary>
        static string WaiterCode(string u_Address) => Crypto.EncryptText("Type=9|S=0|IP=" + u_Address + "|U=garvetra|P=garvetra|", "WebService", Crypto.PDSAEncryptionTypes.AES);

        /// <summary>
        /// Port 0 in the default URL lets the operating system pick a free port, and Address reads
        /// the bound one back after the start. The start runs inside Task.Run and is waited on
        /// synchronously, so its awaits continue on pool threads rather than on any synchronization
        /// context the calling thread carries.
        /// </summary>
        static WebApplication StartServer(string u_Url = "http://127.0.0.1:0", string u_Mode = null)
        {
            WebApplication lc_Server = OBERONServerHost.Build(u_Url, null, u_Mode);
            Task.Run(() => lc_Server.StartAsync()).GetAwaiter().GetResult();
            return lc_Server;
        }

        /// <summary>
        /// Stops and then disposes the host, in that order, on a pool thread for the same reason as
        /// StartServer.
        /// </summary>
        static void StopServer(WebApplication u_Server)
        {
            Task.Run(async () => { await u_Server.StopAsync(); await u_Server.DisposeAsync(); }).GetAwaiter().GetResult();
        }

        static string Address(WebApplication u_Server) => new Uri(u_Server.Urls.First()).Authority;

        /// <summary>Start page → settings → web service (the user's way to the page).</summary>
        static void OpenWebServiceSettings(TestPhone u_Phone)
        {
            u_Phone.Tap("s");
            u_Phone.Tap("Web service");
            // Fails the test at once if the taps did not land on the settings page, instead of
            // failing later on a missing field.
            Assert.IsType<WebServiceSettingsPage>(u_Phone.Page);
        }

        static void TypeSettings(TestPhone u_Phone, string u_Address, string u_User, string u_Password)
        {
            // Fields are found by their labels. Nothing is checked here, so a wrong value only
            // shows when Connect is tapped.
            u_Phone.Type("Web service address", u_Address);
            u_Phone.Type("User name", u_User);
            u_Phone.Type("Password", u_Password);
        }

        /// <summary>An engine call made off the UI thread, as the app's view models make it, while the phone runs.</summary>
        static T Run<T>(Func<T> u_Work)
        {
            Task<T> lc_Task = Task.Run(u_Work);
            // Blocking the test thread on the task would leave the phone idle, so RunUntil keeps
            // it running until the task completes or 60 seconds pass. A timeout fails this
            // assertion.
            Assert.True(Host.RunUntil(() => lc_Task.IsCompleted, TimeSpan.FromSeconds(60)), "the engine call timed out");
            // If the work threw, Result rethrows its exception wrapped in an AggregateException.
            return lc_Task.Result;
        }

        [Fact]
        public void Connect_BySettings_LogsInWithRealClient_WrongPasswordRefused()
        {
            WebApplication lc_Server = StartServer();
            try
            {
                using (TestPhone lc_Phone = TestPhone.Start())
                {
                    string lc_Address = Address(lc_Server);
                    OpenWebServiceSettings(lc_Phone);
                    // The password is wrong on purpose: the first connect must be refused with an
                    // alert and leave no app data loaded.
                    TypeSettings(lc_Phone, lc_Address, "garvetra", "wrong");
                    lc_Phone.Tap("Connect");
                    // The long limit covers a full connect round trip over HTTP to the server.
                    HostAlert lc_Alert = lc_Phone.WaitForAlert(90);
                    Assert.Equal("Connect to web service", lc_Alert.Title);
                    // Answer taps OK, and its return value is compared with the refusal message.
                    Assert.Equal("Wrong user name or password.", lc_Phone.Answer("OK"));
                    Assert.False(lc_Phone.Engine.IsAppDataLoad);

                    // Only the password is typed again. The address and user name from the first
                    // attempt stay on the page and are reused.
                    lc_Phone.Type("Password", "garvetra");
                    lc_Phone.Tap("Connect");
                    lc_Phone.WaitForPage<WaiterLoginPage>(90);

                    // SSL off: plain HTTP to the address typed, the generated client's own addresses unused.
                    WebServiceClientOBERON lc_Client = Assert.IsType<WebServiceClientOBERON>(lc_Phone.Engine.WebServiceClient);
                    Assert.Equal(new Uri("http://" + lc_Address + "/data"), lc_Client.WebServiceClientBase.Endpoint.Address.Uri);
                    Assert.IsType<BasicHttpBinding>(lc_Client.WebServiceClientBase.Endpoint.Binding);
                    // The mode and company name are set by the connect. The preference check shows
                    // that the typed address was stored under WebServiceSettings.IPAddress.
                    Assert.Equal(AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.MobileWaiter, lc_Phone.Engine.AppConfigurationGARVETRA.CashRegisterWebServiceMode);
                    Assert.Equal("Bistro Garvetra", lc_Phone.Engine.RunTimeData.CompanyInfo.Name);
                    Assert.Equal(lc_Address, Xamarin.Essentials.Preferences.Get("WebServiceSettings.IPAddress", string.Empty));
                    Assert.Equal(UserSettings.enm_DemoMode.DemoDisabled, lc_Phone.Engine.AppConfigurationGARVETRA.UserSettings.DemoMode);
                }
            }
            finally
            {
                StopServer(lc_Server);
            }
        }

        [Fact]
        public void Bill_OpenAddSendReadRegister_ThroughBillFeatures()
        {
            WebApplication lc_Server = StartServer();
            try
            {
                using (TestPhone lc_Phone = TestPhone.Start())
                {
                    OpenWebServiceSettings(lc_Phone);
                    TypeSettings(lc_Phone, Address(lc_Server), "garvetra", "garvetra");
                    lc_Phone.Tap("Connect");
                    lc_Phone.WaitForPage<WaiterLoginPage>(90);
                    // LoginWaiter enters the PIN and returns text that must mention the licence.
                    // Both engine flags must be set before any bill call is made.
                    Assert.Contains("Licencia", lc_Phone.LoginWaiter("1111"));
                    Assert.True(lc_Phone.Engine.IsLogin && lc_Phone.Engine.IsAppDataLoad);

                    BillFeatures lc_Bill = lc_Phone.Engine.RunTimeData.BillFeatures;
                    // BillNew goes through Run because it talks to the server. The new bill
                    // becomes BillOpen, with a nonzero IDNum and the table's name.
                    ZalvonoException lc_Result = Run(() => lc_Bill.BillNew(1));
                    Assert.True(lc_Result.Result, lc_Result.Message);
                    long lc_IDNum = lc_Bill.BillOpen.IDNum;
                    Assert.NotEqual(0, lc_IDNum);
                    Assert.Equal("Table 1", lc_Bill.BillOpen.Name);

                    cls_StockCard lc_Soup = null, lc_Beer = null;
                    // GetStockCard fills the ref argument and returns a result object whose Result
                    // must be true.
                    Assert.True(lc_Phone.Engine.RunTimeData.StockCardsFeatures.GetStockCard(101, ref lc_Soup).Result);
                    Assert.True(lc_Phone.Engine.RunTimeData.StockCardsFeatures.GetStockCard(402, ref lc_Beer).Result);
                    Assert.True(Run(() => lc_Bill.BillItemAdd(lc_Soup, 2)).Result);
                    Assert.True(Run(() => lc_Bill.BillItemAdd(lc_Beer, 1)).Result);
                    // Two lines wait to be sent, the soup with quantity 2 and the beer with 1, so
                    // the count is of lines, not units.
                    Assert.Equal(2, lc_Bill.BillOpen.GetCountItemsNeedToSend());

                    lc_Result = Run(() => lc_Bill.BillSend(true, true));
                    Assert.True(lc_Result.Result, lc_Result.Message);

                    // Read back from the server: sent, printed to the order printers, totals from its items.
                    lc_Result = Run(() => lc_Bill.BillLoad(true, lc_IDNum, true).Result);
                    Assert.True(lc_Result.Result, lc_Result.Message);
                    Assert.Equal(2, lc_Bill.BillOpen.Items.Count);
                    Assert.Equal(0, lc_Bill.BillOpen.GetCountItemsNeedToSend());
                    Assert.Equal(0, lc_Bill.BillOpen.GetCountItemsNotOrderBook());
                    // The expected total is 2 × 3.20 + 2.40 = 8.80, the same amount the cash item
                    // below pays.
                    Assert.Equal(2 * 3.20m + 2.40m, lc_Bill.BillOpen.TotalPrice);
                    Assert.Equal("Anna", lc_Bill.BillOpen.UserAdd);

                    // Cash: the guest hands 10.00, the bill takes its total, as the payment page builds it.
                    PaymentTypesFeatures.cls_PaymentType lc_Cash = lc_Phone.Engine.RunTimeData.PaymentTypesFeatures.GetPaymentType(PaymentTypesFeatures.cls_PaymentType.enm_BillRegisterType.FiscalBill_Cash);
                    // Price_PaymentType_Penny holds the 10.00 handed over and Price_Payment the
                    // 8.80 owed, leaving 1.20 change. The payment type is given by the cash type's
                    // Name.
                    WebServiceClientBase.cls_BillRegisterArg lc_Register = new WebServiceClientBase.cls_BillRegisterArg
                    {
                        IDNumBillOpen = lc_IDNum,
                        PaymentTypes = new List<WebServiceClientBase.cls_BillRegisterPaymentTypeItem>
                        {
                            new WebServiceClientBase.cls_BillRegisterPaymentTypeItem { PaymentType = lc_Cash.Name, Price_PaymentType_Penny = 10m, Price_Payment = 8.80m },
                        },
                    };
                    lc_Result = Run(() => lc_Bill.BillRegister(true, lc_Register));
                    Assert.True(lc_Result.Result, lc_Result.Message);
                    // The receipt number comes back as a string in ExceptionData.
                    Assert.False(string.IsNullOrEmpty(lc_Result.ExceptionData as string), "no receipt number");

                    // Registered: the server has closed it.
                    Assert.Equal(10, Run(() => lc_Bill.BillLoad(true, lc_IDNum, true).Result).ErrNumber);
                }
            }
            finally
            {
                StopServer(lc_Server);
            }
        }

        [Fact]
        public void LoginQRCode_OnWebServiceSettings_FillsThemAndConnects_TableCodeRefused()
        {
            WebApplication lc_Server = StartServer();
            try
            {
                using (TestPhone lc_Phone = TestPhone.Start())
                {
                    string lc_Address = Address(lc_Server);
                    OpenWebServiceSettings(lc_Phone);

                    // A guest's table code is not a waiter's login: the settings stay empty.
                    lc_Phone.Tap("C");
                    // This code carries a table and zone instead of a password, so the page must
                    // reject it with an alert and fill in nothing.
                    ZXing.Mobile.MobileBarcodeScanner.Present(Crypto.EncryptText("Type=8|S=0|IP=" + lc_Address + "|U=guest|T=1|Z=Restaurant|", "WebService", Crypto.PDSAEncryptionTypes.AES));
                    lc_Phone.WaitForAlert(10);
                    Assert.Equal("The QR code is not a waiter login code.", lc_Phone.Answer("OK"));
                    // The address appearing nowhere on screen shows the fields were left
                    // untouched.
                    Assert.False(lc_Phone.Shows(lc_Address));

                    lc_Phone.Tap("C");
                    // WaiterCode builds the same encrypted format with this server's address and
                    // the garvetra credentials.
                    ZXing.Mobile.MobileBarcodeScanner.Present(WaiterCode(lc_Address));
                    // The scanned values reach the page asynchronously, so the test waits for the
                    // address to appear before checking the user name.
                    lc_Phone.WaitFor(() => lc_Phone.Shows(lc_Address), 10, "the scanned address");
                    Assert.True(lc_Phone.Shows("garvetra"));

                    lc_Phone.Tap("Connect");
                    lc_Phone.WaitForPage<WaiterLoginPage>(90);
                    // Connecting with scanned values gives the same "/data" URL as typing them
                    // would, and both credentials are saved in preferences.
                    Assert.Equal("http://" + lc_Address + "/data", lc_Phone.Engine.WebServiceClient.URLAddress);
                    Assert.Equal("garvetra", Xamarin.Essentials.Preferences.Get("WebServiceSettings.UserName", string.Empty));
                    Assert.Equal("garvetra", Xamarin.Essentials.Preferences.Get("WebServiceSettings.UserPassword", string.Empty));
                }
            }
            finally
            {
                StopServer(lc_Server);
            }
        }

        [Fact]
        public void Connect_ModeComesFromServersCompanySettings()
        {
            // This server reports Menu_WithOrders, unlike the default start used by the other
            // tests.
            WebApplication lc_Server = StartServer(u_Mode: "Menu_WithOrders");
            try
            {
                // The phone was a waiter's: connecting to a guest-menu server turns it to the guest's start page.
                using (TestPhone lc_Phone = TestPhone.Start(new Dictionary<string, string> { ["UserSettings.WebServiceMode"] = "1" }))
                {
                    // With the stored preference the phone starts on the waiter login page, and
                    // the same two taps reach the settings from there.
                    Assert.IsType<WaiterLoginPage>(lc_Phone.Page);
                    lc_Phone.Tap("s");
                    lc_Phone.Tap("Web service");
                    TypeSettings(lc_Phone, Address(lc_Server), "garvetra", "garvetra");
                    lc_Phone.Tap("Connect");
                    // The page opened after connect follows the server's mode, not the preference
                    // the phone started with.
                    lc_Phone.WaitForPage<CustomerScanQRCodePage>(90);
                    Assert.Equal(AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_WithOrders, lc_Phone.Engine.AppConfigurationGARVETRA.CashRegisterWebServiceMode);
                }
            }
            finally
            {
                StopServer(lc_Server);
            }
        }

        [Fact]
        public void Session_LostOnServer_NotLoggedInAnswer_LogsInAgainWithDeviceAndPIN()
        {
            WebApplication lc_Server = StartServer();
            try
            {
                using (TestPhone lc_Phone = TestPhone.Start())
                {
                    string lc_Address = Address(lc_Server);
                    OpenWebServiceSettings(lc_Phone);
                    TypeSettings(lc_Phone, lc_Address, "garvetra", "garvetra");
                    lc_Phone.Tap("Connect");
                    lc_Phone.WaitForPage<WaiterLoginPage>(90);
                    lc_Phone.LoginWaiter("1111");

                    // The server restarts: it knows no session, the app's calls get errNumber 2 (not logged in).
                    StopServer(lc_Server);
                    // Restarting at the same host and port keeps the phone's stored URL valid
                    // while the new server holds no sessions. Reassigning lc_Server makes the
                    // finally stop the new server.
                    lc_Server = StartServer("http://" + lc_Address);
                    DateTime lc_LastUpdate = DateTime.MinValue;
                    // A direct client call makes no new login, so it returns the server's
                    // not-logged-in error number.
                    Assert.Equal((int)WebServiceClientOBERON.enm_WebServiceErrors.AuthentificationNotFound, Run(() => lc_Phone.Engine.WebServiceClient.GetStockCardsLastUpdate(ref lc_LastUpdate)).ErrNumber);

                    // The next bill job checks the communication first: the device and the waiter log in again, the job is done.
                    BillFeatures lc_Bill = lc_Phone.Engine.RunTimeData.BillFeatures;
                    // BillNew for table 2 succeeds only after the engine has logged the device and
                    // the waiter in again. The nonzero IDNum and the unchanged adding user show
                    // that the PIN login was repeated.
                    ZalvonoException lc_Result = Run(() => lc_Bill.BillNew(2));
                    Assert.True(lc_Result.Result, lc_Result.Message);
                    Assert.NotEqual(0, lc_Bill.BillOpen.IDNum);
                    Assert.Equal("Anna", lc_Bill.BillOpen.UserAdd);
                }
            }
            finally
            {
                StopServer(lc_Server);
            }
        }
    }
}
