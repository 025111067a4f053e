/*
 * Supplies the food menu search page's view model through a static property.
 */
using GARVETRA.UI.WaiterViewModels.FoodMenu;
using System;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.WaiterPages.FoodMenu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WaiterFoodMenuSearchPage : ContentPage, IDisposable
    {
        /// <summary>
        /// Each read runs SetupViewModel again, so two reads return two separate view model
        /// instances rather than a shared one.
        /// </summary>
        public static WaiterFoodMenuSearchViewModel V => SetupViewModel();

        private static WaiterFoodMenuSearchViewModel SetupViewModel()
        {
            return new WaiterFoodMenuSearchViewModel();
        }

    }
}
