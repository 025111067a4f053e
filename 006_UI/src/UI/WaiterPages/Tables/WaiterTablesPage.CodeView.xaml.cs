/*
 * Builds the page in code as a two-row grid: row 0 holds the back header and the selection-mode
 * header, and row 1 stacks the zone tabs, a busy indicator and two bill popups.
 */
using Syncfusion.ListView.XForms.Control;
using Syncfusion.XForms.BadgeView;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.PopupLayout;
using System;
using System.ComponentModel.Design;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;

namespace GARVETRA.UI.WaiterPages.Tables
{
    public partial class WaiterTablesPage : ContentPage, IDisposable
    {
        private WaiterTablesPage Reference_TablesPage;
        private Grid fro_GridPage;
        private Grid fro_HeaderSelectionModeIndicator;
        private TabView fro_TabView_Zones;
        private SfPopupLayout fro_Popup_Bills_TouchUp;
        private PopupView LOng;
        private SfPopupLayout fro_Popup_Bills_LongPress;

        public WaiterTablesPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Every binding path set here resolves against BindingContext, which the other constructor
        /// assigns after this method returns.
        /// </summary>
        private void InitializeComponent()
        {
            Reference_TablesPage = this;
            NavigationPage.SetHasNavigationBar(this, false);
            Style = (Style)Application.Current.Resources["ContentPageTheme"];

            fro_GridPage = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            fro_GridPage.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            fro_GridPage.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            // Header with the back button
            var headerGrid = new Grid
            {
                Style = (Style)Application.Current.Resources["GridPlatform"]
            };
            Grid.SetRow(headerGrid, 0);
            headerGrid.SetBinding(VisualElement.IsVisibleProperty, "DefaultModeObjectsVisible");
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var backGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.End
            };
            Grid.SetRow(backGrid, 0);
            Grid.SetColumn(backGrid, 0);
            backGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            var backTap = new TapGestureRecognizer();
            backTap.SetBinding(TapGestureRecognizer.CommandProperty, "BackCommand");
            backGrid.GestureRecognizers.Add(backTap);

            var backLabel = new Label
            {
                Text = "O",
                FontFamily = "ZalvonoCommonFont",
                FontSize = 25,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                Padding = new Thickness(0, 0, 5, 0)
            };
            backLabel.SetAppThemeColor(Label.TextColorProperty, Color.Black, Color.White);
            backGrid.Children.Add(backLabel);
            headerGrid.Children.Add(backGrid);
            fro_GridPage.Children.Add(headerGrid);

            // Header for the selection mode
            fro_HeaderSelectionModeIndicator = new Grid
            {
                Style = (Style)Application.Current.Resources["GridPlatform"]
            };
            Grid.SetRow(fro_HeaderSelectionModeIndicator, 0);
            fro_HeaderSelectionModeIndicator.SetBinding(VisualElement.IsVisibleProperty, "PageModeIndicatorVisible");
            fro_HeaderSelectionModeIndicator.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            var modeTap = new TapGestureRecognizer();
            modeTap.SetBinding(TapGestureRecognizer.CommandProperty, "PageModeIndicatorCommand");
            fro_HeaderSelectionModeIndicator.GestureRecognizers.Add(modeTap);

            var modeLabel = new Label
            {
                BackgroundColor = Color.Orange,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 23,
                Padding = new Thickness(5, 0, 0, 0)
            };
            Grid.SetRow(modeLabel, 0);
            modeLabel.SetBinding(Label.TextProperty, "PageModeText");
            modeLabel.SetAppThemeColor(Label.TextColorProperty, Color.Black, Color.White);
            fro_HeaderSelectionModeIndicator.Children.Add(modeLabel);

            var closeModeLabel = new Label
            {
                Text = "X",
                FontFamily = "ZalvonoCommonFont",
                FontSize = 25,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                Padding = new Thickness(0, 0, 5, 0)
            };
            closeModeLabel.SetAppThemeColor(Label.TextColorProperty, Color.Black, Color.White);
            fro_HeaderSelectionModeIndicator.Children.Add(closeModeLabel);
            fro_GridPage.Children.Add(fro_HeaderSelectionModeIndicator);

            // Zones
            var zonesGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(zonesGrid, 1);

            fro_TabView_Zones = new TabView
            {
                TabStripPlacement = TabStripPlacement.Top,
                TabStripHeight = 45,
                TabIndicatorColor = Color.Gray,
                Padding = new Thickness(5, 0, 5, 0)
            };
            fro_TabView_Zones.SetAppThemeColor(TabView.TabStripBackgroundColorProperty, Color.White, Color.Black);
            fro_TabView_Zones.SetAppThemeColor(TabView.TabContentBackgroundColorProperty, Color.FromHex("#CCCCCC"), Color.Black);
            zonesGrid.Children.Add(fro_TabView_Zones);
            fro_GridPage.Children.Add(zonesGrid);

            var busyIndicator = new ActivityIndicator
            {
                IsVisible = true,
                IsEnabled = true,
                Color = Color.Green,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetRow(busyIndicator, 1);
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsRunning");
            fro_GridPage.Children.Add(busyIndicator);

            // Bills popup on tap
            fro_Popup_Bills_TouchUp = new SfPopupLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(fro_Popup_Bills_TouchUp, 1);
            fro_Popup_Bills_TouchUp.SetAppThemeColor(VisualElement.BackgroundColorProperty, Color.White, Color.Black);

            LOng = new PopupView
            {
                WidthRequest = 400,
                HeightRequest = 400,
                ShowFooter = false,
                ShowHeader = false
            };
            LOng.SetAppThemeColor(VisualElement.BackgroundColorProperty, Color.White, Color.Black);
            var touchUpLoader = new qt { root = this };
            var touchUpTemplate = new DataTemplate(touchUpLoader.LoadDataTemplate);
            touchUpLoader.parentValues = new object[] { touchUpTemplate, LOng, fro_Popup_Bills_TouchUp, fro_GridPage, this };
            LOng.ContentTemplate = touchUpTemplate;
            fro_Popup_Bills_TouchUp.PopupView = LOng;
            fro_GridPage.Children.Add(fro_Popup_Bills_TouchUp);

            // Bills popup on long press
            fro_Popup_Bills_LongPress = new SfPopupLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(fro_Popup_Bills_LongPress, 1);
            fro_Popup_Bills_LongPress.SetAppThemeColor(VisualElement.BackgroundColorProperty, Color.White, Color.Black);

            var longPressView = new PopupView
            {
                WidthRequest = 400,
                HeightRequest = 430,
                ShowFooter = false,
                ShowHeader = false
            };
            longPressView.SetAppThemeColor(VisualElement.BackgroundColorProperty, Color.White, Color.Black);
            var longPressLoader = new qw { root = this };
            var longPressTemplate = new DataTemplate(longPressLoader.LoadDataTemplate);
            longPressLoader.parentValues = new object[] { longPressTemplate, longPressView, fro_Popup_Bills_LongPress, fro_GridPage, this };
            longPressView.ContentTemplate = longPressTemplate;
            fro_Popup_Bills_LongPress.PopupView = longPressView;
            fro_GridPage.Children.Add(fro_Popup_Bills_LongPress);

            Content = fro_GridPage;
        }
    }
}
