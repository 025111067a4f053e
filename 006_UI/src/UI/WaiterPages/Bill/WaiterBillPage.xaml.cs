/*
 * Code-behind for the waiter's bill page. The constructor builds a WaiterBillViewModel from this
 * page and the AppEngine, makes it the binding context, puts the navigation drawer on the side
 * chosen in the user settings, and subscribes to navigation user actions and to
 * ScrollToItemMessage. On appearing, the page points the view model at the engine's current open
 * bill and scrolls the item list toward its end. Drags in the list are checked against the bill's
 * TestMoveItem. The back button goes through the view model. Dispose removes both subscriptions
 * and disposes the view model.
 */
using System;
using System.Diagnostics;
using CommunityToolkit.Mvvm.Messaging;
using GARVETRA.AppEngine;
using GARVETRA.AppEngine.AppConfiguration;
using static GARVETRA.AppEngine.AppNavigation;
using GARVETRA.Messages.WaiterPages.Bill;
using GARVETRA.UI.WaiterViewModels.Bill;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.WaiterPages.Bill
{
    /// <summary>
    /// XAML-Code Behind für die Seite Bill
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WaiterBillPage : ContentPage, IDisposable
    {
        #region privateVariables
        /// <summary>
        /// Name der Klasse, wird bei Fehlern angezeigt.
        /// </summary>
        /// <value>String</value>
        private const string CONST_ClassName = "WaiterBillPage";

        /// <summary>
        /// Referenz auf WaiterBillViewModel
        /// </summary>
        /// <value>WaiterBillViewModel</value>
        private WaiterBillViewModel _WaiterBillViewModel;

        /// <summary>
        /// Referenz auf AppEngine
        /// </summary>
        /// <value>AppEngine</value>
        private AppEngine.AppEngine _AppEngine;
        #endregion privateVariables
        
        #region disposeManagment
        /// <summary>
        /// Gibt an, ob Methode Dispose schon aufgerufen wurde.
        /// </summary>
        private bool disposedValue;
        #endregion disposeManagment

        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="u_AppEngine">Referenz auf die AppEngine.</param>
        public WaiterBillPage(AppEngine.AppEngine u_AppEngine)
        {
            // Each setup step is inside one try, so an exception skips every later step: for
            // example, a failure before the subscription leaves the page without navigation events
            // or messenger scrolling.
            try
            {
                InitializeComponent();
                _AppEngine = u_AppEngine;
                // The view model gets the page itself as well as the engine, so both classes hold
                // a reference to each other until Dispose.
                _WaiterBillViewModel = new WaiterBillViewModel(this, _AppEngine);

                // This subscription lets the navigation object hold the page, which stays
                // reachable until Dispose unsubscribes it.
                _AppEngine.GARVETRANavigation.UserAction += eh_UserActions;
                BindingContext = _WaiterBillViewModel;
                // Only the value Right places the drawer on the right; every other value of this
                // setting falls back to Left.
                if (_AppEngine.AppConfigurationGARVETRA.UserSettings.Waiter_BillMenuPositionLeft == AppEngine.AppConfiguration.UserSettings.enm_Waiter_BillMenuPosition.Right)
                    fro_navigationDrawer_Bill.Position = Syncfusion.SfNavigationDrawer.XForms.Position.Right;
                else
                    fro_navigationDrawer_Bill.Position = Syncfusion.SfNavigationDrawer.XForms.Position.Left;

                // Registration comes after InitializeComponent because the handler scrolls
                // fro_ListView_BillItems.
                InitWeakReferenceMessenger();
            }
            catch (Exception e)
            {
                _AppEngine.TrackError(e, TraceEventType.Error, 3, string.Format("{0} - Constructor: {1}.", CONST_ClassName, e.Message));
            }
        }
        #endregion Constructors

        #region Override
        /// <summary>
        /// OnAppearing of the page.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            //Only actions to execute, when page is loaded.
            //Global UI will be update in the viewmodel (Update Global UI)
            try
            {
                //Set bill
                if (_WaiterBillViewModel.BillOpen == null)
                {
                    // The assignment is posted to the main thread, so it runs after OnAppearing
                    // returns; the scroll check below reads the engine's bill directly instead of
                    // the view model's.
                    Device.BeginInvokeOnMainThread(() => { _WaiterBillViewModel.BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen; });
                }
                else if (_WaiterBillViewModel.BillOpen.IDNum != _AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum)
                {
                    // The bill is replaced only when the IDNum differs, so a different bill object
                    // with the same IDNum keeps the old reference in the view model.
                    Device.BeginInvokeOnMainThread(() => { _WaiterBillViewModel.BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen; });
                }
                //Scroll down, when more than two items
                if (_AppEngine.RunTimeData.BillFeatures.BillOpen.Items.Count > 2)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        fro_ListView_BillItems.LayoutManager.ScrollToRowIndex(_AppEngine.RunTimeData.BillFeatures.BillOpen.Items.Count, false);
                    });
                }
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, "OnAppearing - " + ex.Message + ".");
            }
        }

        /// <summary>
        /// The SfListBill_Items_ItemDragging must be executed in Code Behind, because the XAML - ItemDragging doesn't have any CommandParameter, which is needed for the evaluation is the item allowed to be dragged/dropped.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void fro_ListView_BillItems_ItemDragging(object sender, Syncfusion.ListView.XForms.ItemDraggingEventArgs e)
        {
            try
            {
                // The same TestMoveItem check runs twice. At Start, a cancel stops the drag before
                // it begins. At Drop, the indices are checked again and a refused move is
                // cancelled. Every other drag action passes through unchanged.
                switch (e.Action)
                {
                    case Syncfusion.ListView.XForms.DragAction.Start:
                        if (!_AppEngine.RunTimeData.BillFeatures.BillOpen.TestMoveItem(e.OldIndex, e.NewIndex)) { e.Cancel = true; }
                        break;
                    case Syncfusion.ListView.XForms.DragAction.Drop:
                        if (!_AppEngine.RunTimeData.BillFeatures.BillOpen.TestMoveItem(e.OldIndex, e.NewIndex)) { e.Cancel = true; }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, "EntryCompleted - " + ex.Message + ".");
            }
        }

        /// <summary>
        /// OnDisappearing of the page.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            try
            {
                // Leaving this page records Waiter_Bill as the previous page in the shared
                // navigation object; the value is written only when it differs.
                if (_AppEngine.GARVETRANavigation.PreviousPage != AppEngine.AppNavigation.enm_GARVETRA_TabbedPageNumbers.Waiter_Bill)
                    _AppEngine.GARVETRANavigation.PreviousPage = AppEngine.AppNavigation.enm_GARVETRA_TabbedPageNumbers.Waiter_Bill;
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Handles user actions.
        /// </summary>
        /// <param name="u_UserActionEventArgs">GARVETRA_UserActionEventArgs</param>
        private void eh_UserActions(AppEngine.AppNavigation.cls_UserActionEventArgs u_UserActionEventArgs)
        {
            try
            {
                // Only BillOpenItemsRefreshListView is handled; all other user actions are ignored
                // by this page.
                if (u_UserActionEventArgs.UserAction == AppEngine.AppNavigation.cls_UserActionEventArgs.enm_UserAction.BillOpenItemsRefreshListView)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // The CourseSeparatorAfter notification is raised first, so bindings that
                        // depend on it are re-evaluated before rows 0 through the item count are
                        // refreshed.
                        _WaiterBillViewModel.OnPropertyChanged(nameof(_WaiterBillViewModel.CourseSeparatorAfter));
                        fro_ListView_BillItems.RefreshListViewItem(0, _WaiterBillViewModel.BillOpen.Items.Count, true);
                    });
                }
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, "eh_UserActions - " + ex.Message + ".");
            }
        }

        /// <summary>
        /// Behavior when back button is pressed
        /// </summary>
        /// <returns>true to prevent going back</returns>
        protected override bool OnBackButtonPressed()
        {
            // Returning true at once stops the platform's default back navigation; any actual
            // navigation is left to GoBack, which runs later on the main thread.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await _WaiterBillViewModel.GoBack();
            });
            return true;
        }
        #endregion Override

        #region privateMethod

        /// <summary>
        /// The handler takes m.Value as the row index to scroll to and posts the scroll to the main
        /// thread, since the message may arrive from another thread.
        /// </summary>
        private void InitWeakReferenceMessenger()
        {
            try
            {
                WeakReferenceMessenger.Default.Register<ScrollToItemMessage>(this, (r, m) =>
                {
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                    {
                        fro_ListView_BillItems.LayoutManager.ScrollToRowIndex(m.Value, false);
                    });
                });
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - InitWeakReferenceMessenger: {1}.", CONST_ClassName, ex.Message));
            }
        }
        #endregion privateMethod

        #region disposeManagment
        /// <summary>
        /// Initialisiert / Deinitialisiert Resourcen
        /// </summary>
        /// <param name="disposing">Initialisieren / Deinitialisieren.</param>
        protected virtual void Dispose(bool disposing)
        {
            /* DOKU: https://msdn.microsoft.com/de-de/library/s9bdk2ck%28v=vs.110%29.aspx */
            if (!disposedValue)
            {
                try
                {
                    // Only the disposing path disposes the view model and clears the control
                    // fields. Unsubscribing from UserAction and unregistering from the messenger
                    // run either way.
                    if (disposing)
                    {
                        //Xamarin
                        _WaiterBillViewModel.Dispose();
                        fro_ListView_BillItems = null;
                        fro_navigationDrawer_Bill = null;
                        fro_Popup_Items_LongPress = null;
                    }

                    //Eventhandler
                    _AppEngine.GARVETRANavigation.UserAction -= eh_UserActions;

                    //WeakReferenceMessenger
                    WeakReferenceMessenger.Default.UnregisterAll(this);
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - Dispose: {1}.", CONST_ClassName, ex.Message));
                }
                // The flag is set even when cleanup threw, so a second Dispose call does nothing
                // and never retries the failed steps.
                disposedValue = true;
            }
        }

        /// <summary>
        /// Freigabe aller Ressourcen, welche die Klasse besitzt.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // This tells the garbage collector not to run a finalizer for this object, since
            // Dispose has already done the cleanup.
            GC.SuppressFinalize(this);
        }
        #endregion disposeManagment
    }
}
