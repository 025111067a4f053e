/*
 * Shows the customer payment welcome screen by binding a CustomerPaymentWelcomeViewModel that is
 * built from the shared AppEngine. Each time the page appears, it copies the engine's open bill
 * into the view model when none is set or the IDNum differs, then refreshes the UI. Back presses
 * are routed to the view model's GoBack, and leaving the page records Waiter_BillPayment as the
 * previous page. Errors are reported through TrackError instead of being rethrown.
 */
using System;
using System.Diagnostics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using GARVETRA.AppEngine;
using GARVETRA.Helpers;
using GARVETRA.UI.CustomerViewModels.Bill;

namespace GARVETRA.UI.CustomerPages.Bill
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerPaymentWelcomePage : ContentPage, IDisposable
    {
        private const string CONST_ClassName = "CustomerPaymentWelcomePage";

        private CustomerPaymentWelcomeViewModel _CustomerPaymentWelcomeViewModel;
        private AppEngine.AppEngine _AppEngine;

        private bool disposedValue;

        public CustomerPaymentWelcomePage(AppEngine.AppEngine u_AppEngine)
        {
            try
            {
                InitializeComponent();

                _AppEngine = u_AppEngine;
                _CustomerPaymentWelcomeViewModel = new CustomerPaymentWelcomeViewModel(this, u_AppEngine);
                // XAML bindings on this page resolve against the view model from here on.
                BindingContext = _CustomerPaymentWelcomeViewModel;
            }
            catch (Exception e)
            {
                _AppEngine.TrackError(e, TraceEventType.Error, 3, String.Format("{0} - Constructor: {1}.", CONST_ClassName, e.Message), true);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            try
            {
                if (_CustomerPaymentWelcomeViewModel.BillOpen == null)
                {
                    // The assignment is posted to the main thread, so it may take effect after the
                    // RefreshUI call below has run.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        _CustomerPaymentWelcomeViewModel.BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;
                    });
                }
                else
                {
                    // Bills are matched by IDNum only, so a different bill object with the same
                    // IDNum is kept. A null BillOpen in the engine throws here, and the catch
                    // below reports it.
                    if (_CustomerPaymentWelcomeViewModel.BillOpen.IDNum != _AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            _CustomerPaymentWelcomeViewModel.BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;
                        });
                    }
                }
                _CustomerPaymentWelcomeViewModel.RefreshUI();
            }
            catch (Exception e)
            {
                _AppEngine.TrackError(e, TraceEventType.Error, 3, "CustomerPaymentWelcomePage - " + e.Message + ".", true);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            try
            {
                // Navigation later reads PreviousPage to know the user came from bill payment. Any
                // exception in this step is silently ignored.
                if (_AppEngine.GARVETRANavigation.PreviousPage != AppNavigation.enm_GARVETRA_TabbedPageNumbers.Waiter_BillPayment)
                {
                    _AppEngine.GARVETRANavigation.PreviousPage = AppNavigation.enm_GARVETRA_TabbedPageNumbers.Waiter_BillPayment;
                }
            }
            catch (Exception) { }
        }

        protected override bool OnBackButtonPressed()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await _CustomerPaymentWelcomeViewModel.GoBack();
            });

            // Returning true marks the back press as handled, so the default page pop is skipped
            // and GoBack alone decides where to go.
            return true;
        }

        protected virtual void Dispose(bool disposing)
        {
            // Repeated Dispose calls do nothing after the first. The flag is set even when
            // disposing the view model failed.
            if (!disposedValue)
            {
                try
                {
                    if (disposing)
                    {
                        _CustomerPaymentWelcomeViewModel.Dispose();
                    }
                }
                catch (Exception e)
                {
                    _AppEngine.TrackError(e, TraceEventType.Error, 3, String.Format("{0} - Dispose: {1}.", CONST_ClassName, e.Message), true);
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Standard dispose pattern: the garbage collector is told that no finalization is
            // needed for this object.
            System.GC.SuppressFinalize(this);
        }
    }
}
