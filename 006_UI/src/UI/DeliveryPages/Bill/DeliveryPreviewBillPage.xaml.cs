/*
 * Shows a preview of the open bill. The constructor creates a DeliveryPreviewBillViewModel and
 * binds it to the page. Each time the page appears, the open bill is copied from the AppEngine's
 * runtime data into that view model. The back button calls the view model's GoBack instead of the
 * default navigation.
 */
using System;
using System.Diagnostics;
using GARVETRA.AppEngine;
using GARVETRA.UI.DeliveryViewModels;
using GARVETRA.UI.DeliveryViewModels.Bill;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.DeliveryPages.Bill
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeliveryPreviewBillPage : ContentPage
    {
        #region CONSTANTEN

        private const string CONST_ClassName = "DeliveryPreviewBillPage";
        #endregion

        #region PROPERTYS

        private DeliveryPreviewBillViewModel _DeliveryPreviewBillViewModel;

        private AppEngine.AppEngine _AppEngine;
        #endregion

        #region METHODS

        public DeliveryPreviewBillPage(AppEngine.AppEngine u_AppEngine)
        {
            try
            {
                InitializeComponent();

                _AppEngine = u_AppEngine;
                _DeliveryPreviewBillViewModel = new DeliveryPreviewBillViewModel(this, _AppEngine);

                BindingContext = _DeliveryPreviewBillViewModel;
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex,
                    TraceEventType.Error,
                    3,
                    string.Format("{0} - Constructor: {1}.", CONST_ClassName, ex.Message), true);
            }
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();


            try
            {
                // This runs on every appearance, not only in the constructor, so the preview picks
                // up changes made to BillOpen while the page was hidden.
                _DeliveryPreviewBillViewModel.BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;
                var aantal = _AppEngine.RunTimeData.BillFeatures.BillOpen.Items.Count;
            }
            catch (Exception e)
            {
                // Failures here are only written to the console, and the page still shows.
                Console.WriteLine(e.Message);
            }
        }


        protected override bool OnBackButtonPressed()
        {
            Device.BeginInvokeOnMainThread(async () => { await _DeliveryPreviewBillViewModel.GoBack(); });

            // Returning true cancels the platform's default back navigation, so GoBack alone
            // decides where to go.
            return true;
        }


        #endregion
    }
}
