/*
 * Holds the app's configuration: a shared base configuration, locally stored user, web service and
 * delivery settings, plus a few values taken from the cash register service. The constructor
 * creates every settings object up front, so the properties return non-null objects until Dispose
 * runs. FromWsCompanySettings copies the service's company settings into these objects and then
 * calls Save. Load and Save read and write the local settings, including the web service mode,
 * which is kept in Preferences. Errors are logged and swallowed, so a failed step leaves the
 * earlier values in place.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using GARVETRA.AppEngine;
using System.ComponentModel;
using Solletia.OBERON.ApplicationEnvironment;
using GARVETRA.Helpers.Language;
using Xamarin.Essentials;
using OBERONCashRegisterService;
using Language = GARVETRA.Helpers.Language.Language;

namespace GARVETRA.AppEngine.AppConfiguration
{
    /// <summary>
    /// Reached through the app engine as AppConfigurationGARVETRA; other classes read its
    /// UserSettings and AppConfigurationBase.Common, for example for dark mode and the currency
    /// mark.
    /// </summary>
    public class AppConfigurationGARVETRA : IDisposable
    {
        #region Private Const
        private const string SECTION_NAME = "UserSettings";
        private const string CONST_ClassName = "AppConfigurationGARVETRA";
        #endregion

        #region Enums
        /// <summary>
        /// The numeric values matter because FromWsCompanySettings casts the service's raw tips
        /// value straight to this enum; the Description texts are the labels for each option.
        /// </summary>
        public enum enm_CashRegisterCustomerTips
        {
            [Description("Bez obslužného")]
            None = 0,
            [Description("Len zaokrúhľovanie (50 centov)")]
            Rounding50Cents = 2,
            [Description("Len zaokrúhľovanie (celé EUR)")]
            Rounding1Eur = 5,

            [Description("Obslužné - nízke")]
            TipsLow = 10,
            [Description("Obslužné - priemerné")]
            TipsMedium = 15,
            [Description("Obslužné - štedré")]
            TipsLarge = 20,
            [Description("Obslužné - VIP")]
            TipsVIP = 25
        }
        /// <summary>
        /// FromWsCompanySettings casts the service's value to this enum, and Save writes it to
        /// Preferences as an int, so changing a number breaks stored settings and the service
        /// mapping.
        /// </summary>
        public enum enm_CashRegisterWebServiceMode
        {
            Unknown = 0,
            MobileWaiter = 1,
            Menu_ReadOnly = 8,
            Menu_WithOrders = 16,
            Menu_FoodDelivery = 32
        }

        #endregion

        #region Properties Local
        private AppEngine _AppEngine;

        // Shared settings
        private Solletia.OBERON.ApplicationEnvironment.AppConfiguration prp_AppConfigurationBase;

        // Local settings
        private UserSettings prp_UserSettings;
        private WebServiceSettings prp_WebServiceSettings;
        private cls_DeliverySettings prp_DeliverySettings;

        /// <summary>
        /// Of these three values, Save and Load persist only the web service mode; the tips mode
        /// and eMenuName stay in memory until FromWsCompanySettings sets them again.
        /// </summary>
        private enm_CashRegisterWebServiceMode prp_CashRegisterWebServiceMode;
        private enm_CashRegisterCustomerTips prp_CashRegisterCustomerTips;
        private string prp_eMenuName;
        private ObservableCollection<Language> prp_SupportLanguages;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates the settings objects without loading them; Load or FromWsCompanySettings must
        /// run before the stored or service values are available.
        /// </summary>
        public AppConfigurationGARVETRA(AppEngine u_AppEngine)
        {
            try
            {
                _AppEngine = u_AppEngine;
                prp_AppConfigurationBase = new Solletia.OBERON.ApplicationEnvironment.AppConfiguration();
                prp_UserSettings = new UserSettings(_AppEngine);
                prp_DeliverySettings = new cls_DeliverySettings();
                prp_WebServiceSettings = new WebServiceSettings();
            }
            catch (Exception ex)
            {
                // Logging goes through the engine passed in, so this handler needs a non-null
                // engine.
                _AppEngine.Logger.TraceEvent(TraceEventType.Error, 3, "{0} - Constructor error: {1}.", CONST_ClassName, ex.Message);
            }
        }
        #endregion

        #region Properties Get and Set - Shared
        public Solletia.OBERON.ApplicationEnvironment.AppConfiguration AppConfigurationBase
        {
            get { return prp_AppConfigurationBase; }
        }

        #endregion

        #region Properties Get and Set - Local
        public UserSettings UserSettings
        {
            get { return prp_UserSettings; }
        }
        public WebServiceSettings WebServiceSettings
        {
            get { return prp_WebServiceSettings; }
            set { prp_WebServiceSettings = value; }
        }
        public cls_DeliverySettings DeliverySettings
        {
            get
            {
                return prp_DeliverySettings;
            }
        }
        public enm_CashRegisterWebServiceMode CashRegisterWebServiceMode
        {
            get { return prp_CashRegisterWebServiceMode; }
            set { prp_CashRegisterWebServiceMode = value; }
        }
        public enm_CashRegisterCustomerTips CashRegisterCustomerTips
        {
            get { return prp_CashRegisterCustomerTips; }
            set { prp_CashRegisterCustomerTips = value; }
        }
        public string eMenuName
        {
            get { return prp_eMenuName; }
            set { prp_eMenuName = value; }
        }
        public ObservableCollection<Language> SupportLanguages
        {
            get
            {
                try
                {

                    // The list is built on first access and the same instance is returned
                    // afterwards, so UI bindings always see one collection.
                    if (prp_SupportLanguages == null)
                    {
                        prp_SupportLanguages = new ObservableCollection<Language>()
                        {
                            new Language("Slovenský", "sk", "flag_slovakia.png"),
                            new Language("Deutsch", "de", "flag_germany.png"),
                            new Language("English", "en", "flag_usa.png"),
                            new Language("Pусский", "ru", "flag_russia.png"),
                        };
                    }
                    return prp_SupportLanguages;
                }
                catch (Exception ex)
                {
                    _AppEngine.Logger.TraceEvent(TraceEventType.Error, 3, "{0} - Languages: {1}.", CONST_ClassName, ex.Message);
                    // If building the list failed, this returns whatever the field holds, which
                    // may still be null.
                    return prp_SupportLanguages;
                }
            }
        }

        #endregion

        /// <summary>
        /// Maps the service's company settings onto this configuration in a fixed order and
        /// finishes with Save. A failure outside the two guarded casts ends the copy early and
        /// skips Save, leaving the earlier fields updated and the later ones untouched.
        /// </summary>
        public void FromWsCompanySettings(CompanySettings u_Ws_CompanySettings)
        {
            try
            {
                // CashRegisterWebServiceMode
                try
                {
                    CashRegisterWebServiceMode = (enm_CashRegisterWebServiceMode)u_Ws_CompanySettings.CashRegisterWebServiceMode;
                }
                catch (Exception ex)
                {
                    // If reading the mode throws, Menu_ReadOnly is used, the same default Load
                    // uses when nothing is stored.
                    CashRegisterWebServiceMode = enm_CashRegisterWebServiceMode.Menu_ReadOnly;
                }

                // Currency
                AppConfigurationBase.Common.CurrencyCode = u_Ws_CompanySettings.Currency;

                // DecimalPlaces
                AppConfigurationBase.Common.Document_DecimalPlace_Price_WithoutVAT_Unit = 3;
                AppConfigurationBase.Common.Document_DecimalPlace_Price_WithVAT_Unit = 3;

                // VatRateUpper
                AppConfigurationBase.Common.VATRateUpper = u_Ws_CompanySettings.VATRateUpper;

                // VatRateLower
                AppConfigurationBase.Common.VATRateLower = u_Ws_CompanySettings.VATRateLower;

                // PriceLevel
                AppConfigurationBase.Common.PriceLevel = (int)u_Ws_CompanySettings.CashRegisterPriceLevel;

                // CashRegisterCustomerTips
                try
                {
                    CashRegisterCustomerTips = (enm_CashRegisterCustomerTips)u_Ws_CompanySettings.CashRegisterCustomerTips;
                }
                catch(Exception ex)
                {
                    // If reading the tips value throws, the tips mode falls back to
                    // Rounding50Cents.
                    CashRegisterCustomerTips = enm_CashRegisterCustomerTips.Rounding50Cents;
                }

                // eMenuName
                eMenuName = u_Ws_CompanySettings.eMenu_Name;

                // Delivery settings map themselves from the same service object; they get the
                // engine so they can report their own errors.
                DeliverySettings.FromWsCompanySettings(_AppEngine, u_Ws_CompanySettings);

                // Save stores the user settings, the web service settings and the mode; the other
                // values set above are not written by it.
                Save();
            }
            catch (Exception ex)
            {
                // Unlike the other methods, which only log, this reports the error through the
                // engine's TrackError.
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - FromWsCompanySettings Load: {1}.", CONST_ClassName, ex.Message), true, null);
            }
        }

        /// <summary>
        /// Loads user and web service settings first, then the mode; if either settings load
        /// throws, the mode is not read and keeps its current value.
        /// </summary>
        public void Load()
        {
            try
            {
                try
                {
                    // Load local settings
                    prp_UserSettings.Load();
                    prp_WebServiceSettings.Load();
                    try
                    {
                        // The key must match the one Save writes; when no value is stored, the
                        // default of Menu_ReadOnly is returned.
                        prp_CashRegisterWebServiceMode = (enm_CashRegisterWebServiceMode)Preferences.Get("UserSettings.WebServiceMode", (int)enm_CashRegisterWebServiceMode.Menu_ReadOnly);
                    }
                    catch (Exception ex)
                    {
                        prp_CashRegisterWebServiceMode = enm_CashRegisterWebServiceMode.Menu_ReadOnly;
                    }
                }
                catch (Exception ex)
                {
                    _AppEngine.Logger.TraceEvent(TraceEventType.Error, 3, "{0} - Load: {1}.", CONST_ClassName, ex.Message);
                }
            }
            catch (Exception ex)
            {
                _AppEngine.Logger.TraceEvent(TraceEventType.Error, 3, "{0} - Load: {1}.", CONST_ClassName, ex.Message);
            }
        }

        public void Save()
        {
            try
            {
                // Save local settings
                prp_UserSettings.Save();
                prp_WebServiceSettings.Save();
                // Stored as an int under the same key Load reads.
                Preferences.Set("UserSettings.WebServiceMode", (int)CashRegisterWebServiceMode);
            }
            catch (Exception ex)
            {
                _AppEngine.Logger.TraceEvent(TraceEventType.Error, 3, "{0} - Save: {1}.", CONST_ClassName, ex.Message);
            }
        }

        #region IDisposable Support
        private bool disposedValue = false; // To detect redundant calls

        /// <summary>
        /// Disposes the shared base configuration and drops the local settings, so the getters
        /// return null afterwards; the flag makes repeated calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                prp_AppConfigurationBase.Dispose();
                prp_UserSettings = null;
                prp_DeliverySettings = null;
                prp_WebServiceSettings = null;
                disposedValue = true;
            }
        }
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
