/*
 * Wraps a generated SOAP client for a remote cash-register web service and turns each remote call
 * into a ZalvonoException result object whose Result flag reports success. Initialize must run
 * first: it records the address and SSL choice, sets process-wide TLS and certificate settings,
 * and builds the single client instance that every later call reuses. A login method then stores
 * the user identifier returned by the server, and z_SetRequestMessageHeader attaches it as an HTTP
 * header to each data call made inside an OperationContextScope. Every call sets its own operation
 * timeout on the shared channel and checks the reply for null and for its result flag. It then
 * copies the data out through a ref parameter or ExceptionData, and maps timeout and communication
 * exceptions to localized messages and error codes.
 */
using System;
using System.IdentityModel.Selectors;
using System.IdentityModel.Tokens;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.ServiceModel.Channels;
using System.Net.Security;
using static Solletia.Basic.Exceptions.ZalvonoException;
using Solletia.Basic.Exceptions;
using System.ComponentModel;
using Solletia.Basic;
using GARVETRA.Resources.Language;
using System.Text;

namespace GARVETRA.AppEngine.Communication
{

    /// <summary>
    /// Implements the base client contract against the generated service client. All connection
    /// state lives in the fields below, is built by Initialize and is reset by Dispose.
    /// </summary>
    public class WebServiceClientOBERON : WebServiceClientBase
    {

        /// <summary>
        /// Message returned by the methods that check IsInitialize when Initialize has not
        /// succeeded; it carries no error code.
        /// </summary>
        const string CONST_MSGBOX_ServiceNotInitialize = "WebService nie je inicializovaný.";
        /// <summary>
        /// Message paired with WebService_NotReturnData whenever a service call returns null
        /// instead of a result wrapper.
        /// </summary>
        const string CONST_MSGBOX_ServiceNotReturnData = "WebService nevrátil požadované údaje.";

        /// <summary>
        /// Per-call operation timeouts in seconds: 8 for ordinary reads, 16 for large catalogue
        /// downloads and 12 for writes and logins. Some methods use literal values instead: 2 for
        /// Ping, 5 inside GetVersion, 10 for menu categories and 15 for bill registration.
        /// </summary>
        const int CONST_TIMEOUT_READ_SECOND = 8;
        const int CONST_TIMEOUT_READBIGDATA_SECOND = 16;
        const int CONST_TIMEOUT_WRITE_SECOND = 12;

        /// <summary>
        /// True only after Initialize has built the client without an exception. Initialize clears
        /// it at its start and Dispose clears it again.
        /// </summary>
        private bool prp_IsInitialize;
        public override bool IsInitialize { get { return prp_IsInitialize; } }

        /// <summary>
        /// Holds the address from the last Initialize call even when that call fails later on; a
        /// null address makes Initialize return early.
        /// </summary>
        private string prp_IPAddress;
        public override string IPAddress { get { return prp_IPAddress; } }

        /// <summary>
        /// Chooses between the plain HTTP binding and the HTTPS binding when Initialize builds the
        /// client.
        /// </summary>
        private bool prp_IsSSL;
        public override bool IsSSL { get { return prp_IsSSL; } }

        /// <summary>
        /// The single generated client shared by every call. Its InnerChannel carries the operation
        /// timeout, so each method sets the timeout itself instead of relying on the value left by
        /// the previous call. It is null until Initialize succeeds and again after Dispose.
        /// </summary>
        private OBERONCashRegisterService.OBERONCashRegisterServiceClient prp_WebServiceClientBase;
        public OBERONCashRegisterService.OBERONCashRegisterServiceClient WebServiceClientBase { get { return prp_WebServiceClientBase; } }

        /// <summary>
        /// Guards Dispose so the cleanup runs at most once per instance.
        /// </summary>
        private bool disposedValue;


        /// <summary>
        /// Numbered error categories with gaps between the groups (1 to 12, 21 to 25, 31, 41, 91
        /// and 99). Each Description attribute holds the Slovak message text for that number.
        /// </summary>
        public enum enm_WebServiceErrors
        {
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
            [Description("Daná funkcia, metóda alebo volanie sa nepoužíva.")]
            NotUse = 12,           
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
            [Description("Rôzna iná chyba - text chyby je vrátený z nižšie volanej metódy.")]
            OtherError = 99

        }


        /// <summary>
        /// Identifier returned by a successful login; z_SetRequestMessageHeader sends it with every
        /// data call. Each login method sets it to null before calling the server, so a failed
        /// login leaves no identifier from an earlier session.
        /// </summary>
        private string lc_USER_GUID = string.Empty;


        /// <summary>
        /// Hands the engine to the base class. No connection is made here; the engine is read later
        /// through _AppEngine for the language settings sent at login.
        /// </summary>
        public WebServiceClientOBERON(AppEngine appEngine) : base(appEngine)
        {

        }

        /// <summary>
        /// Builds the client for the given address and SSL flag and reports success through Result.
        /// With a null address it returns a not-specified-IP result before touching the network
        /// settings. Any exception thrown while building the endpoint or the client becomes a
        /// result carrying only the exception message, and IsInitialize stays false.
        /// </summary>
        public override ZalvonoException Initialize(string u_OBERONCenter_IPAddress, bool u_IsSSL)
        {

            ZalvonoException rlc_Exception = null;
            rlc_Exception = GetDefault();

            // The SSL flag is stored before the null-address check, so IsSSL reflects the last
            // call even when that call fails.
            prp_IsSSL = u_IsSSL;


            // Cleared first, so a failed or repeated Initialize never leaves the flag true for a
            // client that was not rebuilt.
            prp_IsInitialize = false;
            prp_IPAddress = u_OBERONCenter_IPAddress;

            // Only null is rejected here; an empty string is not rejected at this point.
            if (prp_IPAddress == null)
            {
                rlc_Exception = Get(AppResources.msg_ConnectionInitializeUnspecifiedIP);
                return rlc_Exception;
            }


            // Both settings are process-wide: they apply to every ServicePointManager connection
            // in the application, not only to this client. The protocol mask enables TLS 1.0, 1.1
            // and 1.2 together.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            // ValidateRemoteCertificate returns true for any certificate and any policy error, and
            // it is attached to the static event used by all HTTPS connections in the process.
            ServicePointManager.ServerCertificateValidationCallback += ValidateRemoteCertificate;


            try
            {

                // URLAddress supplies the endpoint URL; a malformed URI throws here and is
                // reported by the catch below with IsInitialize left false.
                EndpointAddress endAddress = new EndpointAddress(URLAddress);

                HttpBindingBase httpBinding = null;


                // BasicHttpsBinding is created when SSL is requested, so the cast in the later SSL
                // block always matches the object built here. Both branches share the
                // HttpBindingBase timeout settings below.
                if (!IsSSL)
                {
                    httpBinding = new BasicHttpBinding();
                }
                else
                {
                    httpBinding = new BasicHttpsBinding();
                }


                // Binding timeouts allow 3 seconds to open or close the channel and 5 seconds for
                // send and receive. Each method also sets InnerChannel.OperationTimeout for its
                // own call.
                httpBinding.CloseTimeout = new TimeSpan(0, 0, 3);
                httpBinding.OpenTimeout = new TimeSpan(0, 0, 3);
                httpBinding.ReceiveTimeout = new TimeSpan(0, 0, 5);
                httpBinding.SendTimeout = new TimeSpan(0, 0, 5);

                if (IsSSL)
                {
                    // Transport mode secures the HTTP connection with TLS and sends no client
                    // credential. A proxy, if one is used, is given Basic authentication.
                    BasicHttpsBinding createSSL = (BasicHttpsBinding)httpBinding;
                    createSSL.Security.Mode = BasicHttpsSecurityMode.Transport;
                    createSSL.Security.Transport = new HttpTransportSecurity() { ClientCredentialType = HttpClientCredentialType.None, ProxyCredentialType = HttpProxyCredentialType.Basic };
                }


                // The flag and Result are set only after this constructor returns, so an exception
                // here leaves both false and the previous client reference unchanged.
                prp_WebServiceClientBase = new OBERONCashRegisterService.OBERONCashRegisterServiceClient(httpBinding, endAddress);
                prp_IsInitialize = true;
                rlc_Exception.Result = true;

                return rlc_Exception;
            }
            catch (Exception ex)
            {
                prp_IsInitialize = false;
                // The error result carries only the exception message, without an error code.
                rlc_Exception = Get(ex.Message);
                return rlc_Exception;
            }
        }


