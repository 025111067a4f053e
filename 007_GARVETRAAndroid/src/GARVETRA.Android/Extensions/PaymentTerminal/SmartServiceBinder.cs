/*
 * Talks to an external Android payment service through a bound-service connection and exposes its
 * callback-based calls as awaitable methods. Android calls OnServiceConnected and
 * OnServiceDisconnected, which keep lc_IsConnected, ServiceBinder and lc_IsConnectedTsc up to
 * date, and WaitOnConnection lets callers wait for that first callback. Setup, register,
 * transaction request, state and inquire calls each check the connected flag and create a listener
 * stub whose callback completes a TaskCompletionSource. Each then calls the service through
 * ServiceBinder.Service and awaits that source. JSON replies are turned into the nested result
 * classes with one shared serializer setup. Failures come back as an exception in the returned
 * value instead of being thrown.
 */
using Android.OS;
using CN.Nexgo.Smartconnect;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Android.Content;
using Newtonsoft.Json;
using System.Threading;
using Listener = CN.Nexgo.Smartconnect.Listener;
using Model = CN.Nexgo.Smartconnect.Model;

namespace GARVETRA.Droid.Extensions.PaymentTerminal
{
    //https://github.com/xamarin/monodroid-samples/blob/master/ApplicationFundamentals/BoundService/BoundService/ActivityDemo.cs


    //NexgoAPIService - ATOM V4+
    //NEXGOAPIService - ATOM V3.6
    //NexgoAPIService
    //NexgoAPIService

    #region SmartServiceBinder()

    public class SmartServiceBinder : Binder
    {
        /// <summary>
        /// The service interface obtained in OnServiceConnected; it is set once in the constructor
        /// and never replaced, so a reconnect builds a new binder.
        /// </summary>
        public ISmartconnectService Service { get; }

        /// <summary>
        /// Wraps the service interface in a Binder so the connection can hand it out from AsBinder
        /// while its own methods reach the service through ServiceBinder.Service.
        /// </summary>
        public SmartServiceBinder(ISmartconnectService service)
        {
            Service = service;
        }
    }

    #endregion SmartServiceBinder()

    #region SmartconnectServiceConnection()

    // https://stackoverflow.com/questions/39086259/inherit-methods-in-partial-class-from-iformattableprovider
    // https://stackoverflow.com/questions/52861396/nexgo-pos-communication-between-apps/56165697#56165697
    // https://stackoverflow.com/questions/34695854/query-system-webservices-by-intent-name

    internal class SmartServiceConnection : Java.Lang.Object, IServiceConnection
    {
        /// <summary>
        /// Every request method writes its request, response and any error here in its finally
        /// block, and the JSON error handler also logs through it, so it must be non-null before
        /// any call.
        /// </summary>
        public readonly TraceSource Log;
        private static readonly string TAG = typeof(SmartServiceConnection).Name;

        /// <summary>
        /// Release and development package names and the service class name of the payment app;
        /// nothing in this class reads them.
        /// </summary>
        public const string TOM_PACKAGE_NAME_REL = "com.globalpayments.atom";
        public const string TOM_PACKAGE_NAME_DEV = "com.globalpayments.atom.dev";
        public const string TOM_SERVICE_NAME = "com.globalpayments.atom.data.external.api.NexgoAPIService";
        /// <summary>
        /// Built once in the constructor and shared by every serialize and deserialize call, so
        /// changing it changes both the outgoing requests and the parsing of all replies.
        /// </summary>
        JsonSerializerSettings lc_JsonSerializerSettings;
        public string MerchantId { get; set; }
        public string TerminalId { get; set; }


        /// <summary>
        /// Error block nested inside register and transaction replies; it has no JsonProperty
        /// names, so its members are matched by property name.
        /// </summary>
        [JsonObject]
        public class ErrorResult
        {
            public string ErrorCode { get; set; }

            public string Exception { get; set; }

            public string SupportID { get; set; }
        }

        /// <summary>
        /// Body of the register request; TransactionRegisterV2Async serializes it and sends it as a
        /// JSON string.
        /// </summary>
        [JsonObject]
        public class RegisterReq
        {
            [JsonProperty("clientID")]
            public string ClientID { get; set; }
        }

