/*
 * Builds a delivery XAML page, watches its binding context for a DeliveryViewModel, and registers
 * the page with the application navigator under a string key.
 */
using Solletia.OBERON.ApplicationContainer;
using GARVETRA.ViewModels;
using Syncfusion.XForms.ComboBox;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.DeliveryPages.Bill
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeliveryPaymentPersonDataPage : ContentPage
    {
        public DeliveryPaymentPersonDataPage()
        {
            // Subscribed before InitializeComponent so that a binding context assigned while the
            // XAML loads also reaches the handler.
            this.BindingContextChanged += DeliveryPaymentPersonDataPage_BindingContextChanged;

            InitializeComponent();

            ApplicationManager.Instance.Navigator.RegisterPage("DeliveryPaymentPersonData", this);
        }

        private void DeliveryPaymentPersonDataPage_BindingContextChanged(object sender, EventArgs e)
        {
            if (this.BindingContext is DeliveryViewModel viewModel)
            {

            }
        }
    }
}
