/*
 * Builds, in code, the visual tree for one food-menu item on the customer menu page. The item's
 * details go into a three-row grid: a picture on the left, name and extra text, and amount and
 * price along the bottom. The grid sits inside an effects view that handles touches, and that view
 * sits inside a badge view. Nearly every value comes from bindings against the item's
 * BindingContext, so the same tree works for any item that exposes these property names.
 */
using System;
using GARVETRA.Helpers.Language;
using Syncfusion.XForms.BadgeView;
using Syncfusion.XForms.EffectsView;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.CustomerPages.FoodMenu
{
    public partial class CustomerFoodMenuSelectPage : ContentPage, IDisposable
    {
        /// <summary>
        /// Returns the outer SfBadgeView as a plain object; each call makes a new, unshared set of
        /// views.
        /// </summary>
        private object LoadDataTemplate()
        {
            var image = new Image()
            {
                Margin = new Thickness(0, 0, 15, 0),
                WidthRequest = 60,
                HeightRequest = 60,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
            };
            // The image spans all three rows of column 0, so it sets the Auto width of that
            // column: 60 wide plus a right margin of 15 gives 75.
            Grid.SetRow(image, 0);
            Grid.SetColumn(image, 0);
            Grid.SetRowSpan(image, 3);
            image.SetBinding(Image.SourceProperty, new Binding("Image"));

            var nameLabel = new Label()
            {
                FontSize = 16,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
                VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
                MaxLines = 2,
                HorizontalOptions = LayoutOptions.StartAndExpand,
            };
            Grid.SetRow(nameLabel, 0);
            // Column, column span and row span come from the item, so the name can move or stretch
            // over the image area when an item's layout needs it.
            nameLabel.SetBinding(Grid.ColumnProperty, new Binding("GridColumn_Placement"));
            nameLabel.SetBinding(Label.TextProperty, new Binding("Name"));
            nameLabel.SetBinding(Grid.ColumnSpanProperty, new Binding("GridColumnSpan_Name"));
            nameLabel.SetBinding(Grid.RowSpanProperty, new Binding("GridRowSpan_Name"));
            nameLabel.SetBinding(Label.TextColorProperty, new Binding("ColorText"));

            var additionalLabel = new Label()
            {
                FontSize = 14,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                MaxLines = 2
            };
            Grid.SetRow(additionalLabel, 1);
            // It shares the name's column and span bindings so both text lines stay aligned, but
            // it has no row-span binding and stays in row 1.
            additionalLabel.SetBinding(Grid.ColumnProperty, new Binding("GridColumn_Placement"));
            additionalLabel.SetBinding(Label.TextProperty, new Binding("TextAdditional"));
            additionalLabel.SetBinding(Grid.ColumnSpanProperty, new Binding("GridColumnSpan_Name"));
            additionalLabel.SetBinding(Label.TextColorProperty, new Binding("ColorText"));

            var amountLabel = new Label()
            {
                FontSize = 14,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
                MaxLines = 1
            };
            amountLabel.SetBinding(Label.TextProperty, new Binding("eMenuAmountText"));
            amountLabel.SetBinding(Label.TextColorProperty, new Binding("ColorText"));

            // The amount and price labels each sit in a one-cell grid, and that grid is what gets
            // placed in row 2.
            var amountGrid = new Grid()
            {
                Children = {
                    amountLabel
                }
            };
            Grid.SetRow(amountGrid, 2);
            Grid.SetColumn(amountGrid, 1);

            var priceLabel = new Label()
            {
                FontSize = 18,
                VerticalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = Xamarin.Forms.TextAlignment.End,
                FontAttributes = FontAttributes.Bold,
                MaxLines = 1
            };
            priceLabel.SetBinding(Label.TextProperty, new Binding("Show_PriceWithVAT"));
            priceLabel.SetBinding(Label.TextColorProperty, new Binding("ColorPrice"));

            var priceGrid = new Grid()
            {
                Children = {
                    priceLabel
                }
            };
            Grid.SetRow(priceGrid, 2);
            Grid.SetColumn(priceGrid, 2);

            // Star rows split the height 30:40:30; with 90 units of height inside the padding, the
            // rows get 27, 36 and 27.
            var foodMenuGrid = new Grid()
            {
                StyleId = "fro_Grid_FoodMenu",
                Padding = new Thickness(5, 5, 5, 5),
                RowDefinitions = {
                    new RowDefinition() {Height = new GridLength(30,GridUnitType.Star)},
                    new RowDefinition() {Height = new GridLength(40,GridUnitType.Star)},
                    new RowDefinition() {Height = new GridLength(30,GridUnitType.Star)}

                },
                ColumnDefinitions = {
                    new ColumnDefinition() {Width = new GridLength(GridLength.Auto.Value,GridUnitType.Auto)},
                    new ColumnDefinition() {Width = new GridLength(1,GridUnitType.Star)},
                    new ColumnDefinition() {Width = new GridLength(1,GridUnitType.Star)}

                },
                Children =
                {
                    image,
                    nameLabel,
                    additionalLabel,
                    amountGrid,
                    priceGrid
                }
            };

            var effectsView = new SfEffectsView()
            {
                StyleId = "fro_SfEffectCategory",
                Style = (Style)(Resources.TryGetValue("KeyboardEffectColorTheme", out var effectStyle) ? effectStyle : Application.Current.Resources["KeyboardEffectColorTheme"]),
                CornerRadius = 5,
                TouchDownEffects = SfEffects.Selection,
                Margin = new Thickness(10, 10, 10, 5),
                Content = foodMenuGrid
            };
            effectsView.SetBinding(VisualElement.BackgroundColorProperty, new Binding("ItemColor"));
            // The source is the named page element, not the item, so the command comes from the
            // page's view model; the "." parameter passes the tapped item itself.
            effectsView.SetBinding(TouchEffect.CommandProperty, new Binding("BindingContext.MenuItemTouchUpCommand", source: CustomerFoodMenuSelect));
            effectsView.SetBinding(TouchEffect.CommandParameterProperty, new Binding("."));
            // Long press follows the same pattern: the page's command, with the item as its
            // parameter.
            effectsView.SetBinding(TouchEffect.LongPressCommandProperty, new Binding("BindingContext.MenuItemLongPressCommand", source: CustomerFoodMenuSelect));
            effectsView.SetBinding(TouchEffect.LongPressCommandParameterProperty, new Binding("."));

            // With BadgeType None, the green background and white text set here apply as given
            // instead of a preset badge style.
            var badgeView = new SfBadgeView()
            {
                BadgeSettings = new BadgeSetting()
                {
                    BadgeType = BadgeType.None,
                    BackgroundColor = Color.Green,
                    TextColor = Color.White,
                    FontSize = 20,
                    BadgePosition = BadgePosition.TopRight,
                    Offset = new Point(-2, 2),
                    BadgeAlignment = BadgeAlignment.End
                },
                Content = effectsView
            };
            // The badge text comes from the item, so each item shows its own figure in the
            // top-right corner.
            badgeView.SetBinding(SfBadgeView.BadgeTextProperty, new Binding("Show_ActiveBillAmountNotSend"));

            return badgeView;
        }
    }
}
