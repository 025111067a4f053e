/*
 * Builds, in code rather than XAML, the template for one food menu item: a badge wrapping a
 * touch-effect tile whose three-column grid shows an image, name, register code and price. Each
 * view binds to a property of the item's binding context, with the property names taken from
 * cls_StockCard members. Taps and long presses go to commands on the page's own BindingContext and
 * pass the item itself as the parameter.
 */
namespace GARVETRA.UI.WaiterPages.FoodMenu;

using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.CommunityToolkit.Effects;
using Syncfusion.XForms.BadgeView;
using Syncfusion.XForms.EffectsView;
using FFImageLoading.Forms;

using GARVETRA.Other;
using GARVETRA.AppEngine.AppEngineClasses.POS;

using GARVETRA.UI.WaiterViewModels.POS.ActiveBill;

using GARVETRA.UI.WaiterViewModels.People;

using GARVETRA.UI.WaiterViewModels.FoodMenu;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;

public partial class WaiterFoodMenuPage : ContentPage, IDisposable
{
    private DataTemplate CreateFoodMenuItemTemplate()
    {
        // The factory lambda runs once for every cell the list creates, so each item gets its own
        // fresh views and no view instance is shared.
        return new DataTemplate(() =>
        {
            var badgeView = new SfBadgeView();
            badgeView.SetBinding(SfBadgeView.BadgeTextProperty, nameof(cls_StockCard.Show_ActiveBillAmountNotSend));

            // The style is looked up in the page's resources first and then in the application's;
            // the application dictionary indexer throws if the key exists in neither.
            var effectsView = new SfEffectsView
            {
                StyleId = "fro_SfEffectCategory",
                CornerRadius = new Thickness(5),
                TouchDownEffects = SfEffects.Scale,
                Style = (Style)(Resources.TryGetValue("KeyboardEffectColorTheme", out var style)
                    ? style
                    : Application.Current.Resources["KeyboardEffectColorTheme"]),
                Margin = new Thickness(5, 5, 5, 5),
                HeightRequest = 86
            };
            effectsView.SetBinding(VisualElement.BackgroundColorProperty, nameof(cls_StockCard.ItemColor));
            // Setting the source to the page makes the path resolve against the page's view model
            // rather than the item, while the "." bindings below pass the item as the command
            // parameter.
            effectsView.SetBinding(TouchEffect.CommandProperty, new Binding("BindingContext.MenuItemTouchUpCommand", source: this));
            effectsView.SetBinding(TouchEffect.CommandParameterProperty, ".");
            effectsView.SetBinding(TouchEffect.LongPressCommandProperty, new Binding("BindingContext.MenuItemLongPressCommand", source: this));
            effectsView.SetBinding(TouchEffect.LongPressCommandParameterProperty, ".");

            // The two rows total 80 units, and the three star columns split the width into equal
            // thirds.
            var grid = new Grid
            {
                StyleId = "fro_Grid_FoodMenu",
                Padding = new Thickness(0, 0, 5, 0),
                RowDefinitions =
                {
                    new RowDefinition { Height = 58 },
                    new RowDefinition { Height = 22 }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };

            var image = new CachedImage
            {
                WidthRequest = 60,
                HeightRequest = 60,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                DownsampleToViewSize = true
            };
            Grid.SetRow(image, 0);
            Grid.SetColumn(image, 0);
            // The image occupies column 0 and spans both rows, so row 1 text starts only in column
            // 1.
            Grid.SetRowSpan(image, 2);
            image.SetBinding(CachedImage.SourceProperty, nameof(cls_StockCard.Image));
            grid.Children.Add(image);

            var nameLabel = new Label
            {
                FontSize = 14,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                MaxLines = 3
            };
            Grid.SetRow(nameLabel, 0);
            // The column and span come from the item, so each item decides where its name starts
            // and how many of the three columns it covers.
            nameLabel.SetBinding(Grid.ColumnProperty, nameof(cls_StockCard.GridColumn_Placement));
            nameLabel.SetBinding(Grid.ColumnSpanProperty, nameof(cls_StockCard.GridColumnSpan_Name));
            nameLabel.SetBinding(Label.TextProperty, nameof(cls_StockCard.Name));
            nameLabel.SetBinding(Label.TextColorProperty, nameof(cls_StockCard.ColorText));
            grid.Children.Add(nameLabel);

            // The code and the price are each wrapped in their own grid, placed in row 1 at
            // columns 1 and 2.
            var codeGrid = new Grid();
            Grid.SetRow(codeGrid, 1);
            Grid.SetColumn(codeGrid, 1);
            var codeLabel = new Label
            {
                FontSize = 14,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                MaxLines = 1
            };
            codeLabel.SetBinding(Label.TextProperty, nameof(cls_StockCard.CashRegisterCode));
            codeLabel.SetBinding(Label.TextColorProperty, nameof(cls_StockCard.ColorText));
            codeGrid.Children.Add(codeLabel);
            grid.Children.Add(codeGrid);

            var priceGrid = new Grid();
            Grid.SetRow(priceGrid, 1);
            Grid.SetColumn(priceGrid, 2);
            var priceLabel = new Label
            {
                FontSize = 16,
                VerticalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.End,
                FontAttributes = FontAttributes.Bold,
                MaxLines = 1
            };
            priceLabel.SetBinding(Label.TextProperty, nameof(cls_StockCard.Show_PriceWithVAT));
            priceLabel.SetBinding(Label.TextColorProperty, nameof(cls_StockCard.ColorPrice));
            priceGrid.Children.Add(priceLabel);
            grid.Children.Add(priceGrid);

            // The nesting is badge, then effects view, then grid, so the badge is drawn over the
            // tile.
            effectsView.Content = grid;
            badgeView.Content = effectsView;

            // With BadgeType.None the colors set here are used. The badge sits at the bottom-left,
            // shifted 2 units left and 2 down.
            badgeView.BadgeSettings = new BadgeSetting
            {
                BadgeType = BadgeType.None,
                BackgroundColor = Color.Green,
                TextColor = Color.White,
                FontSize = 20,
                BadgePosition = BadgePosition.BottomLeft,
                Offset = new Point(-2, 2),
                BadgeAlignment = BadgeAlignment.End
            };

            return badgeView;
        });
    }
}
