/*
 * Builds the item template for a font-character list on the waiter settings page. Each item is a
 * grid that shows a bound span count next to a bound glyph drawn in a custom font. The count
 * label's style comes from a lookup that checks the page's resources before the application's.
 */
using Solletia.OBERON.Shared.Reports.Printables.Models;
using Solletia.OBERON.Shared.Reports.Printables.Receipts;
using Solletia.OBERON.Shared.Reports.Printables.Receipts.Attributes;
using GARVETRA.Helpers;
using GARVETRA.Helpers.Resources;
using GARVETRA.SingleTons;
using GARVETRA.UI.Dialogs;
using GARVETRA.UI.SettingPages.ViewModels;
using Newtonsoft.Json;
using Syncfusion.SfComboBox.XForms;
using Syncfusion.SfPopupLayout.XForms.Popup;
using Syncfusion.XForms.TextInputLayout;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.SettingPages
{
    [Preserve(AllMembers = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WaiterSettingsPage : ContentPage
    {
        private DataTemplate CreateFontCharItemTemplate()
        {
            // The factory runs once for each item the list creates, so every item gets its own
            // grid and labels, and the bindings resolve against that item's BindingContext.
            return new DataTemplate(() =>
            {
                var grid = new Grid();
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var spanCountLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.Center,
                    Margin = new Thickness(4, 2, 4, 0)
                };
                Grid.SetColumnSpan(spanCountLabel, 1);
                spanCountLabel.SetBinding(Label.TextProperty, "SpanCount");
                // If no resource has this key, FindStyle returns null and the label keeps its
                // default look.
                spanCountLabel.Style = FindStyle("LabelFontStyle");
                grid.Children.Add(spanCountLabel);

                var fontCharLabel = new Label
                {
                    Margin = new Thickness(0, 2, 1, 0)
                };
                // Both labels sit in row 0, with the count in column 0 and the glyph in column 1.
                Grid.SetColumn(fontCharLabel, 1);
                fontCharLabel.SetBinding(Label.TextProperty, "FontChar");
                // The glyph appears only if the bound FontChar text maps to a character in the
                // font registered as GarvetraFont.
                fontCharLabel.FontFamily = "GarvetraFont";
                fontCharLabel.TextColor = Color.Gray;
                fontCharLabel.FontSize = 25;
                fontCharLabel.HorizontalOptions = LayoutOptions.Center;
                grid.Children.Add(fontCharLabel);

                return grid;
            });
        }

        private Style FindStyle(string key)
        {
            // Page resources take priority over application resources with the same key. A page
            // match that isn't a Style returns null instead of falling through to the application
            // lookup.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value as Style;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as Style;
            return null;
        }
    }
}
