/*
 * Builds a content page from its compiled XAML layout and hides the navigation bar above it.
 */
using System;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.WaiterPages.FoodMenu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WaiterFoodMenuSearchPage : ContentPage, IDisposable
    {
        public WaiterFoodMenuSearchPage()
        {
            InitializeComponent();
            // This attached property only takes effect when the page is shown inside a
            // NavigationPage.
            this.SetValue(NavigationPage.HasNavigationBarProperty, false);
        }
    }
}
