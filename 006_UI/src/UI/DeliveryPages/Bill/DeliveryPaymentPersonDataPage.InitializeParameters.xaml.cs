/*
 * Sets up the delivery person-data page: the constructor sets the title, loads the XAML layout,
 * then reads the binding context as person-data input.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Solletia.OBERON.Stock.SpecializedStockArticles;
using GARVETRA.ViewModels;
using Solletia.OBERON.CashRegister.Bill;

namespace GARVETRA.UI.DeliveryPages.Bill
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeliveryPaymentPersonDataPage : ContentPage
    {
        public DeliveryPaymentPersonDataPage()
        {
            Title = "Lieferung - Person(en)Stammdaten";
            
            InitializeComponent();
            // Runs after InitializeComponent, so it sees whatever BindingContext holds once the
            // XAML has loaded.
            InitializeParameters();            
        }

        private void InitializeParameters() {
            // The as-cast gives null when BindingContext is unset or is not a
            // DeliveryPaymentViewModel.
            IPersonDataInput personDataInput = BindingContext as DeliveryPaymentViewModel;
        }
    }
}