        /// <summary>
        /// Reply parsed from the JSON string passed to OnRegisterV2Result; members missing from the
        /// reply stay at their defaults because missing members are ignored.
        /// </summary>
        [JsonObject]
        public class RegisterResult
        {
            [JsonProperty("transactionId")]
            public string TransactionId { get; set; }

            [JsonProperty("clientID")]
            public string ClientID { get; set; }

            [JsonProperty("error")]
            public ErrorResult Error { get; set; }

            [JsonProperty("responseMessage")]
            public string ResponseMessage { get; set; }

            /// <summary>
            /// Znacenie: "RegisterError" = 0, RegisterSuccess" = 1, "RegisterFailed" = 2
            /// </summary>
            [JsonProperty("resultCode")]
            public enm_ResultCode ResultCode { get; set; }
        }

        /// <summary>
        /// Reply to a state request, parsed from the JSON string given to StateResultListener.
        /// </summary>
        [JsonObject]
        public class StateResult
        {
            [JsonProperty("transactionId")]
            public string TransactionId { get; set; }

            [JsonProperty("isRepeatable")]
            public bool Repeatable { get; set; }

            [JsonProperty("state")]
            public enm_TransactionState State { get; set; }

            [JsonProperty("resultCode")]
            public enm_ResultCode ResultCode { get; set; }

            /// <summary>
            /// A date value the serializer cannot read is logged and skipped by the error handler,
            /// which leaves Created at DateTime.MinValue instead of failing the parse.
            /// </summary>
            [JsonProperty("created")]
            public DateTime Created { get; set; }

            [JsonProperty("updated")]
            public DateTime Updated { get; set; }
        }

        /// <summary>
        /// Serialized with default values ignored, so members left at 0, false or null, such as a
        /// TipAmount of 0 or PrintByPaymentApp false, are left out of the JSON sent to the service.
        /// </summary>
        [JsonObject]
        public class TransactionReq
        {
            /// <summary>
            /// Type of transaction that is ongoing, given in strict enum form.
            /// (Values: "TypeDefault" = 0, "TypeSale" = 1, "TypeAuthorization" = 2, "TypeCompletion" = 3, "TypeRefund" = 4, "TypeVoid" = 5, "CashAdvance" = 10, "ECashLoad" = 11)
            /// </summary>
            [JsonProperty("transactionType", Required = Required.Always)]
            public enm_TransactionType TransactionType { get; set; }

            /// <summary>
            /// Application transaction identifier.
            /// </summary>
            [JsonProperty("transactionID", Required = Required.Always)]
            public string TransactionID { get; set; }

            /// <summary>
            /// Transaction amount value(in cents).
            /// </summary>
            [JsonProperty("amount", Required = Required.Always)]
            public long Amount { get; set; }

            /// <summary>
            /// TipAmount of transaction (in cents)- This is an optional to amount transaction type "TypeSale".
            /// </summary>
            [JsonProperty("tipAmount")]
            public long TipAmount { get; set; }

            /// <summary>
            /// Stornovanie. !!! Only relevant if used with the TypeVoid transation type.
            /// </summary>
            [JsonProperty("cancelMode")]
            public enm_TransactionType CancelMode { get; set; }

            /// <summary>
            /// Unikatny identifikacny kod terminalu.
            /// </summary>
            [JsonProperty("clientID")]
            public string ClientID { get; set; }

            /// <summary>
            /// Transaction Reference Number (up to 12 chars.) - !!! Only relevant if used with the TypeCompletion and TypeVoid transation type.
            /// </summary>
            [JsonProperty("originReferenceNum")]
            public string OriginReferenceNum { get; set; }

            /// <summary>
            /// Original transaction identifier - !!! Only relevant if used with the TypeCompletion and TypeVoid transaction types.
            /// </summary>
            [JsonProperty("originTransactionID")]
            public string OriginTransactionID { get; set; }

            /// <summary>
            /// true - Indicates the SmartConnect Service that application handles receipt printing. If set to true, SmartConnect Service no longer reserve AndroidPOS printer to print receipt.
            /// false - SmartConnect Service prints the receipt
            /// </summary>
            [JsonProperty("printByPaymentApp")]
            public bool PrintByPaymentApp { get; set; }
        }

