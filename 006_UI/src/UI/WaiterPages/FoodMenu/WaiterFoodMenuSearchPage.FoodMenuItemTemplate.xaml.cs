/*
 * Builds the cell used for each food menu item in the search page's list, entirely in code.
 * FoodMenuItemTemplate wraps FoodMenuItem_View in a DataTemplate, and that method nests a two-row,
 * three-column grid inside a touch effects view inside a badge view. The labels, image, colours
 * and badge text bind to the item's own binding context. The tap and long-press commands bind
 * instead to the view model of the page element named "WaiterFoodMenuSearch".
 */
using System;
using GARVETRA.Settings;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;
using GARVETRA.Controls.Zalvono_ListView;
using GARVETRA.Model.StaticData;
using GARVETRA.UI.WaiterViewModels.Table;
using Xamarin.Forms;
using GARVETRA.Helpers.GestureRecognizer;
using GARVETRA.AppEngine;
using GARVETRA.UI.WaiterPages.Table;
using GARVETRA.UI.Shared.Navigation;
using Xamarin.Essentials;
using Sync = Syncfusion.ListView.XForms;
using GARVETRA.Controls.Zalvono_Entry;
using CommunityToolkit.Mvvm.Messaging;
using GARVETRA.ViewModels.Messages;
using GARVETRA.TableLayout;

using StyleModels;
using GARVETRA.Helpers.Alert;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.EffectsView;
using Xamarin.CommunityToolkit.Extensions;
using GARVETRA.Helpers;
using Syncfusion.XForms.BadgeView;
using GARVETRA.Helpers.Navigation;
using GARVETRA.UI.WaiterViewModels.FoodMenuV3Models.StaticDataAndFunctions;
using GARVETRA.UI.WaiterViewModels.FoodMenu;
using GARVETRA.Point_of_Sales.Functions;

namespace GARVETRA.UI.WaiterPages.FoodMenu
{
    public partial class WaiterFoodMenuSearchPage : ContentPage, IDisposable
    {

        DataTemplate FoodMenuItemTemplate()
        {
            // The lambda defers construction, so each cell the list creates gets its own view tree
            // and no controls are shared between items.
            return new DataTemplate(() => FoodMenuItem_View());
        }

        SfBadgeView FoodMenuItem_View()
        {
            // The root grid must exist before children are added, because each child's row and
            // column attached properties are resolved against it.
            Grid grid = MainGrid_Root();
            grid.Children.Add(MainImage_Show());
            grid.Children.Add(Label_Name());

            // The CashRegisterCode label sits in its own single-cell grid at row 1, column 1, so
            // the label's vertical options apply inside that cell only.
            Grid gridCustomName = new Grid();
            Grid.SetRow(gridCustomName, 1);
            Grid.SetColumn(gridCustomName, 1);
            gridCustomName.Children.Add(Label_CustomName());
            grid.Children.Add(gridCustomName);

            // The price label is wrapped the same way at row 1, column 2, which right-aligns it
            // within the last column.
            Grid gridCode = new Grid();
            Grid.SetRow(gridCode, 1);
            Grid.SetColumn(gridCode, 2);
            gridCode.Children.Add(Label_Code());
            grid.Children.Add(gridCode);

            SfEffectsView effectView = EffectView();
            effectView.Content = grid;

            SfBadgeView badgeView = new SfBadgeView { Content = effectView };
            // The badge shows whatever text the item exposes through Show_ActiveBillAmountNotSend.
            badgeView.SetBinding(SfBadgeView.BadgeTextProperty, path: "Show_ActiveBillAmountNotSend");

            {
                // The badge sits at the bottom-left corner, offset by -2 horizontally and 2
                // vertically, with white 20-point text on green.
                BadgeSetting badgeSetting = new BadgeSetting()
                {
                    BadgeType = BadgeType.None,
                    BadgePosition = BadgePosition.BottomLeft,
                    FontSize = 20,
                    Offset = new Point(-2, 2),
                    BackgroundColor = Color.Green,
                    TextColor = Color.White,
                    BadgeAlignment = BadgeAlignment.End,
                };

                badgeView.BadgeSettings = badgeSetting;
            }

            return badgeView;
        }

