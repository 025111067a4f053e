/*
 * Shows a page listing delivery rates for a bill, using the shared AppEngine runtime data rather
 * than state of its own. The constructor builds a DeliveryRateSelectViewModel and makes it the
 * binding context. Each time the page appears, it refreshes the view model's BillOpen flag and the
 * list's items from the runtime data. On Android the back button goes through the view model's
 * GoBack, and Dispose releases the view model once.
 */
using System;
using GARVETRA.UI.DeliveryViewModels.Bill;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.DeliveryPages.Bill
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeliveryRateSelectPage : ContentPage, IDisposable
    {
        //---------------------------------------
        // context
        //---------------------------------------
        const String CONST_ClassName = "DeliveryRateSelectPage";
        /// <summary>
        /// Created in the constructor; OnAppearing, OnBackButtonPressed and Dispose all use it
        /// without a null check.
        /// </summary>
        private DeliveryRateSelectViewModel _DeliveryRateSelectViewModel;
        private GARVETRA.AppEngine.AppEngine _AppEngine;

        public DeliveryRateSelectPage(GARVETRA.AppEngine.AppEngine u_AppEngine)
        {
            try
            {
                InitializeComponent();

                //---------------------------------------
                // main page essentials
                //---------------------------------------
                _AppEngine = u_AppEngine;
                _DeliveryRateSelectViewModel = new DeliveryRateSelectViewModel(this, _AppEngine);
                // With the view model as binding context, its properties, such as BillOpen and
                // IsRunning, are what the XAML bindings read.
                BindingContext = _DeliveryRateSelectViewModel;
               
            }//try
            catch (Exception e)
            {
                _AppEngine.TrackError(e, System.Diagnostics.TraceEventType.Error, 3, String.Format("{0} - Constructor: {1}.", CONST_ClassName, e.Message));
            }//catch (Exception e)

        }//public DeliveryRateSelectPage(GARVETRA.AppEngine.AppEngine u_AppEngine)

        protected override void OnAppearing()
        {
            base.OnAppearing();

            try
            {

                //---------------------------------------
                // header
                //---------------------------------------
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Marshalled to the main thread because the bound property drives the UI, and
                    // reread on every appearance so a bill opened or closed elsewhere shows on
                    // return.
                    _DeliveryRateSelectViewModel.BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;
                });

                //---------------------------------------
                // listview selected items
                //---------------------------------------
                if (_AppEngine.RunTimeData.DeliveryRatesFeatures.Items != null)
                {
                    // When Items is null this assignment is skipped, so the list keeps whatever
                    // source it had from an earlier appearance.
                    fro_ListView_DeliveryRates.ItemsSource = _AppEngine.RunTimeData.DeliveryRatesFeatures.Items;
                }//if (_AppEngine.RunTimeData.DeliveryRatesFeatures.Items != null)
            }
            catch (Exception e)
            {
                // Failures here are only written to the console, unlike the constructor and
                // Dispose, which report through TrackError.
                Console.WriteLine(e.Message);
            }//catch (Exception e)

        }//protected override void OnAppearing()

        protected override bool OnBackButtonPressed()
        {
            // Only Android gets custom navigation; on other platforms the press is swallowed with
            // no action.
            if (Device.RuntimePlatform == Device.Android)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // IsRunning stays true for the whole awaited GoBack call.
                    _DeliveryRateSelectViewModel.IsRunning = true;

                    await _DeliveryRateSelectViewModel.GoBack();

                    _DeliveryRateSelectViewModel.IsRunning = false;

                });
            }//if (Device.RuntimePlatform == Device.Android)

            // Returning true marks the press as handled, which blocks the default page pop on
            // every platform, so leaving happens only through GoBack.
            return true;
        }//protected override bool OnBackButtonPressed()

        protected virtual void Dispose(bool disposing)
        {
            // Makes any second Dispose call a no-op.
            if (!disposedValue)
            {
                try
                {
                    if (disposing)
                    {
                        _DeliveryRateSelectViewModel.Dispose();
                        // Clearing the field drops the page's reference to the list control after
                        // the view model is released.
                        fro_ListView_DeliveryRates = null;
                    }
                }//try
                catch (Exception e)
                {
                    _AppEngine.TrackError(e, System.Diagnostics.TraceEventType.Error, 3, String.Format("{0} - Dispose: {1}.", CONST_ClassName, e.Message));
                }//catch (Exception e)

                // Set even when cleanup threw, so a failed cleanup is never retried.
                disposedValue = true;
            }//if (!disposedValue)
        }//protected virtual void Dispose(bool disposing)

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }//public void Dispose()

        #region IDisposable Support
        /// <summary>
        /// Shared by both Dispose overloads; once true, later calls skip all cleanup.
        /// </summary>
        private bool disposedValue = false; // To detect redundant calls
        #endregion
    }//public partial class DeliveryRateSelectPage : ContentPage, IDisposable
}//namespace GARVETRA.UI.DeliveryPages.Bill
