/*
 * Builds a list view for one food menu category: the number of columns depends on the device type,
 * the rows are bound to an "Items" property of the inherited binding context, and each row is
 * drawn with LoadFoodItemView.
 */
using Solletia.Basic;
using Solletia.Basic.Resourcing;
using GARVETRA.Common.Helpers;
using GARVETRA.Common.Services;
using GARVETRA.Helpers.Language;
using GARVETRA.ViewModels;

using Syncfusion.ListView.XForms;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.CustomerPages.FoodMenu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerFoodMenuPage : ContentPage, IDisposable
    {
        public CustomerFoodMenuPage()
        {
            InitializeComponent();
        }

        private object LoadCategoryItemsView()
        {
            GridLayout layoutManager = null;
            // Phones get one column and tablets get two; on any other idiom, such as desktop,
            // layoutManager stays null.
            if (Device.Idiom == TargetIdiom.Phone)
            {
                layoutManager = new GridLayout { SpanCount = 1 };
            }
            else if (Device.Idiom == TargetIdiom.Tablet)
            {
                layoutManager = new GridLayout { SpanCount = 2 };
            }

            var itemsListView = new SfListView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                SelectionMode = SelectionMode.Multiple,
                AutoFitMode = AutoFitMode.DynamicHeight,
                IsScrollBarVisible = true,
                LayoutManager = layoutManager,
                ItemTemplate = new DataTemplate(LoadFoodItemView)
            };

            // No BindingContext is set here, so "Items" resolves against whatever context the view
            // inherits once placed on the page.
            itemsListView.SetBinding(SfListView.ItemsSourceProperty, "Items");
            // The background is light grey in the light theme and black in the dark theme.
            itemsListView.SetAppThemeColor(VisualElement.BackgroundColorProperty, Color.FromHex("#d9d9d9"), Color.Black);

            return itemsListView;
        }
    }
}
