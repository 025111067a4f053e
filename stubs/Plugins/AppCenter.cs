// Stands in for Microsoft.AppCenter (+ Analytics, Crashes): the service is not rebuilt; Start records that it was called.
using System;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        /// <summary>True once Start was called.</summary>
        public static bool Configured { get; private set; }

        public static void Start(string appSecret, params Type[] services)
        {
            Configured = true;
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
    }
}
