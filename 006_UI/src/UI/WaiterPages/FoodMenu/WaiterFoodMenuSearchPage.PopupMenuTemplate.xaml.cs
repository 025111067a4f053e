/*
 * Builds, in code, the popup view for one entry of the waiter's food menu search. The view is a
 * scrolling column of five tappable rows (edit amount, delete amount, side dishes, split meals,
 * open detail), with thin gray lines between them. Each row is an SfEffectsView whose touch-up
 * command is bound to a command on the binding context of the element named WaiterFoodMenuSearch,
 * and whose parameter is the row's own binding context. Label texts come from Translate, which
 * turns a language key into a binding. Styles come from GetStyle, which checks page resources
 * before application resources, so every style key must resolve when LoadDataTemplate runs.
 */
using System;
using GARVETRA.Helpers.Language;
using Syncfusion.XForms.EffectsView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.WaiterPages.FoodMenu;

public partial class WaiterFoodMenuSearchPage : ContentPage, IDisposable
{
    /// <summary>
    /// Returns the finished ScrollView typed as object, and each call creates new views, so rows
    /// are never shared between popups. Every row follows one pattern: a text label with a
    /// translated binding, then an effects view wrapping a two-column grid of glyph and text, then
    /// a command binding and a parameter binding.
    /// </summary>
    private object LoadDataTemplate()
    {
        // Kept in a variable so its Text binding can be set before it is placed in column 1 of the
        // row grid; MaxLines = 1 with FillAndExpand keeps a long translation on a single line
        // inside the Star column.
        var editAmountText = new Label
        {
            Style = GetStyle("LabelButtonStyle"),
            VerticalOptions = LayoutOptions.Center,
            VerticalTextAlignment = TextAlignment.Center, MaxLines = 1,
            HorizontalOptions = LayoutOptions.FillAndExpand
        };
        // The text follows the binding produced for this language key rather than a fixed string.
        editAmountText.SetBinding(Label.TextProperty, Translate("lbl_BillOpen_PopupMenuItem_EditAmount"));

