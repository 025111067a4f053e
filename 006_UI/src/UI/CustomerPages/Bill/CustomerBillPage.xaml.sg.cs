/*
 * Builds in code the visual tree for one bill line and returns it wrapped in a ContentView.
 * LoadDataTemplate first looks up the element named CustomerBill so that command bindings can
 * reach that element's BindingContext. All other bindings read the bill item that becomes the
 * template's BindingContext. The tree is a touch-effect card with a header row, an optional
 * printer notice and a row of amount and prices, followed by a separator line. The long-press,
 * decrease and increase actions each pass the bill item itself to a command on the CustomerBill
 * element's BindingContext.
 */
using System;
using global::Xamarin.Forms;
using global::Syncfusion.XForms.EffectsView;
namespace GARVETRA.UI.CustomerPages.Bill {
    public partial class CustomerBillPage : global::Xamarin.Forms.ContentPage, IDisposable {
        private sealed partial class BillItemTemplate {
            internal object LoadDataTemplate() {
                // Takes the last entry of parentValues and searches its name scope for
                // CustomerBill. parentValues must be non-empty and its last entry must be an
                // Element, otherwise the index or the cast throws before any view is built. The
                // element found here is the binding source for every command below, because inside
                // the template the BindingContext is the bill item, not the object that owns the
                // commands.
                var customerBill = ((Element)parentValues[parentValues.Length - 1]).FindByName<object>("CustomerBill");

                // The outer grid's star row holds the card and its Auto row holds the course
                // separator, so the separator takes only its own height when visible and collapses
                // when hidden.
                var itemGrid = new Grid();
                itemGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                itemGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

                var effectsView = new SfEffectsView();
                // Children drawn outside the effects view's bounds are cut off.
                effectsView.SetValue(Layout.IsClippedToBoundsProperty, true);
                // Uses white under the light app theme and a dark grey under the dark theme, and
                // switches automatically when the theme changes.
                effectsView.SetAppThemeColor(VisualElement.BackgroundColorProperty, Color.White, Color.FromHex("#262626"));
                effectsView.SetValue(Layout.PaddingProperty, new Thickness(10, 5, 10, 5));
                effectsView.SetValue(SfEffectsView.CornerRadiusProperty, new Thickness(10));
                // Pressing the card scales it as touch feedback.
                effectsView.SetValue(SfEffectsView.TouchDownEffectsProperty, SfEffects.Scale);
                // A dynamic resource lookup, so the style follows later changes to the
                // KeyboardEffectColorTheme resource without rebuilding the template.
                effectsView.SetDynamicResource(VisualElement.StyleProperty, "KeyboardEffectColorTheme");
                // The path starts at BindingContext because the source is the CustomerBill
                // element, so the command is resolved on that element's binding context.
                effectsView.SetBinding(SfEffectsView.LongPressedCommandProperty, new Binding("BindingContext.BillItemLongPressedCommand", source: customerBill));
                // The "." path binds to the item's own BindingContext, so the command receives the
                // bill item that was long-pressed.
                effectsView.SetBinding(SfEffectsView.LongPressedCommandParameterProperty, new Binding("."));

                var contentGrid = new Grid();
                Grid.SetRow(contentGrid, 0);
                Grid.SetColumn(contentGrid, 0);
                contentGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
                contentGrid.VerticalOptions = LayoutOptions.FillAndExpand;
                // Three rows: the header takes the remaining height, the printer notice takes only
                // what it needs, and the amount-and-price row is fixed at 30 units.
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });

                // Name and kitchen status icon
                var headerGrid = new Grid();
                Grid.SetRow(headerGrid, 0);
                headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

                var nameLabel = new Label();
                Grid.SetRow(nameLabel, 0);
                Grid.SetRowSpan(nameLabel, 1);
                Grid.SetColumn(nameLabel, 0);
                Grid.SetColumnSpan(nameLabel, 3);
                // Truncated at the tail to a single line, so long names never push the header
                // taller.
                nameLabel.SetBinding(Label.TextProperty, new Binding("Show_Name"));
                nameLabel.LineBreakMode = LineBreakMode.TailTruncation;
                nameLabel.SetAppThemeColor(Label.TextColorProperty, Color.Black, Color.White);
                nameLabel.FontSize = 18;
                nameLabel.HorizontalOptions = LayoutOptions.Start;
                nameLabel.VerticalOptions = LayoutOptions.Start;
                nameLabel.FontAttributes = FontAttributes.None;
                nameLabel.MaxLines = 1;
                headerGrid.Children.Add(nameLabel);

