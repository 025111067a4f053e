/*
 * Stands in for an external payment terminal: it shows a transaction on screen and lets the user
 * pick its outcome. A caller passes a request to GetRequestTransactionRespAsync and awaits the
 * returned task. The done, cancel and fail commands then complete that task with a response whose
 * status and exception describe the outcome. Only the first completion of a request counts, and a
 * new request cancels the task of any request still pending.
 */
using GARVETRA.AppEngine;
using GARVETRA.Interfaces.PaymentTerminal;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace GARVETRA.UI.WaiterViewModels.Bill
{
    /// <summary>
    /// ViewModel zobrazujuci uzivatelske rozhranie pre externu platobny terminal.
    /// </summary>
    class MockPaymentTerminalViewModel : BaseViewModel
    {
        /// <summary>
        /// Zdroj sledovania sprav.
        /// </summary>
        private static readonly string TAG = typeof(MockPaymentTerminalViewModel).Name;

        /// <summary>
        /// Trace source named after the class that records all levels; PaymendDoneAsync logs its
        /// errors here.
        /// </summary>
        private readonly TraceSource Log = AppEngine.AppEngine.CreateTraceSource(TAG, SourceLevels.All);

        /// <summary>
        /// Datova struktura pre poziadavku od lukulu.
        /// </summary>
        private IPaymentTerminal.RequestTransactionReq TransactionRequest;

        /// <summary>
        /// Instancia IPaymentTerminal.RequestTransactionResp prichadzajuca od terminalu.
        /// </summary>
        private IPaymentTerminal.RequestTransactionResp TransactionResponse = new IPaymentTerminal.RequestTransactionResp();

        /// <summary>
        /// Completed once per request by one of the three commands, and replaced on each new
        /// request.
        /// </summary>
        private TaskCompletionSource<IPaymentTerminal.RequestTransactionResp> TaskCompletionResponse;

        /// <summary>
        /// Backing fields of the request details the page binds to.
        /// </summary>
        private string transactionId;
        private decimal amount;
        private decimal amountTip;
        private string currency;

        public IAsyncCommand PaymendDoneCommand { get; }
        public ICommand PaymentCancelCommand { get; }
        public ICommand PaymentFailCommand { get; }


        public MockPaymentTerminalViewModel(AppEngine.AppEngine u_AppEngine) : base(u_AppEngine, TAG)
        {
            // Created up front so that PaymentCancel or PaymentFail, if invoked before any
            // request, find a non-null source.
            TaskCompletionResponse = new TaskCompletionSource<IPaymentTerminal.RequestTransactionResp>();
            // The can-execute delegate always returns true, so the button is never disabled by
            // this command.
            PaymendDoneCommand = CommandFactory.Create(PaymendDoneAsync, () => true);
            PaymentCancelCommand = new Command(PaymentCancel);
            PaymentFailCommand = new Command(PaymentFail);


        }

        /// <summary>
        /// Vrati RequestTransactionResp pri dokonceni platby.
        /// </summary>
        public Task<IPaymentTerminal.RequestTransactionResp> GetRequestTransactionRespAsync(IPaymentTerminal.RequestTransactionReq u_TransactionRequest)
        {
            TransactionId = u_TransactionRequest.TransactionID;
            Amount = u_TransactionRequest.Amount;
            AmountTip = u_TransactionRequest.AmountTip;
            Currency = u_TransactionRequest.Currency;

            // The previous request's task is cancelled, so a caller still awaiting it gets a
            // cancellation rather than a response.
            TaskCompletionResponse?.TrySetCanceled();
            TaskCompletionResponse = new TaskCompletionSource<IPaymentTerminal.RequestTransactionResp>();
            TransactionRequest = u_TransactionRequest;

            // One response instance is reused for every request and only these fields are
            // overwritten here; status, exception and Created are set later by the commands.
            TransactionResponse.TerminalId = "<Terminal DEMO>";
            TransactionResponse.TransactionId = u_TransactionRequest.TransactionID;
            TransactionResponse.Amount = u_TransactionRequest.Amount;
            TransactionResponse.AmountTip = u_TransactionRequest.AmountTip;
            TransactionResponse.Currency = u_TransactionRequest.Currency;
            return TaskCompletionResponse.Task;
        }

        /// <summary>
        /// Simuluje uspesne dokoncenie platby.
        /// </summary>
        public async Task PaymendDoneAsync()
        {
            try
            {
                // The one-second delay simulates terminal processing. If Cancel or Fail completes
                // the task during it, the TrySetResult below is ignored.
                await Task.Delay(1000);
                TransactionResponse.TransactionStatus = IPaymentTerminal.enm_TransactionStatus.Success;
                TransactionResponse.Exception = null;
                TransactionResponse.Created = DateTime.Now;
            }
            catch (Exception myE)
            {
                TransactionResponse.TransactionStatus = IPaymentTerminal.enm_TransactionStatus.Rejected;
                TransactionResponse.Exception = new Exception("Počas platby nastala chyba.", myE);
                Log.TraceEvent(TraceEventType.Error, 0, "PaymendDoneCommand: {0}", myE.Message);
            }
            finally
            {
                // TrySetResult is used rather than SetResult so that a task already completed does
                // not throw.
                TaskCompletionResponse.TrySetResult(TransactionResponse);
            }

        }

        public void PaymentCancel()
        {
            // Stránka sa zatvára aj po dokončenej platbe (OnDisappearing): výsledok už nemením.
            if (TaskCompletionResponse.Task.IsCompleted) return;
            // A cancel is reported as a result with status Canceled instead of cancelling the
            // task, so the awaiting caller still receives a response object.
            TransactionResponse.TransactionStatus = IPaymentTerminal.enm_TransactionStatus.Canceled;
            TransactionResponse.Exception = new OperationCanceledException("Platba bola prerušená používateľom.");
            TaskCompletionResponse.TrySetResult(TransactionResponse);
        }

        /// <summary>
        /// Reports Rejected with an exception describing insufficient credit; the task result is
        /// taken only if no other outcome completed first.
        /// </summary>
        public void PaymentFail()
        {
            TransactionResponse.TransactionStatus = IPaymentTerminal.enm_TransactionStatus.Rejected;
            TransactionResponse.Exception = new OperationCanceledException("Platba nebola vykonaná. Nedostatočný kredit na karte.");
            TaskCompletionResponse.TrySetResult(TransactionResponse);
        }

        /// <summary>
        /// Transaction identificator.
        /// </summary>
        public string TransactionId
        {
            get => transactionId;
            // SetProperty raises change notification, so the page refreshes when a new request
            // arrives.
            set => SetProperty(ref transactionId, value);
        }
        /// <summary>
        /// Transaction amount.
        /// </summary>
        public decimal Amount
        {
            get => amount;
            set => SetProperty(ref amount, value);
        }
        /// <summary>
        /// Transaction amount for tip.
        /// </summary>
        public decimal AmountTip
        {
            get => amountTip;
            set => SetProperty(ref amountTip, value);
        }
        /// <summary>
        /// Transaction currency.
        /// </summary>
        public string Currency
        {
            get => currency;
            set => SetProperty(ref currency, value);
        }



    }
}
