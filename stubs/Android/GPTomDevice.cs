// Stand-in only: the GP tom app (com.globalpayments.atom) on the stand-in phone, a card terminal. Its NexgoAPIService keeps the transactions that
// apps register and moves each requested one through its states; the host or a test says whether the app is installed and how the next payment ends.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using CN.Nexgo.Smartconnect.Listener;
using CN.Nexgo.Smartconnect.Model;

namespace CN.Nexgo.Smartconnect
{
    public static class GPTomDevice
    {
        public const string PackageName = "com.globalpayments.atom";
        public const string ServiceName = "com.globalpayments.atom.data.external.api.NexgoAPIService";

        /// <summary>How a requested payment ends: the card is accepted, the payment is declined / cancelled on the terminal, or the terminal fails.</summary>
        public enum enm_Outcome { Completed, Cancelled, Error }

        /// <summary>Whether the GP tom app is installed on the phone (BindService to its service fails when not).</summary>
        public static bool IsInstalled { get; set; } = true;

        /// <summary>How the next requested payment ends; back to Completed once a payment has taken it.</summary>
        public static enm_Outcome NextOutcome { get; set; } = enm_Outcome.Completed;

        /// <summary>The terminal's own settings, reported with each transaction.</summary>
        public static string TerminalId { get; set; } = "GPTOM001";
        public static string MerchantId { get; set; } = "000000000001";
        public static string CurrencyCode { get; set; } = "978";

        /// <summary>Delay before a listener is called back, and how long the customer takes to pay at the terminal.</summary>
        public static int CallbackDelayMs { get; set; } = 20;
        public static int PaymentDurationMs { get; set; } = 1000;

        static readonly NexgoAPIService lc_Service = new NexgoAPIService();

        internal static IBinder OnBind(ComponentName u_Component)
        {
            return IsInstalled && u_Component.PackageName == PackageName && u_Component.ClassName == ServiceName ? lc_Service : null;
        }
    }

    sealed class NexgoAPIService : SmartconnectServiceStub
    {
        // transaction states and result codes of the SmartConnect API
        const int CREATED = 1, INIT_ERROR = 3, IN_PROGRESS = 5, COMPLETED = 6, CANCELLED = 7, ERROR = 8;
        const int ECR_SUCCESS = 0, ECR_FAILED = -1, ECR_TRANSACTION_NOT_FOUND = -3, ECR_TRANSACTION_DECLINE = -4, ECR_PARAMETER_INVALID = -6, ECR_WRONG_STATUS = -9;
        const int BATCH_NUMBER = 1;

        sealed class cls_Transaction
        {
            public string Id, ClientId, ApprovedCode, ResponseMessage;
            public int Type, State, Sequence;
            public int? Result;
            public long Amount, TipAmount;
            public DateTime Created, Updated;
        }

        readonly object lc_Lock = new object();
        readonly Dictionary<string, cls_Transaction> lc_Transactions = new Dictionary<string, cls_Transaction>();
        cls_Transaction lc_Last;
        int lc_Sequence;

        static void z_CallBack(int u_DelayMs, Action u_Action)
        {
            Task.Run(async () =>
            {
                await Task.Delay(u_DelayMs);
                u_Action();
            });
        }

