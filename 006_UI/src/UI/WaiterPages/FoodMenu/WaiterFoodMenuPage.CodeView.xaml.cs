/*
 * Builds the waiter food menu page entirely in code. It lays out a toolbar with a back tap, the
 * menu title, the active category name and a colour dot, then the active bill label, then a
 * two-column item grid headed by a search bar, and a long-press popup over the grid. Bindings
 * resolve against whatever BindingContext the page is given.
 */
using System;
using System.Windows.Input;
using GARVETRA.Helpers.DataTemplateSelectors;
using GARVETRA.Helpers.Language;
using GARVETRA.Helpers.UIShowToast;
using GARVETRA.UI.WaiterViewModels.FoodMenu;
using Syncfusion.SfListView.XForms;
using Syncfusion.XForms.PopupLayout;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.WaiterPages.FoodMenu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WaiterFoodMenuPage : ContentPage, IDisposable
    {
        private WaiterFoodMenuPage WaiterFoodMenu;
        private CollectionView fro_CollectionView_StockCards;
        private SearchBar fro_SearchBar_StockCards;
        private SfPopupLayout fro_Popup_Items_LongPress;

        public WaiterFoodMenuPage()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            var defaultTemplate = new DataTemplate(LoadDefaultTemplate);
            var noImagesTemplate = new DataTemplate(LoadNoImagesTemplate);
            var itemsTemplateSelector = new WaiterFoodMenuSelector
            {
                DefaultTemplate = defaultTemplate,
                NoImagesTemplate = noImagesTemplate
            };
            Resources = new ResourceDictionary
            {
                { "DefaultTemplate", defaultTemplate },
                { "NoImagesTemplate", noImagesTemplate },
                { "WaiterFoodMenuItemsTemplateSelector", itemsTemplateSelector }
            };

            WaiterFoodMenu = this;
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
            toolbarGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            toolbarGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            toolbarGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var backGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetRow(backGrid, 0);
            Grid.SetColumn(backGrid, 0);
            backGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            backGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            backGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var backTap = new TapGestureRecognizer();
            backTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(WaiterFoodMenuViewModel.BackCommand));
            backGrid.GestureRecognizers.Add(backTap);

            var backArrowLabel = new Label
            {
                Text = "1",
                FontFamily = "ZalvonoCommonFont",
                Style = (Style)FindStaticResource("LabelArrowToolbarStyle")
            };
            backGrid.Children.Add(backArrowLabel);

            var menuLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Style = (Style)FindStaticResource("LabelToolbarStyle")
            };
            Grid.SetRow(menuLabel, 0);
            Grid.SetColumn(menuLabel, 1);
            menuLabel.SetBinding(Label.TextProperty, ((IMarkupExtension<BindingBase>)new TranslateExtension { Text = "lbl_Menu" }).ProvideValue(null));
            backGrid.Children.Add(menuLabel);
            toolbarGrid.Children.Add(backGrid);

            var categoryGrid = new Grid
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                Padding = new Thickness(0, 0, 5, 0)
            };
            Grid.SetRow(categoryGrid, 0);
            Grid.SetColumn(categoryGrid, 1);
            categoryGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            categoryGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var categoryNameLabel = new Label
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Style = (Style)FindStaticResource("LabelToolbarStyle")
            };
            Grid.SetRow(categoryNameLabel, 0);
            Grid.SetColumn(categoryNameLabel, 0);
            categoryNameLabel.SetBinding(Label.TextProperty, nameof(WaiterFoodMenuViewModel.ActiveCategoryName));
            categoryGrid.Children.Add(categoryNameLabel);
            toolbarGrid.Children.Add(categoryGrid);

            var categoryEllipse = new Ellipse
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Style = (Style)FindStaticResource("EllipseStyle"),
                Margin = new Thickness(0, 0, 5, 0)
            };
            Grid.SetRow(categoryEllipse, 0);
            Grid.SetColumn(categoryEllipse, 2);
            categoryEllipse.SetBinding(Shape.FillProperty, nameof(WaiterFoodMenuViewModel.ActiveCategoryColor));
            categoryEllipse.SetBinding(VisualElement.IsVisibleProperty, nameof(WaiterFoodMenuViewModel.Enable_CategoryBrush));
            toolbarGrid.Children.Add(categoryEllipse);
            mainGrid.Children.Add(toolbarGrid);

            // Active bill
            var billGrid = new Grid
            {
                Padding = new Thickness(0, 0, 10, 0)
            };
            Grid.SetRow(billGrid, 1);
            billGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            billGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var billNameLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 20,
                Padding = new Thickness(10, 0, 0, 0)
            };
            Grid.SetColumn(billNameLabel, 0);
            billNameLabel.SetBinding(Label.TextProperty, nameof(WaiterFoodMenuViewModel.ActiveBillName));
            billNameLabel.SetAppThemeColor(Label.TextColorProperty, Color.Black, Color.White);
            billGrid.Children.Add(billNameLabel);
            mainGrid.Children.Add(billGrid);

            // Items
            fro_SearchBar_StockCards = new SearchBar
            {
                Placeholder = "Vyhľadávanie",
                PlaceholderColor = Color.White,
                TextColor = Color.Gray,
                Keyboard = Keyboard.Text
            };
            fro_SearchBar_StockCards.TextChanged += fro_SearchBar_StockCards_TextChanged;

            var headerGrid = new Grid
            {
                BackgroundColor = Color.FromHex("#404040")
            };
            headerGrid.Children.Add(fro_SearchBar_StockCards);

            fro_CollectionView_StockCards = new CollectionView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                SelectionMode = SelectionMode.None,
                ItemTemplate = itemsTemplateSelector,
                ItemsLayout = new GridItemsLayout(ItemsLayoutOrientation.Vertical) { Span = 2 },
                Header = headerGrid
            };
            Grid.SetRow(fro_CollectionView_StockCards, 2);
            fro_CollectionView_StockCards.SetAppThemeColor(VisualElement.BackgroundColorProperty, Color.FromHex("#d9d9d9"), Color.Black);
            mainGrid.Children.Add(fro_CollectionView_StockCards);

            // Long press popup
            var popupView = new PopupView
            {
                HeightRequest = 450,
                ShowFooter = false,
                ShowHeader = false,
                ContentTemplate = new DataTemplate(LoadItemLongPressTemplate)
            };
            popupView.SetAppThemeColor(VisualElement.BackgroundColorProperty, Color.White, Color.Black);

            fro_Popup_Items_LongPress = new SfPopupLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                PopupView = popupView
            };
            Grid.SetRow(fro_Popup_Items_LongPress, 2);
            fro_Popup_Items_LongPress.SetAppThemeColor(VisualElement.BackgroundColorProperty, Color.White, Color.Black);
            mainGrid.Children.Add(fro_Popup_Items_LongPress);

            Content = mainGrid;
        }

        /// <summary>
        /// Checks the page resources before the application resources, so the templates registered
        /// in InitializeComponent are found first. Returns null when neither has the key.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        private void fro_SearchBar_StockCards_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Passes the new text to SearchCommand only when the BindingContext is that view
            // model; otherwise the change is ignored.
            if (BindingContext is WaiterFoodMenuViewModel bindingContext)
            {
                bindingContext.SearchCommand.Execute(e.NewTextValue);
            }
        }
        public void Dispose()
        {

        }
    }
}
