/*
 * Keeps a waiting page open while a bank payment for the current open bill is pending. It polls
 * the bill until the bill reports success or error, or until the user cancels.
 * BankPaymentTestResult runs the polling loop on the thread pool. CancelAsync sets IsCanceled,
 * which the loop checks before each poll, and both paths close the page through BackCommand. When
 * polling ends, PageTaskFinished is completed with true unless cancel was requested, so a caller
 * can await the page's outcome.
 */
using Solletia.Basic.Exceptions;
using Solletia.OBERON.Stock;
using Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen;
using GARVETRA.AppEngine;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.CommunityToolkit.ObjectModel;

namespace GARVETRA.UI.WaiterViewModels.Bill
{
    public class PaymentAwaitViewModel : BaseViewModel, IDisposable
    {
        #region CONNCTS, VARS, PROPS, ...
        private const string CONST_ClassName = "PaymentAwaitViewModel";
        #region Commands

        private IAsyncCommand _CancelCommand;
        public IAsyncCommand CancelCommand { get => _CancelCommand; private set => SetProperty(ref _CancelCommand, value); }

        private System.Windows.Input.ICommand _BackCommand;
        public System.Windows.Input.ICommand BackCommand { get => _BackCommand; private set => SetProperty(ref _BackCommand, value); }

        #endregion

        private Xamarin.Forms.ContentPage _Page;

        #region Props
        /// <summary>
        /// Public flag written by CancelAsync and read by the polling loop; nothing in this class
        /// sets it back to false.
        /// </summary>
        public bool IsCanceled = false;
        private cls_BillOpen prp_BillOpen;
        private TaskCompletionSource<bool> _PageTaskFinished;
        private bool disposedValue;

        #endregion

        #endregion


        #region Constructors, Init, ...
        public PaymentAwaitViewModel(Xamarin.Forms.ContentPage u_Page, AppEngine.AppEngine u_AppEngine) :
            base(u_AppEngine, CONST_ClassName)
        {
            try
            {

                #region  Props, ...

                // The open bill is taken from runtime data once; this class does not reassign it
                // while polling.
                prp_BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;
                _Page = u_Page;
                InitializeCommands();
                // Created before polling starts so that the finally block in BankPaymentTestResult
                // has a source to complete.
                PageTaskFinished = new TaskCompletionSource<bool>();
                #endregion

            }
            catch (Exception myE)
            {
                _AppEngine.TrackError(myE, System.Diagnostics.TraceEventType.Error, 3, CONST_ClassName + " PaymentAwaitViewModel - Constructor: " + myE.Message + ".", true);
            }
        }
        #endregion

        #region Proporties
        public cls_BillOpen BillOpen
        {
            get => prp_BillOpen;
            set
            {
                if ((prp_BillOpen == value) == true)
                    return;

                prp_BillOpen = value;
                OnPropertyChanged("BillOpen");
            }
        }

        public TaskCompletionSource<bool> PageTaskFinished
        {
            get => _PageTaskFinished;
            set
            {
                if (Equals(PageTaskFinished, value))
                    return;

                _PageTaskFinished = value;
                OnPropertyChanged("PageTaskFinished");
            }
        }
        #endregion

        private void InitializeCommands()
        {
            CancelCommand = CommandFactory.Create(CancelAsync);
            BackCommand = new Command(async () => { await _Page.Navigation.PopAsync(); });
        }

        /// <summary>
        /// The flag is set before navigation is queued, so the polling loop stops at its next
        /// check. The page pop is queued to the main thread and not awaited.
        /// </summary>
        public async Task CancelAsync()
        {
            try
            {
                IsCanceled = true;

                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Task.Delay(0);
                    BackCommand.Execute(null);
                });

                await Task.Delay(0);
            }
            catch (Exception myE)
            {
                _AppEngine.TrackError(myE, System.Diagnostics.TraceEventType.Error, 3, CONST_ClassName + " - Cancel: " + myE.Message + ".", true);
            }
        }

        /// <summary>
        /// The first refresh comes after 3 s and later ones every 2.5 s, so polls fall at about 3
        /// s, 5.5 s and 8 s, plus the time each refresh takes. A refresh that fails with any error
        /// number other than 10 is simply retried in the next round.
        /// </summary>
        public Task<ZalvonoException> BankPaymentTestResult() => Task.Run(async () =>
        {
            ZalvonoException myEx = ZalvonoException.GetDefault();

            try
            {
                await Task.Delay(3000);

                while (true)
                {
                    if (IsCanceled == true)
                        break;

                    myEx = await _AppEngine.RunTimeData.BillFeatures.BillRefreshAsync(true);

                    // Error number 10 ends polling the same way as a cancel, so the final result
                    // is false.
                    if (myEx.ErrNumber == 10)
                    {
                        await CancelAsync();
                        break;
                    }
                    if (myEx.Result == true)
                    {
                        // Only Error and Success end the loop; any other transaction state keeps
                        // it polling.
                        if (_AppEngine.RunTimeData.BillFeatures.BillOpen.PaymentInfo_TransactionState == Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen.BillOpen.enm_PaymentInfo_TransactionState.Error)
                        {
                            await CancelAsync();
                            break;
                        }
                        else if (_AppEngine.RunTimeData.BillFeatures.BillOpen.PaymentInfo_TransactionState == Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen.BillOpen.enm_PaymentInfo_TransactionState.Success)
                        {
                            // Success closes the page without setting IsCanceled, so the result
                            // stays true.
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await Task.Delay(0);
                                BackCommand.Execute(null);
                            });
                            break;
                        }

                    }

                    await Task.Delay(2500);
                }

                // The result is overwritten to report whether polling ended without a cancel,
                // replacing the refresh's own result.
                myEx.Result = IsCanceled == false;
            }
            catch (Exception myE)
            {
                _AppEngine.TrackError(myE, System.Diagnostics.TraceEventType.Error, 2, "PaymentAwaitViewModel - BankPaymentTestResult error: " + myE.Message + ".", true);
                // After an exception the returned error carries the message, while
                // PageTaskFinished below still depends only on IsCanceled.
                myEx = ZalvonoException.Get("BankPaymentTestResult error: " + myE.Message + ".", 0, ZalvonoException.enm_ExceptionTypes.SpecializedException);
            }
            finally
            {
                // TrySetResult keeps the first result if the source was already completed.
                if (IsCanceled == true)
                    PageTaskFinished.TrySetResult(false);
                else
                    PageTaskFinished.TrySetResult(true);
            }

            return myEx;
        });

        #region IDisposable Support
        /// <summary>
        /// Runs its body only once, because disposedValue turns later calls into no-ops; when
        /// disposing, it clears the BillOpen reference, which raises a property change.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                try
                {
                    if (disposing)
                    {
                        BillOpen = null;
                    }
                }
                catch (Exception myE)
                {
                    _AppEngine.TrackError(myE, System.Diagnostics.TraceEventType.Error, 3, CONST_ClassName + " - Dispose: " + myE.Message + ".", true);
                }

                disposedValue = true;
            }
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
