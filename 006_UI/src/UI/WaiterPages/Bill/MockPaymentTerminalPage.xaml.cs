/*
 * A Xamarin.Forms page that stands in for a payment terminal screen. It loads a contactless logo
 * from an embedded resource and binds a view model built from the app engine. Transaction requests
 * pass straight through to that view model, and leaving the page cancels the payment.
 */
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using GARVETRA.Interfaces.PaymentTerminal;

using GARVETRA.UI.WaiterViewModels.Bill;

namespace GARVETRA.UI.WaiterPages.Bill
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MockPaymentTerminalPage : ContentPage
    {
        readonly AppEngine.AppEngine appEngine;

        readonly MockPaymentTerminalViewModel viewModel;

        static readonly string TAG = typeof(MockPaymentTerminalPage).Name;

        public MockPaymentTerminalPage(AppEngine.AppEngine appEngine)
        {
            InitializeComponent();

            // The image stream is opened through a factory, so the resource is read when the image
            // loads, not here.
            btn_ContactlessPayment.Source = ImageSource.FromStream(() => this.GetType().Assembly.GetManifestResourceStream("GARVETRA.Resources.DemoData.ContactlessPaymentLogo.png"));

            this.appEngine = appEngine;
            viewModel = new MockPaymentTerminalViewModel(appEngine);
            BindingContext = viewModel;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // This runs whenever the page leaves the screen, so navigating away counts as a
            // cancelled payment.
            viewModel.PaymentCancel();
        }


        /// <summary>
        /// Callers await the view model's task directly; the page adds no handling of its own.
        /// </summary>
        internal Task<IPaymentTerminal.RequestTransactionResp> GetRequestTransactionRespAsync(IPaymentTerminal.RequestTransactionReq u_TransactionRequest)
        {
            return viewModel.GetRequestTransactionRespAsync(u_TransactionRequest);
        }

    }


}
