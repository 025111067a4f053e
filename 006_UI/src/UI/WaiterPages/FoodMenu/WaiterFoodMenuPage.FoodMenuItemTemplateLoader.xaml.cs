/*
 * Builds, in code, the visual for one food menu item on the waiter menu page and returns it as a
 * plain object. A two-row, three-column grid shows the item name across the top and the cash
 * register code and price beneath. That grid sits inside a ripple effects view that forwards taps
 * and long presses to commands on the page's view model. The effects view sits inside a badge
 * view. Every data binding except the two commands resolves against the menu item the view is
 * bound to.
 */
using CommunityToolkit.Mvvm.Messaging;
using Solletia.OBERON.PrintService.Windows;
using GARVETRA.AppEngine;
using GARVETRA.AppEngine.AppEngineClasses.CodeBase;
using GARVETRA.AppEngine.AppEngineClasses.Enums;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;
using GARVETRA.EPSONPrinterAgehnt;
using Syncfusion.XForms.BadgeView;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.EffectsView;
using Syncfusion.XForms.TabView;
using System;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.WaiterPages.FoodMenu
{
    public partial class WaiterFoodMenuPage : ContentPage, IDisposable
    {
        private object LoadFoodMenuItemTemplate()
        {
            var itemLayout = new Grid
            {
                StyleId = "fro_Grid_FoodMenu",
                Padding = new Thickness(0, 0, 5, 0)
            };
            // Row 0 holds the name (58 units) and row 1 the code and price (22 units), 80 in total
            // inside the 86-high effects view.
            itemLayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(58) });
            itemLayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(22) });
            // The three equal star columns let the name's column and span come from the item,
            // while the code and price stay fixed in columns 1 and 2.
            itemLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            itemLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            itemLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var nameLabel = new Label
            {
                FontSize = 14,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                MaxLines = 3
            };
            Grid.SetRow(nameLabel, 0);
            // Column and span come from the item, so an item with GridColumn_Placement 0 and
            // GridColumnSpan_Name 3 stretches its name across all three columns.
            nameLabel.SetBinding(Grid.ColumnProperty, "GridColumn_Placement");
            nameLabel.SetBinding(Grid.ColumnSpanProperty, "GridColumnSpan_Name");
            nameLabel.SetBinding(Label.TextProperty, "Name");
            nameLabel.SetBinding(Label.TextColorProperty, "ColorText");
            itemLayout.Children.Add(nameLabel);

            // Row 1, column 0 gets no child, so the code and price take only the right two thirds
            // of the width.
            var codeLayout = new Grid();
            Grid.SetRow(codeLayout, 1);
            Grid.SetColumn(codeLayout, 1);
            var codeLabel = new Label
            {
                FontSize = 14,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                MaxLines = 1
            };
            codeLabel.SetBinding(Label.TextProperty, "CashRegisterCode");
            codeLabel.SetBinding(Label.TextColorProperty, "ColorText");
            codeLayout.Children.Add(codeLabel);
            itemLayout.Children.Add(codeLayout);

            var priceLayout = new Grid();
            Grid.SetRow(priceLayout, 1);
            Grid.SetColumn(priceLayout, 2);
            var priceLabel = new Label
            {
                FontSize = 16,
                VerticalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.End,
                FontAttributes = FontAttributes.Bold,
                MaxLines = 1
            };
            priceLabel.SetBinding(Label.TextProperty, "Show_PriceWithVAT");
            priceLabel.SetBinding(Label.TextColorProperty, "ColorPrice");
            priceLayout.Children.Add(priceLabel);
            itemLayout.Children.Add(priceLayout);

            var effectsView = new SfEffectsView
            {
                StyleId = "fro_SfEffectCategory",
                TouchDownEffects = SfEffects.Ripple,
                Margin = new Thickness(5, 5, 5, 5),
                HeightRequest = 86,
                Content = itemLayout
            };
            // The corner radius is set through its bindable property, passing a Thickness of 5.
            effectsView.SetValue(SfEffectsView.CornerRadiusProperty, new Thickness(5));
            effectsView.SetBinding(VisualElement.BackgroundColorProperty, "ItemColor");
            // Page resources are checked before application resources; when neither has the key
            // the default style stays, and a value that is not a Style makes the cast throw.
            if (Resources.TryGetValue("KeyboardEffectColorTheme", out object effectStyle)
                || Application.Current.Resources.TryGetValue("KeyboardEffectColorTheme", out effectStyle))
            {
                effectsView.Style = (Style)effectStyle;
            }
            // source: this makes the path resolve against the page's BindingContext rather than
            // the item, while the "." parameters below hand the item itself to the command.
            effectsView.SetBinding(TouchEffect.CommandProperty, new Binding("BindingContext.MenuItemTouchUpCommand", source: this));
            effectsView.SetBinding(TouchEffect.CommandParameterProperty, ".");
            effectsView.SetBinding(TouchEffect.LongPressCommandProperty, new Binding("BindingContext.MenuItemLongPressCommand", source: this));
            effectsView.SetBinding(TouchEffect.LongPressCommandParameterProperty, ".");

            // The badge wraps the whole tappable card; its text comes from the item's
            // Show_ActiveBillAmountNotSend and is drawn at the bottom left, offset slightly
            // outward.
            var badgeView = new SfBadgeView
            {
                Content = effectsView,
                BadgeSettings = new BadgeSetting
                {
                    BadgeType = BadgeType.None,
                    BackgroundColor = Color.Green,
                    TextColor = Color.White,
                    FontSize = 20,
                    BadgePosition = BadgePosition.BottomLeft,
                    Offset = new Point(-2, 2),
                    BadgeAlignment = BadgeAlignment.End
                }
            };
            badgeView.SetBinding(SfBadgeView.BadgeTextProperty, "Show_ActiveBillAmountNotSend");

            // The badge view is the outermost element, with the effects view and item grid nested
            // inside it.
            return badgeView;
        }
    }
}