        /// <summary>
        /// Filled in two ways: deserialized from the V2 transaction reply by property name, or
        /// built member by member from an inquire result in TransactionInquireAsync.
        /// </summary>
        [JsonObject]
        public class TransactionResult
        {
            public string TransactionID { get; set; }
            public string ExternalTransactionID { get; set; }
            public long Amount { get; set; }
            public string ApprovedCode { get; set; }
            public string BatchNumber { get; set; }
            public long BatchSaleAmount { get; set; }
            public int BatchSaleNum { get; set; }
            public long BatchTotalAmount { get; set; }
            public int BatchTotalNum { get; set; }
            public long BatchVoidAmount { get; set; }
            public int BatchVoidNum { get; set; }
            public string CardDataEntry { get; set; }
            public string CardIssuer { get; set; }
            public string CardNumber { get; set; }
            public string CardProduct { get; set; }
            public long CashbackAmount { get; set; }
            public string ClientID { get; set; }
            public int CurrencyCode { get; set; }
            public string Date { get; set; }
            public string EmvAid { get; set; }
            public string EmvAppLabel { get; set; }
            public ErrorResult Error { get; set; }
            public string InvoiceNumber { get; set; }
            public string MerchantID { get; set; }
            public bool PrintByPaymentApp { get; set; }
            public string ReceiptNumber { get; set; }
            public string ReferenceNumber { get; set; }
            public string ResponseMessage { get; set; }
            /// <summary>
            /// 0 = Approved, 1 = Declined, 2 = Cancelled, 3 = Error, 4 = Exception, 5 = ReversalSuccess, 6 = ReversalFailed, 7 = OfflineApproved, 8 = OfflineDeclined, 9 = OfflineAwaitingApproval, 10 = OfflineAwaitingDecline
            /// </summary>
            public enm_ResultCode Result { get; set; }
            public string SequenceNumber { get; set; }
            public string TerminalID { get; set; }
            public string Time { get; set; }
            public long TipAmount { get; set; }
            /// <summary>
            /// Type of transaction (Values: "TypeDefault" = 0, "TypeSale" = 1, "TypeAuthorization" = 2, "TypeCompletion" = 3, "TypeRefund" = 4, "TypeVoid" = 5, "CashAdvance" = 10, "ECashLoad" = 11)
            /// </summary>
            public enm_TransactionType TransactionType { get; set; }
            public string TraceNumber { get; set; }
        }

        #region Class SetupResultListener()

        /// <summary>
        /// Adapts the setup callback to a task: SetupAsync awaits ResultTcs and compares the
        /// integer it carries with the success code.
        /// </summary>
        public class SetupResultListener : Listener.SetupResultListenerStub
        {
            /// <summary>
            /// Completed at most once; TrySetResult ignores any later completion, so a late
            /// callback after Dispose has no effect.
            /// </summary>
            public TaskCompletionSource<int> ResultTcs = new TaskCompletionSource<int>();

            public override void OnSetupResult(int result)
            {
                this.ResultTcs.TrySetResult(result);
            }

            protected override void Dispose(bool disposing)
            {
                // Completes the task with 0 when the stub is disposed so an awaiter is released
                // rather than left waiting; if the callback already ran, its value is kept.
                this.ResultTcs.TrySetResult(default);
                base.Dispose(disposing);
            }
        }

        #endregion Class SetupResultListener()

        #region Class RegisterListener()

        /// <summary>
        /// Carries one completion source per callback version; only ResultTcs_V2 is awaited by
        /// TransactionRegisterV2Async.
        /// </summary>
        public class RegisterListener : Listener.TransactionRegisterListenerStub
        {
            public TaskCompletionSource<Model.RegisterResultEntity> ResultTcs_V1 = new TaskCompletionSource<Model.RegisterResultEntity>();
            /// <summary>
            /// Receives the raw JSON string, which the caller deserializes into RegisterResult.
            /// </summary>
            public TaskCompletionSource<string> ResultTcs_V2 = new TaskCompletionSource<string>();

            public override void OnRegisterResult(Model.RegisterResultEntity registerResultEntity)
            {
                this.ResultTcs_V1.TrySetResult(registerResultEntity);
            }

            public override void OnRegisterV2Result(string jsonResult)
            {
                this.ResultTcs_V2.TrySetResult(jsonResult);
            }

            protected override void Dispose(bool disposing)
            {
                // Releases awaiters of both versions with null on dispose; any source already
                // completed by a callback keeps its value.
                this.ResultTcs_V1.TrySetResult(default);
                this.ResultTcs_V2.TrySetResult(default);
                base.Dispose(disposing);
            }
        }

