/*
 * Drives a card payment terminal for an open bill: it connects a terminal implementation,
 * registers and requests a transaction or verifies an earlier one, and writes each reported
 * transaction state into the bill through BillFeatures.SetPayment. The public methods hand
 * straight to private z_ methods. Both payment flows begin with z_ConnectAsync and end with
 * z_Disconnect in a finally block, which drops the terminal reference, so the next connection
 * obtains a new terminal object. The shared state is the terminal reference plus the current state
 * and its description, and z_SetState logs every change. The demo mode setting chooses between the
 * mock terminal and the implementation resolved through Xamarin.Forms DependencyService.
 */
using Solletia.Basic.Exceptions;
using GARVETRA.Interfaces.PaymentTerminal;
using OBERONCashRegisterService;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses
{
    /// <summary>
    /// PaymentTerminal
    /// </summary>
    public class PaymentTerminal : IDisposable
    {
        private static readonly string CONST_ClassName = typeof(PaymentTerminal).Name;

        public enum enm_ServiceStates
        {
            Disabled = 0,
            Disconnected = 1,
            ConnectFailed = 2,
            Connected = 3,
            TransactionOpened = 4,
            TransactionPayment = 5,
            TransactionFinished = 6,
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public PaymentTerminal(AppEngine u_AppEngine)
        {
            try
            {
                AppEngine = u_AppEngine;
            }
            catch (Exception ex)
            {
                AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, $"{CONST_ClassName} - Constructor error: {ex.Message}.", true, null);
            }
        }

        /// <summary>
        /// Property: AppEngine
        /// </summary>
        public AppEngine AppEngine { get; }

        #region Properties

        /// <summary>
        /// Null until z_ConnectAsync obtains a terminal. Every z_Disconnect sets it back to null,
        /// even when the terminal's own Disconnect throws.
        /// </summary>
        private IPaymentTerminal lc_PaymentTerminal;

        /// <summary>
        /// Starts as Disabled, the enum's zero value, so the first z_ConnectAsync that obtains a
        /// terminal goes on to connect it.
        /// </summary>
        private enm_ServiceStates lc_State;
        private string lc_StateDesc;

        #endregion

        #region Private Functions

        /// <summary>
        /// Stores a new state and description and logs them. A call with the same state and
        /// description as the current ones returns early, so repeated identical calls are logged
        /// only once.
        /// </summary>
        private void z_SetState(enm_ServiceStates u_State, string u_Desc)
        {
            if (lc_State == u_State && lc_StateDesc == u_Desc)
                return;

            (u_State, lc_State) = (lc_State, u_State);
            lc_StateDesc = u_Desc;

            if (string.IsNullOrWhiteSpace(lc_StateDesc))
            {
                lc_StateDesc = u_State.ToString();
            }

            AppEngine.Logger.TraceEvent(TraceEventType.Information, 0, $"{CONST_ClassName} - {lc_StateDesc} ({lc_State})");
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Zaiste sa kontroluje, ci je integracia s HW prvkami aktivovana. Na zaciatku je stav terminalu nedostupny. Do aplikacie by malo byt vlozena kniznica zodpovedajuca danemu zariadeniu.
        /// Kontroluje sa, ci je v telefone implementovany rozhrani pre danym typ terminalu a konfiguracii. Ked tomu tak je, tak sa aplikacia spoji s terminalom a posle potrebne info terminalu
        /// </summary>
        public Task<ZalvonoException> ConnectAsync()
        {
            return z_ConnectAsync();
        }

        public ZalvonoException Disconnect()
        {
            return z_Disconnect("Platobný terminál je deaktivovaný.");
        }

        /// <summary>
        /// Open transaction
        /// </summary>
        /// <param name="u_BillOpenDoBankTerminal">BillOpenDoBankTerminalArg</param>
        /// <returns>ZalvonoException</returns>
        public Task<ZalvonoException> PaymentRegisterAsync(BillOpenDoBankTerminalArg u_BillOpenDoBankTerminal, cls_BillOpen u_BillOpen)
        {
            return z_PaymentRegisterAsync(u_BillOpenDoBankTerminal);
        }

        /// <summary>
        /// PaymentVerify
        /// </summary>
        /// <param name="u_TransactionID">Transaction ID</param>
        /// <returns>ZalvonoException</returns>
        public Task<ZalvonoException> PaymentVerifyAsync(string u_TransactionID)
        {
            return z_PaymentVerifyAsync(u_TransactionID);
        }

        /// <summary>
        /// Makes sure a terminal object matching the current demo mode exists and is connected. It
        /// returns success without reconnecting when the terminal is already usable.
        /// </summary>
        async private Task<ZalvonoException> z_ConnectAsync()
        {
            var result = ZalvonoException.GetDefault();
            try
            {
                // Any demo mode other than DemoDisabled selects the mock terminal.
                var l_MockMode = AppEngine.AppConfigurationGARVETRA.UserSettings.DemoMode != AppConfiguration.UserSettings.enm_DemoMode.DemoDisabled;
                // A terminal is created again when none is held, or when its IsMOCK flag no longer
                // matches the setting, for example after demo mode was switched on while a real
                // terminal was held.
                if (lc_PaymentTerminal == null
                    || l_MockMode != lc_PaymentTerminal.IsMOCK)
                {
                    // Disconnecting first sets the state to Disconnected and drops the old
                    // reference. The state check below therefore always connects a newly created
                    // terminal.
                    z_Disconnect("Platobný terminál je odpojený. Požaduje sa nové pripojenie.");
                    if (l_MockMode)
                    {
                        if (lc_PaymentTerminal == null)
                            lc_PaymentTerminal = new PaymentTerminal_Mock(AppEngine);
                    }
                    else
                        lc_PaymentTerminal = DependencyService.Resolve<IPaymentTerminal>(DependencyFetchTarget.NewInstance);
                    // A null terminal is reported as unsupported: the state becomes Disconnected
                    // with that text, and the text is returned as the error.
                    if (lc_PaymentTerminal == null)
                    {
                        z_Disconnect("Platobný terminál nie je podporovaný.");
                        return ZalvonoException.Get($"{lc_StateDesc}");
                    }
                }

                // Only the disabled, disconnected and failed states trigger a connect. A terminal
                // in Connected or a transaction state is reused as it is.
                if (lc_State == enm_ServiceStates.Disabled
                || lc_State == enm_ServiceStates.Disconnected
                || lc_State == enm_ServiceStates.ConnectFailed)
                {
                    // Get POS CONSTANTS
                    var m_MOCK = lc_PaymentTerminal.IsMOCK ? " MOCK" : "";
                    AppEngine.Logger.TraceEvent(TraceEventType.Information, 0, $"{CONST_ClassName} -{m_MOCK} CheckAvailability ... binding service.");

                    var connectRsp = await lc_PaymentTerminal.ConnectAsync();
                    // On failure the terminal's exception message, or a generic text when there is
                    // none, goes into the ConnectFailed description. That description is also the
                    // returned error text.
                    if (!connectRsp.IsConnected)
                    {
                        var message = connectRsp.Exception?.Message ?? "Spúštanie bolo neúspešné.";
                        z_SetState(enm_ServiceStates.ConnectFailed, $"Platobný terminál nie je dostupný. Problém: {message}");
                        return ZalvonoException.Get($"{lc_StateDesc}");
                    }

                    z_SetState(enm_ServiceStates.Connected, $"Platobný terminál je pripravený.");
                }

                result.Result = true;
                return result;
            }
            catch (Exception ex)
            {
                result = ZalvonoException.Get($"Dostupnosť platobného terminálu sa nepodarilo overiť.", ex);
            }
            finally
            {
                // Logs the resulting state on every exit, including the early returns above and
                // the exception path.
                AppEngine.Logger.TraceEvent(TraceEventType.Information, 0, $"{CONST_ClassName} - Connecting payment terminal: {lc_State}, {lc_StateDesc}.");
            }
            return result;
        }

        /// <summary>
        /// Sets the Disconnected state before calling the terminal, so the state changes even if
        /// Disconnect throws. The finally then clears the reference in every case; a call with no
        /// terminal only updates the state.
        /// </summary>
        private ZalvonoException z_Disconnect(string u_Message)
        {
            var result = ZalvonoException.GetDefault();
            try
            {
                z_SetState(enm_ServiceStates.Disconnected, u_Message);
                lc_PaymentTerminal?.Disconnect();
                result.Result = true;
                return result;
            }
            catch (Exception ex)
            {
                result = ZalvonoException.Get($"Platobný terminál je zakázaný.", ex);
            }
            finally
            {
                lc_PaymentTerminal = null;
            }

            return result;
        }


        /// <summary>
        /// Runs a full card payment. It connects, registers a transaction to get its ID, records it
        /// in the bill as in progress, requests the amount and tip in the configured currency, and
        /// then records the terminal's final answer.
        /// </summary>
        async private Task<ZalvonoException> z_PaymentRegisterAsync(BillOpenDoBankTerminalArg u_BillOpenDoBankTerminal)
        {
            var result = ZalvonoException.GetDefault();
            try
            {
                // SPUSTI SERVICU
                result = await z_ConnectAsync();
                // A failed connect is returned with the payment error text placed before its
                // message.
                if (!result.Result)
                {
                    result = ZalvonoException.Get($"Platbu platobnou kartou nie je možné vykonať. {result.Message}");
                    return result;
                }

                // nova transakcia
                var m_RegisterTransactionResult = await lc_PaymentTerminal.RegisterTransactionAsync();
                if (m_RegisterTransactionResult.Exception != null)
                {
                    result = ZalvonoException.Get($"{m_RegisterTransactionResult.Exception.Message}");
                    return result;
                }

                // This record is built locally, not by the terminal. The bill therefore shows the
                // transaction as InProgress, with the requested amount and tip, before the
                // customer acts on the terminal.
                var m_RequestTransactionResp = new IPaymentTerminal.RequestTransactionResp
                {
                    TransactionId = m_RegisterTransactionResult.TransactionId,
                    Created = m_RegisterTransactionResult.TransactionDateTime,
                    TerminalId = m_RegisterTransactionResult.TerminalId,
                    Exception = m_RegisterTransactionResult.Exception,

                    Amount = u_BillOpenDoBankTerminal.TransactionPrice,
                    AmountTip = u_BillOpenDoBankTerminal.TransactionPriceTips,
                    TransactionStatus = IPaymentTerminal.enm_TransactionStatus.InProgress,
                };

                // POSLI info o stave  
                result = await z_PaymentUpdateAsync(m_RequestTransactionResp);
                // If writing the in-progress state into the bill fails, the payment itself is
                // never requested.
                if (!result.Result)
                    return result;

                var m_RequestTransactionReq = new IPaymentTerminal.RequestTransactionReq
                {
                    TransactionID = m_RegisterTransactionResult.TransactionId,
                    Amount = u_BillOpenDoBankTerminal.TransactionPrice,
                    AmountTip = u_BillOpenDoBankTerminal.TransactionPriceTips,
                    Currency = AppEngine.AppConfigurationGARVETRA.AppConfigurationBase.Common.CurrencyCode
                };
                var m_RequestTransactionResult = await lc_PaymentTerminal.RequestTransactionAsync(m_RequestTransactionReq);
                if (m_RequestTransactionResult.Exception != null)
                {
                    // A failed request may come back without a transaction ID, so the registered
                    // ID is filled in and the recorded failure carries the same ID as the
                    // in-progress record. The result of that write is ignored, and the payment
                    // error is returned instead.
                    m_RequestTransactionResult.TransactionId ??= m_RegisterTransactionResult.TransactionId;
                    await z_PaymentUpdateAsync(m_RequestTransactionResult);
                    return ZalvonoException.Get($"Platbu sa nepodarilo vykonať. {m_RequestTransactionResult.Exception.Message}");
                }

                // POSLI info o stave  
                result = await z_PaymentUpdateAsync(m_RequestTransactionResult);
                if (!result.Result)
                    return result;

                result.Result = true;

                return result;
            }
            catch (Exception ex)
            {
                result = ZalvonoException.Get($"Platbu sa nepodarilo vykonať.", ex);
            }
            finally
            {
                // Runs after success, failure and exceptions alike, so the terminal is
                // disconnected and its reference dropped after each payment attempt.
                z_Disconnect($"Platobný terminál je odpojený. Ukončenie platby kartou.");
            }

            return result;
        }

        /// <summary>
        /// Asks the terminal for the current state of an earlier transaction by its ID and writes
        /// the answer into the bill. The same connect and disconnect wrap it as a payment.
        /// </summary>
        async private Task<ZalvonoException> z_PaymentVerifyAsync(string u_TransactionID)
        {
            var result = ZalvonoException.GetDefault();
            try
            {
                // SPUSTI SERVICU
                result = await z_ConnectAsync();
                if (!result.Result)
                {
                    result = ZalvonoException.Get($"Overenie stavu platobneb transakcia nie je možné vykonať. {result.Message}");
                    return result;
                }

                var m_VerifyTransaction = new IPaymentTerminal.VerifyTransaction
                {
                    TransactionID = u_TransactionID
                };

                var m_RequestTransactionResult = await lc_PaymentTerminal.VerifyTransactionAsync(m_VerifyTransaction);
                // A verify error is returned as it is and, unlike a failed payment request,
                // nothing is written to the bill.
                if (m_RequestTransactionResult.Exception != null)
                {
                    result = ZalvonoException.Get($"{m_RequestTransactionResult.Exception.Message}");
                    return result;
                }

                // POSLI info o stave  
                result = await z_PaymentUpdateAsync(m_RequestTransactionResult);
                if (!result.Result)
                    return result;

                result.Result = true;

                return result;
            }
            catch (Exception ex)
            {
                result = ZalvonoException.Get($"Nepodarilo sa overiť stav platby kartou.", ex);
            }
            finally
            {
                z_Disconnect($"Platobný terminál je odpojený. Ukončenie overenia platby kartou.");
            }

            return result;
        }

        /// <summary>
        /// Turns a terminal response into a bill payment, builds a multi-line info text for
        /// display, and stores it through BillFeatures.SetPayment. It runs synchronously and only
        /// wraps the result in a ValueTask.
        /// </summary>
        private ValueTask<ZalvonoException> z_PaymentUpdateAsync(IPaymentTerminal.RequestTransactionResp u_RequestTransactionRsp)
        {
            // Formats a nonzero amount with two decimals and a comma separator. For example, 12.5
            // with no currency in the response becomes "12,50" followed by the configured currency
            // code. Zero yields null, so the line shows nothing after its label.
            string PriceToString(decimal price, string currency)
            {
                if (price == decimal.Zero)
                    return null;
                var l_TransactionPriceString = price.ToString("0.00").Replace(".", ",");

                if (string.IsNullOrWhiteSpace(currency))
                {
                    currency = AppEngine.AppConfigurationGARVETRA.AppConfigurationBase.Common.CurrencyCode;
                }

                return $"{l_TransactionPriceString} {currency}";
            }
            var result = ZalvonoException.GetDefault();
            try
            {
                var l_BillOpenPayment = new cls_BillOpenPayment();
                l_BillOpenPayment.TransactionID = u_RequestTransactionRsp.TransactionId;
                // The switch below sets TransactionState again in every branch, including default,
                // so this cast is always overwritten.
                l_BillOpenPayment.TransactionState = (cls_BillOpenPayment.enm_TransactionState)u_RequestTransactionRsp.TransactionStatus;
                l_BillOpenPayment.TransactionDateTime = u_RequestTransactionRsp.Created;
                l_BillOpenPayment.TerminalID = u_RequestTransactionRsp.TerminalId;
                l_BillOpenPayment.TransactionPrice = u_RequestTransactionRsp.Amount;
                l_BillOpenPayment.TransactionPriceTips = u_RequestTransactionRsp.AmountTip;
                // Canceled, Rejected and Failed all map to the bill's Rejected state and differ
                // only in their text. An unlisted status is kept as InProgress.
                switch (u_RequestTransactionRsp.TransactionStatus)
                {
                    case IPaymentTerminal.enm_TransactionStatus.InProgress:
                        l_BillOpenPayment.TransactionState = cls_BillOpenPayment.enm_TransactionState.InProgress;
                        l_BillOpenPayment.TransactionInfoText = $"Prebieha platba kartou.{Environment.NewLine}";
                        l_BillOpenPayment.TransactionInfoText += $"Čaká sa na výsledok operácie.";
                        break;
                    case IPaymentTerminal.enm_TransactionStatus.Success:
                        l_BillOpenPayment.TransactionState = cls_BillOpenPayment.enm_TransactionState.Successful;
                        l_BillOpenPayment.TransactionInfoText = $"Platba kartou";
                        break;
                    case IPaymentTerminal.enm_TransactionStatus.Canceled:
                        l_BillOpenPayment.TransactionState = cls_BillOpenPayment.enm_TransactionState.Rejected;
                        l_BillOpenPayment.TransactionInfoText = $"Zrušená platba";
                        break;
                    case IPaymentTerminal.enm_TransactionStatus.Rejected:
                        l_BillOpenPayment.TransactionState = cls_BillOpenPayment.enm_TransactionState.Rejected;
                        l_BillOpenPayment.TransactionInfoText = $"Zamietnutá platba";
                        break;
                    case IPaymentTerminal.enm_TransactionStatus.Failed:
                        l_BillOpenPayment.TransactionState = cls_BillOpenPayment.enm_TransactionState.Rejected;
                        l_BillOpenPayment.TransactionInfoText = $"Stav platby sa nepodarilo overiť";
                        break;
                    default:
                        l_BillOpenPayment.TransactionState = cls_BillOpenPayment.enm_TransactionState.InProgress;
                        l_BillOpenPayment.TransactionInfoText = $"Stav platby sa nepodarilo overiť. Neznámy stav.";
                        break;
                }

                // After the status line comes a receipt-like block: time, batch and receipt
                // number, terminal ID, an optional AID, application label with entry mode, card
                // number, transaction type, amount, an optional tip, PIN status, authorization
                // code and sequence number.
                l_BillOpenPayment.TransactionInfoText += $"{Environment.NewLine}";
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.AppendLine($"{u_RequestTransactionRsp.Created.ToString("dd.MM.yyyy HH:mm:ss")}");
                sb.Append($"{u_RequestTransactionRsp.BatchNumber}");
                sb.AppendLine($"/{u_RequestTransactionRsp.ReceiptNumber}");
                sb.AppendLine($"TID: {u_RequestTransactionRsp.TerminalId}");
                if (u_RequestTransactionRsp.EmvAid != null && u_RequestTransactionRsp.EmvAid.Length > 0)
                    sb.AppendLine($"AID: {u_RequestTransactionRsp.EmvAid}");
                sb.AppendLine($"{u_RequestTransactionRsp.EmvAppLabel} ({u_RequestTransactionRsp.CardDataEntry})");
                sb.AppendLine($"{u_RequestTransactionRsp.CardNumber}");
                sb.AppendLine($"{u_RequestTransactionRsp.TransactionType}");
                sb.AppendLine($"Suma: {PriceToString(u_RequestTransactionRsp.Amount, u_RequestTransactionRsp.Currency)}");
                // The tip line appears only for a positive tip, while the amount line is always
                // written.
                if (u_RequestTransactionRsp.AmountTip > decimal.Zero)
                    sb.AppendLine($"Obslužné: {PriceToString(u_RequestTransactionRsp.AmountTip, u_RequestTransactionRsp.Currency)}");
                sb.AppendLine($"PIN: {u_RequestTransactionRsp.PinStatus}");
                sb.AppendLine($"Autorizačný kód: {u_RequestTransactionRsp.ApprovedCode}");
                sb.Append($"Sekvenčné číslo: {u_RequestTransactionRsp.SequenceNumber}");
                // The null-conditional makes this comparison false when there is no exception, so
                // the description line is added only for a non-empty error message.
                if (u_RequestTransactionRsp.Exception?.Message.Length > 0)
                {
                    sb.AppendLine();
                    sb.Append($"Popis: {u_RequestTransactionRsp.Exception?.Message}");
                }

                l_BillOpenPayment.TransactionInfoText += sb.ToString();
                // The SetPayment result is returned to the caller. A failure there stops the
                // payment flow at its next check.
                result = AppEngine.RunTimeData.BillFeatures.SetPayment(l_BillOpenPayment);
                if (!result.Result)
                {
                    return new ValueTask<ZalvonoException>(result);
                }

                result.Result = true;
            }
            catch (Exception ex)
            {
                result = ZalvonoException.Get($"Údaje o platbe sa nepodarilo zapísať.", ex);
            }

            return new ValueTask<ZalvonoException>(result);
        }

        #endregion

        #region IDisposable Support
        private bool disposedValue;

        /// <summary>
        /// Only an explicit Dispose disconnects the terminal. The flag makes later calls do
        /// nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    z_Disconnect($"Platobný terminál je deaktivovaný.");
                }

                disposedValue = true;
            }
        }

        // Tento kód pridáva tréningová spoločnosť Microsoft, aby sa správne implementoval vzor na odstránenie.
        public void Dispose()
        {
            // Nemeňte tento kód. Vložte vyčistiaci kód do metódy Dispose(bool disposing) vyššie.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
