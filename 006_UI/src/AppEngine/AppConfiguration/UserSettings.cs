/*
 * Keeps the device's user preferences in memory and stores them as flat Xamarin.Essentials
 * Preferences keys. Each key is "UserSettings." plus the property name, and the nested
 * delivery-customer data sits under "UserSettings.CustomerDeliveryData.". Load reads every key
 * with a fixed default, loads the nested data, and records the current language pair that
 * CheckIfLanguageWasChanged later compares against. Save writes every key back, so a call that
 * changes one value, such as SetLanguage, rewrites all of them. Load, Save, SetLanguage and
 * Language_UI log their exceptions through the owning AppEngine instead of throwing, and the
 * nested class swallows its own silently.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using Xamarin.Essentials;

namespace GARVETRA.AppEngine.AppConfiguration
{
    public class UserSettings
    {
        #region Private Const
        /// <summary>
        /// Prefix of every key Load and Save use; renaming it leaves previously saved values
        /// unreachable, and Load then returns the defaults.
        /// </summary>
        private const string SECTION_NAME = "UserSettings";
        private const string CONST_ClassName = "UserSettings";
        #endregion

        #region Enums
        /// <summary>
        /// Stored as its int value under ".DemoMode"; any value other than DemoDisabled makes
        /// AppEngine connect to its demo client at "localhost" instead of the configured server.
        /// </summary>
        public enum enm_DemoMode
        {
            /// <summary>
            /// These numbers are what Save stores, so renumbering a member changes what an already
            /// saved value loads as.
            /// </summary>
            DemoDisabled = 0,
            MobileWaiter = 1,
            Menu_ReadOnly = 2,
            Menu_WithOrders = 3,
            Menu_FoodDelivery = 4
        }
        /// <summary>
        /// Stored as an int under ".Waiter_BillMenuPosition" through the
        /// Waiter_BillMenuPositionLeft property.
        /// </summary>
        public enum enm_Waiter_BillMenuPosition
        {
            Left = 0,
            Right = 1
        }
        #endregion

        #region Properties Local
        private AppEngine _AppEngine;
        /// <summary>
        /// Last "UI|Data" language pair seen by Load or CheckIfLanguageWasChanged; null until one
        /// of them runs, which makes the first check report no change.
        /// </summary>
        private string prp_LanguageCI_LastCheck;
        #endregion

        #region Constructor
        /// <summary>
        /// Only stores the engine and creates the empty delivery data; nothing is read until Load
        /// runs, so before that every setting holds its type default (null strings, false,
        /// DemoDisabled, Left).
        /// </summary>
        public UserSettings(AppEngine u_AppEngine)
        {
            try
            {
                _AppEngine = u_AppEngine;
                // Created here rather than in Load because Load and Save call straight into this
                // object and the property offers no setter.
                prp_CustomerDeliveryData = new cls_CustomerDeliveryData();
            }
            catch (Exception ex)
            {
                _AppEngine.Logger.TraceEvent(TraceEventType.Error, 3, "{0} - Constructor error: {1}.", CONST_ClassName, ex.Message);
            }
        }
        #endregion

        #region Properties Get and Set
        private enm_DemoMode prp_DemoMode; public enm_DemoMode DemoMode { get { return prp_DemoMode; } set { prp_DemoMode = value; } }
        private bool prp_DarkMode; public bool DarkMode { get { return prp_DarkMode; } set { prp_DarkMode = value; } }
        /// <summary>
        /// Culture identifier that Language_UI matches against the CI of each supported language;
        /// Load defaults it to "en".
        /// </summary>
        private string prp_LanguageCI_UI; public string LanguageCI_UI { get { return prp_LanguageCI_UI; } set { prp_LanguageCI_UI = value; } }
        private string prp_LanguageCI_Data; public string LanguageCI_Data { get { return prp_LanguageCI_Data; } set { prp_LanguageCI_Data = value; } }
        private bool prp_Waiter_PaymentTerminal; public bool Waiter_PaymentTerminal { get { return prp_Waiter_PaymentTerminal; } set { prp_Waiter_PaymentTerminal = value; } }
        private enm_Waiter_BillMenuPosition prp_Waiter_BillMenuPositionLeft; public enm_Waiter_BillMenuPosition Waiter_BillMenuPositionLeft { get { return prp_Waiter_BillMenuPositionLeft; } set { prp_Waiter_BillMenuPositionLeft = value; } }
        /// <summary>
        /// Kept as a string; Load defaults it to "3", and Save writes null as an empty string.
        /// </summary>
        private string prp_Waiter_TablesSpanCount; public string Waiter_TablesSpanCount { get { return prp_Waiter_TablesSpanCount; } set { prp_Waiter_TablesSpanCount = value; } }
        private bool prp_Waiter_ShowImages; public bool Waiter_ShowImages { get { return prp_Waiter_ShowImages; } set { prp_Waiter_ShowImages = value; } }
        private bool prp_Waiter_ShowCategoriesName; public bool Waiter_ShowCategoriesName { get { return prp_Waiter_ShowCategoriesName; } set { prp_Waiter_ShowCategoriesName = value; } }
        private bool prp_Waiter_MergeItems; public bool Waiter_MergeItems { get { return prp_Waiter_MergeItems; } set { prp_Waiter_MergeItems = value; } }
        private bool prp_Waiter_ClosePageAfterSearch; public bool Waiter_ClosePageAfterSearch { get { return prp_Waiter_ClosePageAfterSearch; } set { prp_Waiter_ClosePageAfterSearch = value; } }
        private bool prp_Waiter_QuickSale_ShowSideDishMenu; public bool Waiter_QuickSale_ShowSideDishMenu { get { return prp_Waiter_QuickSale_ShowSideDishMenu; } set { prp_Waiter_QuickSale_ShowSideDishMenu = value; } }
        private string prp_Waiter_PIN; public string Waiter_PIN { get { return prp_Waiter_PIN; } set { prp_Waiter_PIN = value; } }
        private bool prp_NFC_IsEnabled; public bool NFC_IsEnabled { get { return prp_NFC_IsEnabled; } set { prp_NFC_IsEnabled = value; } }
        /// <summary>
        /// File logging stays on while this time lies in the future, since
        /// AppEngine.ToggleFileLogger compares it with DateTime.Now; the default DateTime.MinValue
        /// keeps it off.
        /// </summary>
        private DateTime prp_FileLoggingStopTime; public DateTime FileLoggingStopTime { get { return prp_FileLoggingStopTime; } set { prp_FileLoggingStopTime = value; } }
        private cls_CustomerDeliveryData prp_CustomerDeliveryData; public cls_CustomerDeliveryData CustomerDeliveryData { get { return prp_CustomerDeliveryData; } }

        /// <summary>
        /// Example: with supported CIs "sk" and "en" and LanguageCI_UI "de", no entry matches, so
        /// the first entry ("sk") is returned; with an empty list both lookups give null, and an
        /// exception also gives null after logging.
        /// </summary>
        public GARVETRA.Helpers.Language.Language Language_UI
        {
            get
            {
                try
                {
                    return _AppEngine.AppConfigurationGARVETRA.SupportLanguages.FirstOrDefault(l => l.CI == LanguageCI_UI) ?? _AppEngine.AppConfigurationGARVETRA.SupportLanguages.FirstOrDefault();
                }
                catch (Exception ex)
                {
                    _AppEngine.Logger.TraceEvent(TraceEventType.Error, 3, "{0} - Language_UI: {1}.", CONST_ClassName, ex.Message);
                    return null;
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// A null language returns before anything changes. Save runs before SetUIEnvironment and
        /// persists every setting, not only the language, so the choice is kept even if the
        /// environment refresh then throws (that exception is logged).
        /// </summary>
        public void SetLanguage(GARVETRA.Helpers.Language.Language u_Language)
        {
            try
            {
                if (u_Language == null)
                {
                    return;
                }
                LanguageCI_UI = u_Language.CI;
                Save();
                _AppEngine.ThisDevice.SetUIEnvironment();
            }
            catch (Exception ex)
            {
                _AppEngine.Logger.TraceEvent(TraceEventType.Error, 3, "{0} - SetLanguage: {1}.", CONST_ClassName, ex.Message);
            }
        }

        /// <summary>
        /// True when the language of the data changed since the last check (the loaded data then is in the old language).
        /// </summary>
        public bool CheckIfLanguageWasChanged()
        {
            // Both languages go into one string, so a change to either counts; example: last check
            // "sk|sk", LanguageCI_Data becomes "en", the pair "sk|en" differs and the call returns
            // true.
            string lc_Language = LanguageCI_UI + "|" + LanguageCI_Data;
            bool lc_Changed = prp_LanguageCI_LastCheck != null && prp_LanguageCI_LastCheck != lc_Language;
            // Stored on every call, so each change is reported only to the first caller that
            // checks after it.
            prp_LanguageCI_LastCheck = lc_Language;
            return lc_Changed;
        }

        public void Load()
        {
            try
            {
                // The stored int is cast without validation, so a number no member defines passes
                // through as an unnamed enum value.
                DemoMode = (enm_DemoMode)Preferences.Get(SECTION_NAME + ".DemoMode", (int)enm_DemoMode.DemoDisabled);
                DarkMode = Preferences.Get(SECTION_NAME + ".DarkMode", false);
                // The "en" default applies only when the key is absent; a key saved from null
                // reads back as "", and Language_UI then falls back to the first supported
                // language.
                LanguageCI_UI = Preferences.Get(SECTION_NAME + ".LanguageCI_UI", "en");
                LanguageCI_Data = Preferences.Get(SECTION_NAME + ".LanguageCI_Data", string.Empty);
                Waiter_PaymentTerminal = Preferences.Get(SECTION_NAME + ".Waiter_PaymentTerminal", false);
                Waiter_BillMenuPositionLeft = (enm_Waiter_BillMenuPosition)Preferences.Get(SECTION_NAME + ".Waiter_BillMenuPosition", (int)enm_Waiter_BillMenuPosition.Left);
                Waiter_TablesSpanCount = Preferences.Get(SECTION_NAME + ".Waiter_TablesSpanCount", "3");
                Waiter_ShowImages = Preferences.Get(SECTION_NAME + ".Waiter_ShowImages", true);
                Waiter_ShowCategoriesName = Preferences.Get(SECTION_NAME + ".Waiter_ShowCategoriesName", true);
                Waiter_MergeItems = Preferences.Get(SECTION_NAME + ".Waiter_MergeItems", true);
                Waiter_ClosePageAfterSearch = Preferences.Get(SECTION_NAME + ".Waiter_ClosePageAfterSearch", true);
                Waiter_QuickSale_ShowSideDishMenu = Preferences.Get(SECTION_NAME + ".Waiter_QuickSale_ShowSideDishMenu", true);
                Waiter_PIN = Preferences.Get(SECTION_NAME + ".Waiter_PIN", string.Empty);
                NFC_IsEnabled = Preferences.Get(SECTION_NAME + ".NFC_IsEnabled", false);
                // The DateTime.MinValue default keeps file logging off on a fresh install.
                FileLoggingStopTime = Preferences.Get(SECTION_NAME + ".FileLoggingStopTime", DateTime.MinValue);
                // The nested Load swallows its own exceptions, so a failure there does not stop
                // the next line.
                prp_CustomerDeliveryData.Load();
                // Seeding the pair here means the first CheckIfLanguageWasChanged after a load
                // reports only changes made after the load.
                prp_LanguageCI_LastCheck = LanguageCI_UI + "|" + LanguageCI_Data;
            }
            catch (Exception ex)
            {
                _AppEngine.Logger.TraceEvent(TraceEventType.Error, 3, "{0} - Load: {1}.", CONST_ClassName, ex.Message);
            }
        }

        /// <summary>
        /// Null strings are written as empty strings, so they later load as "" rather than as their
        /// Load defaults.
        /// </summary>
        public void Save()
        {
            try
            {
                Preferences.Set(SECTION_NAME + ".DemoMode", (int)DemoMode);
                Preferences.Set(SECTION_NAME + ".DarkMode", DarkMode);
                Preferences.Set(SECTION_NAME + ".LanguageCI_UI", LanguageCI_UI ?? string.Empty);
                Preferences.Set(SECTION_NAME + ".LanguageCI_Data", LanguageCI_Data ?? string.Empty);
                Preferences.Set(SECTION_NAME + ".Waiter_PaymentTerminal", Waiter_PaymentTerminal);
                Preferences.Set(SECTION_NAME + ".Waiter_BillMenuPosition", (int)Waiter_BillMenuPositionLeft);
                Preferences.Set(SECTION_NAME + ".Waiter_TablesSpanCount", Waiter_TablesSpanCount ?? string.Empty);
                Preferences.Set(SECTION_NAME + ".Waiter_ShowImages", Waiter_ShowImages);
                Preferences.Set(SECTION_NAME + ".Waiter_ShowCategoriesName", Waiter_ShowCategoriesName);
                Preferences.Set(SECTION_NAME + ".Waiter_MergeItems", Waiter_MergeItems);
                Preferences.Set(SECTION_NAME + ".Waiter_ClosePageAfterSearch", Waiter_ClosePageAfterSearch);
                Preferences.Set(SECTION_NAME + ".Waiter_QuickSale_ShowSideDishMenu", Waiter_QuickSale_ShowSideDishMenu);
                Preferences.Set(SECTION_NAME + ".Waiter_PIN", Waiter_PIN ?? string.Empty);
                Preferences.Set(SECTION_NAME + ".NFC_IsEnabled", NFC_IsEnabled);
                Preferences.Set(SECTION_NAME + ".FileLoggingStopTime", FileLoggingStopTime);
                prp_CustomerDeliveryData.Save();
            }
            catch (Exception ex)
            {
                _AppEngine.Logger.TraceEvent(TraceEventType.Error, 3, "{0} - Save: {1}.", CONST_ClassName, ex.Message);
            }
        }
        #endregion

        #region Nested class
        /// <summary>
        /// The delivery customer's data and the last order sent from this device
        /// </summary>
        public class cls_CustomerDeliveryData
        {
            /// <summary>
            /// Built from the parent's constant, so nested keys read
            /// "UserSettings.CustomerDeliveryData.Name" and so on.
            /// </summary>
            private const string SECTION_NAME_DELIVERY = SECTION_NAME + ".CustomerDeliveryData";

            private string prp_Name; public string Name { get { return prp_Name; } set { prp_Name = value; } }
            private string prp_Phone; public string Phone { get { return prp_Phone; } set { prp_Phone = value; } }
            private string prp_Address; public string Address { get { return prp_Address; } set { prp_Address = value; } }
            private string prp_OrderNote; public string OrderNote { get { return prp_OrderNote; } set { prp_OrderNote = value; } }
            private bool prp_UserAgreement; public bool UserAgreement { get { return prp_UserAgreement; } set { prp_UserAgreement = value; } }
            private long prp_LastOrderIDNum; public long LastOrderIDNum { get { return prp_LastOrderIDNum; } set { prp_LastOrderIDNum = value; } }
            /// <summary>
            /// Persisted as an invariant-culture string because Preferences has no decimal type;
            /// example: 12.50 is saved as "12.50" and parsed back to 12.50.
            /// </summary>
            private decimal prp_LastOrderPriceWithVAT; public decimal LastOrderPriceWithVAT { get { return prp_LastOrderPriceWithVAT; } set { prp_LastOrderPriceWithVAT = value; } }
            private DateTime prp_LastOrderDateTimeSend; public DateTime LastOrderDateTimeSend { get { return prp_LastOrderDateTimeSend; } set { prp_LastOrderDateTimeSend = value; } }
            private DateTime prp_LastOrderDateTimeDelivery; public DateTime LastOrderDateTimeDelivery { get { return prp_LastOrderDateTimeDelivery; } set { prp_LastOrderDateTimeDelivery = value; } }

            /// <summary>
            /// An order was sent from this device for today
            /// </summary>
            public bool NowHasOrder
            {
                // Both conditions are needed: id 0 means no order was recorded, and the default
                // delivery time (year 1) never equals today. Example: id 1234 delivered yesterday
                // gives false.
                get { return LastOrderIDNum != 0 && LastOrderDateTimeDelivery.Date == DateTime.Today; }
            }

            /// <summary>
            /// Exceptions are swallowed; properties read before a failing key keep their new
            /// values, and the rest keep their previous ones.
            /// </summary>
            public void Load()
            {
                try
                {
                    Name = Preferences.Get(SECTION_NAME_DELIVERY + ".Name", string.Empty);
                    Phone = Preferences.Get(SECTION_NAME_DELIVERY + ".Phone", string.Empty);
                    Address = Preferences.Get(SECTION_NAME_DELIVERY + ".Address", string.Empty);
                    OrderNote = Preferences.Get(SECTION_NAME_DELIVERY + ".OrderNote", string.Empty);
                    UserAgreement = Preferences.Get(SECTION_NAME_DELIVERY + ".UserAgreement", false);
                    LastOrderIDNum = Preferences.Get(SECTION_NAME_DELIVERY + ".LastOrderIDNum", 0L);
                    decimal lc_Price;
                    // The TryParse result is ignored, so an unparsable stored string leaves
                    // lc_Price at 0; the invariant culture on both sides keeps "12.5" readable on
                    // devices whose culture uses a decimal comma.
                    decimal.TryParse(Preferences.Get(SECTION_NAME_DELIVERY + ".LastOrderPriceWithVAT", "0"), NumberStyles.Number, CultureInfo.InvariantCulture, out lc_Price);
                    LastOrderPriceWithVAT = lc_Price;
                    // default(DateTime) when the key is absent, so NowHasOrder stays false.
                    LastOrderDateTimeSend = Preferences.Get(SECTION_NAME_DELIVERY + ".LastOrderDateTimeSend", default(DateTime));
                    LastOrderDateTimeDelivery = Preferences.Get(SECTION_NAME_DELIVERY + ".LastOrderDateTimeDelivery", default(DateTime));
                }
                catch (Exception)
                {
                }
            }

            /// <summary>
            /// Exceptions are swallowed; keys written before a failure stay written.
            /// </summary>
            public void Save()
            {
                try
                {
                    Preferences.Set(SECTION_NAME_DELIVERY + ".Name", Name ?? string.Empty);
                    Preferences.Set(SECTION_NAME_DELIVERY + ".Phone", Phone ?? string.Empty);
                    Preferences.Set(SECTION_NAME_DELIVERY + ".Address", Address ?? string.Empty);
                    Preferences.Set(SECTION_NAME_DELIVERY + ".OrderNote", OrderNote ?? string.Empty);
                    Preferences.Set(SECTION_NAME_DELIVERY + ".UserAgreement", UserAgreement);
                    Preferences.Set(SECTION_NAME_DELIVERY + ".LastOrderIDNum", LastOrderIDNum);
                    // Invariant culture matches the parse in Load.
                    Preferences.Set(SECTION_NAME_DELIVERY + ".LastOrderPriceWithVAT", LastOrderPriceWithVAT.ToString(CultureInfo.InvariantCulture));
                    Preferences.Set(SECTION_NAME_DELIVERY + ".LastOrderDateTimeSend", LastOrderDateTimeSend);
                    Preferences.Set(SECTION_NAME_DELIVERY + ".LastOrderDateTimeDelivery", LastOrderDateTimeDelivery);
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion
    }
}
