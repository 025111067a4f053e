/*
 * Gives the customer food menu page a parameterless constructor that only builds the controls
 * declared in its XAML.
 */
using GARVETRA.Connector.Models;
using GARVETRA.Helpers;
using GARVETRA.UI.CustomerPages.TableSelection;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.CustomerPages.FoodMenu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerFoodMenuPage : ContentPage, IDisposable
    {
        public CustomerFoodMenuPage()
        {
            // Named XAML elements stay null until this call creates them.
            InitializeComponent();
        }
    }
}
