/*
 * Gives this ContentPage a parameterless constructor that only builds its compiled XAML layout.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.CustomerPages.Bill
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerPaymentSelectPage : ContentPage, IDisposable
    {
        public CustomerPaymentSelectPage()
        {
            // Without this call the page's XAML-named elements stay null.
            InitializeComponent();
        }
    }
}
