/*
 * Shows the currently open bill in a page whose view model is its binding context. While the page
 * is visible, it listens to runtime data-change events and asks the view model to refresh when the
 * active open bill's values change. It stops listening when hidden. On each appearance, it gives
 * the view model the runtime's open bill if the view model has none or holds a different one by
 * IDNum. Back presses go to the view model's GoBack instead of the default navigation.
 */
using GARVETRA.AppEngine;
using GARVETRA.UI.DeliveryViewModels.Bill;
using System;
using System.Diagnostics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.DeliveryPages.Bill
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeliveryOrderInfoPage : ContentPage
    {
        /// <summary>
        /// Prefix used in the messages passed to TrackError.
        /// </summary>
        private const string CONST_ClassName = "DeliveryOrderInfoPage";
        private DeliveryOrderInfoViewModel _DeliveryOrderInfoViewModel;
        private AppEngine.AppEngine _AppEngine;

        public DeliveryOrderInfoPage(AppEngine.AppEngine u_AppEngine)
        {
            try
            {
                InitializeComponent();
                _AppEngine = u_AppEngine;
                // The view model receives this page as well as the engine.
                _DeliveryOrderInfoViewModel = new DeliveryOrderInfoViewModel(this, u_AppEngine);
                BindingContext = _DeliveryOrderInfoViewModel;
            }
            catch (Exception e)
            {
                _AppEngine.TrackError(e, TraceEventType.Error, 3, string.Format("{0} - Constructor: {1}.", CONST_ClassName, e.Message), true);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // Subscribed here and removed in OnDisappearing, so events reach the page only
                // while it is shown. Each new appearance subscribes again.
                _AppEngine.RunTimeData.DataChanges += new RunTimeData.DataChangesEventHandler(eh_DataChanges);

                if (_DeliveryOrderInfoViewModel.BillOpen == null)
                {
                    // Queued on the main thread, so the assignment runs after OnAppearing has
                    // returned.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        _DeliveryOrderInfoViewModel.BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;
                    });
                }
                else
                {
                    // A matching IDNum leaves the view model's object in place. For example, IDNum
                    // 5 on both sides keeps the current bill, and later value changes arrive
                    // through the refresh in eh_DataChanges.
                    if (_DeliveryOrderInfoViewModel.BillOpen.IDNum != _AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            _DeliveryOrderInfoViewModel.BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;
                        });
                    }
                }
            }
            catch (Exception e)
            {
                _AppEngine.TrackError(e, TraceEventType.Error, 3, "DeliveryOrderInfoPage - " + e.Message + ".", true);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            try
            {
                // A new delegate for the same instance method compares equal, so this removes the
                // handler added in OnAppearing.
                _AppEngine.RunTimeData.DataChanges -= new RunTimeData.DataChangesEventHandler(eh_DataChanges);
            }
            catch (Exception e)
            {
                _AppEngine.TrackError(e, TraceEventType.Error, 3, "DeliveryOrderInfoPage - " + e.Message + ".", true);
            }
        }

        private void eh_DataChanges(RunTimeData.cls_DataChangesEventArgs DataChangesEventArgs)
        {
            try
            {
                // Only changes to the active open bill's values trigger a refresh; every other
                // evidence kind is ignored.
                if (DataChangesEventArgs.DataChangeEvidence == RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenChangeValues)
                {
                    // The refresh is queued on the main thread, whatever thread raised the event.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        _DeliveryOrderInfoViewModel.RefreshUI();
                    });
                }
            }
            catch (Exception e)
            {
                _AppEngine.TrackError(e, TraceEventType.Error, 3, string.Format("{0} - eh_DataChanges: {1}.", CONST_ClassName, e.Message), true);
            }
        }

        protected override bool OnBackButtonPressed()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await _DeliveryOrderInfoViewModel.GoBack();
            });
            // Returning true stops the platform's own back navigation and leaves it to GoBack,
            // which runs asynchronously after this method returns.
            return true;
        }
    }
}
