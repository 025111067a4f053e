using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GARVETRA.Basic;
using GARVETRA.Code;
using Syncfusion.XForms.PopupLayout;
using Solletia.ApplicationEnvironment;

namespace GARVETRA.UI.WaiterPages.FoodMenu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WaiterFoodMenuSelectPage : ContentPage, IDisposable
    {
    }
}
