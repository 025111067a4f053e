/*
 * Shows the tip step of paying a customer bill and keeps a tip view model, bound as the page's
 * binding context, in step with the app engine's runtime bill data. Each time the page appears it
 * refreshes the view model's open bill if it is missing or has a different ID, then takes a tip
 * value from the engine's settings and places the slider to match. Slider moves are passed on to
 * the view model, and disposing the page disposes that view model once.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GARVETRA.UI.CustomerViewModels.Bill;
using System.Diagnostics;
using GARVETRA.AppEngine;

namespace GARVETRA.UI.CustomerPages.Bill
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerPaymentTipPage : ContentPage, IDisposable
    {
        #region variables
        private const string CONST_ClassName = "CustomerPaymentTipPage";
        private CustomerPaymentTipViewModel _CustomerPaymentTipViewModel;
        private bool disposedValue;
        private AppEngine.AppEngine _AppEngine;
        #endregion

        public CustomerPaymentTipPage(AppEngine.AppEngine u_AppEngine)
        {
            try
            {
                //create necessary controls and their properties
                InitializeComponent();

                // Kept so OnAppearing and the error handlers can reach runtime bill data and error
                // tracking after construction.
                _AppEngine = u_AppEngine;

                //assign view model
                _CustomerPaymentTipViewModel = new CustomerPaymentTipViewModel(this, u_AppEngine);
                BindingContext = _CustomerPaymentTipViewModel;
            }
            catch (System.Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - Constructor: {1}.", CONST_ClassName, ex.Message));
            }
        }

        #region private methods

        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                if (_CustomerPaymentTipViewModel.BillOpen == null)
                {
                    // The assignment is queued to the main thread, so it can run after the tip
                    // value and slider below are already set.
                    Device.BeginInvokeOnMainThread(() => _CustomerPaymentTipViewModel.BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen);
                }
                else if (_CustomerPaymentTipViewModel.BillOpen.IDNum != _AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum)
                {
                    //bill changed since last time on this page
                    Device.BeginInvokeOnMainThread(() => _CustomerPaymentTipViewModel.BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen);
                }
                // The tip is recalculated from settings on every appearance, so a slider position
                // chosen on an earlier visit is replaced.
                decimal lcl_Tip = _AppEngine.RunTimeData.BillFeatures.GetTipValueBySettings();
                _CustomerPaymentTipViewModel.TipValue = lcl_Tip;
                // The engine turns the tip amount into a slider position, so the slider and the
                // view model's tip start from the same value.
                fro_Slider_Tip.Value = _AppEngine.RunTimeData.BillFeatures.GetTipSliderValue(lcl_Tip);
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, "CustomerPaymentTipPage - " + ex.Message + ".");
            }
        }

        #endregion

        #region IDispose
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                try
                {
                    if (disposing)
                    {
                        // Only an explicit Dispose call releases the view model; the false path
                        // releases nothing.
                        _CustomerPaymentTipViewModel.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - Dispose: {1}.", CONST_ClassName, ex.Message));
                }

                // Set even when disposal throws, so a later Dispose call does nothing.
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
        #endregion

        private void fro_Slider_Tip_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            try
            {
                // The cast drops the fraction toward zero, so a slider value of 12.7 is sent as
                // 12.
                _CustomerPaymentTipViewModel.SetTipSliderValue((int)e.NewValue);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
