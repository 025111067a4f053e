/*
 * Provides device-level services around a shared AppEngine: a device identifier, a display name, a
 * short vibration, the theme and UI culture taken from user settings, and decoding of a
 * command-line string into the engine's run-time QR code data. The identifier prefers a hardware
 * serial set by the caller and falls back to a GUID kept in preferences. Each method and computed
 * property catches its own exceptions. Most log them through AppEngine.Logger and return an empty
 * or unchanged result instead of throwing. Dispose also disposes the AppEngine passed to the
 * constructor, so ending this object ends that engine too.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Essentials;
using GARVETRA.Helpers.Language;
using Solletia.Basic.Exceptions;

namespace GARVETRA.AppEngine.AppEngineClasses
{
    //############################################
    /// <summary>
    /// ThisDevice contains methods, properties about device level
    /// </summary>
    //############################################
    public class ThisDevice : IDisposable
    {
        #region Constants
        /// <summary>
        /// Prefix used in log messages so errors can be traced to this class.
        /// </summary>
        private const string CONST_ClassName = "ThisDevice";
        #endregion

        #region Properties with backing fields
        private AppEngine prp_AppEngine; public AppEngine AppEngine { get { return prp_AppEngine; } }
        #endregion

        #region Properties
        private string prp_PhoneNumber; public string PhoneNumber { get { return prp_PhoneNumber; } set { prp_PhoneNumber = value; } }
        /// <summary>
        /// Starts empty, so DeviceIdentifier falls back to the software serial until a caller
        /// stores a hardware value.
        /// </summary>
        private string prp_SerialNumberHardware = string.Empty; public string SerialNumberHardware { get { return prp_SerialNumberHardware; } set { prp_SerialNumberHardware = value; } }
        public string SerialNumberSoftware
        {
            get
            {
                string T = string.Empty;
                try
                {
                    // An empty default means a missing key reads as blank and triggers generation
                    // below.
                    T = Xamarin.Essentials.Preferences.Get("GARVETRA.SoftDeviceIdentifier", "");
                    // A missing or blank stored value is replaced by a new GUID and saved, so
                    // later reads, including after an app restart, return the same identifier; the
                    // first read of this getter therefore writes to preferences.
                    if (string.IsNullOrWhiteSpace(T)) 
                    {
                        T = System.Guid.NewGuid().ToString();
                        Xamarin.Essentials.Preferences.Set("GARVETRA.SoftDeviceIdentifier", T);
                    }
                }
                catch (Exception Ex) { AppEngine.Logger.TraceEvent(TraceEventType.Error, 1, string.Format("{0} - " + "SerialNumberSoftware error: {1}.", CONST_ClassName, Ex.Message)); }
                // If preferences access throws, T is either empty or a GUID that was never saved,
                // so a later read may return a different value.
                return T;
            }
        }
        public string DeviceIdentifier
        {
            get 
            {
                string T = string.Empty;
                try
                {
                    // The hardware serial wins and the software serial is read only as a fallback.
                    // For example, a hardware value "ABC" is returned without touching
                    // preferences, while a blank hardware value returns the stored or newly
                    // created GUID.
                    T = SerialNumberHardware;
                    if (string.IsNullOrWhiteSpace(T)) T = SerialNumberSoftware;
                }
                catch (Exception Ex) { AppEngine.Logger.TraceEvent(TraceEventType.Error, 1, string.Format("{0} - " + "DeviceIdentifier error: {1}.", CONST_ClassName, Ex.Message)); }
                return T;
            }
        }
        public string DeviceName
        {
            get 
            {
                string T = string.Empty;
                try
                {
                    T = DeviceInfo.Name;
                    // The model is appended only when it differs from the name, so name "Front
                    // desk" with model "M1" gives "Front desk [M1]", while a name equal to the
                    // model is returned as is.
                    if (T != DeviceInfo.Model) T = T + " [" + DeviceInfo.Model + "]";
                }
                catch (Exception Ex) { AppEngine.Logger.TraceEvent(TraceEventType.Error, 1, string.Format("{0} - " + "DeviceName error: {1}.", CONST_ClassName, Ex.Message)); }
                return T;
            }
        }

        #endregion

        #region Instantiating methods
        //############################################
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="u_AppEngine"></param>
        //############################################
        public ThisDevice(AppEngine u_AppEngine)
        {
            try
            {
                prp_AppEngine = u_AppEngine;
            }
            catch (Exception Ex) { AppEngine.Logger.TraceEvent(TraceEventType.Error, 1, string.Format("{0} - " + "Constructor error: {1}.", CONST_ClassName, Ex.Message)); }
        }
        #endregion

        #region Public methods
        //############################################
        /// <summary>
        /// Sets the application theme and the user interface language from the user settings
        /// </summary>
        //############################################
        public void SetUIEnvironment()
        {
            // Theme and culture are in separate try blocks, so a failure while setting the theme
            // still lets the language be applied.
            try
            {
                if (AppEngine.AppConfigurationGARVETRA.UserSettings.DarkMode) Application.Current.UserAppTheme = OSAppTheme.Dark;
                else Application.Current.UserAppTheme = OSAppTheme.Light;
            }
            catch (Exception Ex) { AppEngine.Logger.TraceEvent(TraceEventType.Error, 1, "ThisDevice - SetUIEnvironment: " + Ex.Message + "."); }
            try
            {
                // GetCultureInfo throws for an unknown culture name before SetCulture runs, so the
                // error is logged and the current culture is left unchanged.
                LocalizationResourceManager.Instance.SetCulture(CultureInfo.GetCultureInfo(AppEngine.AppConfigurationGARVETRA.UserSettings.LanguageCI_UI));
            }
            catch (Exception Ex) { AppEngine.Logger.TraceEvent(TraceEventType.Error, 1, "ThisDevice - LanguageSettings: " + Ex.Message + "."); }
        }
        //############################################
        /// <summary>
        /// Vibrates the device for 200ms
        /// </summary>
        //############################################
        public void Vibrate()
        {
            // The duration is in milliseconds, and any platform error, such as missing vibration
            // support, is logged rather than thrown.
            try { Vibration.Vibrate(200); }
            catch (Exception Ex) { AppEngine.Logger.TraceEvent(TraceEventType.Error, 1, string.Format("{0} - " + "Vibrate error: {1}.", CONST_ClassName, Ex.Message)); }
        }
        //############################################
        /// <summary>
        /// Sets the arguments for command line
        /// </summary>
        /// <param name="u_CommandLine"></param>
        //############################################
        public void SetCommandLine(string u_CommandLine)
        {
            //Exception Handling
            ZalvonoException CurrentException;

            CurrentException = ZalvonoException.GetDefault();
            try
            {
                // The old QR data is cleared first, so a failed or throwing decode leaves it empty
                // rather than keeping data from a previous command line.
                AppEngine.RunTimeData.QRCodeData.Clear();
                //Decoding the QR code data
                AppEngine.cls_QRCodeData NewQRCodeData = null;
                NewQRCodeData = new AppEngine.cls_QRCodeData(); 
                // The freshly decoded object replaces the run-time data only when DecodeQRCodeData
                // reports success through Result; otherwise the cleared data stays.
                if (NewQRCodeData.DecodeQRCodeData(u_CommandLine).Result) AppEngine.RunTimeData.QRCodeData = NewQRCodeData;
                //Else, no decode data
            }
            catch (Exception Ex) { AppEngine.Logger.TraceEvent(TraceEventType.Error, 1, "ThisDevice - SetCommandLine error: " + Ex.Message + "."); }
        }
        #endregion

        #region IDisposable Support       
        /// <summary>
        /// Guards Dispose so the engine is released at most once, even when Dispose is called
        /// repeatedly.
        /// </summary>
        private bool disposedValue = false;

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                try
                {
                    if (prp_AppEngine != null)
                    {
                        // Errors while disposing the engine are swallowed, and the object is still
                        // marked disposed afterwards.
                        prp_AppEngine.Dispose();
                        prp_AppEngine = null;
                    }
                }
                catch (Exception) { }
                disposedValue = true;
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
