/*
 * Hosts a Xamarin.Forms page whose behaviour lives in a WaiterTipViewModel, which is built from
 * this page and the shared AppEngine and used as the binding context. Back presses are passed to
 * the view model, and disposal reaches it once. Errors during construction and disposal are sent
 * to the engine's error tracker rather than rethrown.
 */
using GARVETRA.AppEngine;
using GARVETRA.UI.WaiterViewModels.Bill;
using System;
using System.Diagnostics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.WaiterPages.Bill
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WaiterTipPage : ContentPage, IDisposable
    {
        #region Variables

        /// <summary>
        /// Prefix for the error messages this page sends to the tracker.
        /// </summary>
        private const string CONST_ClassName = "WaiterTipPage";
        WaiterTipViewModel _WaiterTipViewModel;
        AppEngine.AppEngine _AppEngine;

        #endregion

        public WaiterTipPage(AppEngine.AppEngine u_AppEngine)
        {
            try
            {
                InitializeComponent();
                _AppEngine = u_AppEngine;

                _WaiterTipViewModel = new WaiterTipViewModel(this, _AppEngine);
                BindingContext = _WaiterTipViewModel;
            }
            catch (Exception ex)
            {
                // The exception is logged, not rethrown, so the page object is still created even
                // if setup failed.
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, String.Format("{0} - Constructor: {1}.", CONST_ClassName, ex.Message), true);
            }
        }

        #region Lifecycle

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }


        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        /// <summary>
        /// Returning true blocks the default back navigation, leaving it to the view model's
        /// GoBack. That call is queued on the main thread, so this method returns before it
        /// finishes.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await _WaiterTipViewModel.GoBack();
            });
            return true;
        }

        /// <summary>
        /// Guards Dispose so the view model is disposed at most once.
        /// </summary>
        bool disposedValue = false;
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                try
                {
                    if (disposing)
                    {
                        _WaiterTipViewModel.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, String.Format("{0} - Dispose: {1}.", CONST_ClassName, ex.Message), true);
                }
                // This is set even if disposing the view model threw, so a later call does not
                // retry.
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

    }
}
