/*
 * Defines the contract for a card payment terminal, along with its request and response types.
 * These types are nested in the interface and imported with using static, so they can be used
 * unqualified. The intended flow is ConnectAsync, then RegisterTransactionAsync for an id, then
 * RequestTransactionAsync with the amounts, then VerifyTransactionAsync, then Disconnect. The
 * interface does not enforce this order, but the mock rejects requests made before connecting.
 * Results carry their failures in an Exception property instead of throwing.
 */
using System;
using System.Threading.Tasks;
using static GARVETRA.Interfaces.PaymentTerminal.IPaymentTerminal;

namespace GARVETRA.Interfaces.PaymentTerminal
{
    public interface IPaymentTerminal
    {
        /// <summary>
        /// The mock returns true here.
        /// </summary>
        bool IsMOCK { get; }

        Task<ConnectResp> ConnectAsync();

        void Disconnect();

        Task<RegisterTransactionResp> RegisterTransactionAsync();
        Task<RequestTransactionResp> RequestTransactionAsync(RequestTransactionReq u_TransactionRequest);
        Task<RequestTransactionResp> VerifyTransactionAsync(VerifyTransaction u_VerifyTransaction);



        /// <summary>
        /// Exception starts as a non-null default, so a response counts as failed until an
        /// implementation sets it to null; the mock does this on success.
        /// </summary>
        public abstract class ServiceRspBase
        {
            public Exception Exception { get; set; } = new Exception("Výsledok operácie nebol nastavený.");
        }

        public class ConnectResp : ServiceRspBase
        {
            public bool IsConnected { get; set; }
        }

        public class RegisterTransactionResp : ServiceRspBase
        {
            public string TransactionId { get; set; }
            public string TerminalId { get; set; }
            public DateTime TransactionDateTime { get; set; }
        }

        /// <summary>
        /// Amount and AmountTip are separate decimals. TransactionID is the id obtained from
        /// RegisterTransactionAsync.
        /// </summary>
        public class RequestTransactionReq
        {
            public string TransactionID { get; set; }
            public decimal Amount { get; set; }
            public decimal AmountTip { get; set; }
            public string Currency { get; set; }
            public string OriginReferenceNum { get; set; }
        }


        public class RequestTransactionResp : ServiceRspBase
        {
            public string TransactionId { get; set; }
            public decimal Amount { get; set; }
            public decimal AmountTip { get; set; }
            public string Currency { get; set; }
            public DateTime Created { get; set; }
            public string TerminalId { get; set; }
            /// <summary>
            /// When it is not set, this holds InProgress, because that member is 0.
            /// </summary>
            public enm_TransactionStatus TransactionStatus { get; set; }
            public string ApprovedCode { get; set; }
            public string CardDataEntry { get; set; }
            public string CardIssuer { get; set; }
            public string CardNumber { get; set; }
            public string CardProduct { get; set; }
            public decimal CashbackAmount { get; set; }
            public string ClientID { get; set; }
            public int CurrencyCode { get; set; }
            public string EmvAid { get; set; }
            public string EmvAppLabel { get; set; }
            public string InvoiceNumber { get; set; }
            public string MerchantID { get; set; }
            public bool PrintByPaymentApp { get; set; }
            public string ReceiptNumber { get; set; }
            public string ReferenceNumber { get; set; }
            public string ResponseMessage { get; set; }
            public string TransactionType { get; set; }
            public string TraceNumber { get; set; }
            public string BatchNumber { get; set; }
            public string SequenceNumber { get; set; }
            public string PinStatus { get; set; }
        }

        /// <summary>
        /// Carries the id of the transaction to check. It derives from ServiceRspBase, so it also
        /// has an Exception property.
        /// </summary>
        public class VerifyTransaction : ServiceRspBase
        {
            public string TransactionID { get; set; }
        }

        /// <summary>
        /// Values: InProgress 0, Success 1, Canceled 2, Rejected 3, Failed 4.
        /// </summary>
        public enum enm_TransactionStatus { InProgress = 0, Success, Canceled, Rejected, Failed }
        /// <summary>
        /// Explicit values 1, 2 and 4, without a Flags attribute.
        /// </summary>
        public enum enm_TransactionType { Sale = 1, Void = 2, CloseBatch = 4 }
    }
}
