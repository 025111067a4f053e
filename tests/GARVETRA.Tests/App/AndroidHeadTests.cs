/*
 * Exercises the Android head's platform services through Xamarin.Forms DependencyService, inside
 * one TestPhone session per test. Async calls are finished by pumping the phone until the task
 * completes. Card payments always run connect, then register, then request, and the request reuses
 * the transaction id from registration. GPTomDevice's static NextOutcome and IsInstalled are
 * shared by every test in the collection, so each test that changes them restores them in finally.
 * The toast test records alert texts by subscribing to Toast.Shown.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Widget;
using CN.Nexgo.Smartconnect;
using GARVETRA.Interfaces.Message;
using GARVETRA.Interfaces.PaymentTerminal;
using Solletia.Basic.Exceptions;
using Xamarin.Forms;
using Xunit;

namespace GARVETRA.Tests.App
{
    /// <summary>
    /// The Android head's platform services as MainActivity joins them (registered by their [assembly: Dependency]
    /// attributes and resolved the way the app resolves them): the GP tom card terminal against the stand-in GP tom app, and
    /// the toast.
    /// </summary>
    [Collection(TestPhone.Collection)]
    public class AndroidHeadTests
    {
        /// <summary>Runs the phone until the app's task is done (its continuations come back on the UI queue).</summary>
        static T Wait<T>(TestPhone u_Phone, Task<T> u_Task)
        {
            // The phone is pumped until the task completes, because the task's continuations need
            // the UI queue. Reading Result earlier would block while the task waits for that
            // queue; the limit of 30 and the label only shape the failure.
            u_Phone.WaitFor(() => u_Task.IsCompleted, 30, "the terminal");
            return u_Task.Result;
        }

        /// <summary>The terminal the app takes outside demo mode (cls_PaymentTerminal: DependencyService, a new instance).</summary>
        static IPaymentTerminal Terminal()
        {
            // NewInstance builds a fresh terminal on each call, so connection state from one
            // resolve never carries into another.
            IPaymentTerminal lc_Terminal = DependencyService.Resolve<IPaymentTerminal>(DependencyFetchTarget.NewInstance);
            Assert.NotNull(lc_Terminal);
            // A false IsMOCK proves the registered platform terminal was resolved, not the demo
            // one.
            Assert.False(lc_Terminal.IsMOCK);
            return lc_Terminal;
        }

        /// <summary>Connect, register, request (the terminal polls the state until the payment ends) and the verified result.</summary>
        static IPaymentTerminal.RequestTransactionResp Pay(TestPhone u_Phone, IPaymentTerminal u_Terminal, decimal u_Amount, decimal u_Tip, out IPaymentTerminal.RegisterTransactionResp r_Register)
        {
            IPaymentTerminal.ConnectResp lc_Connect = Wait(u_Phone, u_Terminal.ConnectAsync());
            // The connect exception's message becomes the assertion text, so a failed connect
            // explains itself.
            Assert.True(lc_Connect.IsConnected, lc_Connect.Exception?.Message);
            Assert.Null(lc_Connect.Exception);

            // Registration needs the open connection. Its TransactionId is the key that the
            // request and its response are matched on.
            r_Register = Wait(u_Phone, u_Terminal.RegisterTransactionAsync());
            Assert.Null(r_Register.Exception);
            Assert.False(string.IsNullOrEmpty(r_Register.TransactionId));
            Assert.Equal(GPTomDevice.TerminalId, r_Register.TerminalId);

            // Amount and tip travel as separate fields, so the caller can check that each comes
            // back unchanged.
            return Wait(u_Phone, u_Terminal.RequestTransactionAsync(new IPaymentTerminal.RequestTransactionReq()
            {
                TransactionID = r_Register.TransactionId,
                Amount = u_Amount,
                AmountTip = u_Tip,
                Currency = "EUR",
            }));
        }

        [Fact]
        public void GPTom_CardPayment_AmountAndTipComeBack_Success_DeclinedIsCanceled()
        {
            using (TestPhone lc_Phone = TestPhone.Start())
            {
                IPaymentTerminal lc_Terminal = Terminal();
                try
                {
                    // 12.34 and 1.50 differ, so an amount and tip that came back swapped would
                    // fail the equality checks below.
                    IPaymentTerminal.RequestTransactionResp lc_Paid = Pay(lc_Phone, lc_Terminal, 12.34m, 1.50m, out IPaymentTerminal.RegisterTransactionResp lc_Register);
                    Assert.Null(lc_Paid.Exception);
                    Assert.Equal(IPaymentTerminal.enm_TransactionStatus.Success, lc_Paid.TransactionStatus);
                    Assert.Equal(lc_Register.TransactionId, lc_Paid.TransactionId);
                    Assert.Equal(12.34m, lc_Paid.Amount);
                    Assert.Equal(1.50m, lc_Paid.AmountTip);
                    Assert.Equal(GPTomDevice.TerminalId, lc_Paid.TerminalId);
                    Assert.Equal("Sale", lc_Paid.TransactionType);
                    Assert.Equal("OK", lc_Paid.PinStatus);
                    Assert.False(string.IsNullOrEmpty(lc_Paid.ApprovedCode));
                    // The same terminal instance is disconnected here because the second Pay
                    // connects it again.
                    lc_Terminal.Disconnect();

                    // The customer's card is declined at the terminal: the payment ends cancelled, not approved.
                    GPTomDevice.NextOutcome = GPTomDevice.enm_Outcome.Cancelled;
                    // The out variable is overwritten, so the checks below compare against the
                    // second registration's id.
                    IPaymentTerminal.RequestTransactionResp lc_Declined = Pay(lc_Phone, lc_Terminal, 7.00m, 0m, out lc_Register);
                    Assert.Null(lc_Declined.Exception);
                    Assert.Equal(IPaymentTerminal.enm_TransactionStatus.Canceled, lc_Declined.TransactionStatus);
                    Assert.Equal(lc_Register.TransactionId, lc_Declined.TransactionId);
                    Assert.Equal(7.00m, lc_Declined.Amount);
                    // Without an approval there is no PIN status and no approved code.
                    Assert.Null(lc_Declined.PinStatus);
                    Assert.True(string.IsNullOrEmpty(lc_Declined.ApprovedCode));
                }
                finally
                {
                    // Cleanup runs even after a failed assertion. Completed is restored so later
                    // tests get approved payments again.
                    lc_Terminal.Disconnect();
                    GPTomDevice.NextOutcome = GPTomDevice.enm_Outcome.Completed;
                }
            }
        }

        [Fact]
        public void GPTom_NotInstalled_TerminalDoesNotConnect_EngineSaysWhy()
        {
            using (TestPhone lc_Phone = TestPhone.Start())
            {
                // The flag is switched off before the terminal is resolved and connected, so the
                // connect attempt sees the app as missing.
                GPTomDevice.IsInstalled = false;
                try
                {
                    IPaymentTerminal.ConnectResp lc_Connect = Wait(lc_Phone, Terminal().ConnectAsync());
                    Assert.False(lc_Connect.IsConnected);
                    // The message must name the GP tom app, so the cause reaches the user.
                    Assert.Contains("GP tom", lc_Connect.Exception.Message);

                    // The app's own way (outside demo mode): the engine's payment terminal connects and reports the terminal as unavailable.
                    ZalvonoException lc_Result = Wait(lc_Phone, lc_Phone.Engine.RunTimeData.PaymentTerminal.ConnectAsync());
                    Assert.False(lc_Result.Result);
                    // The engine keeps the terminal's own reason inside its ZalvonoException
                    // message rather than replacing it.
                    Assert.Contains(lc_Connect.Exception.Message, lc_Result.Message);

                    GPTomDevice.IsInstalled = true;
                    // After the app is reported installed again, the same engine terminal
                    // connects, so a failed attempt does not block later ones.
                    lc_Result = Wait(lc_Phone, lc_Phone.Engine.RunTimeData.PaymentTerminal.ConnectAsync());
                    Assert.True(lc_Result.Result, lc_Result.Message);
                    lc_Phone.Engine.RunTimeData.PaymentTerminal.Disconnect();
                }
                finally
                {
                    // Restored here too, in case an assertion fails before the reset above.
                    GPTomDevice.IsInstalled = true;
                }
            }
        }

        [Fact]
        public void Toast_MessageService_ShowsItsText()
        {
            using (TestPhone lc_Phone = TestPhone.Start())
            {
                List<string> lc_Shown = new List<string>();
                Action<string> lc_Screen = lc_Text => lc_Shown.Add(lc_Text);
                // The handler is attached before the alerts so that both texts are captured.
                Toast.Shown += lc_Screen;
                try
                {
                    IMessage lc_Message = DependencyService.Get<IMessage>();
                    Assert.NotNull(lc_Message);
                    lc_Message.LongAlert("Side dish not found.");
                    lc_Message.ShortAlert("Online again.");
                    // Long and short alerts reach the same event, in call order.
                    Assert.Equal(new[] { "Side dish not found.", "Online again." }, lc_Shown);
                }
                finally
                {
                    // Detaching the handler keeps later tests' toasts out of this list.
                    Toast.Shown -= lc_Screen;
                }
            }
        }
    }
}
