/*
 * Simulates a card payment terminal for demos and tests. Connection is one bit in State, waits are
 * random, and TestModes flags force a failure at each stage. ConnectAsync sets the bit, and
 * RegisterTransactionAsync hands out a fresh GUID as the id. RequestTransactionAsync shows a
 * MockPaymentTerminalPage modally and returns what that page produces. VerifyTransactionAsync
 * applies only the PaymentFailed mode. Failures are reported through the response's Exception,
 * except for null arguments, which throw.
 */
using GARVETRA.AppEngine;
using GARVETRA.UI.WaiterPages.Bill;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using static GARVETRA.Interfaces.PaymentTerminal.IPaymentTerminal;

namespace GARVETRA.Interfaces.PaymentTerminal
{
    public class PaymentTerminal_Mock : IPaymentTerminal
    {
        private static readonly string TAG = typeof(PaymentTerminal_Mock).Name;
        private readonly TraceSource Log = AppEngine.AppEngine.CreateTraceSource(TAG, SourceLevels.All);
        private enm_State State;
        /// <summary>
        /// Created on the first RequestTransactionAsync and reused for every later request.
        /// </summary>
        private MockPaymentTerminalPage lc_MockPaymentTerminalPage;
        private readonly AppEngine.AppEngine appEngine;

        /// <summary>
        /// Reported as TerminalId by RegisterTransactionAsync.
        /// </summary>
        private const string CONST_TerminalId = "<Terminal GARVETRA DEMO>";

        /// <summary>
        /// The flags combine. For example, BindFail | RequestFail = 5 makes both ConnectAsync and
        /// RequestTransactionAsync fail, and Success (0) forces no failure.
        /// </summary>
        [Flags]
        public enum enm_TestModes
        {
            Success = 0,
            BindFail = 1,
            RegisterFail = 2,
            RequestFail = 4,
            PaymentFailed = 8,
        }
        /// <summary>
        /// This is a public field, so it can change between calls; each method reads it at the
        /// moment of its check.
        /// </summary>
        public enm_TestModes TestModes = enm_TestModes.Success;

        /// <summary>
        /// Only bit 0 exists. ConnectAsync sets it and Disconnect clears it.
        /// </summary>
        [Flags]
        private enum enm_State : Int32
        {
            IsConnected = 1 << 0
        }

        public PaymentTerminal_Mock(AppEngine.AppEngine appEngine)
        {
            this.appEngine = appEngine;
        }

        public bool IsMOCK { get => true; }

        public async Task<ConnectResp> ConnectAsync()
        {
            ConnectResp m_BindServiceResp = new ConnectResp() { IsConnected = false };
            try
            {


                // Connecting again is not treated as an error: IsConnected is true, but Exception
                // holds a WarningException, so a check on Exception alone sees a problem.
                if (State.HasFlag(enm_State.IsConnected))
                {
                    m_BindServiceResp.IsConnected = true;
                    m_BindServiceResp.Exception = new WarningException($"Služba '{TAG}' už je nabindovaná.");
                    return m_BindServiceResp;
                }

                // The upper bound of Random.Next is exclusive, so the wait is 1 to 4 whole
                // seconds.
                await Task.Delay(TimeSpan.FromSeconds(new Random().Next(1, 5)));

                if ((TestModes & enm_TestModes.BindFail) == enm_TestModes.BindFail)
                {
                    m_BindServiceResp.IsConnected = false;
                    m_BindServiceResp.Exception = new Exception($"Službu '{TAG}' sa nepodarilo načítať. Overte či je služba nainštalovaná vo vašom zariadení.");
                    return m_BindServiceResp;
                }

                // The bit is set only after the BindFail check, so a forced bind failure leaves
                // the terminal disconnected and later requests are rejected.
                State |= enm_State.IsConnected;

                m_BindServiceResp.IsConnected = true;
                // A null Exception marks success, replacing the non-null default from
                // ServiceRspBase.
                m_BindServiceResp.Exception = null;
                return m_BindServiceResp;
            }
            catch (Exception e)
            {
                m_BindServiceResp.Exception = new Exception($"Chyba počas bindovania služby '{TAG}'.", e);
                return m_BindServiceResp;
            }
        }

        public void Disconnect()
        {
            // Clears only the connected bit; the cached mock page is kept.
            State &= ~enm_State.IsConnected;
        }

