/*
 * Builds the waiter's category carousel, with its view model as the binding context, and fills the
 * category list at construction by calling the data-change handler directly. On appearing, it
 * brings the view model's open bill in line with the engine and scrolls the bill list when it
 * holds more than two items. Engine data changes and navigation user actions reach the page
 * through two event handlers, which move UI work onto the main thread and report failures through
 * TrackError instead of rethrowing. Disposal releases the view model and controls, then
 * unsubscribes both handlers, and runs only once.
 */
#region Using
using GARVETRA.AppEngine;
using static GARVETRA.AppEngine.RunTimeData;
using GARVETRA.Controls;
using GARVETRA.UI.WaiterViewModels.CategoryMenu;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.PopupLayout;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using static GARVETRA.AppEngine.AppNavigation;
#endregion

namespace GARVETRA.UI.WaiterPages.CategoryMenu
	{
	/// <summary>
	/// Waiter category menu carousel page.
	/// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class WaiterCategoryCarouselPage : GARVETRA.Controls.Zalvono_CarouselPage.Zalvono_CarouselPage, IDisposable
		{
		#region Constants
        /// <summary>
        /// Prefix used in the error messages of the constructor, eh_DataChanges and Dispose.
        /// </summary>
        private const string CONST_ClassName = "WaiterCategoryMenuPage";
		#endregion

		#region Private Variables
        /// <summary>
        /// Set at the end of Dispose(bool) so that any later call does nothing.
        /// </summary>
        bool disposedValue;
		#endregion

		#region Private Properties
		/// <summary>
		/// Also the page's BindingContext; both OnAppearing and the BillOpen helpers assign its
		/// BillOpen.
		/// </summary>
		private WaiterCategoryMenuCarouselViewModel _WaiterCategoryMenuCarouselViewModel;
		private AppEngine.AppEngine _AppEngine;
		#endregion

		#region Construction, Destruction & Disposal
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="u_AppEngine">Reference to the GARVETRA app engine.</param>
		public WaiterCategoryCarouselPage(AppEngine.AppEngine u_AppEngine)
			{
            try
                {
                #region Get ready
                // Must run first so that the named controls exist before the handlers set their
                // ItemsSource or scroll them.
                InitializeComponent();
                #endregion

                #region AppEngine
                _AppEngine = u_AppEngine;
                #endregion

                #region ViewModel
                _WaiterCategoryMenuCarouselViewModel = new WaiterCategoryMenuCarouselViewModel(this, _AppEngine);
                BindingContext = _WaiterCategoryMenuCarouselViewModel;
                #endregion

                #region Subscribe to events
                // Both subscriptions are removed again in Dispose(bool).
                _AppEngine.RunTimeData.DataChanges += eh_DataChanges;
                _AppEngine.GARVETRANavigation.UserAction += eh_UserActions;
                #endregion

                #region Load menu categories
                // A direct call with LoadMenuCategories evidence binds the category list at once
                // instead of waiting for the engine to raise the event.
                eh_DataChanges(new cls_DataChangesEventArgs(cls_DataChangesEventArgs.enm_DataChangeEvidence.LoadMenuCategories));
                #endregion
                }
            catch (Exception e)
                {
                // The exception is logged and swallowed, so the caller still receives a page even
                // when setup fails partway.
                _AppEngine.TrackError(e, TraceEventType.Error, 3, String.Format("{0} - Constructor: {1}.",
                    CONST_ClassName, e.Message), true);
                }
			}
		#endregion

		#region Event Handling
        /// <summary>
		/// OnAppearing.
		/// </summary>
		protected override void OnAppearing()
			{
            base.OnAppearing();
            try
                {
                #region Bill open
                // When the view model has no bill, the engine's open bill is copied in; otherwise
                // it is replaced only when IDNum differs. Each assignment is queued on the main
                // thread.
                if (_WaiterCategoryMenuCarouselViewModel.BillOpen == null)
                    {
                    Device.BeginInvokeOnMainThread(() =>
                        {
                        _WaiterCategoryMenuCarouselViewModel.BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;
                        });
                    }
                else if (_WaiterCategoryMenuCarouselViewModel.BillOpen.IDNum != _AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum)
                    {
                    Device.BeginInvokeOnMainThread(() =>
                        {
                        _WaiterCategoryMenuCarouselViewModel.BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;
                        });
                    }
                #endregion

                #region List view stuff
                // With 3 items, for example, this queues a scroll to row 3. It is queued after any
                // bill assignment above, so it runs after the binding has changed.
                if (_AppEngine.RunTimeData.BillFeatures.BillOpen.Items.Count > 2)
                    {
                    Device.BeginInvokeOnMainThread(() =>
                        {
                        fro_ListView_BillItems.LayoutManager.ScrollToRowIndex(_AppEngine.RunTimeData.BillFeatures.BillOpen.Items.Count, false);
                        });
                    }
                #endregion
                }
            catch (Exception e)
            {
                _AppEngine.TrackError(e, TraceEventType.Error, 3, "OnAppearing - " + e.Message + ".", true);
                }
            }

        /// <summary>
		/// Back button pressed.
		/// </summary>
		/// <returns>True.</returns>
		protected override bool OnBackButtonPressed()
			{
            // Returning true stops the platform's default back navigation; GoBack is queued on the
            // main thread and is not awaited here.
            Device.BeginInvokeOnMainThread(async () => await _WaiterCategoryMenuCarouselViewModel.GoBack());
            return true;
			}

		/// <summary>
		/// Data changes.
		/// </summary>
		/// <param name="DataChangesEventArgs">Data change event arguments.</param>
		void eh_DataChanges(cls_DataChangesEventArgs DataChangesEventArgs)
			{
			try
				{
				#region Validate
				// Only LoadMenuCategories evidence is acted on; every other data change is ignored
				// by this page.
				if (DataChangesEventArgs.DataChangeEvidence == cls_DataChangesEventArgs.enm_DataChangeEvidence.LoadMenuCategories)
					{
                    #region Load menu categories
                    Device.BeginInvokeOnMainThread(async () =>
                        {
                        // The list is bound straight to the run-time category collection rather
                        // than to a copy.
                        fro_ListView_Categories.ItemsSource = _AppEngine.RunTimeData.MenuCategoriesFeatures.Items;
                        await Task.Delay(0);
                        });
                    #endregion
                    }
				#endregion
				}
			catch (Exception e)
				{
				_AppEngine.TrackError(e, TraceEventType.Error, 3, String.Format("{0} - eh_DataChanges: {1}.", CONST_ClassName, e.Message), true);
				}
			}

        /// <summary>
        /// User actions.
        /// </summary>
        /// <param name="u_UserActionEventArgs">User_action event arguments.</param>
        void eh_UserActions(cls_UserActionEventArgs u_UserActionEventArgs)
            {
            try
                {
                // A null argument makes the left side null, so the comparison is false and nothing
                // happens.
                if (u_UserActionEventArgs?.UserAction == cls_UserActionEventArgs.enm_UserAction.BillOpenItemsRefreshListView)
                    {
                    // The returned task is not awaited, so errors inside the lambda would never
                    // reach the outer catch; the inner try/catch logs them instead.
                    Device.InvokeOnMainThreadAsync(() =>
                        {
                        try
                            {
                            // Raises the change notice so bindings on CourseSeparatorAfter
                            // re-evaluate, then refreshes the rows from 0 to the item count and
                            // redraws the list.
                            _WaiterCategoryMenuCarouselViewModel.OnPropertyChanged("CourseSeparatorAfter");
                            fro_ListView_BillItems.RefreshListViewItem(0, _WaiterCategoryMenuCarouselViewModel.BillOpen.Items.Count, true);
                            fro_ListView_BillItems.RefreshView();
                            }
                        catch (Exception e)
                            {
                            _AppEngine.TrackError(e, TraceEventType.Error, 3, "eh_UserActions - Thread(CourseSeparatorAfter) " + e.Message + ".", true);
                            }
                        });
                    }
                }
            catch (Exception e)
                {
                _AppEngine.TrackError(e, TraceEventType.Error, 3, "eh_UserActions - " + e.Message + ".", true);
                }
            }

        private void Category_SfEffectsView_TouchDown(object sender, EventArgs e)
            {
            try
                {
                Device.BeginInvokeOnMainThread(() =>
                    {
                    // Touching a category effects view switches the carousel to the categories
                    // page.
                    CurrentPage = Page_Categories;
                    });
                }
            catch (Exception ex)
                {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, "Category_SfEffectsView_TouchDown - " + ex.Message + ".", true);
                }
            }

        /// <summary>
		/// Disappearing.
		/// </summary>
		protected override void OnDisappearing()
			{
            base.OnDisappearing();

            #region Previous page
            try
                {
                // Records this page as the previous page when leaving it; any exception here is
                // swallowed without logging.
                if (_AppEngine.GARVETRANavigation.PreviousPage != enm_GARVETRA_TabbedPageNumbers.Waiter_Categories)
                    {
                    _AppEngine.GARVETRANavigation.PreviousPage = enm_GARVETRA_TabbedPageNumbers.Waiter_Categories;
                    }
                }
            catch (Exception)
                {}
            #endregion
            }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Dispose.
        /// </summary>
        /// <param name="disposing">True when called from Dispose.</param>
        protected virtual void Dispose(bool disposing)
            {
            if (!disposedValue)
                {
                try
                    {
                    // The view model and controls are released only when disposing is true, but
                    // unsubscription below runs in either case.
                    if (disposing)
                        {
                        #region Dispose our view model
                        _WaiterCategoryMenuCarouselViewModel.Dispose();
                        #endregion

                        #region Release controls
                        fro_ListView_BillItems = null;
                        fro_ListView_Categories = null;
                        fro_Popup_Bills = null;
                        #endregion
                        }

                    #region Unsubscribe event handlers
                    // Detaches the page from the engine's events so that no handler runs against
                    // the nulled controls.
                    _AppEngine.RunTimeData.DataChanges -= eh_DataChanges;
                    _AppEngine.GARVETRANavigation.UserAction -= eh_UserActions;
                    #endregion
                    }
                catch (Exception e)
                    {
                    _AppEngine.TrackError(e, TraceEventType.Error, 3, String.Format("{0} - Dispose: {1}.", CONST_ClassName, e.Message), true);
                    }

                // Set even after a caught exception, so a failed disposal is not attempted again.
                disposedValue = true;
                }
            }
        #endregion

        #region Public Methods
        /// <summary>
        /// Runs the full cleanup path and then tells the runtime that no finalizer call is needed
        /// for this object.
        /// </summary>
        public void Dispose()
            {
            Dispose(true);

            GC.SuppressFinalize(this);
            }
        #endregion
    }
}
