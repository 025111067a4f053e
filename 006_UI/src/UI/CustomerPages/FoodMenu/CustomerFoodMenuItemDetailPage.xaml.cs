/*
 * A Xamarin.Forms page shows one food menu item by binding to a view model that it creates in its
 * constructor. Each time the page appears, it asks the view model to load stock card details. When
 * the page disappears, it disposes the view model. Exceptions from each of these steps go to the
 * app engine's TrackError instead of being thrown.
 */
using System;
using System.Diagnostics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GARVETRA.AppEngine;
using GARVETRA.UI.CustomerViewModels.FoodMenu;

namespace GARVETRA.UI.CustomerPages.FoodMenu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerFoodMenuItemDetailPage : ContentPage, IDisposable
    {
        private const string CONST_ClassName = "CustomerFoodMenuItemDetailPage";
        CustomerFoodMenuItemDetailViewModel _CustomerFoodMenuItemDetailViewModel;
        AppEngine.AppEngine _AppEngine;

        // Other
        private bool disposedValue;

        public CustomerFoodMenuItemDetailPage(AppEngine.AppEngine u_AppEngine)
        {
            try
            {
                InitializeComponent();
                _AppEngine = u_AppEngine;
                _CustomerFoodMenuItemDetailViewModel = new CustomerFoodMenuItemDetailViewModel(this, _AppEngine);
                BindingContext = _CustomerFoodMenuItemDetailViewModel;
            }
            catch (Exception e)
            {
                _AppEngine.TrackError(e, TraceEventType.Error, 3, string.Format("{0} - Constructor: {1}.", CONST_ClassName, e.Message));
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            try
            {
                // This runs on every appearance, so the details are reloaded each time the page is
                // shown, not only on the first show.
                _CustomerFoodMenuItemDetailViewModel.Load_StockCardDetails();
            }
            catch (Exception e)
            {
                _AppEngine.TrackError(e, TraceEventType.Error, 3, "OnAppearing - " + e.Message + ".");
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            try
            {
                // Cleanup is tied to leaving the page rather than to garbage collection.
                Dispose();
            }
            catch (Exception e)
            {
                _AppEngine.TrackError(e, TraceEventType.Error, 3, string.Format("{0} - OnDisappearing: {1}.", CONST_ClassName, e.Message));
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls do nothing, so the view model is disposed at
            // most once.
            if (!disposedValue)
            {
                try
                {
                    if (disposing)
                    {
                        _CustomerFoodMenuItemDetailViewModel.Dispose();
                    }
                }
                catch (Exception e)
                {
                    _AppEngine.TrackError(e, TraceEventType.Error, 3, string.Format("{0} - Dispose: {1}.", CONST_ClassName, e.Message));
                }

                // The flag is set even after a caught failure, so a failed dispose is not retried.
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Tells the runtime that this object no longer needs finalization once it has been
            // disposed.
            GC.SuppressFinalize(this);
        }
    }
}
