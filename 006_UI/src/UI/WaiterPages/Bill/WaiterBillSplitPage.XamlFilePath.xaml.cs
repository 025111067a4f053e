using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.WaiterPages.Bill
{
    [XamlFilePath("UI\\WaiterPages\\Bill\\WaiterBillISplitPage.xaml")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WaiterBillSplitPage : ContentPage, IDisposable
    {
    }
}
