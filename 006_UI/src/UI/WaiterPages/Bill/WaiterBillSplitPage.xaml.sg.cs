#pragma warning disable CS0104
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Solletia.OBERON.ApplicationEnvironment;
using Solletia.OBERON.TelemetryClient;
using Solletia.Translation;
using GARVETRA.UI.Dialogs;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.BadgeView;
using Syncfusion.XForms.EffectsView;
using GARVETRA.Commands;
using GARVETRA.Configuration.Winans;


namespace GARVETRA.UI.WaiterPages.Bill
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WaiterBillSplitPage : ContentPage, IDisposable
    {


        #region Fields

        #endregion

        #region Constructors

        public WaiterBillSplitPage()
        {
            // Loads the compiled XAML, which can fill the page Resources that the template reads
            // for its effect style.
            InitializeComponent();
         }


        #endregion

        #region Templates

        /// <summary>
        /// Builds a new view tree on each call, so no controls are shared between items. Every
        /// property-path binding resolves against whatever item becomes the BindingContext.
        /// </summary>
        private object LoadBillItemTemplate()
        {
            var nameLabel = new Label
            {
                LineBreakMode = LineBreakMode.TailTruncation,
                TextColor = Color.White,
                FontSize = 18,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                FontAttributes = FontAttributes.None,
                MaxLines = 1
            };
            // The name takes the whole top row across all three columns and is cut to one line
            // with a trailing ellipsis.
            Grid.SetRow(nameLabel, 0);
            Grid.SetRowSpan(nameLabel, 1);
            Grid.SetColumn(nameLabel, 0);
            Grid.SetColumnSpan(nameLabel, 3);
            nameLabel.SetBinding(Label.TextProperty, "Show_Name");

            var amountLabel = new Label
            {
                LineBreakMode = LineBreakMode.TailTruncation,
                FontAttributes = FontAttributes.None,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.End,
                FontSize = 19,
                TextColor = Color.White
            };
            // Shares row 1, column 1 with the unit price label; this one aligns Start and that one
            // aligns End, so they sit at opposite edges of one cell. Column 0 of row 1 stays
            // empty.
            Grid.SetRow(amountLabel, 1);
            Grid.SetColumn(amountLabel, 1);
            amountLabel.SetBinding(Label.TextProperty, "Show_Amount_WithUnit");

            // The value and currency mark sit in one FormattedString, the mark drawn smaller (14
            // against 19).
            var unitPriceSpan = new Span { FontSize = 19, TextColor = Color.White, FontAttributes = FontAttributes.None };
            unitPriceSpan.SetBinding(Span.TextProperty, "Show_PriceWithVAT_Unit");
            var unitCurrencySpan = new Span { FontSize = 14, TextColor = Color.White, FontAttributes = FontAttributes.None };
            unitCurrencySpan.SetBinding(Span.TextProperty, "Show_CurrencyCodeMark");
            var unitPriceText = new FormattedString();
            unitPriceText.Spans.Add(unitPriceSpan);
            unitPriceText.Spans.Add(unitCurrencySpan);

            var unitPriceLabel = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End,
                TextColor = Color.White,
                FormattedText = unitPriceText
            };
            Grid.SetRow(unitPriceLabel, 1);
            Grid.SetColumn(unitPriceLabel, 1);

            // Same value-plus-mark layout as the unit price, bound to the line price and placed in
            // the right-hand column.
            var priceSpan = new Span { FontSize = 19, TextColor = Color.White, FontAttributes = FontAttributes.None };
            priceSpan.SetBinding(Span.TextProperty, "Show_PriceWithVAT");
            var priceCurrencySpan = new Span { FontSize = 14, TextColor = Color.White, FontAttributes = FontAttributes.None };
            priceCurrencySpan.SetBinding(Span.TextProperty, "Show_CurrencyCodeMark");
            var priceText = new FormattedString();
            priceText.Spans.Add(priceSpan);
            priceText.Spans.Add(priceCurrencySpan);

            var priceLabel = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End,
                TextColor = Color.White,
                FormattedText = priceText
            };
            Grid.SetRow(priceLabel, 1);
            Grid.SetColumn(priceLabel, 2);

            var detailGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(detailGrid, 0);
            Grid.SetColumn(detailGrid, 0);
            // Row 0 takes the remaining height and row 1 is fixed at 30 units; the three star
            // columns split the width into thirds.
            detailGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            detailGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            detailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            detailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            detailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            detailGrid.Children.Add(nameLabel);
            detailGrid.Children.Add(amountLabel);
            detailGrid.Children.Add(unitPriceLabel);
            detailGrid.Children.Add(priceLabel);

            var contentGrid = new Grid();
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            // The Auto column gets no child here, so it takes no width.
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            contentGrid.Children.Add(detailGrid);

            var effectsView = new SfEffectsView
            {
                IsClippedToBounds = true,
                BackgroundColor = Color.FromRgb(38, 38, 38),
                Padding = new Thickness(10, 5, 10, 5),
                CornerRadius = new Thickness(10),
                TouchDownEffects = SfEffects.Scale,
                Content = contentGrid
            };
            // Prefers a style from the page Resources and otherwise reads the application
            // dictionary. If neither holds the key, the ResourceDictionary indexer throws
            // KeyNotFoundException.
            effectsView.Style = Resources != null && Resources.TryGetValue("KeyboardEffectColorTheme", out var style)
                ? (Style)style
                : (Style)Application.Current.Resources["KeyboardEffectColorTheme"];
            // Using source this with a BindingContext path takes the command from the page's view
            // model, not from the item. The "." parameter binding then hands that command the item
            // itself.
            effectsView.SetBinding(SfEffectsView.TouchUpCommandProperty, new Binding("BindingContext.BillItemTouchUpCommand", source: this));
            effectsView.SetBinding(SfEffectsView.TouchUpCommandParameterProperty, ".");
            // Long press follows the same pattern, sending the item to a separate page-level
            // command.
            effectsView.SetBinding(SfEffectsView.LongPressedCommandProperty, new Binding("BindingContext.BillItemLongPressedCommand", source: this));
            effectsView.SetBinding(SfEffectsView.LongPressedCommandParameterProperty, ".");

            var itemGrid = new Grid();
            itemGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            itemGrid.Children.Add(effectsView);

            // BadgeType.None keeps the built-in color scheme out, so the explicit green background
            // and white text apply; the badge sits at the bottom-left, nudged 2 units right.
            var badgeSettings = new BadgeSetting
            {
                BadgeType = BadgeType.None,
                BackgroundColor = Color.Green,
                TextColor = Color.White,
                FontSize = 26,
                BadgePosition = BadgePosition.BottomLeft,
                Offset = new Point(2, 0),
                BadgeAlignment = BadgeAlignment.End
            };

            var badgeView = new SfBadgeView
            {
                Content = itemGrid,
                BadgeSettings = badgeSettings
            };
            // The badge shows the item's split amount, read from the same BindingContext as the
            // labels.
            badgeView.SetBinding(SfBadgeView.BadgeTextProperty, "Show_AmountSplit");

            // Wraps the badge view, which holds the whole item, in a ContentView as the single
            // root.
            return new ContentView { Content = badgeView };
        }

        #endregion

        #region Property Changes

        #endregion

    }
}
