/*
 * Builds the item template for the popup menu list view in code rather than XAML. Each list item
 * becomes a grid holding an edit-amount button, a separator, a delete-amount button and a second
 * separator. Each button is an effects view whose touch-up command binds to a command on the
 * page's binding context and whose command parameter is the item itself. Button captions come from
 * translated resource keys. LoadDataTemplate only sets ItemTemplate, so it must run before the
 * popup list view needs item views.
 */
using Syncfusion.ListView.XForms;
using Xamarin.CommunityToolkit.UI.Views;
using GARVETRA.Customer;
using GARVETRA.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GARVETRA.WebServices;
using GARVETRA.Models;
using Syncfusion.DataSource;
using GARVETRA.Helpers;
using GARVETRA.Helpers.Language;

namespace GARVETRA.UI.CustomerPages.FoodMenu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerFoodMenuSelectPage : ContentPage, System.IDisposable
    {
        #region PopupMenu
        /// <summary>
        /// Construction is wrapped in a DataTemplate factory, so nothing is built when this method
        /// runs; the list view invokes the lambda for each item view it creates, giving every item
        /// its own set of controls and bindings.
        /// </summary>
        private void LoadDataTemplate()
        {
            var gridDataTemplate = new DataTemplate(() =>
            {
                // The lookup runs on every factory call. The result is the binding source for the
                // command bindings below, because an item view's own binding context is the list
                // item, while the commands live on the named element's binding context.
                var pageReference = this.FindByName("CustomerFoodMenuSelect");

                // All rows are Auto, so each row is only as tall as its content, including the
                // 1-unit separator rows.
                Grid grid_ProductDetail = new Grid()
                {
                    RowDefinitions =
                        {
                            new RowDefinition() { Height = GridLength.Auto },
                            new RowDefinition() { Height = GridLength.Auto },
                            new RowDefinition() { Height = GridLength.Auto },
                            new RowDefinition() { Height = GridLength.Auto },
                            new RowDefinition() { Height = GridLength.Auto },
                            new RowDefinition() { Height = GridLength.Auto }
                        }
                };

                // The Auto column sizes to the icon glyph, and the Star column gives the caption
                // all remaining width.
                Grid grid_ProductAmountEditView = new Grid()
                {
                    ColumnDefinitions =
                        {
                            new ColumnDefinition(){Width = GridLength.Auto},
                            new ColumnDefinition(){Width = GridLength.Star}
                        }
                };

                // The icon is a single character drawn in the named icon font, so the glyph shown
                // depends on that font.
                Label lblPopupEditAmount = new Label()
                {
                    Text = "4",
                    FontFamily = "GarvetraFont",
                    FontSize = 25,
                    HorizontalOptions = LayoutOptions.Center,
                    TextColor = Color.Gray,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Margin = new Thickness(0, 0, 5, 0)
                };
                grid_ProductAmountEditView.Children.Add(lblPopupEditAmount);

                Label lblEditAmountView = new Label()
                {
                    VerticalOptions = LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    Style = Application.Current.Resources["LabelButtonStyle"] as Style,
                    MaxLines = 1,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                };
                Grid.SetColumn(lblEditAmountView, 1);
                // Casting the translate extension and calling ProvideValue directly yields a
                // binding for the resource key, which supplies the caption text.
                lblEditAmountView.SetBinding(Label.TextProperty, ((IMarkupExtension<BindingBase>)new TranslateExtension() { Text = "lbl_BillOpen_PopupMenuItem_EditAmount" }).ProvideValue(null));
                grid_ProductAmountEditView.Children.Add(lblEditAmountView);

                // The effects view acts as the tappable button. It scales on touch down and fires
                // its command on touch up.
                var ProductEditAmountView = new Syncfusion.XForms.EffectsView.SfEffectsView()
                {
                    CornerRadius = 5,
                    Padding = new Thickness(10, 15, 10, 15),
                    TouchDownEffects = Syncfusion.XForms.EffectsView.SfEffects.Scale,
                    Style = Application.Current.Resources["KeyboardEffectColorTheme"] as Style,
                    Content = grid_ProductAmountEditView,
                };
                Grid.SetRow(ProductEditAmountView, 0);
                // The path starts at the looked-up element, so the command is read from that
                // element's binding context rather than from the list item.
                ProductEditAmountView.SetBinding(Syncfusion.XForms.EffectsView.SfEffectsView.TouchUpCommandProperty, new Binding("BindingContext.PopupEditAmountCommand", source: pageReference));
                // "." binds the parameter to the view's own binding context, which is the list
                // item this view was created for, so the command knows which item was tapped.
                ProductEditAmountView.SetBinding(Syncfusion.XForms.EffectsView.SfEffectsView.TouchUpCommandParameterProperty, new Binding("."));
                grid_ProductDetail.Children.Add(ProductEditAmountView);

                // With End alignment and a height request of 1, the line sits at the bottom of row
                // 1 as a thin divider under the edit button.
                var editSeparatorLine = new BoxView()
                {
                    VerticalOptions = LayoutOptions.End,
                    HeightRequest = 1,
                    BackgroundColor = Color.Gray,
                    HorizontalOptions = LayoutOptions.Fill
                };
                Grid.SetRow(editSeparatorLine, 1);
                grid_ProductDetail.Children.Add(editSeparatorLine);

                Grid grid_ProductAmountDeleteView = new Grid()
                {
                    ColumnDefinitions =
                        {
                            new ColumnDefinition(){Width = GridLength.Auto},
                            new ColumnDefinition(){Width = GridLength.Star}
                        }
                };

                // This glyph uses a different icon font from the edit button's glyph.
                Label lblPopupDeleteAmount = new Label()
                {
                    Text = "D",
                    FontFamily = "ZalvonoCommonFont",
                    FontSize = 25,
                    HorizontalOptions = LayoutOptions.Center,
                    TextColor = Color.Gray,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Margin = new Thickness(0, 0, 5, 0)
                };
                grid_ProductAmountDeleteView.Children.Add(lblPopupDeleteAmount);

                Label lblDeleteAmountView = new Label()
                {
                    VerticalOptions = LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    Style = Application.Current.Resources["LabelButtonStyle"] as Style,
                    MaxLines = 1,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                };
                Grid.SetColumn(lblDeleteAmountView, 1);
                lblDeleteAmountView.SetBinding(Label.TextProperty, ((IMarkupExtension<BindingBase>)new TranslateExtension() { Text = "lbl_CustomerFoodMenu_PopupDeleteAmount" }).ProvideValue(null));
                grid_ProductAmountDeleteView.Children.Add(lblDeleteAmountView);

                // The top padding is 5 instead of the edit button's 15, which keeps the spacing
                // tighter just below the separator.
                var ProductDeleteAmountView = new Syncfusion.XForms.EffectsView.SfEffectsView()
                {
                    CornerRadius = 5,
                    Padding = new Thickness(10, 5, 10, 15),
                    TouchDownEffects = Syncfusion.XForms.EffectsView.SfEffects.Scale,
                    Style = Application.Current.Resources["KeyboardEffectColorTheme"] as Style,
                    Content = grid_ProductAmountDeleteView,
                };
                Grid.SetRow(ProductDeleteAmountView, 2);
                // This uses the same wiring as the edit button but targets the delete command,
                // again passing the touched item as the parameter.
                ProductDeleteAmountView.SetBinding(Syncfusion.XForms.EffectsView.SfEffectsView.TouchUpCommandProperty, new Binding("BindingContext.PopupDeleteAmountCommand", source: pageReference));
                ProductDeleteAmountView.SetBinding(Syncfusion.XForms.EffectsView.SfEffectsView.TouchUpCommandParameterProperty, new Binding("."));
                grid_ProductDetail.Children.Add(ProductDeleteAmountView);

                var separatorLine = new BoxView()
                {
                    VerticalOptions = LayoutOptions.End,
                    HeightRequest = 1,
                    BackgroundColor = Color.Gray,
                    HorizontalOptions = LayoutOptions.Fill
                };
                // The second divider goes in row 3, below the delete button in row 2.
                Grid.SetRow(separatorLine, 3);
                grid_ProductDetail.Children.Add(separatorLine);

                // The grid returned here becomes the root view of one popup list item.
                return grid_ProductDetail;
            });
            // Setting ItemTemplate replaces any template already on the list view.
            popupMenuListView.ItemTemplate = gridDataTemplate;
        }
        #endregion
    }
}
