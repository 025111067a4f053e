/*
 * Checks which page a phone opens with: the guest scan page when nothing is saved, and the waiter
 * login when the waiter demo mode is saved.
 */
using GARVETRA.AppEngine.AppConfiguration;
using GARVETRA.UI.NavigationPages;
using Xunit;

namespace GARVETRA.Tests.App
{
    [Collection(TestPhone.Collection)]
    public class StartTests
    {
        [Fact]
        public void Start_FreshInstall_ShowsCustomerScanPage_DemoWaiter_ShowsWaiterLogin()
        {
            using (TestPhone lc_Phone = TestPhone.Start())
            {
                Assert.IsType<CustomerScanQRCodePage>(lc_Phone.Page);
                // App registers the engine, so a null here means the start did not reach App.
                Assert.NotNull(lc_Phone.Engine);
                // Android creates the splash screen through OnCreate(Bundle): MainActivity comes from its OnResume, not from the persistable OnCreate's SingleTop intent.
                Assert.Equal(default(Android.Content.ActivityFlags), Android.App.ActivityHost.Current.Intent.Flags);
            }

            using (TestPhone lc_Phone = TestPhone.StartDemo(UserSettings.enm_DemoMode.MobileWaiter))
            {
                Assert.IsType<WaiterLoginPage>(lc_Phone.Page);
                // The PIN label is found by its name, which proves the login page is built.
                Assert.NotNull(lc_Phone.Find("lbl_WaiterPin"));
            }
        }
    }
}
