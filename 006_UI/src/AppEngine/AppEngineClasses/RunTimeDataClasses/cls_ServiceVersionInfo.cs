/*
 * Holds version information about the application and the cash register service. The app version
 * is read live from Xamarin.Essentials VersionTracking. The service and interface versions and
 * their dates are copied in by From from a web service VersionInfo record.
 */
using Solletia.Basic;
using OBERONCashRegisterService;
using System;
using Xamarin.Essentials;

namespace GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses
{
    /// <summary>
    /// ServiceVersionInfo
    /// </summary>
    public class ServiceVersionInfo
    {
        public string GARVETRACurrentVersion => VersionTracking.CurrentVersion;
        public string OBERONVersion { get; set; }
        public DateTime OBERONVersionDate { get; set; }
        public string InterfaceVersion { get; set; }
        public DateTime InterfaceDateChange { get; set; }


        /// <summary>
        /// From
        /// </summary>
        /// <param name="u_AppEngine"></param>
        /// <param name="u_VersionInfo"></param>
        public void From(AppEngine u_AppEngine, VersionInfo u_VersionInfo)
        {
            try
            {
                OBERONVersion = u_VersionInfo.OBERONVersion;
                InterfaceVersion = u_VersionInfo.InterfaceVersion;

                // POZOR: SOAP alebo GARVETRA_ASP.NET_CORE format ?!
                try
                {
                    // Both dates are first parsed as SOAP values. If either conversion throws,
                    // both are parsed again as JSON, and if that also fails the error is ignored.
                    // Each date then keeps whatever was last assigned to it, which on a new object
                    // is DateTime's default.
                    OBERONVersionDate = Solletia.Basic.DateAndTime.Convert_DateTime_FromSOAP(u_VersionInfo.OBERONVersionDate, true);
                    InterfaceDateChange = Solletia.Basic.DateAndTime.Convert_DateTime_FromSOAP(u_VersionInfo.InterfaceDateChange, true);
                }
                catch (Exception ex)
                {
                    try
                    {
                        OBERONVersionDate = Solletia.Basic.DateAndTime.Convert_DateTime_FromJSON(u_VersionInfo.OBERONVersionDate, true);
                        InterfaceDateChange = Solletia.Basic.DateAndTime.Convert_DateTime_FromJSON(u_VersionInfo.InterfaceDateChange, true);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors outside the date parsing, such as a null record, are logged and leave the
                // remaining properties unchanged.
                u_AppEngine.Logger.TraceEvent(System.Diagnostics.TraceEventType.Error, 2, $"Convert - VersionInfo: {ex.Message}.");
            }
        }
    }
}
