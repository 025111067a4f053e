/*
 * Builds, in code, the item template for the customer food menu page, and applies a menu result
 * handed to the page. Assigning get_Menu_Categories_Controller shows a loading popup and clears
 * the popup lists. It then passes the value to CallBackStockMenu, loads its Global_Categories into
 * CustomerCategories and hides the popup again. The IsCommingFromServicePage setter and that
 * setter share a flag that decides whether CustomerCategories._backNavigation is overwritten. The
 * template lays out one menu item as a card and sends taps and long presses to commands on the
 * page's binding context.
 */
namespace GARVETRA.UI.CustomerPages.FoodMenu
{
    using GARVETRA.CustomerPageController;
    using GARVETRA.CustomerPageController.ControllerHelper;
    using GARVETRA.UI.CustomerPages.CargoOrder;
    using System;
    using System.ComponentModel.DataAnnotations;
    using Solletia.Basic;
    using Solletia.OBERON.Shared;
    using GARVETRA.CustomerPageController;
    using GARVETRA.CustomerPageController.ControllerHelper;
    using static Helpers.EnumClass;
    using GARVETRA.UI.Components;
    using static GARVETRA.UI.Components.CustomPopupPagee;
    using Syncfusion.XForms.BadgeView;
    using Syncfusion.XForms.EffectsView;
    using Xamarin.CommunityToolkit.Effects;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerFoodMenuPage : ContentPage, IDisposable
    {
        public static CustomerFoodMenuPage CustomerFoodMenu;
        public bool IsCommingFromServicePage
        {
            // Only true is stored, so writing false leaves the flag unchanged; here it is set back
            // to false only when get_Menu_Categories_Controller is next assigned.
            set { if (value) { IsCommingFromServicePageSet = value; } }
        }


#pragma warning disable IDE1006 // Naming Styles

        /// <summary>
        /// Write-only property: assigning a menu result refreshes the page from it.
        /// value.Global_Categories is read directly, so the assigned value must not be null.
        /// </summary>
        public CrustomerGetMenu get_Menu_Categories_Controller
        {
            set
            {

                ShowLoadingPopup();
                ClearSfPopUpList();
                CallBackStockMenu(value, true);
                CustomerCategories.CategoriesMenuAdd(value.Global_Categories);
                // When the page was opened from the service page, the flag is used up once and
                // _backNavigation is left as it is; otherwise back navigation is set to the
                // currently active menu items title.
                if (IsCommingFromServicePageSet)
                { IsCommingFromServicePageSet = false; } else { CustomerCategories._backNavigation = Global_Variables._activeMenuItemsTitle; }
                HideLoadingPopup();

            }
        }
#pragma warning restore IDE1006 // Naming Styles


        /// <summary>
        /// Builds only the XAML components; unlike the AppEngine constructor, it sets no binding
        /// context and subscribes to no events.
        /// </summary>
        public CustomerFoodMenuPage()
        {
            InitializeComponent();


        }

        /// <summary>
        /// The factory builds a new visual tree for each item, and every binding path below
        /// resolves against the item that becomes that tree's BindingContext.
        /// </summary>
        private DataTemplate CreateFoodMenuItemTemplate()
        {
            return new DataTemplate(() =>
            {
                // Rows are star-sized 30/40/30, so a card 100 units tall gets rows of 30, 40 and
                // 30. Column 0 sizes to the image, and columns 1 and 2 split the remaining width
                // equally.
                var foodMenuGrid = new Grid
                {
                    StyleId = "fro_Grid_FoodMenu",
                    Padding = new Thickness(5, 5, 5, 5),
                    RowDefinitions =
                    {
                        new RowDefinition { Height = new GridLength(30, GridUnitType.Star) },
                        new RowDefinition { Height = new GridLength(40, GridUnitType.Star) },
                        new RowDefinition { Height = new GridLength(30, GridUnitType.Star) }
                    },
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = GridLength.Star }
                    }
                };

                var itemImage = new Image
                {
                    Margin = new Thickness(0, 0, 15, 0),
                    WidthRequest = 60,
                    HeightRequest = 60,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center
                };
                // The 60x60 image spans all three rows of the first column, so the text sits to
                // its right.
                Grid.SetRow(itemImage, 0);
                Grid.SetColumn(itemImage, 0);
                Grid.SetRowSpan(itemImage, 3);
                itemImage.SetBinding(Image.SourceProperty, "Image");
                foodMenuGrid.Children.Add(itemImage);

                var nameLabel = new Label
                {
                    FontSize = 16,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center,
                    MaxLines = 2
                };
                Grid.SetRow(nameLabel, 0);
                // Column, column span and row span are bound to the item, so each item decides
                // where its name sits and how far it stretches, rather than using a fixed cell.
                nameLabel.SetBinding(Grid.ColumnProperty, "GridColumn_Placement");
                nameLabel.SetBinding(Label.TextProperty, "Name");
                nameLabel.SetBinding(Grid.ColumnSpanProperty, "GridColumnSpan_Name");
                nameLabel.SetBinding(Grid.RowSpanProperty, "GridRowSpan_Name");
                nameLabel.SetBinding(Label.TextColorProperty, "ColorText");
                foodMenuGrid.Children.Add(nameLabel);

                var additionalTextLabel = new Label
                {
                    FontSize = 14,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Start,
                    MaxLines = 2
                };
                // The additional text stays in the middle row but shares the name's bound column
                // and column span, so both labels line up.
                Grid.SetRow(additionalTextLabel, 1);
                additionalTextLabel.SetBinding(Grid.ColumnProperty, "GridColumn_Placement");
                additionalTextLabel.SetBinding(Label.TextProperty, "TextAdditional");
                additionalTextLabel.SetBinding(Grid.ColumnSpanProperty, "GridColumnSpan_Name");
                additionalTextLabel.SetBinding(Label.TextColorProperty, "ColorText");
                foodMenuGrid.Children.Add(additionalTextLabel);

                // Amount and price each sit in their own inner grid in the bottom row: amount in
                // column 1, and price right-aligned in column 2.
                var amountGrid = new Grid();
                Grid.SetRow(amountGrid, 2);
                Grid.SetColumn(amountGrid, 1);
                var amountLabel = new Label
                {
                    FontSize = 14,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalTextAlignment = TextAlignment.Start,
                    MaxLines = 1
                };
                amountLabel.SetBinding(Label.TextProperty, "eMenuAmountText");
                amountLabel.SetBinding(Label.TextColorProperty, "ColorText");
                amountGrid.Children.Add(amountLabel);
                foodMenuGrid.Children.Add(amountGrid);

                var priceGrid = new Grid();
                Grid.SetRow(priceGrid, 2);
                Grid.SetColumn(priceGrid, 2);
                var priceLabel = new Label
                {
                    FontSize = 18,
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalTextAlignment = TextAlignment.End,
                    FontAttributes = FontAttributes.Bold,
                    MaxLines = 1
                };
                // The price takes its color from ColorPrice, while the other labels share
                // ColorText.
                priceLabel.SetBinding(Label.TextProperty, "Show_PriceWithVAT");
                priceLabel.SetBinding(Label.TextColorProperty, "ColorPrice");
                priceGrid.Children.Add(priceLabel);
                foodMenuGrid.Children.Add(priceGrid);

                // The effects view wraps the whole grid, turning it into a rounded card that
                // scales on touch-down and shows the item's background color.
                var effectsView = new SfEffectsView
                {
                    StyleId = "fro_SfEffectCategory",
                    CornerRadius = new Thickness(5),
                    TouchDownEffects = SfEffects.Scale,
                    Margin = new Thickness(10, 10, 10, 5),
                    Content = foodMenuGrid
                };
                effectsView.SetBinding(VisualElement.BackgroundColorProperty, "ItemColor");
                object effectStyle;
                // The style is looked up first in the page's resources and then in the application
                // resources; if neither has the key, no style is assigned.
                if (Resources.TryGetValue("KeyboardEffectColorTheme", out effectStyle) || Application.Current.Resources.TryGetValue("KeyboardEffectColorTheme", out effectStyle))
                {
                    effectsView.Style = (Style)effectStyle;
                }
                // The commands are bound with the page as source, so they come from the page's
                // BindingContext rather than from the item. The path "." passes the item itself as
                // the parameter, so one command serves every card.
                effectsView.SetBinding(TouchEffect.CommandProperty, new Binding("BindingContext.MenuItemTouchUpCommand", source: this));
                effectsView.SetBinding(TouchEffect.CommandParameterProperty, ".");
                // Long press uses the same pattern with its own command and the item as parameter.
                effectsView.SetBinding(TouchEffect.LongPressCommandProperty, new Binding("BindingContext.MenuItemLongPressCommand", source: this));
                effectsView.SetBinding(TouchEffect.LongPressCommandParameterProperty, ".");

                // The badge view is the template root and wraps the card; the badge shows at the
                // bottom left, with a green background and white text.
                var badgeView = new SfBadgeView
                {
                    Content = effectsView,
                    BadgeSettings = new BadgeSetting
                    {
                        BadgeType = BadgeType.None,
                        BackgroundColor = Color.Green,
                        TextColor = Color.White,
                        FontSize = 20,
                        BadgePosition = BadgePosition.BottomLeft,
                        Offset = new Point(-2, 2),
                        BadgeAlignment = BadgeAlignment.End
                    }
                };
                // The badge text comes from the item's Show_ActiveBillAmountNotSend value.
                badgeView.SetBinding(SfBadgeView.BadgeTextProperty, "Show_ActiveBillAmountNotSend");

                return badgeView;
            });
        }
    }
}
