/*
 * A Xamarin.Forms page that lists menu categories and keeps that list in step with the app
 * engine's runtime data. The constructor creates the view model and binds it. It then subscribes
 * to the runtime data change event and calls its own handler once by hand, so the list fills at
 * once. OnAppearing refreshes the view model's open bill, the back button is routed through the
 * view model, and Dispose removes the event subscription. Most failures are passed to the engine's
 * TrackError instead of being rethrown.
 */
using System;
using System.Diagnostics;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using GARVETRA.AppEngine;
using GARVETRA.UI.CustomerViewModels.CategoryMenu;

namespace GARVETRA.UI.CustomerPages.CategoryMenu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerCategoryMenuPage : ContentPage, IDisposable
    {
        private const string CONST_ClassName = "CustomerCategoryMenuPage";
        private CustomerCategoryMenuViewModel _CustomerCategoryMenuViewModel;
        private AppEngine.AppEngine _AppEngine;
        private bool disposedValue;


        #region Constructor

        public CustomerCategoryMenuPage(AppEngine.AppEngine u_AppEngine)
        {
            try
            {
                InitializeComponent();

                _AppEngine = u_AppEngine;
                _CustomerCategoryMenuViewModel = new CustomerCategoryMenuViewModel(this, _AppEngine);
                BindingContext = _CustomerCategoryMenuViewModel;

                _AppEngine.RunTimeData.DataChanges += eh_DataChanges;
                // Calling the handler directly with LoadMenuCategories fills the list during
                // construction; without it the list would stay empty until the engine raised that
                // change itself.
                eh_DataChanges(new RunTimeData.cls_DataChangesEventArgs(RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.LoadMenuCategories));
            }
            catch (Exception Exception)
            {
                _AppEngine.TrackError(Exception, TraceEventType.Error, 3, String.Format("{0} - Constructor: {1}.",
                    CONST_ClassName, Exception.Message));
            }
        }

        #endregion


        #region Event Methods

        protected override void OnAppearing()
        {
            base.OnAppearing();

            try
            {
                // The open bill is copied onto the view model only when it has none yet or its
                // IDNum differs from the engine's current bill. Returning to the page with the
                // same bill leaves the value as it is. The assignment is queued on the main thread
                // because the view model is the page's binding context.
                if (_CustomerCategoryMenuViewModel.BillOpen == null)
                    Device.BeginInvokeOnMainThread(() => {
                        _CustomerCategoryMenuViewModel.BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;
                    });
                else if (_CustomerCategoryMenuViewModel.BillOpen.IDNum != _AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum)
                    Device.BeginInvokeOnMainThread(() => {
                        _CustomerCategoryMenuViewModel.BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;
                    });
            }
            catch (Exception Exception)
            {
                _AppEngine.TrackError(Exception, TraceEventType.Error, 3, "OnAppearing - " + Exception.Message + ".");
            }
        }

        protected override bool OnBackButtonPressed()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await _CustomerCategoryMenuViewModel.GoBack();
            });

            // Returning true cancels the default back navigation. The view model's GoBack runs
            // instead, queued on the main thread, so this method returns before GoBack finishes.
            return true;
        }

        /// <summary>
        /// Only LoadMenuCategories changes are acted on; every other change kind is ignored. The
        /// list update is queued on the main thread so the handler can be called from outside it.
        /// </summary>
        private void eh_DataChanges(RunTimeData.cls_DataChangesEventArgs DataChangesEventArgs)
        {
            try
            {
                if (DataChangesEventArgs.DataChangeEvidence == RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.LoadMenuCategories)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        fro_ListView_Categories.ItemsSource = _AppEngine.RunTimeData.MenuCategoriesFeatures.Items;
                        await System.Threading.Tasks.Task.Delay(0);
                    });
                }
            }
            catch (Exception Exception)
            {
                _AppEngine.TrackError(Exception, TraceEventType.Error, 3, String.Format("{0} - eh_DataChanges: {1}.",
                    CONST_ClassName, Exception.Message));
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            try
            {
                // Leaving the page records the categories tab as the previous page. Any exception
                // here is swallowed without being tracked.
                if (_AppEngine.GARVETRANavigation.PreviousPage != AppNavigation.enm_GARVETRA_TabbedPageNumbers.Waiter_Categories)
                {
                    _AppEngine.GARVETRANavigation.PreviousPage = AppNavigation.enm_GARVETRA_TabbedPageNumbers.Waiter_Categories;
                }
            }
            catch (Exception)
            { }
        }

        #endregion


        #region Dispose

        /// <summary>
        /// The disposedValue flag makes repeat calls do nothing. The view model is disposed only
        /// when disposing is true, but the event is unsubscribed in both cases, so the engine stops
        /// holding this page's handler. The flag is set even when cleanup throws, so a failed
        /// dispose is not retried.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                try
                {
                    if (disposing)
                    {
                        _CustomerCategoryMenuViewModel.Dispose();
                    }
                    _AppEngine.RunTimeData.DataChanges -= eh_DataChanges;
                }
                catch (Exception Exception)
                {
                    _AppEngine.TrackError(Exception, TraceEventType.Error, 3, String.Format("{0} - Dispose: {1}.",
                        CONST_ClassName, Exception.Message));
                }
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