                var cookIconLabel = new Label();
                Grid.SetRow(cookIconLabel, 0);
                Grid.SetColumn(cookIconLabel, 2);
                cookIconLabel.Text = "H";
                cookIconLabel.FontFamily = "GarvetraFont";
                cookIconLabel.FontSize = 25;
                cookIconLabel.HorizontalOptions = LayoutOptions.End;
                cookIconLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                // Both the colour and the visibility of this icon come from the bill item, so an
                // item with Show_IconCook false shows only its name.
                cookIconLabel.SetBinding(Label.TextColorProperty, new Binding("Show_IconCookColor"));
                cookIconLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Show_IconCook"));
                headerGrid.Children.Add(cookIconLabel);

                contentGrid.Children.Add(headerGrid);

                // Printer order notice
                var noticeGrid = new Grid();
                Grid.SetRow(noticeGrid, 1);
                // Hiding this grid makes the Auto row collapse to zero height, and the price row
                // moves directly under the header.
                noticeGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsVisiblePrinterOrderNotice"));
                noticeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                noticeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var noticeLabel = new Label();
                Grid.SetRow(noticeLabel, 0);
                Grid.SetColumn(noticeLabel, 0);
                noticeLabel.SetBinding(Label.TextProperty, new Binding("Show_PrinterOrderNotice"));
                noticeLabel.LineBreakMode = LineBreakMode.TailTruncation;
                noticeLabel.SetAppThemeColor(Label.TextColorProperty, Color.Black, Color.White);
                noticeLabel.FontSize = 18;
                noticeLabel.HorizontalOptions = LayoutOptions.Start;
                noticeLabel.VerticalOptions = LayoutOptions.Start;
                noticeLabel.FontAttributes = FontAttributes.None;
                noticeLabel.MaxLines = 1;
                noticeGrid.Children.Add(noticeLabel);

                contentGrid.Children.Add(noticeGrid);

                // Amount and prices
                var priceGrid = new Grid();
                Grid.SetRow(priceGrid, 2);
                priceGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                // Three equal-width columns, filled left to right with the amount controls, the
                // unit price and the total price.
                priceGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                priceGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                priceGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var amountGrid = new Grid();
                Grid.SetColumn(amountGrid, 0);
                // Anchored to the bottom so the amount lines up with the price labels, which are
                // also bottom-aligned.
                amountGrid.VerticalOptions = LayoutOptions.End;
                amountGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                amountGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                amountGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                amountGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

                var decreaseLabel = new Label();
                Grid.SetRow(decreaseLabel, 0);
                Grid.SetColumn(decreaseLabel, 0);
                decreaseLabel.Text = "8";
                decreaseLabel.FontFamily = "ZalvonoCommonFont";
                // The decrease control appears only while the item's CanEdit is true, so read-only
                // items show just the amount text.
                decreaseLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("CanEdit"));
                decreaseLabel.FontSize = 25;
                decreaseLabel.HorizontalOptions = LayoutOptions.Start;
                decreaseLabel.SetAppThemeColor(Label.TextColorProperty, Color.Black, Color.White);
                decreaseLabel.VerticalOptions = LayoutOptions.Start;
                var decreaseTap = new TapGestureRecognizer();
                // A tap runs BillItemDecreaseCommand on the CustomerBill element's binding
                // context, with the bill item as parameter, the same way the long press is wired.
                decreaseTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.BillItemDecreaseCommand", source: customerBill));
                decreaseTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                decreaseLabel.GestureRecognizers.Add(decreaseTap);
                amountGrid.Children.Add(decreaseLabel);

                var amountLabel = new Label();
                Grid.SetRow(amountLabel, 0);
                Grid.SetColumn(amountLabel, 1);
                amountLabel.SetBinding(Label.TextProperty, new Binding("Show_Amount_WithUnit"));
                amountLabel.LineBreakMode = LineBreakMode.TailTruncation;
                amountLabel.FontAttributes = FontAttributes.None;
                amountLabel.HorizontalOptions = LayoutOptions.Start;
                amountLabel.VerticalOptions = LayoutOptions.End;
                amountLabel.FontSize = 19;
                amountLabel.SetAppThemeColor(Label.TextColorProperty, Color.Black, Color.White);
                amountGrid.Children.Add(amountLabel);

