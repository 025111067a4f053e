/*
 * Implements the app's payment-terminal interface on Android by binding to an external payment
 * app's service and driving card payments through a SmartServiceConnection. ConnectAsync binds the
 * service and stores the connection in a field that every transaction method reuses, so it must
 * run before any register, request or verify call, and Disconnect unbinds it and clears the field.
 * A payment normally goes register, then request; request polls the transaction state until it
 * settles and then calls verify to fetch the final record. Failures come back in each response's
 * Exception property rather than being thrown, except for a null request argument.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading.Tasks;
using GARVETRA.AppEngine;
using GARVETRA.Interfaces.PaymentTerminal;
using static GARVETRA.Interfaces.PaymentTerminal.IPaymentTerminal;

[assembly: Xamarin.Forms.Dependency(typeof(GARVETRA.Droid.Extensions.PaymentTerminal.PaymentTerminal_GPTom))]
namespace GARVETRA.Droid.Extensions.PaymentTerminal
{
    /// <summary>
    /// Terminal implementation picked up through the Xamarin.Forms dependency attribute above; it
    /// has no parameters, so the dependency service can create it with the constructor below.
    /// </summary>
    class PaymentTerminal_GPTom:IPaymentTerminal
    {
        /// <summary>
        /// Trace source created under the class name and handed to each SmartServiceConnection, so
        /// connection and terminal messages share one log.
        /// </summary>
        readonly private System.Diagnostics.TraceSource Log = AppEngine.AppEngine.CreateTraceSource(TAG, System.Diagnostics.SourceLevels.All);
        private static readonly string TAG = typeof(PaymentTerminal_GPTom).Name;
        /// <summary>
        /// Shared state for all operations: null means no binding exists. ConnectAsync sets it, and
        /// z_Disconnect always resets it to null. The cached TerminalId and MerchantId live on this
        /// object, so they are lost on disconnect.
        /// </summary>
        private SmartServiceConnection lc_ServiceConnection;

        public PaymentTerminal_GPTom() 
        {
            // False marks this as a real terminal, as opposed to a mock implementation of the same
            // interface.
            IsMOCK = false;

            Log.TraceEvent(TraceEventType.Information, 0, "Create payment terminal...");
        }

        public bool IsMOCK { get; private set; }

        #region Connect and disconnect payment terminal service

        /// <summary>
        /// Public entry points only forward to the private z_ methods, which hold the logic.
        /// </summary>
        public Task<ConnectResp> ConnectAsync()
        {
            return z_ConnectAsync();
        }

        public void Disconnect()
        {
            z_Disconnect();
        }

        #endregion

        #region Payment processing

        public Task<RegisterTransactionResp> RegisterTransactionAsync()
        {
            return z_RegisterTransactionAsync();
        }

        public Task<RequestTransactionResp> RequestTransactionAsync(RequestTransactionReq u_TransactionRequest)
        {
            return z_RequestTransactionAsync(u_TransactionRequest);
        }

        public Task<RequestTransactionResp> VerifyTransactionAsync(VerifyTransaction u_VerifyTransaction)
        {
            return z_VerifyTransactionAsync(u_VerifyTransaction);
        }
        #endregion

        Task<ConnectResp> z_ConnectAsync()
        {
            // The response carries both the outcome and any error; the method completes
            // synchronously and wraps the result in a finished task.
            var l_Resp = new ConnectResp();

            try
            {
                // A second connect does not rebind. It reports connected and attaches a
                // WarningException, and the finally block leaves the binding alone because
                // IsConnected is true.
                if (lc_ServiceConnection != null)
                {
                    l_Resp.IsConnected = true;
                    l_Resp.Exception = new WarningException($"Služba '{TAG}' už je nabindovaná.");
                    return Task.FromResult(l_Resp);
                }

                // The connection object is stored before binding, so the cleanup in finally can
                // unbind and clear it if anything below fails.
                lc_ServiceConnection = new SmartServiceConnection(Log);
                var l_ContextInstance = Android.App.Application.Context;
                var l_ServiceIntent = new Android.Content.Intent();
                // Targets one exported service of the external payment app by package and class
                // name, so binding works only when that app is installed.
                l_ServiceIntent.SetComponent(new Android.Content.ComponentName("com.globalpayments.atom", "com.globalpayments.atom.data.external.api.NexgoAPIService"));

                // BindService with AutoCreate starts the service if needed. Its true result means
                // only that the bind was accepted; the actual connection arrives later and is
                // awaited by WaitOnConnection in the transaction methods.
                if (false == l_ContextInstance.BindService(l_ServiceIntent, lc_ServiceConnection, Android.Content.Bind.AutoCreate))
                {
                    l_Resp.IsConnected = false;
                    l_Resp.Exception = new Exception("Pri inicializácii platobného terminálu v mobilnom zariadení došlo k chybe, platobný terminál GP tom pravdepodobne nie je nainštalovaný.");
                    return Task.FromResult(l_Resp);
                }
                l_Resp.IsConnected = true;
                l_Resp.Exception = null;
            }
            catch (Android.Content.PM.PackageManager.NameNotFoundException ex)
            {
                l_Resp.IsConnected = false;
                l_Resp.Exception = new Exception("Aplikácia GP Tom platobného terminálu v nie je nainštalovaná v mobilnom zariadení.", ex);
            }
            catch (Exception ex)
            {
                l_Resp.IsConnected = false;
                l_Resp.Exception = new Exception("Chyba pri inicializácii platobného terminálu v mobilnom zariadení.", ex);
            }
            finally
            {
                // Runs on every exit, including the early return after a failed bind. Any error
                // combined with not being connected unbinds and nulls the field, so the next
                // ConnectAsync starts from scratch.
                if (l_Resp.Exception != null && !l_Resp.IsConnected)
                {
                    z_Disconnect();
                }
            }
            return Task.FromResult(l_Resp);
        }

        private void z_Disconnect()
        {
            try
            {
                // With no connection this does nothing, so Disconnect can be called repeatedly.
                if (lc_ServiceConnection != null)
                {
                    Android.App.Application.Context.UnbindService(lc_ServiceConnection);
                    lc_ServiceConnection.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Unbind or dispose errors are only logged, never rethrown; the finally block
                // still clears the field.
                Log.TraceEvent(TraceEventType.Error, 0, $"Chyba pri uvoľnení služby platobného terminálu. {ex.Message}");
            }
            finally
            {
                lc_ServiceConnection = null;
            }
        }

        async Task<RegisterTransactionResp> z_RegisterTransactionAsync()
        {
            var l_Resp = new RegisterTransactionResp();

            try
            {
                // Waits for the bound service to become reachable, passing 500 as the wait limit.
                // A false Item1 means the service did not connect, and that is reported as an
                // error.
                var l_Result = await lc_ServiceConnection.WaitOnConnection(500);
                if (l_Result.Item1 == false)
                {
                    l_Resp.Exception = new Exception($"Aplikáciu platobného terminálu sa nepodarilo spustiť.");
                    return l_Resp;
                }

                // Terminal and merchant IDs are fetched once per connection. An inquiry with a
                // null transaction ID is sent only to read them, and a failed inquiry is ignored,
                // leaving them null.
                if (lc_ServiceConnection.TerminalId == null)
                {
                    var l_Inq = await lc_ServiceConnection.TransactionInquireAsync(null);
                    if (l_Inq.Item1 != null)
                    {
                        lc_ServiceConnection.TerminalId = l_Inq.Item1.TerminalID;
                        lc_ServiceConnection.MerchantId = l_Inq.Item1.MerchantID;
                    }
                }

                var l_RegisterReq = new SmartServiceConnection.RegisterReq();
                l_RegisterReq.ClientID = null;
                var l_RegisterVal = await lc_ServiceConnection.TransactionRegisterV2Async(l_RegisterReq);
                var l_RegisterResult = l_RegisterVal.Item1;
                var ex = l_RegisterVal.Item2;

                // Three failure checks in order: a transport exception, then an Error block with a
                // non-empty code, then a non-zero ResultCode. Only when all pass is the
                // registration treated as successful.
                if (ex != null)
                {
                    l_Resp.Exception = ex;
                    return l_Resp;
                }
                else if (l_RegisterResult.Error != null && l_RegisterResult.Error.ErrorCode != string.Empty)
                {
                    l_Resp.Exception = new Exception($"Transakcia nebola zaregistrovaná. Chyba {l_RegisterResult.Error.ErrorCode}, ID: {l_RegisterResult.Error.SupportID}");
                    return l_Resp;
                }
                else if (l_RegisterResult.ResultCode != 0)
                {
                    l_Resp.Exception = new Exception($"Transakcia nebola zaregistrovaná. Chyba {l_RegisterResult.ResultCode}, {l_RegisterResult.ResponseMessage}.");
                    return l_Resp;
                }

                // When no terminal ID was obtained, a fixed label stands in so the response always
                // has one.
                l_Resp.TerminalId = lc_ServiceConnection.TerminalId ?? "GP tom";
                l_Resp.TransactionId = l_RegisterResult.TransactionId;
                // The timestamp is the local device time at registration, not a time reported by
                // the terminal.
                l_Resp.TransactionDateTime = DateTime.Now;
                l_Resp.Exception = null;
            }
            catch (Exception ex)
            {
                l_Resp.Exception = new Exception("Platobnú transakciu sa nepodarilo zaregistrovať.", ex);
            }
            return l_Resp;
        }

        async Task<RequestTransactionResp> z_RequestTransactionAsync(RequestTransactionReq u_TransactionRequest)
        {
            // Thrown before the try block, so it faults the returned task instead of being turned
            // into a response exception.
            if (u_TransactionRequest == null)
            {
                throw new ArgumentNullException(nameof(u_TransactionRequest));
            }

            var l_Resp = new RequestTransactionResp();

            try
            {
                var l_Result = await lc_ServiceConnection.WaitOnConnection(500);
                if (l_Result.Item1 == false)
                {
                    l_Resp.Exception = new Exception($"Aplikáciu platobného terminálu sa nepodarilo spustiť.");
                    return l_Resp;
                }

                // Always a Sale. Amounts go from decimal currency units to whole minor units,
                // rounding halves away from zero: 12.345 becomes 1234.5 and then 1235. ClientID is
                // null, and false is passed for PrintByPaymentApp.
                var l_TransactionReq = new SmartServiceConnection.TransactionReq()
                {
                    TransactionID = u_TransactionRequest.TransactionID,
                    TransactionType = enm_TransactionType.Sale,
                    Amount = (long)Math.Round(u_TransactionRequest.Amount * 100, MidpointRounding.AwayFromZero),
                    TipAmount = (long)Math.Round(u_TransactionRequest.AmountTip * 100, MidpointRounding.AwayFromZero),
                    ClientID = null,
                    OriginReferenceNum = u_TransactionRequest.OriginReferenceNum,
                    PrintByPaymentApp = false,
                };

                var l_TransReq = await lc_ServiceConnection.TransactionRequestV2Async(l_TransactionReq, false);
                var ex = l_TransReq.Item2;
                if (ex != null)
                {
                    l_Resp.Exception = ex;
                    return l_Resp;
                }

                // Polls the state every 500 ms, and the delay comes before the first query. The
                // response's ID, creation time and status are refreshed on each pass.
                SmartServiceConnection.StateResult l_Result1 = null;
                do
                {
                    await Task.Delay(500);
                    var l_StateResult = await lc_ServiceConnection.TransactionStateAsync(u_TransactionRequest.TransactionID);
                    l_Result1 = l_StateResult.Item1;
                    ex = l_StateResult.Item2;
                    if (ex != null)
                    {
                        l_Resp.Exception = ex;
                        return l_Resp;
                    }
                    l_Resp.TransactionId = l_Result1.TransactionId;
                    l_Resp.Created = l_Result1.Created;
                    // INIT_ERROR counts as still in progress, so it does not end polling by
                    // itself. Any unlisted state maps to Failed.
                    l_Resp.TransactionStatus = l_Result1.State switch
                    {
                        enm_TransactionState.CREATED => IPaymentTerminal.enm_TransactionStatus.InProgress,
                        enm_TransactionState.STARTED => IPaymentTerminal.enm_TransactionStatus.InProgress,
                        enm_TransactionState.IN_PROGRESS => IPaymentTerminal.enm_TransactionStatus.InProgress,
                        enm_TransactionState.INIT_ERROR => IPaymentTerminal.enm_TransactionStatus.InProgress,
                        enm_TransactionState.COMPLETED => IPaymentTerminal.enm_TransactionStatus.Success,
                        enm_TransactionState.CANCELLED => IPaymentTerminal.enm_TransactionStatus.Canceled,
                        enm_TransactionState.ERROR => IPaymentTerminal.enm_TransactionStatus.Failed,
                        _ => IPaymentTerminal.enm_TransactionStatus.Failed,
                    };
                    // The timeout is measured between the terminal's own Created and Updated
                    // timestamps, not the local clock. For example, 5 minutes 1 second since
                    // creation stops polling with an error.
                    var l_Period = l_Result1.Updated - l_Result1.Created;
                    if (l_Period.TotalMinutes > 5)
                    {
                        l_Resp.Exception = new Exception("Platbná transakcia je neúspešná, nebola vykonaná včas.");
                        return l_Resp;
                    }
                } while (l_Result1.Repeatable || l_Result1.State == enm_TransactionState.IN_PROGRESS);

                // The polled response is discarded and replaced by the verification result, so the
                // final status comes from the inquiry's result code, not from the last polled
                // state.
                l_Resp = await this.VerifyTransactionAsync(new VerifyTransaction() { TransactionID = u_TransactionRequest.TransactionID });
                if (l_Resp.Exception != null)
                {
                    return l_Resp;
                }
            }
            catch (Exception ex)
            {
                l_Resp.Exception = new Exception("Platobnú transakciu sa nepodarilo vykonať.", ex);
            }

            return l_Resp;
        }

        async Task<RequestTransactionResp> z_VerifyTransactionAsync(VerifyTransaction u_VerifyTransaction)
        {
            var l_Resp = new RequestTransactionResp();

            try
            {
                var l_Result = await lc_ServiceConnection.WaitOnConnection(500);
                if (l_Result.Item1 == false)
                {
                    l_Resp.Exception = new Exception($"Aplikáciu platobného terminálu sa nepodarilo spustiť.");
                    return l_Resp;
                }

                // Looks up the finished transaction by ID. If the inquiry returns an exception,
                // that exception is the response and no fields are filled.
                var l_Inq = await lc_ServiceConnection.TransactionInquireAsync(u_VerifyTransaction.TransactionID);
                var l_InqResp = l_Inq.Item1;

                var ex = l_Inq.Item2;
                if (ex != null)
                {
                    l_Resp.Exception = ex;
                    return l_Resp;
                }

                l_Resp.Exception = null;
                l_Resp.TransactionId = l_InqResp.TransactionID;
                l_Resp.TerminalId = l_InqResp.TerminalID;
                // Minor units are converted back to currency units, so 1235 becomes 12.35. The tip
                // and cashback amounts below use the same conversion.
                l_Resp.Amount = ((decimal)(l_InqResp.Amount)) / 100.0m;
                l_Resp.AmountTip = ((decimal)(l_InqResp.TipAmount)) / 100.0m;
                // Joins the terminal's date and time strings with a space and parses them as
                // "yyMMdd HHmmss", passing the current local time as the default.
                l_Resp.Created = (l_InqResp.Date+" "+l_InqResp.Time).ToDateTimeOrDefault("yyMMdd HHmmss", DateTime.Now);
                l_Resp.ApprovedCode = l_InqResp.ApprovedCode;
                // A null entry mode is reported as "CL".
                l_Resp.CardDataEntry = l_InqResp.CardDataEntry ?? "CL";
                l_Resp.CardIssuer = l_InqResp.CardIssuer;
                l_Resp.CardNumber = l_InqResp.CardNumber;
                l_Resp.CardProduct = l_InqResp.CardProduct;
                l_Resp.CashbackAmount = ((decimal)(l_InqResp.CashbackAmount)) / 100.0m;
                l_Resp.ClientID = l_InqResp.ClientID;
                l_Resp.CurrencyCode = l_InqResp.CurrencyCode;
                l_Resp.EmvAid = l_InqResp.EmvAid;
                l_Resp.EmvAppLabel = l_InqResp.EmvAppLabel;
                l_Resp.InvoiceNumber = l_InqResp.InvoiceNumber;
                l_Resp.MerchantID = l_InqResp.MerchantID;
                l_Resp.PrintByPaymentApp = l_InqResp.PrintByPaymentApp;
                l_Resp.ReceiptNumber = l_InqResp.ReceiptNumber;
                l_Resp.ReferenceNumber = l_InqResp.ReferenceNumber;
                l_Resp.ResponseMessage = l_InqResp.ResponseMessage;
                // Three known types get readable names; any other value is shown using its enum
                // name.
                l_Resp.TransactionType = l_InqResp.TransactionType switch
                {
                    enm_TransactionType.Sale => "Sale",
                    enm_TransactionType.Void => "Transaction cancellation",
                    enm_TransactionType.CloseBatch => "Close batch",
                    _ => $"{l_InqResp.TransactionType}",
                };
                l_Resp.TraceNumber = l_InqResp.TraceNumber;
                l_Resp.BatchNumber = l_InqResp.BatchNumber;
                l_Resp.SequenceNumber = l_InqResp.SequenceNumber;
                // PinStatus is "OK" only for ECR_SUCCESS and null for every other result.
                l_Resp.PinStatus = l_InqResp.Result == enm_ResultCode.ECR_SUCCESS ? "OK" : null;
                // Only ECR_SUCCESS counts as success. A decline or an already-voided transaction
                // maps to Canceled, and every other code, including unknown ones, maps to Failed.
                l_Resp.TransactionStatus = l_InqResp.Result switch
                {
                    enm_ResultCode.ECR_SUCCESS => IPaymentTerminal.enm_TransactionStatus.Success,
                    enm_ResultCode.ECR_TRANSACTION_DECLINE => IPaymentTerminal.enm_TransactionStatus.Canceled,
                    enm_ResultCode.ECR_TRANSACTION_ALREADY_VOIDED => IPaymentTerminal.enm_TransactionStatus.Canceled,
                    enm_ResultCode.ECR_PARAMETER_INVALID => IPaymentTerminal.enm_TransactionStatus.Failed,
                    enm_ResultCode.ECR_UNAUTHORIZED => IPaymentTerminal.enm_TransactionStatus.Failed,
                    enm_ResultCode.ECR_NOT_ALLOWED => IPaymentTerminal.enm_TransactionStatus.Failed,
                    enm_ResultCode.ECR_WRONG_STATUS => IPaymentTerminal.enm_TransactionStatus.Failed,
                    enm_ResultCode.ECR_TRANSACTIONID_INVALID => IPaymentTerminal.enm_TransactionStatus.Failed,
                    enm_ResultCode.ECR_TRANSACTION_NOT_FOUND => IPaymentTerminal.enm_TransactionStatus.Failed,
                    enm_ResultCode.ECR_FAILED => IPaymentTerminal.enm_TransactionStatus.Failed,
                    _ => IPaymentTerminal.enm_TransactionStatus.Failed,
                };
            }
            catch (Exception ex)
            {
                // Also catches a null verify request or a missing connection, since both fail
                // inside the try block and end up wrapped here.
                l_Resp.Exception = new Exception("Overenie platobnej transakcie sa nepodarilo.", ex);
            }
            return l_Resp;
        }
    }
}
