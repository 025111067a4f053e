/*
 * Builds the customer's payment-selection page in code: a toolbar with a back tap, the open bill's
 * name and total, four payment-type radio buttons, a call-waiter button and a busy indicator. Text
 * comes from translation bindings. Styles are looked up in the page's resources first, then the
 * application's. All four radio buttons share one control template registered in the page
 * resources.
 */
namespace GARVETRA.UI.CustomerPages.Bill
{
    using System;
    using GARVETRA.Helpers.Language;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerPaymentSelectPage : ContentPage, IDisposable
    {
        /// <summary>
        /// Resources is replaced with a new dictionary holding only three keys, so every style key
        /// looked up later falls through to application resources.
        /// </summary>
        private void InitializeComponent()
        {
            CustomerPaymentSelect = this;
            if (StyleId == null)
            {
                StyleId = "CustomerPaymentSelect";
            }

            Resources = new ResourceDictionary();
            Resources.Add("LightRadioButtonColor", Color.White);
            Resources.Add("DarkRadioButtonColor", Color.Black);
            var themeRadioTemplateLoader = new ThemeRadioTemplateLoader { root = this };
            var themeRadioTemplate = new ControlTemplate(themeRadioTemplateLoader.LoadDataTemplate);
            Resources.Add("ThemeRadioTemplate", themeRadioTemplate);

            NavigationPage.SetHasNavigationBar(this, false);
            Style = FindResource<Style>("ContentPageTheme");

            var rootGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 10d
            };
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            // Toolbar
            var toolbarGrid = new Grid();
            Grid.SetRow(toolbarGrid, 0);
            toolbarGrid.Style = FindResource<Style>("GridPlatform");
            toolbarGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            toolbarGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var backGrid = new Grid { VerticalOptions = LayoutOptions.Start };
            Grid.SetRow(backGrid, 0);
            backGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            backGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            backGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            var backTap = new TapGestureRecognizer();
            backTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BackCommand"));
            backGrid.GestureRecognizers.Add(backTap);

            var arrowLabel = new Label
            {
                Text = "1",
                FontFamily = "ZalvonoCommonFont"
            };
            arrowLabel.Style = FindResource<Style>("LabelArrowToolbarStyle");
            backGrid.Children.Add(arrowLabel);

            var titleLabel = new Label();
            Grid.SetRow(titleLabel, 0);
            Grid.SetColumn(titleLabel, 1);
            titleLabel.SetBinding(Label.TextProperty, Translate("lbl_Payment"));
            titleLabel.HorizontalOptions = LayoutOptions.Start;
            titleLabel.VerticalOptions = LayoutOptions.Center;
            titleLabel.Style = FindResource<Style>("LabelToolbarStyle");
            backGrid.Children.Add(titleLabel);

            toolbarGrid.Children.Add(backGrid);
            rootGrid.Children.Add(toolbarGrid);

            // Content
            var contentGrid = new Grid { Padding = new Thickness(10d, 0d, 10d, 0d) };
            Grid.SetRow(contentGrid, 1);
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // Bill summary
            var billGrid = new Grid();
            Grid.SetRow(billGrid, 0);
            billGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            billGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var billInfoGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Start,
                Padding = new Thickness(0d, 10d, 0d, 0d)
            };
            Grid.SetRow(billInfoGrid, 0);
            billInfoGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            billInfoGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(2d) });
            billInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            billInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var billNameLabel = new Label();
            Grid.SetRow(billNameLabel, 0);
            Grid.SetColumn(billNameLabel, 0);
            billNameLabel.SetBinding(Label.TextProperty, new Binding("BindingContext.BillOpen.Show_Name", source: this));
            billNameLabel.SetAppThemeColor(Label.TextColorProperty, Color.Black, Color.White);
            billNameLabel.HorizontalOptions = LayoutOptions.Start;
            billNameLabel.VerticalOptions = LayoutOptions.Center;
            billNameLabel.FontSize = 22d;
            billInfoGrid.Children.Add(billNameLabel);

            var billTotalLabel = new Label();
            Grid.SetRow(billTotalLabel, 0);
            Grid.SetColumn(billTotalLabel, 1);
            billTotalLabel.SetBinding(Label.TextProperty, new Binding("BindingContext.BillOpen.Show_PriceTotal_WithTips_WithCurrency", source: this));
            billTotalLabel.SetAppThemeColor(Label.TextColorProperty, Color.Black, Color.White);
            billTotalLabel.HorizontalOptions = LayoutOptions.End;
            billTotalLabel.VerticalOptions = LayoutOptions.Center;
            billTotalLabel.FontSize = 24d;
            billInfoGrid.Children.Add(billTotalLabel);

            billGrid.Children.Add(billInfoGrid);
            contentGrid.Children.Add(billGrid);

            // Payment selection header
            var selectHeaderGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10d, 0d, 10d, 0d)
            };
            Grid.SetRow(selectHeaderGrid, 1);
            selectHeaderGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            selectHeaderGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var selectTitleGrid = new Grid();
            Grid.SetRow(selectTitleGrid, 0);
            selectTitleGrid.Style = FindResource<Style>("GridPlatform");
            selectTitleGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            selectTitleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(15d, GridUnitType.Star) });
            selectTitleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(85d, GridUnitType.Star) });

            var selectIconLabel = new Label
            {
                Text = "F",
                FontFamily = "GarvetraFont",
                FontSize = 30d,
                WidthRequest = 50d,
                HorizontalOptions = LayoutOptions.Start
            };
            Grid.SetRow(selectIconLabel, 0);
            Grid.SetColumn(selectIconLabel, 0);
            selectIconLabel.Style = FindResource<Style>("LabelColorTheme");
            selectIconLabel.VerticalOptions = LayoutOptions.Center;
            selectTitleGrid.Children.Add(selectIconLabel);

            var selectTitleLabel = new Label();
            Grid.SetRow(selectTitleLabel, 0);
            Grid.SetColumn(selectTitleLabel, 1);
            selectTitleLabel.SetBinding(Label.TextProperty, Translate("lbl_CustomerPayment_SelectPayment"));
            selectTitleLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            selectTitleLabel.VerticalOptions = LayoutOptions.Center;
            selectTitleLabel.Style = FindResource<Style>("LabelToolbarStyle");
            selectTitleGrid.Children.Add(selectTitleLabel);

            selectHeaderGrid.Children.Add(selectTitleGrid);
            contentGrid.Children.Add(selectHeaderGrid);

            // Payment types
            var paymentTypesGrid = new Grid
            {
                Padding = new Thickness(20d, 20d, 20d, 0d),
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRow(paymentTypesGrid, 2);
            paymentTypesGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            paymentTypesGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            paymentTypesGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            paymentTypesGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            paymentTypesGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            paymentTypesGrid.Children.Add(CreatePaymentTypeButton("IsCash", themeRadioTemplate, 0, "m", "lbl_PaymentType_Cash"));
            paymentTypesGrid.Children.Add(CreatePaymentTypeButton("IsStationery", themeRadioTemplate, 1, "p", "lbl_PaymentType_Stationery"));
            paymentTypesGrid.Children.Add(CreatePaymentTypeButton("IsPaymentCard", themeRadioTemplate, 2, "u", "lbl_PaymentType_PaymentCard"));
            paymentTypesGrid.Children.Add(CreatePaymentTypeButton("IsHotelAccount", themeRadioTemplate, 3, "H", "lbl_PaymentType_HotelAccount"));

            contentGrid.Children.Add(paymentTypesGrid);

            // Footer
            var footerGrid = new Grid
            {
                VerticalOptions = LayoutOptions.End,
                Padding = new Thickness(10d, 40d, 10d, 0d)
            };
            Grid.SetRow(footerGrid, 3);
            footerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            footerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60d, GridUnitType.Star) });
            footerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40d, GridUnitType.Star) });

            var callWaiterButton = new Button();
            Grid.SetRow(callWaiterButton, 0);
            Grid.SetColumn(callWaiterButton, 1);
            callWaiterButton.SetBinding(Button.TextProperty, Translate("btn_CallWaiter"));
            callWaiterButton.HorizontalOptions = LayoutOptions.FillAndExpand;
            callWaiterButton.VerticalOptions = LayoutOptions.Center;
            callWaiterButton.SetBinding(Button.CommandProperty, new Binding("CallWaiterCommand"));
            callWaiterButton.Style = FindResource<Style>("ButtonColorTheme");
            footerGrid.Children.Add(callWaiterButton);

            contentGrid.Children.Add(footerGrid);

            var activityIndicator = new ActivityIndicator();
            Grid.SetRow(activityIndicator, 2);
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("IsRunning"));
            activityIndicator.IsVisible = true;
            activityIndicator.IsEnabled = true;
            activityIndicator.Color = Color.Green;
            activityIndicator.HorizontalOptions = LayoutOptions.Center;
            contentGrid.Children.Add(activityIndicator);

            rootGrid.Children.Add(contentGrid);

            Content = rootGrid;
        }

        private RadioButton CreatePaymentTypeButton(string isCheckedPath, ControlTemplate template, int column, string icon, string textKey)
        {
            var radioButton = new RadioButton();
            // Each button binds its checked state to its own boolean on the binding context, for
            // example IsCash for column 0.
            radioButton.SetBinding(RadioButton.IsCheckedProperty, new Binding(isCheckedPath));
            radioButton.ControlTemplate = template;
            Grid.SetColumn(radioButton, column);

            var contentGrid = new Grid();
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var iconLabel = new Label
            {
                Text = icon,
                FontFamily = "GarvetraFont",
                FontSize = 18d
            };
            Grid.SetRow(iconLabel, 0);
            iconLabel.Style = FindResource<Style>("LabelToolbarStyle");
            iconLabel.VerticalOptions = LayoutOptions.StartAndExpand;
            iconLabel.HorizontalOptions = LayoutOptions.End;
            contentGrid.Children.Add(iconLabel);

            var textLabel = new Label();
            Grid.SetRow(textLabel, 1);
            textLabel.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            textLabel.SetBinding(Label.TextProperty, Translate(textKey));
            textLabel.Style = FindResource<Style>("LabelToolbarStyle");
            textLabel.VerticalOptions = LayoutOptions.Center;
            textLabel.HorizontalOptions = LayoutOptions.Center;
            contentGrid.Children.Add(textLabel);

            radioButton.Content = contentGrid;
            return radioButton;
        }

        /// <summary>
        /// A missing key or a value of the wrong type returns null instead of throwing, because of
        /// the "as" cast.
        /// </summary>
        private T FindResource<T>(string key) where T : class
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value as T;
            }

            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value as T;
            }

            return null;
        }

        private static BindingBase Translate(string key)
        {
            // Runs the translation markup extension in code, with no service provider, to get a
            // binding for the given key.
            return ((IMarkupExtension<BindingBase>)new TranslateExtension { Text = key }).ProvideValue(null);
        }
    }
}
