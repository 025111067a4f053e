/*
 * Builds the payment-selection page around a supplied view model, which serves as its binding
 * context and gets a reference back to this page.
 */
using GARVETRA.ViewModels.Delivery;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.DeliveryPages.Bill
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeliveryPaymentSelectPage : ContentPage
    {
        public DeliveryPaymentSelectViewModel ViewModel { get; }
        public DeliveryPaymentSelectPage(DeliveryPaymentSelectViewModel viewModel)
        {
            InitializeComponent();
            BindingContext = ViewModel = viewModel;
            // Runs after BindingContext is set, so a null view model throws only here, after
            // InitializeComponent.
            viewModel.View = this;
        }
    }
}
