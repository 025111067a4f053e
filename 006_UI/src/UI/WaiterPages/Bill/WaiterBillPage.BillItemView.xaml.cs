/*
 * Declares the bindable properties of a waiter bill page, then builds the card shown for each bill
 * item in code. The properties cover the list source, grouping, header, footer, item size, a timer
 * text, and slide and close buttons with their commands. The Header, Footer and TimeText change
 * callbacks write straight into the named XAML elements HeaderView, FooterView and TimerLabel, so
 * those elements must exist before the values change. In CreateBillItemView, data bindings resolve
 * against each item's own binding context. Command bindings instead take the binding context of
 * the element named WaiterBill as their source, and pass the item as the parameter.
 */
using GARVETRA.ViewModels;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.EffectsView;
using System;
using System.Timers;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.WaiterPages.Bill
{
    public partial class WaiterBillPage : ContentPage, IDisposable
    {
        #region itemSource
        /// <summary>
        /// Holds the list's items as a plain object with no change callback, so setting it does
        /// nothing in this file; a consumer must read it through a binding or the getter.
        /// </summary>
        public static BindableProperty ItemSourceProperty = BindableProperty.Create
          (
              propertyName: nameof(ItemSource),
              returnType: typeof(object),
              declaringType: typeof(SfListView),
              defaultValue: null,
              defaultBindingMode: BindingMode.OneWay
          );

        /// <summary>
        /// Returns the stored value untyped, so callers cast it to the collection type they expect.
        /// </summary>
        public object ItemSource
        {
            set
            {
                SetValue(ItemSourceProperty, value);
            }
            get
            {
                return GetValue(ItemSourceProperty);
            }
        }

        /// <summary>
        /// Stores grouping information the same way as ItemSource: untyped, one-way and with no
        /// callback.
        /// </summary>
        public static BindableProperty GroupDescriptorsProperty = BindableProperty.Create
          (
              propertyName: nameof(GroupDescriptors),
              returnType: typeof(object),
              declaringType: typeof(SfListView),
              defaultValue: null,
              defaultBindingMode: BindingMode.OneWay
          );

        public object GroupDescriptors
        {
            set
            {
                SetValue(GroupDescriptorsProperty, value);
            }
            get
            {
                return GetValue(GroupDescriptorsProperty);
            }
        }

        /// <summary>
        /// Unlike ItemSource, a new value is pushed into the page's HeaderView through
        /// HeaderChanged.
        /// </summary>
        public static BindableProperty HeaderProperty = BindableProperty.Create
             (
                 propertyName: nameof(Header),
                 returnType: typeof(object),
                 declaringType: typeof(SfListView),
                 defaultValue: null,
                 defaultBindingMode: BindingMode.OneWay, propertyChanged: HeaderChanged
             );

        /// <summary>
        /// Static callback shared by every instance; the type test limits it to this page. The new
        /// value is cast to View, so a non-View object throws InvalidCastException, while null
        /// empties HeaderView. For example, assigning a Label makes that Label the content of
        /// HeaderView.
        /// </summary>
        private static void HeaderChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is WaiterBillPage page)
            {
                page.HeaderView.Content = (View)newValue;


            }
        }

        public object Header
        {
            set
            {
                SetValue(HeaderProperty, value);
            }
            get
            {
                return GetValue(HeaderProperty);
            }
        }

        public static BindableProperty FooterProperty = BindableProperty.Create
          (
              propertyName: nameof(Footer),
              returnType: typeof(object),
              declaringType: typeof(SfListView),
              defaultValue: null,
              defaultBindingMode: BindingMode.OneWay,
              propertyChanged: FooterChanged
          );

        /// <summary>
        /// Mirrors HeaderChanged for the footer: the value is cast to View and becomes the content
        /// of FooterView, and null empties it.
        /// </summary>
        private static void FooterChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is WaiterBillPage page)
            {
                page.FooterView.Content = (View)newValue;

            }
        }

        public object Footer
        {
            set
            {
                SetValue(FooterProperty, value);
            }
            get
            {
                return GetValue(FooterProperty);
            }
        }

        /// <summary>
        /// The return type is double, so the default must be the double literal 42.0; an int 42
        /// would not match the return type and property creation would throw.
        /// </summary>
        public static BindableProperty ItemSizeProperty = BindableProperty.Create
          (
              propertyName: nameof(ItemSize),
              returnType: typeof(double),
              defaultValue: 42.0,
              declaringType: typeof(SfListView),
              defaultBindingMode: BindingMode.OneWay
          );

        /// <summary>
        /// The getter unboxes straight to double, which holds because the property's type check
        /// admits only double values.
        /// </summary>
        public double ItemSize
        {
            set
            {
                SetValue(ItemSizeProperty, value);
            }
            get
            {
                return (double)GetValue(ItemSizeProperty);
            }
        }
        #endregion

        #region Timer

        /// <summary>
        /// A one-way boolean, false until set, with no callback, so any effect comes from what
        /// reads it.
        /// </summary>
        public static BindableProperty ShowTimerProperty = BindableProperty.Create
           (
               propertyName: nameof(ShowTimer),
               returnType: typeof(bool),
               declaringType: typeof(WaiterBillPage),
               defaultValue: false,
               defaultBindingMode: BindingMode.OneWay
           );

        public bool ShowTimer
        {
            get { return (bool)GetValue(ShowTimerProperty); }
            set { SetValue(ShowTimerProperty, value); }
        }

        /// <summary>
        /// Change callbacks fire only when the value actually changes, so this default is never
        /// passed to TimerLabel by TimeTextChanged; the label keeps its XAML text until a different
        /// value arrives.
        /// </summary>
        public static BindableProperty TimeTextProperty = BindableProperty.Create
          (
              propertyName: nameof(TimeText),
              returnType: typeof(string),
              declaringType: typeof(WaiterBillPage),
              defaultValue: "00:00:00",
              defaultBindingMode: BindingMode.OneWay, propertyChanged: TimeTextChanged
          );

        /// <summary>
        /// Only string values reach the label. Setting TimeText to null fails the pattern test, so
        /// the label keeps showing the previous time.
        /// </summary>
        private static void TimeTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue is string text && bindable is WaiterBillPage page)
                page.TimerLabel.Text = text;
        }

        public string TimeText
        {
            get { return (string)GetValue(TimeTextProperty); }
            set { SetValue(TimeTextProperty, value); }
        }

        #region Timer State: Invalidate
        /// <summary>
        /// Has the shape of a bindable-property change callback. Any call, whatever its arguments,
        /// asks this page to re-measure.
        /// </summary>
        Action<BindableObject, object, object>
            _invalidatePage;
        #endregion
        #region Timer State: Constructor
        /// <summary>
        /// The delegate is built before InitializeComponent, which loads the XAML and creates the
        /// named elements that the change callbacks write into.
        /// </summary>
        public WaiterBillPage()
        {
            // Gets a logger named after the page, and the next line records one event for each
            // page instance that is constructed.
            logger = Solletia.OBERON.TelemetryClient.Standard.TelemetryLogger.GetLogger("WaiterBillPage");
            logger.TrackEvent("WaiterBillPage");

            _invalidatePage = CreateInvalidate();
            InitializeComponent();
        }

        /// <summary>
        /// Captures this page in a local and returns a closure that ignores all three callback
        /// arguments and calls InvalidateMeasure on the captured page.
        /// </summary>
        Action<BindableObject, object, object> CreateInvalidate()
        {
            var pageToInvalidate = this;

            return (bindable, oldValue, newValue) =>
            pageToInvalidate.InvalidateMeasure();
        }
        #endregion
        #endregion





        #region Button

        /// <summary>
        /// No binding mode is given, so it binds one-way by default. It holds false until set, with
        /// no callback, like the other flags in this region.
        /// </summary>
        public static readonly BindableProperty ShowSlideToUnlockButtonProperty =
        BindableProperty.Create
        (
            propertyName: nameof(ShowSlideToUnlockButton),
            returnType: typeof(bool),
            declaringType: typeof(WaiterBillPage),
            defaultValue: false
        );

        // Enable or disable the slideView
        public bool ShowSlideToUnlockButton
        {
            get { return (bool)GetValue(ShowSlideToUnlockButtonProperty); }
            set { SetValue(ShowSlideToUnlockButtonProperty, value); }
        }


        /// <summary>
        /// Boolean flag with the same default and binding behaviour as ShowSlideToUnlockButton.
        /// </summary>
        public static readonly BindableProperty ShowCloseButtonProperty =
        BindableProperty.Create
        (
            propertyName: nameof(ShowCloseButton),
            returnType: typeof(bool),
            declaringType: typeof(WaiterBillPage),
            defaultValue: false
        );

        public bool ShowCloseButton
        {
            get { return (bool)GetValue(ShowCloseButtonProperty); }
            set { SetValue(ShowCloseButtonProperty, value); }
        }

        /// <summary>
        /// Typed as the concrete Command class, so only Command instances fit here, not any other
        /// ICommand implementation.
        /// </summary>
        public static readonly BindableProperty SlideCompleteCommandProperty =
        BindableProperty.Create
        (
            propertyName: nameof(SlideCompleteCommand),
            returnType: typeof(Command),
            declaringType: typeof(WaiterBillPage)
        );

        public Command SlideCompleteCommand
        {
            get { return (Command)GetValue(SlideCompleteCommandProperty); }
            set { SetValue(SlideCompleteCommandProperty, value); }
        }

        /// <summary>
        /// Same typing as SlideCompleteCommand: only a Command instance can be stored.
        /// </summary>
        public static readonly BindableProperty CloseCommandProperty =
        BindableProperty.Create
        (
            propertyName: nameof(CloseCommand),
            returnType: typeof(Command),
            declaringType: typeof(WaiterBillPage)
        );

        public Command CloseCommand
        {
            get { return (Command)GetValue(CloseCommandProperty); }
            set { SetValue(CloseCommandProperty, value); }
        }


        /// <summary>
        /// Text paired with the slide command; null until set.
        /// </summary>
        public static readonly BindableProperty SlideCompleteCommandTextProperty =
        BindableProperty.Create
        (
            propertyName: nameof(SlideCompleteCommandText),
            returnType: typeof(string),
            declaringType: typeof(WaiterBillPage),
            defaultValue: null
        );

        public string SlideCompleteCommandText
        {
            get { return (string)GetValue(SlideCompleteCommandTextProperty); }
            set { SetValue(SlideCompleteCommandTextProperty, value); }
        }

        /// <summary>
        /// Untyped parameter stored alongside the slide command; it is not bound to the item the
        /// way the card commands below are.
        /// </summary>
        public static readonly BindableProperty SlideCommandParameterProperty =
        BindableProperty.Create
        (
            propertyName: nameof(SlideCommandParameter),
            returnType: typeof(object),
            declaringType: typeof(WaiterBillPage)
        );

        public object SlideCommandParameter
        {
            get { return (object)GetValue(SlideCommandParameterProperty); }
            set { SetValue(SlideCommandParameterProperty, value); }
        }


        #endregion

        #region Bill item template

        /// <summary>
        /// Builds a fresh view tree on each call, so no two items share controls. The tree is a
        /// root grid holding the card and a course separator. The card has three rows: header,
        /// printer notice, and prices. Paths without a source, such as "Show_Name", resolve against
        /// the BindingContext the list gives each item.
        /// </summary>
        private View CreateBillItemView()
        {
            // Looks the element up in the page's XAML name scope. It is used as the explicit
            // source of the three command bindings, so the commands come from that element's view
            // model rather than from the bill item.
            object waiterBill = FindByName("WaiterBill");

            // Card with the item details
            var effectsView = new SfEffectsView
            {
                IsClippedToBounds = true,
                Padding = new Thickness(10, 5, 10, 5)
            };
            // Background colour comes from the item, so each card can have its own colour.
            effectsView.SetBinding(VisualElement.BackgroundColorProperty, "ItemColor");
            // Sets a radius of 10 on all four corners of the card.
            effectsView.SetValue(SfEffectsView.CornerRadiusProperty, new Thickness(10));
            // The long-press command is read from WaiterBill's BindingContext, and the next line
            // binds the parameter to ".", which is the item itself, so the handler knows which
            // item was pressed.
            effectsView.SetBinding(SfEffectsView.LongPressedCommandProperty, new Binding("BindingContext.BillItemLongPressedCommand", source: waiterBill));
            effectsView.SetBinding(SfEffectsView.LongPressedCommandParameterProperty, ".");

            // The header row is Star and the notice row is Auto. The price row is fixed at 30, so
            // prices keep their height however the header and notice measure.
            var contentGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = new GridLength(30) }
                }
            };
            Grid.SetRow(contentGrid, 0);
            Grid.SetColumn(contentGrid, 0);

            // First line: category, name, lifetime and cook icon
            var headerGrid = new Grid
            {
                RowDefinitions = { new RowDefinition { Height = GridLength.Auto } },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            Grid.SetRow(headerGrid, 0);

            var categoryEllipse = new Ellipse
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(categoryEllipse, 0);
            Grid.SetColumn(categoryEllipse, 0);
            categoryEllipse.SetBinding(Shape.FillProperty, "CategoryBrush");
            // The page's own resources are checked first, then the application's, so a page-level
            // "EllipseStyle" wins. The "as" cast leaves the style null if the resource is not a
            // Style, and with no match the ellipse keeps its default look.
            if (Resources.TryGetValue("EllipseStyle", out object ellipseStyle)
                || Application.Current.Resources.TryGetValue("EllipseStyle", out ellipseStyle))
                categoryEllipse.Style = ellipseStyle as Style;
            // The category dot shows only when the item enables it. Its fill comes from the item's
            // CategoryBrush.
            categoryEllipse.SetBinding(VisualElement.IsVisibleProperty, "Enable_CategoryBrush");
            headerGrid.Children.Add(categoryEllipse);

            // Tail truncation together with MaxLines 1 keeps a long name on a single line, cut at
            // the end, inside the Star column.
            var nameLabel = new Label
            {
                LineBreakMode = LineBreakMode.TailTruncation,
                FontSize = 18,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                FontAttributes = FontAttributes.None,
                MaxLines = 1
            };
            Grid.SetRow(nameLabel, 0);
            Grid.SetRowSpan(nameLabel, 1);
            Grid.SetColumn(nameLabel, 1);
            nameLabel.SetBinding(Label.TextProperty, "Show_Name");
            // Extension method that picks Black under the light app theme and White under the dark
            // theme. The other labels and spans below use it the same way.
            nameLabel.SetAppThemeColor(Label.TextColorProperty, Color.Black, Color.White);
            headerGrid.Children.Add(nameLabel);

            // Two Auto columns keep the lifetime text and the cook icon together at the right edge
            // of the header row.
            var stateGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            Grid.SetRow(stateGrid, 0);
            Grid.SetColumn(stateGrid, 2);

            var lifeTimeLabel = new Label
            {
                FontSize = 14,
                MaxLines = 1,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetColumn(lifeTimeLabel, 0);
            lifeTimeLabel.SetBinding(Label.TextProperty, "Show_LifeTime");
            lifeTimeLabel.SetAppThemeColor(Label.TextColorProperty, Color.Black, Color.Gray);
            stateGrid.Children.Add(lifeTimeLabel);

            // Shows a fixed glyph from a custom icon font. Its colour and visibility both come
            // from the item, so only the state changes, never the glyph.
            var cookIconLabel = new Label
            {
                Text = "K",
                FontFamily = "GarvetraFont",
                FontSize = 25,
                MaxLines = 1,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetColumn(cookIconLabel, 1);
            cookIconLabel.SetBinding(Label.TextColorProperty, "Show_IconCookColor");
            cookIconLabel.SetBinding(VisualElement.IsVisibleProperty, "Show_IconCook");
            stateGrid.Children.Add(cookIconLabel);

            headerGrid.Children.Add(stateGrid);
            contentGrid.Children.Add(headerGrid);

            // Second line: printer order notice
            var noticeGrid = new Grid
            {
                RowDefinitions = { new RowDefinition { Height = GridLength.Auto } },
                ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star } }
            };
            Grid.SetRow(noticeGrid, 1);
            noticeGrid.SetBinding(VisualElement.IsVisibleProperty, "IsVisiblePrinterOrderNotice");

            var noticeLabel = new Label
            {
                LineBreakMode = LineBreakMode.TailTruncation,
                FontSize = 18,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                FontAttributes = FontAttributes.None,
                MaxLines = 1
            };
            Grid.SetRow(noticeLabel, 0);
            Grid.SetColumn(noticeLabel, 0);
            noticeLabel.SetBinding(Label.TextProperty, "Show_PrinterOrderNotice");
            noticeLabel.SetAppThemeColor(Label.TextColorProperty, Color.Black, Color.White);
            noticeGrid.Children.Add(noticeLabel);

            contentGrid.Children.Add(noticeGrid);

            // Third line: amount, discount and prices
            var priceGrid = new Grid
            {
                RowDefinitions = { new RowDefinition { Height = GridLength.Star } },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            Grid.SetRow(priceGrid, 2);

            var amountGrid = new Grid
            {
                VerticalOptions = LayoutOptions.End,
                RowDefinitions = { new RowDefinition { Height = GridLength.Auto } },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            Grid.SetColumn(amountGrid, 0);

            // Glyph label from an icon font that acts as the decrease control. It shows only when
            // CanEdit is true, and a hidden label cannot be tapped, so non-editable items cannot
            // be changed here.
            var decreaseLabel = new Label
            {
                Text = "8",
                FontFamily = "ZalvonoCommonFont",
                FontSize = 25,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetRow(decreaseLabel, 0);
            Grid.SetColumn(decreaseLabel, 0);
            decreaseLabel.SetBinding(VisualElement.IsVisibleProperty, "CanEdit");
            decreaseLabel.SetAppThemeColor(Label.TextColorProperty, Color.Black, Color.White);
            var decreaseTap = new TapGestureRecognizer();
            // Like the long-press command, this tap command comes from WaiterBill's view model.
            // Its "." parameter passes the tapped bill item.
            decreaseTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.BillItemDecreaseCommand", source: waiterBill));
            decreaseTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            decreaseLabel.GestureRecognizers.Add(decreaseTap);
            amountGrid.Children.Add(decreaseLabel);

            // Shows the amount with its unit, placed between the decrease and increase controls.
            var amountLabel = new Label
            {
                LineBreakMode = LineBreakMode.TailTruncation,
                FontAttributes = FontAttributes.None,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.End,
                FontSize = 19
            };
            Grid.SetRow(amountLabel, 0);
            Grid.SetColumn(amountLabel, 1);
            amountLabel.SetBinding(Label.TextProperty, "Show_Amount_WithUnit");
            amountLabel.SetAppThemeColor(Label.TextColorProperty, Color.Black, Color.White);
            amountGrid.Children.Add(amountLabel);

            // Counterpart to the decrease control. It uses the same CanEdit visibility rule and
            // passes the item to BillItemIncreaseCommand.
            var increaseLabel = new Label
            {
                Text = "9",
                FontFamily = "ZalvonoCommonFont",
                FontSize = 25,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End
            };
            Grid.SetRow(increaseLabel, 0);
            Grid.SetColumn(increaseLabel, 2);
            increaseLabel.SetBinding(VisualElement.IsVisibleProperty, "CanEdit");
            increaseLabel.SetAppThemeColor(Label.TextColorProperty, Color.Black, Color.White);
            var increaseTap = new TapGestureRecognizer();
            increaseTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.BillItemIncreaseCommand", source: waiterBill));
            increaseTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            increaseLabel.GestureRecognizers.Add(increaseTap);
            amountGrid.Children.Add(increaseLabel);

            priceGrid.Children.Add(amountGrid);

            // This colour is fixed rather than theme-based, so the discount looks the same in
            // light and dark themes.
            var discountLabel = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End,
                TextColor = Color.MediumPurple
            };
            Grid.SetColumn(discountLabel, 1);
            // The same flag drives both IsEnabled and IsVisible, so a disabled discount is also
            // hidden.
            discountLabel.SetBinding(VisualElement.IsEnabledProperty, "Enable_Discount");
            discountLabel.SetBinding(VisualElement.IsVisibleProperty, "Enable_Discount");
            // An icon-font glyph span comes first, followed by a span bound to the item's discount
            // text, both at size 14.
            var discountText = new FormattedString();
            discountText.Spans.Add(new Span { Text = "m", FontFamily = "ZalvonoCommonFont", FontSize = 14 });
            var discountValueSpan = new Span { FontSize = 14, FontAttributes = FontAttributes.None };
            discountValueSpan.SetBinding(Span.TextProperty, "Show_Discount");
            discountText.Spans.Add(discountValueSpan);
            discountLabel.FormattedText = discountText;
            priceGrid.Children.Add(discountLabel);

            // The price value is drawn at size 19 and the currency mark after it at 14. For
            // example, "12.50" followed by the item's currency mark shows as a larger number with
            // a smaller mark.
            var unitPriceLabel = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End
            };
            Grid.SetColumn(unitPriceLabel, 2);
            unitPriceLabel.SetAppThemeColor(Label.TextColorProperty, Color.Black, Color.White);
            var unitPriceText = new FormattedString();
            var unitPriceSpan = new Span { FontSize = 19, FontAttributes = FontAttributes.None };
            unitPriceSpan.SetBinding(Span.TextProperty, "Show_PriceWithVAT_Unit");
            unitPriceSpan.SetAppThemeColor(Span.TextColorProperty, Color.Black, Color.White);
            unitPriceText.Spans.Add(unitPriceSpan);
            var unitCurrencySpan = new Span { FontSize = 14, FontAttributes = FontAttributes.None };
            unitCurrencySpan.SetBinding(Span.TextProperty, "Show_CurrencyCodeMark");
            unitCurrencySpan.SetAppThemeColor(Span.TextColorProperty, Color.Black, Color.White);
            unitPriceText.Spans.Add(unitCurrencySpan);
            unitPriceLabel.FormattedText = unitPriceText;
            priceGrid.Children.Add(unitPriceLabel);

            // Built like the unit price label but bound to the line total, Show_PriceWithVAT, in
            // the last column.
            var totalPriceLabel = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End
            };
            Grid.SetColumn(totalPriceLabel, 3);
            totalPriceLabel.SetAppThemeColor(Label.TextColorProperty, Color.Black, Color.White);
            var totalPriceText = new FormattedString();
            var totalPriceSpan = new Span { FontSize = 19, FontAttributes = FontAttributes.None };
            totalPriceSpan.SetBinding(Span.TextProperty, "Show_PriceWithVAT");
            totalPriceSpan.SetAppThemeColor(Span.TextColorProperty, Color.Black, Color.White);
            totalPriceText.Spans.Add(totalPriceSpan);
            var totalCurrencySpan = new Span { FontSize = 14, FontAttributes = FontAttributes.None };
            totalCurrencySpan.SetBinding(Span.TextProperty, "Show_CurrencyCodeMark");
            totalCurrencySpan.SetAppThemeColor(Span.TextColorProperty, Color.Black, Color.White);
            totalPriceText.Spans.Add(totalCurrencySpan);
            totalPriceLabel.FormattedText = totalPriceText;
            priceGrid.Children.Add(totalPriceLabel);

            contentGrid.Children.Add(priceGrid);
            effectsView.Content = contentGrid;

            // The card fills row 0, column 0. The separator goes in row 1 and, having no column
            // set, sits in column 0 under the card.
            var rootGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            rootGrid.Children.Add(effectsView);

            // Separator after the last item of a course
            var courseSeparator = new BoxView
            {
                VerticalOptions = LayoutOptions.End,
                HeightRequest = 1,
                BackgroundColor = Color.Gray,
                HorizontalOptions = LayoutOptions.Fill,
                Margin = new Thickness(0, 10, 0, 0)
            };
            Grid.SetRow(courseSeparator, 1);
            courseSeparator.SetBinding(VisualElement.IsVisibleProperty, "CourseSeparatorAfter");
            rootGrid.Children.Add(courseSeparator);

            // The root grid is returned wrapped in a ContentView, so the caller receives a single
            // View.
            return new ContentView { Content = rootGrid };
        }

        #endregion

    }
}
