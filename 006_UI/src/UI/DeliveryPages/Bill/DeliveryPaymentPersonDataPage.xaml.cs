/*
 * Page for entering payment person data, bound to a view model built from the app engine. Each
 * time it appears, it copies the engine's current open bill into the view model if the view model
 * has none yet or holds one with a different IDNum. The assignment is posted to the main thread.
 * The hardware back button is taken over so that the view model's GoBack decides the navigation.
 * Exceptions are reported through the engine's TrackError.
 */
using System;
using System.Diagnostics;
using GARVETRA.UI.DeliveryViewModels.Bill;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.DeliveryPages.Bill
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeliveryPaymentPersonDataPage : ContentPage
	{
		private const String CONST_ClassName = "DeliveryPaymentWelcomePage";

        private DeliveryPaymentPersonDataViewModel _DeliveryPaymentPersonDataViewModel;
		private AppEngine.AppEngine _AppEngine;


		public DeliveryPaymentPersonDataPage(AppEngine.AppEngine u_AppEngine)
		{
            try
            {
                this.InitializeComponent();
				this._AppEngine = u_AppEngine;
                this._DeliveryPaymentPersonDataViewModel = new DeliveryPaymentPersonDataViewModel(this, u_AppEngine);
				this.BindingContext = _DeliveryPaymentPersonDataViewModel;
            }
            catch (Exception Exp)
            {
                this._AppEngine.TrackError(Exp, TraceEventType.Error, 3, String.Format("{0} - Constructor: {1}.", CONST_ClassName, Exp.Message), true, null);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
				// A null BillOpen means this is the first appearance. A differing IDNum means the
				// engine switched bills while the page was away.
				if(this._DeliveryPaymentPersonDataViewModel.BillOpen == null)
				{
					Device.BeginInvokeOnMainThread(() =>
					{
						this._DeliveryPaymentPersonDataViewModel.BillOpen = this._AppEngine.RunTimeData.BillFeatures.BillOpen;
					});
				}
				else if(this._DeliveryPaymentPersonDataViewModel.BillOpen.IDNum != this._AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum)
				{
					Device.BeginInvokeOnMainThread(() =>
					{
						this._DeliveryPaymentPersonDataViewModel.BillOpen = this._AppEngine.RunTimeData.BillFeatures.BillOpen;
					});
				}
			}
            catch (Exception Exp)
            {
                _AppEngine.TrackError(Exp, TraceEventType.Error, 3, String.Format("DeliveryPaymentPersonDataPage - {0}.", Exp.Message), true, null);
            }
        }

		protected override bool OnBackButtonPressed()
		{
			Device.BeginInvokeOnMainThread(async () =>
			{
				await _DeliveryPaymentPersonDataViewModel.GoBack();
			});

			// Returning true marks the press as handled, so Xamarin.Forms skips its default pop
			// and only GoBack navigates.
			return true;
		}
	}
}