        static JsonObject z_Parse(string u_Json)
        {
            try
            {
                return JsonNode.Parse(u_Json) as JsonObject;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public override void Setup(int mode, SetupParamsEntity p, SetupResultListenerStub l)
        {
            var lc_Result = p == null ? ECR_PARAMETER_INVALID : ECR_SUCCESS;
            z_CallBack(GPTomDevice.CallbackDelayMs, () => l.OnSetupResult(lc_Result));
        }

        public override void TransactionRegisterV2(string json, TransactionRegisterListenerStub l)
        {
            var lc_Request = z_Parse(json);
            var lc_Response = new JsonObject();
            if (lc_Request == null)
            {
                lc_Response["resultCode"] = ECR_PARAMETER_INVALID;
                lc_Response["responseMessage"] = "Invalid request.";
            }
            else
            {
                var lc_Transaction = new cls_Transaction()
                {
                    Id = Guid.NewGuid().ToString(),
                    ClientId = (string)lc_Request["clientID"],
                    State = CREATED,
                    Created = DateTime.Now,
                };
                lc_Transaction.Updated = lc_Transaction.Created;
                lock (lc_Lock)
                {
                    lc_Transactions[lc_Transaction.Id] = lc_Transaction;
                    lc_Last = lc_Transaction;
                }
                lc_Response["transactionId"] = lc_Transaction.Id;
                lc_Response["clientID"] = lc_Transaction.ClientId;
                lc_Response["resultCode"] = ECR_SUCCESS;
            }
            var lc_Json = lc_Response.ToJsonString();
            z_CallBack(GPTomDevice.CallbackDelayMs, () => l.OnRegisterV2Result(lc_Json));
        }

        public override void TransactionRequestV2(string json, TransactionResultListenerStub l)
        {
            var lc_Request = z_Parse(json);
            string lc_Id = null;
            long lc_Amount = 0, lc_Tip = 0;
            int lc_Type = 0;
            try
            {
                lc_Id = (string)lc_Request?["transactionID"];
                lc_Amount = (long?)lc_Request?["amount"] ?? 0;
                lc_Tip = (long?)lc_Request?["tipAmount"] ?? 0;
                lc_Type = (int?)lc_Request?["transactionType"] ?? 0;
            }
            catch (Exception)
            {
                lc_Request = null;
            }

            cls_Transaction lc_Transaction;
            int? lc_Rejected = null;
            GPTomDevice.enm_Outcome lc_Outcome = GPTomDevice.enm_Outcome.Completed;
            lock (lc_Lock)
            {
                lc_Transactions.TryGetValue(lc_Id ?? string.Empty, out lc_Transaction);
                if (lc_Transaction == null)
                {
                    lc_Rejected = ECR_TRANSACTION_NOT_FOUND;
                }
                else if (lc_Transaction.State != CREATED)
                {
                    lc_Rejected = ECR_WRONG_STATUS;
                }
                else
                {
                    lc_Transaction.Type = lc_Type;
                    lc_Transaction.Amount = lc_Amount;
                    lc_Transaction.TipAmount = lc_Tip;
                    lc_Transaction.Updated = DateTime.Now;
                    if (lc_Request == null || lc_Amount <= 0 || lc_Tip < 0)
                    {
                        lc_Rejected = ECR_PARAMETER_INVALID;
                        lc_Transaction.State = INIT_ERROR;
                        lc_Transaction.Result = ECR_PARAMETER_INVALID;
                        lc_Transaction.ResponseMessage = "Invalid amount.";
                    }
                    else
                    {
                        lc_Transaction.State = IN_PROGRESS;
                        lc_Transaction.Sequence = ++lc_Sequence;
                        lc_Outcome = GPTomDevice.NextOutcome;
                        GPTomDevice.NextOutcome = GPTomDevice.enm_Outcome.Completed;
                    }
                }
            }

            if (lc_Rejected != null)
            {
                var lc_Response = new JsonObject() { ["transactionID"] = lc_Id, ["result"] = lc_Rejected };
                var lc_Json = lc_Response.ToJsonString();
                z_CallBack(GPTomDevice.CallbackDelayMs, () => l.OnTransactionV2Result(lc_Json));
                return;
            }

            // The payment ends after PaymentDurationMs with whatever outcome the host set in
            // NextOutcome, and an approved one gets its six-digit sequence number as the approval
            // code (the third payment gets 000003). No card is read here, unlike a real terminal,
            // where the customer's card and the card's issuer decide the outcome and the approval
            // code.
            z_CallBack(GPTomDevice.PaymentDurationMs, () =>
            {
                lock (lc_Lock)
                {
                    lc_Transaction.Updated = DateTime.Now;
                    switch (lc_Outcome)
                    {
                        case GPTomDevice.enm_Outcome.Completed:
                            lc_Transaction.State = COMPLETED;
                            lc_Transaction.Result = ECR_SUCCESS;
                            lc_Transaction.ApprovedCode = lc_Transaction.Sequence.ToString("D6");
                            lc_Transaction.ResponseMessage = "APPROVED";
                            break;
                        case GPTomDevice.enm_Outcome.Cancelled:
                            lc_Transaction.State = CANCELLED;
                            lc_Transaction.Result = ECR_TRANSACTION_DECLINE;
                            lc_Transaction.ResponseMessage = "DECLINED";
                            break;
                        default:
                            lc_Transaction.State = ERROR;
                            lc_Transaction.Result = ECR_FAILED;
                            lc_Transaction.ResponseMessage = "ERROR";
                            break;
                    }
                }
                var lc_Entity = z_Entity(lc_Transaction, lc_Transaction.Id);
                var lc_Response = new JsonObject()
                {
                    ["transactionID"] = lc_Entity.TrasanctionID,
                    ["externalTransactionID"] = lc_Entity.ExternalTransactionID,
                    ["transactionType"] = lc_Entity.TransacitonType,
                    ["result"] = lc_Entity.Result,
                    ["responseMessage"] = lc_Entity.ResponseMessage,
                    ["amount"] = lc_Transaction.Amount,
                    ["tipAmount"] = lc_Transaction.TipAmount,
                    ["currencyCode"] = int.Parse(lc_Entity.CurrencyCode, CultureInfo.InvariantCulture),
                    ["approvedCode"] = lc_Entity.ApprovedCode,
                    ["date"] = lc_Entity.Date,
                    ["time"] = lc_Entity.Time,
                    ["terminalID"] = lc_Entity.TerminalID,
                    ["merchantID"] = lc_Entity.MerchantID,
                    ["batchNumber"] = lc_Entity.BatchNumber,
                    ["receiptNumber"] = lc_Entity.ReceiptNumber,
                    ["sequenceNumber"] = lc_Entity.SequenceNumber,
                    ["traceNumber"] = lc_Entity.TraceNumber,
                    ["referenceNumber"] = lc_Entity.ReferenceNumber,
                };
                l.OnTransactionV2Result(lc_Response.ToJsonString());
            });
        }

        public override void StateRequest(string id, StateResultListenerStub l)
        {
            var lc_Response = new JsonObject() { ["transactionId"] = id };
            lock (lc_Lock)
            {
                if (!lc_Transactions.TryGetValue(id ?? string.Empty, out var lc_Transaction))
                {
                    lc_Response["isRepeatable"] = false;
                    lc_Response["resultCode"] = ECR_TRANSACTION_NOT_FOUND;
                }
                else
                {
                    lc_Response["isRepeatable"] = lc_Transaction.State == CREATED || lc_Transaction.State == IN_PROGRESS;
                    lc_Response["state"] = lc_Transaction.State;
                    if (lc_Transaction.Result != null)
                    {
                        lc_Response["resultCode"] = lc_Transaction.Result;
                    }
                    lc_Response["created"] = lc_Transaction.Created;
                    lc_Response["updated"] = lc_Transaction.Updated;
                }
            }
            var lc_Json = lc_Response.ToJsonString();
            z_CallBack(GPTomDevice.CallbackDelayMs, () => l.OnStateResult(lc_Json));
        }

        public override void TransactionInquire(string id, InquireResultListenerStub l)
        {
            InquireResultEntity lc_Entity;
            lock (lc_Lock)
            {
                cls_Transaction lc_Transaction;
                if (string.IsNullOrEmpty(id))
                {
                    lc_Transaction = lc_Last;
                }
                else
                {
                    lc_Transactions.TryGetValue(id, out lc_Transaction);
                }
                lc_Entity = z_Entity(lc_Transaction, id);
            }
            z_CallBack(GPTomDevice.CallbackDelayMs, () => l.OnInquireResult(lc_Entity));
        }

        /// <summary>The terminal's record of a transaction (or of a missing one: only the terminal's own data and the result).</summary>
        static InquireResultEntity z_Entity(cls_Transaction u_Transaction, string u_Id)
        {
            var lc_Entity = new InquireResultEntity()
            {
                TrasanctionID = u_Id,
                TerminalID = GPTomDevice.TerminalId,
                MerchantID = GPTomDevice.MerchantId,
                CurrencyCode = GPTomDevice.CurrencyCode,
                Result = ECR_TRANSACTION_NOT_FOUND,
            };
            if (u_Transaction == null)
            {
                return lc_Entity;
            }

            var lc_Sequence = u_Transaction.Sequence == 0 ? null : u_Transaction.Sequence.ToString("D6");
            lc_Entity.TrasanctionID = u_Transaction.Id;
            lc_Entity.ExternalTransactionID = u_Transaction.ClientId;
            lc_Entity.TransacitonType = u_Transaction.Type;
            lc_Entity.Result = u_Transaction.Result ?? ECR_WRONG_STATUS;
            lc_Entity.ResponseMessage = u_Transaction.ResponseMessage;
            lc_Entity.Amount = u_Transaction.Amount.ToString(CultureInfo.InvariantCulture);
            lc_Entity.TipAmount = u_Transaction.TipAmount.ToString(CultureInfo.InvariantCulture);
            lc_Entity.CashbackAmount = "0";
            lc_Entity.ApprovedCode = u_Transaction.ApprovedCode;
            lc_Entity.Date = u_Transaction.Updated.ToString("yyMMdd", CultureInfo.InvariantCulture);
            lc_Entity.Time = u_Transaction.Updated.ToString("HHmmss", CultureInfo.InvariantCulture);
            lc_Entity.BatchNumber = lc_Sequence == null ? null : BATCH_NUMBER.ToString("D6");
            lc_Entity.ReceiptNumber = lc_Sequence;
            lc_Entity.SequenceNumber = lc_Sequence;
            lc_Entity.TraceNumber = lc_Sequence;
            lc_Entity.ReferenceNumber = lc_Sequence == null ? null : u_Transaction.Created.ToString("yyMMdd", CultureInfo.InvariantCulture) + lc_Sequence;
            return lc_Entity;
        }
    }
}
