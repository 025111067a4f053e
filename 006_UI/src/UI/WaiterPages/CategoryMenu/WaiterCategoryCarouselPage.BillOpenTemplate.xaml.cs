/*
 * Builds in code the data template for the carousel page: each item it shows becomes a vertical
 * column of tappable menu entries with an icon glyph, a translated caption and a grey divider. The
 * first four entries are SfEffectsView controls that ripple on touch; their touch-up command is
 * looked up on the carousel's BindingContext, and the templated item is passed as the parameter.
 * The last two entries are plain grids with tap gestures bound to commands from the same
 * BindingContext, with no parameter. Styles are fetched from application resources by key, so
 * those keys must exist when an item is realized.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.XForms.EffectsView;

using GARVETRA.Helpers.Language;

namespace GARVETRA.UI.WaiterPages.CategoryMenu
{
    public partial class WaiterCategoryCarouselPage : Controls.Zalvono_CarouselPage.Zalvono_CarouselPage, IDisposable
    {
        /// <summary>
        /// Returns a template whose factory lambda runs once per realized item, so each item gets
        /// its own new tree of views and bindings; nothing built inside is shared between items.
        /// </summary>
        DataTemplate LoadDataTemplate()
        {
            // The factory must return the root view, here OuterGrid, whose BindingContext becomes
            // the item being shown; every relative binding below resolves against that item.
            return new DataTemplate(() =>
            {
                // Turns a resource key into a binding by calling the extension directly with no
                // service provider, so captions are bound rather than set to fixed strings and
                // follow whatever that binding yields.
                BindingBase Translate(string key) => new TranslateExtension { Text = key }.ProvideValue(null);

                // Six auto-height rows, so each row is as tall as its tallest child and an empty
                // auto row takes no space.
                var OuterGrid = new Grid()
                {
                    RowDefinitions = {
                        new RowDefinition { Height=GridLength.Auto },
                        new RowDefinition { Height=GridLength.Auto },
                        new RowDefinition { Height=GridLength.Auto },
                        new RowDefinition { Height=GridLength.Auto },
                        new RowDefinition { Height=GridLength.Auto },
                        new RowDefinition { Height=GridLength.Auto }
                    }
                };

                // Caption for the first entry; MaxLines 1 with FillAndExpand keeps it on a single
                // line across the star column next to the icon.
                var ps_BillOpen_Separator_AppMenu_BillPrint_Label = new Label
                {
                    Style = (Style)Application.Current.Resources["LabelButtonStyle"],
                    MaxLines=1,
                    HorizontalOptions= LayoutOptions.FillAndExpand,
                    VerticalOptions= LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                // The text is a binding, not a literal, so it is set with SetBinding instead of
                // the Text property.
                ps_BillOpen_Separator_AppMenu_BillPrint_Label.SetBinding(Label.TextProperty, Translate("lbl_BillOpen_PopupMenuItem_EditAmount"));

                // A ripple shows on touch down, and the command fires on touch up. This first
                // entry has 15 units of top padding, while the later effect entries use 5.
                SfEffectsView ps_BillOpen_Separator_AppMenu_BillPrint = new SfEffectsView
                {
                    Style = (Style)Application.Current.Resources["KeyboardEffectColorTheme"],
                    CornerRadius = new Thickness(5),
                    Padding = new Thickness(10, 15, 10, 15),
                    TouchDownEffects = SfEffects.Ripple,


                    Content = new Grid()
                    {
                        ColumnDefinitions = {
                            new ColumnDefinition { Width = GridLength.Auto },
                            new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                        },
                        Children = {
                            new Label { Text = "4", FontFamily="GarvetraFont", FontSize = 30, HorizontalOptions = LayoutOptions.Center, TextColor = Color.Gray, VerticalOptions = LayoutOptions.CenterAndExpand, Margin=new Thickness(0, 0, 5, 0)},
                            { ps_BillOpen_Separator_AppMenu_BillPrint_Label, 1, 0 },
                        },
                    }
                };
                // The source is the carousel control rather than the item, because inside the
                // template the BindingContext is the item; the path
                // "BindingContext.PopupEditAmountCommand" climbs to the carousel's own context to
                // reach the command.
                ps_BillOpen_Separator_AppMenu_BillPrint.SetBinding(SfEffectsView.TouchUpCommandProperty, new Binding("BindingContext.PopupEditAmountCommand", source: WaiterCategoryMenuCarousel));
                // Binding "." hands the entry's own BindingContext, the templated item, to the
                // command as its parameter.
                ps_BillOpen_Separator_AppMenu_BillPrint.SetBinding(SfEffectsView.TouchUpCommandParameterProperty, new Binding("."));
                // The entry and its divider share row 0; the divider's VerticalOptions End and
                // height 1 draw it as a line along the bottom of the entry.
                OuterGrid.Children.Add(ps_BillOpen_Separator_AppMenu_BillPrint, 0, 0);
                OuterGrid.Children.Add(new BoxView { VerticalOptions = LayoutOptions.End, HeightRequest = 1, BackgroundColor = Color.Gray, HorizontalOptions = LayoutOptions.Fill }, 0, 0);


                // Same caption setup as the first entry, repeated for the second.
                var ps_BillOpen_Separator_AppMenu_OrderNotice_Label = new Label
                {
                    Style = (Style)Application.Current.Resources["LabelButtonStyle"],
                    MaxLines=1,
                    HorizontalOptions= LayoutOptions.FillAndExpand,
                    VerticalOptions= LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                ps_BillOpen_Separator_AppMenu_OrderNotice_Label.SetBinding(Label.TextProperty, Translate("lbl_BillOpen_PopupMenuItem_OrderNotice"));

                // Built like the first entry, but with top padding 5.
                SfEffectsView ps_BillOpen_Separator_AppMenu_OrderNotice = new SfEffectsView
                {
                    Style = (Style)Application.Current.Resources["KeyboardEffectColorTheme"],
                    CornerRadius = new Thickness(5),
                    Padding = new Thickness(10, 5, 10, 15),
                    TouchDownEffects = SfEffects.Ripple,


                    Content = new Grid
                    {
                        ColumnDefinitions = {
                            new ColumnDefinition { Width = GridLength.Auto },
                            new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                        },
                        Children = {
                            new Label { Text = "i", FontFamily="GarvetraFont", FontSize = 25, HorizontalOptions = LayoutOptions.Center,  TextColor = Color.Gray, VerticalOptions = LayoutOptions.CenterAndExpand, Margin=new Thickness(0, 0, 5, 0)},
                            { ps_BillOpen_Separator_AppMenu_OrderNotice_Label, 1, 0 }
                        }
                    }
                };
                // Looks up PopupOrderNoticeCommand on the carousel's BindingContext; the item
                // again goes in as the parameter on the next line.
                ps_BillOpen_Separator_AppMenu_OrderNotice.SetBinding(SfEffectsView.TouchUpCommandProperty, new Binding("BindingContext.PopupOrderNoticeCommand", source: WaiterCategoryMenuCarousel));
                ps_BillOpen_Separator_AppMenu_OrderNotice.SetBinding(SfEffectsView.TouchUpCommandParameterProperty, new Binding("."));
                OuterGrid.Children.Add(ps_BillOpen_Separator_AppMenu_OrderNotice, 0, 1);
                OuterGrid.Children.Add(new BoxView { VerticalOptions = LayoutOptions.End, HeightRequest = 1, BackgroundColor = Color.Gray, HorizontalOptions = LayoutOptions.Fill }, 0, 1);

                // Caption for the third entry.
                var ps_BillOpen_Separator_AppMenu_SeparatorAfter_Label = new Label
                {
                    Style = (Style)Application.Current.Resources["LabelButtonStyle"],
                    MaxLines=1,
                    HorizontalOptions= LayoutOptions.FillAndExpand,
                    VerticalOptions= LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                ps_BillOpen_Separator_AppMenu_SeparatorAfter_Label.SetBinding(Label.TextProperty, Translate("lbl_BillOpen_PopupMenuItem_SeparatorMeal"));

                // Third effect entry, laid out like the second; it goes in row 2.
                SfEffectsView ps_BillOpen_Separator_AppMenu_SeparatorAfter = new SfEffectsView
                {
                    Style = (Style)Application.Current.Resources["KeyboardEffectColorTheme"],
                    CornerRadius = new Thickness(5),
                    Padding = new Thickness(10, 5, 10, 15),
                    TouchDownEffects = SfEffects.Ripple,


                    Content = new Grid
                    {
                        ColumnDefinitions = {
                            new ColumnDefinition { Width = GridLength.Auto },
                            new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                        },
                        Children = {
                            new Label { Text = "d", FontFamily="GarvetraFont", FontSize = 25, HorizontalOptions = LayoutOptions.Center,  TextColor = Color.Gray, VerticalOptions = LayoutOptions.CenterAndExpand, Margin=new Thickness(0, 0, 5, 0)},
                            { ps_BillOpen_Separator_AppMenu_SeparatorAfter_Label, 1, 0 }
                        }
                    },
                };
                // Touch up runs PopupCourseSeparatorAfterCommand from the carousel's
                // BindingContext with the templated item.
                ps_BillOpen_Separator_AppMenu_SeparatorAfter.SetBinding(SfEffectsView.TouchUpCommandProperty, new Binding("BindingContext.PopupCourseSeparatorAfterCommand", source: WaiterCategoryMenuCarousel));
                ps_BillOpen_Separator_AppMenu_SeparatorAfter.SetBinding(SfEffectsView.TouchUpCommandParameterProperty, new Binding("."));
                OuterGrid.Children.Add(ps_BillOpen_Separator_AppMenu_SeparatorAfter, 0, 2);
                OuterGrid.Children.Add(new BoxView { VerticalOptions = LayoutOptions.End, HeightRequest = 1, BackgroundColor = Color.Gray, HorizontalOptions = LayoutOptions.Fill }, 0, 2);

                // Caption for the fourth entry.
                var ps_BillOpen_Separator_AppMenu_Delete_Label = new Label
                {
                    Style = (Style)Application.Current.Resources["LabelButtonStyle"],
                    MaxLines=1,
                    HorizontalOptions= LayoutOptions.FillAndExpand,
                    VerticalOptions= LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                // Bound through the key "lbl_Delete", which does not follow the "lbl_BillOpen_"
                // key pattern of the captions above.
                ps_BillOpen_Separator_AppMenu_Delete_Label.SetBinding(Label.TextProperty, Translate("lbl_Delete"));

                // Its icon uses the ZalvonoCommonFont font family instead of GarvetraFont.
                SfEffectsView ps_BillOpen_Separator_AppMenu_Delete = new SfEffectsView
                {
                    Style = (Style)Application.Current.Resources["KeyboardEffectColorTheme"],
                    CornerRadius = new Thickness(5),
                    Padding = new Thickness(10, 5, 10, 15),
                    TouchDownEffects = SfEffects.Ripple,


                    Content = new Grid
                    {
                        ColumnDefinitions = {
                            new ColumnDefinition { Width = GridLength.Auto },
                            new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                        },
                        Children = {
                            new Label { Text = "D", FontFamily="ZalvonoCommonFont", FontSize = 25, HorizontalOptions = LayoutOptions.Center,  TextColor = Color.Gray, VerticalOptions = LayoutOptions.CenterAndExpand, Margin=new Thickness(0, 0, 5, 0) },
                            { ps_BillOpen_Separator_AppMenu_Delete_Label, 1, 0 }
                        }
                    }
                };
                // Touch up runs BillItemDeleteCommand from the carousel's BindingContext, passing
                // the item the template is showing.
                ps_BillOpen_Separator_AppMenu_Delete.SetBinding(SfEffectsView.TouchUpCommandProperty, new Binding("BindingContext.BillItemDeleteCommand", source: WaiterCategoryMenuCarousel));
                ps_BillOpen_Separator_AppMenu_Delete.SetBinding(SfEffectsView.TouchUpCommandParameterProperty, new Binding("."));
                OuterGrid.Children.Add(ps_BillOpen_Separator_AppMenu_Delete, 0, 3);
                // This divider is placed in row 4, not in row 3 with the delete entry, so it is
                // drawn at the bottom of row 4, which holds nothing else.
                OuterGrid.Children.Add(new BoxView { VerticalOptions = LayoutOptions.End, HeightRequest = 1, BackgroundColor = Color.Gray, HorizontalOptions = LayoutOptions.Fill }, 0, 4);


                // HorizontalOptions Start makes this caption only as wide as its text. Unlike the
                // first four captions, it has no MaxLines limit.
                var ps_BillOpen_Separator_PopupAppMenu_OnlySend_Label = new Label
                {
                    Style = (Style)Application.Current.Resources["LabelButtonStyle"],
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center
                };
                ps_BillOpen_Separator_PopupAppMenu_OnlySend_Label.SetBinding(Label.TextProperty, Translate("lbl_BillOpenAppMenu_OnlySend"));
                // Black text under the light app theme and white under the dark theme; the colour
                // follows the theme whenever it changes.
                ps_BillOpen_Separator_PopupAppMenu_OnlySend_Label.SetAppThemeColor(Label.TextColorProperty, Color.Black, Color.White);

                // Two rows: row 0 is auto and holds the icon and caption, row 1 is star and holds
                // a divider. The divider's right margin of 10 stops it short of the right edge.
                var ps_BillOpen_Separator_PopupAppMenu_OnlySend_Grid = new Grid()
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    RowDefinitions = {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = new GridLength(1, GridUnitType.Star) }
                    },
                    ColumnDefinitions = {
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                    },
                    Children = {
                        { new Grid()
                        {
                            // Vertical padding of 6 stands in for the padding the effect entries
                            // get from SfEffectsView.
                            Padding = new Thickness(0, 6, 0, 6),
                            ColumnDefinitions = {
                                new ColumnDefinition { Width = GridLength.Auto },
                                new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                            },
                            Children = {
                                new Label { Text = "P", FontFamily="ZalvonoCommonFont", FontSize = 25, HorizontalOptions = LayoutOptions.Center,  TextColor = Color.Gray, VerticalOptions = LayoutOptions.CenterAndExpand, Margin = new Thickness(5,0,5,0)},
                                { ps_BillOpen_Separator_PopupAppMenu_OnlySend_Label, 1, 0 },
                            },
                        }, 0, 0 },
                        { new BoxView { VerticalOptions = LayoutOptions.End, HeightRequest = 1, BackgroundColor = Color.Gray, HorizontalOptions = LayoutOptions.Fill, Margin = new Thickness(0, 0, 10, 0) }, 0, 1 },
                    },
                };
                // A tap gesture is used instead of SfEffectsView, so this entry shows no ripple.
                var ps_BillOpen_Separator_PopupAppMenu_OnlySend_Tap = new TapGestureRecognizer();
                // Only the command is bound, not CommandParameter, so the command receives that
                // property's default value instead of the templated item.
                ps_BillOpen_Separator_PopupAppMenu_OnlySend_Tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.PopupOnlySendCommand", source: WaiterCategoryMenuCarousel));
                ps_BillOpen_Separator_PopupAppMenu_OnlySend_Grid.GestureRecognizers.Add(ps_BillOpen_Separator_PopupAppMenu_OnlySend_Tap);
                // Placed in row 5, the last of the six defined rows.
                OuterGrid.Children.Add(ps_BillOpen_Separator_PopupAppMenu_OnlySend_Grid, 0, 5);

                // Caption for the print entry, set up like the caption of the entry above it.
                var ps_BillOpen_Separator_PopupAppMenu_PrintOrder_Label = new Label
                {
                    Style = (Style)Application.Current.Resources["LabelButtonStyle"],
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center
                };
                // Bound through the key "lbl_BillOpenAppMenu_PrintOrder", with the same
                // theme-dependent colour on the next line.
                ps_BillOpen_Separator_PopupAppMenu_PrintOrder_Label.SetBinding(Label.TextProperty, Translate("lbl_BillOpenAppMenu_PrintOrder"));
                ps_BillOpen_Separator_PopupAppMenu_PrintOrder_Label.SetAppThemeColor(Label.TextColorProperty, Color.Black, Color.White);

                // Laid out the same way as the grid above: the icon and caption go in row 0, and a
                // divider with a right margin goes in row 1.
                var ps_BillOpen_Separator_PopupAppMenu_PrintOrder_Grid = new Grid()
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    RowDefinitions = {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = new GridLength(1, GridUnitType.Star) }
                    },
                    ColumnDefinitions = {
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                    },
                    Children = {
                        { new Grid()
                        {
                            Padding = new Thickness(0, 6, 0, 6),
                            ColumnDefinitions = {
                                new ColumnDefinition { Width = GridLength.Auto },
                                new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                            },
                            Children = {
                                new Label { Text = "K", FontFamily="GarvetraFont", FontSize = 25, HorizontalOptions = LayoutOptions.Center,  TextColor = Color.Gray, VerticalOptions = LayoutOptions.CenterAndExpand, Margin = new Thickness(5,0,5,0)},
                                { ps_BillOpen_Separator_PopupAppMenu_PrintOrder_Label, 1, 0 },
                            },
                        }, 0, 0 },
                        { new BoxView { VerticalOptions = LayoutOptions.End, HeightRequest = 1, BackgroundColor = Color.Gray, HorizontalOptions = LayoutOptions.Fill, Margin = new Thickness(0, 0, 10, 0) }, 0, 1 },
                    },
                };
                // Like the entry above, a tap gesture without ripple feedback.
                var ps_BillOpen_Separator_PopupAppMenu_PrintOrder_Tap = new TapGestureRecognizer();
                // PopupPrintOrderCommand is read from the carousel's BindingContext; no parameter
                // is bound.
                ps_BillOpen_Separator_PopupAppMenu_PrintOrder_Tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.PopupPrintOrderCommand", source: WaiterCategoryMenuCarousel));
                ps_BillOpen_Separator_PopupAppMenu_PrintOrder_Grid.GestureRecognizers.Add(ps_BillOpen_Separator_PopupAppMenu_PrintOrder_Tap);
                // Row index 6 is one past the six rows OuterGrid defines.
                OuterGrid.Children.Add(ps_BillOpen_Separator_PopupAppMenu_PrintOrder_Grid, 0, 6);

                // The finished grid is returned to the template, which owns it for the life of
                // that realized item.
                return OuterGrid;
            });
        }
    }
}
