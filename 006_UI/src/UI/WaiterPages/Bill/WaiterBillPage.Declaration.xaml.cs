using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.WaiterPages.Bill {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WaiterBillPage : ContentPage, IDisposable {
    }
}
