/*
 * Builds in code the popup menu a bill page shows for a booked position: three tappable rows, each
 * with a font glyph, a translated caption and a gray line. The template's factory builds a fresh
 * grid each time and fills it through the row helper, which looks up styles in the page's
 * resources and then the application's. Tapping a row runs a command taken from the customer
 * bill's binding context and passes it the row's own binding context.
 */
using GARVETRA.Helpers.Language;
using Syncfusion.XForms.EffectsView;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.CustomerPages.Bill
{
    /// <summary>
    /// The Bill Page
    /// </summary>
    public partial class CustomerBillPage : ContentPage, IDisposable
    {
        #region Booking Popup Menu

        /// <summary>
        /// Gets the template of the popup menu with the actions for a booked position
        /// </summary>
        private DataTemplate BookingPopupMenuTemplate => new DataTemplate(CreateBookingPopupMenu);

        /// <summary>
        /// Creates the popup menu with the actions for a booked position
        /// </summary>
        private View CreateBookingPopupMenu()
        {
            // Auto-sized rows let the grid take only the height of its three entries.
            var menu = new Grid();
            menu.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            menu.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            menu.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // The first entry gets a larger glyph and more top padding than the other two.
            AddBookingPopupMenuItem(menu, 0, 0, new Thickness(10, 15, 10, 15), "BindingContext.PopupEditAmountCommand", "4", 30, "lbl_BillOpen_PopupMenuItem_EditAmount");
            AddBookingPopupMenuItem(menu, 1, 1, new Thickness(10, 5, 10, 15), "BindingContext.PopupOrderNoticeCommand", "i", 25, "lbl_BillOpen_PopupMenuItem_OrderNotice");
            AddBookingPopupMenuItem(menu, 2, 1, new Thickness(10, 5, 10, 15), "BindingContext.PopupCourseSeparatorAfterCommand", "d", 25, "lbl_BillOpen_PopupMenuItem_SeparatorMeal");

            return menu;
        }

        /// <summary>
        /// Adds an entry with icon, caption and separator line to the popup menu
        /// </summary>
        private void AddBookingPopupMenuItem(Grid menu, int row, int separatorRow, Thickness padding, string commandPath, string icon, double iconSize, string textKey)
        {
            var content = new Grid();
            content.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            content.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            content.Children.Add(new Label
            {
                Text = icon,
                FontFamily = "GarvetraFont",
                FontSize = iconSize,
                HorizontalOptions = LayoutOptions.Center,
                TextColor = Color.Gray,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0, 0, 5, 0)
            });

            var caption = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Style = FindPopupMenuStyle("LabelButtonStyle"),
                MaxLines = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(caption, 1);
            // The translation extension turns the key into the value bound to the caption's text.
            caption.SetBinding(Label.TextProperty, new TranslateExtension { Text = textKey }.ProvideValue(null));
            content.Children.Add(caption);

            var item = new SfEffectsView
            {
                CornerRadius = new Thickness(5),
                Padding = padding,
                TouchDownEffects = SfEffects.Scale,
                Style = FindPopupMenuStyle("KeyboardEffectColorTheme"),
                Content = content
            };
            // The command is read from the BindingContext of CustomerBill, so the entry reaches
            // the page-level commands whatever binding context the popup gives the entry.
            item.SetBinding(SfEffectsView.TouchUpCommandProperty, new Binding(commandPath, source: CustomerBill));
            // The "." path passes the entry's own binding context as the parameter, so the command
            // learns which item the popup was opened for.
            item.SetBinding(SfEffectsView.TouchUpCommandParameterProperty, new Binding("."));
            Grid.SetRow(item, row);
            menu.Children.Add(item);

            var separator = new BoxView
            {
                VerticalOptions = LayoutOptions.End,
                HeightRequest = 1,
                BackgroundColor = Color.Gray,
                HorizontalOptions = LayoutOptions.Fill
            };
            // End alignment with a height of one pins the line to the bottom of its row.
            Grid.SetRow(separator, separatorRow);
            menu.Children.Add(separator);
        }

        /// <summary>
        /// Finds a style in the resources of the page or the application
        /// </summary>
        private Style FindPopupMenuStyle(string key)
        {
            // Page resources take precedence, and the null check covers a page without a resource
            // dictionary.
            if (Resources != null && Resources.TryGetValue(key, out var style))
            {
                return (Style)style;
            }

            // Without a page entry, the key must exist in the application resources and hold a
            // Style, or the lookup or cast fails.
            return (Style)Application.Current.Resources[key];
        }

        #endregion
    }
}