        Grid MainGrid_Root()
        {
            // The rows split the height 70:30 by star sizing. For a 100-unit cell, padding removes
            // 3 + 5 = 8, leaving 92, so the rows get about 64.4 and 27.6. Column 0 is Auto, sized
            // to the 60-wide image, and the rest of the width is split evenly between columns 1
            // and 2.
            Grid g = new Grid
            {
                StyleId = "fro_Grid_FoodMenu",
                Padding = new Thickness(6, 3, 5, 5),
                RowDefinitions =
                            {
                                new RowDefinition{Height =new GridLength(70,GridUnitType.Star) },
                                new RowDefinition{Height =new GridLength(30,GridUnitType.Star) },

                            },
                ColumnDefinitions =
                 {
                     new ColumnDefinition{Width =new GridLength(1,GridUnitType.Auto) },
                      new ColumnDefinition{Width =new GridLength(1,GridUnitType.Star) },
                      new ColumnDefinition{Width =new GridLength(1,GridUnitType.Star) }
                 }

            };
            return g;
        }
        Image MainImage_Show()
        {
            // The 60x60 image spans both rows of column 0, so it is centred over the full cell
            // height.
            Image p = new Image { WidthRequest = 60, HeightRequest = 60, HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.Center };
            p.SetBinding(Image.SourceProperty, path: "Image");
            Grid.SetRow(p, 0);
            Grid.SetColumn(p, 0);
            Grid.SetRowSpan(p, 2);
            return p;
        }
        Label Label_Name()
        {
            Label p = new Label { HorizontalOptions = LayoutOptions.StartAndExpand, VerticalOptions = LayoutOptions.Center, HorizontalTextAlignment = TextAlignment.Start, FontSize = 14 };
            p.SetBinding(Label.TextProperty, path: "Name");
            p.SetBinding(Label.TextColorProperty, path: "ColorText");
            // Column and span come from the item, so each item decides where its name starts and
            // how many columns it covers. Row stays fixed at 0, and text wraps to at most three
            // lines.
            p.SetBinding(Grid.ColumnProperty, path: "GridColumn_Placement");
            p.SetBinding(Grid.ColumnSpanProperty, path: "GridColumnSpan_Name");
            Grid.SetRow(p, 0);
            p.MaxLines = 3;
            return p;
        }
        Label Label_CustomName()
        {
            Label p = new Label { VerticalOptions = LayoutOptions.StartAndExpand, HorizontalTextAlignment = TextAlignment.Start, FontSize = 14 };
            p.SetBinding(Label.TextProperty, path: "CashRegisterCode");
            p.SetBinding(Label.TextColorProperty, path: "ColorText");
            p.MaxLines = 1;
            return p;
        }
        Label Label_Code()
        {
            Label p = new Label { VerticalOptions = LayoutOptions.Start, HorizontalTextAlignment = TextAlignment.End, FontSize = 16, FontAttributes = FontAttributes.Bold };
            // The bold, right-aligned price uses its own colour binding, ColorPrice, separate from
            // the name's ColorText.
            p.SetBinding(Label.TextProperty, path: "Show_PriceWithVAT");
            p.SetBinding(Label.TextColorProperty, path: "ColorPrice");
            p.MaxLines = 1;
            return p;
        }

        SfEffectsView EffectView()
        {
            string F_Name = "fro_SfEffectCategory";
            SfEffectsView p = new SfEffectsView { CornerRadius = new Thickness(5), StyleId = F_Name, TouchDownEffects = Syncfusion.XForms.EffectsView.SfEffects.Selection };
            // The background colour is bound per item through ItemColor. Touch-down shows a
            // selection effect inside 5-unit rounded corners.
            p.SetBinding(Xamarin.Forms.Layout.BackgroundColorProperty, path: "ItemColor");
            // This is a dynamic resource, so the style follows later changes to the
            // KeyboardEffectColorTheme resource. Locally set values still take precedence over the
            // style's setters.
            p.SetDynamicResource(StyleProperty, "KeyboardEffectColorTheme");
            // The command path runs through the named element's BindingContext, so tap and
            // long-press reach the page view model. The "." parameters pass the tapped item
            // itself.
            p.SetBinding(Xamarin.CommunityToolkit.Effects.TouchEffect.CommandProperty, new Binding("BindingContext.MenuItemTouchUpCommand", source: this.FindByName<object>("WaiterFoodMenuSearch")));
            p.SetBinding(Xamarin.CommunityToolkit.Effects.TouchEffect.CommandParameterProperty, path: ".");
            p.SetBinding(Xamarin.CommunityToolkit.Effects.TouchEffect.LongPressCommandProperty, new Binding("BindingContext.MenuItemLongPressCommand", source: this.FindByName<object>("WaiterFoodMenuSearch")));
            p.SetBinding(Xamarin.CommunityToolkit.Effects.TouchEffect.LongPressCommandParameterProperty, path: ".");
            p.Margin = new Thickness(5, 5, 5, 5);
            return p;
        }

    }
}