        #endregion Class RegisterListener()

        #region Class TransactionResultListener()

        /// <summary>
        /// Unlike the other listeners, this one has no Dispose override, so an awaited source is
        /// completed only by its callback or by the constructor.
        /// </summary>
        public class TransactionResultListener : Listener.TransactionResultListenerStub
        {
            public TaskCompletionSource<Model.TransactionResultEntity> ResultTcs_V1 = null;
            public TaskCompletionSource<string> ResultTcs_V2 = null;

            /// <summary>
            /// A false flag completes that version's source with null at once, so code awaiting it
            /// returns immediately; passing (false, false) yields two completed tasks before any
            /// call is made.
            /// </summary>
            public TransactionResultListener(bool u_WaitOn_V1, bool u_WaitOn_V2)
            {
                this.ResultTcs_V1 = new TaskCompletionSource<Model.TransactionResultEntity>();
                this.ResultTcs_V2 = new TaskCompletionSource<string>();
                if (!u_WaitOn_V1)
                {
                    this.ResultTcs_V1.TrySetResult(null);
                }
                if (!u_WaitOn_V2)
                {
                    this.ResultTcs_V2.TrySetResult(null);
                }
            }

            /// <summary>
            /// Ignored when the V1 source was pre-completed in the constructor, because
            /// TrySetResult on a completed source does nothing.
            /// </summary>
            public override void OnTransactionResult(Model.TransactionResultEntity transactionResultEntity)
            {
                this.ResultTcs_V1.TrySetResult(transactionResultEntity);
            }

            public override void OnTransactionV2Result(string result)
            {
                this.ResultTcs_V2.TrySetResult(result);
            }
        }

        #endregion Class TransactionResultListener()

        #region Class StateResultListener()

        /// <summary>
        /// Adapts the state callback to a task holding the JSON reply string.
        /// </summary>
        public class StateResultListener : Listener.StateResultListenerStub
        {
            public TaskCompletionSource<string> ResultTcs = new TaskCompletionSource<string>();

            public override void OnStateResult(string jsonResult)
            {
                this.ResultTcs.TrySetResult(jsonResult);
            }

            protected override void Dispose(bool disposing)
            {
                this.ResultTcs.TrySetResult(default);
                base.Dispose(disposing);
            }
        }

        #endregion Class StateResultListener()

        #region Class InquireResultListener()

        /// <summary>
        /// Hands back the service's inquire entity object unchanged; TransactionInquireAsync copies
        /// its fields into a TransactionResult.
        /// </summary>
        public class InquireResultListener : Listener.InquireResultListenerStub
        {
            public TaskCompletionSource<Model.InquireResultEntity> ResultTcs = new TaskCompletionSource<Model.InquireResultEntity>();

            public override void OnInquireResult(Model.InquireResultEntity inquireResultEntity)
            {
                this.ResultTcs.TrySetResult(inquireResultEntity);
            }

            protected override void Dispose(bool disposing)
            {
                // On dispose the result becomes null, which TransactionInquireAsync reports as
                // data not loaded.
                this.ResultTcs.TrySetResult(default);
                base.Dispose(disposing);
            }
        }

        #endregion Class InquireResultListener()

        #region Construktor()

        /// <summary>
        /// Leaves the connection unbound; nothing is usable until Android calls OnServiceConnected.
        /// </summary>
        public SmartServiceConnection(TraceSource log)
        {
            this.Log = log;
            this.ServiceBinder = null;

            // Default and null values are left out of outgoing JSON, and unknown members in
            // incoming JSON are skipped.
            this.lc_JsonSerializerSettings = new JsonSerializerSettings()
            {
                DefaultValueHandling = DefaultValueHandling.Ignore,
                NullValueHandling = NullValueHandling.Ignore,
                MissingMemberHandling = MissingMemberHandling.Ignore,
                Error = (object sender, Newtonsoft.Json.Serialization.ErrorEventArgs args) =>
                {
                    // Logs the serializer error and marks it handled, so Newtonsoft continues
                    // instead of throwing; a reply with one bad member still produces an object
                    // with that member at its default.
                    this.Log.TraceEvent(TraceEventType.Error, 0, "Json serializer: {0}", args.ErrorContext.Error.Message);
                    args.ErrorContext.Handled = true;
                }
            };
        }

