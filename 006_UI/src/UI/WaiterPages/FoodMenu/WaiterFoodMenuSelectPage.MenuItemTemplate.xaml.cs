/*
 * Builds the view for one menu item, a tappable tile showing the item's image, name, cash-register
 * code and price, with a badge in the top-left corner. Every value on the tile comes from bindings
 * against the item, so the method only sets up the structure and returns a new view tree on each
 * call. Tap and long-press commands are taken from the view model behind the element named
 * "WaiterFoodMenuSelect", and the pressed item is passed as their parameter. The tree is nested as
 * badge view, then ripple effects view, then a two-row, three-column grid.
 */
using Syncfusion.XForms.BadgeView;
using Syncfusion.XForms.EffectsView;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace GARVETRA.UI.WaiterPages.FoodMenu
{
   public partial class WaiterFoodMenuSelectPage : ContentPage
   {
            object LoadDataTemplate()
            {
                // Located by name so the command bindings below can reach that element's
                // BindingContext, since each tile's own context is the menu item.
                var menuSelect = this.FindByName("WaiterFoodMenuSelect");

                object effectStyle;
                // Page resources are checked first, then application resources; if neither has the
                // key, effectStyle stays null and the effects view gets no style.
                if (!Resources.TryGetValue("KeyboardEffectColorTheme", out effectStyle))
                    Application.Current.Resources.TryGetValue("KeyboardEffectColorTheme", out effectStyle);

                var effectsView = new SfEffectsView
                {
                    Style = effectStyle as Style,
                    CornerRadius = new Thickness(5),
                    TouchDownEffects = SfEffects.Ripple,
                    StyleId = "fro_SfEffectCategory",
                    Margin = new Thickness(5, 5, 5, 5)
                };
                // Bindings without an explicit source resolve against the tile's BindingContext,
                // which is the menu item.
                effectsView.SetBinding(VisualElement.BackgroundColorProperty, new Binding("ItemColor", BindingMode.Default));
                // The command path is resolved through menuSelect's BindingContext because the
                // item itself does not hold the command.
                effectsView.SetBinding(TouchEffect.CommandProperty, new Binding("BindingContext.MenuItemTouchUpCommand", BindingMode.Default, source: menuSelect));
                // "." binds the whole item, so the command receives the tapped item rather than
                // one of its properties.
                effectsView.SetBinding(TouchEffect.CommandParameterProperty, new Binding("."));
                effectsView.SetBinding(TouchEffect.LongPressCommandProperty, new Binding("BindingContext.MenuItemLongPressCommand", BindingMode.Default, source: menuSelect));
                effectsView.SetBinding(TouchEffect.LongPressCommandParameterProperty, new Binding("."));

                // Row heights are proportional, so on a 100-unit-tall tile the rows get 70 and 30
                // units; the Auto column fits the image and the two star columns share the
                // remaining width equally.
                var grid = new Grid
                {
                    RowDefinitions = {new RowDefinition {Height=(GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("70*") },
                                      new RowDefinition {Height=(GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("30*")} },
                    ColumnDefinitions = {new ColumnDefinition {Width=(GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("Auto")},
                                      new ColumnDefinition {Width=(GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("*")},
                                      new ColumnDefinition {Width=(GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("*")} },
                    Padding = new Thickness(6, 3, 5, 5),
                    StyleId = "fro_Grid_FoodMenu"
                };

                // The fixed 60 by 60 size sets the width of the Auto column.
                var image = new Image { VerticalOptions = LayoutOptions.Center,
                                        HorizontalOptions = LayoutOptions.Start,
                                        HeightRequest=60,
                                        WidthRequest=60
                };
                image.SetBinding(Image.SourceProperty, new Binding("Image", BindingMode.Default));
                Grid.SetRow(image, 0);
                Grid.SetColumn(image, 0);
                // Spanning both rows keeps the image in column 0 beside the name and the code and
                // price line.
                Grid.SetRowSpan(image, 2);
                grid.Children.Add(image);

                // Type converters parse the same strings XAML attributes would, so these values
                // match the markup form.
                var nameLabel = new Label { HorizontalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Start"),
                                        VerticalOptions = LayoutOptions.Center,
                                        HorizontalOptions = LayoutOptions.StartAndExpand,
                                        FontSize = (double)new FontSizeConverter().ConvertFromInvariantString("14"),
                                        MaxLines=3
                };
                nameLabel.SetBinding(Label.TextProperty, new Binding("Name", BindingMode.Default));
                nameLabel.SetBinding(Label.TextColorProperty, new Binding("ColorText", BindingMode.Default));
                Grid.SetRow(nameLabel, 0);
                // Column and span come from the item, so each item decides where its name sits and
                // how many columns it covers.
                nameLabel.SetBinding(Grid.ColumnProperty, new Binding("GridColumn_Placement", BindingMode.Default));
                nameLabel.SetBinding(Grid.ColumnSpanProperty, new Binding("GridColumnSpan_Name", BindingMode.Default));
                grid.Children.Add(nameLabel);

                // Each bottom-row label is wrapped in its own grid, and the wrapper grid is the
                // element placed in the outer grid cell.
                var codeGrid = new Grid();
                var codeLabel = new Label { HorizontalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Start"),
                                            VerticalOptions = LayoutOptions.StartAndExpand,
                                            FontSize = (double)new FontSizeConverter().ConvertFromInvariantString("14"),
                                            MaxLines=1
                };
                // MaxLines of 1 keeps the code on one line so it cannot push into the price
                // column.
                codeLabel.SetBinding(Label.TextProperty, new Binding("CashRegisterCode", BindingMode.Default));
                codeLabel.SetBinding(Label.TextColorProperty, new Binding("ColorText", BindingMode.Default));
                codeGrid.Children.Add(codeLabel);
                Grid.SetRow(codeGrid, 1);
                Grid.SetColumn(codeGrid, 1);
                grid.Children.Add(codeGrid);

                var priceGrid = new Grid();
                var priceLabel = new Label { HorizontalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("End"),
                                             VerticalOptions = LayoutOptions.Start,
                                             FontSize = (double)new FontSizeConverter().ConvertFromInvariantString("16"),
                                             FontAttributes= (FontAttributes)new FontAttributesConverter().ConvertFromInvariantString("Bold"),
                                             MaxLines=1
                };
                // Aligned to the end so the price sits at the right edge of column 2.
                priceLabel.SetBinding(Label.TextProperty, new Binding("Show_PriceWithVAT", BindingMode.Default));
                priceLabel.SetBinding(Label.TextColorProperty, new Binding("ColorPrice", BindingMode.Default));
                priceGrid.Children.Add(priceLabel);
                Grid.SetRow(priceGrid, 1);
                Grid.SetColumn(priceGrid, 2);
                grid.Children.Add(priceGrid);

                // The grid is the effects view's content, so taps anywhere on the tile trigger the
                // ripple and the bound commands.
                effectsView.Content = grid;

                var badgeView = new SfBadgeView
                {
                    BadgeSettings = new BadgeSetting
                    {
                        BadgeType = BadgeType.Warning,
                        BackgroundColor = Color.Green,
                        TextColor = Color.White,
                        FontSize = (double)new FontSizeConverter().ConvertFromInvariantString("20"),
                        BadgePosition = BadgePosition.TopLeft,
                        Offset = (Point)new PointTypeConverter().ConvertFromInvariantString("-2, 2"),
                        BadgeAlignment = BadgeAlignment.Start
                    },
                    Content = effectsView
                };
                // The badge text comes from the item and is shown on top of the whole tile.
                badgeView.SetBinding(SfBadgeView.BadgeTextProperty, new Binding("Show_ActiveBillAmountNotSend"));

                return badgeView;
            }


        }
}
