/*
 * View model behind the customer category menu page. It shows the active bill's name, keeps a copy
 * of the active bill, and provides commands for going back, tapping the bill name and tapping a
 * category. The constructor subscribes to run-time data change events, and the handler copies the
 * active bill and refreshes its name on the UI thread. A bill-name tap runs its checks on a
 * background task, then asks the user on the UI thread before requesting a bill definition and
 * creating a new bill. Dispose removes the event subscription.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Input;

using Xamarin.Forms;

using Solletia.Basic.Exceptions;
using GARVETRA.AppEngine;
using AppConfiguration = GARVETRA.AppEngine.AppConfiguration;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;

namespace GARVETRA.UI.CustomerViewModels.CategoryMenu
{
    /// <summary>
    /// Gets _AppEngine, IsRunning and OnPropertyChanged from BaseViewModel, since they are used
    /// here but not declared.
    /// </summary>
    public class CustomerCategoryMenuViewModel : BaseViewModel, IDisposable
    {

        #region "PART 1. VARIABLES & INITIALIZATION"
        /// <summary>
        /// Passed to the base constructor and used as the prefix of every error message logged by
        /// this class.
        /// </summary>
        private const string CONST_ClassName = "CustomerCategoryMenuViewModel";

        private ContentPage _Page;


        private ICommand prp_BackCommand;
        private ICommand prp_BillNameTouchCommand;
        private ICommand prp_CategoryTouchUpCommand;

        /// <summary>
        /// Commands are created once in InitializeCommands. The private setter raises a change
        /// notification only when the reference actually changes.
        /// </summary>
        public ICommand BackCommand
        {
            get { return this.prp_BackCommand; }
            private set
            {
                if (object.Equals(this.prp_BackCommand, value))
                {
                    return;
                }
                this.prp_BackCommand = value;
                this.OnPropertyChanged("BackCommand");
            }
        }

        public ICommand BillNameTouchCommand
        {
            get { return this.prp_BillNameTouchCommand; }
            private set
            {
                if (object.Equals(this.prp_BillNameTouchCommand, value))
                {
                    return;
                }
                this.prp_BillNameTouchCommand = value;
                this.OnPropertyChanged("BillNameTouchCommand");
            }
        }

        private cls_BillOpen prp_BillOpen;

        /// <summary>
        /// Unlike the other two commands, this setter is public, so a caller can replace the
        /// category handler.
        /// </summary>
        public ICommand CategoryTouchUpCommand
        {
            get { return this.prp_CategoryTouchUpCommand; }
            set
            {
                if (object.Equals(this.prp_CategoryTouchUpCommand, value))
                {
                    return;
                }
                this.prp_CategoryTouchUpCommand = value;
                this.OnPropertyChanged("CategoryTouchUpCommand");
            }
        }

        /// <summary>
        /// Errors are logged rather than thrown. If the subscription or the first handler call
        /// throws, InitializeCommands is skipped and all three commands stay null.
        /// </summary>
        public CustomerCategoryMenuViewModel(ContentPage u_Page, GARVETRA.AppEngine.AppEngine u_AppEngine)
        : base(u_AppEngine, CONST_ClassName)
        {
            try
            {
                _Page = u_Page;

                // Must be balanced by the removal in Dispose. Otherwise run-time data keeps this
                // view model alive and keeps calling its handler.
                this._AppEngine.RunTimeData.DataChanges += eh_DataChanges;
                // Calls the handler directly with a LoadMenuCategories event. The handler only
                // branches on ActiveBillOpenSelected and ActiveBillOpenChangeValues.
                this.eh_DataChanges(new RunTimeData.cls_DataChangesEventArgs(RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.LoadMenuCategories));
                
                InitializeCommands();
            }
            catch (Exception myException)
            {
                _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - Constructor: {1}.", CONST_ClassName, myException.Message));
            }
        }


        // Get active Bill name
        public string ActiveBillName
        {
            get
            {
                // Reads run-time data on every get instead of using the BillOpen field. Bindings
                // learn of changes only through the "ActiveBillName" notification raised in
                // eh_DataChanges.
                return this._AppEngine.RunTimeData.BillFeatures.BillOpen.Show_Name;
            }
        }

        /// <summary>
        /// Raises "BillOpen" only when the new value differs by ==. Assigning the same bill object
        /// again gives no notification.
        /// </summary>
        public cls_BillOpen BillOpen
        {
            get { return this.prp_BillOpen; }
            set
            {
                if (this.prp_BillOpen == value)
                {
                    return;
                }
                this.prp_BillOpen = value;
                this.OnPropertyChanged("BillOpen");
            }
        }


        //Get info is bill name readonly if we are in readonly mode, otherwise it is changeble
        public bool BillNameTextReadOnlyIsVisible
        {
            get
            {
                // True only for Menu_ReadOnly mode. Every other mode returns false.
                if (_AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_ReadOnly)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
        }



        private void InitializeCommands()
        {
            try
            {
                this.BackCommand = new Command(async () => await GoBack());

                //Bill name is touched - we make new bill
                this.BillNameTouchCommand = new Command(async () => await z_BillOpenCustomerNew());


                // The typed command expects a cls_MenuCategory as its parameter. The view must
                // bind the tapped category as the command parameter.
                this.CategoryTouchUpCommand = new Command<cls_MenuCategory>(async (x) => await Task_CategoryTouchUpCommand(x));

            }
            catch (Exception myException)
            {
                _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - InitializeCommands: {1}.", CONST_ClassName, myException.Message));
            }
        }
        #endregion


        #region "PART 2. OPERATIONAL SUBS"
        private async Task Task_CategoryTouchUpCommand(cls_MenuCategory u_Category)
        {
            try
            {

                // The category is stored in run-time data before navigating, so the food menu page
                // can read which category was chosen.
                _AppEngine.RunTimeData.MenuCategoriesFeatures.SetCategory(u_Category);

                await _AppEngine.GARVETRANavigation.GoPage(AppNavigation.enm_GARVETRA_PageNumbers.Customer_FoodMenu, false);


            }
            catch (Exception myException)
            {
                _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - OpenMenu: {1}.", CONST_ClassName, myException.Message));
            }
        }


        //New bill can be created if there is bill received from web service in readonly mode or there is no bill in readonly mode
        private Task z_BillOpenCustomerNew()
        {
            // Runs the checks on a thread-pool thread. The dialog therefore has to be marshalled
            // to the UI thread further down.
            return Task.Run(() =>
            {
                // IsRunning works as a re-entry guard. A second tap while a previous run or its
                // dialog is still pending returns at once.
                if (this.IsRunning == true)
                {
                    return;
                }
                // Tells the finally block whether the UI-thread callback has taken over resetting
                // IsRunning.
                bool dialogQueued = false;
                this.IsRunning = true;
                try
                {
                    
                    //Reset result var - This ZalvonoException object will be used to get message from function
                    ZalvonoException myEx = null;
                    myEx = ZalvonoException.GetDefault();


                    // Only Menu_WithOrders mode can create a bill from here. Any other mode ends
                    // silently with IsRunning cleared by finally.
                    if (this._AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode != AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_WithOrders)
                    {
                        return;
                    }

                    //Check if table number is correct
                    if (this._AppEngine.RunTimeData.QRCodeData.TableNumber == 0)
                    {
                        // A table number of 0 from the QR code data stops here without any dialog.
                        return;
                    }


                    //Check if we can create new bills
                    // - Bill open must be empty
                    // - Bill id must be empty (no value from web service)
                    if (this._AppEngine.RunTimeData.BillFeatures.BillOpen.IsEmpty == false)
                    {
                        // A bill that is not empty already exists, so no new one is offered.
                        return;
                    }
                    if (this._AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum != 0)
                    {
                        // A nonzero IDNum means the bill already has an id, and the tap is
                        // ignored.
                        return;
                    }


                    // Set before queueing, so the finally block leaves IsRunning true. The queued
                    // callback runs after this task ends and clears the flag itself on every path.
                    dialogQueued = true;
                    // DisplayAlert must run on the UI thread, so the question and the following
                    // steps are posted there.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        //Ask question from user
                        //Here we use UI thread context. Only that can used inside this blog
                        try
                        {
                            // Answering No clears IsRunning and stops. Any other answer continues
                            // with IsRunning held true.
                            if (await this._Page.DisplayAlert("GARVETRA", GARVETRA.Resources.Language.AppResources.msg_BillNew_CustomerQuestion, GARVETRA.Resources.Language.AppResources.msgBox_Yes, GARVETRA.Resources.Language.AppResources.msgBox_No) == false)
                            {
                                this.IsRunning = false;
                                return;
                            }
                            this.IsRunning = true;


                            //Get lastes BillOpenDefinition (bill name definition) from server
                            //Data type
                            BillsOpenDefinitionFeatures.cls_BillOpenDefinition myLastBillOpenDefinition = null;
                            //Reset result var - This ZalvonoException object will be used to get message from function
                            myEx = null;
                            myEx = ZalvonoException.GetDefault();
                            // Fills myLastBillOpenDefinition by ref for the scanned table. If
                            // Result is false, bill creation is skipped and the flow falls through
                            // to clear IsRunning.
                            myEx = _AppEngine.RunTimeData.BillOpenDefinitionFeatures.GetBillOpenDefinition(_AppEngine.RunTimeData.QRCodeData.TableNumber, ref myLastBillOpenDefinition);
                            if (myEx.Result == true)
                            {
                                //Get bill name from lastes bill name definition and use it while creating new bill
                                myEx = _AppEngine.RunTimeData.BillFeatures.BillNew(myLastBillOpenDefinition.IDNum, null);

                                if (myEx.Result == false)
                                {
                                    // IsRunning is cleared before the warning is queued, so the
                                    // user can tap again while the failure message is shown.
                                    this.IsRunning = false;

                                    //Show warning
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        await this._Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                                    });
                                    return;
                                }
                            }

                            // Reached both after a successful BillNew and when no bill definition
                            // could be fetched.
                            this.IsRunning = false;

                            //Proceed without BillOpenDefinition
                            //BillNew will be done after F&B is selected
                        }
                        catch (Exception myException)
                        {
                            this.IsRunning = false;
                            _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - z_BillOpenCustomerNew Device.BeginInvokeOnMainThread: {1}", CONST_ClassName, myException.Message));
                        }
                    });
                }
                catch (Exception myException)
                {
                    _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - z_BillOpenCustomerNew: {1}.", CONST_ClassName, myException.Message));
                }
                finally
                {
                    // Clears IsRunning only when the flow ended before the dialog was queued, for
                    // example on the mode, table or bill checks, or on an exception thrown before
                    // queueing.
                    if (dialogQueued == false)
                    {
                        this.IsRunning = false;
                    }
                }
            });
        }

        // Go back
        public async Task GoBack()
        {
            // Goes back in the tabbed navigation. Unlike the other members, exceptions here are
            // not caught.
            await _AppEngine.GARVETRANavigation.GoBackTabbedPage();
        }

        #endregion


        #region "PART 12. EVENTS, INTERRUPTS, ..."
        //Data changes event
        void eh_DataChanges(RunTimeData.cls_DataChangesEventArgs DataChangesEventArgs)
        {
            try
            {
                //Active bill open selected from global data features
                if (DataChangesEventArgs.DataChangeEvidence == RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenSelected)
                {
                    // The event may be raised off the UI thread, so the bill copy and the name
                    // notification are posted to the main thread.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        //Active bill is changed
                        this.BillOpen = this._AppEngine.RunTimeData.BillFeatures.BillOpen;

                        //Change property value
                        this.OnPropertyChanged("ActiveBillName");

                        await Task.Delay(0);
                    });
                }
                else if (DataChangesEventArgs.DataChangeEvidence == RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenChangeValues)
                {
                    // Same update as for ActiveBillOpenSelected, applied when the active bill's
                    // values change.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        //Active bill is changes
                        this.BillOpen = this._AppEngine.RunTimeData.BillFeatures.BillOpen;

                        //Change property value
                        this.OnPropertyChanged("ActiveBillName");

                        await Task.Delay(0);
                    });
                }


            }
            catch (Exception myException)
            {
                _AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - eh_DataChanges: {1}.", CONST_ClassName, myException.Message));
            }
        }
        #endregion



        #region "PART 15. Dispose resources
        #region IDisposable Support
        private bool disposedValue = false;

        /// <summary>
        /// The event is removed whether or not disposing is true. The disposedValue check makes
        /// repeated calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                try
                {
                    if (disposing)
                    {
                        this.prp_BillOpen = null;
                    }

                    this._AppEngine.RunTimeData.DataChanges -= eh_DataChanges;
                }
                catch (Exception myException)
                {
                    this._AppEngine.TrackError(myException, TraceEventType.Error, 3, string.Format("{0} - Dispose: {1}.", CONST_ClassName, myException.Message));
                }

                // Set even when unsubscribing threw, so a failed dispose is logged once and not
                // retried.
                disposedValue = true;
            }
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
        #endregion
    }
}