        #endregion Construktor()

        /// <summary>
        /// The flag every request method checks first; it is true only while a service interface
        /// was obtained and no disconnect has followed.
        /// </summary>
        private bool lc_IsConnected;
        private SmartServiceBinder ServiceBinder;
        /// <summary>
        /// Signals that a connect or disconnect callback has happened; it is created lazily by
        /// WaitOnConnection and, once completed, stays completed for later calls.
        /// </summary>
        private TaskCompletionSource<bool> lc_IsConnectedTsc;

        /// <summary>
        /// Returns the current connected flag rather than the task's value, so a connect callback
        /// whose service cast failed still reports false. For a timeout of 5000 ms and a callback
        /// after 1200 ms the result is (true, null); with no callback within 5000 ms it is (false,
        /// exception).
        /// </summary>
        public async Task<(bool IsConnected, System.Exception Ex)> WaitOnConnection(int u_TimeoutMs)
        {
            System.Exception myEx = null;
            try
            {
                if (this.lc_IsConnectedTsc == null)
                {
                    // RunContinuationsAsynchronously keeps the code after the await from running
                    // inline on the thread that delivers the Android callback.
                    this.lc_IsConnectedTsc = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                }

                // When an earlier call or callback already completed the task, no waiting happens
                // and the current flag is returned at once.
                if (!this.lc_IsConnectedTsc.Task.IsCompleted)
                {
                    // https://blogs.msdn.microsoft.com/pfxteam/2011/11/10/crafting-a-task-timeoutafter-method/
                    using (var cts = new CancellationTokenSource())
                    {
                        // The delay acts only as the timeout side of the race below.
                        var tTimeout = Task.Delay(u_TimeoutMs, cts.Token);
                        // WhenAny returns whichever task finishes first; getting the delay back
                        // means no connection callback arrived in time.
                        if (await Task.WhenAny(this.lc_IsConnectedTsc.Task, tTimeout) == tTimeout)
                        {
                            // Completing the task with false on timeout lets later calls return at
                            // once instead of waiting again.
                            this.lc_IsConnectedTsc.TrySetResult(false);
                            myEx = new System.Exception("Pripojenie k platobnámu terninálu sa nepodarilo vytvoriť.");
                        }
                    }
                    // The task is already complete at this point, so this await does not block.
                    await this.lc_IsConnectedTsc.Task;
                }
            }
            catch (System.Exception ex)
            {
                // The null-conditional is not used here because an exception can only come after
                // the task was created.
                this.lc_IsConnectedTsc.TrySetResult(false);
                myEx = new System.Exception("Chyba pri pokuse o pripojenie k terminálu..", ex);
            }
            return (this.lc_IsConnected, myEx);
        }

        /// <summary>
        /// Do not save the Service connection as an activity or it might leak.
        /// Use the Application instance as the Context when calling Android.Content.Context.BindService(Android.Content.Intent, Android.Content.IServiceConnection, Android.Content.Bind).
        /// This will let you use one connection for the life of your application and not have to create separate connections for each activity.
        /// This can also cause a leak if misused.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="service"></param>
        public void OnServiceConnected(ComponentName name, IBinder service)
        {
            // State is reset before the cast so a service that cannot be turned into the interface
            // leaves the connection reported as not connected.
            this.ServiceBinder = null;
            this.lc_IsConnected = false;
            this.Log.TraceEvent(TraceEventType.Information, 0, "Platobný terminál GP tom pripojený.");

            // Service binder - https://forums.xamarin.com/discussion/44255/solution-android-service-with-aidl-interface

            ISmartconnectService mySmartconnectService = SmartconnectServiceStub.AsInterface(service);

            // AsInterface gives null when the binder cannot be used as the service interface; only
            // a non-null result marks the connection as live.
            if (mySmartconnectService != null)
            {
                this.ServiceBinder = new SmartServiceBinder(mySmartconnectService);
                this.lc_IsConnected = true;
            }

            // Set to true whenever the callback runs, even when the cast failed, because waiters
            // read lc_IsConnected for the actual outcome; the null check covers a callback
            // arriving before anyone waited.
            this.lc_IsConnectedTsc?.TrySetResult(true);
        }

