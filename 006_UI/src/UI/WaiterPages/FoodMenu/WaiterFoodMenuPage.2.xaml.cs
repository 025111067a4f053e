using System;
using Xamarin.Forms;

namespace GARVETRA.UI.WaiterPages.FoodMenu
{
    public partial class WaiterFoodMenuPage : ContentPage, IDisposable
    {
    }
}