        public async Task<RegisterTransactionResp> RegisterTransactionAsync()
        {
            RegisterTransactionResp m_RegisterTransactionResp = new RegisterTransactionResp();
            try
            {
                // Next(1, 2) always returns 1, so this waits exactly one second.
                await Task.Delay(TimeSpan.FromSeconds(new Random().Next(1, 2)));

                // TerminalId and the time are filled in even under RegisterFail; only
                // TransactionId stays null on failure.
                m_RegisterTransactionResp.TerminalId = CONST_TerminalId;
                m_RegisterTransactionResp.TransactionDateTime = DateTime.Now;

                if (!((TestModes & enm_TestModes.RegisterFail) == enm_TestModes.RegisterFail))
                {
                    m_RegisterTransactionResp.TransactionId = Guid.NewGuid().ToString();
                    m_RegisterTransactionResp.Exception = null;
                    return m_RegisterTransactionResp;
                }

                m_RegisterTransactionResp.Exception = new Exception($"Pre platbu kartou cez '{TAG}' sa nepodarilo vytvoriť transakciu.");
                return m_RegisterTransactionResp;
            }
            catch (Exception e)
            {
                m_RegisterTransactionResp.Exception = new Exception($"Chyba počas platby kartou cez '{TAG}'.", e);
                return m_RegisterTransactionResp;
            }
        }

        public async Task<RequestTransactionResp> RequestTransactionAsync(RequestTransactionReq u_TransactionRequest)
        {
            // Thrown before the try, so it reaches the caller instead of becoming the response's
            // Exception.
            if (u_TransactionRequest == null)
            {
                throw new ArgumentNullException(nameof(u_TransactionRequest));
            }

            RequestTransactionResp m_RegisterTransactionResp = new RequestTransactionResp();
            try
            {
                if (lc_MockPaymentTerminalPage == null)
                {
                    lc_MockPaymentTerminalPage = new MockPaymentTerminalPage(appEngine);
                }

                // This is null when TabbedPage is null.
                var m_Navigation = appEngine.GARVETRANavigation.TabbedPage?.Navigation;

                // If either navigation is missing or the terminal is not connected, the request is
                // rejected without showing the page.
                if (m_Navigation != null && State.HasFlag(enm_State.IsConnected))
                {
                    // The push, the wait for the page's result and the pop all run on the main
                    // thread, and the page's response replaces the one built above.
                    m_RegisterTransactionResp = await MainThread.InvokeOnMainThreadAsync(async () =>
                        {
                            await m_Navigation.PushModalAsync(lc_MockPaymentTerminalPage, true);
                            var m_TransactionResp = await lc_MockPaymentTerminalPage.GetRequestTransactionRespAsync(u_TransactionRequest);
                            // The pop happens only while the mock page is still the top modal, so
                            // no other page gets popped.
                            if (m_Navigation.ModalStack.LastOrDefault() == lc_MockPaymentTerminalPage)
                            {
                                await m_Navigation.PopModalAsync(true);
                            }

                            return m_TransactionResp;
                        });
                }
                else
                {
                    m_RegisterTransactionResp.TransactionStatus = enm_TransactionStatus.Rejected;
                    m_RegisterTransactionResp.Exception = new Exception("Platba kartou sa nedá vykonať.");
                }

                // Checked after the page result, so RequestFail overrides even a successful
                // outcome from the page, as well as the rejection message.
                if ((TestModes & enm_TestModes.RequestFail) == enm_TestModes.RequestFail)
                {
                    m_RegisterTransactionResp.TransactionStatus = enm_TransactionStatus.Rejected;
                    m_RegisterTransactionResp.Exception = new Exception($"Platba kartou nebola úspešná. Simulácia neúspešnej platby.");
                }
                return m_RegisterTransactionResp;
            }
            catch (Exception e)
            {
                // This also catches failures thrown inside the main-thread lambda, such as
                // navigation errors.
                m_RegisterTransactionResp.Exception = new Exception($"Chyba počas platby kartou cez '{TAG}'.", e);
                return m_RegisterTransactionResp;
            }
        }

        public async Task<RequestTransactionResp> VerifyTransactionAsync(VerifyTransaction u_VerifyTransaction)
        {
            if (u_VerifyTransaction == null)
            {
                throw new ArgumentNullException(nameof(u_VerifyTransaction));
            }

            // Neither State nor TransactionStatus is touched here, so the status stays InProgress
            // and the outcome is carried only by Exception.
            RequestTransactionResp m_VerifyTransactionResp = new RequestTransactionResp()
            {
                TransactionId = u_VerifyTransaction.TransactionID
            };

            await Task.Delay(TimeSpan.FromSeconds(new Random().Next(1, 5)));

            // PaymentFailed is the only input that decides the result.
            if ((TestModes & enm_TestModes.PaymentFailed) == enm_TestModes.PaymentFailed)
            {
                m_VerifyTransactionResp.Exception = new Exception($"Platba kartou bola neúspešná.");
            }
            else
            {
                m_VerifyTransactionResp.Exception = null;
            }

            return m_VerifyTransactionResp;
        }
    }
}