        /// <summary>
        /// After this runs, every request method returns the not-connected exception until Android
        /// calls OnServiceConnected again.
        /// </summary>
        public void OnServiceDisconnected(ComponentName name)
        {
            this.Log.TraceEvent(TraceEventType.Information, 0, "Platobný terminál GP tom odpojený.");
            this.ServiceBinder = null;
            this.lc_IsConnected = false;
            // Releases a pending WaitOnConnection with false; if the task was already completed
            // this does nothing.
            this.lc_IsConnectedTsc?.TrySetResult(false);
        }

        /// <summary>
        /// Returns null on success and an exception otherwise. The await has no timeout, so it
        /// finishes only when the setup callback fires or the listener is disposed.
        /// </summary>
        public async Task<System.Exception> SetupAsync(
            int setupMode,
            CN.Nexgo.Smartconnect.Model.SetupParamsEntity setupParamsEntity)
        {
            System.Exception myEx = null;

            try
            {
                // The early return comes before any listener is created or service method called.
                if (this.lc_IsConnected == false)
                {
                    return new System.Exception("Platobný terminál GP tom nie je pripojený.");
                }

                var listener = new SetupResultListener();

                this.ServiceBinder.Service.Setup(setupMode, setupParamsEntity, listener);

                var result = await listener.ResultTcs.Task;
                // Any result code other than ECR_SUCCESS, including the 0 set by the listener's
                // Dispose, becomes an exception whose message carries the numeric code.
                if (result != (int)enm_ResultCode.ECR_SUCCESS)
                {
                    myEx = new System.Exception(string.Format("Platobný terminál GP tom vrátil pri nastavení chybu {0}.", result));
                }
            }
            catch (System.Exception ex)
            {
                myEx = new System.Exception("Platobnú transakciu sa nepodarilo zaregistrovať.", ex);
            }
            return myEx;
        }

        /// <summary>
        /// Returns the parsed register reply with a null exception, or a null reply with an
        /// exception. The finally block logs request and response on every path, including the
        /// early returns inside the try.
        /// </summary>
        public async Task<(RegisterResult RegisterResult, System.Exception Ex)> TransactionRegisterV2Async(
            RegisterReq u_TransactionRegister)
        {
            System.Exception myEx = null;

            string jsonRequest = null;
            string jsonResponse = null;
            try
            {
                if (this.lc_IsConnected == false)
                {
                    return (null, new System.Exception("Platobný terminál GP tom nie je pripojený."));
                }

                var listener = new RegisterListener();

                // Serialized with the shared settings, so a null ClientID is left out of the JSON.
                jsonRequest = JsonConvert.SerializeObject(u_TransactionRegister, lc_JsonSerializerSettings);

                this.ServiceBinder.Service.TransactionRegisterV2(jsonRequest, listener);

                // The wait is bounded by Defines.TRANSACTION_REGISTER_TIMEOUTMS; any status other
                // than RanToCompletion ends the call with an exception and no parsed reply.
                var status = await listener.ResultTcs_V2.Task.TimeoutAfter(TimeSpan.FromMilliseconds(Defines.TRANSACTION_REGISTER_TIMEOUTMS));
                if (status != TaskStatus.RanToCompletion)
                {
                    return (null, new System.Exception("Platobný terminál GP nevrátil údaje o novej transakcii."));
                }

                // The task has already completed here, so this only reads its value.
                jsonResponse = await listener.ResultTcs_V2.Task;
                RegisterResult myResult = JsonConvert.DeserializeObject<RegisterResult>(jsonResponse, this.lc_JsonSerializerSettings);

                return (myResult, null);
            }
            catch (System.Exception ex)
            {
                myEx = new System.Exception("Platobnú transakciu sa nepodarilo zaregistrovať.", ex);
            }
            finally
            {
                // Runs after every return in the try, so a not-connected call logs null for both
                // request and response and, since myEx is still null, no error line.
                this.Log.TraceEvent(TraceEventType.Information, 0, "TransactionRegisterV2 req: {0}", jsonRequest);
                this.Log.TraceEvent(TraceEventType.Information, 0, "TransactionRegisterV2 rsp: {0}", jsonResponse);
                if (myEx != null)
                {
                    this.Log.TraceEvent(TraceEventType.Error, 0, "TransactionRegisterV2 err: {0}", myEx.Message);
                }
            }
            return (null, myEx);
        }

