/*
 * Shows a selectable list of side dishes taken from the app engine's runtime data, with a view
 * model as the binding context for the rest of the page. The view model is refreshed each time the
 * page appears. The page disposes itself, including the view model, whenever it disappears. A flag
 * makes that cleanup run at most once per instance.
 */
using System;
using GARVETRA.AppEngine;
using System.Diagnostics;
using GARVETRA.UI.CustomerViewModels.FoodMenu;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.CustomerPages.FoodMenu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerFoodMenuSelectPage : ContentPage, IDisposable
    {
        const string CONST_ClassName = nameof(CustomerFoodMenuSelectPage);
        private CustomerFoodMenuSelectViewModel _CustomerFoodMenuSelectViewModel;
        private AppEngine.AppEngine _AppEngine;
        public CustomerFoodMenuSelectPage(AppEngine.AppEngine u_AppEngine)
        {
            try
            {
                InitializeComponent();
                _AppEngine = u_AppEngine;

                // The view model gets the page itself as well as the engine, and becomes the
                // BindingContext so XAML bindings resolve against it.
                _CustomerFoodMenuSelectViewModel = new CustomerFoodMenuSelectViewModel(this, _AppEngine);
                BindingContext = _CustomerFoodMenuSelectViewModel;

                // The list is fed straight from the engine's shared side-dish collection rather
                // than through the view model.
                fro_SfListVieweMenuItems.ItemsSource = _AppEngine.RunTimeData.MenuCategoriesFeatures.StockCard_Selected_SideDishList;
            }
            catch (Exception e)
            {
                // Failures are logged at level 3 and not rethrown, so a partly built page can
                // still be returned.
                _AppEngine.TrackError(e, TraceEventType.Error, 3, $"{CONST_ClassName} - Constructor: {e.Message}.");
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // Runs on every appearance, so the view model re-reads its state each time the
                // page is shown.
                _CustomerFoodMenuSelectViewModel.RefreshUI();
            }
            catch (Exception e)
            {
                _AppEngine.TrackError(e, TraceEventType.Error, 3, $"{CONST_ClassName} - OnAppearing: {e.Message}.");
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            try
            {
                // Cleanup is tied to disappearance rather than to page removal.
                Dispose();
            }
            catch (Exception e)
            {
                _AppEngine.TrackError(e, TraceEventType.Error, 3, $"{CONST_ClassName} - OnDisappearing: {e.Message}.");
            }
        }

        #region Dispose

        /// <summary>
        /// Once true, later Dispose calls do nothing.
        /// </summary>
        private bool disposedValue;

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                try
                {
                    if (disposing)
                    {
                        _CustomerFoodMenuSelectViewModel.Dispose();
                        // Nulling the control fields drops the page's references to the popup and
                        // the list.
                        fro_Popup_Items_LongPress = null;
                        fro_SfListVieweMenuItems = null;
                    }
                }
                catch (Exception e)
                {
                    _AppEngine.TrackError(e, TraceEventType.Error, 3, $"{CONST_ClassName} - Dispose: {e.Message}.");
                }
                // Set even when cleanup threw, so a failed dispose is not attempted again.
                disposedValue = true;
            }
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
