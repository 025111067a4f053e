/*
 * Builds the right-swipe content for bill items on the waiter bill page: a full-width touch-effect
 * panel holding a single glyph label, whose touch-up runs the page view model's item delete
 * command with the swiped item as its argument. Its style comes from a resource looked up first on
 * the page, then on the application.
 */
using System;
using Syncfusion.XForms.EffectsView;
using Xamarin.Forms;

namespace GARVETRA.UI.WaiterPages.Bill
{
    public partial class WaiterBillPage : ContentPage, IDisposable
    {
        #region Templates
        private DataTemplate CreateRightSwipeTemplate()
        {
            // The factory runs each time the template is instantiated, so every swiped row gets
            // its own view tree.
            return new DataTemplate(() =>
            {
                var swipeGrid = new Grid();
                swipeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var deleteEffectsView = new SfEffectsView
                {
                    VerticalOptions = LayoutOptions.Fill,
                    HorizontalOptions = LayoutOptions.Fill,
                    Padding = new Thickness(5, 0, 5, 0),
                    CornerRadius = new Thickness(5),
                    TouchDownEffects = SfEffects.Selection
                };
                Grid.SetColumn(deleteEffectsView, 0);
                // A missing key gives a null style, while a resource of another type throws
                // InvalidCastException at the cast.
                deleteEffectsView.Style = (Style)FindStaticResource("KeyboardEffectColorTheme");
                // The source is the page, so the path reaches the page's view model rather than
                // the row's item.
                deleteEffectsView.SetBinding(SfEffectsView.TouchUpCommandProperty, new Binding("BindingContext.BillItemDeleteCommand", source: this));
                // The "." path passes the row's own binding context, the bill item, as the command
                // parameter.
                deleteEffectsView.SetBinding(SfEffectsView.TouchUpCommandParameterProperty, new Binding("."));

                var iconGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center
                };
                iconGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                iconGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var deleteLabel = new Label
                {
                    Text = "D",
                    FontFamily = "ZalvonoCommonFont",
                    FontSize = 25,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                // The text is black in the light theme and white in the dark theme.
                deleteLabel.SetAppThemeColor(Label.TextColorProperty, Color.Black, Color.White);

                iconGrid.Children.Add(deleteLabel);
                deleteEffectsView.Content = iconGrid;
                swipeGrid.Children.Add(deleteEffectsView);
                return swipeGrid;
            });
        }

        private object FindStaticResource(string key)
        {
            // Page resources take priority over application resources with the same key.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }
        #endregion Templates
    }
}
