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
                Assert.NotNull(lc_Phone.Engine);
            }

            using (TestPhone lc_Phone = TestPhone.StartDemo(UserSettings.enm_DemoMode.MobileWaiter))
            {
                Assert.IsType<WaiterLoginPage>(lc_Phone.Page);
                Assert.NotNull(lc_Phone.Find("lbl_WaiterPin"));
            }
        }
    }
}
