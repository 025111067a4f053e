// Stands in for the Nexgo SmartConnect AIDL binding (CN.Nexgo.Smartconnect): the service interface, its stub, the listener stubs and the model entities.
using Android.OS;

namespace CN.Nexgo.Smartconnect
{
    public interface ISmartconnectService
    {
        void Setup(int mode, Model.SetupParamsEntity p, Listener.SetupResultListenerStub l);
        void StateRequest(string id, Listener.StateResultListenerStub l);
        void TransactionInquire(string id, Listener.InquireResultListenerStub l);
        void TransactionRegisterV2(string json, Listener.TransactionRegisterListenerStub l);
        void TransactionRequestV2(string json, Listener.TransactionResultListenerStub l);
    }

    public abstract class SmartconnectServiceStub : Binder, ISmartconnectService
    {
        /// <summary>The service behind a binder handed to OnServiceConnected (null when the binder is no SmartConnect service).</summary>
        public static ISmartconnectService AsInterface(IBinder b)
        {
            // This plain cast gives null for any binder that does not implement the interface
            // itself, unlike an AIDL-generated asInterface, which wraps another non-null binder in
            // a proxy to the remote service.
            return b as ISmartconnectService;
        }

        public abstract void Setup(int mode, Model.SetupParamsEntity p, Listener.SetupResultListenerStub l);
        public abstract void StateRequest(string id, Listener.StateResultListenerStub l);
        public abstract void TransactionInquire(string id, Listener.InquireResultListenerStub l);
        public abstract void TransactionRegisterV2(string json, Listener.TransactionRegisterListenerStub l);
        public abstract void TransactionRequestV2(string json, Listener.TransactionResultListenerStub l);
    }
}

namespace CN.Nexgo.Smartconnect.Listener
{
    public abstract class SetupResultListenerStub : Binder
    {
        public abstract void OnSetupResult(int result);
    }

    public abstract class StateResultListenerStub : Binder
    {
        public abstract void OnStateResult(string json);
    }

    public abstract class InquireResultListenerStub : Binder
    {
        public abstract void OnInquireResult(Model.InquireResultEntity e);
    }

    public abstract class TransactionRegisterListenerStub : Binder
    {
        public abstract void OnRegisterResult(Model.RegisterResultEntity e);
        public abstract void OnRegisterV2Result(string json);
    }

    public abstract class TransactionResultListenerStub : Binder
    {
        public abstract void OnTransactionResult(Model.TransactionResultEntity e);
        public abstract void OnTransactionV2Result(string json);
    }
}

namespace CN.Nexgo.Smartconnect.Model
{
    public class SetupParamsEntity : Java.Lang.Object
    {
    }

    /// <summary>The result of the first (non-V2) register call; the V2 calls answer in JSON.</summary>
    public class RegisterResultEntity : Java.Lang.Object
    {
    }

    /// <summary>The result of the first (non-V2) transaction call; the V2 calls answer in JSON.</summary>
    public class TransactionResultEntity : Java.Lang.Object
    {
    }

    public class InquireResultEntity : Java.Lang.Object
    {
        public int Result;
        public int TransacitonType;
        public string Amount;
        public string ApprovedCode;
        public string BatchNumber;
        public string CardDataEntry;
        public string CardIssuer;
        public string CardNumber;
        public string CashbackAmount;
        public string CurrencyCode;
        public string Date;
        public string EmvAid;
        public string EmvAppLable;
        public string ExternalTransactionID;
        public string InvoiceNumber;
        public string MerchantID;
        public string ReceiptNumber;
        public string ReferenceNumber;
        public string ResponseMessage;
        public string SequenceNumber;
        public string TerminalID;
        public string Time;
        public string TipAmount;
        public string TraceNumber;
        public string TrasanctionID;
    }
}
