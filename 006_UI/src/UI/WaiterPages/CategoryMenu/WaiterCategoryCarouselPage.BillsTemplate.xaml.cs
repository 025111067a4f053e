/*
 * Builds, in code, the bills list shown on the waiter carousel page. A one-row grid hosts an
 * SfListView whose items are bound to the Bills of the carousel's binding context, with each item
 * drawn by LoadBillItemTemplate.
 */
using System;
using GARVETRA.Controls.Zalvono_CarouselPage;
using GARVETRA.Models.Data;
using GARVETRA.Models.Enums;
using GARVETRA.ViewModels;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace GARVETRA.UI.WaiterPages.CategoryMenu
{
    public partial class WaiterCategoryCarouselPage : Zalvono_CarouselPage, IDisposable
    {
        #region Templates

        // BILLS LIST TEMPLATE
        private View LoadBillsTemplate()
        {
            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var listView = new SfListView
            {
                StyleId = "fro_ListView_Bills",
                VerticalOptions = LayoutOptions.Center,
                ItemSpacing = new Thickness(5)
            };

            // The grid gets its own name scope so the list view, which is created in code rather
            // than XAML, can be looked up under the same name as its StyleId.
            var nameScope = new NameScope();
            NameScope.SetNameScope(grid, nameScope);
            nameScope.RegisterName("fro_ListView_Bills", listView);

            Grid.SetRow(listView, 0);

            // BILLS OF THE CAROUSEL'S BINDING CONTEXT
            listView.SetBinding(SfListView.ItemsSourceProperty,
                new Binding("BindingContext.Bills", source: FindByName("WaiterCategoryMenuCarousel")));

            // White background in the light theme, black in the dark theme.
            listView.SetOnAppTheme(VisualElement.BackgroundColorProperty, Color.White, Color.Black);
            listView.SetValue(Layout.PaddingProperty, new Thickness(0, 5, 0, 0));

            // BILL ITEM TEMPLATE
            listView.ItemTemplate = new DataTemplate(LoadBillItemTemplate);

            grid.Children.Add(listView);
            return grid;
        }

        #endregion
    }
}