        // This first row sets top padding 15 on the effects view and none on its grid, whereas the
        // later rows use 5 on the effects view and add 5 on their inner grid.
        var editAmount = new SfEffectsView
        {
            Style = GetStyle("KeyboardEffectColorTheme"),
            CornerRadius = new Thickness(5),
            Padding = new Thickness(10, 15, 10, 15),
            TouchDownEffects = SfEffects.Selection,
            Content = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition {Width = GridLength.Auto},
                    new ColumnDefinition {Width = GridLength.Star},
                },
                Children =
                {
                    new Label
                    {
                        // Fixed glyph in column 0; that column is Auto width, so it is exactly as
                        // wide as the glyph, and the right margin of 5 keeps it off the text in
                        // column 1.
                        Text = "4", FontFamily = "GarvetraFont",
                        FontSize = 25, HorizontalOptions = LayoutOptions.Center,
                        TextColor = Color.Gray, VerticalOptions = LayoutOptions.CenterAndExpand,
                        Margin = new Thickness(0, 0, 5, 0)
                    },
                    {editAmountText, 1, 0}
                }
            }
        };
        // FindByName is evaluated once, here, so the element named WaiterFoodMenuSearch must
        // already be registered on the page when the template is built; the path then reads
        // PopupEditAmountCommand from that element's BindingContext, not from the row's item.
        editAmount.SetBinding(SfEffectsView.TouchUpCommandProperty, new Binding("BindingContext.PopupEditAmountCommand", source: this.FindByName<object>("WaiterFoodMenuSearch")));
        // Binding "." passes the row's own inherited binding context, the item the popup was
        // opened for, as the command parameter.
        editAmount.SetBinding(SfEffectsView.TouchUpCommandParameterProperty, new Binding("."));

        // Text label for the delete row, built the same way as the edit-amount label.
        var deleteAmountText = new Label
        {
            Style = GetStyle("LabelButtonStyle"),
            VerticalOptions = LayoutOptions.Center,
            VerticalTextAlignment = TextAlignment.Center, MaxLines = 1,
            HorizontalOptions = LayoutOptions.FillAndExpand
        };
        deleteAmountText.SetBinding(Label.TextProperty, Translate("lbl_CustomerFoodMenu_PopupDeleteAmount"));

        // Same layout as the edit row, with top padding 5 here and 5 more on the grid below.
        var deleteAmount = new SfEffectsView
        {
            Style = GetStyle("KeyboardEffectColorTheme"),
            CornerRadius = new Thickness(5),
            Padding = new Thickness(10, 5, 10, 15),
            TouchDownEffects = SfEffects.Selection,
            Content = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition {Width = GridLength.Auto},
                    new ColumnDefinition {Width = GridLength.Star},
                },
                Children =
                {
                    new Label
                    {
                        // Glyph drawn from a different font family than the edit row's glyph.
                        Text = "D", FontFamily = "ZalvonoCommonFont",
                        FontSize = 25, HorizontalOptions = LayoutOptions.Center,
                        TextColor = Color.Gray, VerticalOptions = LayoutOptions.CenterAndExpand,
                        Margin = new Thickness(0, 0, 5, 0)
                    },
                    {deleteAmountText, 1, 0}
                }
            }
        };
        // Same source element as the other rows; only the command name on its BindingContext
        // differs.
        deleteAmount.SetBinding(SfEffectsView.TouchUpCommandProperty, new Binding("BindingContext.PopupDeleteAmountCommand", source: this.FindByName<object>("WaiterFoodMenuSearch")));
        deleteAmount.SetBinding(SfEffectsView.TouchUpCommandParameterProperty, new Binding("."));

        // Text label for the side-dishes row.
        var sideDishesText = new Label
        {
            Style = GetStyle("LabelButtonStyle"),
            VerticalOptions = LayoutOptions.Center,
            VerticalTextAlignment = TextAlignment.Center, MaxLines = 1,
            HorizontalOptions = LayoutOptions.FillAndExpand
        };
        sideDishesText.SetBinding(Label.TextProperty, Translate("lbl_WaiterFoodMenu_PopupShowSideDish"));

        // Side-dishes row; its grid carries the extra top padding of 5.
        var sideDishes = new SfEffectsView
        {
            Style = GetStyle("KeyboardEffectColorTheme"),
            CornerRadius = new Thickness(5),
            Padding = new Thickness(10, 5, 10, 15),
            TouchDownEffects = SfEffects.Selection,
            Content = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition {Width = GridLength.Auto},
                    new ColumnDefinition {Width = GridLength.Star},
                },
                Padding = new Thickness(0, 5, 0, 0),
                Children =
                {
                    new Label
                    {
                        Text = "+", FontFamily = "ZalvonoCommonFont",
                        FontSize = 25, HorizontalOptions = LayoutOptions.Center,
                        TextColor = Color.Gray, VerticalOptions = LayoutOptions.CenterAndExpand,
                        Margin = new Thickness(0, 0, 5, 0)
                    },
                    {sideDishesText, 1, 0}
                }
            }
        };
        // Binds to PopupOpenSideDishesCommand, with the row's item again passed as parameter on
        // the next line.
        sideDishes.SetBinding(SfEffectsView.TouchUpCommandProperty, new Binding("BindingContext.PopupOpenSideDishesCommand", source: this.FindByName<object>("WaiterFoodMenuSearch")));
        sideDishes.SetBinding(SfEffectsView.TouchUpCommandParameterProperty, new Binding("."));

        // Text label for the split-meals row.
        var splitMealsText = new Label
        {
            Style = GetStyle("LabelButtonStyle"),
            VerticalOptions = LayoutOptions.Center,
            VerticalTextAlignment = TextAlignment.Center, MaxLines = 1,
            HorizontalOptions = LayoutOptions.FillAndExpand
        };
        splitMealsText.SetBinding(Label.TextProperty, Translate("lbl_BillOpen_PopupMenuItem_SeparatorMeal"));

        // Split-meals row, laid out like the side-dishes row.
        var splitMeals = new SfEffectsView
        {
            Style = GetStyle("KeyboardEffectColorTheme"),
            CornerRadius = new Thickness(5),
            Padding = new Thickness(10, 5, 10, 15),
            TouchDownEffects = SfEffects.Selection,
            Content = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition {Width = GridLength.Auto},
                    new ColumnDefinition {Width = GridLength.Star},
                },
                Padding = new Thickness(0, 5, 0, 0),
                Children =
                {
                    new Label
                    {
                        Text = "d", FontFamily = "GarvetraFont",
                        FontSize = 25, HorizontalOptions = LayoutOptions.Center,
                        TextColor = Color.Gray, VerticalOptions = LayoutOptions.CenterAndExpand,
                        Margin = new Thickness(0, 0, 5, 0)
                    },
                    {splitMealsText, 1, 0}
                }
            }
        };
        // Touch-up runs PopupSplitMealsCommand on the named element's binding context.
        splitMeals.SetBinding(SfEffectsView.TouchUpCommandProperty, new Binding("BindingContext.PopupSplitMealsCommand", source: this.FindByName<object>("WaiterFoodMenuSearch")));
        splitMeals.SetBinding(SfEffectsView.TouchUpCommandParameterProperty, new Binding("."));

        // Text label for the detail row, the last action in the column.
        var openDetailText = new Label
        {
            Style = GetStyle("LabelButtonStyle"),
            VerticalOptions = LayoutOptions.Center,
            VerticalTextAlignment = TextAlignment.Center, MaxLines = 1,
            HorizontalOptions = LayoutOptions.FillAndExpand
        };
        openDetailText.SetBinding(Label.TextProperty, Translate("lbl_CustomerFoodMenu_PopupDetailPage"));

        // Detail row, same layout as the two rows above it.
        var openDetail = new SfEffectsView
        {
            Style = GetStyle("KeyboardEffectColorTheme"),
            CornerRadius = new Thickness(5),
            Padding = new Thickness(10, 5, 10, 15),
            TouchDownEffects = SfEffects.Selection,
            Content = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition {Width = GridLength.Auto},
                    new ColumnDefinition {Width = GridLength.Star},
                },
                Padding = new Thickness(0, 5, 0, 0),
                Children =
                {
                    new Label
                    {
                        Text = "I", FontFamily = "ZalvonoCommonFont",
                        FontSize = 25, HorizontalOptions = LayoutOptions.Center,
                        TextColor = Color.Gray, VerticalOptions = LayoutOptions.CenterAndExpand,
                        Margin = new Thickness(0, 0, 5, 0)
                    },
                    {openDetailText, 1, 0}
                }
            }
        };
        // Touch-up runs PopupOpenDetailCommand with the row's item as parameter.
        openDetail.SetBinding(SfEffectsView.TouchUpCommandProperty, new Binding("BindingContext.PopupOpenDetailCommand", source: this.FindByName<object>("WaiterFoodMenuSearch")));
        openDetail.SetBinding(SfEffectsView.TouchUpCommandParameterProperty, new Binding("."));

        // Nine Auto rows alternate action and separator: actions sit at rows 0, 2, 4, 6 and 8,
        // separators at 1, 3, 5 and 7, so deleteAmount lands in row 2. The ScrollView lets the
        // column scroll when the popup is shorter than its content.
        return new ScrollView
        {
            Content = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition {Height = GridLength.Auto},
                    new RowDefinition {Height = GridLength.Auto},
                    new RowDefinition {Height = GridLength.Auto},
                    new RowDefinition {Height = GridLength.Auto},
                    new RowDefinition {Height = GridLength.Auto},
                    new RowDefinition {Height = GridLength.Auto},
                    new RowDefinition {Height = GridLength.Auto},
                    new RowDefinition {Height = GridLength.Auto},
                    new RowDefinition {Height = GridLength.Auto},
                },
                Children =
                {
                    {editAmount, 0, 0},
                    {
                        new BoxView
                        {
                            // A BoxView with HeightRequest 1 and End alignment draws a one-unit
                            // gray line at the bottom of its Auto row, which is therefore one unit
                            // tall.
                            VerticalOptions = LayoutOptions.End,
                            HeightRequest = 1, BackgroundColor = Color.Gray,
                            HorizontalOptions = LayoutOptions.Fill
                        },
                        0, 1
                    },
                    {deleteAmount, 0, 2},
                    {
                        new BoxView
                        {
                            // Separator between delete amount and side dishes.
                            VerticalOptions = LayoutOptions.End,
                            HeightRequest = 1, BackgroundColor = Color.Gray,
                            HorizontalOptions = LayoutOptions.Fill
                        },
                        0, 3
                    },
                    {sideDishes, 0, 4},
                    {
                        new BoxView
                        {
                            // Separator between side dishes and split meals.
                            VerticalOptions = LayoutOptions.End,
                            HeightRequest = 1, BackgroundColor = Color.Gray,
                            HorizontalOptions = LayoutOptions.Fill
                        },
                        0, 5
                    },
                    {splitMeals, 0, 6},
                    {
                        new BoxView
                        {
                            // Last separator, above the detail row; no line follows the final
                            // action.
                            VerticalOptions = LayoutOptions.End,
                            HeightRequest = 1, BackgroundColor = Color.Gray,
                            HorizontalOptions = LayoutOptions.Fill
                        },
                        0, 7
                    },
                    {openDetail, 0, 8}
                }
            }
        };
    }

    /// <summary>
    /// Static helper that wraps the language key in a TranslateExtension and returns the binding
    /// the extension provides.
    /// </summary>
    private static BindingBase Translate(string key)
    {
        // ProvideValue receives null as its service provider, so the extension has to produce its
        // binding without one.
        return new TranslateExtension {Text = key}.ProvideValue(null);
    }

    /// <summary>
    /// Resolves a style by key, preferring the page's own resources so a page entry overrides an
    /// application entry with the same key.
    /// </summary>
    private Style GetStyle(string key)
    {
        // TryGetValue avoids an exception when the key is absent from the page dictionary; the
        // cast still throws if the entry is not a Style.
        if (Resources.TryGetValue(key, out var value))
            return (Style) value;
        // Fallback to application resources; the indexer throws KeyNotFoundException when the key
        // is missing there as well, which aborts template construction.
        return (Style) Application.Current.Resources[key];
    }
}