        /// <summary>
        /// When u_WaitOnResult is false the V2 source is completed with null before the call, so
        /// the method sends the request and returns (null, null) without waiting for the payment to
        /// finish; the V1 source is never awaited.
        /// </summary>
        public async Task<(TransactionResult TransactionResult, System.Exception Ex)> TransactionRequestV2Async(
            TransactionReq u_TransactionRequest,
            bool u_WaitOnResult)
        {
            System.Exception myEx = null;
            string jsonRequest = null;
            string jsonResponse = null;

            try
            {
                if (this.lc_IsConnected == false)
                {
                    return (null, new System.Exception("Platobný terminál GP tom nie je pripojený."));
                }

                // The first argument is always false, so the V1 callback never has to fire for
                // this method to complete.
                var listener = new TransactionResultListener(false, u_WaitOnResult);

                jsonRequest = JsonConvert.SerializeObject(u_TransactionRequest, lc_JsonSerializerSettings);
                this.ServiceBinder.Service.TransactionRequestV2(jsonRequest, listener);
                // No timeout applies: with u_WaitOnResult true this waits until the service
                // invokes OnTransactionV2Result.
                jsonResponse = await listener.ResultTcs_V2.Task;

                // An empty or whitespace reply, including the null set when not waiting, returns
                // neither a result nor an exception, so callers must handle (null, null).
                if (string.IsNullOrWhiteSpace(jsonResponse))
                {
                    return (null, null);
                }

                TransactionResult myResult = JsonConvert.DeserializeObject<TransactionResult>(jsonResponse, this.lc_JsonSerializerSettings);
                return (myResult, null);
            }
            catch (System.Exception ex)
            {
                myEx = new System.Exception("Platobnú transakciu sa nepodarilo spustiť.", ex);
            }
            finally
            {
                this.Log.TraceEvent(TraceEventType.Information, 0, "TransactionRequestV2 req: {0}", jsonRequest);
                this.Log.TraceEvent(TraceEventType.Information, 0, "TransactionRequestV2 rsp: {0}", jsonResponse);
                if (myEx != null)
                {
                    this.Log.TraceEvent(TraceEventType.Error, 0, "TransactionRequestV2 err: {0}", myEx.Message);
                }
            }
            return (null, myEx);
        }

        /// <summary>
        /// Unlike the transaction request, an empty reply here counts as a failure: the throw below
        /// is caught and returned as a wrapped exception.
        /// </summary>
        public async Task<(StateResult StateResult, System.Exception Ex)> TransactionStateAsync(string transactionId)
        {
            System.Exception myEx = null;
            string jsonRequest = null;
            string jsonResponse = null;

            try
            {
                if (this.lc_IsConnected == false)
                {
                    return (null, new System.Exception("Platobný terminál GP tom nie je pripojený."));
                }

                var listener = new StateResultListener();

                // This JSON is built only for the log; the service receives the raw transactionId
                // string.
                jsonRequest = JsonConvert.SerializeObject(new
                {
                    transactionId = transactionId
                }, lc_JsonSerializerSettings);

                // The await that follows has no timeout; it ends only when OnStateResult fires or
                // the listener is disposed.
                this.ServiceBinder.Service.StateRequest(transactionId, listener);

                jsonResponse = await listener.ResultTcs.Task;

                // The thrown exception is caught by the catch below, so callers get it wrapped as
                // the inner exception of the state error.
                if (string.IsNullOrWhiteSpace(jsonResponse))
                {
                    throw new System.Exception("Odpoveď nie je nastavená.");
                }

                StateResult myResult = JsonConvert.DeserializeObject<StateResult>(jsonResponse, this.lc_JsonSerializerSettings);
                return (myResult, null);
            }
            catch (System.Exception ex)
            {
                myEx = new System.Exception("Stav platobnej transakcie sa nepodarilo zistiť.", ex);
            }
            finally
            {
                this.Log.TraceEvent(TraceEventType.Information, 0, "StateRequest req: {0}", jsonRequest);
                this.Log.TraceEvent(TraceEventType.Information, 0, "StateRequest rsp: {0}", jsonResponse);
                if (myEx != null)
                {
                    this.Log.TraceEvent(TraceEventType.Error, 0, "StateRequest err: {0}", myEx.Message);
                }
            }
            return (null, myEx);
        }

