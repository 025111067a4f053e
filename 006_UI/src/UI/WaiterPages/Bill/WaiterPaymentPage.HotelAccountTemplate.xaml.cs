/*
 * Builds the code-made item template for the payment page's hotel-account list, and looks up the
 * styles it uses. Each item is a card with two rows: room name and price to pay on top, then name
 * and account number below. Each label is bound to a property of the item. The card sits inside a
 * Syncfusion effects view. Its touch-up command comes from the binding context of the element
 * named "BillPayment", and the tapped item is passed as the command parameter. Styles are searched
 * in the page's resources first and the application's second.
 */
using GARVETRA.Controls.Zalvono_Button;
using GARVETRA.Controls.Zalvono_Entry;
using GARVETRA.Helpers.Constants;
using GARVETRA.Helpers.Language;
using GARVETRA.Helpers.Styles;
using GARVETRA.UI.NavigationPages.Main;
using GARVETRA.UI.PickerPopupPages.CurrencyPicker;
using GARVETRA.UI.WaiterPages.Statuses;
using GARVETRA.ViewModels;
using GARVETRA.ViewModels.Bill;
using GARVETRA.WebConnector.LIC.Models.Mobil;
using Syncfusion.XForms.EffectsView;
using Syncfusion.XForms.PopupLayout;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.WaiterPages.Bill
{
    public partial class WaiterPaymentPage : ContentPage, IDisposable
    {
        private DataTemplate CreateHotelAccountTemplate()
        {
            // The factory lambda runs for each item the list creates, so each item gets its own
            // set of labels and grids.
            return new DataTemplate(() =>
            {
                var roomNameLabel = new Label
                {
                    FontSize = 18,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.Start,
                    FontAttributes = FontAttributes.None,
                    MaxLines = 1,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    Style = GetResourceStyle("LabelColorTheme")
                };
                // These column indices apply inside roomRow, the label's direct parent, not to
                // contentGrid's four column definitions.
                Grid.SetColumn(roomNameLabel, 0);
                Grid.SetColumnSpan(roomNameLabel, 3);
                roomNameLabel.SetBinding(Label.TextProperty, "RoomName");

                var priceLabel = new Label
                {
                    FontSize = 18,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Start,
                    Style = GetResourceStyle("LabelColorTheme")
                };
                Grid.SetColumn(priceLabel, 3);
                priceLabel.SetBinding(Label.TextProperty, "Show_PriceToPay_WithCurrency");

                var roomRow = new Grid();
                // roomRow takes row 0 and accountRow takes row 1 of contentGrid. Both stay in its
                // default column 0, the Star column.
                Grid.SetRow(roomRow, 0);
                roomRow.Children.Add(roomNameLabel);
                roomRow.Children.Add(priceLabel);

                var nameLabel = new Label
                {
                    FontSize = 18,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start,
                    FontAttributes = FontAttributes.None,
                    MaxLines = 1,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    Style = GetResourceStyle("LabelColorTheme")
                };
                // Same layout as the room row: the left label spans three columns, and the
                // right-hand label sits in column 3 of accountRow.
                Grid.SetColumn(nameLabel, 0);
                Grid.SetColumnSpan(nameLabel, 3);
                nameLabel.SetBinding(Label.TextProperty, "Name");

                var accountNumberLabel = new Label
                {
                    FontSize = 18,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Start,
                    FontAttributes = FontAttributes.None,
                    MaxLines = 1,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    Style = GetResourceStyle("LabelColorTheme")
                };
                Grid.SetColumn(accountNumberLabel, 3);
                accountNumberLabel.SetBinding(Label.TextProperty, "AccountNumber");

                var accountRow = new Grid();
                Grid.SetRow(accountRow, 1);
                accountRow.Children.Add(nameLabel);
                accountRow.Children.Add(accountNumberLabel);

                var contentGrid = new Grid
                {
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto }
                    },
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Auto }
                    }
                };
                // contentGrid goes into the effects view, so these attached row and column values
                // have no Grid parent to act on.
                Grid.SetRow(contentGrid, 0);
                Grid.SetColumn(contentGrid, 0);
                contentGrid.Children.Add(roomRow);
                contentGrid.Children.Add(accountRow);

                var effectsView = new SfEffectsView
                {
                    IsClippedToBounds = true,
                    Padding = new Thickness(10, 5, 10, 5),
                    CornerRadius = new Thickness(10),
                    TouchDownEffects = SfEffects.Selection,
                    Style = GetResourceStyle("KeyboardEffectColorTheme")
                };
                // The first colour is used in the light app theme and the second in the dark
                // theme.
                effectsView.SetAppThemeColor(VisualElement.BackgroundColorProperty, Color.White, Color.FromHex("#262626"));
                // The command is bound through the named page element's BindingContext, not the
                // item's own context. The item's binding context is the hotel account, which does
                // not hold the command.
                effectsView.SetBinding(SfEffectsView.TouchUpCommandProperty,
                    new Binding("BindingContext.HotelAccountTouchUpCommand", source: this.FindByName("BillPayment")));
                // The "." path binds the whole item, so the command receives the tapped
                // hotel-account object.
                effectsView.SetBinding(SfEffectsView.TouchUpCommandParameterProperty, ".");
                effectsView.Content = contentGrid;

                var outerGrid = new Grid
                {
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto }
                    },
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = GridLength.Auto }
                    }
                };
                // Only the effects view is added, into the default row 0 and column 0 of
                // outerGrid's two-by-two layout.
                outerGrid.Children.Add(effectsView);

                return new ContentView { Content = outerGrid };
            });
        }

        /// <summary>
        /// Returns the Style stored under key, or null if the key is in neither dictionary. It also
        /// returns null if the stored value is not a Style, since "as" yields null for any other
        /// type. A null Style assigned to a control leaves it without that style.
        /// </summary>
        private Style GetResourceStyle(string key)
        {
            // Page resources are checked first, so a page-level entry overrides an
            // application-level one with the same key.
            if (Resources != null && Resources.TryGetValue(key, out object value))
                return value as Style;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as Style;
            return null;
        }
    }
}