        /// <summary>
        /// Tests reachability with a 2-second call and returns the server's reply as text through
        /// urf_IPAddress. Unlike the data calls, it checks IsInitialize first and sends no user
        /// header, so it works before any login. A null reply, a timeout and socket or
        /// communication failures each map to their own message and code.
        /// </summary>
        public override ZalvonoException Ping(ref string urf_IPAddress)
        {

            ZalvonoException rlc_Exception = null;
            rlc_Exception = GetDefault();

            try
            {

                // Reset before anything else, so every failure path leaves the caller's string
                // null.
                urf_IPAddress = null;

                if (!IsInitialize)
                {
                    rlc_Exception = Get(CONST_MSGBOX_ServiceNotInitialize);
                    return rlc_Exception;
                }


                // Two seconds overrides whatever timeout the previous call left on the shared
                // channel.
                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(2);
                // The scope makes this channel's operation context current for the call and is
                // disposed on every exit, including the early returns inside it.
                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {

                    var act_WS_Ping = prp_WebServiceClientBase.Ping();

                    // A null reply is reported with the timeout message but with the
                    // communication-exception code.
                    if (act_WS_Ping == null)
                    {
                        rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_CommunicationException);
                        return rlc_Exception;
                    }

                    // Decodes the whole byte array as UTF-8. An empty array yields an empty string
                    // and still counts as success; for example, the bytes 49, 46 and 50 become the
                    // text "1.2".
                    urf_IPAddress = System.Text.Encoding.UTF8.GetString(act_WS_Ping, 0, act_WS_Ping.Length);

                    rlc_Exception.Result = true;

                }
            }
            catch (System.TimeoutException)
            {
                // WCF raises TimeoutException when the 2-second operation timeout expires.
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (System.Net.Sockets.SocketException)
            {
                // A socket-level failure gets the device-off message but keeps the timeout code.
                rlc_Exception = Get(AppResources.msg_Connection_DeviceOFF, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                // Other WCF communication failures get the device-off message together with the
                // communication code.
                rlc_Exception = Get(AppResources.msg_Connection_DeviceOFF, (int)enm_ErrorCodes.Error_WebService_CommunicationException);
            }
            catch (Exception ex)
            {
                // Any other exception keeps only its message and no code.
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;
        }

        /// <summary>
        /// Reads version information and hands it back only when the reply is non-null and its
        /// OBERONVersion text is not blank; otherwise urf_VersionInfo is left as the caller passed
        /// it. It uses the client without checking IsInitialize, so Initialize must have succeeded
        /// before this is called.
        /// </summary>
        public override ZalvonoException GetVersion(ref OBERONCashRegisterService.VersionInfo urf_VersionInfo)
        {

            ZalvonoException rlc_Exception = null;
            rlc_Exception = GetDefault();

            // This placeholder is replaced by the service reply and never reaches the caller by
            // itself.
            OBERONCashRegisterService.VersionInfo act_VersionInfo = new OBERONCashRegisterService.VersionInfo();

            try
            {

                // This 8-second value is overwritten inside the scope before the call, so the call
                // runs with 5 seconds.
                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(CONST_TIMEOUT_READ_SECOND);

                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {
                    // Adds the login identifier header. It must run inside the
                    // OperationContextScope because it writes to OperationContext.Current.
                    z_SetRequestMessageHeader();

                    WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(5);

                    act_VersionInfo = prp_WebServiceClientBase.GetVersion();

                    if ((act_VersionInfo == null))
                    {
                        rlc_Exception = Get(CONST_MSGBOX_ServiceNotReturnData, (int)enm_ExceptionCodes.WebService_NotReturnData);
                        return rlc_Exception;
                    }

                    // A reply whose version text is null, empty or whitespace is rejected with a
                    // fixed message and no code.
                    if (string.IsNullOrWhiteSpace(act_VersionInfo.OBERONVersion) == true)
                    {
                        rlc_Exception = Get("VersionInfo - štruktúra neobsahuje požadované údaje");
                        return rlc_Exception;
                    }

                }

                // Assigned outside the scope, but only after both checks have passed, so the
                // failure paths never touch the caller's variable.
                urf_VersionInfo = act_VersionInfo;

                rlc_Exception.Result = true;


            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;

        }

        /// <summary>
        /// Fetches the salt for a user name before login, so no user header is sent. On a false
        /// result the server's description becomes the message, without its errNumber. On success
        /// the salt string goes to urf_SALT_Value; otherwise that variable keeps its previous
        /// value.
        /// </summary>
        public override ZalvonoException GetLoginSalt(string u_UserName, ref string urf_SALT_Value)
        {

            ZalvonoException rlc_Exception = null;
            rlc_Exception = GetDefault();

            OBERONCashRegisterService.ResultValueOfstring act_ResultValueOfstring = new OBERONCashRegisterService.ResultValueOfstring();

            try
            {

                if (IsInitialize == false)
                {
                    rlc_Exception = Get(CONST_MSGBOX_ServiceNotInitialize);
                    return rlc_Exception;
                }

                // Uses the 8-second read timeout; the salt call happens before any identifier
                // exists.
                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(CONST_TIMEOUT_READ_SECOND);

                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {

                    act_ResultValueOfstring = prp_WebServiceClientBase.GetLoginSalt(u_UserName);

                    if (act_ResultValueOfstring.result == false)
                    {
                        rlc_Exception = Get(act_ResultValueOfstring.description);
                        return rlc_Exception;
                    }
                    else
                    {
                        urf_SALT_Value = act_ResultValueOfstring.data;
                    }


                }

                rlc_Exception.Result = true;

                return rlc_Exception;

            }
            catch (System.TimeoutException)
            {
                // The timeout path returns directly, while the general catch below falls through
                // to the shared return at the end; both give the caller the same object.
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
                return rlc_Exception;
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;


        }

        /// <summary>
        /// Logs a named user in with a password hash and stores the identifier returned in data as
        /// lc_USER_GUID for later headers. The device identifier goes in LoginTag, the hash in
        /// Password with PasswordType Hash, and the data language comes from the user settings. A
        /// failure returns the server's description without its error number.
        /// </summary>
        public override ZalvonoException LoginToWebservice(string u_DeviceIdentifier, string u_UserName, string u_PasswordHash)
        {

            ZalvonoException rlc_Exception = null;
            rlc_Exception = GetDefault();
            OBERONCashRegisterService.ResultValueOfstring act_ResultValueOfstring = new OBERONCashRegisterService.ResultValueOfstring();

            try
            {

                if (IsInitialize == false)
                {
                    rlc_Exception = Get(CONST_MSGBOX_ServiceNotInitialize);
                    return rlc_Exception;
                }


                // Cleared before the call, so a failed login or an exception leaves no stale
                // identifier for z_SetRequestMessageHeader to send.
                lc_USER_GUID =null;

                // Login uses the 12-second write timeout rather than the read timeout.
                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(CONST_TIMEOUT_WRITE_SECOND);

                // No z_SetRequestMessageHeader call is made inside this scope, so the login
                // request carries no user identifier header.
                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {


                    var act_LoginDataParameters = new OBERONCashRegisterService.LoginDataParameters();
                    // The application name and version strings are fixed here and repeated in the
                    // other two login methods; change all three together to keep the logins
                    // consistent.
                    act_LoginDataParameters.ApplicationName = "GARVETRA";
                    act_LoginDataParameters.ApplicationVersion = "9.5.2024";
                    act_LoginDataParameters.UserName = u_UserName;
                    act_LoginDataParameters.Password = u_PasswordHash;
                    act_LoginDataParameters.PasswordType = OBERONCashRegisterService.LoginDataParameters.enm_PasswordType.Hash;
                    act_LoginDataParameters.LoginTag = u_DeviceIdentifier;
                    // Sends the data language setting, as LoginForEveryone does; LoginWithPIN
                    // sends the UI language instead.
                    act_LoginDataParameters.DataLangCode = _AppEngine.AppConfigurationGARVETRA.UserSettings.LanguageCI_Data;                 
                    act_ResultValueOfstring = prp_WebServiceClientBase.LoginUserEx(act_LoginDataParameters);

                    if (act_ResultValueOfstring.result == false)
                    {
                        rlc_Exception = Get(act_ResultValueOfstring.description);
                        return rlc_Exception;
                    }
                    else
                    {
                        // This identifier is what every later data call sends in the userData
                        // header, until the next login attempt clears it.
                        lc_USER_GUID = act_ResultValueOfstring.data;
                    }


                }

                rlc_Exception.Result = true;


            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
                return rlc_Exception;
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;


        }


        /// <summary>
        /// Logs in with a PIN. The device identifier is sent as both UserName and LoginTag, and the
        /// PIN value as Password with PasswordType PIN. Unlike the other two login methods, it
        /// sends the UI language from the user settings as DataLangCode. The data of a successful
        /// reply becomes lc_USER_GUID.
        /// </summary>
        public override ZalvonoException LoginWithPIN(string u_DeviceIdentifier, string u_PINWithHash)
        {

            ZalvonoException rlc_Exception = null;
            rlc_Exception = GetDefault();

            OBERONCashRegisterService.ResultValueOfstring act_ResultValueOfstring = new OBERONCashRegisterService.ResultValueOfstring();

            try
            {

                if ((IsInitialize == false))
                {
                    rlc_Exception = Get(CONST_MSGBOX_ServiceNotInitialize);
                    return rlc_Exception;
                }

                // Reset before the call, so after a failed PIN login no identifier from an earlier
                // session is sent with later data calls.
                lc_USER_GUID = null;

                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(CONST_TIMEOUT_WRITE_SECOND);

                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {

                    var act_LoginDataParameters = new OBERONCashRegisterService.LoginDataParameters();
                    act_LoginDataParameters.ApplicationName = "GARVETRA";
                    act_LoginDataParameters.ApplicationVersion = "9.5.2024";
                    act_LoginDataParameters.UserName = u_DeviceIdentifier;
                    act_LoginDataParameters.Password = u_PINWithHash;
                    act_LoginDataParameters.PasswordType = OBERONCashRegisterService.LoginDataParameters.enm_PasswordType.PIN;
                    act_LoginDataParameters.LoginTag = u_DeviceIdentifier;                    
                    // UI language here, where the other logins send the data language.
                    act_LoginDataParameters.DataLangCode = _AppEngine.AppConfigurationGARVETRA.UserSettings.LanguageCI_UI;
                    act_ResultValueOfstring = prp_WebServiceClientBase.LoginUserEx(act_LoginDataParameters);

                    if (act_ResultValueOfstring.result == false)
                    {
                        rlc_Exception = Get(act_ResultValueOfstring.description);
                        return rlc_Exception;
                    }
                    else
                    {
                        lc_USER_GUID = act_ResultValueOfstring.data;
                    }


                }

                rlc_Exception.Result = true;
                return rlc_Exception;

            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
                return rlc_Exception;
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;


        }


        /// <summary>
        /// Logs in without user credentials, using PasswordType Everybody, with the device
        /// identifier as both UserName and LoginTag. The returned identifier is stored for headers
        /// exactly as in the other login methods, and a false result returns the server's
        /// description without its code.
        /// </summary>
        public override ZalvonoException LoginForEveryone(string u_DeviceIdentifier)
        {

            ZalvonoException rlc_Exception = null;
            rlc_Exception = GetDefault();
            OBERONCashRegisterService.ResultValueOfstring act_ResultValueOfstring = new OBERONCashRegisterService.ResultValueOfstring();


            try {

                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(CONST_TIMEOUT_WRITE_SECOND);

                if ((IsInitialize == false))
                {
                    rlc_Exception = Get(CONST_MSGBOX_ServiceNotInitialize);
                    return rlc_Exception;
                }

              
                // Cleared before the call, as in the other logins, so only a successful reply sets
                // a new identifier.
                lc_USER_GUID = null;

                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {
               
                    var act_LoginDataParameters = new OBERONCashRegisterService.LoginDataParameters();
                    act_LoginDataParameters.ApplicationName = "GARVETRA";
                    act_LoginDataParameters.ApplicationVersion = "9.5.2024";
                    act_LoginDataParameters.UserName = u_DeviceIdentifier;
                    act_LoginDataParameters.LoginTag = u_DeviceIdentifier;
                    // The password is set to an empty string rather than left null.
                    act_LoginDataParameters.Password = string.Empty;
                    act_LoginDataParameters.PasswordType = OBERONCashRegisterService.LoginDataParameters.enm_PasswordType.Everybody;
                    act_LoginDataParameters.DataLangCode = _AppEngine.AppConfigurationGARVETRA.UserSettings.LanguageCI_Data;
                    act_ResultValueOfstring = prp_WebServiceClientBase.LoginUserEx(act_LoginDataParameters);

                    if (act_ResultValueOfstring.result == false)
                    {
                        rlc_Exception = Get(act_ResultValueOfstring.description);
                        return rlc_Exception;
                    }
                    else
                    {
                        lc_USER_GUID = act_ResultValueOfstring.data;
                    }


                }

                rlc_Exception.Result = true;

            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
                return rlc_Exception;
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;


        }

        /// <summary>
        /// Reads the company settings with the 8-second read timeout and the user header; on
        /// success the reply's data goes to urf_CompanySettings. A null reply and a false result
        /// both return errors, the latter with the server's description and errNumber. A
        /// description on a successful reply is ignored here, unlike in the methods that call
        /// SetWarning.
        /// </summary>
        public override ZalvonoException GetCompanySettings(ref OBERONCashRegisterService.CompanySettings urf_CompanySettings)
        {
            ZalvonoException rlc_Exception = null;
            rlc_Exception = GetDefault();

            OBERONCashRegisterService.ResultValueOfCompanySettingsVItBpPfV act_ResultValueOfCompanySettingsVItBpPfV = new OBERONCashRegisterService.ResultValueOfCompanySettingsVItBpPfV();

            try
            {

                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(CONST_TIMEOUT_READ_SECOND);

                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {
                    z_SetRequestMessageHeader();

                    act_ResultValueOfCompanySettingsVItBpPfV = prp_WebServiceClientBase.GetCompanySettings();

                    if ((act_ResultValueOfCompanySettingsVItBpPfV == null))
                    {
                        rlc_Exception = Get(CONST_MSGBOX_ServiceNotReturnData, (int)enm_ExceptionCodes.WebService_NotReturnData);
                        return rlc_Exception;
                    }

                    // The server's own errNumber is passed through as the error code, so callers
                    // can tell server-side failures apart from the local codes used in the catch
                    // blocks.
                    if (act_ResultValueOfCompanySettingsVItBpPfV.result == false)
                    {
                        rlc_Exception = Get(act_ResultValueOfCompanySettingsVItBpPfV.description, act_ResultValueOfCompanySettingsVItBpPfV.errNumber);
                        return rlc_Exception;
                    }

                }

                // Assigned after the scope has closed, and reached only when both checks have
                // passed.
                urf_CompanySettings = act_ResultValueOfCompanySettingsVItBpPfV.data;
                rlc_Exception.Result = true;


            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;

        }

        /// <summary>
        /// Follows the same path as GetCompanySettings for the company information record: read
        /// timeout, user header, the null and result checks, and then the data copied to
        /// urf_CompanyInfo. Communication failures keep only the exception message.
        /// </summary>
        public override ZalvonoException GetCompanyInfo(ref OBERONCashRegisterService.CompanyInfo urf_CompanyInfo)
        {

            ZalvonoException rlc_Exception = GetDefault();

            OBERONCashRegisterService.ResultValueOfCompanyInfoVItBpPfV act_ResultValueOfCompanyInfoVItBpPfV = new OBERONCashRegisterService.ResultValueOfCompanyInfoVItBpPfV();

            try
            {

                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(CONST_TIMEOUT_READ_SECOND);

                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {
                    z_SetRequestMessageHeader();

                    act_ResultValueOfCompanyInfoVItBpPfV = prp_WebServiceClientBase.GetCompanyInfo();

                    if ((act_ResultValueOfCompanyInfoVItBpPfV == null))
                    {
                        rlc_Exception = Get(CONST_MSGBOX_ServiceNotReturnData, (int)enm_ExceptionCodes.WebService_NotReturnData);
                        return rlc_Exception;
                    }

                    if (act_ResultValueOfCompanyInfoVItBpPfV.result == false)
                    {
                        rlc_Exception = Get(act_ResultValueOfCompanyInfoVItBpPfV.description, act_ResultValueOfCompanyInfoVItBpPfV.errNumber);
                        return rlc_Exception;
                    }
                }

                urf_CompanyInfo = act_ResultValueOfCompanyInfoVItBpPfV.data;
                rlc_Exception.Result = true;


            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;

        }

        /// <summary>
        /// Reads the list of languages. When a successful reply still carries a description, that
        /// text and errNumber become a warning while Result stays true, so callers need to read the
        /// warning as well as the data. CommunicationException is mapped to the device-off message
        /// here, which the company reads do not do.
        /// </summary>
        public override ZalvonoException GetLanguages(ref OBERONCashRegisterService.Language[] urf_Languages)
        {

            ZalvonoException rlc_Exception = null;
            rlc_Exception = GetDefault();
            OBERONCashRegisterService.ResultValueOfArrayOfLanguageVItBpPfV act_ResultValueOfArrayOfLanguageVItBpPfV = new OBERONCashRegisterService.ResultValueOfArrayOfLanguageVItBpPfV();

            try
            {

                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(CONST_TIMEOUT_READ_SECOND);

                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {
                    z_SetRequestMessageHeader();

                    act_ResultValueOfArrayOfLanguageVItBpPfV = prp_WebServiceClientBase.GetLanguages();

                    if ((act_ResultValueOfArrayOfLanguageVItBpPfV == null))
                    {
                        rlc_Exception = Get(CONST_MSGBOX_ServiceNotReturnData, (int)enm_ExceptionCodes.WebService_NotReturnData);
                        return rlc_Exception;
                    }

                    if (act_ResultValueOfArrayOfLanguageVItBpPfV.result == false)
                    {
                        rlc_Exception = Get(act_ResultValueOfArrayOfLanguageVItBpPfV.description, act_ResultValueOfArrayOfLanguageVItBpPfV.errNumber);
                        return rlc_Exception;
                    }
                    else
                    {
                        // For example, result true with description "x" and errNumber 5 gives
                        // Result true, the array in urf_Languages and a warning with text x and
                        // code 5. A blank description leaves no warning.
                        if (string.IsNullOrWhiteSpace(act_ResultValueOfArrayOfLanguageVItBpPfV.description) == false)
                        {
                            rlc_Exception.SetWarning(act_ResultValueOfArrayOfLanguageVItBpPfV.description, act_ResultValueOfArrayOfLanguageVItBpPfV.errNumber);
                        }

                    }

                    // Assigned even when data is null, so a successful reply without a list sets
                    // the caller's array to null.
                    urf_Languages = act_ResultValueOfArrayOfLanguageVItBpPfV.data;
                    rlc_Exception.Result = true;


                }
            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_DeviceOFF, (int)enm_ErrorCodes.Error_WebService_CommunicationException);
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;

        }


        /// <summary>
        /// Sends the log stream to the service under the write timeout, with the user header. This
        /// method neither closes nor disposes the stream. Only success or failure comes back: the
        /// reply's data is not used and no warning is raised.
        /// </summary>
        public override ZalvonoException UploadApplicationLog(Stream logFileData)
        {
            ZalvonoException rlc_Exception = GetDefault();

            var act_ResultValueOfstring = new OBERONCashRegisterService.ResultValueOfstring();

            try
            {
                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(CONST_TIMEOUT_WRITE_SECOND);
                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {
                    z_SetRequestMessageHeader();

                    act_ResultValueOfstring = prp_WebServiceClientBase.UploadApplicationLog(logFileData);

                    if (act_ResultValueOfstring == null)
                    {
                        rlc_Exception = Get(CONST_MSGBOX_ServiceNotReturnData, (int)enm_ExceptionCodes.WebService_NotReturnData);
                        return rlc_Exception;
                    }

                    if (act_ResultValueOfstring.result == false)
                    {
                        rlc_Exception = Get(act_ResultValueOfstring.description, act_ResultValueOfstring.errNumber);
                        return rlc_Exception;
                    }

                    rlc_Exception.Result = true;
                }
            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;
        }


        /// <summary>
        /// Reads one open bill by its numeric identifier into urf_BillOpen. It uses the same
        /// warning handling as GetLanguages and maps communication failures to the device-off
        /// message.
        /// </summary>
        public override ZalvonoException GetBillOpen(long u_IDNum, ref OBERONCashRegisterService.BillOpen urf_BillOpen)
        {

            ZalvonoException rlc_Exception = GetDefault();

            var act_ResultValueOfBillOpenVItBpPfV = new OBERONCashRegisterService.ResultValueOfBillOpenVItBpPfV();

            try
            {
                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(CONST_TIMEOUT_READ_SECOND);
                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {
                    z_SetRequestMessageHeader();

                    act_ResultValueOfBillOpenVItBpPfV = prp_WebServiceClientBase.GetBillOpen(u_IDNum);

                    if ((act_ResultValueOfBillOpenVItBpPfV == null))
                    {
                        rlc_Exception = Get(CONST_MSGBOX_ServiceNotReturnData, (int)enm_ExceptionCodes.WebService_NotReturnData);
                        return rlc_Exception;
                    }

                    if (act_ResultValueOfBillOpenVItBpPfV.result == false)
                    {
                        rlc_Exception = Get(act_ResultValueOfBillOpenVItBpPfV.description, act_ResultValueOfBillOpenVItBpPfV.errNumber);
                        return rlc_Exception;
                    }
                    else
                    {
                        if (string.IsNullOrWhiteSpace(act_ResultValueOfBillOpenVItBpPfV.description) == false)
                        {
                            rlc_Exception.SetWarning(act_ResultValueOfBillOpenVItBpPfV.description, act_ResultValueOfBillOpenVItBpPfV.errNumber);
                        }

                    }

                    urf_BillOpen = act_ResultValueOfBillOpenVItBpPfV.data;
                    rlc_Exception.Result = true;
                }
            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_DeviceOFF, (int)enm_ErrorCodes.Error_WebService_CommunicationException);
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;

        }


        /// <summary>
        /// Reads all open bills into urf_BillOpens, with warnings and communication failures
        /// handled as in GetBillOpen.
        /// </summary>
        public override ZalvonoException GetBillsOpen(ref OBERONCashRegisterService.BillOpen[] urf_BillOpens)
        {

            ZalvonoException rlc_Exception = GetDefault();

            var act_ResultValueOfArrayOfBillOpenVItBpPfV = new OBERONCashRegisterService.ResultValueOfArrayOfBillOpenVItBpPfV();

            try
            {

                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(CONST_TIMEOUT_READ_SECOND);

                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {
                    z_SetRequestMessageHeader();

                    // The service call always receives false; no caller value reaches this
                    // parameter.
                    act_ResultValueOfArrayOfBillOpenVItBpPfV = prp_WebServiceClientBase.GetBillsOpen(false);

                    if ((act_ResultValueOfArrayOfBillOpenVItBpPfV == null))
                    {
                        rlc_Exception = Get(CONST_MSGBOX_ServiceNotReturnData, (int)enm_ExceptionCodes.WebService_NotReturnData);
                        return rlc_Exception;
                    }

                    if (act_ResultValueOfArrayOfBillOpenVItBpPfV.result == false)
                    {
                        rlc_Exception = Get(act_ResultValueOfArrayOfBillOpenVItBpPfV.description, act_ResultValueOfArrayOfBillOpenVItBpPfV.errNumber);
                        return rlc_Exception;

                    }
                    else
                    {
                        if (string.IsNullOrWhiteSpace(act_ResultValueOfArrayOfBillOpenVItBpPfV.description) == false)
                        {
                            rlc_Exception.SetWarning(act_ResultValueOfArrayOfBillOpenVItBpPfV.description, act_ResultValueOfArrayOfBillOpenVItBpPfV.errNumber);
                        }
                    }

                    urf_BillOpens = act_ResultValueOfArrayOfBillOpenVItBpPfV.data;
                    rlc_Exception.Result = true;


                }
            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_DeviceOFF, (int)enm_ErrorCodes.Error_WebService_CommunicationException);
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;

        }


        /// <summary>
        /// Reads the bill definitions into urf_BillOpensDefinition. Warnings are handled as in
        /// GetLanguages, but communication failures fall to the general handler and keep only the
        /// exception message.
        /// </summary>
        public override ZalvonoException GetBillsOpenDefinition(ref OBERONCashRegisterService.BillOpenDefinition[] urf_BillOpensDefinition)
        {

            ZalvonoException rlc_Exception = GetDefault();

            var act_ResultValueOfArrayOfBillOpenDefinitionVItBpPfV = new OBERONCashRegisterService.ResultValueOfArrayOfBillOpenDefinitionVItBpPfV();

            try
            {
                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(CONST_TIMEOUT_READ_SECOND);

                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {
                    z_SetRequestMessageHeader();

                    act_ResultValueOfArrayOfBillOpenDefinitionVItBpPfV = prp_WebServiceClientBase.GetBillsOpenDefinition();

                    if ((act_ResultValueOfArrayOfBillOpenDefinitionVItBpPfV == null))
                    {
                        rlc_Exception = Get(CONST_MSGBOX_ServiceNotReturnData, (int)enm_ExceptionCodes.WebService_NotReturnData);
                        return rlc_Exception;
                    }

                    if (act_ResultValueOfArrayOfBillOpenDefinitionVItBpPfV.result == false)
                    {
                        rlc_Exception = Get(act_ResultValueOfArrayOfBillOpenDefinitionVItBpPfV.description, act_ResultValueOfArrayOfBillOpenDefinitionVItBpPfV.errNumber);
                        return rlc_Exception;
                    }
                    else
                    {
                        if (string.IsNullOrWhiteSpace(act_ResultValueOfArrayOfBillOpenDefinitionVItBpPfV.description) == false)
                        {
                            rlc_Exception.SetWarning(act_ResultValueOfArrayOfBillOpenDefinitionVItBpPfV.description, act_ResultValueOfArrayOfBillOpenDefinitionVItBpPfV.errNumber);
                        }

                    }

                    urf_BillOpensDefinition = act_ResultValueOfArrayOfBillOpenDefinitionVItBpPfV.data;
                    rlc_Exception.Result = true;
                }


            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;

        }



        /// <summary>
        /// Creates a bill on the server, optionally printing an order when u_PrintOrder is true,
        /// and returns the new bill's numeric identifier as text in ExceptionData. It uses the
        /// write timeout and maps socket and communication failures to the device-off message with
        /// different codes.
        /// </summary>
        public override ZalvonoException SetNewBillOpen(OBERONCashRegisterService.BillOpen u_BillOpen, bool u_PrintOrder)
        {
            ZalvonoException rlc_Exception = GetDefault();

            var act_ResultValueOflong = new OBERONCashRegisterService.ResultValueOflong();

            try
            {

                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(CONST_TIMEOUT_WRITE_SECOND);

                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {
                    z_SetRequestMessageHeader();

                    act_ResultValueOflong = prp_WebServiceClientBase.SetNewBillOpen(u_BillOpen, u_PrintOrder);

                    if ((act_ResultValueOflong == null))
                    {
                        rlc_Exception = Get(CONST_MSGBOX_ServiceNotReturnData, (int)enm_ExceptionCodes.WebService_NotReturnData);
                        return rlc_Exception;
                    }

                    if (act_ResultValueOflong.result == false)
                    {
                        rlc_Exception = Get(act_ResultValueOflong.description, act_ResultValueOflong.errNumber);
                        return rlc_Exception;
                    }
                    else
                    {
                        if (string.IsNullOrWhiteSpace(act_ResultValueOflong.description) == false)
                        {
                            rlc_Exception.SetWarning(act_ResultValueOflong.description, act_ResultValueOflong.errNumber);
                        }

                    }

                    // data is a long in this reply type, so ToString gives its decimal digits; a
                    // reply with data 1234 leaves ExceptionData "1234". The value is stored even
                    // when a warning was set just above.
                    rlc_Exception.ExceptionData = act_ResultValueOflong.data.ToString();


                    rlc_Exception.Result = true;

                }
            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (System.Net.Sockets.SocketException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_DeviceOFF, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_DeviceOFF, (int)enm_ErrorCodes.Error_WebService_CommunicationException);
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;

        }

        /// <summary>
        /// Adds items to the bill u_IDNumBillOpen under the write timeout, optionally printing an
        /// order. The reply carries an array of longs in data, which this method does not pass
        /// back; the caller gets only Result and a possible warning.
        /// </summary>
        public override ZalvonoException SetNewBillOpenItems(long u_IDNumBillOpen, OBERONCashRegisterService.BillOpenItem[] u_BillOpenItems, bool u_PrintOrder)
        {
            ZalvonoException rlc_Exception = GetDefault();

            var act_ResultValueOf_long = new OBERONCashRegisterService.ResultValueOfArrayOflonguHEDJ7Dj();

            try
            {

                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(CONST_TIMEOUT_WRITE_SECOND);

                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {
                    z_SetRequestMessageHeader();

                    act_ResultValueOf_long = prp_WebServiceClientBase.SetNewBillOpenItems(u_IDNumBillOpen, u_BillOpenItems, u_PrintOrder);

                    if ((act_ResultValueOf_long == null))
                    {
                        rlc_Exception = Get(CONST_MSGBOX_ServiceNotReturnData, (int)enm_ExceptionCodes.WebService_NotReturnData);
                        return rlc_Exception;
                    }

                    if (act_ResultValueOf_long.result == false)
                    {
                        rlc_Exception = Get(act_ResultValueOf_long.description, act_ResultValueOf_long.errNumber);
                        return rlc_Exception;
                    }
                    else
                    {
                        if (string.IsNullOrWhiteSpace(act_ResultValueOf_long.description) == false)
                        {
                            rlc_Exception.SetWarning(act_ResultValueOf_long.description, act_ResultValueOf_long.errNumber);
                        }
                    }

                    rlc_Exception.Result = true;

                }
            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (System.Net.Sockets.SocketException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_DeviceOFF, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_DeviceOFF, (int)enm_ErrorCodes.Error_WebService_CommunicationException);
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;
        }

        /// <summary>
        /// Updates the item u_IDNumBillOpenItem of the bill u_IDNumBillOpen with u_BillOpenItem
        /// under the write timeout. On success the reply's data string is copied into
        /// ExceptionData, after any warning has been attached.
        /// </summary>
        public override ZalvonoException SetBillOpenItem(long u_IDNumBillOpen, long u_IDNumBillOpenItem, OBERONCashRegisterService.BillOpenItem u_BillOpenItem)
        {
            ZalvonoException rlc_Exception = GetDefault();

            var act_ResultValueOfstring = new OBERONCashRegisterService.ResultValueOfstring();

            try
            {
                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(CONST_TIMEOUT_WRITE_SECOND);
                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {
                    z_SetRequestMessageHeader();

                    act_ResultValueOfstring = prp_WebServiceClientBase.SetBillOpenItem(u_IDNumBillOpen, u_IDNumBillOpenItem, u_BillOpenItem);

                    if ((act_ResultValueOfstring == null))
                    {
                        rlc_Exception = Get(CONST_MSGBOX_ServiceNotReturnData, (int)enm_ExceptionCodes.WebService_NotReturnData);
                        return rlc_Exception;
                    }

                    if (act_ResultValueOfstring.result == false)
                    {
                        rlc_Exception = Get(act_ResultValueOfstring.description, act_ResultValueOfstring.errNumber);
                        return rlc_Exception;
                    }
                    else
                    {
                        if (string.IsNullOrWhiteSpace(act_ResultValueOfstring.description) == false)
                        {
                            rlc_Exception.SetWarning(act_ResultValueOfstring.description, act_ResultValueOfstring.errNumber);
                        }

                    }

                    // The reply's data is already a string; ToString hands the same text to
                    // ExceptionData.
                    rlc_Exception.ExceptionData = act_ResultValueOfstring.data.ToString();

                    rlc_Exception.Result = true;

                }
            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;

        }


        /// <summary>
        /// Deletes the open bill u_IDNumBillOpen. A description on a successful reply is ignored,
        /// and communication failures keep only the exception message.
        /// </summary>
        public override ZalvonoException DeleteBillOpen(long u_IDNumBillOpen)
        {

            ZalvonoException rlc_Exception = GetDefault();

            var act_ResultValueOfstring = new OBERONCashRegisterService.ResultValueOfstring();

            try
            {
                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(CONST_TIMEOUT_WRITE_SECOND);
                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {
                    z_SetRequestMessageHeader();

                    act_ResultValueOfstring = prp_WebServiceClientBase.DeleteBillOpen(u_IDNumBillOpen);

                    if ((act_ResultValueOfstring == null))
                    {
                        rlc_Exception = Get(CONST_MSGBOX_ServiceNotReturnData, (int)enm_ExceptionCodes.WebService_NotReturnData);
                        return rlc_Exception;
                    }

                    if (act_ResultValueOfstring.result == false)
                    {
                        rlc_Exception = Get(act_ResultValueOfstring.description, act_ResultValueOfstring.errNumber);
                        return rlc_Exception;
                    }

                    rlc_Exception.Result = true;

                }
            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;

        }



        /// <summary>
        /// Deletes one item of a bill with the same checks as DeleteBillOpen. Socket and
        /// communication failures are additionally mapped to the device-off message.
        /// </summary>
        public override ZalvonoException DeleteBillOpenItem(long u_IDNumBillOpen, long u_IDNumBillOpenItem)
        {

            ZalvonoException rlc_Exception = GetDefault();

            var act_ResultValueOfstring = new OBERONCashRegisterService.ResultValueOfstring();

            try
            {
                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(CONST_TIMEOUT_WRITE_SECOND);
                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {
                    z_SetRequestMessageHeader();

                    act_ResultValueOfstring = prp_WebServiceClientBase.DeleteBillOpenItem(u_IDNumBillOpen, u_IDNumBillOpenItem);

                    if ((act_ResultValueOfstring == null))
                    {
                        rlc_Exception = Get(CONST_MSGBOX_ServiceNotReturnData, (int)enm_ExceptionCodes.WebService_NotReturnData);
                        return rlc_Exception;
                    }

                    if (act_ResultValueOfstring.result == false)
                    {
                        rlc_Exception = Get(act_ResultValueOfstring.description, act_ResultValueOfstring.errNumber);
                        return rlc_Exception;
                    }

                    rlc_Exception.Result = true;

                }
            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (System.Net.Sockets.SocketException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_DeviceOFF, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_DeviceOFF, (int)enm_ErrorCodes.Error_WebService_CommunicationException);
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;

        }



        /// <summary>
        /// Asks the service to print the order for bill u_IDNumBillOpen under the write timeout.
        /// Only success or failure is returned, with no warning and no data.
        /// </summary>
        public override ZalvonoException PrintOrder(long u_IDNumBillOpen)
        {

            ZalvonoException rlc_Exception = GetDefault();

            var act_ResultValueOfstring = new OBERONCashRegisterService.ResultValueOfstring();

            try
            {

                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(CONST_TIMEOUT_WRITE_SECOND);

                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {
                    z_SetRequestMessageHeader();

                    act_ResultValueOfstring = prp_WebServiceClientBase.PrintOrder(u_IDNumBillOpen);

                    if ((act_ResultValueOfstring == null))
                    {
                        rlc_Exception = Get(CONST_MSGBOX_ServiceNotReturnData, (int)enm_ExceptionCodes.WebService_NotReturnData);
                        return rlc_Exception;
                    }

                    if (act_ResultValueOfstring.result == false)
                    {
                        rlc_Exception = Get(act_ResultValueOfstring.description, act_ResultValueOfstring.errNumber);
                        return rlc_Exception;
                    }

                    rlc_Exception.Result = true;

                }

            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;

        }


        /// <summary>
        /// Calls the service's item-merge operation for bill u_IDNumBillOpen. A description on a
        /// successful reply becomes a warning, and socket and communication failures get the
        /// device-off message.
        /// </summary>
        public override ZalvonoException SetBillOpenItemsMerge(long u_IDNumBillOpen)
        {
            ZalvonoException rlc_Exception = GetDefault();

            var act_ResultValueOfstring = new OBERONCashRegisterService.ResultValueOfstring();

            try
            {

                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(CONST_TIMEOUT_WRITE_SECOND);

                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {
                    z_SetRequestMessageHeader();

                    act_ResultValueOfstring = prp_WebServiceClientBase.SetBillOpenItemsMerge(u_IDNumBillOpen);

                    if ((act_ResultValueOfstring == null))
                    {
                        rlc_Exception = Get(CONST_MSGBOX_ServiceNotReturnData, (int)enm_ExceptionCodes.WebService_NotReturnData);
                        return rlc_Exception;
                    }

                    if (act_ResultValueOfstring.result == false)
                    {
                        rlc_Exception = Get(act_ResultValueOfstring.description, act_ResultValueOfstring.errNumber);
                        return rlc_Exception;
                    }
                    else
                    {
                        if (string.IsNullOrWhiteSpace(act_ResultValueOfstring.description) == false)
                        {
                            rlc_Exception.SetWarning(act_ResultValueOfstring.description, act_ResultValueOfstring.errNumber);
                        }

                    }

                    rlc_Exception.Result = true;

                }
            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (System.Net.Sockets.SocketException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_DeviceOFF, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_DeviceOFF, (int)enm_ErrorCodes.Error_WebService_CommunicationException);
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;

        }


        /// <summary>
        /// Passes the source bill, the source item, the destination bill and Amount to the
        /// service's move operation in that order. Amount is sent as a decimal without any check in
        /// this method. A description on success becomes a warning; communication failures keep
        /// only the exception message.
        /// </summary>
        public override ZalvonoException SetBillOpenItemMove(long IDNumBillOpenSource, long IDNumBillOpenItemSource, long IDNumBillOpenDestination, decimal Amount)
        {
            ZalvonoException rlc_Exception = GetDefault();

            var act_ResultValueOfstring = new OBERONCashRegisterService.ResultValueOfstring();

            try
            {

                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(CONST_TIMEOUT_WRITE_SECOND);

                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {
                    z_SetRequestMessageHeader();

                    act_ResultValueOfstring = prp_WebServiceClientBase.SetBillOpenItemMove(IDNumBillOpenSource, IDNumBillOpenItemSource, IDNumBillOpenDestination, Amount);

                    if ((act_ResultValueOfstring == null))
                    {
                        rlc_Exception = Get(CONST_MSGBOX_ServiceNotReturnData, (int)enm_ExceptionCodes.WebService_NotReturnData);
                        return rlc_Exception;
                    }

                    if (act_ResultValueOfstring.result == false)
                    {
                        rlc_Exception = Get(act_ResultValueOfstring.description, act_ResultValueOfstring.errNumber);
                        return rlc_Exception;
                    }
                    else
                    {
                        if (string.IsNullOrWhiteSpace(act_ResultValueOfstring.description) == false)
                        {
                            rlc_Exception.SetWarning(act_ResultValueOfstring.description, act_ResultValueOfstring.errNumber);
                        }

                    }

                    rlc_Exception.Result = true;

                }
            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;

        }

        /// <summary>
        /// Passes the bank-terminal argument to the service. Unlike the other write methods, the
        /// result object is rebuilt from the reply's description and errNumber before the result
        /// flag is checked. The server's text and code therefore reach the caller on success as
        /// well as on failure.
        /// </summary>
        public override ZalvonoException SetBillOpenDoBankTerminal(OBERONCashRegisterService.BillOpenDoBankTerminalArg u_BillOpenDoBankTerminal)
        {
            ZalvonoException rlc_Exception = GetDefault();

            var act_ResultValueOfstring = new OBERONCashRegisterService.ResultValueOfstring();

            try
            {

                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(CONST_TIMEOUT_WRITE_SECOND);

                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {
                    z_SetRequestMessageHeader();

                    act_ResultValueOfstring = prp_WebServiceClientBase.SetBillOpenDoBankTerminal(u_BillOpenDoBankTerminal);

                    if ((act_ResultValueOfstring == null))
                    {
                        rlc_Exception = Get(CONST_MSGBOX_ServiceNotReturnData, (int)enm_ExceptionCodes.WebService_NotReturnData);
                        return rlc_Exception;
                    }

                    // For example, a reply with result true, description "OK" and errNumber 0
                    // returns an object carrying that text and code 0 with Result set to true.
                    // With result false, the same kind of object is returned without setting
                    // Result.
                    rlc_Exception = Get(act_ResultValueOfstring.description, act_ResultValueOfstring.errNumber);

                    if (act_ResultValueOfstring.result == false)
                    {
                        return rlc_Exception;
                    }

                    rlc_Exception.Result = true;

                }
            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (System.Net.Sockets.SocketException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_DeviceOFF, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_DeviceOFF, (int)enm_ErrorCodes.Error_WebService_CommunicationException);
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;

        }

        /// <summary>
        /// Applies DiscountPercento to the whole bill IDNumBillOpen. The decimal is passed without
        /// a range check in this method. A description on success becomes a warning, and socket and
        /// communication failures map to the device-off message.
        /// </summary>
        public override ZalvonoException SetBillOpenDiscount(long IDNumBillOpen, decimal DiscountPercento)
        {
            ZalvonoException rlc_Exception = GetDefault();

            var act_ResultValueOfstring = new OBERONCashRegisterService.ResultValueOfstring();

            try
            {

                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(CONST_TIMEOUT_WRITE_SECOND);

                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {
                    z_SetRequestMessageHeader();

                    act_ResultValueOfstring = prp_WebServiceClientBase.SetBillOpenDiscount(IDNumBillOpen, DiscountPercento);

                    if ((act_ResultValueOfstring == null))
                    {
                        rlc_Exception = Get(CONST_MSGBOX_ServiceNotReturnData, (int)enm_ExceptionCodes.WebService_NotReturnData);
                        return rlc_Exception;
                    }

                    if (act_ResultValueOfstring.result == false)
                    {
                        rlc_Exception = Get(act_ResultValueOfstring.description, act_ResultValueOfstring.errNumber);
                        return rlc_Exception;
                    }
                    else
                    {
                        if (string.IsNullOrWhiteSpace(act_ResultValueOfstring.description) == false)
                        {
                            rlc_Exception.SetWarning(act_ResultValueOfstring.description, act_ResultValueOfstring.errNumber);
                        }

                    }

                    rlc_Exception.Result = true;

                }
            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (System.Net.Sockets.SocketException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_DeviceOFF, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_DeviceOFF, (int)enm_ErrorCodes.Error_WebService_CommunicationException);
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;

        }

        /// <summary>
        /// Applies DiscountPercento to one item IDNumBillOpenItem of bill IDNumBillOpen, with the
        /// same warning and exception mapping as SetBillOpenDiscount.
        /// </summary>
        public override ZalvonoException SetBillOpenItemDiscount(long IDNumBillOpen, long IDNumBillOpenItem, decimal DiscountPercento)
        {
            ZalvonoException rlc_Exception = GetDefault();

            var act_ResultValueOfstring = new OBERONCashRegisterService.ResultValueOfstring();

            try
            {

                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(CONST_TIMEOUT_WRITE_SECOND);

                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {
                    z_SetRequestMessageHeader();

                    act_ResultValueOfstring = prp_WebServiceClientBase.SetBillOpenItemDiscount(IDNumBillOpen, IDNumBillOpenItem, DiscountPercento);

                    if ((act_ResultValueOfstring == null))
                    {
                        rlc_Exception = Get(CONST_MSGBOX_ServiceNotReturnData, (int)enm_ExceptionCodes.WebService_NotReturnData);
                        return rlc_Exception;
                    }

                    if (act_ResultValueOfstring.result == false)
                    {
                        rlc_Exception = Get(act_ResultValueOfstring.description, act_ResultValueOfstring.errNumber);
                        return rlc_Exception;
                    }
                    else
                    {
                        if (string.IsNullOrWhiteSpace(act_ResultValueOfstring.description) == false)
                        {
                            rlc_Exception.SetWarning(act_ResultValueOfstring.description, act_ResultValueOfstring.errNumber);
                        }

                    }

                    rlc_Exception.Result = true;

                }
            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (System.Net.Sockets.SocketException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_DeviceOFF, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_DeviceOFF, (int)enm_ErrorCodes.Error_WebService_CommunicationException);
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;

        }

        /// <summary>
        /// Sends a payment argument for an open bill under the write timeout. Warning and exception
        /// handling match SetBillOpenDiscount, and no reply data is returned.
        /// </summary>
        public override ZalvonoException SetBillOpenPayment(OBERONCashRegisterService.BillOpenPaymentArg u_SetBillOpenPayment)
        {
            ZalvonoException rlc_Exception = GetDefault();

            var act_ResultValueOfstring = new OBERONCashRegisterService.ResultValueOfstring();

            try
            {

                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(CONST_TIMEOUT_WRITE_SECOND);

                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {
                    z_SetRequestMessageHeader();

                    act_ResultValueOfstring = prp_WebServiceClientBase.SetBillOpenPayment(u_SetBillOpenPayment);

                    if ((act_ResultValueOfstring == null))
                    {
                        rlc_Exception = Get(CONST_MSGBOX_ServiceNotReturnData, (int)enm_ExceptionCodes.WebService_NotReturnData);
                        return rlc_Exception;
                    }

                    if (act_ResultValueOfstring.result == false)
                    {
                        rlc_Exception = Get(act_ResultValueOfstring.description, act_ResultValueOfstring.errNumber);
                        return rlc_Exception;
                    }
                    else
                    {
                        if (string.IsNullOrWhiteSpace(act_ResultValueOfstring.description) == false)
                        {
                            rlc_Exception.SetWarning(act_ResultValueOfstring.description, act_ResultValueOfstring.errNumber);
                        }

                    }

                    rlc_Exception.Result = true;

                }
            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (System.Net.Sockets.SocketException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_DeviceOFF, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_DeviceOFF, (int)enm_ErrorCodes.Error_WebService_CommunicationException);
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;

        }

        /// <summary>
        /// Sends a new state for an open bill, with the same write timeout, warning handling and
        /// exception mapping as SetBillOpenPayment.
        /// </summary>
        public override ZalvonoException SetBillOpenState(OBERONCashRegisterService.BillOpenStateArg u_SetBillOpenState)
        {
            ZalvonoException rlc_Exception = GetDefault();

            var act_ResultValueOfstring = new OBERONCashRegisterService.ResultValueOfstring();

            try
            {

                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(CONST_TIMEOUT_WRITE_SECOND);

                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {
                    z_SetRequestMessageHeader();

                    act_ResultValueOfstring = prp_WebServiceClientBase.SetBillOpenState(u_SetBillOpenState);

                    if ((act_ResultValueOfstring == null))
                    {
                        rlc_Exception = Get(CONST_MSGBOX_ServiceNotReturnData, (int)enm_ExceptionCodes.WebService_NotReturnData);
                        return rlc_Exception;
                    }

                    if (act_ResultValueOfstring.result == false)
                    {
                        rlc_Exception = Get(act_ResultValueOfstring.description, act_ResultValueOfstring.errNumber);
                        return rlc_Exception;
                    }
                    else
                    {
                        if (string.IsNullOrWhiteSpace(act_ResultValueOfstring.description) == false)
                        {
                            rlc_Exception.SetWarning(act_ResultValueOfstring.description, act_ResultValueOfstring.errNumber);
                        }

                    }

                    rlc_Exception.Result = true;

                }
            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (System.Net.Sockets.SocketException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_DeviceOFF, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_DeviceOFF, (int)enm_ErrorCodes.Error_WebService_CommunicationException);
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;

        }

        /// <summary>
        /// Registers a bill by converting u_BillRegisterArg with ToWsBillComputeArg and sending the
        /// result to SetBillOpenCompute under a fixed 15-second timeout. A null conversion returns
        /// a fixed error before any network call. On success the result object is rebuilt from the
        /// reply's description and errNumber, and the reply's data string goes into ExceptionData.
        /// </summary>
        public override ZalvonoException BillRegister(WebServiceClientBase.cls_BillRegisterArg u_BillRegisterArg)
        {
            ZalvonoException rlc_Exception = GetDefault();

            var act_ResultValueOfstring = new OBERONCashRegisterService.ResultValueOfstring();

            try
            {

                // Fifteen seconds is longer than the 12-second write timeout used by the other
                // bill changes.
                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(15);

                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {
                    z_SetRequestMessageHeader();

                    // The conversion runs inside the scope after the header has been set; an
                    // exception thrown by it is reported by the general handler.
                    var act_Ws_BillComputeArg = u_BillRegisterArg.ToWsBillComputeArg();

                    if (act_Ws_BillComputeArg == null)
                    {
                        rlc_Exception = Get("Chyba pri konverzii parametra BillComputeArg");
                        return rlc_Exception;
                    }

                    act_ResultValueOfstring = prp_WebServiceClientBase.SetBillOpenCompute(act_Ws_BillComputeArg);

                    if ((act_ResultValueOfstring == null))
                    {
                        rlc_Exception = Get(CONST_MSGBOX_ServiceNotReturnData, (int)enm_ExceptionCodes.WebService_NotReturnData);
                        return rlc_Exception;
                    }

                    if (act_ResultValueOfstring.result == false)
                    {
                        rlc_Exception = Get(act_ResultValueOfstring.description, act_ResultValueOfstring.errNumber);
                        return rlc_Exception;

                    }

                    // For example, result true, description "done", errNumber 0 and data "X" give
                    // Result true, message done, code 0 and ExceptionData "X".
                    rlc_Exception = Get(act_ResultValueOfstring.description, act_ResultValueOfstring.errNumber);
                    rlc_Exception.ExceptionData = act_ResultValueOfstring.data;

                    rlc_Exception.Result = true;

                }
            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_DeviceOFF, (int)enm_ErrorCodes.Error_WebService_CommunicationException);
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;

        }

        /// <summary>
        /// Reads the menu categories under a 10-second timeout, forwarding u_GetSmallImages
        /// unchanged. A description on a successful reply does not raise a warning here.
        /// </summary>
        public override ZalvonoException GetMenuCategories(bool u_GetSmallImages, ref OBERONCashRegisterService.MenuCategory[] urf_MenuCategory)
        {


            ZalvonoException rlc_Exception = GetDefault();

            var act_ResultValueOfArrayOfMenuCategoryVItBpPfV = new OBERONCashRegisterService.ResultValueOfArrayOfMenuCategoryVItBpPfV();

            try
            {

                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(10);

                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {
                    z_SetRequestMessageHeader();

                    act_ResultValueOfArrayOfMenuCategoryVItBpPfV = prp_WebServiceClientBase.GetMenuCategories(u_GetSmallImages);

                    if ((act_ResultValueOfArrayOfMenuCategoryVItBpPfV == null))
                    {
                        rlc_Exception = Get(CONST_MSGBOX_ServiceNotReturnData, (int)enm_ExceptionCodes.WebService_NotReturnData);
                        return rlc_Exception;
                    }

                    if (act_ResultValueOfArrayOfMenuCategoryVItBpPfV.result == false)
                    {
                        rlc_Exception = Get(act_ResultValueOfArrayOfMenuCategoryVItBpPfV.description, act_ResultValueOfArrayOfMenuCategoryVItBpPfV.errNumber);
                        return rlc_Exception;
                    }

                    urf_MenuCategory = act_ResultValueOfArrayOfMenuCategoryVItBpPfV.data;
                    rlc_Exception.Result = true;

                }
            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;

        }


        /// <summary>
        /// Reads all stock cards under the 16-second large-data timeout, forwarding
        /// u_GetSmallImages. A description on success becomes a warning, and the data array is
        /// copied even when it is null.
        /// </summary>
        public override ZalvonoException GetStockCards(bool u_GetSmallImages, ref OBERONCashRegisterService.StockCard[] urf_StockCard)
        {


            ZalvonoException rlc_Exception = GetDefault();

            var act_ResultValueOfArrayOfStockCardVItBpPfV = new OBERONCashRegisterService.ResultValueOfArrayOfStockCardVItBpPfV();

            try
            {

                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(CONST_TIMEOUT_READBIGDATA_SECOND);

                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {
                    z_SetRequestMessageHeader();

                    act_ResultValueOfArrayOfStockCardVItBpPfV = prp_WebServiceClientBase.GetStockCards(u_GetSmallImages);

                    if ((act_ResultValueOfArrayOfStockCardVItBpPfV == null))
                    {
                        rlc_Exception = Get(CONST_MSGBOX_ServiceNotReturnData, (int)enm_ExceptionCodes.WebService_NotReturnData);
                        return rlc_Exception;
                    }

                    if (act_ResultValueOfArrayOfStockCardVItBpPfV.result == false)
                    {
                        rlc_Exception = Get(act_ResultValueOfArrayOfStockCardVItBpPfV.description, act_ResultValueOfArrayOfStockCardVItBpPfV.errNumber);
                        return rlc_Exception;
                    }
                    else
                    {
                        if (string.IsNullOrWhiteSpace(act_ResultValueOfArrayOfStockCardVItBpPfV.description) == false)
                        {
                            rlc_Exception.SetWarning(act_ResultValueOfArrayOfStockCardVItBpPfV.description, act_ResultValueOfArrayOfStockCardVItBpPfV.errNumber);
                        }
                    }


                    urf_StockCard = act_ResultValueOfArrayOfStockCardVItBpPfV.data;
                    rlc_Exception.Result = true;

                }
            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;

        }


        /// <summary>
        /// Reads the time of the last stock-card change as a SOAP date string and converts it with
        /// Convert_DateTime_FromSOAP, second argument false, into urf_DateTimeLastUpdate. A
        /// description on success becomes a warning.
        /// </summary>
        public override ZalvonoException GetStockCardsLastUpdate(ref DateTime urf_DateTimeLastUpdate)
        {

            ZalvonoException rlc_Exception = GetDefault();
            var act_ResultValueOfstring = new OBERONCashRegisterService.ResultValueOfstring();

            try
            {
                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(CONST_TIMEOUT_READ_SECOND);

                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {
                    z_SetRequestMessageHeader();

                    // The service call always receives null as its argument.
                    act_ResultValueOfstring = prp_WebServiceClientBase.GetStockCardsLastUpdate(null);

                    if ((act_ResultValueOfstring == null))
                    {
                        rlc_Exception = Get(CONST_MSGBOX_ServiceNotReturnData, (int)enm_ExceptionCodes.WebService_NotReturnData);
                        return rlc_Exception;
                    }

                    if (act_ResultValueOfstring.result == false)
                    {
                        rlc_Exception = Get(act_ResultValueOfstring.description, act_ResultValueOfstring.errNumber);
                        return rlc_Exception;
                    }
                    else
                    {
                        if (string.IsNullOrWhiteSpace(act_ResultValueOfstring.description) == false)
                        {
                            rlc_Exception.SetWarning(act_ResultValueOfstring.description, act_ResultValueOfstring.errNumber);
                        }
                    }

                    // This default value is replaced immediately by the converted value on the
                    // next line.
                    urf_DateTimeLastUpdate = new DateTime();
                    // If the conversion throws, the general handler reports it and
                    // urf_DateTimeLastUpdate keeps the default DateTime assigned just above.
                    urf_DateTimeLastUpdate = Solletia.Basic.DateAndTime.Convert_DateTime_FromSOAP(act_ResultValueOfstring.data, false);
                    rlc_Exception.Result = true;

                }
            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;

        }

        /// <summary>
        /// Reads the detail of one stock card under the 16-second timeout. The identifier is
        /// wrapped in a GetStockCardDetailArg, and the reply's data goes to urf_StockCardDetail
        /// only when result is true.
        /// </summary>
        public override ZalvonoException GetStockCardDetail(long u_StockCardIDNum, ref OBERONCashRegisterService.StockCardDetail urf_StockCardDetail)
        {


            ZalvonoException rlc_Exception = GetDefault();

            var act_ResultValueOfStockCardDetailVItBpPfV = new OBERONCashRegisterService.ResultValueOfStockCardDetailVItBpPfV();

            try
            {

                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(CONST_TIMEOUT_READBIGDATA_SECOND);

                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {
                    z_SetRequestMessageHeader();

                    // Only StockCardIDNum is set; the other members of the argument keep their
                    // defaults.
                    var act_Ws_GetStockCardDetailArg = new OBERONCashRegisterService.GetStockCardDetailArg();
                    act_Ws_GetStockCardDetailArg.StockCardIDNum = u_StockCardIDNum;


                    act_ResultValueOfStockCardDetailVItBpPfV = prp_WebServiceClientBase.GetStockCardDetail(act_Ws_GetStockCardDetailArg);

                    if ((act_ResultValueOfStockCardDetailVItBpPfV == null))
                    {
                        rlc_Exception = Get(CONST_MSGBOX_ServiceNotReturnData, (int)enm_ExceptionCodes.WebService_NotReturnData);
                        return rlc_Exception;
                    }

                    if (act_ResultValueOfStockCardDetailVItBpPfV.result == false)
                    {
                        rlc_Exception = Get(act_ResultValueOfStockCardDetailVItBpPfV.description, act_ResultValueOfStockCardDetailVItBpPfV.errNumber);
                        return rlc_Exception;
                    }

                    urf_StockCardDetail = act_ResultValueOfStockCardDetailVItBpPfV.data;
                    rlc_Exception.Result = true;

                }

            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;

        }


        /// <summary>
        /// Reads the order-printer texts into urf_OrderPrinterTexts under the read timeout. A
        /// description on a successful reply is ignored.
        /// </summary>
        public override ZalvonoException GetOrderPrinterTexts(ref OBERONCashRegisterService.OrderPrinterText[] urf_OrderPrinterTexts)
        {


            ZalvonoException rlc_Exception = GetDefault();

            var act_ResultValueOfArrayOfOrderPrinterTextVItBpPfV = new OBERONCashRegisterService.ResultValueOfArrayOfOrderPrinterTextVItBpPfV();

            try
            {

                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(CONST_TIMEOUT_READ_SECOND);

                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {
                    z_SetRequestMessageHeader();

                    act_ResultValueOfArrayOfOrderPrinterTextVItBpPfV = prp_WebServiceClientBase.GetOrderPrinterTexts();

                    if ((act_ResultValueOfArrayOfOrderPrinterTextVItBpPfV == null))
                    {
                        rlc_Exception = Get(CONST_MSGBOX_ServiceNotReturnData, (int)enm_ExceptionCodes.WebService_NotReturnData);
                        return rlc_Exception;
                    }

                    if (act_ResultValueOfArrayOfOrderPrinterTextVItBpPfV.result == false)
                    {
                        rlc_Exception = Get(act_ResultValueOfArrayOfOrderPrinterTextVItBpPfV.description, act_ResultValueOfArrayOfOrderPrinterTextVItBpPfV.errNumber);
                        return rlc_Exception;
                    }

                    urf_OrderPrinterTexts = act_ResultValueOfArrayOfOrderPrinterTextVItBpPfV.data;
                    rlc_Exception.Result = true;

                }
            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;

        }

        /// <summary>
        /// Reads the payment types into urf_Ws_PaymentTypes under the read timeout, with the null
        /// and result checks shared by the other reads.
        /// </summary>
        public override ZalvonoException GetPaymentTypes(ref OBERONCashRegisterService.PaymentType[] urf_Ws_PaymentTypes)
        {


            ZalvonoException rlc_Exception = GetDefault();

            var act_ResultValueOfArrayOfPaymentTypeVItBpPfV = new OBERONCashRegisterService.ResultValueOfArrayOfPaymentTypeVItBpPfV();

            try
            {

                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(CONST_TIMEOUT_READ_SECOND);

                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {
                    z_SetRequestMessageHeader();

                    act_ResultValueOfArrayOfPaymentTypeVItBpPfV = prp_WebServiceClientBase.GetPaymentTypes();

                    if ((act_ResultValueOfArrayOfPaymentTypeVItBpPfV == null))
                    {
                        rlc_Exception = Get(CONST_MSGBOX_ServiceNotReturnData, (int)enm_ExceptionCodes.WebService_NotReturnData);
                        return rlc_Exception;
                    }

                    if (act_ResultValueOfArrayOfPaymentTypeVItBpPfV.result == false)
                    {
                        rlc_Exception = Get(act_ResultValueOfArrayOfPaymentTypeVItBpPfV.description, act_ResultValueOfArrayOfPaymentTypeVItBpPfV.errNumber);
                        return rlc_Exception;
                    }

                    urf_Ws_PaymentTypes = act_ResultValueOfArrayOfPaymentTypeVItBpPfV.data;
                    rlc_Exception.Result = true;

                }
            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;

        }

        /// <summary>
        /// Reads the delivery shipping rates into urf_Ws_DeliveryRates under the read timeout, with
        /// no warning handling.
        /// </summary>
        public override ZalvonoException GetDeliveryShippingRates(ref OBERONCashRegisterService.DeliveryShippingRate[] urf_Ws_DeliveryRates)
        {


            ZalvonoException rlc_Exception = GetDefault();

            var act_ResultValueOfArrayOfDeliveryShippingRateVItBpPfV = new OBERONCashRegisterService.ResultValueOfArrayOfDeliveryShippingRateVItBpPfV();

            try
            {

                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(CONST_TIMEOUT_READ_SECOND);

                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {
                    z_SetRequestMessageHeader();

                    act_ResultValueOfArrayOfDeliveryShippingRateVItBpPfV = prp_WebServiceClientBase.GetDeliveryShippingRates();

                    if ((act_ResultValueOfArrayOfDeliveryShippingRateVItBpPfV == null))
                    {
                        rlc_Exception = Get(CONST_MSGBOX_ServiceNotReturnData, (int)enm_ExceptionCodes.WebService_NotReturnData);
                        return rlc_Exception;
                    }

                    if (act_ResultValueOfArrayOfDeliveryShippingRateVItBpPfV.result == false)
                    {
                        rlc_Exception = Get(act_ResultValueOfArrayOfDeliveryShippingRateVItBpPfV.description, act_ResultValueOfArrayOfDeliveryShippingRateVItBpPfV.errNumber);
                        return rlc_Exception;
                    }

                    urf_Ws_DeliveryRates = act_ResultValueOfArrayOfDeliveryShippingRateVItBpPfV.data;
                    rlc_Exception.Result = true;

                }
            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;

        }

        /// <summary>
        /// Reads a delivery time in minutes into urf_DeliveryTimeMinutes; that variable is left
        /// unchanged on any failure.
        /// </summary>
        public override ZalvonoException GetDeliveryTime(ref int urf_DeliveryTimeMinutes)
        {
            ZalvonoException rlc_Exception = GetDefault();

            var act_ResultValueOfint = new OBERONCashRegisterService.ResultValueOfint();

            try
            {

                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(CONST_TIMEOUT_READ_SECOND);

                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {
                    z_SetRequestMessageHeader();

                    var act_Ws_GetDeliveryTimeArg = new OBERONCashRegisterService.GetDeliveryTimeArg();
                    // Always 0, so the caller cannot choose a bill through this method.
                    act_Ws_GetDeliveryTimeArg.BillOpenIDNum = 0;

                    act_ResultValueOfint = prp_WebServiceClientBase.GetDeliveryTime(act_Ws_GetDeliveryTimeArg);

                    if ((act_ResultValueOfint == null))
                    {
                        rlc_Exception = Get(CONST_MSGBOX_ServiceNotReturnData, (int)enm_ExceptionCodes.WebService_NotReturnData);
                        return rlc_Exception;
                    }

                    if (act_ResultValueOfint.result == false)
                    {
                        rlc_Exception = Get(act_ResultValueOfint.description, act_ResultValueOfint.errNumber);
                        return rlc_Exception;
                    }

                    urf_DeliveryTimeMinutes = act_ResultValueOfint.data;
                    rlc_Exception.Result = true;

                }
            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;
        }

        /// <summary>
        /// Reads hotel accounts through a request wrapper and returns the whole nested result
        /// wrapper to the caller. It never requests account items, whatever the caller set.
        /// </summary>
        public override ZalvonoException GetHotelAccounts(OBERONCashRegisterService.GetHotelAccountsArg u_GetHotelAccountsArg, ref OBERONCashRegisterService.ResultValueOfArrayOfHotelAccountVItBpPfV urf_Ws_ResultValueOfArrayOfHotelAccountVItBpPfV)
        {
            ZalvonoException rlc_Exception = GetDefault();

            OBERONCashRegisterService.GetHotelAccountsResponse act_ResultValue = null;

            try
            {

                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(CONST_TIMEOUT_READ_SECOND);

                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {
                    z_SetRequestMessageHeader();

                    // A null argument is replaced by a fresh object, so the request always carries
                    // an argument.
                    if (u_GetHotelAccountsArg == null)
                    {
                        u_GetHotelAccountsArg = new OBERONCashRegisterService.GetHotelAccountsArg();
                    }

                    // Overwrites GetItems on the caller's object when one was passed, so the
                    // caller sees false afterwards.
                    u_GetHotelAccountsArg.GetItems = false;

                    OBERONCashRegisterService.GetHotelAccountsRequest act_Ws_GetHotelAccountsRequest = new OBERONCashRegisterService.GetHotelAccountsRequest();
                    act_Ws_GetHotelAccountsRequest.HotelAccountsArg = u_GetHotelAccountsArg;

                    act_ResultValue = prp_WebServiceClientBase.GetHotelAccounts(act_Ws_GetHotelAccountsRequest);

                    if ((act_ResultValue == null))
                    {
                        rlc_Exception = Get(CONST_MSGBOX_ServiceNotReturnData, (int)enm_ExceptionCodes.WebService_NotReturnData);
                        return rlc_Exception;
                    }

                    // The result flag, description and error number are read from
                    // GetHotelAccountsResult inside the response wrapper.
                    if (act_ResultValue.GetHotelAccountsResult.result == false)
                    {
                        rlc_Exception = Get(act_ResultValue.GetHotelAccountsResult.description, act_ResultValue.GetHotelAccountsResult.errNumber);
                        return rlc_Exception;
                    }
                    else
                    {
                        if (string.IsNullOrWhiteSpace(act_ResultValue.GetHotelAccountsResult.description) == false)
                        {
                            rlc_Exception.SetWarning(act_ResultValue.GetHotelAccountsResult.description, act_ResultValue.GetHotelAccountsResult.errNumber);
                        }
                    }


                    // The whole result wrapper is returned, including result, description and
                    // errNumber, not only its data array.
                    urf_Ws_ResultValueOfArrayOfHotelAccountVItBpPfV = act_ResultValue.GetHotelAccountsResult;
                    rlc_Exception.Result = true;

                }
            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;

        }

        /// <summary>
        /// Reads the food-menu information for the name u_FoodMenuName, forwarded unchanged, into
        /// urf_Ws_FoodMenuInfo under the read timeout.
        /// </summary>
        public override ZalvonoException GetFoodMenuInfo(string u_FoodMenuName, ref OBERONCashRegisterService.FoodMenuInfo urf_Ws_FoodMenuInfo)
        {
            ZalvonoException rlc_Exception = GetDefault();

            var act_ResultValueOfFoodMenuInfoVItBpPfV = new OBERONCashRegisterService.ResultValueOfFoodMenuInfoVItBpPfV();

            try
            {
                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(CONST_TIMEOUT_READ_SECOND);

                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {
                    z_SetRequestMessageHeader();

                    act_ResultValueOfFoodMenuInfoVItBpPfV = prp_WebServiceClientBase.GetFoodMenuInfo(u_FoodMenuName);

                    if ((act_ResultValueOfFoodMenuInfoVItBpPfV == null))
                    {
                        rlc_Exception = Get(CONST_MSGBOX_ServiceNotReturnData, (int)enm_ExceptionCodes.WebService_NotReturnData);
                        return rlc_Exception;
                    }

                    if (act_ResultValueOfFoodMenuInfoVItBpPfV.result == false)
                    {
                        rlc_Exception = Get(act_ResultValueOfFoodMenuInfoVItBpPfV.description, act_ResultValueOfFoodMenuInfoVItBpPfV.errNumber);
                        return rlc_Exception;
                    }

                    urf_Ws_FoodMenuInfo = act_ResultValueOfFoodMenuInfoVItBpPfV.data;
                    rlc_Exception.Result = true;

                }

            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;
        }

        /// <summary>
        /// Sends a stock-card specification update under the 8-second read timeout.
        /// ActionNotSupportedException, which WCF raises when the server has no matching operation,
        /// is mapped to the not-supported message and code.
        /// </summary>
        public override ZalvonoException StockCards_Update_Specifications(OBERONCashRegisterService.StockCards_Update_SpecificationsArg u_StockCards_Update_SpecificationsArg)
        {

            ZalvonoException rlc_Exception = GetDefault();

            var act_ResultValueOfstring = new OBERONCashRegisterService.ResultValueOfstring();

            try
            {
                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(CONST_TIMEOUT_READ_SECOND);

                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {
                    z_SetRequestMessageHeader();

                    act_ResultValueOfstring = prp_WebServiceClientBase.StockCards_Update_Specifications(u_StockCards_Update_SpecificationsArg);

                    if ((act_ResultValueOfstring == null))
                    {
                        rlc_Exception = Get(CONST_MSGBOX_ServiceNotReturnData, (int)enm_ExceptionCodes.WebService_NotReturnData);
                        return rlc_Exception;
                    }

                    if (act_ResultValueOfstring.result == false)
                    {
                        rlc_Exception = Get(act_ResultValueOfstring.description, act_ResultValueOfstring.errNumber);
                        return rlc_Exception;
                    }

                    rlc_Exception.Result = true;

                }
            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (System.ServiceModel.ActionNotSupportedException)
            {
                // Caught before the general handler, so a server without this operation gets its
                // own code instead of a raw exception message.
                rlc_Exception = Get(AppResources.msg_WebService_NotSupported, (int)enm_ErrorCodes.Error_WebService_NotSupported);
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;

        }

        /// <summary>
        /// Adds a printer text on the server under the read timeout. Servers without this operation
        /// are reported through the not-supported mapping, as in StockCards_Update_Specifications.
        /// </summary>
        public override ZalvonoException CashRegister_Add_PrinterText(OBERONCashRegisterService.CashRegister_Add_PrinterTextArg u_CashRegister_Add_PrinterTextArg)
        {
            ZalvonoException rlc_Exception = GetDefault();

            var act_ResultValueOfstring = new OBERONCashRegisterService.ResultValueOfstring();

            try
            {

                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(CONST_TIMEOUT_READ_SECOND);

                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {
                    z_SetRequestMessageHeader();

                    act_ResultValueOfstring = prp_WebServiceClientBase.CashRegister_Add_PrinterText(u_CashRegister_Add_PrinterTextArg);

                    if ((act_ResultValueOfstring == null))
                    {
                        rlc_Exception = Get(CONST_MSGBOX_ServiceNotReturnData, (int)enm_ExceptionCodes.WebService_NotReturnData);
                        return rlc_Exception;
                    }

                    if (act_ResultValueOfstring.result == false)
                    {
                        rlc_Exception = Get(act_ResultValueOfstring.description, act_ResultValueOfstring.errNumber);
                        return rlc_Exception;
                    }

                    rlc_Exception.Result = true;

                }
            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (System.ServiceModel.ActionNotSupportedException)
            {
                rlc_Exception = Get(AppResources.msg_WebService_NotSupported, (int)enm_ErrorCodes.Error_WebService_NotSupported);
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;

        }

        /// <summary>
        /// Deletes a printer text on the server, with the same timeout, checks and not-supported
        /// mapping as CashRegister_Add_PrinterText.
        /// </summary>
        public override ZalvonoException CashRegister_Delete_PrinterText(OBERONCashRegisterService.CashRegister_Delete_PrinterTextArg u_CashRegister_Delete_PrinterTextArg)
        {
            ZalvonoException rlc_Exception = GetDefault();

            var act_ResultValueOfstring = new OBERONCashRegisterService.ResultValueOfstring();

            try
            {

                WebServiceClientBase.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(CONST_TIMEOUT_READ_SECOND);

                using (new OperationContextScope(prp_WebServiceClientBase.InnerChannel))
                {
                    z_SetRequestMessageHeader();

                    act_ResultValueOfstring = prp_WebServiceClientBase.CashRegister_Delete_PrinterText(u_CashRegister_Delete_PrinterTextArg);

                    if ((act_ResultValueOfstring == null))
                    {
                        rlc_Exception = Get(CONST_MSGBOX_ServiceNotReturnData, (int)enm_ExceptionCodes.WebService_NotReturnData);
                        return rlc_Exception;
                    }

                    if (act_ResultValueOfstring.result == false)
                    {
                        rlc_Exception = Get(act_ResultValueOfstring.description, act_ResultValueOfstring.errNumber);
                        return rlc_Exception;
                    }

                    rlc_Exception.Result = true;

                }
            }
            catch (System.TimeoutException)
            {
                rlc_Exception = Get(AppResources.msg_Connection_Timeout, (int)enm_ErrorCodes.Error_WebService_Timeout);
            }
            catch (System.ServiceModel.ActionNotSupportedException)
            {
                rlc_Exception = Get(AppResources.msg_WebService_NotSupported, (int)enm_ErrorCodes.Error_WebService_NotSupported);
            }
            catch (Exception ex)
            {
                rlc_Exception = Get(ex.Message);
            }

            return rlc_Exception;

        }

        #region " === PRIVATE FUNCTION === "


        /// <summary>
        /// Attaches lc_USER_GUID as the userData HTTP header to the outgoing message of the current
        /// operation. It writes to OperationContext.Current, which exists only inside an
        /// OperationContextScope, so every caller invokes it inside its using block and before the
        /// service call. The catch rethrows unchanged, leaving the exception to the caller's
        /// handlers.
        /// </summary>
        private void z_SetRequestMessageHeader()
        {

            try
            {
                HttpRequestMessageProperty property = new HttpRequestMessageProperty();
                property.Headers["userData"] = lc_USER_GUID;
                // Assigning the whole HttpRequestMessageProperty replaces any HTTP request
                // property set earlier in the same scope.
                OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = property;

            }
            catch (Exception)
            {
                throw;
            }

        }


        /// <summary>
        /// Handler for the process-wide server certificate callback added in Initialize. It ignores
        /// the certificate, the chain and the policy errors and returns true on every call.
        /// </summary>
        private static bool ValidateRemoteCertificate(object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors error)
        {
            return true;
        }


        /// <summary>
        /// Marks the client as not initialized, clears the address and closes the service client,
        /// once per instance. An exception from Close is swallowed; in that case the field keeps
        /// its reference, because the null assignment after Close is skipped.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!disposedValue)
            {

                prp_IsInitialize = false;
                prp_IPAddress = null;

                try
                {
                    if ((prp_WebServiceClientBase != null))
                    {
                        prp_WebServiceClientBase.Close();
                        prp_WebServiceClientBase = null;
                    }
                }
                catch (Exception)
                {

                }


                // Set after the cleanup attempt whether or not Close succeeded, so later calls do
                // nothing.
                disposedValue = true;
            }
        }

        #endregion



        /// <summary>
        /// Certificate validator that accepts a certificate only when its issuer distinguished name
        /// exactly equals the issuer name given to the constructor, using case-sensitive ordinal
        /// string comparison.
        /// </summary>
        public class MyX509CertificateValidator : X509CertificateValidator
        {
            /// <summary>
            /// Fixed at construction and compared with IssuerName.Name on every Validate call.
            /// </summary>
            private string allowedIssuerName;

            public MyX509CertificateValidator(string allowedIssuerName)
            {
                // Null is rejected up front, so Validate can compare without a null check; an
                // empty string is accepted.
                if (allowedIssuerName == null)
                {
                    throw new ArgumentNullException("allowedIssuerName");
                }
                this.allowedIssuerName = allowedIssuerName;
            }

            /// <summary>
            /// It rejects by throwing and accepts by returning normally; there is no boolean
            /// result. For example, with the allowed name "CN=Root", a certificate issued by
            /// "CN=Root" passes, while one issued by "cn=Root" throws because the comparison is
            /// case-sensitive.
            /// </summary>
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
                    // The exception type reports the mismatch as a token validation failure to
                    // whoever runs the validator.
                    throw new SecurityTokenValidationException("Certificate was not issued by a trusted issuer");
                }
            }
        }




    }
}
