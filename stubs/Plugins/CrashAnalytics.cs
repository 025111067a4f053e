// Stands in for Solletia.CrashAnalytics.AppEngine, the maker's crash-analytics client (not in the repository; its service is not rebuilt): it writes what it is given to the app's trace, nothing more.
using System;
using System.Diagnostics;

namespace Solletia.CrashAnalytics.AppEngine
{
    public class AnalyticsArgs
    {
        public string AppName { get; set; }
        public string Version { get; set; }
        public string APIVersion { get; set; }
        public string DeviceID { get; set; }
        public string DeviceInfo { get; set; }
    }

    public static class LogEngine
    {
        public enum enm_LogTraceEventNumber
        {
            unexpected_exception
        }

        public static class AnalyticsEngine
        {
            const string CONST_Category = "CrashAnalytics";

            public static void InitAnalytics(AnalyticsArgs u_Args)
            {
                Trace.WriteLine(string.Format("InitAnalytics: app {0} {1}, API {2}, device {3} ({4})", u_Args.AppName, u_Args.Version, u_Args.APIVersion, u_Args.DeviceID, u_Args.DeviceInfo), CONST_Category);
            }

            public static void SendAnalytics()
            {
                Trace.WriteLine("SendAnalytics", CONST_Category);
            }

            public static void LogAnalytics(Exception u_Exception, string u_Message, enm_LogTraceEventNumber u_EventNumber)
            {
                Trace.WriteLine(string.Format("{0}: {1}: {2}", u_EventNumber, u_Message, u_Exception), CONST_Category);
            }
        }
    }
}
