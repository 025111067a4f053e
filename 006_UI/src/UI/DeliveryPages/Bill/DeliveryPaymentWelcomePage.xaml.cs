/*
 * Hosts the bill payment welcome screen as a Xamarin.Forms page and binds it to a view model
 * seeded with the open bill from the engine's runtime data. Each time the page appears, it rebinds
 * the bill if the view model has none or its IDNum differs from the engine's, then refreshes the
 * UI. On leaving, it records Waiter_BillPayment as the previous page for navigation. The back
 * button is handed to the view model. Errors are passed to TrackError instead of being thrown.
 */
using GARVETRA.AppEngine;
using GARVETRA.UI.DeliveryViewModels.Bill;
using System;
using System.Diagnostics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static GARVETRA.AppEngine.AppNavigation;

namespace GARVETRA.UI.DeliveryPages.Bill
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeliveryPaymentWelcomePage : ContentPage, IDisposable
    {
        /// <summary>
        /// Prefix used in the error messages logged by the constructor and Dispose.
        /// </summary>
        private const string CONST_ClassName = "DeliveryPaymentWelcomePage";

        //Control
        private DeliveryPaymentWelcomeViewModel _DeliveryPaymentWelcomeViewModel;
        private AppEngine.AppEngine _AppEngine;
        /// <summary>
        /// Set once Dispose has run, so the view model is disposed at most once.
        /// </summary>
        private bool disposedValue;

        public DeliveryPaymentWelcomePage(AppEngine.AppEngine u_AppEngine)
        {
            try
            {
                InitializeComponent();
                _AppEngine = u_AppEngine;
                // The view model receives this page and the engine.
                _DeliveryPaymentWelcomeViewModel = new DeliveryPaymentWelcomeViewModel(this, u_AppEngine);
                _DeliveryPaymentWelcomeViewModel.BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;
                BindingContext = _DeliveryPaymentWelcomeViewModel;                
            }
            catch (Exception e)
            {
                _AppEngine.TrackError(e, TraceEventType.Error, 3, $"{CONST_ClassName} - Constructor: {e.Message}.", true);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // If the view model holds no bill, it takes the engine's current one, with the
                // assignment posted to the main thread.
                if (_DeliveryPaymentWelcomeViewModel.BillOpen == null)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        _DeliveryPaymentWelcomeViewModel.BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;
                    });
                }
                else
                {
                    // Bills are matched by IDNum, so the bound bill is replaced only when a
                    // different bill is open.
                    if (_DeliveryPaymentWelcomeViewModel.BillOpen.IDNum != _AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            _DeliveryPaymentWelcomeViewModel.BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;
                        });
                    }
                }

                _DeliveryPaymentWelcomeViewModel.RefreshUI();
            }
            catch (Exception e)
            {
                _AppEngine.TrackError(e, TraceEventType.Error, 3, $"DeliveryPaymentWelcomePage - {e.Message}.", true);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            try
            {
                // The value is written only when it differs, so repeated visits leave PreviousPage
                // untouched.
                if (_AppEngine.GARVETRANavigation.PreviousPage != enm_GARVETRA_TabbedPageNumbers.Waiter_BillPayment)
                {
                    _AppEngine.GARVETRANavigation.PreviousPage = enm_GARVETRA_TabbedPageNumbers.Waiter_BillPayment;
                }
            }
            catch (Exception e)
            {
                _AppEngine.TrackError(e, TraceEventType.Error, 3, $"OnDisappearing - {e.Message}.", true);
            }
        }

        protected override bool OnBackButtonPressed()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await _DeliveryPaymentWelcomeViewModel.GoBack();
            });

            // Returning true consumes the hardware back press, so the platform does not pop the
            // page itself and GoBack decides the navigation.
            return true;
        }

        #region IDisplay

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                try
                {
                    if (disposing)
                    {
                        // The view model is disposed only on the explicit disposing path;
                        // disposedValue is set afterwards even if this throws, so the disposal is
                        // not retried.
                        _DeliveryPaymentWelcomeViewModel.Dispose();
                    }
                }
                catch (Exception e)
                {
                    _AppEngine.TrackError(e, TraceEventType.Error, 3, $"{CONST_ClassName} - Dispose: {e.Message}.", true);
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // No cambie este código. Coloque el código de limpieza en el método "Dispose(bool disposing)"
            Dispose(disposing: true);
            // Tells the garbage collector this object needs no finalization once it has been
            // disposed.
            GC.SuppressFinalize(this);
        }

        #endregion
    }

}
