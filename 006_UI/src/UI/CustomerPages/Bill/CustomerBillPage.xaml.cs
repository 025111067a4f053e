/*
 * Shows the open bill in a Syncfusion list view, with a view model built from the shared AppEngine
 * as its binding context. When the page appears, it loads the engine's current open bill into the
 * view model if the view model has no bill or holds one with a different IDNum, and it scrolls
 * long bills to the end. It listens to the navigation UserAction event for refresh and scroll
 * requests, passes drag-and-drop checks to the bill's TestMoveItem, and records Waiter_Bill as the
 * previous page when the page is left. Dispose releases the view model and unhooks the event
 * handler.
 */
using System;
using System.Diagnostics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.CustomerPages.Bill
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerBillPage : ContentPage, IDisposable
    {
        private const string CONST_ClassName = "CustomerBillPage";
        private UI.CustomerViewModels.Bill.CustomerBillViewModel _CustomerBillViewModel;
        private AppEngine.AppEngine _AppEngine;
        /// <summary>
        /// Guards Dispose so its body runs once.
        /// </summary>
        private bool disposedValue;

        public CustomerBillPage(AppEngine.AppEngine u_AppEngine)
        {
            try
            {
                /* Initializing The Xaml File. */
                InitializeComponent();

                /* Parameters. */
                _AppEngine = u_AppEngine;

                // The view model must exist before the handler is subscribed, because
                // eh_UserActions reads its BillOpen.
                _CustomerBillViewModel = new CustomerViewModels.Bill.CustomerBillViewModel(this, _AppEngine);
                // This subscription keeps the page reachable from the navigation object until
                // Dispose removes it.
                _AppEngine.GARVETRANavigation.UserAction += new AppEngine.AppNavigation.UserActionEventHandler(eh_UserActions);
                BindingContext = _CustomerBillViewModel;
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - Constructor: {1}.", CONST_ClassName, ex.Message), true);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // Bills are compared by IDNum, so a bill with the same id keeps the object the
                // view model already holds.
                if (_CustomerBillViewModel.BillOpen == null)
                {
                    // The assignment is posted to the main thread because the bound property
                    // drives the list view.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        _CustomerBillViewModel.BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;
                    });
                }
                else
                {
                    if (_CustomerBillViewModel.BillOpen.IDNum != _AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            _CustomerBillViewModel.BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;
                        });
                    }
                }
                // Bills with one or two items are not scrolled. With five items, ScrollToRowIndex
                // is called with 5, which is the Count itself.
                if (_AppEngine.RunTimeData.BillFeatures.BillOpen.Items.Count > 2)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // The lambda runs later on the main thread, so Items is checked again at
                        // that point.
                        if (_AppEngine.RunTimeData.BillFeatures.BillOpen.Items != null)
                        {
                            fro_ListView_BillItems.LayoutManager.ScrollToRowIndex(_AppEngine.RunTimeData.BillFeatures.BillOpen.Items.Count, false);
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"OnAppearing - {ex.Message}.", true);
            }
        }

        private void fro_ListView_BillItems_ItemDragging(object sender, Syncfusion.ListView.XForms.ItemDraggingEventArgs e)
        {
            try
            {
                switch (e.Action)
                {
                    // The same TestMoveItem check runs when a drag starts and when it is dropped.
                    // False at Start stops the drag. False at Drop rejects the new position.
                    case Syncfusion.ListView.XForms.DragAction.Start:
                        if (!_AppEngine.RunTimeData.BillFeatures.BillOpen.TestMoveItem(e.OldIndex, e.NewIndex))
                        {
                            e.Cancel = true;
                        }
                        break;
                    case Syncfusion.ListView.XForms.DragAction.Drop:
                        if (!_AppEngine.RunTimeData.BillFeatures.BillOpen.TestMoveItem(e.OldIndex, e.NewIndex))
                        {
                            e.Cancel = true;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"EntryCompleted - {ex.Message}.", true);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            try
            {
                // Leaving this page always leaves Waiter_Bill as the previous page. The value is
                // written only when it differs.
                if (_AppEngine.GARVETRANavigation.PreviousPage != AppEngine.AppNavigation.enm_GARVETRA_TabbedPageNumbers.Waiter_Bill)
                {
                    _AppEngine.GARVETRANavigation.PreviousPage = AppEngine.AppNavigation.enm_GARVETRA_TabbedPageNumbers.Waiter_Bill;
                }
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"OnDisappearing - {ex.Message}.", true);
            }
        }

        /* Event Handlers. */
        private void eh_UserActions(AppEngine.AppNavigation.cls_UserActionEventArgs u_UserActionEventArgs)
        {
            try
            {
                // Redraws the rows from index 0 across the bill's current item count, so rows
                // whose item data changed show the new values.
                if (u_UserActionEventArgs.UserAction == AppEngine.AppNavigation.cls_UserActionEventArgs.enm_UserAction.BillOpenItemsRefreshListView)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        fro_ListView_BillItems.RefreshListViewItem(0, _CustomerBillViewModel.BillOpen.Items.Count, true);
                    });
                }
                else if (u_UserActionEventArgs.UserAction == AppEngine.AppNavigation.cls_UserActionEventArgs.enm_UserAction.BillScrollToLastItem)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        if (_AppEngine.RunTimeData.BillFeatures.BillOpen.Items != null)
                        {
                            fro_ListView_BillItems.LayoutManager.ScrollToRowIndex(_AppEngine.RunTimeData.BillFeatures.BillOpen.Items.Count, false);
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"eh_UserActions - {ex.Message}.", true);
            }
        }

        /// <summary>
        /// Returning true stops the default back navigation. Going back is left to the view model's
        /// async GoBack, which runs on the main thread.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            /* Base On Back Button Pressed. */
            Device.BeginInvokeOnMainThread(async () =>
            {
                await _CustomerBillViewModel.GoBack();
            });

            return true;
        }

        /// <summary>
        /// The view model is disposed only when disposing is true. The event is unhooked in both
        /// cases.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                try
                {
                    if (disposing)
                    {
                        _CustomerBillViewModel.Dispose();
                    }
                    // Removing with a new delegate works because delegates compare equal when they
                    // share a target and a method.
                    _AppEngine.GARVETRANavigation.UserAction -= new AppEngine.AppNavigation.UserActionEventHandler(eh_UserActions);
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - Dispose: {1}.", CONST_ClassName, ex.Message), true);
                }

                // The flag is set even if unhooking threw, so a failed cleanup is not retried.
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            // Suppresses finalization, because cleanup has already run through the disposing path.
            GC.SuppressFinalize(this);
        }
    }
}
