/*
 * Builds its view model from the app engine, binds the page to it, and on each appearance
 * refreshes the view model's open bill from the engine's runtime bill features when none is set or
 * its IDNum differs. The hardware back button is handed to the view model's GoBack on the main
 * thread.
 */
using System;
using System.Diagnostics;
using Solletia.Basic;
using GARVETRA.AppEngine;
using GARVETRA.UI.DeliveryViewModels.Bill;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.DeliveryPages.Bill
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DeliveryPaymentSelectPage : ContentPage
	{

		private const string CONST_ClassName = nameof(DeliveryPaymentSelectPage);

		DeliveryPaymentSelectViewModel _DeliveryPaymentBillViewModel;
		AppEngine.AppEngine _AppEngine;

		public DeliveryPaymentSelectPage(AppEngine.AppEngine u_AppEngine)
		{
			try
			{
				InitializeComponent();
				_AppEngine = u_AppEngine;
				// The view model gets the page itself and the same engine, so it can act on this
				// page.
				_DeliveryPaymentBillViewModel = new DeliveryPaymentSelectViewModel(this, u_AppEngine);
				this.BindingContext = _DeliveryPaymentBillViewModel;
			}
			catch (Exception ex)
			{
				_AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - Constructor: {ex.Message}.");
			}
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			try
			{
				// Checking null first keeps the IDNum comparison below from dereferencing a
				// missing bill.
				if (_DeliveryPaymentBillViewModel.BillOpen is null)
				{
					Device.BeginInvokeOnMainThread(() =>
					{
						// The engine's bill is read when the queued action runs, not when it is
						// queued.
						_DeliveryPaymentBillViewModel.BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;
					});
				}
				else if (_DeliveryPaymentBillViewModel.BillOpen.IDNum != _AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum)
				{
					Device.BeginInvokeOnMainThread(() =>
					{
						_DeliveryPaymentBillViewModel.BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;
					});
				}
			}
			catch (Exception exc)
			{
				_AppEngine.TrackError(exc, TraceEventType.Error, 3, $"DeliveryPaymentSelectPage - {exc.Message}.");
			}
		}


		protected override bool OnBackButtonPressed()
		{
			Device.BeginInvokeOnMainThread(async () =>
			{
				await _DeliveryPaymentBillViewModel.GoBack();
			});
			// Returning true marks the press as handled, so the page is not popped automatically
			// and leaving is left to GoBack.
			return true;
		}
	}
}