        /// <summary>
        /// Returns the same TransactionResult shape as the V2 request, but builds it from the
        /// inquire entity object instead of parsing JSON.
        /// </summary>
        public async Task<(TransactionResult TransactionResult, System.Exception Ex)> TransactionInquireAsync(string transactionId)
        {
            System.Exception myEx = null;

            string jsonRequest = null;
            string jsonResponse = null;
            try
            {
                if (this.lc_IsConnected == false)
                {
                    return (null, new System.Exception("Platobný terminál GP tom nie je pripojený."));
                }

                // A null id is sent as an empty string, so the service call and the log entry
                // never receive null.
                transactionId = transactionId ?? string.Empty;

                jsonRequest = JsonConvert.SerializeObject(new
                {
                    transactionId = transactionId
                }, lc_JsonSerializerSettings);

                var listener = new InquireResultListener();

                this.ServiceBinder.Service.TransactionInquire(transactionId, listener);
                Model.InquireResultEntity myInquireResult = await listener.ResultTcs.Task;

                if (myInquireResult == null)
                {
                    return (null, new System.Exception("Údaje o platobnej transakcii neboli načítané."));
                }

                // Numeric members arrive from the entity in a form that goes through
                // Extension.ToLongOrDefault with 0 as its second argument; CurrencyCode is then
                // narrowed to int, and the integer type and result values are cast straight to the
                // enums.
                TransactionResult myResult = new TransactionResult()
                {
                    Amount = Extension.ToLongOrDefault(myInquireResult.Amount, 0),
                    ApprovedCode = myInquireResult.ApprovedCode,
                    BatchNumber = myInquireResult.BatchNumber,
                    CardDataEntry = myInquireResult.CardDataEntry,
                    CardIssuer = myInquireResult.CardIssuer,
                    CardNumber = myInquireResult.CardNumber,
                    CashbackAmount = Extension.ToLongOrDefault(myInquireResult.CashbackAmount, 0),
                    CurrencyCode = (int)Extension.ToLongOrDefault(myInquireResult.CurrencyCode, 0),
                    Date = myInquireResult.Date,
                    EmvAid = myInquireResult.EmvAid,
                    EmvAppLabel = myInquireResult.EmvAppLable,
                    InvoiceNumber = myInquireResult.InvoiceNumber,
                    MerchantID = myInquireResult.MerchantID,
                    ReceiptNumber = myInquireResult.ReceiptNumber,
                    ReferenceNumber = myInquireResult.ReferenceNumber,
                    ResponseMessage = myInquireResult.ResponseMessage,
                    SequenceNumber = myInquireResult.SequenceNumber,
                    TerminalID = myInquireResult.TerminalID,
                    Time = myInquireResult.Time,
                    TipAmount = Extension.ToLongOrDefault(myInquireResult.TipAmount, 0),
                    TraceNumber = myInquireResult.TraceNumber,
                    TransactionID = myInquireResult.TrasanctionID,
                    ExternalTransactionID = myInquireResult.ExternalTransactionID,
                    TransactionType = (enm_TransactionType)myInquireResult.TransacitonType,
                    Result = (enm_ResultCode)myInquireResult.Result,
                };

                // Serialized only so the finally block can log the mapped result; with default
                // values ignored, members equal to 0 or null are absent from the log line.
                jsonResponse = JsonConvert.SerializeObject(myResult, lc_JsonSerializerSettings);

                return (myResult, null);
            }
            catch (System.Exception ex)
            {
                myEx = new System.Exception("Údaje o platobnej transakcii sa nepodarilo načítať.", ex);
            }
            finally
            {
                this.Log.TraceEvent(TraceEventType.Information, 0, "TransactionInquire req: {0}", jsonRequest);
                this.Log.TraceEvent(TraceEventType.Information, 0, "TransactionInquire rsp: {0}", jsonResponse);
                if (myEx != null)
                {
                    this.Log.TraceEvent(TraceEventType.Error, 0, "TransactionInquire err: {0}", myEx.Message);
                }
            }
            return (null, myEx);
        }

        /// <summary>
        /// Returns null until OnServiceConnected has produced a usable service interface, and again
        /// after a disconnect.
        /// </summary>
        public IBinder AsBinder()
        {
            return this.ServiceBinder;
        }
    }
}
#endregion SmartconnectServiceConnection()
