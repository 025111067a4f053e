/*
 * Backs the bill preview page in the delivery flow. It mirrors the engine's current open bill into
 * BillOpen and offers commands to go back or continue to the personal data page. The constructor
 * subscribes to the engine's DataChanges event and then calls the handler once with
 * ActiveBillOpenSelected, so BillOpen is filled without waiting for a real event.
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
    public sealed class DeliveryPreviewBillViewModel : BaseViewModel
    {
        #region Constants
        private const string CONST_ClassName = "DeliveryPreviewBillViewModel";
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

        private ICommand m_ButtonNextCommand;
        public ICommand ButtonNextCommand
        {
            get { return m_ButtonNextCommand; }
            private set
            {
                if (object.Equals(m_ButtonNextCommand, value))
                    return;

                m_ButtonNextCommand = value;
                OnPropertyChanged("ButtonNextCommand");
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
                // Uses == on cls_BillOpen, so assigning the same bill object again raises no
                // PropertyChanged.
                if (prp_BillOpen == value)
                    return;

                prp_BillOpen = value;
                OnPropertyChanged("BillOpen");
            }
        }
        #endregion

        public DeliveryPreviewBillViewModel(ContentPage u_Page, AppEngine.AppEngine u_AppEngine) : base(u_AppEngine, CONST_ClassName)
        {
            try
            {
                _Page = u_Page;

                InitializeCommands();

                // The subscription comes first. The direct handler call below then loads the bill
                // that is already selected.
                _AppEngine.RunTimeData.DataChanges += eh_DataChanges;
                eh_DataChanges(new RunTimeData.cls_DataChangesEventArgs(RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenSelected));
            }
            catch (System.Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} DeliveryPreviewBillViewModel - Constructor: {1}.", CONST_ClassName, ex.Message));
            }
        }

        private void InitializeCommands()
        {
            BackCommand = new Command(async () => { await GoBack(); });
            ButtonNextCommand = new Command(async () => { await ButtonNext(); });
        }

        /// <summary>
        /// Acts only on ActiveBillOpenSelected and ActiveBillOpenChangeValues, and both reload
        /// BillOpen from the engine; every other evidence is ignored. The assignment is posted to
        /// the main thread so bound views update there, whichever thread raised the event.
        /// Exceptions are rethrown to the caller; when the caller is the constructor, its catch
        /// logs them.
        /// </summary>
        public void eh_DataChanges(RunTimeData.cls_DataChangesEventArgs DataChangesEventArgs)
        {
            try
            {
                if (DataChangesEventArgs.DataChangeEvidence == RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenSelected)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;
                        await Task.Delay(0);
                    });
                }

                if (DataChangesEventArgs.DataChangeEvidence == RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenChangeValues)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;
                        await Task.Delay(0);
                    });
                }
            }
            catch (Exception)
            {

                throw;
            }
        }

        private async Task ButtonNext()
        {
            try
            {
                // Continues to the personal data page of the payment step, passing false as second
                // argument.
                await _AppEngine.GARVETRANavigation.GoPage(AppEngine.AppNavigation.enm_GARVETRA_PageNumbers.CustomerDelivery_PaymentPersondata, false);
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - ButtonNext: {1}.", CONST_ClassName, ex.Message));
            }
        }

        public async Task GoBack()
        {
            try
            {
                // Plain back navigation with false; failures are only logged.
                await _AppEngine.GARVETRANavigation.GoBack(false);
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - GoBack: {1}.", CONST_ClassName, ex.Message));
            }
        }
    }
}
