/*
 * Shows a waiting screen during payment, backed by a PaymentAwaitViewModel that the constructor
 * creates with this page and the engine and sets as the binding context. Callers can await
 * PageTaskClosed, which completes when the view model finishes its completion source. Pressing
 * back marks the view model as canceled, and leaving the page disposes the view model once.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GARVETRA.AppEngine;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;
using GARVETRA.UI.WaiterViewModels.Bill;

namespace GARVETRA.UI.WaiterPages.Bill
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentAwaitPage : ContentPage
    {
        private const string CONST_ClassName = "PaymentAwaitPage"; // Helper constant to display class name in crash analysis

        #region Definition of properties
        public PaymentAwaitViewModel _PaymentAwaitViewModel;
        /// <summary>
        /// Reads the view model's completion source, so awaiting it waits on whatever code finishes
        /// PageTaskFinished.
        /// </summary>
        public System.Threading.Tasks.Task PageTaskClosed
        {
            get { return _PaymentAwaitViewModel.PageTaskFinished.Task; }
        }
        private GARVETRA.AppEngine.AppEngine _AppEngine;
        private bool disposedValue;
        #endregion

        #region Constructor
        public PaymentAwaitPage(GARVETRA.AppEngine.AppEngine u_AppEngine)
        {
            // A failure here is logged through the engine and not rethrown, so the caller still
            // receives a page.
            try
            {
                InitializeComponent();
                _AppEngine = u_AppEngine;
                _PaymentAwaitViewModel = new GARVETRA.UI.WaiterViewModels.Bill.PaymentAwaitViewModel(this, _AppEngine);
                this.BindingContext = _PaymentAwaitViewModel;
            }
            catch (Exception e)
            {
                _AppEngine.TrackError(e, TraceEventType.Error, 3, String.Format("{0} - Constructor: {1}.", CONST_ClassName, e.Message));
            }
        }
        #endregion

        #region Overrides: OnAppearing and OnDisappearing
        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            try
            {
                // Dispose runs each time the page disappears, but the disposedValue guard makes
                // every call after the first do nothing.
                Dispose();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
        protected override bool OnBackButtonPressed()
        {
            try
            {
                // Returning false lets the default back navigation continue after the view model
                // is flagged as canceled. If setting the flag throws, returning true stops
                // navigation.
                _PaymentAwaitViewModel.IsCanceled = true;
                return false;
            }
            catch (Exception)
            {
                return true;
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
                        _PaymentAwaitViewModel.Dispose();
                    }
                }
                catch (Exception e)
                {
                    _AppEngine.TrackError(e, TraceEventType.Error, 3, String.Format("{0} - Dispose: {1}.", CONST_ClassName, e.Message));
                }
                // This is set even when disposing the view model failed, so a failed dispose is
                // never retried.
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
