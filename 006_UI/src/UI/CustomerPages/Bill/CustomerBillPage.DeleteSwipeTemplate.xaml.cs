/*
 * Loads the page's XAML, resolves its named elements into fields, and builds a swipe template in
 * code for deleting a bill item. The template's delete icon sits inside an effects view whose
 * touch-up runs the page view model's BillItemDeleteCommand, passing the swiped item.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.XForms.EffectsView;

namespace GARVETRA.UI.CustomerPages.Bill
{
    public partial class CustomerBillPage : ContentPage, IDisposable
    {
        private void __InitComponentRuntime()
        {
            // LoadFromXaml must run first, because the FindByName lookups below only find elements
            // once the XAML has built the name scope.
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(CustomerBillPage));
            // The template below binds to CustomerBill, so its lookup must finish before any swipe
            // template is used.
            CustomerBill = this.FindByName<global::Xamarin.Forms.ContentPage>("CustomerBill");
            fro_navigationDrawer_Bill = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Syncfusion.SfNavigationDrawer.XForms.SfNavigationDrawer>(this, "fro_navigationDrawer_Bill");
            fro_HeaderSelectionModeIndicator = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Grid>(this, "fro_HeaderSelectionModeIndicator");
            fro_ListView_BillItems = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Syncfusion.ListView.XForms.SfListView>(this, "fro_ListView_BillItems");
            RightSwipeTemplate = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.DataTemplate>(this, "RightSwipeTemplate");
            fro_Popup_Items_LongPress = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Syncfusion.XForms.PopupLayout.SfPopupLayout>(this, "fro_Popup_Items_LongPress");
        }

        private DataTemplate CreateBillItemDeleteSwipeTemplate()
        {
            // This factory runs each time the list creates a swipe view, so every item gets its
            // own grid, effects view and label.
            return new DataTemplate(() =>
            {
                var swipeGrid = new Grid();
                swipeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var effectsView = new SfEffectsView
                {
                    VerticalOptions = LayoutOptions.Fill,
                    HorizontalOptions = LayoutOptions.Fill,
                    Padding = new Thickness(5, 0, 5, 0),
                    CornerRadius = new Thickness(5),
                    TouchDownEffects = SfEffects.Selection
                };
                Grid.SetColumn(effectsView, 0);

                // Page resources are checked first and application resources only if that fails.
                // If neither has the key, the default style stays. A value that isn't a Style
                // would throw on the cast.
                if (Resources.TryGetValue("KeyboardEffectColorTheme", out object effectStyle)
                    || (Application.Current != null && Application.Current.Resources.TryGetValue("KeyboardEffectColorTheme", out effectStyle)))
                {
                    effectsView.Style = (Style)effectStyle;
                }

                // The binding context here is the bill item, so the command is taken from the
                // page's binding context instead.
                effectsView.SetBinding(SfEffectsView.TouchUpCommandProperty, new Binding("BindingContext.BillItemDeleteCommand", source: CustomerBill));
                // "." passes the swiped bill item itself as the command parameter.
                effectsView.SetBinding(SfEffectsView.TouchUpCommandParameterProperty, new Binding("."));

                var iconGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center
                };
                iconGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                iconGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var deleteIcon = new Label
                {
                    Text = "D",
                    FontFamily = "ZalvonoCommonFont",
                    FontSize = 25,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                // The icon is black under the light theme and white under the dark theme.
                deleteIcon.SetAppThemeColor(Label.TextColorProperty, Color.Black, Color.White);

                iconGrid.Children.Add(deleteIcon);
                effectsView.Content = iconGrid;
                swipeGrid.Children.Add(effectsView);

                return swipeGrid;
            });
        }
    }
}