                var increaseLabel = new Label();
                Grid.SetRow(increaseLabel, 0);
                Grid.SetColumn(increaseLabel, 2);
                increaseLabel.Text = "9";
                increaseLabel.FontFamily = "ZalvonoCommonFont";
                // Shares the CanEdit binding with the decrease control, so the two controls always
                // appear and disappear together.
                increaseLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("CanEdit"));
                increaseLabel.FontSize = 25;
                increaseLabel.HorizontalOptions = LayoutOptions.End;
                increaseLabel.SetAppThemeColor(Label.TextColorProperty, Color.Black, Color.White);
                increaseLabel.VerticalOptions = LayoutOptions.End;
                var increaseTap = new TapGestureRecognizer();
                // Mirrors the decrease wiring, but calls BillItemIncreaseCommand.
                increaseTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.BillItemIncreaseCommand", source: customerBill));
                increaseTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                increaseLabel.GestureRecognizers.Add(increaseTap);
                amountGrid.Children.Add(increaseLabel);

                priceGrid.Children.Add(amountGrid);

                var unitPriceLabel = new Label();
                Grid.SetColumn(unitPriceLabel, 1);
                unitPriceLabel.HorizontalOptions = LayoutOptions.End;
                unitPriceLabel.VerticalOptions = LayoutOptions.End;
                unitPriceLabel.SetAppThemeColor(Label.TextColorProperty, Color.Black, Color.White);
                // The price and the currency mark are separate spans so the mark can be drawn
                // smaller, at 14 against 19, inside the same label.
                var unitPriceText = new FormattedString();
                var unitPriceSpan = new Span();
                unitPriceSpan.SetBinding(Span.TextProperty, new Binding("Show_PriceWithVAT_Unit"));
                unitPriceSpan.FontSize = 19;
                unitPriceSpan.SetAppThemeColor(Span.TextColorProperty, Color.Black, Color.White);
                unitPriceSpan.FontAttributes = FontAttributes.None;
                unitPriceText.Spans.Add(unitPriceSpan);
                var unitCurrencySpan = new Span();
                unitCurrencySpan.SetBinding(Span.TextProperty, new Binding("Show_CurrencyCodeMark"));
                unitCurrencySpan.FontSize = 14;
                unitCurrencySpan.SetAppThemeColor(Span.TextColorProperty, Color.Black, Color.White);
                unitCurrencySpan.FontAttributes = FontAttributes.None;
                unitPriceText.Spans.Add(unitCurrencySpan);
                unitPriceLabel.FormattedText = unitPriceText;
                priceGrid.Children.Add(unitPriceLabel);

                var totalPriceLabel = new Label();
                Grid.SetColumn(totalPriceLabel, 2);
                totalPriceLabel.HorizontalOptions = LayoutOptions.End;
                totalPriceLabel.VerticalOptions = LayoutOptions.End;
                totalPriceLabel.SetAppThemeColor(Label.TextColorProperty, Color.Black, Color.White);
                var totalPriceText = new FormattedString();
                var totalPriceSpan = new Span();
                // Shows Show_PriceWithVAT with the same currency mark span as the unit price, so
                // both columns display the same currency.
                totalPriceSpan.SetBinding(Span.TextProperty, new Binding("Show_PriceWithVAT"));
                totalPriceSpan.FontSize = 19;
                totalPriceSpan.SetAppThemeColor(Span.TextColorProperty, Color.Black, Color.White);
                totalPriceSpan.FontAttributes = FontAttributes.None;
                totalPriceText.Spans.Add(totalPriceSpan);
                var totalCurrencySpan = new Span();
                totalCurrencySpan.SetBinding(Span.TextProperty, new Binding("Show_CurrencyCodeMark"));
                totalCurrencySpan.FontSize = 14;
                totalCurrencySpan.SetAppThemeColor(Span.TextColorProperty, Color.Black, Color.White);
                totalCurrencySpan.FontAttributes = FontAttributes.None;
                totalPriceText.Spans.Add(totalCurrencySpan);
                totalPriceLabel.FormattedText = totalPriceText;
                priceGrid.Children.Add(totalPriceLabel);

                contentGrid.Children.Add(priceGrid);

                // Only the header, notice and price rows sit inside the effects view, so the scale
                // effect and long press apply to them and not to the separator.
                effectsView.Content = contentGrid;
                itemGrid.Children.Add(effectsView);

                // Course separator
                var separator = new BoxView();
                // Placed in the outer grid's Auto row, outside the card.
                Grid.SetRow(separator, 1);
                separator.VerticalOptions = LayoutOptions.End;
                // Visible only when the item's CourseSeparatorAfter is true, so the line appears
                // only after the items that have it set.
                separator.SetBinding(VisualElement.IsVisibleProperty, new Binding("CourseSeparatorAfter"));
                separator.HeightRequest = 1d;
                separator.BackgroundColor = Color.Gray;
                separator.HorizontalOptions = LayoutOptions.Fill;
                // The 10-unit top margin puts space between the card and the line, and the line
                // itself is 1 unit tall.
                separator.Margin = new Thickness(0, 10, 0, 0);
                itemGrid.Children.Add(separator);

                // The item grid is wrapped in a ContentView and returned as the template's root,
                // so this new instance is what each list item displays.
                var templateContent = new ContentView();
                templateContent.Content = itemGrid;
                return templateContent;
            }
        }
    }
}
