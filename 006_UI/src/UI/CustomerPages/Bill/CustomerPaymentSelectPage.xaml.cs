/*
 * Xamarin.Forms page for choosing a payment, bound to a view model built from the shared engine.
 * Each time the page appears, it copies the engine's open bill into the view model when the view
 * model holds none or holds one with a different IDNum. Errors in construction, appearing and
 * disposal are reported through TrackError instead of being thrown.
 */
using GARVETRA.AppEngine;
using GARVETRA.UI.CustomerViewModels.Bill;
using System;
using System.Diagnostics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.CustomerPages.Bill
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerPaymentSelectPage : ContentPage, IDisposable
    {
        private const string CONST_ClassName = "CustomerPaymentSelectPage";
        private CustomerPaymentSelectViewModel _CustomerPaymentBillViewModel = null;
        private AppEngine.AppEngine _AppEngine = null;

        public CustomerPaymentSelectPage(AppEngine.AppEngine u_AppEngine)
        {
            try
            {
                this.InitializeComponent();
                _AppEngine = u_AppEngine;
                // The view model gets this page and the engine, and becomes the binding context so
                // the XAML bindings resolve against it.
                _CustomerPaymentBillViewModel = new CustomerPaymentSelectViewModel(this, u_AppEngine);
                this.BindingContext = _CustomerPaymentBillViewModel;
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
                // Bills are matched only by IDNum, so an open bill with the same IDNum but changed
                // contents is not reassigned.
                if (_CustomerPaymentBillViewModel.BillOpen == null)
                {
                    // The assignment is queued to the main thread and runs after OnAppearing
                    // returns, reading the engine's bill at that later moment.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        _CustomerPaymentBillViewModel.BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;
                    });
                }
                else
                {
                    if (_CustomerPaymentBillViewModel.BillOpen.IDNum != _AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            _CustomerPaymentBillViewModel.BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;
                        });
                    }
                }
                
               
            }
            catch (Exception e)
            {
                _AppEngine.TrackError(e, TraceEventType.Error, 3, "CustomerPaymentSelectPage - " + e.Message + ".", true);
            }
           
        }
        #region IDisposable Support

        private bool disposedValue = false;

        /// <summary>
        /// disposedValue is set even when the view model's Dispose throws, so later calls neither
        /// retry nor throw.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                try
                {
                    if (disposing)
                    {
                        _CustomerPaymentBillViewModel.Dispose();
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
            // Tells the garbage collector not to run a finalizer for this object.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
