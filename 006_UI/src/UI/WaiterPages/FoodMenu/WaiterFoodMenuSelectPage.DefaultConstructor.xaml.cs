/*
 * Parameterless constructor for a partial content page: it builds the page's XAML-defined content,
 * then hides the navigation bar.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.WaiterPages.FoodMenu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WaiterFoodMenuSelectPage : ContentPage, IDisposable
    {
        public WaiterFoodMenuSelectPage ()
        {
            InitializeComponent();

            // This only has a visible effect when the page is hosted inside a NavigationPage.
            NavigationPage.SetHasNavigationBar(this, false);
        }
    }
}
