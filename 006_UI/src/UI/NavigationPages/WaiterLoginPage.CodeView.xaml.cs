/*
 * Builds the waiter PIN-login screen in code as one four-row grid holding a toolbar, a welcome
 * header with logo, a PIN display with busy indicator, and a numeric keypad. Taps and keys bind by
 * name to commands on the BindingContext, so the view itself holds no login logic.
 */
using GARVETRA.Controls.Zalvono_Label;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GARVETRA.Helpers.Language;
using Syncfusion.XForms.EffectsView;

namespace GARVETRA.UI.NavigationPages
{
    public partial class WaiterLoginPage : ContentPage
    {
        private Zalvono_Label lbl_WaiterPin;

        public WaiterLoginPage()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            Style = GetStyle("ContentPageTheme");

            var rootGrid = new Grid
            {
                RowSpacing = 10,
                Padding = new Thickness(0, 5, 0, 0)
            };
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(205) });

            // Toolbar with settings and QR code shortcuts
            var toolbarGrid = new Grid { Style = GetStyle("GridPlatform") };
            toolbarGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            toolbarGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) });
            toolbarGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) });
            Grid.SetRow(toolbarGrid, 0);

            var settingsGrid = new Grid { Padding = new Thickness(10, 10, 0, 0) };
            var settingsTap = new TapGestureRecognizer();
            settingsTap.SetBinding(TapGestureRecognizer.CommandProperty, "OpenSettingCommand");
            settingsGrid.GestureRecognizers.Add(settingsTap);
            settingsGrid.Children.Add(new Label
            {
                Text = "s",
                FontFamily = "ZalvonoCommonFont",
                Style = GetStyle("LabelArrowToolbarStyle")
            });
            Grid.SetRow(settingsGrid, 0);
            Grid.SetColumn(settingsGrid, 0);
            toolbarGrid.Children.Add(settingsGrid);

            var qrCodeGrid = new Grid { Padding = new Thickness(0, 10, 10, 0) };
            var qrCodeTap = new TapGestureRecognizer();
            qrCodeTap.SetBinding(TapGestureRecognizer.CommandProperty, "QRCodeCommand");
            qrCodeGrid.GestureRecognizers.Add(qrCodeTap);
            var qrCodeLabel = new Label
            {
                Text = "C",
                FontFamily = "ZalvonoCommonFont",
                FontSize = 25,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            qrCodeLabel.SetAppThemeColor(Label.TextColorProperty, Color.Black, Color.White);
            qrCodeGrid.Children.Add(qrCodeLabel);
            Grid.SetRow(qrCodeGrid, 0);
            Grid.SetColumn(qrCodeGrid, 1);
            toolbarGrid.Children.Add(qrCodeGrid);

            rootGrid.Children.Add(toolbarGrid);

            // Welcome message and logo
            var logoGrid = new Grid
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(0, 10, 0, 0)
            };
            logoGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            logoGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(130) });
            var logoTap = new TapGestureRecognizer();
            logoTap.SetBinding(TapGestureRecognizer.CommandProperty, "LogoTouchCommand");
            logoGrid.GestureRecognizers.Add(logoTap);
            Grid.SetRow(logoGrid, 1);

            var welcomeLabel = new Label
            {
                Style = GetStyle("LabelHeader1FontStyle"),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start
            };
            welcomeLabel.SetBinding(Label.TextProperty,
                new TranslateExtension { Text = "lbl_WelcomeMessage" }.ProvideValue(null));
            Grid.SetRow(welcomeLabel, 0);
            logoGrid.Children.Add(welcomeLabel);

            var logoLabel = new Label
            {
                Text = "l",
                FontFamily = "GarvetraFont",
                FontSize = 100,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(0, 10, 0, 0)
            };
            logoLabel.SetAppThemeColor(Label.TextColorProperty, Color.Black, Color.White);
            Grid.SetRow(logoLabel, 1);
            logoGrid.Children.Add(logoLabel);

            rootGrid.Children.Add(logoGrid);

            // PIN display
            var pinGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Center,
                Style = GetStyle("GridBGColorTheme")
            };
            pinGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            pinGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            pinGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            Grid.SetRow(pinGrid, 2);

            var pinCaptionLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Center,
                Style = GetStyle("Zalvono_LabelHeader1FontStyle"),
                Padding = new Thickness(5, 20, 0, 0)
            };
            pinCaptionLabel.SetBinding(Label.TextProperty, "PIN_Caption");
            Grid.SetRow(pinCaptionLabel, 0);
            pinGrid.Children.Add(pinCaptionLabel);

            var pinFrameGrid = new Grid
            {
                HeightRequest = 50,
                Padding = new Thickness(50, 0, 50, 0),
                Margin = new Thickness(0, 0, 0, 20)
            };
            pinFrameGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid.SetRow(pinFrameGrid, 1);

            lbl_WaiterPin = new Zalvono_Label
            {
                StyleId = "lbl_WaiterPin",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 38,
                TextColor = Color.Black
            };
            lbl_WaiterPin.SetBinding(Label.TextProperty, "PIN");

            var pinFrame = new Frame
            {
                Padding = new Thickness(10, 0, 10, 0),
                Style = GetStyle("FrameColorTheme"),
                Content = lbl_WaiterPin
            };
            pinFrameGrid.Children.Add(pinFrame);
            pinGrid.Children.Add(pinFrameGrid);

            rootGrid.Children.Add(pinGrid);

            // Busy indicator
            var activityIndicator = new ActivityIndicator
            {
                IsVisible = true,
                IsEnabled = true,
                Color = Color.Green,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsRunning");
            Grid.SetRow(activityIndicator, 2);
            rootGrid.Children.Add(activityIndicator);

            // Numeric keypad
            var keyboardGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 1,
                ColumnSpacing = 1,
                Style = GetStyle("KeyboardGridBGColorTheme"),
                Padding = new Thickness(0, 1, 0, 1)
            };
            for (int i = 0; i < 4; i++)
                keyboardGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            for (int i = 0; i < 3; i++)
                keyboardGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            Grid.SetRow(keyboardGrid, 3);

            var keySeven = CreateKey("7", 0, 0, "NumberCommand", "7", null);
            keySeven.MinimumHeightRequest = 90;
            keySeven.HeightRequest = 90;
            keyboardGrid.Children.Add(keySeven);
            keyboardGrid.Children.Add(CreateKey("8", 0, 1, "NumberCommand", "8", null));
            keyboardGrid.Children.Add(CreateKey("9", 0, 2, "NumberCommand", "9", null));
            keyboardGrid.Children.Add(CreateKey("4", 1, 0, "NumberCommand", "4", null));
            keyboardGrid.Children.Add(CreateKey("5", 1, 1, "NumberCommand", "5", null));
            keyboardGrid.Children.Add(CreateKey("6", 1, 2, "NumberCommand", "6", null));
            keyboardGrid.Children.Add(CreateKey("1", 2, 0, "NumberCommand", "1", null));
            keyboardGrid.Children.Add(CreateKey("2", 2, 1, "NumberCommand", "2", null));
            keyboardGrid.Children.Add(CreateKey("3", 2, 2, "NumberCommand", "3", null));
            keyboardGrid.Children.Add(CreateKey("C", 3, 0, "NumberCommand", "C", Color.IndianRed));
            keyboardGrid.Children.Add(CreateKey("0", 3, 1, "NumberCommand", "0", null));
            keyboardGrid.Children.Add(CreateKey("OK", 3, 2, "LoginCommand", null, Color.GreenYellow));

            rootGrid.Children.Add(keyboardGrid);

            Content = rootGrid;
        }

        /// <summary>
        /// A touch-down runs the bound command with the literal parameter, e.g. key "7" sends "7"
        /// to NumberCommand.
        /// </summary>
        private static SfEffectsView CreateKey(string text, int row, int column, string commandPath, string commandParameter, Color? textColor)
        {
            var label = new Label
            {
                Text = text,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            if (textColor.HasValue)
                label.TextColor = textColor.Value;
            // Applied after TextColor, yet a locally set color outranks style setters, so C and OK
            // keep their colors.
            label.Style = GetStyle("KeyBoardLabelFontStyle");

            var key = new SfEffectsView();
            key.SetValue(SfEffectsView.TouchDownEffectsProperty, SfEffects.Ripple);
            key.Style = GetStyle("KeyboardEffectColorTheme");
            key.SetBinding(SfEffectsView.TouchDownCommandProperty, commandPath);
            // OK passes null, so LoginCommand receives no parameter.
            if (commandParameter != null)
                key.SetValue(SfEffectsView.TouchDownCommandParameterProperty, commandParameter);
            key.Content = label;
            Grid.SetRow(key, row);
            Grid.SetColumn(key, column);
            return key;
        }

        private static Style GetStyle(string key)
        {
            // Yields null when no application exists, the key is absent, or the resource is not a
            // Style, leaving default styling.
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out object value))
                return value as Style;
            return null;
        }
    }
}
