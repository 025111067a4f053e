/*
 * Builds the waiter's menu-selection page in code. It has a toolbar whose back area is bound to
 * BackCommand, a row bound to StockCardName, and a multi-select item list laid out in two columns
 * on phones and three on tablets. A popup layout sits over the second row.
 */
using System;
using GARVETRA.Enums;
using GARVETRA.Exceptions;
using GARVETRA.Helpers;
using GARVETRA.Helpers.Language;
using GARVETRA.Helpers.StatusBar;
using GARVETRA.Interfaces;
using GARVETRA.Models;
using GARVETRA.UI.WaiterPages.Checkout;
using GARVETRA.UserControls;
using GARVETRA.ViewModels;
using Plugin.NFC;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.BadgeView;
using Syncfusion.XForms.PopupLayout;
using Syncfusion.XForms.TextInputLayout;
using ZXing;
using ZXing.Common;
using ZXing.Net.Mobile.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.WaiterPages.FoodMenu
{
    public partial class WaiterFoodMenuSelectPage : ContentPage, IDisposable
    {
        private WaiterFoodMenuSelectPage WaiterFoodMenuSelect;
        private SfListView fro_SfListVieweMenuItems;
        private SfPopupLayout fro_Popup_Items_LongPress;

        public WaiterFoodMenuSelectPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Registers the page, list and popup by name in the page's name scope, so lookups by those
        /// names resolve, and assigns the three fields before the layout is built.
        /// </summary>
        private void InitializeComponent()
        {
            var rootGrid = new Grid();
            var menuItemsList = new SfListView();
            var itemsPopup = new SfPopupLayout();

            var nameScope = NameScope.GetNameScope(this) as NameScope ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            ((INameScope)nameScope).RegisterName("WaiterFoodMenuSelect", this);
            if (StyleId == null)
                StyleId = "WaiterFoodMenuSelect";
            ((INameScope)nameScope).RegisterName("fro_SfListVieweMenuItems", menuItemsList);
            if (menuItemsList.StyleId == null)
                menuItemsList.StyleId = "fro_SfListVieweMenuItems";
            ((INameScope)nameScope).RegisterName("fro_Popup_Items_LongPress", itemsPopup);
            if (itemsPopup.StyleId == null)
                itemsPopup.StyleId = "fro_Popup_Items_LongPress";

            WaiterFoodMenuSelect = this;
            fro_SfListVieweMenuItems = menuItemsList;
            fro_Popup_Items_LongPress = itemsPopup;

            NavigationPage.SetHasNavigationBar(this, false);
            Style = (Style)Application.Current.Resources["ContentPageTheme"];

            rootGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
            rootGrid.RowSpacing = 10d;
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            // Toolbar
            var toolbarGrid = new Grid();
            Grid.SetRow(toolbarGrid, 0);
            toolbarGrid.Style = (Style)Application.Current.Resources["GridPlatform"];
            toolbarGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            toolbarGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            toolbarGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var backGrid = new Grid();
            Grid.SetRow(backGrid, 0);
            Grid.SetColumn(backGrid, 0);
            backGrid.VerticalOptions = LayoutOptions.Start;
            backGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            backGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            backGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var backTap = new TapGestureRecognizer();
            backTap.SetBinding(TapGestureRecognizer.CommandProperty, "BackCommand");
            backGrid.GestureRecognizers.Add(backTap);

            var backArrowLabel = new Label
            {
                Text = "1",
                FontFamily = "ZalvonoCommonFont",
                Style = (Style)Application.Current.Resources["LabelArrowToolbarStyle"]
            };
            backGrid.Children.Add(backArrowLabel);

            var menuLabel = new Label();
            Grid.SetRow(menuLabel, 0);
            Grid.SetColumn(menuLabel, 1);
            menuLabel.SetBinding(Label.TextProperty, ((IMarkupExtension<BindingBase>)new TranslateExtension { Text = "lbl_Menu" }).ProvideValue(null));
            menuLabel.HorizontalOptions = LayoutOptions.Start;
            menuLabel.VerticalOptions = LayoutOptions.Center;
            menuLabel.Style = (Style)Application.Current.Resources["LabelToolbarStyle"];
            backGrid.Children.Add(menuLabel);

            toolbarGrid.Children.Add(backGrid);

            var titleGrid = new Grid();
            Grid.SetRow(titleGrid, 0);
            Grid.SetColumn(titleGrid, 1);
            titleGrid.VerticalOptions = LayoutOptions.EndAndExpand;
            titleGrid.Padding = new Thickness(0d, 0d, 5d, 0d);
            titleGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var titleLabel = new Label();
            Grid.SetRow(titleLabel, 0);
            Grid.SetColumn(titleLabel, 0);
            titleLabel.SetBinding(Label.TextProperty, ((IMarkupExtension<BindingBase>)new TranslateExtension { Text = "lbl_WaiterFoodMenuSelect" }).ProvideValue(null));
            titleLabel.HorizontalOptions = LayoutOptions.EndAndExpand;
            titleLabel.VerticalOptions = LayoutOptions.Center;
            titleLabel.Style = (Style)Application.Current.Resources["LabelToolbarStyle"];
            titleGrid.Children.Add(titleLabel);

            toolbarGrid.Children.Add(titleGrid);
            rootGrid.Children.Add(toolbarGrid);

            // Stock card name
            var stockCardGrid = new Grid();
            Grid.SetRow(stockCardGrid, 1);
            stockCardGrid.HorizontalOptions = LayoutOptions.StartAndExpand;
            stockCardGrid.VerticalOptions = LayoutOptions.CenterAndExpand;
            stockCardGrid.Style = (Style)Application.Current.Resources["GridPlatform"];
            stockCardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            stockCardGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var stockCardLabel = new Label();
            Grid.SetRow(stockCardLabel, 0);
            Grid.SetColumn(stockCardLabel, 0);
            stockCardLabel.SetBinding(Label.TextProperty, "StockCardName");
            stockCardLabel.HorizontalOptions = LayoutOptions.EndAndExpand;
            stockCardLabel.VerticalOptions = LayoutOptions.Center;
            stockCardLabel.Style = (Style)Application.Current.Resources["LabelToolbarStyle"];
            stockCardLabel.MaxLines = 1;
            stockCardGrid.Children.Add(stockCardLabel);

            rootGrid.Children.Add(stockCardGrid);

            // Menu items
            Grid.SetRow(menuItemsList, 2);
            menuItemsList.VerticalOptions = LayoutOptions.FillAndExpand;
            menuItemsList.HorizontalOptions = LayoutOptions.FillAndExpand;
            menuItemsList.SelectionMode = Syncfusion.ListView.XForms.SelectionMode.Multiple;
            menuItemsList.AutoFitMode = AutoFitMode.DynamicHeight;
            menuItemsList.IsScrollBarVisible = true;
            menuItemsList.SetAppThemeColor(VisualElement.BackgroundColorProperty, Color.FromHex("#d9d9d9"), Color.Black);
            menuItemsList.LayoutManager = (GridLayout)new OnIdiom<GridLayout>
            {
                Phone = new GridLayout { SpanCount = 2 },
                Tablet = new GridLayout { SpanCount = 3 }
            };

            var menuItemTemplate = new DataTemplate();
            var menuItemTemplateLoader = new rm
            {
                parentValues = new object[] { menuItemTemplate, menuItemsList, rootGrid, this },
                root = this
            };
            ((IDataTemplate)menuItemTemplate).LoadTemplate = menuItemTemplateLoader.LoadDataTemplate;
            menuItemsList.ItemTemplate = menuItemTemplate;
            rootGrid.Children.Add(menuItemsList);

            // Item popup
            Grid.SetRow(itemsPopup, 1);
            itemsPopup.HorizontalOptions = LayoutOptions.Center;
            itemsPopup.VerticalOptions = LayoutOptions.Center;
            itemsPopup.SetAppThemeColor(VisualElement.BackgroundColorProperty, Color.White, Color.Black);

            var popupView = new PopupView();
            popupView.SetAppThemeColor(VisualElement.BackgroundColorProperty, Color.White, Color.Black);
            popupView.ShowFooter = false;
            popupView.ShowHeader = false;

            var popupTemplate = new DataTemplate();
            var popupTemplateLoader = new rn
            {
                parentValues = new object[] { popupTemplate, popupView, itemsPopup, rootGrid, this },
                root = this
            };
            ((IDataTemplate)popupTemplate).LoadTemplate = popupTemplateLoader.LoadDataTemplate;
            popupView.ContentTemplate = popupTemplate;
            itemsPopup.PopupView = popupView;
            rootGrid.Children.Add(itemsPopup);

            Content = rootGrid;
        }
    }
}
