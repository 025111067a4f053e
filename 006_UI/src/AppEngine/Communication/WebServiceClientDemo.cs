/*
 * Implements the cash-register web-service calls entirely in memory for demo modes, answering from
 * fixed sample values, from SOAP response XML embedded as resources, or from a local list of open
 * bills, usually after a Pause. Bill-editing calls find a bill through z_FindIndex_BillOpen,
 * rebuild its Items array and refresh TotalPrice, while shared counters issue bill IDs, item IDs
 * and register numbers. Menu categories and stock cards are parsed on first request and then kept
 * in fields. Only Ping, GetLoginSalt and the three logins require a prior successful Initialize.
 * Results travel in ZalvonoException, with new IDs or document numbers in ExceptionData.
 */
namespace GARVETRA.AppEngine.Communication
{
    using Solletia.Basic.Exceptions;
    using GARVETRA.Resources.Language;
    using OBERONCashRegisterService;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IdentityModel.Selectors;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Security;
    using System.Runtime.Serialization;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;
    using System.Threading.Tasks;
    using System.Xml;
    using Xamarin.Forms;


    /// <summary>
    /// Podporovaný nová architektúra WCFService
    /// </summary>
    public class WebServiceClientDemo : WebServiceClientBase
    {
        #region CONST
        //-------------->>> CONST
        private const string CONST_MSGBOX_ServiceNotInitialize = "WebService nie je inicializovaný.";
        private const string CONST_MSGBOX_ServiceNotReturnData = "WebService nevrátil požadované údaje.";
        //-------------->>> CONST END
        #endregion


        #region Local Data
        //-------------->>> LocalData
        private long lc_NewIDNumBill;
        /// <summary>
        /// Next ID for a bill item. Like the bill counter, it starts at 1 in the constructor and is
        /// shared by all bills, so IDs issued from it don't repeat within one instance, even across
        /// bills. Every call that creates an item reads it and then increments it: new bill, added
        /// items, single item and move.
        /// </summary>
        private long lc_NewIDNumBillItem;
        /// <summary>
        /// Open bills held in memory, in creation order. The field stays null until the first call
        /// that needs it. GetBillsOpen, SetNewBillOpen, the item and discount setters and
        /// z_FindIndex_BillOpen each create it when it is missing. DeleteBillOpen and BillRegister
        /// are the only calls that remove entries.
        /// </summary>
        List<BillOpen> lc_BillOpenList;
        /// <summary>
        /// Stock-card cache. The constructor sets it to an empty array, so GetStockCards loads the
        /// resource on its first call. After a load that yields cards, later calls return the same
        /// array.
        /// </summary>
        private StockCard[] lc_StockCardsList;
        private List<StockCardDetail> lc_StockCardDetailsList;
        /// <summary>
        /// Menu-category cache. It is null until GetMenuCategories loads it from the embedded
        /// resource, and it is reloaded whenever it is null or empty.
        /// </summary>
        private MenuCategory[] lc_MenuCategoryList;

        /// <summary>
        /// Sequence for the document numbers produced by BillRegister. Each number is formatted
        /// with four digits after the DEMO- prefix, and the sequence is incremented after each
        /// successful registration.
        /// </summary>
        private long lc_BillRegisterNumber = 1;
        /// <summary>
        /// Captured once, in UTC, when the instance is created. GetStockCardsLastUpdate returns
        /// this same value for the lifetime of the object.
        /// </summary>
        private DateTime lc_StockCard_LastUpdate = DateTime.Now.ToUniversalTime();
        /// <summary>
        /// Set by each login method to a fixed value that depends on the kind of login. The last
        /// login call wins.
        /// </summary>
        private string lc_USER_GUID = string.Empty;
        /// <summary>
        /// Guards Dispose so that its cleanup runs only once.
        /// </summary>
        private bool disposedValue;
        //-------------->>> LocalData END
        #endregion

        #region Properties
        //-------------->>> Properties
        private bool prp_IsInitialize;
        /// <summary>
        /// True only after Initialize received a non-null address. Dispose resets it to false.
        /// </summary>
        public override bool IsInitialize { get { return prp_IsInitialize; } }

        private string prp_IPAddress;
        public override string IPAddress { get { return prp_IPAddress; } }

        private bool prp_IsSSL;
        /// <summary>
        /// Holds the flag last passed to Initialize.
        /// </summary>
        public override bool IsSSL { get { return prp_IsSSL; } }

        private OBERONCashRegisterServiceClient prp_WebServiceClientBase;
        /// <summary>
        /// Service proxy exposed to callers. When it is set, Dispose closes it and clears the
        /// field.
        /// </summary>
        public OBERONCashRegisterServiceClient WebServiceClientBase { get { return prp_WebServiceClientBase; } }
        //-------------->>> Properties END
        #endregion

        #region Initialize
        public WebServiceClientDemo(AppEngine appEngine) : base(appEngine)
        {
            // IDs issued by this instance start at 1 for both bills and bill items.
            lc_NewIDNumBill = 1;
            lc_NewIDNumBillItem = 1;
            // An empty array rather than null. GetStockCards treats both as "not loaded", so its
            // first call reads the resource.
            lc_StockCardsList = new StockCard[] { };
            lc_StockCardDetailsList = new List<StockCardDetail>();
        }
        #endregion

        #region Public Method
        /// <summary>
        /// Inicializácia hodnôt
        /// </summary>
        /// <param name="u_OBERONCenter_IPAddress"></param>
        /// <param name="u_IsSSL"></param>
        /// <returns></returns>
        public override ZalvonoException Initialize(string u_OBERONCenter_IPAddress, bool u_IsSSL)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            try
            {
                //INITIALIZE
                prp_IsSSL = u_IsSSL;
                // IsInitialize is cleared before validation. A rejected address therefore leaves
                // the client uninitialized, even if an earlier call had succeeded.
                prp_IsInitialize = false;
                // Only null is rejected. An empty or malformed address still initializes, since no
                // connection is opened here.
                prp_IPAddress = u_OBERONCenter_IPAddress;

                //VALUE CHECKING
                if (prp_IPAddress is null)
                {
                    //NOT SPECIFY IP ADDRESS
                    z_Return = ZalvonoException.Get(AppResources.msg_ConnectionInitializeUnspecifiedIP);
                    return z_Return;
                }
                //

                //PROCESSING
                prp_IsInitialize = true;
                //

                //CONFIRMATION
                z_Return.Result = true;
                //
            }
            catch (Exception) { }

            // The catch swallows any exception without changing z_Return, so a failure shows only
            // as a result whose Result was never set to true.
            return z_Return;
        }
        /// <summary>
        /// Ping Webservice
        /// </summary>
        /// <returns></returns>
        public override ZalvonoException Ping(ref string urf_IPAddress)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            // urf_IPAddress is set to null first, so a call rejected for a missing Initialize
            // hands back null. On success it carries a fixed host text rather than a resolved
            // address.
            try
            {
                //INITIALIZE
                urf_IPAddress = null;

                //VALUE CHECKING
                if (!IsInitialize)
                {
                    //NOT INITIALIZE SERVICE
                    z_Return = ZalvonoException.Get(CONST_MSGBOX_ServiceNotInitialize);
                    return z_Return;
                }
                //

                //PROCESSING
                urf_IPAddress = "Locahost";
                // Pause delays the reply. The amounts used across this class range from 30 here to
                // 3000 in UploadApplicationLog.
                Solletia.Basic.Timers.Time.Pause(30);
                //

                //CONFIRMATION
                z_Return.Result = true;
                //
            }
            catch (Exception) { }

