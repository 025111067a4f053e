/*
 * Shows the waiter's payment page and builds the on-screen item for each payment type. The
 * constructor stores the view model, makes it the binding context, builds the XAML, and ties the
 * view model's disposal to the page's Disappearing event. The item template is built in code: a
 * one-line name label sits inside a ripple effects view, which sends the tapped item to a command
 * on the BillPayment element's binding context. Styles come from the page's resources first, then
 * the application's.
 */
using System;
using System.Threading.Tasks;
using GARVETRA.Controls.Font_Awesome;
using GARVETRA.CustomRenders;
using Solletia.CrashAnalytics;
using Solletia.OBERON.ApplicationEnvironment;
using GARVETRA.Models.Data_Grabber;
using GARVETRA.Services.RESTService;
using GARVETRA.UI.CashRegisterPages.Payment_Methods_Pages;
using GARVETRA.ViewModels.Payments;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.EffectsView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Application = Solletia.OBERON.ApplicationEnvironment.Application;
using Solletia.OBERON.CashRegister.Extensions.ExtensionServices.DataGrabber;
using GARVETRA.Models.Data_Grabber.Modifiers;
using GARVETRA.UI.WaiterPages.Menu;
using GARVETRA.ViewModels.WaiterMenu;
using Xamarin.Essentials;
using System.Net.Http;

namespace GARVETRA.UI.WaiterPages.Bill
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WaiterPaymentPage : ContentPage, IDisposable
    {
        public WaiterPaymentPage_ViewModel ViewModel { get; set; }
        
        public bool IsScanning { get; set; }

        public WaiterPaymentPage(WaiterPaymentPage_ViewModel vm)
        {
            ViewModel = vm;
            // The binding context is set before InitializeComponent, so XAML elements inherit the
            // view model as soon as they are created.
            BindingContext = ViewModel;
            
            InitializeComponent();

            // Disappearing also fires when another page is pushed over this one, so the view model
            // is disposed then too, not only when the page closes.
            this.Disappearing += WaiterPaymentPage_Disappearing;
        }

        private async void WaiterPaymentPage_Disappearing(object sender, EventArgs e)
        {
            ViewModel.DisposeViewModel();

            await Task.Delay(500);
        }

        private DataTemplate CreatePaymentTypeItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var nameLabel = new Label
                {
                    LineBreakMode = LineBreakMode.TailTruncation,
                    Style = FindStyle("LabelColorTheme"),
                    FontSize = 18,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start,
                    FontAttributes = FontAttributes.None,
                    MaxLines = 1
                };
                Grid.SetRow(nameLabel, 0);
                nameLabel.SetBinding(Label.TextProperty, "Name");

                var effectsView = new SfEffectsView
                {
                    IsClippedToBounds = true,
                    Padding = new Thickness(10, 5, 10, 5),
                    CornerRadius = new Thickness(10),
                    TouchDownEffects = SfEffects.Ripple,
                    Style = FindStyle("KeyboardEffectColorTheme"),
                    Content = nameLabel
                };
                // Light theme uses white and dark theme uses #262626.
                effectsView.SetAppThemeColor(VisualElement.BackgroundColorProperty, Color.White, Color.FromHex("#262626"));
                // The item's own binding context is the payment type item, so the command is
                // reached through the BillPayment element's BindingContext.
                effectsView.SetBinding(SfEffectsView.TouchUpCommandProperty, new Binding("BindingContext.PaymentTypeItemTouchUpCommand", source: BillPayment));
                // "." passes the bound payment type item itself as the command parameter.
                effectsView.SetBinding(SfEffectsView.TouchUpCommandParameterProperty, ".");

                var grid = new Grid();
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.Children.Add(effectsView);

                return new ContentView { Content = grid };
            });
        }

        /// <summary>
        /// Returns null if the key is in neither dictionary or its value is not a Style.
        /// </summary>
        private Style FindStyle(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var pageValue))
                return pageValue as Style;

            if (Xamarin.Forms.Application.Current?.Resources != null && Xamarin.Forms.Application.Current.Resources.TryGetValue(key, out var appValue))
                return appValue as Style;

            return null;
        }
    }
}
