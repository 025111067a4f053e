/*
 * Holds the address and credentials of the cash register web service and stores them as
 * "WebServiceSettings."-prefixed Preferences keys. Load and Save read and write all four values
 * and silently swallow any exception, while Clear resets only the in-memory copy. AppEngine either
 * fills these values from a scanned QR code or calls Load before each connect.
 */
using System;
using Xamarin.Essentials;

namespace GARVETRA.AppEngine.AppConfiguration
{
    public class WebServiceSettings
    {
        #region Private Const
        private const string SECTION_NAME = "WebServiceSettings";
        #endregion

        #region Properties Get and Set
        /// <summary>
        /// Starts as an empty string, so readers get "" rather than null before Load runs.
        /// </summary>
        private string prp_IPAddress = string.Empty; public string IPAddress { get { return prp_IPAddress; } set { prp_IPAddress = value; } }
        private string prp_UserName = string.Empty; public string UserName { get { return prp_UserName; } set { prp_UserName = value; } }
        private string prp_UserPassword = string.Empty; public string UserPassword { get { return prp_UserPassword; } set { prp_UserPassword = value; } }
        private bool prp_SSL; public bool SSL { get { return prp_SSL; } set { prp_SSL = value; } }
        #endregion

        #region Methods
        /// <summary>
        /// Missing keys give empty strings and SSL off; an exception leaves the properties after
        /// the failing one unchanged.
        /// </summary>
        public void Load()
        {
            try
            {
                IPAddress = Preferences.Get(SECTION_NAME + ".IPAddress", string.Empty);
                UserName = Preferences.Get(SECTION_NAME + ".UserName", string.Empty);
                UserPassword = Preferences.Get(SECTION_NAME + ".UserPassword", string.Empty);
                SSL = Preferences.Get(SECTION_NAME + ".SSL", false);
            }
            catch (Exception)
            {
            }
        }

        public void Save()
        {
            try
            {
                // Null is written as an empty string, so the next Load returns "".
                Preferences.Set(SECTION_NAME + ".IPAddress", IPAddress ?? string.Empty);
                Preferences.Set(SECTION_NAME + ".UserName", UserName ?? string.Empty);
                Preferences.Set(SECTION_NAME + ".UserPassword", UserPassword ?? string.Empty);
                Preferences.Set(SECTION_NAME + ".SSL", SSL);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Forgets the values held in memory (the saved settings stay)
        /// </summary>
        public void Clear()
        {
            IPAddress = string.Empty;
            UserName = string.Empty;
            UserPassword = string.Empty;
            SSL = false;
        }
        #endregion
    }
}