            return z_Return;
        }
        /// <summary>
        /// Vráti informácie o verzii WCF Interface a eMenu.
        /// </summary> 
        /// <param name="urf_VersionInfo">Objekt informácií o verzii WCF Interface a eMenu</param>
        /// <returns></returns>
        public override ZalvonoException GetVersion(ref VersionInfo urf_VersionInfo)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            try
            {
                // There is no IsInitialize check, so version data is returned even before
                // Initialize. The out object is filled before the pause.
                urf_VersionInfo = new VersionInfo();
                urf_VersionInfo.OBERONVersion = "Demo";
                urf_VersionInfo.InterfaceVersion = "Local Demo";

                //INITIALIZE
                Solletia.Basic.Timers.Time.Pause(100);

                //CONFIRMATION
                z_Return.Result = true;
                //
            }
            catch (Exception) { }

            return z_Return;
        }
        /// <summary>
        /// Dynamicky vytvorenie solenej hodnoty pre PIN login
        /// </summary>
        /// <param name="u_UserName">Používateľské meno</param>
        /// <param name="urf_SALT_Value">Solená hodnota (SALT)</param>
        /// <returns></returns>
        public override ZalvonoException GetLoginSalt(string u_UserName, ref string urf_SALT_Value)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();
            var z_Result = new ResultValueOfstring();

            try
            {
                //VALUE CHECKING
                if (!IsInitialize)
                {
                    //NOT INITIALIZE SERVICE
                    z_Return = ZalvonoException.Get(CONST_MSGBOX_ServiceNotInitialize);
                    return z_Return;
                }
                //

                //PROCESSING
                urf_SALT_Value = "LocalSaltForDemo";
                // Every user gets the same fixed salt, so a hash the caller builds from it is the
                // same in every session.
                Solletia.Basic.Timers.Time.Pause(50);
                //

                //CONFIRMATION
                z_Return.Result = true;
                //
            }
            catch (Exception ex)
            {
                // Unlike Ping and the login calls, this catch passes the exception message back to
                // the caller.
                z_Return = ZalvonoException.Get(ex.Message);
            }

            //RETURN
            return z_Return;
        }
        /// <summary>
        /// Prihlásenie pomocou PIN
        /// </summary>
        /// <param name="u_DeviceIdentifier"></param>
        /// <param name="u_PINWithHash"></param>
        /// <returns></returns>
        public override ZalvonoException LoginWithPIN(string u_DeviceIdentifier, string u_PINWithHash)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            try
            {
                //VALUE CHECKING
                if (!IsInitialize)
                {
                    //NOT INITIALIZE SERVICE
                    z_Return = ZalvonoException.Get(CONST_MSGBOX_ServiceNotInitialize);
                    return z_Return;
                }
                //

                //PROCESING
                lc_USER_GUID = "GUID-DEMO-WAITER";
                // Once Initialize has run, any PIN hash and device identifier succeed. The call
                // only records the waiter marker in lc_USER_GUID.
                Solletia.Basic.Timers.Time.Pause(150);
                //

                //CONFIRMATION
                z_Return.Result = true;
                //
            }
            catch (Exception) { }

            return z_Return;
        }
        /// <summary>
        /// Prihlásenie pre Webové služby
        /// </summary>
        /// <param name="u_DeviceIdentifier"></param>
        /// <param name="u_UserName"></param>
        /// <param name="u_PasswordHash"></param>
        /// <returns></returns>
        public override ZalvonoException LoginToWebservice(string u_DeviceIdentifier, string u_UserName, string u_PasswordHash)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            try
            {
                //VALUE CHECKING
                if (!IsInitialize)
                {
                    //NOT INITIALIZE SERVICE
                    z_Return = ZalvonoException.Get(CONST_MSGBOX_ServiceNotInitialize);
                    return z_Return;
                }
                //

                //PROCESSING
                lc_USER_GUID = "GUID-DEMO-GARVETRA";
                // Credentials are accepted as given. This login stores its own marker, overwriting
                // any marker from an earlier login.
                Solletia.Basic.Timers.Time.Pause(300);
                //

                //CONFIRMATION
                z_Return.Result = true;
                //
            }
            catch (Exception) { }

            return z_Return;
        }
        /// <summary>
        /// Anonymný prihlásenie bez hesla pre Webové služby
        /// </summary>
        /// <param name="u_DeviceIdentifier"></param>
        /// <returns></returns>
        public override ZalvonoException LoginForEveryone(string u_DeviceIdentifier)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            try
            {
                //VALUE CHECKING
                if (!IsInitialize)
                {
                    //NOT INITIALIZE SERVICE
                    z_Return = ZalvonoException.Get(CONST_MSGBOX_ServiceNotInitialize);
                    return z_Return;
                }
                //

                //PROCESSING
                lc_USER_GUID = "GUID-DEMO-GUEST";
                // The anonymous login differs from the other two only in the marker it stores.
                Solletia.Basic.Timers.Time.Pause(300);
                //

                //CONFIRMATION
                z_Return.Result = true;
                //
            }
            catch (Exception) { }

            return z_Return;
        }
        /// <summary>
        /// Vráti nastavenia spoločnosti
        /// </summary>
        /// <param name="urf_CompanySettings">Nastavenia spoločnosti</param>
        /// <returns></returns>
        public override ZalvonoException GetCompanySettings(ref CompanySettings urf_CompanySettings)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            try
            {
                // A fresh CompanySettings is built on every call, so a caller can change the
                // returned object without affecting later calls. No IsInitialize check applies.
                urf_CompanySettings = new CompanySettings();
                urf_CompanySettings.eMenu_Name = "eMenu Demo";
                urf_CompanySettings.Currency = "EUR";

                urf_CompanySettings.AccountingPeriod = new AccountingPeriod();
                // The accounting period is the current calendar year, written as day.month.year
                // strings. For year Y read from DateTime.Now, the period begins "01.01.Y", ends
                // "31.12.Y" and is named "Y".
                urf_CompanySettings.AccountingPeriod.DateBegin = string.Format("01.01.{0}", DateTime.Now.Year);
                urf_CompanySettings.AccountingPeriod.DateEnd = string.Format("31.12.{0}", DateTime.Now.Year);
                urf_CompanySettings.AccountingPeriod.Name = DateTime.Now.Year.ToString();
                urf_CompanySettings.CashRegisterPriceLevel = 1;
                // The lower and upper VAT rates are fixed at 10 and 20, and the cash-register
                // price level is always 1.
                urf_CompanySettings.VATRateLower = 10;
                urf_CompanySettings.VATRateUpper = 20;
                urf_CompanySettings.CashRegisterCustomerTips = CashRegisterOBERON_Settingsenm_CashRegisterCustomerTips.TipsMedium;
                // The demo mode chosen in the user settings decides which service mode is reported
                // back. A mode without a case here maps to Unknown.
                switch (_AppEngine.AppConfigurationGARVETRA.UserSettings.DemoMode)
                {
                    case GARVETRA.AppEngine.AppConfiguration.UserSettings.enm_DemoMode.Menu_FoodDelivery:
                        urf_CompanySettings.CashRegisterWebServiceMode = AppConfiguration_Usercls_WebServicesOBERONCashRegisterenm_CashRegisterWebServiceMode.Menu_FoodDelivery;
                        // Food-delivery mode is also reported as open today from 00:00 to 23:59,
                        // with a minimum time of 50. This matches the value GetDeliveryTime
                        // returns.
                        urf_CompanySettings.eMenu_FoodDelivery_IsTodayOpen = true;
                        urf_CompanySettings.eMenu_FoodDelivery_OpenHours_From = "00:00";
                        urf_CompanySettings.eMenu_FoodDelivery_OpenHours_To = "23:59";
                        urf_CompanySettings.eMenu_FoodDelivery_TimeMin = 50;
                        break;
                    case GARVETRA.AppEngine.AppConfiguration.UserSettings.enm_DemoMode.Menu_ReadOnly:
                        urf_CompanySettings.CashRegisterWebServiceMode = AppConfiguration_Usercls_WebServicesOBERONCashRegisterenm_CashRegisterWebServiceMode.Menu_ReadOnly;
                        break;
                    case GARVETRA.AppEngine.AppConfiguration.UserSettings.enm_DemoMode.Menu_WithOrders:
                        urf_CompanySettings.CashRegisterWebServiceMode = AppConfiguration_Usercls_WebServicesOBERONCashRegisterenm_CashRegisterWebServiceMode.Menu_WithOrders;
                        break;
                    case GARVETRA.AppEngine.AppConfiguration.UserSettings.enm_DemoMode.MobileWaiter:
                        urf_CompanySettings.CashRegisterWebServiceMode = AppConfiguration_Usercls_WebServicesOBERONCashRegisterenm_CashRegisterWebServiceMode.MobileWaiter;
                        break;
                    default:
                        urf_CompanySettings.CashRegisterWebServiceMode = AppConfiguration_Usercls_WebServicesOBERONCashRegisterenm_CashRegisterWebServiceMode.Unknown;
                        break;
                }

                //CONFIRMATION
                z_Return.Result = true;
                //
            }
            catch (Exception ex)
            {
                z_Return = ZalvonoException.Get(ex.Message);
            }

            return z_Return;
        }
        /// <summary>
        /// Vráti informácie o prevádzke reštaurácie.
        /// </summary>
        /// <param name="urf_CompanyInfo">Informácie o prevádzke:
        ///Name = Názov
        ///Address_City = Mesto
        ///Address_Country = Krajina
        ///Address_State = Štát
        ///Address_Street = Ulica, číslo
        ///Address_PostalCode = PSČ
        ///Email = E-Mail
        ///IdentificationNumber = Identifikačné číslo
        ///IdentificationNumber_TAX = DIĆ
        ///IdentificationNumber_VAT = IČDPH/IC DPH
        ///WebPage = Internetová stránka
        ///PhoneNumber = Telefón</param>
        /// <returns></returns>
        public override ZalvonoException GetCompanyInfo(ref CompanyInfo urf_CompanyInfo)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            try
            {
                // Placeholder company data is rebuilt on every call. Address_State is the one
                // documented field left unset.
                urf_CompanyInfo = new CompanyInfo();
                urf_CompanyInfo.Name = "GARVETRA Demo";
                urf_CompanyInfo.Address_City = "Ukážkovo";
                urf_CompanyInfo.Address_Country = "Slovenská republika";
                urf_CompanyInfo.Address_Street = "Ukážková 1";
                urf_CompanyInfo.Address_PostalCode = "000 00";
                urf_CompanyInfo.Email = "demo@company.example";
                urf_CompanyInfo.IdentificationNumber = "1111111111";
                urf_CompanyInfo.IdentificationNumber_TAX = "2222222222";
                urf_CompanyInfo.IdentificationNumber_VAT = "SK2222222222";
                urf_CompanyInfo.WebPage = "www.company.example";
                urf_CompanyInfo.PhoneNumber = "000 000 0 000";


                //INITIALIZE
                Solletia.Basic.Timers.Time.Pause(100);

                //CONFIRMATION
                z_Return.Result = true;
                //
            }
            catch (Exception ex)
            {
                z_Return = ZalvonoException.Get(ex.Message);
            }

            return z_Return;
        }
        /// <summary>
        /// Kódy lokalizačných súborov uvedené v LangCode a názvy jazykov, ktoré sú uvedené v Name.
        /// </summary>
        /// <param name="urf_Languages">
        /// Pole Languages, ktoré obsahuje
        /// zoznam jazykov.
        /// Language:
        /// LangCode = Kód jazyka.
        /// Name = Názov jazyka.</param>
        /// <returns></returns>
        public override ZalvonoException GetLanguages(ref Language[] urf_Languages)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            try
            {
                // A single Slovak entry is offered, so language selection has exactly one choice.
                var z_LanguageList = new List<Language>();
                z_LanguageList.Add(new Language() { LangCode = "sk", Name = "Slovenčina" });

                // //INITIALIZE
                Solletia.Basic.Timers.Time.Pause(100);

                urf_Languages = z_LanguageList.ToArray();

                //CONFIRMATION
                z_Return.Result = true;
                //
            }
            catch (Exception ex)
            {
                z_Return = ZalvonoException.Get(ex.Message);
            }

            return z_Return;
        }
        /// <summary>
        /// Odoslanie logu aplikácie.
        /// </summary>
        /// <param name="logFileData">Údaje logu aplikácie.</param>
        /// <returns></returns>
        public override ZalvonoException UploadApplicationLog(Stream logFileData)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            // The call only waits for the longest pause in this class and then reports success.
            try
            {
                // //INITIALIZE
                Solletia.Basic.Timers.Time.Pause(3000);

                //CONFIRMATION
                z_Return.Result = true;
                //
            }
            catch (Exception ex)
            {
                z_Return = ZalvonoException.Get(ex.Message);
            }

            return z_Return;
        }
        /// <summary>
        /// Prehľad používaných otvorených stolov z definície v systéme OBERON.
        /// </summary>
        /// <param name="urf_BillOpensDefinition">Definícia otvorených účtov (stolov).</param>
        /// <returns></returns>
        public override ZalvonoException GetBillsOpenDefinition(ref BillOpenDefinition[] urf_BillOpensDefinition)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            try
            {
                // Builds 30 table definitions: tables 1–12 in the restaurant, an owner table
                // numbered 91, an employees table numbered 92, and terrace tables 21–36.
                BillOpenDefinition z_Definition;

                var z_BillOpenDefinitionList = new List<BillOpenDefinition>();

                // z_Number is a running IDNum kept apart from the table Number. IDNum runs 1–30
                // without gaps while Number jumps; for example, terrace table 21 gets IDNum 15.
                int z_Number = 1;
                for (int i = 1; i <= 12; i++)
                {
                    z_Definition = new BillOpenDefinition();
                    z_Definition.Number = i;
                    z_Definition.Name = string.Format("{0} {1}", AppResources.CommonText_Table, z_Definition.Number);
                    // Color is a semicolon-separated string of four components. All restaurant
                    // tables share one value, while the owner table, the employees table and the
                    // terrace tables each use their own.
                    z_Definition.Color = "255;255;255;255";
                    z_Definition.Space = AppResources.CommonText_Restaurant;
                    // Sorting copies the table Number. When ordered by Sorting, the special tables
                    // 91 and 92 therefore come after all terrace tables.
                    z_Definition.Sorting = z_Definition.Number;
                    z_Definition.Zone = z_Definition.Space;
                    z_Definition.IDNum = z_Number;
                    z_BillOpenDefinitionList.Add(z_Definition);
                    z_Number++;
                }
                // The owner table gets Number 91 and IDNum 13. Its name joins the localized words
                // for table and owner.
                z_Definition = new BillOpenDefinition();
                z_Definition.Number = 91;
                z_Definition.Name = string.Format("{0} {1}", AppResources.CommonText_Table, AppResources.CommonText_Owner);
                z_Definition.Color = "255;230;86;86";
                z_Definition.Space = AppResources.CommonText_Restaurant;
                z_Definition.Sorting = z_Definition.Number;
                z_Definition.Zone = z_Definition.Space;
                z_Definition.IDNum = z_Number;
                z_BillOpenDefinitionList.Add(z_Definition);
                z_Number++;

                // The employees table gets Number 92 and IDNum 14. Its name is only the localized
                // employees text.
                z_Definition = new BillOpenDefinition();
                z_Definition.Number = 92;
                z_Definition.Name = AppResources.CommonText_Employees;
                z_Definition.Color = "255;215;166;166";
                z_Definition.Space = AppResources.CommonText_Restaurant;
                z_Definition.Sorting = z_Definition.Number;
                z_Definition.Zone = z_Definition.Space;
                z_Definition.IDNum = z_Number;
                z_BillOpenDefinitionList.Add(z_Definition);
                z_Number++;

                // The sixteen terrace tables get IDNum 15–30. Space and Zone both hold the
                // localized terrace text.
                for (int i = 21; i <= 36; i++)
                {
                    z_Definition = new BillOpenDefinition();
                    z_Definition.Number = i;
                    z_Definition.Name = string.Format("{0} {1}", AppResources.CommonText_Table, z_Definition.Number);
                    z_Definition.Color = "255;255;150;150";
                    z_Definition.Space = AppResources.CommonText_Terrace;
                    z_Definition.IDNum = z_Number;
                    z_Definition.Sorting = z_Definition.Number;
                    z_Definition.Zone = z_Definition.Space;
                    z_BillOpenDefinitionList.Add(z_Definition);
                    z_Number++;
                }

                // Definitions are rebuilt on every call, so each caller gets its own array.
                urf_BillOpensDefinition = z_BillOpenDefinitionList.ToArray();

                //INITIALIZE
                Solletia.Basic.Timers.Time.Pause(100);

                //CONFIRMATION
                z_Return.Result = true;
                //
            }
            catch (Exception ex)
            {
                z_Return = ZalvonoException.Get(ex.Message);
            }

            return z_Return;
        }
        /// <summary>
        /// Informácie o otvorenom účte na základe ID. ID účtu/stola pre ktoré chcem informácie získať.
        /// </summary>
        /// <param name="u_IDNum">ID účtu/stola</param>
        /// <param name="urf_BillOpen">Informácie o účte/stole</param>
        /// <returns></returns>
        public override ZalvonoException GetBillOpen(long u_IDNum, ref BillOpen urf_BillOpen)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            try
            {
                // There is no Initialize check. This returns the stored list entry itself, items
                // included, whereas GetBillsOpen hands out serializer copies.
                var z_BillOpenIndex = -1;
                z_Return = z_FindIndex_BillOpen(u_IDNum, ref z_BillOpenIndex);
                if (!z_Return.Result)
                {
                    // A missing bill returns the finder's NotFound result unchanged, and
                    // urf_BillOpen keeps whatever the caller passed in.
                    return z_Return;
                }
                urf_BillOpen = lc_BillOpenList[z_BillOpenIndex];

                //INITIALIZE
                Solletia.Basic.Timers.Time.Pause(200);

                //CONFIRMATION
                z_Return.Result = true;
                //
            }
            catch (Exception ex)
            {
                z_Return = ZalvonoException.Get(ex.Message);
            }

            return z_Return;
        }
        /// <summary>
        /// Prehľad otvorených účtov
        /// </summary>
        /// <param name="urf_BillOpens">Zoznam otvorených účtov a ich základných údajov</param>
        /// <returns></returns>
        public override ZalvonoException GetBillsOpen(ref BillOpen[] urf_BillOpens)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            try
            {
                // The list is created here so that the serializer below always gets an array, even
                // an empty one.
                if (lc_BillOpenList is null)
                {
                    lc_BillOpenList = new List<BillOpen>();
                }

                // Prehľad bez položiek, ako ho dáva služba (GetBillsOpen(false)).
                var z_Serializer = new DataContractSerializer(typeof(BillOpen[]));
                // Writing the list out and reading it back through DataContractSerializer yields a
                // separate set of BillOpen objects. The next step can then clear Items on those
                // copies instead of on the stored bills.
                using (var z_MemoryStream = new MemoryStream())
                {
                    z_Serializer.WriteObject(z_MemoryStream, lc_BillOpenList.ToArray());
                    z_MemoryStream.Position = 0;
                    urf_BillOpens = (BillOpen[])z_Serializer.ReadObject(z_MemoryStream);
                }
                // Items is nulled on each copy to give a summary without items. For example, two
                // stored bills with three items each come back as two copies with Items null,
                // while both stored bills keep their three items.
                Array.ForEach(urf_BillOpens, z_BillOpen => z_BillOpen.Items = null);

                //INITIALIZE
                Solletia.Basic.Timers.Time.Pause(300);

                //CONFIRMATION
                z_Return.Result = true;
                //
            }
            catch (Exception ex)
            {
                z_Return = ZalvonoException.Get(ex.Message);
            }

            return z_Return;
        }
        /// <summary>
        /// Vytvorenie nového otvoreného účtu.
        /// </summary>
        /// <param name="u_BillOpen">Otvorený účet a jeho položky</param>
        /// <param name="u_PrintOrder">Vytlačiť objednávku</param>
        /// <returns>ExceptionData obsahuje ID vytvoreného účtu</returns>
        public override ZalvonoException SetNewBillOpen(BillOpen u_BillOpen, bool u_PrintOrder)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            try
            {
                if (lc_BillOpenList is null)
                {
                    lc_BillOpenList = new List<BillOpen>();
                }

                // The bill takes the next bill ID before anything else can fail, so the counter
                // advances even if a later step throws. On a new instance the first bill gets
                // IDNum 1 and the counter becomes 2.
                u_BillOpen.IDNum = lc_NewIDNumBill;
                lc_NewIDNumBill++;

                // If Items is null, this List constructor throws. The catch then returns the
                // message without adding the bill, although the bill counter has already moved on.
                var z_BillOpenItemList = new List<BillOpenItem>(u_BillOpen.Items);
                z_BillOpenItemList.ForEach(item =>
                {
                    // Printing sets PrinterOrderFlag to 1 on every item. Without printing, every
                    // item is marked -1.
                    if (u_PrintOrder)
                    {
                        item.PrinterOrderFlag = 1;
                    }
                    else
                    {
                        item.PrinterOrderFlag = -1;
                    }
                    // Each item gets its own ID in list order. For example, with the item counter
                    // at 4, a bill with three items gets item IDs 4, 5 and 6 and leaves the
                    // counter at 7.
                    item.IDNum = lc_NewIDNumBillItem;
                    lc_NewIDNumBillItem++;
                });
                u_BillOpen.Items = z_BillOpenItemList.ToArray();
                // TotalPrice is not recomputed here, so the bill keeps the total it arrived with.
                // The last-update stamp is set to now in the SOAP date format.
                u_BillOpen.DateTime_LastUpdate = Solletia.Basic.DateAndTime.Convert_DateTime_ToSOAP(System.DateTime.Now);

                lc_BillOpenList.Add(u_BillOpen);

                // The new bill ID goes back as text in ExceptionData, for example "1" for the
                // first bill of an instance.
                z_Return.ExceptionData = u_BillOpen.IDNum.ToString();

                //INITIALIZE
                Solletia.Basic.Timers.Time.Pause(300);

                //CONFIRMATION
                z_Return.Result = true;
                //
            }
            catch (Exception ex)
            {
                z_Return = ZalvonoException.Get(ex.Message);
            }

            return z_Return;
        }
        /// <summary>
        /// Post požiadavka na vloženie položiek na otvorený účet.
        /// </summary>
        /// <param name="u_IDNumBillOpen"></param>
        /// <param name="u_BillOpenItems"></param>
        /// <param name="u_PrintOrder"></param>
        /// <returns></returns>
        public override ZalvonoException SetNewBillOpenItems(long u_IDNumBillOpen, BillOpenItem[] u_BillOpenItems, bool u_PrintOrder)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            try
            {
                var z_BillOpenIndex = -1;
                if (lc_BillOpenList is null)
                {
                    lc_BillOpenList = new List<BillOpen>();
                }

                // The bill must already exist. An unknown ID returns NotFound and adds nothing.
                z_Return = z_FindIndex_BillOpen(u_IDNumBillOpen, ref z_BillOpenIndex);
                if (!z_Return.Result)
                {
                    return z_Return;
                }
                var z_BillOpen = lc_BillOpenList[z_BillOpenIndex];

                // Existing items come first and the new ones are appended. Any index at or past
                // the old item count therefore marks a new item.
                var z_BillOpenItemList = new List<BillOpenItem>();
                z_BillOpenItemList.AddRange(z_BillOpen.Items);
                z_BillOpenItemList.AddRange(u_BillOpenItems);

                decimal z_Total;
                z_Total = 0;
                // One pass both totals every item and prepares the new ones. For example, existing
                // items priced 3.50 and 2.00 plus one new item at 4.00 give TotalPrice 9.50, and
                // only the item at index 2 gets a fresh ID and timestamp.
                for (int i = 0; i < z_BillOpenItemList.Count; i++)
                {
                    z_Total += z_BillOpenItemList[i].PriceWithVAT;
                    // Existing items count toward the total but are otherwise skipped, so their
                    // IDs, flags and times stay as they were.
                    if (i < z_BillOpen.Items.Length) { continue; }
                    z_BillOpenItemList[i].IDNum = lc_NewIDNumBillItem;
                    lc_NewIDNumBillItem++;
                    // Without printing, a new item's PrinterOrderFlag is left as the caller sent
                    // it, unlike SetNewBillOpen, which writes -1.
                    if (u_PrintOrder) { z_BillOpenItemList[i].PrinterOrderFlag = 1; }
                    z_BillOpenItemList[i].DateTime = Solletia.Basic.DateAndTime.Convert_DateTime_ToSOAP(System.DateTime.Now);
                }

                // The total is written only after the loop has covered both old and new items.
                z_BillOpen.TotalPrice = z_Total;
                z_BillOpen.Items = z_BillOpenItemList.ToArray();
                z_BillOpen.DateTime_LastUpdate = Solletia.Basic.DateAndTime.Convert_DateTime_ToSOAP(System.DateTime.Now);

                //INITIALIZE
                Solletia.Basic.Timers.Time.Pause(300);

                //CONFIRMATION
                z_Return.Result = true;
                //
            }
            catch (Exception ex)
            {
                z_Return = ZalvonoException.Get(ex.Message);
            }

            return z_Return;
        }
        /// <summary>
        /// Post požiadavka na vloženie otvorenej položky.
        /// </summary>
        /// <param name="u_IDNumBillOpen"></param>
        /// <param name="u_IDNumBillOpenItem"></param>
        /// <param name="u_BillOpenItem"></param>
        /// <returns></returns>
        public override ZalvonoException SetBillOpenItem(long u_IDNumBillOpen, long u_IDNumBillOpenItem, BillOpenItem u_BillOpenItem)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            try
            {
                var z_BillOpenIndex = -1;
                if (lc_BillOpenList is null)
                {
                    lc_BillOpenList = new List<BillOpen>();
                }

                z_Return = z_FindIndex_BillOpen(u_IDNumBillOpen, ref z_BillOpenIndex);
                if (!z_Return.Result)
                {
                    return z_Return;
                }
                // The current items are copied into a list so that one entry can be appended and
                // the longer array written back.
                var z_BillOpenItemList = new List<BillOpenItem>(lc_BillOpenList[z_BillOpenIndex].Items);

                // The next counter ID overwrites whatever IDNum the item carried. That ID is
                // returned in ExceptionData.
                u_BillOpenItem.IDNum = lc_NewIDNumBillItem;
                lc_NewIDNumBillItem++;

                z_BillOpenItemList.Add(u_BillOpenItem);

                // The rebuilt array is stored first, so that z_CalculatePriceTotal includes the
                // new item in TotalPrice.
                lc_BillOpenList[z_BillOpenIndex].Items = z_BillOpenItemList.ToArray();
                z_CalculatePriceTotal(lc_BillOpenList[z_BillOpenIndex]);


                z_Return.ExceptionData = u_BillOpenItem.IDNum.ToString();

                //INITIALIZE
                Solletia.Basic.Timers.Time.Pause(1500);

                //CONFIRMATION
                z_Return.Result = true;
                //
            }
            catch (Exception ex)
            {
                z_Return = ZalvonoException.Get(ex.Message);
            }

            return z_Return;
        }
        /// <summary>
        /// Požiadavka na vymazanie celého otvoreného účtu. Vymazať je možné len nulový účet.
        /// </summary>
        /// <param name="u_IDNumBillOpen"></param>
        /// <returns></returns>
        public override ZalvonoException DeleteBillOpen(long u_IDNumBillOpen)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            try
            {
                var z_BillOpenIndex = -1;
                z_Return = z_FindIndex_BillOpen(u_IDNumBillOpen, ref z_BillOpenIndex);
                if (!z_Return.Result)
                {
                    return z_Return;
                }

                // Only a bill whose TotalPrice is exactly zero may be deleted; any other total
                // returns an error and leaves the bill in place. A bill whose items were all
                // removed through DeleteBillOpenItem has total 0 and qualifies.
                if (lc_BillOpenList[z_BillOpenIndex].TotalPrice != 0)
                {
                    z_Return = ZalvonoException.Get("Vymazať je možné len nulový účet.");
                    return z_Return;
                }

                // Removal shifts later bills down. This is harmless because every lookup in this
                // class finds bills by ID, never by a stored index.
                lc_BillOpenList.RemoveAt(z_BillOpenIndex);

                //CONFIRMATION
                z_Return.Result = true;
                //
            }
            catch (Exception ex)
            {
                z_Return = ZalvonoException.Get(ex.Message);
            }

            return z_Return;
        }
        /// <summary>
        /// Požiadavka na vymazanie otvorenej položky.
        /// </summary>
        /// <param name="u_IDNumBillOpen"></param>
        /// <param name="u_IDNumBillOpenItem"></param>
        /// <returns></returns>
        public override ZalvonoException DeleteBillOpenItem(long u_IDNumBillOpen, long u_IDNumBillOpenItem)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            try
            {
                var z_BillOpenIndex = -1; var z_BillItemIndex = -1;
                z_Return = z_FindIndex_BillOpen(u_IDNumBillOpen, ref z_BillOpenIndex);
                if (!z_Return.Result)
                {
                    return z_Return;
                }
                // The items are copied into a list so that one entry can be removed and the
                // shortened array written back.
                var z_BillOpenItemList = new List<BillOpenItem>(lc_BillOpenList[z_BillOpenIndex].Items);

                // The item is matched by IDNum within this bill only. An ID that belongs to
                // another bill yields NotFound.
                z_Return = z_FindIndex_BillOpenItem(z_BillOpenItemList, u_IDNumBillOpenItem, ref z_BillItemIndex);
                if (!z_Return.Result)
                {
                    return z_Return;
                }

                z_BillOpenItemList.RemoveAt(z_BillItemIndex);

                lc_BillOpenList[z_BillOpenIndex].Items = z_BillOpenItemList.ToArray();
                // Recomputing after the write-back lowers TotalPrice by the removed item's
                // PriceWithVAT.
                z_CalculatePriceTotal(lc_BillOpenList[z_BillOpenIndex]);

                //CONFIRMATION
                z_Return.Result = true;
                //
            }
            catch (Exception ex)
            {
                z_Return = ZalvonoException.Get(ex.Message);
            }

            return z_Return;
        }
        /// <summary>
        /// Post data pre vytlačenie objednávky celého otvoreného účtu.
        /// </summary>
        /// <param name="u_IDNumBillOpen"></param>
        /// <returns></returns>
        public override ZalvonoException PrintOrder(long u_IDNumBillOpen)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            try
            {
                var z_BillOpenIndex = -1;
                z_Return = z_FindIndex_BillOpen(u_IDNumBillOpen, ref z_BillOpenIndex);
                if (!z_Return.Result)
                {
                    return z_Return;
                }

                // Every item, old and new, is marked for printing by setting PrinterOrderFlag to
                // 1. TotalPrice is not touched.
                var z_BillOpenItemList = new List<BillOpenItem>(lc_BillOpenList[z_BillOpenIndex].Items);
                z_BillOpenItemList.ForEach(item =>
                {
                    item.PrinterOrderFlag = 1;
                });

                lc_BillOpenList[z_BillOpenIndex].Items = z_BillOpenItemList.ToArray();

                //INITIALIZE
                Solletia.Basic.Timers.Time.Pause(1500);

                //CONFIRMATION
                z_Return.Result = true;
                //
            }
            catch (Exception ex)
            {
                z_Return = ZalvonoException.Get(ex.Message);
            }

            return z_Return;
        }
        /// <summary>
        /// Post data pre spojenie položiek na otvorenom účte postupne do jednej položky s rovnakým  tovarom.
        /// </summary>
        /// <param name="u_IDNumBillOpen"></param>
        /// <returns></returns>
        public override ZalvonoException SetBillOpenItemsMerge(long u_IDNumBillOpen)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            try
            {
                var z_BillOpenIndex = -1;
                z_Return = z_FindIndex_BillOpen(u_IDNumBillOpen, ref z_BillOpenIndex);
                if (!z_Return.Result) { return z_Return; }

                var z_BillOpenItemList = new List<BillOpenItem>(lc_BillOpenList[z_BillOpenIndex].Items);
                // Merged items are collected in order of first appearance.
                var m_BillItemsMerged = new List<BillOpenItem>();

                z_BillOpenItemList.ForEach(item =>
                {
                    // Two items merge only when both the stock card and the unit price with VAT
                    // match. The same card at a different unit price stays a separate line.
                    var z_FindedItemMergeIndex = m_BillItemsMerged.FindIndex((x) => x.IDNumStockCard == item.IDNumStockCard && x.PriceWithVATUnit == item.PriceWithVATUnit);

                    if (z_FindedItemMergeIndex >= 0)
                    {
                        // Amount, PriceWithVAT and PriceWithVATWithoutDiscount accumulate into the
                        // group's first entry, which keeps that entry's IDNum. For example, two
                        // items for card 5 at unit price 2.00, with amounts 1 and 2 and prices
                        // 2.00 and 4.00, become one line with amount 3 and price 6.00.
                        m_BillItemsMerged[z_FindedItemMergeIndex].Amount += item.Amount;
                        m_BillItemsMerged[z_FindedItemMergeIndex].PriceWithVAT += item.PriceWithVAT;

                        m_BillItemsMerged[z_FindedItemMergeIndex].PriceWithVATWithoutDiscount += item.PriceWithVATWithoutDiscount;
                    }
                    else
                    {
                        // The first item of a group is stored as a clone, and later matches are
                        // added into that clone.
                        m_BillItemsMerged.Add(item.Clone());
                    }
                });

                // TotalPrice is not recalculated, because merging only regroups PriceWithVAT
                // values and leaves their sum unchanged.
                lc_BillOpenList[z_BillOpenIndex].Items = m_BillItemsMerged.ToArray();

                //INITIALIZE
                Solletia.Basic.Timers.Time.Pause(2000);

                //CONFIRMATION
                z_Return.Result = true;
                //
            }
            catch (Exception ex)
            {
                z_Return = ZalvonoException.Get(ex.Message);
            }

            return z_Return;
        }
        /// <summary>
        /// Post data na presun množstva položky z jedného otvoreného účtu na iný.
        /// </summary>
        /// <param name="IDNumBillOpenSource"></param>
        /// <param name="IDNumBillOpenItemSource"></param>
        /// <param name="IDNumBillOpenDestination"></param>
        /// <param name="Amount"></param>
        /// <returns></returns>
        public override ZalvonoException SetBillOpenItemMove(long IDNumBillOpenSource, long IDNumBillOpenItemSource, long IDNumBillOpenDestination, decimal Amount)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            try
            {
                // All three lookups — source bill, destination bill and source item — run before
                // any change. A NotFound from any of them therefore leaves both bills untouched.
                var z_BillOpenIndex_Source = -1; var z_BillOpenIndex_Dest = -1; var z_BillOpenItemSourceIndex = -1;

                //FIND
                z_Return = z_FindIndex_BillOpen(IDNumBillOpenSource, ref z_BillOpenIndex_Source);
                if (!z_Return.Result) { return z_Return; }

                z_Return = z_FindIndex_BillOpen(IDNumBillOpenDestination, ref z_BillOpenIndex_Dest);
                if (!z_Return.Result) { return z_Return; }

                // List copies of both item arrays are taken up front. The moved line is appended
                // to the destination list, and the source list is written back only if the source
                // line empties.
                var z_BillOpenItemList_Source = new List<BillOpenItem>(lc_BillOpenList[z_BillOpenIndex_Source].Items);
                var z_BillOpenItemList_Dest = new List<BillOpenItem>(lc_BillOpenList[z_BillOpenIndex_Dest].Items);

                z_Return = z_FindIndex_BillOpenItem(z_BillOpenItemList_Source, IDNumBillOpenItemSource, ref z_BillOpenItemSourceIndex);
                if (!z_Return.Result) { return z_Return; }

                //PROCESING
                var z_BillOpenItem_Move = lc_BillOpenList[z_BillOpenIndex_Source].Items[z_BillOpenItemSourceIndex].Clone();
                z_BillOpenItem_Move.IDNum = lc_NewIDNumBillItem;
                lc_NewIDNumBillItem++;
                z_BillOpenItem_Move.Amount = Amount;
                var z_BillOpenItem_Source = lc_BillOpenList[z_BillOpenIndex_Source].Items[z_BillOpenItemSourceIndex];
                // Prices move in proportion to the amount, rounded to two decimals, and the source
                // keeps the remainder so that both parts add back to the original. For example,
                // moving 1 from a source with amount 3 and price 10.00 gives 3.33 on the moved
                // line and leaves 6.67 with amount 2. A source Amount of 0 makes the division
                // throw, and the catch reports it.
                z_BillOpenItem_Move.PriceWithVAT = Math.Round(z_BillOpenItem_Source.PriceWithVAT * Amount / z_BillOpenItem_Source.Amount, 2);
                z_BillOpenItem_Move.PriceWithVATWithoutDiscount = Math.Round(z_BillOpenItem_Source.PriceWithVATWithoutDiscount * Amount / z_BillOpenItem_Source.Amount, 2);
                z_BillOpenItem_Source.PriceWithVAT -= z_BillOpenItem_Move.PriceWithVAT;
                z_BillOpenItem_Source.PriceWithVATWithoutDiscount -= z_BillOpenItem_Move.PriceWithVATWithoutDiscount;

                // Amount is reduced on the stored source item.
                lc_BillOpenList[z_BillOpenIndex_Source].Items[z_BillOpenItemSourceIndex].Amount -= Amount;
                // When the move uses up the source, leaving 0 or less, that line is dropped from
                // the source bill. Otherwise it stays with its reduced amount and prices.
                if (lc_BillOpenList[z_BillOpenIndex_Source].Items[z_BillOpenItemSourceIndex].Amount <= 0)
                {
                    z_BillOpenItemList_Source.RemoveAt(z_BillOpenItemSourceIndex);
                    lc_BillOpenList[z_BillOpenIndex_Source].Items = z_BillOpenItemList_Source.ToArray();
                }

                z_BillOpenItemList_Dest.Add(z_BillOpenItem_Move);
                lc_BillOpenList[z_BillOpenIndex_Dest].Items = z_BillOpenItemList_Dest.ToArray();

                // Both totals are recomputed at the end, after the source may have lost a line and
                // the destination has gained one.
                z_CalculatePriceTotal(lc_BillOpenList[z_BillOpenIndex_Source]);
                z_CalculatePriceTotal(lc_BillOpenList[z_BillOpenIndex_Dest]);
                //

                //INITIALIZE
                Solletia.Basic.Timers.Time.Pause(2000);

                //CONFIRMATION
                z_Return.Result = true;
                //
            }
            catch (Exception ex)
            {
                z_Return = ZalvonoException.Get(ex.Message);
            }

            return z_Return;
        }
        /// <summary>
        /// Post data pre platbu tovaru na otvorenom účte v bankovom terminali platobnou kartou.
        /// </summary>
        /// <param name="u_BillOpenDoBankTerminal"></param>
        /// <returns></returns>
        public override ZalvonoException SetBillOpenDoBankTerminal(BillOpenDoBankTerminalArg u_BillOpenDoBankTerminal)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            try
            {
                // //INITIALIZE
                Solletia.Basic.Timers.Time.Pause(1000);

                //CONFIRMATION
                z_Return = ZalvonoException.Get("Platba platobnou kartou sa vykonáva...", (int)enm_WebServiceErrors.IsProgress);
                z_Return.Result = true;
                //
            }
            catch (Exception ex)
            {
                z_Return = ZalvonoException.Get(ex.Message);
            }

            return z_Return;
        }
        /// <summary>
        /// Post data pre zmenu zľavy na otvorenom účte vo vybranom percente na celý otvorený účet.
        /// </summary>
        /// <param name="IDNumBillOpen"></param>
        /// <param name="DiscountPercento"></param>
        /// <returns></returns>
        public override ZalvonoException SetBillOpenDiscount(long IDNumBillOpen, decimal DiscountPercento)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            try
            {
                var z_BillOpenIndex = -1;
                if (lc_BillOpenList is null)
                {
                    lc_BillOpenList = new List<BillOpen>();
                }

                z_Return = z_FindIndex_BillOpen(IDNumBillOpen, ref z_BillOpenIndex);
                if (!z_Return.Result)
                {
                    return z_Return;
                }

                var z_BillOpen = lc_BillOpenList[z_BillOpenIndex];
                var z_Items = new List<BillOpenItem>();
                z_Items.AddRange(z_BillOpen.Items);


                decimal z_Total;
                z_Total = 0;
                for (int i = 0; i < z_Items.Count; i++)
                {
                    //CALCULATION
                    var z_cls_BillOpenItem = new GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses.cls_BillOpenItem(lc_AppEngine);
                    z_cls_BillOpenItem.FromWsItem(z_Items[i]);

                    // _AutoCalculate is forced on only while Discount is set, then restored to its
                    // previous value, which leaves the item's own setting unchanged.
                    var z_PriceCalcAuto = z_cls_BillOpenItem.ItemValues._AutoCalculate;
                    z_cls_BillOpenItem.ItemValues._AutoCalculate = true;
                    z_cls_BillOpenItem.ItemValues.Discount = DiscountPercento;
                    z_cls_BillOpenItem.ItemValues._AutoCalculate = z_PriceCalcAuto;

                    BillOpenItem z_BillOpenItem = new BillOpenItem();
                    // The converted values are written into a new BillOpenItem, which replaces the
                    // original entry in the list.
                    z_cls_BillOpenItem.ToWsItem(ref z_BillOpenItem);
                    z_Items[i] = z_BillOpenItem;
                    //
                    z_Total += z_Items[i].PriceWithVAT;
                }

                // The same percentage has been applied to every item. The total is the sum of the
                // converted items' PriceWithVAT.
                z_BillOpen.TotalPrice = z_Total;
                z_BillOpen.Items = z_Items.ToArray();
                z_BillOpen.DateTime_LastUpdate = Solletia.Basic.DateAndTime.Convert_DateTime_ToSOAP(System.DateTime.Now);

                //INITIALIZE
                Solletia.Basic.Timers.Time.Pause(500);

                //CONFIRMATION
                z_Return.Result = true;
                //
            }
            catch (Exception ex)
            {
                z_Return = ZalvonoException.Get(ex.Message);
            }

            return z_Return;
        }
        /// <summary>
        /// Post data pre zmenu zľavy na otvorenom účte pre vybranú položku.
        /// </summary>
        /// <param name="IDNumBillOpen"></param>
        /// <param name="IDNumBillOpenItem"></param>
        /// <param name="DiscountPercento"></param>
        /// <returns></returns>
        public override ZalvonoException SetBillOpenItemDiscount(long IDNumBillOpen, long IDNumBillOpenItem, decimal DiscountPercento)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            try
            {
                var z_BillOpenIndex = -1;
                if (lc_BillOpenList is null)
                {
                    lc_BillOpenList = new List<BillOpen>();
                }

                z_Return = z_FindIndex_BillOpen(IDNumBillOpen, ref z_BillOpenIndex);
                if (!z_Return.Result)
                {
                    return z_Return;
                }

                var z_BillOpen = lc_BillOpenList[z_BillOpenIndex];
                var z_Items = new List<BillOpenItem>();
                z_Items.AddRange(z_BillOpen.Items);


                decimal z_Total;
                z_Total = 0;
                for (int i = 0; i < z_Items.Count; i++)
                {
                    // Only the item whose IDNum matches gets the discount. With an unknown item ID
                    // no item changes, yet the call still recomputes the total, stamps the bill
                    // and reports success.
                    if (z_Items[i].IDNum == IDNumBillOpenItem)
                    {
                        //CALCULATION
                        var z_cls_BillOpenItem = new GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses.cls_BillOpenItem(lc_AppEngine);
                        z_cls_BillOpenItem.FromWsItem(z_Items[i]);

                        var z_PriceCalcAuto = z_cls_BillOpenItem.ItemValues._AutoCalculate;
                        z_cls_BillOpenItem.ItemValues._AutoCalculate = true;
                        z_cls_BillOpenItem.ItemValues.Discount = DiscountPercento;
                        z_cls_BillOpenItem.ItemValues._AutoCalculate = z_PriceCalcAuto;

                        BillOpenItem z_BillOpenItem = new BillOpenItem();
                        z_cls_BillOpenItem.ToWsItem(ref z_BillOpenItem);
                        z_Items[i] = z_BillOpenItem;
                        //
                    }
                    // Every item is added to the total, whether or not it was discounted.
                    z_Total += z_Items[i].PriceWithVAT;
                }

                z_BillOpen.TotalPrice = z_Total;
                z_BillOpen.Items = z_Items.ToArray();
                z_BillOpen.DateTime_LastUpdate = Solletia.Basic.DateAndTime.Convert_DateTime_ToSOAP(System.DateTime.Now);

                //INITIALIZE
                Solletia.Basic.Timers.Time.Pause(500);

                //CONFIRMATION
                z_Return.Result = true;
                //
            }
            catch (Exception ex)
            {
                z_Return = ZalvonoException.Get(ex.Message);
            }

            return z_Return;
        }
        /// <summary>
        /// Post data pre aktualizáciu informácie o platbe otvoreného účtu.
        /// </summary>
        /// <param name="u_SetBillOpenPayment">IDNumBillOpen, TransactionID a TransactionState:
        /// 0 – Nezaplatená
        /// 1 – Neuzatvorená
        /// 2 – Preddavok (Proforma)
        /// 3 – Uhradenie (Neproforma)</param>
        /// <returns></returns>
        public override ZalvonoException SetBillOpenPayment(BillOpenPaymentArg u_SetBillOpenPayment)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            try
            {
                var z_BillOpenIndex = -1;
                z_Return = z_FindIndex_BillOpen(u_SetBillOpenPayment.IDNumBillOpen, ref z_BillOpenIndex);
                if (!z_Return.Result)
                {
                    return z_Return;
                }

                // The transaction ID and state are copied as given. The state integer is cast
                // straight to the BillOpen enum, using the values 0 to 3 listed in the summary.
                lc_BillOpenList[z_BillOpenIndex].PaymentInfo_TransactionID = u_SetBillOpenPayment.TransactionID;
                lc_BillOpenList[z_BillOpenIndex].PaymentInfo_TransactionState = (BillOpen.enm_PaymentInfo_TransactionState)u_SetBillOpenPayment.TransactionState;
                lc_BillOpenList[z_BillOpenIndex].DateTime_LastUpdate = Solletia.Basic.DateAndTime.Convert_DateTime_ToSOAP(System.DateTime.Now);

                //INITIALIZE
                Solletia.Basic.Timers.Time.Pause(2000);

                //CONFIRMATION
                z_Return.Result = true;
                //
            }
            catch (Exception ex)
            {
                z_Return = ZalvonoException.Get(ex.Message);
            }

            return z_Return;
        }
        /// <summary>
        /// Post data pre aktualizáciu informácie o stave otvoreného účtu:
        /// IsUserCallService => Zákazník požiadal o zavolanie obsluhy
        /// IsUserRequiredPayment => Zákazník požiadal o účet
        /// TipsPreparation, TipsService => Prepitné
        /// </summary>
        /// <param name="u_SetBillOpenState"></param>
        /// <returns></returns>
        public override ZalvonoException SetBillOpenState(BillOpenStateArg u_SetBillOpenState)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            try
            {
                var z_BillOpenIndex = -1;
                z_Return = z_FindIndex_BillOpen(u_SetBillOpenState.IDNumBillOpen, ref z_BillOpenIndex);
                if (!z_Return.Result)
                {
                    return z_Return;
                }

                // The customer flags and both tip values are replaced outright by the argument's
                // values, not merged with the old ones.
                lc_BillOpenList[z_BillOpenIndex].IsUserCallService = u_SetBillOpenState.UserCallService;
                lc_BillOpenList[z_BillOpenIndex].IsUserRequiredPayment = u_SetBillOpenState.UserRequiredPayment;
                lc_BillOpenList[z_BillOpenIndex].TipsPreparation = u_SetBillOpenState.TipsPreparation;
                lc_BillOpenList[z_BillOpenIndex].TipsService = u_SetBillOpenState.TipsService;

                lc_BillOpenList[z_BillOpenIndex].DateTime_LastUpdate = Solletia.Basic.DateAndTime.Convert_DateTime_ToSOAP(System.DateTime.Now);

                //INITIALIZE
                Solletia.Basic.Timers.Time.Pause(2000);

                //CONFIRMATION
                z_Return.Result = true;
                //
            }
            catch (Exception ex)
            {
                z_Return = ZalvonoException.Get(ex.Message);
            }

            return z_Return;
        }
        /// <summary>
        /// Výzva systému na registráciu účtu s výstupom do Bill Registra.
        /// Vráti číslo dokladu a odstráni otvorený účet.
        /// </summary>
        /// <param name="u_BillRegisterArg"></param>
        /// <returns></returns>
        public override ZalvonoException BillRegister(WebServiceClientBase.cls_BillRegisterArg u_BillRegisterArg)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();
            int z_FindAtIndex = -1;

            try
            {
                // Registration only requires the bill to exist. Items, total and payment state are
                // not looked at before the bill is removed.
                z_Return = z_FindIndex_BillOpen(u_BillRegisterArg.IDNumBillOpen, ref z_FindAtIndex);
                if (!z_Return.Result)
                {
                    return z_Return;
                }

                // For example, with lc_BillRegisterNumber at 7 the caller gets "DEMO-0007" in
                // ExceptionData. Past 9999 the format simply grows to five digits.
                z_Return.ExceptionData = "DEMO-" + lc_BillRegisterNumber.ToString("0000");
                lc_BillRegisterNumber++;

                // The bill leaves the list, so later calls with its ID return NotFound.
                lc_BillOpenList.RemoveAt(z_FindAtIndex);

                //INITIALIZE
                Solletia.Basic.Timers.Time.Pause(2500);

                //CONFIRMATION
                z_Return.Result = true;
                //
            }
            catch (Exception ex)
            {
                z_Return = ZalvonoException.Get(ex.Message);
            }

            return z_Return;
        }
        /// <summary>
        /// Vráti kategórie menu z demo údajov.
        /// </summary>
        /// <param name="u_GetSmallImages"></param>
        /// <param name="urf_MenuCategory">Zoznam kategórií menu</param>
        /// <returns></returns>
        public override ZalvonoException GetMenuCategories(bool u_GetSmallImages, ref MenuCategory[] urf_MenuCategory)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            try
            {
                // The resource is parsed only while nothing is cached. Once categories exist,
                // later calls skip straight to handing them out.
                if (lc_MenuCategoryList is null || lc_MenuCategoryList.Length == 0)
                {
                    var z_Result = default(ResultValueOfArrayOfMenuCategoryVItBpPfV);

                    var z_XmlDoc = new XmlDocument();
                    // The resource is looked up by its full manifest name. If no resource has that
                    // name, the load fails and the catch reports the message.
                    z_XmlDoc.Load(GetType().Assembly.GetManifestResourceStream("GARVETRA.Resources.DemoData.StockCardCategoryList.xml"));

                    XmlNamespaceManager z_XmlNameSpaces = new XmlNamespaceManager(z_XmlDoc.NameTable);
                    // The resource holds a SOAP response, so its envelope and body are addressed
                    // through the prefix bound here.
                    z_XmlNameSpaces.AddNamespace("s", "http://schemas.xmlsoap.org/soap/envelope/");
                    // A resource without a Body element fails with a demo-data error before the
                    // cache is touched.
                    XmlNodeList z_XmlNodeList = z_XmlDoc.SelectNodes("//s:Envelope/s:Body", z_XmlNameSpaces);
                    if (z_XmlNodeList.Count == 0)
                    {
                        z_Return = ZalvonoException.Get("Chyba pri vyčítaní XML údajov DEMA.");
                        return z_Return;
                    }

                    // The body's first child is the response element. Its inner XML holds the
                    // result element, which is re-encoded as UTF-8 for the serializer.
                    MemoryStream z_MemoryStream = new MemoryStream(Encoding.UTF8.GetBytes(z_XmlNodeList[0].ChildNodes[0].InnerXml));
                    // The root name and namespace must match the result element in the resource,
                    // or ReadObject throws and the catch reports it.
                    z_Result = (ResultValueOfArrayOfMenuCategoryVItBpPfV)new DataContractSerializer(typeof(ResultValueOfArrayOfMenuCategoryVItBpPfV), "GetMenuCategoriesResult", "http://tempuri.org/").ReadObject(z_MemoryStream);

                    lc_MenuCategoryList = z_Result.data;
                }

                // The cached array itself is handed out, so every caller shares the same instance.
                urf_MenuCategory = lc_MenuCategoryList;

                //INITIALIZE
                Solletia.Basic.Timers.Time.Pause(200);

                //CONFIRMATION
                z_Return.Result = true;
                //
            }
            catch (Exception ex)
            {
                z_Return = ZalvonoException.Get(ex.Message);
            }

            return z_Return;
        }
        /// <summary>
        /// Vráti skladové karty z demo údajov.
        /// </summary>
        /// <param name="u_GetSmallImages"></param>
        /// <param name="urf_StockCard">Zoznam skladových kariet</param>
        /// <returns></returns>
        public override ZalvonoException GetStockCards(bool u_GetSmallImages, ref StockCard[] urf_StockCard)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            try
            {
                // Uses the same on-demand pattern as GetMenuCategories, with the stock-card
                // resource and the GetStockCardsResult root. The constructor's empty array forces
                // the first load.
                if (lc_StockCardsList is null || lc_StockCardsList.Length == 0)
                {
                    var z_Result = default(ResultValueOfArrayOfStockCardVItBpPfV);

                    var z_XmlDoc = new XmlDocument();
                    z_XmlDoc.Load(GetType().Assembly.GetManifestResourceStream("GARVETRA.Resources.DemoData.StockCardList.xml"));

                    XmlNamespaceManager z_XmlNameSpaces = new XmlNamespaceManager(z_XmlDoc.NameTable);
                    z_XmlNameSpaces.AddNamespace("s", "http://schemas.xmlsoap.org/soap/envelope/");
                    XmlNodeList z_XmlNodeList = z_XmlDoc.SelectNodes("//s:Envelope/s:Body", z_XmlNameSpaces);
                    if (z_XmlNodeList.Count == 0)
                    {
                        z_Return = ZalvonoException.Get("Chyba pri vyčítaní XML údajov DEMA.");
                        return z_Return;
                    }

                    MemoryStream z_MemoryStream = new MemoryStream(Encoding.UTF8.GetBytes(z_XmlNodeList[0].ChildNodes[0].InnerXml));
                    z_Result = (ResultValueOfArrayOfStockCardVItBpPfV)new DataContractSerializer(typeof(ResultValueOfArrayOfStockCardVItBpPfV), "GetStockCardsResult", "http://tempuri.org/").ReadObject(z_MemoryStream);

                    lc_StockCardsList = z_Result.data;
                }

                // Callers receive the cached array instance.
                urf_StockCard = lc_StockCardsList;

                //INITIALIZE
                Solletia.Basic.Timers.Time.Pause(2000);

                //CONFIRMATION
                z_Return.Result = true;
                //
            }
            catch (Exception ex)
            {
                z_Return = ZalvonoException.Get(ex.Message);
            }

            return z_Return;
        }
        /// <summary>
        /// Dátum a čas poslednej aktualizácie skladových kariet.
        /// </summary>
        /// <param name="urf_DateTimeLastUpdate">Dátum a čas poslednej aktualizácie skladovej karty.</param>
        /// <returns></returns>
        public override ZalvonoException GetStockCardsLastUpdate(ref DateTime urf_DateTimeLastUpdate)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            try
            {
                // This is always the instance's creation time in UTC. A caller comparing it with
                // its own last sync sees no change after the first fetch.
                urf_DateTimeLastUpdate = lc_StockCard_LastUpdate;

                //INITIALIZE
                Solletia.Basic.Timers.Time.Pause(100);

                //CONFIRMATION
                z_Return.Result = true;
                //
            }
            catch (Exception ex)
            {
                z_Return = ZalvonoException.Get(ex.Message);
            }

            return z_Return;
        }
        /// <summary>
        /// Informácie o skladovej karte.
        /// </summary>
        /// <param name="u_StockCardIDNum">Interné ID skladovej karty pre ktorú chcem informácie získať (IDNum z GetStockCards)</param>
        /// <param name="urf_StockCardDetail">Informácie o skladovej karte</param>
        /// <returns></returns>
        public override ZalvonoException GetStockCardDetail(long u_StockCardIDNum, ref StockCardDetail urf_StockCardDetail)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            try
            {
                // The out parameter is replaced at the start and again at the end with whatever
                // the load produced.
                urf_StockCardDetail = new StockCardDetail();
                var z_Result = default(ResultValueOfStockCardDetailVItBpPfV);

                var z_ResourceFileName = "";
                var z_ResourceHasImages = false;
                // These five stock-card IDs have their own detail resource that includes images.
                // Any other ID falls back to one shared detail resource.
                if (u_StockCardIDNum == 247 || u_StockCardIDNum == 383 || u_StockCardIDNum == 442 || u_StockCardIDNum == 444 || u_StockCardIDNum == 494)
                {
                    z_ResourceFileName = string.Format("GARVETRA.Resources.DemoData.StockCardDetailList_{0}.xml", u_StockCardIDNum);
                    z_ResourceHasImages = true;
                }
                else
                {
                    // For every ID outside the five above, the returned detail is the same record
                    // from this one file.
                    z_ResourceFileName = "GARVETRA.Resources.DemoData.StockCardDetailList_709.xml";
                }

                // z_FromResource does not throw; it reports failure through the result flag and
                // description.
                z_Result = z_FromResource(z_ResourceFileName);
                // On a failed load, the description is copied into the error. The data passed back
                // is then null when the load itself threw.
                if (!z_Result.result)
                {
                    z_Return = ZalvonoException.Get(z_Result.description);
                    z_Return.Result = false;
                }
                else
                {
                    //PLACE INCLUDE IMAGES
                    if (!z_ResourceHasImages)
                    {
                        // For the shared resource, its images are replaced by the requested card's
                        // ImageData from the runtime stock-card list, as a single-image array. A
                        // card without image data ends up with Images null.
                        z_Result.data.Images = null;
                        GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses.cls_StockCard z_StockCard = null;
                        z_Return = _AppEngine.RunTimeData.StockCardsFeatures.GetStockCard(u_StockCardIDNum, ref z_StockCard);
                        // Result is set to true after this block even when the runtime lookup
                        // failed, so the detail is still returned, just without an image.
                        if (z_Return.Result)
                        {
                            if (z_StockCard.ImageData != null)
                            {
                                z_Result.data.Images = new byte[1][];
                                z_Result.data.Images[0] = z_StockCard.ImageData;
                            }
                        }
                    }
                    //

                    z_Return.Result = true;
                }

                // Every path that reaches here hands the caller the parsed data, which may be null
                // after a failed load.
                urf_StockCardDetail = z_Result.data;
            }
            catch (Exception ex)
            {
                z_Return = ZalvonoException.Get(ex.Message);
            }

            return z_Return;
        }
        /// <summary>
        /// Downloads bytes only for a FileImageSource, treating its File text as a URI. Every other
        /// source type, and any exception such as a path that Uri rejects, yields null.
        /// </summary>
        private async Task<byte[]> ConvertStreamToByteAsync(ImageSource imageSource)
        {
            try
            {
                var z_CopyBuffer = new byte[16 * 1024];

                if (imageSource is FileImageSource)
                {
                    string file = ((FileImageSource)imageSource).File;

                    WebClient wb = new WebClient();
                    return await wb.DownloadDataTaskAsync(new Uri(file));
                }


            }
            catch (Exception)
            {
            }

            return null;
        }
        /// <summary>
        /// DEMO systémové texty pre tlač objednávok.
        /// </summary>
        /// <param name="urf_OrderPrinterTexts">Systémové texty pre kontrolné tlačiarne:
        /// 
        /// Text = Systemový text, zoradený podľa SortOrder.
        /// SortOrder = Poradové číslo textu</param>
        /// <returns></returns>
        public override ZalvonoException GetOrderPrinterTexts(ref OrderPrinterText[] urf_OrderPrinterTexts)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            try
            {
                // The printer texts are rebuilt on every call, added in ascending SortOrder.
                var a_Texts = new List<OrderPrinterText>();
                //FOOD
                a_Texts.Add(new OrderPrinterText() { Text = "Chladené", SortOrder = 500 });
                a_Texts.Add(new OrderPrinterText() { Text = "Nechladené", SortOrder = 600 });
                a_Texts.Add(new OrderPrinterText() { Text = "Rare", SortOrder = 1000 });
                a_Texts.Add(new OrderPrinterText() { Text = "Medium rare", SortOrder = 2000 });
                a_Texts.Add(new OrderPrinterText() { Text = "Well done", SortOrder = 3000 });
                a_Texts.Add(new OrderPrinterText() { Text = "Bez prílohy", SortOrder = 4000 });
                a_Texts.Add(new OrderPrinterText() { Text = "Nie pikantné", SortOrder = 6000 });
                a_Texts.Add(new OrderPrinterText() { Text = "Bez pečiva", SortOrder = 7000 });
                //

                urf_OrderPrinterTexts = a_Texts.ToArray();

                //CONFIRMATION
                z_Return.Result = true;
                //
            }
            catch (Exception ex)
            {
                z_Return = ZalvonoException.Get(ex.Message);
            }

            return z_Return;
        }
        /// <summary>
        /// DEMO to GetPaymentTypes for eMenu
        /// </summary>
        /// <param name="urf_Ws_PaymentTypes"></param>
        /// <returns></returns>
        public override ZalvonoException GetPaymentTypes(ref PaymentType[] urf_Ws_PaymentTypes)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();
            var z_Result = new ResultValueOfArrayOfPaymentTypeVItBpPfV();

            try
            {

                PaymentType z_Payment;

                var z_PaymentList = new List<PaymentType>();

                // Five payment types are offered, with IDNum 1, 2, 4, 5 and 7. SortOrder is IDNum
                // × 1000, so cash sorts at 1000 and the employees entry at 7000.
                z_Payment = new PaymentType();
                z_Payment.BillRegisterType = FiscalBillPaymentTypesenm_BillRegisterType.FiscalBill_Cash;
                z_Payment.Name = AppResources.lbl_PaymentType_Cash;
                z_Payment.CurrencyInfo_Code = "EUR";
                z_Payment.IDNum = 1;
                z_Payment.MeansOfPaymentNumber = 1;
                z_Payment.Payment_Invoice = false;
                z_Payment.Print_Bill_ForeignCurrency = false;
                z_Payment.Print_Bill_OrderNumber = false;
                z_Payment.Print_BusinessPartner = false;
                z_Payment.Print_Copies = 0;
                z_Payment.Print_ItemNameReplace = false;
                z_Payment.Print_LoyaltySystemBalancePoints = false;
                // Only cash shows the cash-return form, and it prints no copies. The card type and
                // the third type each print one copy.
                z_Payment.ShowForm_CashReturn = true;
                z_Payment.SortOrder = z_Payment.IDNum * 1000;
                z_PaymentList.Add(z_Payment);

                z_Payment = new PaymentType();
                z_Payment.BillRegisterType = FiscalBillPaymentTypesenm_BillRegisterType.FiscalBill_CreditCard;
                z_Payment.Name = AppResources.lbl_PaymentType_PaymentCard;
                z_Payment.CurrencyInfo_Code = "EUR";
                z_Payment.IDNum = 2;
                z_Payment.MeansOfPaymentNumber = 2;
                z_Payment.Payment_Invoice = false;
                z_Payment.Print_Bill_ForeignCurrency = false;
                z_Payment.Print_Bill_OrderNumber = false;
                z_Payment.Print_BusinessPartner = false;
                z_Payment.Print_Copies = 1;
                z_Payment.Print_ItemNameReplace = false;
                z_Payment.Print_LoyaltySystemBalancePoints = false;
                z_Payment.ShowForm_CashReturn = false;
                z_Payment.SortOrder = z_Payment.IDNum * 1000;
                z_PaymentList.Add(z_Payment);

                z_Payment = new PaymentType();
                z_Payment.BillRegisterType = FiscalBillPaymentTypesenm_BillRegisterType.FiscalBill_Stationery;
                z_Payment.Name = AppResources.lbl_PaymentType_Stationery;
                z_Payment.CurrencyInfo_Code = "str";
                z_Payment.IDNum = 4;
                z_Payment.MeansOfPaymentNumber = 4;
                z_Payment.Payment_Invoice = false;
                z_Payment.Print_Bill_ForeignCurrency = false;
                z_Payment.Print_Bill_OrderNumber = false;
                z_Payment.Print_BusinessPartner = false;
                z_Payment.Print_Copies = 1;
                z_Payment.Print_ItemNameReplace = false;
                z_Payment.Print_LoyaltySystemBalancePoints = false;
                z_Payment.ShowForm_CashReturn = false;
                z_Payment.SortOrder = z_Payment.IDNum * 1000;
                z_PaymentList.Add(z_Payment);


                z_Payment = new PaymentType();
                // The owner and employees entries produce no fiscal bill and carry
                // means-of-payment number 0. The first three types use a number equal to their
                // IDNum.
                z_Payment.BillRegisterType = FiscalBillPaymentTypesenm_BillRegisterType.No_FiscalBill;
                z_Payment.Name = AppResources.CommonText_Owner;
                z_Payment.CurrencyInfo_Code = "EUR";
                z_Payment.IDNum = 5;
                z_Payment.MeansOfPaymentNumber = 0;
                z_Payment.Payment_Invoice = false;
                z_Payment.Print_Bill_ForeignCurrency = false;
                z_Payment.Print_Bill_OrderNumber = false;
                z_Payment.Print_BusinessPartner = false;
                z_Payment.Print_Copies = 0;
                z_Payment.Print_ItemNameReplace = false;
                z_Payment.Print_LoyaltySystemBalancePoints = false;
                z_Payment.ShowForm_CashReturn = false;
                z_Payment.SortOrder = z_Payment.IDNum * 1000;
                z_PaymentList.Add(z_Payment);

                z_Payment = new PaymentType();
                z_Payment.BillRegisterType = FiscalBillPaymentTypesenm_BillRegisterType.No_FiscalBill;
                z_Payment.Name = AppResources.CommonText_Employees;
                z_Payment.CurrencyInfo_Code = "EUR";
                z_Payment.IDNum = 7;
                z_Payment.MeansOfPaymentNumber = 0;
                z_Payment.Payment_Invoice = false;
                z_Payment.Print_Bill_ForeignCurrency = false;
                z_Payment.Print_Bill_OrderNumber = false;
                z_Payment.Print_BusinessPartner = false;
                z_Payment.Print_Copies = 0;
                z_Payment.Print_ItemNameReplace = false;
                z_Payment.Print_LoyaltySystemBalancePoints = false;
                z_Payment.ShowForm_CashReturn = false;
                z_Payment.SortOrder = z_Payment.IDNum * 1000;
                z_PaymentList.Add(z_Payment);

                urf_Ws_PaymentTypes = z_PaymentList.ToArray();

                //CONFIRMATION
                z_Return.Result = true;
                //
            }
            catch (Exception ex)
            {
                z_Return = ZalvonoException.Get(ex.Message);
            }

            return z_Return;
        }
        /// <summary>
        /// DEMO sadzby doručenia.
        /// </summary>
        /// <param name="urf_Ws_DeliveryShippingRates"></param>
        /// <returns></returns>
        public override ZalvonoException GetDeliveryShippingRates(ref DeliveryShippingRate[] urf_Ws_DeliveryShippingRates)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();
            var z_Result = new ResultValueOfArrayOfDeliveryShippingRateVItBpPfV();

            try
            {
                // There are four shipping rates: a pick-up option with all values zero, followed
                // by three delivery areas.
                DeliveryShippingRate z_Payment;

                var z_ShippingRateList = new List<DeliveryShippingRate>();

                z_Payment = new DeliveryShippingRate();
                z_Payment.DeliveryRateType = DeliveryShippingRate.enm_DeliveryRateType.PickUp;
                z_Payment.Name = AppResources.DemoData_DeliveryRate_Name_PickUp;
                z_Payment.IDNum = 1;
                z_Payment.MinimalOrderPrice = 00M;
                z_Payment.PriceWithWAT = 0M;
                z_Payment.DeliveryPriceFreeFrom = 0M;
                z_Payment.SortOrder = z_Payment.IDNum * 1000;
                z_ShippingRateList.Add(z_Payment);

                z_Payment = new DeliveryShippingRate();
                z_Payment.DeliveryRateType = DeliveryShippingRate.enm_DeliveryRateType.DeliveryRate;
                z_Payment.Name = "Bešeňová, Liptovská Teplá";
                // Every rate is given IDNum 1, so all four share SortOrder 1000.
                z_Payment.IDNum = 1;
                z_Payment.MinimalOrderPrice = 5M;
                z_Payment.PriceWithWAT = 0M;
                z_Payment.DeliveryPriceFreeFrom = 0M;
                z_Payment.SortOrder = z_Payment.IDNum * 1000;
                z_ShippingRateList.Add(z_Payment);

                z_Payment = new DeliveryShippingRate();
                z_Payment.DeliveryRateType = DeliveryShippingRate.enm_DeliveryRateType.DeliveryRate;
                z_Payment.Name = "Liptovský Michal, Potok, Ivachnová";
                z_Payment.IDNum = 1;
                z_Payment.MinimalOrderPrice = 10M;
                // This area has MinimalOrderPrice 10, PriceWithWAT 2 and DeliveryPriceFreeFrom 15.
                // The next area keeps the minimum at 10 but raises the price to 4 and the
                // free-from value to 20.
                z_Payment.PriceWithWAT = 2M;
                z_Payment.DeliveryPriceFreeFrom = 15M;
                z_Payment.SortOrder = z_Payment.IDNum * 1000;
                z_ShippingRateList.Add(z_Payment);

                z_Payment = new DeliveryShippingRate();
                z_Payment.DeliveryRateType = DeliveryShippingRate.enm_DeliveryRateType.DeliveryRate;
                z_Payment.Name = "Lúčky, Partizánska Ľupča";
                z_Payment.IDNum = 1;
                z_Payment.MinimalOrderPrice = 10M;
                z_Payment.PriceWithWAT = 4M;
                z_Payment.DeliveryPriceFreeFrom = 20M;
                z_Payment.SortOrder = z_Payment.IDNum * 1000;
                z_ShippingRateList.Add(z_Payment);

                // The list is wrapped in a result object, and only that object's data array is
                // passed on.
                z_Result.data = z_ShippingRateList.ToArray();

                urf_Ws_DeliveryShippingRates = z_Result.data;

                //CONFIRMATION
                z_Return.Result = true;
                //
            }
            catch (Exception ex)
            {
                z_Return = ZalvonoException.Get(ex.Message);
            }

            return z_Return;
        }
        /// <summary>
        /// Predpokladaný čas dodávky v minutách.
        /// </summary>
        /// <returns></returns>
        public override ZalvonoException GetDeliveryTime(ref int urf_DeliveryTimeMinutes)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            try
            {
                // The time is fixed at 50, the same value GetCompanySettings reports as
                // eMenu_FoodDelivery_TimeMin in food-delivery mode.
                urf_DeliveryTimeMinutes = 50;

                //SETTING CONFIRMATION
                z_Return.Result = true;
                Solletia.Basic.Timers.Time.Pause(200);
            }
            catch (Exception ex)
            {
                z_Return = ZalvonoException.Get(ex.Message);
            }

            return z_Return;
        }
        /// <summary>
        /// DEMO NULL 
        /// </summary>
        /// <param name="u_GetHotelAccountsArg"></param>
        /// <param name="urf_Ws_ResultValueOfArrayOfHotelAccountVItBpPfV"></param>
        /// <returns></returns>
        public override ZalvonoException GetHotelAccounts(GetHotelAccountsArg u_GetHotelAccountsArg, ref ResultValueOfArrayOfHotelAccountVItBpPfV urf_Ws_ResultValueOfArrayOfHotelAccountVItBpPfV)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();
            var z_Result = new ResultValueOfArrayOfHotelAccountVItBpPfV();

            try
            {
                // The account list is always empty but never null, so callers can iterate the data
                // without a null check.
                var z_HotelAccountList = new HotelAccount[] { };
                z_Result.data = z_HotelAccountList;
                urf_Ws_ResultValueOfArrayOfHotelAccountVItBpPfV = z_Result;

                //INITIALIZE
                Solletia.Basic.Timers.Time.Pause(100);

                //CONFIRMATION
                z_Return.Result = true;
                //
            }
            catch (Exception ex)
            {
                z_Return = ZalvonoException.Get(ex.Message);
            }

            return z_Return;
        }
        /// <summary>
        /// DEMO
        /// </summary>
        /// <param name="u_FoodMenuName"></param>
        /// <param name="urf_Ws_FoodMenuInfo"></param>
        /// <returns></returns>
        public override ZalvonoException GetFoodMenuInfo(string u_FoodMenuName, ref FoodMenuInfo urf_Ws_FoodMenuInfo)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            try
            {
                urf_Ws_FoodMenuInfo = new FoodMenuInfo();
                urf_Ws_FoodMenuInfo.Name = "GARVETRA eMenu";
                // The allergen text is an HTML ordered list of fourteen entries. The remaining
                // texts are empty strings rather than null.
                urf_Ws_FoodMenuInfo.Alergens = "<OL><LI>Obilniny obsahujúce lepok (t.j. pšenica, raž, jačmeň, ovos, špalda, kamut a výrobky z nich.)</LI><LI>Kôrovce a výrobky z nich.</LI><LI>Vajcia a výrobky z nich.</LI><LI>Ryby a výrobky z nich.</LI><LI>Arašidy a výrobky z nich.</LI><LI>Sójové zrná a výrobky z nich.</LI><LI>Mlieko a výrobky z neho.</LI><LI>Orechy, ktorými sú mandle, lieskové orechy, vlašské orechy, kešu, peknánové orechy, para orechy, pistácie, makadamové orechy a queenslandské orechy a výrobky z nich.</LI><LI>Zeler a výrobky z neho.</LI><LI>Horčica a výrobky z nej.</LI><LI>Sézamové semená a výrobky z nich.</LI><LI>Oxid siričitý a siričitany v koncentráciach vyššých ako 10 mg/kg alebo 10mg/l vyjadrené ako SO2.</LI><LI>Vlčí bôb a výrobky z neho.</LI><LI>Mäkkýše a výrobky z nich.</LI></OL>";
                urf_Ws_FoodMenuInfo.OpenHours = "";
                urf_Ws_FoodMenuInfo.TextBootom = "";
                urf_Ws_FoodMenuInfo.TextTop = "";
                urf_Ws_FoodMenuInfo.WelcomeText = "";

                //CONFIRMATION
                z_Return.Result = true;
                //
            }
            catch (Exception ex)
            {
                z_Return = ZalvonoException.Get(ex.Message);
            }

            return z_Return;
        }
        /// <summary>
        /// DEMO
        /// </summary>
        /// <param name="u_StockCards_Update_SpecificationsArg"></param>
        /// <returns></returns>
        public override ZalvonoException StockCards_Update_Specifications(StockCards_Update_SpecificationsArg u_StockCards_Update_SpecificationsArg)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            try
            {
                //CONFIRMATION
                z_Return.Result = true;
                // Reports success after a pause without storing the specifications anywhere.
                Solletia.Basic.Timers.Time.Pause(200);
            }
            catch (Exception ex)
            {
                z_Return = ZalvonoException.Get(ex.Message);
            }

            return z_Return;
        }
        /// <summary>
        /// DEMO
        /// </summary>
        /// <param name="u_CashRegister_Add_PrinterTextArg"></param>
        /// <returns></returns>
        public override ZalvonoException CashRegister_Add_PrinterText(CashRegister_Add_PrinterTextArg u_CashRegister_Add_PrinterTextArg)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            try
            {
                //CONFIRMATION
                z_Return.Result = true;
                // Reports success without adding any text, so GetOrderPrinterTexts keeps returning
                // its fixed list.
                Solletia.Basic.Timers.Time.Pause(200);
            }
            catch (Exception ex)
            {
                z_Return = ZalvonoException.Get(ex.Message);
            }

            return z_Return;
        }
        /// <summary>
        /// DEMO
        /// </summary>
        /// <param name="u_CashRegister_Delete_PrinterTextArg"></param>
        /// <returns></returns>
        public override ZalvonoException CashRegister_Delete_PrinterText(CashRegister_Delete_PrinterTextArg u_CashRegister_Delete_PrinterTextArg)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            try
            {
                //CONFIRMATION
                z_Return.Result = true;
                // Likewise removes nothing, and GetOrderPrinterTexts keeps returning the same
                // fixed list.
                Solletia.Basic.Timers.Time.Pause(200);
            }
            catch (Exception ex)
            {
                z_Return = ZalvonoException.Get(ex.Message);
            }

            return z_Return;
        }
        #endregion

        #region Private Method
        //-------------->>> Method
        private static bool ValidateRemoteCertificate(object sender, X509Certificate cert, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors error)
        {
            // Accepts a server certificate only when the SSL check reported no policy errors at
            // all.
            return error == SslPolicyErrors.None;
        }

        /// <summary>
        /// Accepts a certificate only if its issuer name equals the string given at construction.
        /// The comparison is an exact string equality.
        /// </summary>
        public class MyX509CertificateValidator : X509CertificateValidator
        {
            string allowedIssuerName;

            public MyX509CertificateValidator(string allowedIssuerName)
            {
                // A null issuer is rejected at construction, so Validate never compares against
                // null.
                if (allowedIssuerName == null)
                {
                    throw new ArgumentNullException("allowedIssuerName");
                }

                this.allowedIssuerName = allowedIssuerName;
            }

            public override void Validate(X509Certificate2 certificate)
            {
                // Check that there is a certificate.
                if (certificate == null)
                {
                    throw new ArgumentNullException("certificate");
                }

                // Check that the certificate issuer matches the configured issuer.
                if (allowedIssuerName != certificate.IssuerName.Name)
                {
                    // A mismatch is signalled by throwing, since X509CertificateValidator.Validate
                    // returns nothing and rejects by exception.
                    throw new SecurityTokenValidationException("Certificate was not issued by a trusted issuer");
                }
            }
        }

        /// <summary>
        /// Find Index BillOpen in List<BillOpen>
        /// </summary>
        /// <param name="u_IDNum"></param>
        /// <returns></returns>
        private ZalvonoException z_FindIndex_BillOpen(long u_IDNum, ref int urf_Index)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            try
            {
                // The list is created when it is missing, so callers can search before any bill
                // exists and simply get NotFound.
                if (lc_BillOpenList is null)
                {
                    lc_BillOpenList = new List<BillOpen>();
                }

                int z_FindAtIndex = -1;
                // FindIndex returns the first bill with that ID. Bills only enter the list through
                // SetNewBillOpen, which draws IDs from a counter, so at most one bill matches.
                z_FindAtIndex = lc_BillOpenList.FindIndex((m) => { return m.IDNum == u_IDNum; });
                if (z_FindAtIndex < 0)
                {
                    // The not-found result carries the NotFound code (10), which lets callers tell
                    // a missing bill apart from other failures.
                    z_Return = ZalvonoException.Get("Otvorený účet nebol nájdený. Mohol byť vyúčtovaný, prípadne presunutý.", (int)enm_WebServiceErrors.NotFound);
                    return z_Return;
                }
                // urf_Index is written only on success, so a caller's initial -1 stays in place
                // when the lookup fails.
                urf_Index = z_FindAtIndex;

                //CONFIRMATION
                z_Return.Result = true;
                //
            }
            catch (Exception ex)
            {
                z_Return = ZalvonoException.Get(ex.Message);
            }

            return z_Return;
        }
        /// <summary>
        /// Find Index BillOpenItem in List<BillOpenItem>
        /// </summary>
        /// <param name="u_ItemIDNum"></param>
        /// <returns></returns>
        private ZalvonoException z_FindIndex_BillOpenItem(List<BillOpenItem> u_BillItems, long u_ItemIDNum, ref int urf_ItemIndex)
        {
            //INITIALIZE OF RETURN VALUE
            var z_Return = ZalvonoException.GetDefault();

            try
            {
                int z_FindAtIndex = -1;
                // This runs the same first-match search over a list supplied by the caller. The
                // returned position refers to that list, so the caller must index into the same
                // list it passed.
                z_FindAtIndex = u_BillItems.FindIndex((m) => { return m.IDNum == u_ItemIDNum; });
                if (z_FindAtIndex < 0)
                {
                    // Uses the NotFound code (10), as the bill finder does.
                    z_Return = ZalvonoException.Get("Záznam položky otvoreného stola nenájdený.", (int)enm_WebServiceErrors.NotFound);
                    return z_Return;
                }
                urf_ItemIndex = z_FindAtIndex;

                //CONFIRMATION
                z_Return.Result = true;
                //
            }
            catch (Exception ex)
            {
                z_Return = ZalvonoException.Get(ex.Message);
            }

            return z_Return;
        }
        /// <summary>
        /// Recalculate item prices and fill summary price to Object BillOpen
        /// </summary>
        /// <param name="u_BillOpen"></param>
        private void z_CalculatePriceTotal(BillOpen u_BillOpen)
        {
            try
            {
                decimal z_Total;
                z_Total = 0;
                // When Items is null, the lifted comparison i < null is false, so the loop is
                // skipped and TotalPrice becomes 0.
                for (int i = 0; i < u_BillOpen.Items?.Length; i++)
                {
                    z_Total += u_BillOpen.Items[i].PriceWithVAT;
                }
                u_BillOpen.TotalPrice = z_Total;
            }
            catch (Exception ex)
            {
                // Errors are only written to the console. Callers get no signal, and TotalPrice
                // keeps its previous value if the failure came before the assignment.
                Console.WriteLine("z_CalculatePriceTotal error: " + ex.Message);
            }
        }
        /// <summary>
        /// Načítanie detailu skladovej karty z resource súboru.
        /// </summary>
        /// <param name="u_ResourceFileName"></param>
        /// <returns></returns>
        private ResultValueOfStockCardDetailVItBpPfV z_FromResource(string u_ResourceFileName)
        {
            try
            {
                var z_Result = default(ResultValueOfStockCardDetailVItBpPfV);

                var z_XmlDoc = new XmlDocument();
                // Parses the same SOAP envelope as the list loaders, but with a resource name
                // chosen by the caller and the GetStockCardDetailResult root.
                z_XmlDoc.Load(GetType().Assembly.GetManifestResourceStream(u_ResourceFileName));

                XmlNamespaceManager z_XmlNameSpaces = new XmlNamespaceManager(z_XmlDoc.NameTable);
                z_XmlNameSpaces.AddNamespace("s", "http://schemas.xmlsoap.org/soap/envelope/");
                XmlNodeList z_XmlNodeList = z_XmlDoc.SelectNodes("//s:Envelope/s:Body", z_XmlNameSpaces);
                // A missing Body is only logged here. Indexing the empty node list on the next
                // statement then throws, and the catch turns that into a failed result.
                if (z_XmlNodeList.Count == 0)
                {
                    System.Console.WriteLine(ZalvonoException.Get("Chyba pri vyčítaní XML údajov DEMA.").GetFullMessage());
                }

                var z_MemoryStream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(z_XmlNodeList[0].ChildNodes[0].InnerXml));
                z_Result = (ResultValueOfStockCardDetailVItBpPfV)new DataContractSerializer(typeof(ResultValueOfStockCardDetailVItBpPfV), "GetStockCardDetailResult", "http://tempuri.org/").ReadObject(z_MemoryStream);
                z_MemoryStream.Dispose();
                z_MemoryStream = null;

                return z_Result;
            }
            catch (Exception ex)
            {
                // Failures come back as a result object with result false and the exception
                // message as its description, never as an exception. GetStockCardDetail reads that
                // flag to decide its reply.
                return new ResultValueOfStockCardDetailVItBpPfV() { result = false, description = ex.Message };
            }
        }
        #endregion

        #region Dispose
        //-------------->>> Dispose
        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Cleanup runs once; later calls fall through because disposedValue is already true.
            if (!disposedValue)
            {
                //
                prp_IsInitialize = false;
                // IsInitialize and the address are cleared first, so the calls that check
                // IsInitialize fail afterwards even if closing the client throws.
                prp_IPAddress = null;

                try
                {
                    // Errors from Close are swallowed, and the field is nulled only when Close
                    // succeeds.
                    if (prp_WebServiceClientBase != null)
                    {
                        prp_WebServiceClientBase.Close();
                        prp_WebServiceClientBase = null;
                    }
                }
                catch (Exception) { }

                // disposedValue is set even when Close threw, so a second Dispose does not try
                // again.
                disposedValue = true;
            }
        }

        #endregion


        //Enum
        public enum enm_WebServiceErrors : int
        {
            /// <summary>
            /// These integer codes are passed as the second argument of ZalvonoException.Get, and
            /// each Description holds the Slovak user-facing text. Within this class only NotFound,
            /// from both finders, and IsProgress, from the bank-terminal call, are raised.
            /// </summary>
            [Description("Chybné používateľské meno alebo heslo.")]
            AuthentificationFailed = 1,
            [Description("Používateľ nie je prihlásený.")]
            AuthentificationNotFound = 2,

            [Description("Rozhranie webovej služby je v tejto chvíli zaneprázdnené.")]
            IsBussy = 3,
            [Description("Databáza systému OBERON nie je v tejto chvíli dostupná.")]
            DatabaseAvailable = 4,
            [Description("K databáza systému OBERON nie je v tejto chvíli vytvorené pripojenie.")]
            DatabaseConnection = 5,
            [Description("K databáze systému OBERON sa nepodarilo prihlásiť.")]
            DatabaseLogin = 6,

            [Description("Nedostatočné práva používateľa pre použitie danej webovej služby.")]
            NoPermission = 7,
            [Description("Chybné nastavenie webovej služby.")]
            SettingsError = 8,
            [Description("Použitá funkcia webovej služby nie je v nastaveniach webovej služby povolená.")]
            NotEnabled = 9,

            [Description("Záznam nebol nájdený (neexistuje).")]
            NotFound = 10,

            [Description("Chyba pri načítaní údajov z databázy.")]
            LoadData = 11,

            [Description("Chyba pri zápise údajov do databázy.")]
            WriteData = 21,
            [Description("Chyba pri zápise údajov do databázy, záznam už existuje.")]
            WriteDataIsExists = 23,
            [Description("Chyba pri zápise údajov do databázy, záznam už existuje.")]
            WriteDataExternalGUIDIsExists = 25,

            [Description("Chyba pri odstraňovaní údajov z databázy.")]
            DeleteData = 31,

            [Description("Parameter volanej funkcie nie je zadaný.")]
            InputValueIsEmpty = 41,

            [Description("Nesprávna sadzba DPH.")]
            VATRate = 91,

            //OTHER ERROR
            [Description("Úloha sa vykonáva.")]
            IsProgress = 95,

            [Description("Rôzna iná chyba - text chyby je vrátený z nižšie volanej metódy.")]
            OtherError = 99
        }
    }
}
