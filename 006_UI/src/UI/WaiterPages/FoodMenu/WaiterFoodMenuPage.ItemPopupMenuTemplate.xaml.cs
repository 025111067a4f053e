/*
 * Builds a popup menu for a food item in code, as a grid of seven tappable rows with thin gray
 * separator rows between them. Each row is a ripple effects view holding a glyph label and a
 * translated text label. Tapping a row runs a command found by name on the page's BindingContext
 * and passes the data bound to that row as the parameter. Styles are looked up in the page's
 * resources first and then in the application's resources.
 */
using GARVETRA.Helpers.Language;
using GARVETRA.UI.WaiterViewModels.FoodMenu;
using Syncfusion.XForms.EffectsView;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.WaiterPages.FoodMenu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WaiterFoodMenuPage : ContentPage, IDisposable
    {
        public WaiterFoodMenuPage()
        {
            // Loads the XAML part of this page, so resources declared there are available to
            // FindStyle.
            InitializeComponent();
        }

        /// <summary>
        /// Menu items use even rows and separators use odd rows. Items from row 6 onward also get 5
        /// extra top padding inside their content.
        /// </summary>
        private object LoadItemPopupMenuTemplate()
        {
            var grid = new Grid();
            // Auto rows take the height of their content, so each item and each separator is sized
            // by its own view.
            for (int i = 0; i < 12; i++)
            {
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }

            grid.Children.Add(CreatePopupMenuItem(0, new Thickness(10, 15, 10, 15), null, "4", "GarvetraFont", "lbl_BillOpen_PopupMenuItem_EditAmount", "PopupEditAmountCommand"));
            grid.Children.Add(CreatePopupMenuSeparator(1));
            grid.Children.Add(CreatePopupMenuItem(2, new Thickness(10, 5, 10, 15), null, "D", "ZalvonoCommonFont", "lbl_CustomerFoodMenu_PopupDeleteAmount", "PopupDeleteAmountCommand"));
            grid.Children.Add(CreatePopupMenuSeparator(3));
            grid.Children.Add(CreatePopupMenuItem(4, new Thickness(10, 5, 10, 15), null, "i", "GarvetraFont", "lbl_BillOpen_PopupMenuItem_OrderNotice", "PopupOrderNoticeCommand"));
            grid.Children.Add(CreatePopupMenuSeparator(5));
            grid.Children.Add(CreatePopupMenuItem(6, new Thickness(10, 5, 10, 15), new Thickness(0, 5, 0, 0), "+", "ZalvonoCommonFont", "lbl_WaiterFoodMenu_PopupShowSideDish", "PopupOpenSideDishesCommand"));
            grid.Children.Add(CreatePopupMenuSeparator(7));
            grid.Children.Add(CreatePopupMenuItem(8, new Thickness(10, 5, 10, 15), new Thickness(0, 5, 0, 0), "d", "GarvetraFont", "lbl_BillOpen_PopupMenuItem_SeparatorMeal", "PopupSplitMealsCommand"));
            grid.Children.Add(CreatePopupMenuSeparator(9));
            grid.Children.Add(CreatePopupMenuItem(10, new Thickness(10, 5, 10, 15), new Thickness(0, 5, 0, 0), "i", "GarvetraFont", "lbl_WaiterFoodMenu_AddSpecification", "PopupAddSpecificationsCommand"));
            grid.Children.Add(CreatePopupMenuSeparator(11));
            grid.Children.Add(CreatePopupMenuItem(12, new Thickness(10, 5, 10, 15), new Thickness(0, 5, 0, 0), "I", "ZalvonoCommonFont", "lbl_CustomerFoodMenu_PopupDetailPage", "PopupOpenDetailCommand"));

            return grid;
        }

        /// <summary>
        /// The item's parts are the effects view, which handles touch and ripple, an inner grid, a
        /// glyph label in column 0 and a text label in column 1.
        /// </summary>
        private View CreatePopupMenuItem(int row, Thickness padding, Thickness? contentPadding, string glyph, string fontFamily, string textKey, string commandName)
        {
            var effectsView = new SfEffectsView();
            Grid.SetRow(effectsView, row);
            effectsView.SetValue(SfEffectsView.CornerRadiusProperty, new Thickness(5));
            effectsView.Padding = padding;
            effectsView.SetValue(SfEffectsView.TouchDownEffectsProperty, SfEffects.Ripple);
            effectsView.Style = FindStyle("KeyboardEffectColorTheme");
            // The source is the page itself, so the command comes from the page's BindingContext
            // and not from the row's own context.
            effectsView.SetBinding(SfEffectsView.TouchUpCommandProperty, new Binding("BindingContext." + commandName, source: this));
            // Binding with no source and path "." passes the effects view's own BindingContext,
            // the item the popup was opened for, as the command argument.
            effectsView.SetBinding(SfEffectsView.TouchUpCommandParameterProperty, new Binding("."));

            var content = new Grid();
            // When no content padding is given, the inner grid keeps its default padding.
            if (contentPadding.HasValue)
            {
                content.Padding = contentPadding.Value;
            }
            // The Auto column fits the glyph, and the star column gives the text all remaining
            // width.
            content.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            content.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            content.Children.Add(new Label
            {
                Text = glyph,
                FontFamily = fontFamily,
                FontSize = 25,
                HorizontalOptions = LayoutOptions.Center,
                TextColor = Color.Gray,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0, 0, 5, 0),
            });

            var textLabel = new Label();
            Grid.SetColumn(textLabel, 1);
            var translate = new TranslateExtension { Text = textKey };
            // The translate extension is used through its binding form, so the text is set by a
            // binding built from the key and not by a fixed string.
            textLabel.SetBinding(Label.TextProperty, ((IMarkupExtension<BindingBase>)translate).ProvideValue(null));
            textLabel.VerticalOptions = LayoutOptions.Center;
            textLabel.VerticalTextAlignment = TextAlignment.Center;
            textLabel.Style = FindStyle("LabelButtonStyle");
            // One line only, so long translations do not make the row taller.
            textLabel.MaxLines = 1;
            textLabel.HorizontalOptions = LayoutOptions.FillAndExpand;
            content.Children.Add(textLabel);

            effectsView.Content = content;
            return effectsView;
        }

        private static View CreatePopupMenuSeparator(int row)
        {
            // A 1-unit-high box aligned to the End of its row draws a line at the bottom of that
            // row.
            var separator = new BoxView
            {
                VerticalOptions = LayoutOptions.End,
                HeightRequest = 1,
                BackgroundColor = Color.Gray,
                HorizontalOptions = LayoutOptions.Fill,
            };
            Grid.SetRow(separator, row);
            return separator;
        }

        private Style FindStyle(string key)
        {
            // Checking page resources first lets a page-level style with the same key win over the
            // application one.
            if (Resources != null && Resources.TryGetValue(key, out object value))
            {
                return value as Style;
            }
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value as Style;
            }
            // With no match anywhere, the view is given a null style and keeps its default look.
            return null;
        }
    }
}
