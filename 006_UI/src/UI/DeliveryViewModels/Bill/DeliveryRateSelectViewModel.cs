/*
 * Backs the delivery rate selection page. Tapping a rate stores it on the engine's open bill
 * through BillFeatures and, on success, opens the bill preview. Going back first removes the
 * stored rate and leaves the page only if that removal succeeds. Failed results from either action
 * are shown as alerts on the main thread. Dispose drops the bill reference.
 */
using Solletia.Basic.Exceptions;
using GARVETRA.AppEngine;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;
using GARVETRA.Resources.Language;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace GARVETRA.UI.DeliveryViewModels.Bill
{
    public class DeliveryRateSelectViewModel : BaseViewModel, IDisposable
    {
        #region Constants
        private const string CONST_ClassName = "DeliveryRateSelectViewModel";
        #endregion

        #region Commands
        private ICommand m_BackCommand;
        public ICommand BackCommand
        {
            get { return m_BackCommand; }
            private set
            {
                if (object.Equals(m_BackCommand, value))
                    return;

                m_BackCommand = value;
                OnPropertyChanged("BackCommand");
            }
        }

        private ICommand m_ItemTouchUpCommand;
        public ICommand ItemTouchUpCommand
        {
            get { return m_ItemTouchUpCommand; }
            private set
            {
                if (object.Equals(m_ItemTouchUpCommand, value))
                    return;

                m_ItemTouchUpCommand = value;
                OnPropertyChanged("ItemTouchUpCommand");
            }
        }
        #endregion

        #region Fields
        private ContentPage _Page;
        #endregion

        #region Properties
        private cls_BillOpen prp_BillOpen;
        public cls_BillOpen BillOpen
        {
            get { return prp_BillOpen; }
            set
            {
                if (prp_BillOpen == value)
                    return;

                prp_BillOpen = value;
                OnPropertyChanged("BillOpen");
            }
        }
        #endregion

        /// <summary>
        /// BillOpen is not assigned here; it stays null until the owner sets it.
        /// </summary>
        public DeliveryRateSelectViewModel(ContentPage u_Page, AppEngine.AppEngine u_AppEngine) : base(u_AppEngine, CONST_ClassName)
        {
            try
            {
                _Page = u_Page;

                InitializeCommands();
            }
            catch (System.Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} DeliveryRateSelectViewModel - Constructor: {1}.", CONST_ClassName, ex.Message));
            }
        }

        private void InitializeCommands()
        {
            BackCommand = new Command(async () => { await GoBack(); });
            // Command<T> passes the tapped item's bound parameter as u_DeliveryRate, so the
            // binding must supply a cls_DeliveryShippingRate.
            ItemTouchUpCommand = new Command<AppEngine.AppEngineClasses.RunTimeDataClasses.DeliveryRatesFeatures.cls_DeliveryShippingRate>(async (u_DeliveryRate) => { await z_ItemTouchDown(u_DeliveryRate); });
        }

        /// <summary>
        /// Runs the update on a thread-pool task, which is why the alert is posted back to the main
        /// thread. On success the preview page is requested with false as second argument.
        /// Exceptions inside the task are logged, so they do not fault the returned task.
        /// </summary>
        private Task z_ItemTouchDown(AppEngine.AppEngineClasses.RunTimeDataClasses.DeliveryRatesFeatures.cls_DeliveryShippingRate u_DeliveryRate)
        {
            return Task.Run(() =>
            {
                try
                {
                    ZalvonoException myEx = null;
                    myEx = ZalvonoException.GetDefault();

                    myEx = _AppEngine.RunTimeData.BillFeatures.DeliveryRateUpdate(u_DeliveryRate);
                    if (!myEx.Result)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                        });
                    }
                    else
                    {
                        _AppEngine.GARVETRANavigation.GoPage(AppEngine.AppNavigation.enm_GARVETRA_PageNumbers.CustomerDelivery_PreviewBill, false);
                    }
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - z_ItemTouchDown: {1}.", CONST_ClassName, ex.Message));
                }
            });
        }

        /// <summary>
        /// The stored rate is deleted before navigating back. If DeliveryRateDelete fails, the
        /// alert is shown and the user stays on this page, so leaving depends on the delete
        /// succeeding.
        /// </summary>
        public async Task GoBack()
        {
            ZalvonoException myEx = null;

            try
            {
                myEx = ZalvonoException.GetDefault();

                myEx = _AppEngine.RunTimeData.BillFeatures.DeliveryRateDelete();
                if (!myEx.Result)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                    });

                    return; 
                }

                await _AppEngine.GARVETRANavigation.GoBack(false);
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - GoBack: {1}.", CONST_ClassName, ex.Message));
            }
        }

        #region IDisposable Support
        private bool disposedValue = false;

        /// <summary>
        /// Clears the bill reference only when called with true. The disposedValue flag turns any
        /// later call into a no-op.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                try
                {
                    if (disposing)
                    {
                        prp_BillOpen = null;
                    }
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - Dispose: {1}.", CONST_ClassName, ex.Message));
                }

                disposedValue = true;
            }
        }
        /// <summary>
        /// Public entry point: runs the disposing path and then suppresses finalization for this
        /// instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
