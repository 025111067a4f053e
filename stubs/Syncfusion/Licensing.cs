// Stands in for Syncfusion.Licensing: the licence provider keeps the key it is given and judges nothing.
namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        static string prp_LicenseKey;

        public static void RegisterLicense(string licenseKey)
        {
            prp_LicenseKey = licenseKey;
        }
    }
}
