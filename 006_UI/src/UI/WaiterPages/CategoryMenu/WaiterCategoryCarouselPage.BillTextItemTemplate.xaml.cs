/*
 * Builds, in code, the display template for one bill text item in the waiter's category carousel.
 * Each item becomes a rounded tile that scales on touch, and its colour, name, amount, cook icon
 * and printer notice are bound to properties of the item. The tap and long-press commands bind to
 * the carousel's BindingContext instead of the item. A gray line under the tile appears according
 * to the item's CourseSeparatorAfter flag. FindStyle supplies the tile style, checking the page
 * resources before the application resources.
 */
using GARVETRA.Globals.EnumGlobalsRestaurant;
using GARVETRA.Globals.Singletons;
using GARVETRA.ModalViews;
using GARVETRA.UI.Stock;
using GARVETRA.UI.WaiterPages.Menu;
using GARVETRA.UI.WaiterPages.Ordering;
using GARVETRA.ViewModel.WaiterPages;
using Syncfusion.XForms.EffectsView;
using System;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.WaiterPages.CategoryMenu
{
    public partial class WaiterCategoryCarouselPage : GARVETRA.Controls.Zalvono_CarouselPage.Zalvono_CarouselPage, IDisposable
    {
        /// <summary>
        /// Each call builds a new element tree. Bindings without an explicit source resolve against
        /// the item that becomes the template's BindingContext.
        /// </summary>
        private View CreateBillTextItemTemplate()
        {
            // Captured once and used as the explicit source of both command bindings, so those
            // paths start at the carousel rather than at the item.
            var carouselReference = this.FindByName("WaiterCategoryMenuCarousel");

            var templateRoot = new ContentView();

            // Row 0 takes the remaining height and holds the tile; row 1 is sized to content and
            // holds the separator.
            var outerGrid = new Grid();
            outerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            outerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            // FindStyle returns null when the key is found in neither resource dictionary, so the
            // tile then gets no style.
            var effectsView = new SfEffectsView
            {
                IsClippedToBounds = true,
                Padding = new Thickness(10, 5, 10, 5),
                CornerRadius = new Thickness(10),
                TouchDownEffects = SfEffects.Scale,
                Style = FindStyle("KeyboardEffectColorTheme")
            };
            effectsView.SetBinding(VisualElement.BackgroundColorProperty, new Binding("ItemColor"));
            // The command comes from the carousel's BindingContext. The "." parameter bindings
            // pass the item itself, so the handler knows which bill line was tapped or
            // long-pressed.
            effectsView.SetBinding(TouchEffect.CommandProperty, new Binding("BindingContext.BillTextItemTouchUpCommand", source: carouselReference));
            effectsView.SetBinding(TouchEffect.CommandParameterProperty, new Binding("."));
            effectsView.SetBinding(TouchEffect.LongPressCommandProperty, new Binding("BindingContext.BillTextItemLongPressCommand", source: carouselReference));
            effectsView.SetBinding(TouchEffect.LongPressCommandParameterProperty, new Binding("."));

            var contentGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // The header row is sized to its labels and the printer notice row gets the remaining
            // height.
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var headerGrid = new Grid();
            Grid.SetRow(headerGrid, 0);
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            // The name takes the stretching column and the cook icon sits at its right, sized to
            // its glyph.
            var nameGrid = new Grid();
            Grid.SetRow(nameGrid, 0);
            Grid.SetRowSpan(nameGrid, 2);
            Grid.SetColumn(nameGrid, 0);
            nameGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            nameGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            // With one line and tail truncation, a long name is cut with an ellipsis instead of
            // pushing the amount out of the header.
            var nameLabel = new Label
            {
                LineBreakMode = LineBreakMode.TailTruncation,
                TextColor = Color.White,
                FontSize = 18,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Start,
                FontAttributes = FontAttributes.None,
                MaxLines = 1
            };
            Grid.SetColumn(nameLabel, 0);
            nameLabel.SetBinding(Label.TextProperty, new Binding("Show_NameWithCode"));
            nameGrid.Children.Add(nameLabel);

            // The fixed text is drawn in the GarvetraFont font. Its colour and visibility both
            // come from the item.
            var cookIconLabel = new Label
            {
                Text = "K",
                FontFamily = "GarvetraFont",
                FontSize = 25,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetColumn(cookIconLabel, 1);
            cookIconLabel.SetBinding(Label.TextColorProperty, new Binding("Show_IconCookColor"));
            cookIconLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Show_IconCook"));
            nameGrid.Children.Add(cookIconLabel);

            headerGrid.Children.Add(nameGrid);

            // It sits in the header's auto-width column, so it gets its full width and the name
            // column shrinks to what is left.
            var amountLabel = new Label
            {
                LineBreakMode = LineBreakMode.TailTruncation,
                TextColor = Color.White,
                FontSize = 18,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontAttributes = FontAttributes.None,
                MaxLines = 1
            };
            Grid.SetRow(amountLabel, 0);
            Grid.SetColumn(amountLabel, 1);
            amountLabel.SetBinding(Label.TextProperty, new Binding("Show_Amount_WithUnit"));
            headerGrid.Children.Add(amountLabel);

            contentGrid.Children.Add(headerGrid);

            var noticeGrid = new Grid();
            Grid.SetRow(noticeGrid, 1);
            // When IsVisiblePrinterOrderNotice is false, the whole notice row is hidden, including
            // its label.
            noticeGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsVisiblePrinterOrderNotice"));
            noticeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            noticeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var noticeLabel = new Label
            {
                LineBreakMode = LineBreakMode.TailTruncation,
                TextColor = Color.White,
                FontSize = 18,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.None,
                MaxLines = 1
            };
            Grid.SetRow(noticeLabel, 0);
            Grid.SetColumn(noticeLabel, 0);
            noticeLabel.SetBinding(Label.TextProperty, new Binding("Show_PrinterOrderNotice"));
            noticeGrid.Children.Add(noticeLabel);

            contentGrid.Children.Add(noticeGrid);

            effectsView.Content = contentGrid;
            outerGrid.Children.Add(effectsView);

            // The line is one unit tall, with a 10-unit top margin that spaces it from the tile
            // above.
            var separator = new BoxView
            {
                VerticalOptions = LayoutOptions.End,
                HeightRequest = 1,
                BackgroundColor = Color.Gray,
                HorizontalOptions = LayoutOptions.Fill,
                Margin = new Thickness(0, 10, 0, 0)
            };
            Grid.SetRow(separator, 1);
            // The line is visible only while the item's CourseSeparatorAfter is true.
            separator.SetBinding(VisualElement.IsVisibleProperty, new Binding("CourseSeparatorAfter"));
            outerGrid.Children.Add(separator);

            templateRoot.Content = outerGrid;
            return templateRoot;
        }

        /// <summary>
        /// Page resources are checked first, so a page-level style with the same key overrides the
        /// application one. The "as" cast also yields null when the value found is not a Style.
        /// </summary>
        private Style FindStyle(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var pageValue))
                return pageValue as Style;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                return appValue as Style;
            return null;
        }
    }
}
