/*
 * Builds the delivery payment page in code: a back toolbar, the open bill's name and total, cash
 * and card radio buttons, and a send-order button with an item-count badge. Styles and the radio
 * template come from FindStaticResource. Page resources must be added before that lookup runs.
 * Labels get localised text from Translate.
 */
using System;
using GARVETRA.UI.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GARVETRA.Helpers.Themes;
using GARVETRA.Enumerations;
using GARVETRA.ViewModel.Base;
using GARVETRA.Helpers.Basket;
using Solletia.CrashAnalytics.Services;
using GARVETRA.Localisation;
using Solletia.OBERON.CashRegister.Model;
using GARVETRA.Interfaces;
using GARVETRA.Helpers.ItemClassification;
using GARVETRA.Helpers.Language;
using Syncfusion.XForms.BadgeView;

namespace GARVETRA.UI.DeliveryPages.Bill
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeliveryPaymentSelectPage : ContentPage
    {
        public DeliveryPaymentSelectPage()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            DeliveryPaymentSelect = this;

            Resources = new ResourceDictionary();
            Resources.Add("LightRadioButtonColor", Color.White);
            Resources.Add("DarkRadioButtonColor", Color.Black);

            var themeRadioTemplateLoader = new ThemeRadioTemplateLoader();
            var themeRadioTemplate = new ControlTemplate(themeRadioTemplateLoader.LoadDataTemplate);
            themeRadioTemplateLoader.parentValues = new object[] { themeRadioTemplate, Resources, this };
            themeRadioTemplateLoader.root = this;
            Resources.Add("ThemeRadioTemplate", themeRadioTemplate);

            NavigationPage.SetHasNavigationBar(this, false);
            Style = (Style)FindStaticResource("ContentPageTheme");

            var mainGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 10
            };
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            // Toolbar
            var toolbarGrid = new Grid
            {
                Style = (Style)FindStaticResource("GridPlatform")
            };
            Grid.SetRow(toolbarGrid, 0);
            toolbarGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            toolbarGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var backGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetRow(backGrid, 0);
            backGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            backGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            backGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var backTapGesture = new TapGestureRecognizer();
            backTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BackCommand"));
            backGrid.GestureRecognizers.Add(backTapGesture);

            var backArrowLabel = new Label
            {
                Text = "1",
                FontFamily = "ZalvonoCommonFont",
                Style = (Style)FindStaticResource("LabelArrowToolbarStyle")
            };
            backGrid.Children.Add(backArrowLabel);

            var titleLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(titleLabel, 0);
            Grid.SetColumn(titleLabel, 1);
            titleLabel.SetBinding(Label.TextProperty, Translate("lbl_Payment"));
            titleLabel.Style = (Style)FindStaticResource("LabelToolbarStyle");
            backGrid.Children.Add(titleLabel);

            toolbarGrid.Children.Add(backGrid);
            mainGrid.Children.Add(toolbarGrid);

            // Content
            var contentGrid = new Grid
            {
                Padding = new Thickness(10, 0, 10, 0)
            };
            Grid.SetRow(contentGrid, 1);
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // Bill header
            var billGrid = new Grid();
            Grid.SetRow(billGrid, 0);
            billGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            billGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var billInfoGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Start,
                Padding = new Thickness(0, 10, 0, 0)
            };
            Grid.SetRow(billInfoGrid, 0);
            billInfoGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            billInfoGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(2) });
            billInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            billInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var billNameLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 22
            };
            Grid.SetRow(billNameLabel, 0);
            Grid.SetColumn(billNameLabel, 0);
            billNameLabel.SetBinding(Label.TextProperty, new Binding("BindingContext.BillOpen.Show_Name", source: this));
            billNameLabel.SetAppThemeColor(Label.TextColorProperty, Color.Black, Color.White);
            billInfoGrid.Children.Add(billNameLabel);

            var billTotalLabel = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 24
            };
            Grid.SetRow(billTotalLabel, 0);
            Grid.SetColumn(billTotalLabel, 1);
            billTotalLabel.SetBinding(Label.TextProperty, new Binding("BindingContext.BillOpen.Show_PriceTotal_WithTips_WithCurrency", source: this));
            billTotalLabel.SetAppThemeColor(Label.TextColorProperty, Color.Black, Color.White);
            billInfoGrid.Children.Add(billTotalLabel);

            billGrid.Children.Add(billInfoGrid);
            contentGrid.Children.Add(billGrid);

            // Payment selection header
            var selectPaymentGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10, 0, 10, 0)
            };
            Grid.SetRow(selectPaymentGrid, 1);
            selectPaymentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            selectPaymentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var selectPaymentHeaderGrid = new Grid
            {
                Style = (Style)FindStaticResource("GridPlatform")
            };
            Grid.SetRow(selectPaymentHeaderGrid, 0);
            selectPaymentHeaderGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            selectPaymentHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(15, GridUnitType.Star) });
            selectPaymentHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(85, GridUnitType.Star) });

            var selectPaymentIconLabel = new Label
            {
                Text = "F",
                FontFamily = "GarvetraFont",
                FontSize = 30,
                WidthRequest = 50,
                HorizontalOptions = LayoutOptions.Start,
                Style = (Style)FindStaticResource("LabelColorTheme"),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(selectPaymentIconLabel, 0);
            Grid.SetColumn(selectPaymentIconLabel, 0);
            selectPaymentHeaderGrid.Children.Add(selectPaymentIconLabel);

            var selectPaymentLabel = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(selectPaymentLabel, 0);
            Grid.SetColumn(selectPaymentLabel, 1);
            selectPaymentLabel.SetBinding(Label.TextProperty, Translate("lbl_CustomerPayment_SelectPayment"));
            selectPaymentLabel.Style = (Style)FindStaticResource("LabelToolbarStyle");
            selectPaymentHeaderGrid.Children.Add(selectPaymentLabel);

            selectPaymentGrid.Children.Add(selectPaymentHeaderGrid);
            contentGrid.Children.Add(selectPaymentGrid);

            // Payment types
            var paymentTypesGrid = new Grid
            {
                Padding = new Thickness(20, 20, 20, 0),
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRow(paymentTypesGrid, 2);
            paymentTypesGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            paymentTypesGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            paymentTypesGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var cashRadioButton = new RadioButton();
            Grid.SetRow(cashRadioButton, 0);
            cashRadioButton.SetBinding(RadioButton.IsCheckedProperty, new Binding("IsCash"));
            cashRadioButton.ControlTemplate = (ControlTemplate)FindStaticResource("ThemeRadioTemplate");

            var cashGrid = new Grid();
            cashGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            cashGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            cashGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var cashIconLabel = new Label
            {
                Text = "m",
                FontFamily = "GarvetraFont",
                FontSize = 18,
                Style = (Style)FindStaticResource("LabelToolbarStyle"),
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.End
            };
            Grid.SetRow(cashIconLabel, 0);
            cashGrid.Children.Add(cashIconLabel);

            var cashLabel = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
            };
            Grid.SetRow(cashLabel, 1);
            cashLabel.SetBinding(Label.TextProperty, Translate("lbl_PaymentType_Cash"));
            cashLabel.Style = (Style)FindStaticResource("LabelToolbarStyle");
            cashLabel.VerticalOptions = LayoutOptions.Center;
            cashLabel.HorizontalOptions = LayoutOptions.Start;
            cashGrid.Children.Add(cashLabel);

            cashRadioButton.Content = cashGrid;
            paymentTypesGrid.Children.Add(cashRadioButton);

            var paymentCardRadioButton = new RadioButton();
            Grid.SetRow(paymentCardRadioButton, 1);
            paymentCardRadioButton.SetBinding(RadioButton.IsCheckedProperty, new Binding("IsPaymentCard"));
            paymentCardRadioButton.ControlTemplate = (ControlTemplate)FindStaticResource("ThemeRadioTemplate");

            var paymentCardGrid = new Grid();
            paymentCardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            paymentCardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            paymentCardGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var paymentCardIconLabel = new Label
            {
                Text = "u",
                FontFamily = "GarvetraFont",
                FontSize = 18,
                Style = (Style)FindStaticResource("LabelToolbarStyle"),
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.End
            };
            Grid.SetRow(paymentCardIconLabel, 0);
            paymentCardGrid.Children.Add(paymentCardIconLabel);

            var paymentCardLabel = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
            };
            Grid.SetRow(paymentCardLabel, 1);
            paymentCardLabel.SetBinding(Label.TextProperty, Translate("lbl_PaymentType_PaymentCard"));
            paymentCardLabel.Style = (Style)FindStaticResource("LabelToolbarStyle");
            paymentCardLabel.VerticalOptions = LayoutOptions.Center;
            paymentCardLabel.HorizontalOptions = LayoutOptions.Start;
            paymentCardGrid.Children.Add(paymentCardLabel);

            paymentCardRadioButton.Content = paymentCardGrid;
            paymentTypesGrid.Children.Add(paymentCardRadioButton);

            contentGrid.Children.Add(paymentTypesGrid);

            // Send order
            var sendOrderGrid = new Grid
            {
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.Fill,
                Padding = new Thickness(0, 20, 0, 0)
            };
            Grid.SetRow(sendOrderGrid, 3);
            sendOrderGrid.SetAppThemeColor(VisualElement.BackgroundColorProperty, Color.White, Color.Black);
            sendOrderGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            sendOrderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var sendOrderBadge = new SfBadgeView
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Padding = new Thickness(15, 0, 15, 0)
            };
            Grid.SetRow(sendOrderBadge, 0);
            Grid.SetColumn(sendOrderBadge, 0);
            sendOrderBadge.SetBinding(SfBadgeView.BadgeTextProperty, new Binding("BindingContext.BillOpen.Show_CountItemsNeedToSend", source: this));

            var sendOrderButton = new Button
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 250,
                TextColor = Color.White,
                CornerRadius = 5,
                Margin = new Thickness(0, 0, 0, 10)
            };
            sendOrderButton.SetBinding(Button.TextProperty, Translate("btn_BillOpen_SendOrder"));
            sendOrderButton.SetBinding(VisualElement.BackgroundColorProperty, new Binding("BindingContext.BillOpen.Show_ButtonSend_Color", source: this));
            sendOrderButton.SetBinding(Button.CommandProperty, new Binding("BillSendOrderCommand"));
            sendOrderBadge.Content = sendOrderButton;

            sendOrderBadge.BadgeSettings = new BadgeSetting
            {
                BadgeType = BadgeType.None,
                BadgePosition = BadgePosition.BottomLeft,
                BackgroundColor = Color.White,
                TextColor = Color.Black,
                FontSize = 16,
                BadgeAnimation = BadgeAnimation.Scale
            };

            sendOrderGrid.Children.Add(sendOrderBadge);
            contentGrid.Children.Add(sendOrderGrid);

            var activityIndicator = new ActivityIndicator
            {
                IsVisible = true,
                IsEnabled = true,
                Color = Color.Green,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetRow(activityIndicator, 2);
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("IsRunning"));
            contentGrid.Children.Add(activityIndicator);

            mainGrid.Children.Add(contentGrid);

            Content = mainGrid;
        }

        /// <summary>
        /// Page resources win over application resources with the same key, and a missing key
        /// throws instead of returning null.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }

            throw new InvalidOperationException($"StaticResource not found for key {key}");
        }

        /// <summary>
        /// Calls ProvideValue with a null service provider, so the extension must not need one.
        /// </summary>
        private static BindingBase Translate(string key)
        {
            return ((IMarkupExtension<BindingBase>)new TranslateExtension { Text = key }).ProvideValue(null);
        }
    }
}
