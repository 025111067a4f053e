/*
 * Builds the page's view tree in code: a three-row grid with a toolbar, the bound stock card name
 * and a multi-select menu item list, plus a long-press popup in row one. Loader objects, given the
 * template, controls, grid and page, supply the item and popup templates.
 */
using GARVETRA.Helpers.Language;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.PopupLayout;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.CustomerPages.FoodMenu
{
    public partial class CustomerFoodMenuSelectPage : Xamarin.Forms.ContentPage
    {
        private ContentPage CustomerFoodMenuSelect;

        private SfListView fro_SfListVieweMenuItems;

        private SfPopupLayout fro_Popup_Items_LongPress;

        private void InitializeComponent()
        {
            CustomerFoodMenuSelect = this;
            fro_SfListVieweMenuItems = new SfListView();
            fro_Popup_Items_LongPress = new SfPopupLayout();

            NavigationPage.SetHasNavigationBar(this, false);
            Style = GetStyleResource("ContentPageTheme");

            var mainGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 10d
            };
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            // Toolbar
            var toolbarGrid = new Grid { Style = GetStyleResource("GridPlatform") };
            Grid.SetRow(toolbarGrid, 0);
            toolbarGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            toolbarGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            toolbarGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var backGrid = new Grid { VerticalOptions = LayoutOptions.Start };
            Grid.SetRow(backGrid, 0);
            Grid.SetColumn(backGrid, 0);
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
                Style = GetStyleResource("LabelArrowToolbarStyle")
            };
            backGrid.Children.Add(backArrowLabel);

            var menuTitleLabel = new Label();
            Grid.SetRow(menuTitleLabel, 0);
            Grid.SetColumn(menuTitleLabel, 1);
            menuTitleLabel.SetBinding(Label.TextProperty, Translate("lbl_Menu"));
            menuTitleLabel.HorizontalOptions = LayoutOptions.Start;
            menuTitleLabel.VerticalOptions = LayoutOptions.Center;
            menuTitleLabel.Style = GetStyleResource("LabelToolbarStyle");
            backGrid.Children.Add(menuTitleLabel);
            toolbarGrid.Children.Add(backGrid);

            var waiterTitleGrid = new Grid
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                Padding = new Thickness(0d, 0d, 5d, 0d)
            };
            Grid.SetRow(waiterTitleGrid, 0);
            Grid.SetColumn(waiterTitleGrid, 1);
            waiterTitleGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            waiterTitleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var waiterTitleLabel = new Label();
            Grid.SetRow(waiterTitleLabel, 0);
            Grid.SetColumn(waiterTitleLabel, 0);
            waiterTitleLabel.SetBinding(Label.TextProperty, Translate("lbl_WaiterFoodMenuSelect"));
            waiterTitleLabel.HorizontalOptions = LayoutOptions.EndAndExpand;
            waiterTitleLabel.VerticalOptions = LayoutOptions.Center;
            waiterTitleLabel.Style = GetStyleResource("LabelToolbarStyle");
            waiterTitleGrid.Children.Add(waiterTitleLabel);
            toolbarGrid.Children.Add(waiterTitleGrid);
            mainGrid.Children.Add(toolbarGrid);

            // Selected stock card name
            var stockCardGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Style = GetStyleResource("GridPlatform")
            };
            Grid.SetRow(stockCardGrid, 1);
            stockCardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            stockCardGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var stockCardNameLabel = new Label();
            Grid.SetRow(stockCardNameLabel, 0);
            Grid.SetColumn(stockCardNameLabel, 0);
            stockCardNameLabel.SetBinding(Label.TextProperty, new Binding("StockCardName"));
            stockCardNameLabel.HorizontalOptions = LayoutOptions.EndAndExpand;
            stockCardNameLabel.VerticalOptions = LayoutOptions.Center;
            stockCardNameLabel.Style = GetStyleResource("LabelToolbarStyle");
            stockCardNameLabel.MaxLines = 1;
            stockCardGrid.Children.Add(stockCardNameLabel);
            mainGrid.Children.Add(stockCardGrid);

            // Menu items
            Grid.SetRow(fro_SfListVieweMenuItems, 2);
            fro_SfListVieweMenuItems.VerticalOptions = LayoutOptions.FillAndExpand;
            fro_SfListVieweMenuItems.HorizontalOptions = LayoutOptions.FillAndExpand;
            fro_SfListVieweMenuItems.SelectionMode = Syncfusion.ListView.XForms.SelectionMode.Multiple;
            fro_SfListVieweMenuItems.AutoFitMode = AutoFitMode.DynamicHeight;
            fro_SfListVieweMenuItems.IsScrollBarVisible = true;
            fro_SfListVieweMenuItems.SetAppThemeColor(VisualElement.BackgroundColorProperty, Color.FromHex("#d9d9d9"), Color.Black);
            fro_SfListVieweMenuItems.LayoutManager = new OnIdiom<GridLayout>
            {
                Phone = new GridLayout { SpanCount = 1 },
                Tablet = new GridLayout { SpanCount = 2 }
            };

            var menuItemTemplateLoader = new MenuItemTemplateLoader { root = this };
            var menuItemTemplate = new DataTemplate(menuItemTemplateLoader.LoadDataTemplate);
            menuItemTemplateLoader.parentValues = new object[] { menuItemTemplate, fro_SfListVieweMenuItems, mainGrid, this };
            fro_SfListVieweMenuItems.ItemTemplate = menuItemTemplate;
            mainGrid.Children.Add(fro_SfListVieweMenuItems);

            // Long press popup
            Grid.SetRow(fro_Popup_Items_LongPress, 1);
            fro_Popup_Items_LongPress.HorizontalOptions = LayoutOptions.Center;
            fro_Popup_Items_LongPress.VerticalOptions = LayoutOptions.Center;
            fro_Popup_Items_LongPress.SetAppThemeColor(VisualElement.BackgroundColorProperty, Color.White, Color.Black);

            var popupView = new PopupView();
            popupView.SetAppThemeColor(VisualElement.BackgroundColorProperty, Color.White, Color.Black);
            popupView.ShowFooter = false;
            popupView.ShowHeader = false;

            var popupTemplateLoader = new LongPressPopupTemplateLoader { root = this };
            var popupTemplate = new DataTemplate(popupTemplateLoader.LoadDataTemplate);
            popupTemplateLoader.parentValues = new object[] { popupTemplate, popupView, fro_Popup_Items_LongPress, mainGrid, this };
            popupView.ContentTemplate = popupTemplate;
            fro_Popup_Items_LongPress.PopupView = popupView;
            mainGrid.Children.Add(fro_Popup_Items_LongPress);

            Content = mainGrid;
        }

        /// <summary>
        /// Page resources win over application ones, and a missing key throws instead of leaving
        /// the style unset.
        /// </summary>
        private Style GetStyleResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
            {
                return (Style)value;
            }
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return (Style)value;
            }
            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }

        /// <summary>
        /// Calls the markup extension directly, with no service provider, to get a translated text
        /// binding without XAML.
        /// </summary>
        private static BindingBase Translate(string key)
        {
            return ((IMarkupExtension<BindingBase>)new TranslateExtension { Text = key }).ProvideValue(null);
        }
    }
}
