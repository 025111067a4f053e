/*
 * Builds the bill-delete cell template for the waiter tables page and tears the page down once it
 * leaves navigation for good. Each templated cell is a tappable effects view whose touch command
 * comes from the page's own binding context, with the bound item as the command parameter.
 * FindStaticResource supplies the cell style, looking first in the page's resources and then the
 * application's.
 */
using Solletia.OBERON.Shared.Accounts.Entities;
using Solletia.OBERON.Stock.References.Entities;
using GARVETRA.APIConnect.Entities.RequestModels;
using GARVETRA.APIConnect.Entities.ResponseModels;
using GARVETRA.BusinessLogic.Cache;
using GARVETRA.BusinessLogic.Decider;
using GARVETRA.BusinessLogic.WebServiceCalls;
using GARVETRA.Enums;
using GARVETRA.Helpers.Language;
using GARVETRA.UI.WaiterPages.Preferences;
using GARVETRA.UI.WaiterPages.Tables.DesignerElements;
using Syncfusion.XForms.EffectsView;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.WaiterPages.Tables
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WaiterTablesPage : ContentPage, IDisposable
    {
        protected override void OnDisappearing()
        {
            // OnDisappearing also fires when another page is pushed over this one, and the page is
            // still on a stack then, so teardown runs only after it has been removed.
            if (Navigation.NavigationStack.Contains(this) || Navigation.ModalStack.Contains(this))
                return;

            popupLoading.Show();

            // Clearing the binding context before Dispose detaches bindings from the old context
            // first.
            BindingContext = null;

            Dispose();

            popupLoading.Dismiss();
        }

        private DataTemplate CreateBillDeleteTemplate()
        {
            // The factory runs once per cell, so each row gets its own view tree.
            return new DataTemplate(() =>
            {
                var rootGrid = new Grid();
                rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var effectsView = new SfEffectsView
                {
                    VerticalOptions = LayoutOptions.Fill,
                    HorizontalOptions = LayoutOptions.Fill,
                    Padding = new Thickness(5, 0, 5, 0),
                    CornerRadius = new Thickness(5),
                    TouchDownEffects = SfEffects.Selection,
                    Style = (Style)FindStaticResource("KeyboardEffectColorTheme")
                };
                Grid.SetColumn(effectsView, 0);
                // Inside a cell the binding context is the item, so the command is reached through
                // the page as source; "." then passes the item itself.
                effectsView.SetBinding(SfEffectsView.TouchDownCommandProperty, new Binding("BindingContext.PopupBillDeleteCommand", source: this));
                effectsView.SetBinding(SfEffectsView.TouchDownCommandParameterProperty, new Binding("."));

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
                // Black in the light theme, white in the dark theme.
                deleteIcon.SetAppThemeColor(Label.TextColorProperty, Color.Black, Color.White);

                iconGrid.Children.Add(deleteIcon);
                effectsView.Content = iconGrid;
                rootGrid.Children.Add(effectsView);

                return rootGrid;
            });
        }

        private object FindStaticResource(string key)
        {
            // Page resources are checked first, so a page key hides an application key of the same
            // name.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;

            return null;
        }
    }
}
