/*
 * Hosts the customer food menu: a carousel of menu categories, filled from the shared RunTimeData
 * category list, with a view model as binding context. The AppEngine constructor subscribes the
 * page to data change and user action events. Each event either updates the carousel at once or
 * sets a flag so that OnAppearing reloads the items source the next time the page is shown.
 * Category selection runs both ways: user actions move the carousel to RunTimeData's selected
 * category, and changing the carousel item stores the new category back through SetCategory.
 * Dispose detaches both handlers and disposes the view model.
 */
using GARVETRA.AppEngine;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;
using static GARVETRA.AppEngine.AppNavigation;
using static GARVETRA.AppEngine.RunTimeData;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static GARVETRA.AppEngine.RunTimeData.cls_DataChangesEventArgs;

namespace GARVETRA.UI.CustomerPages.FoodMenu
{
    /// <summary>
    /// Menu Page - Customer
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerFoodMenuPage : ContentPage, IDisposable
    {

        /// <summary>
        /// Prefix used in every error message this page passes to TrackError.
        /// </summary>
        private const string CONST_ClassName = "WaiterCategoryMenuPage";

        // Private ViewModels
        private GARVETRA.UI.CustomerViewModels.FoodMenu.CustomerFoodMenuViewModel _CustomerFoodMenuViewModel = null;
        private AppEngine.AppEngine _AppEngine = null;

        /// <summary>
        /// Set by bill changes and carousel refresh events so that OnAppearing reassigns the items
        /// source. It is cleared there after the reload, and also by a LoadStockCard change.
        /// </summary>
        private bool OnAppearing_RequiredRefreshItems = false;
        /// <summary>
        /// False until the first OnAppearing completes; it is set in that method's finally block,
        /// so it becomes true even if the call fails. It gates how the carousel is positioned on
        /// iOS.
        /// </summary>
        private bool lc_WasShown;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="u_AppEngine"></param>
        public CustomerFoodMenuPage(AppEngine.AppEngine u_AppEngine)
        {
            // InitializeComponent has to run first, because the LoadStockCard call at the end
            // reads fro_CarouselView_Categories.
            try
            {
                // Inicialize page component
                InitializeComponent();
                // Save AppEngine
                _AppEngine = u_AppEngine ;
                // Inicialize ViewModels
                _CustomerFoodMenuViewModel = new GARVETRA.UI.CustomerViewModels.FoodMenu.CustomerFoodMenuViewModel(this, _AppEngine);
                // Set binding context
                BindingContext = _CustomerFoodMenuViewModel;

                // Subscribe to DataChange event
                _AppEngine.RunTimeData.DataChanges += eh_DataChanges;
                _AppEngine.GARVETRANavigation.UserAction += eh_UserActions;
                // Calling the handler directly with LoadStockCard fills the carousel from the
                // current category list without waiting for a real event.
                eh_DataChanges(new cls_DataChangesEventArgs(enm_DataChangeEvidence.LoadStockCard));
            }
            catch (Exception Excep)
            {
                _AppEngine.TrackError(Excep, TraceEventType.Error, 3, $"{CONST_ClassName} - Constructor: {Excep.Message}.", true);
            }
        }

        /// <summary>
        /// The checks are separate, but an event carries one evidence value, so at most one branch
        /// acts per call.
        /// </summary>
        private void eh_DataChanges(cls_DataChangesEventArgs DataChangesEventArgs)
        {
            try
            {
                if (DataChangesEventArgs.DataChangeEvidence == enm_DataChangeEvidence.LoadStockCard)
                {
                    // The items source assignment is posted to the main thread, while the flag
                    // below is cleared at once, before the posted assignment has run.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // Notify Update
                        fro_CarouselView_Categories.ItemsSource = _AppEngine.RunTimeData.MenuCategoriesFeatures.Items;
                        await Task.Delay(0);
                    }
                    );
                    OnAppearing_RequiredRefreshItems = false;
                }

                // Bill selection and bill value changes only mark the items for reload; the reload
                // itself happens in OnAppearing.
                if (DataChangesEventArgs.DataChangeEvidence == enm_DataChangeEvidence.ActiveBillOpenSelected |
                    DataChangesEventArgs.DataChangeEvidence == enm_DataChangeEvidence.ActiveBillOpenChangeValues)
                {
                    OnAppearing_RequiredRefreshItems = true;
                }

                if (DataChangesEventArgs.DataChangeEvidence == enm_DataChangeEvidence.Refresh_eMenuCategories)
                {
                    // Unlike the flagged cases, this refreshes every stock card in every category
                    // right away.
                    Refresh_AllCategories();
                }

                if (DataChangesEventArgs.DataChangeEvidence == enm_DataChangeEvidence.Refresh_eMenuCarouselView)
                {
                    OnAppearing_RequiredRefreshItems = true;
                }

            }
            catch (Exception Excep)
            {
                _AppEngine.TrackError(Excep, TraceEventType.Error, 3, $"{CONST_ClassName} - eh_DataChanges: {Excep.Message}.", true);
            }
        }

        private void eh_UserActions(cls_UserActionEventArgs u_UserActionEventArgs)
        {
            try
            {
                // Only SelectMenuCategories is handled; all other user actions are ignored.
                if (u_UserActionEventArgs.UserAction == cls_UserActionEventArgs.enm_UserAction.SelectMenuCategories)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // CurrentItem changed FORCE CurrentItemChanged
                        int Pos = _AppEngine.RunTimeData.MenuCategoriesFeatures.Items.IndexOf(_AppEngine.RunTimeData.MenuCategoriesFeatures.SelectedCategory);
                        // IndexOf returns -1 when the selected category is not in the list, and
                        // the carousel then stays where it is.
                        if (Pos >= 0)
                        {
                            // Animation is turned off so the carousel jumps straight to the
                            // category. Android moves it by CurrentItem, and iOS by Position only
                            // after the page has been shown once; on other platforms it does not
                            // move.
                            fro_CarouselView_Categories.IsScrollAnimated = false;
                            if (Device.RuntimePlatform == "Android")
                            {
                                fro_CarouselView_Categories.CurrentItem = _AppEngine.RunTimeData.MenuCategoriesFeatures.Items[Pos];
                            }
                            else if (Device.RuntimePlatform == "iOS" & lc_WasShown == true)
                            {
                                fro_CarouselView_Categories.Position = Pos;
                            }
                        }
                        await Task.Delay(0);
                    }
                    );
                }
            }
            catch (Exception Excep)
            {
                _AppEngine.TrackError(Excep, TraceEventType.Error, 3, $"{CONST_ClassName} - eh_UserActions: {Excep.Message}.", true);
            }
        }

        private void Refresh_AllCategories()
        {
            try
            {
                // The foreach casts every element of the items source to cls_MenuCategory. Null
                // entries are skipped, and each remaining category's stock cards get RefreshUI.
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Refresh all items for Bills in View
                    foreach (cls_MenuCategory Category in fro_CarouselView_Categories.ItemsSource)
                    {
                        if (Category != null)
                        {
                            foreach (var StockCard in Category.Items)
                            {
                                StockCard.RefreshUI();
                            }
                        }
                    }
                }
                );
            }
            catch (Exception Excep)
            {
                _AppEngine.TrackError(Excep, TraceEventType.Error, 3, $"{CONST_ClassName} - Refresh_AllCategories: {Excep.Message}.", true);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // iOS has to be resetted with index: 0. otherwised after waiter menu it doesnt display the first category
                if (lc_WasShown == false & Device.RuntimePlatform == "iOS")
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                            // The reset runs only when the carousel is not already on the selected
                            // category. For example, with the selected category at index 3,
                            // Position goes to 0 and then to 3.
                            if (fro_CarouselView_Categories.CurrentItem != _AppEngine.RunTimeData.MenuCategoriesFeatures.SelectedCategory)
                            {
                                fro_CarouselView_Categories.Position = 0;

                                // Scroll to the loaded category
                                int Pos = _AppEngine.RunTimeData.MenuCategoriesFeatures.Items.IndexOf(_AppEngine.RunTimeData.MenuCategoriesFeatures.SelectedCategory);
                                if (Pos >= 0)
                                {
                                    fro_CarouselView_Categories.Position = Pos;
                                }
                            }

                            await Task.Delay(1);
                        }
                        catch (Exception Excep)
                        {
                            _AppEngine.TrackError(Excep, TraceEventType.Error, 3, $"{CONST_ClassName} - OnAppearing: {Excep.Message}.", true);
                        }
                    }
                    );
                }

                // Ensure it has the current items source
                if (OnAppearing_RequiredRefreshItems == true)
                {
                    fro_CarouselView_Categories.ItemsSource = _AppEngine.RunTimeData.MenuCategoriesFeatures.Items;

                    //Bug #1307, forced RefreshUI because ItemsSource does not work after refresh inventory
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // Refresh all items for Bills in View
                        var Category = (cls_MenuCategory)fro_CarouselView_Categories.CurrentItem;
                        // Only the stock cards of the category currently shown are refreshed, not
                        // every category as in Refresh_AllCategories.
                        if (Category != null)
                        {
                            foreach (var StockCard in Category.Items)
                            {
                                StockCard.RefreshUI();
                            }
                        }
                    }
                    );

                    // Cleared so that later appearances skip the reload until another event sets
                    // the flag again.
                    OnAppearing_RequiredRefreshItems = false;
                }

                // This will initiate CarouselView_Categories.CurrentItemChanged the first time the page is opened
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // Scroll to the loaded category
                    int Pos = _AppEngine.RunTimeData.MenuCategoriesFeatures.Items.IndexOf(_AppEngine.RunTimeData.MenuCategoriesFeatures.SelectedCategory);
                    // Uses the same rule as eh_UserActions: Android sets CurrentItem, iOS sets
                    // Position only when lc_WasShown is true, and a category missing from the list
                    // (index -1) leaves the carousel alone.
                    if (Pos >= 0)
                    {
                        fro_CarouselView_Categories.IsScrollAnimated = false;
                        if (Device.RuntimePlatform == "Android")
                        {
                            fro_CarouselView_Categories.CurrentItem = _AppEngine.RunTimeData.MenuCategoriesFeatures.Items[Pos];
                        }
                        else if (Device.RuntimePlatform == "iOS" & lc_WasShown == true)
                        {
                            fro_CarouselView_Categories.Position = Pos;
                        }
                    }
                    await Task.Delay(0);
                }
                );
                // The view model is refreshed on every appearance, whether or not the items were
                // reloaded.
                _CustomerFoodMenuViewModel.RefreshUI();
            }
            catch (Exception Excep)
            {
                _AppEngine.TrackError(Excep, TraceEventType.Error, 3, $"{CONST_ClassName} - OnAppearing: {Excep.Message}.", true);
            }
            finally
            {
                lc_WasShown = true;
            }
        }

        /// <summary>
        /// Keeps RunTimeData in step with the carousel when the shown category changes, then
        /// refreshes the view model and the shown category's stock cards.
        /// </summary>
        private void fro_CarouselView_Categories_CurrentItemChanged(object sender, CurrentItemChangedEventArgs e)
        {
            try
            {
                // Neither SetCategory nor any refresh runs for this first selection.
                if (e.PreviousItem == null)
                {
                    return; //e.CurrentItem at Page_First_Appering
                }

                //Save cls_MenuCategory
                if (e.CurrentItem is cls_MenuCategory)
                {
                    // Moves made in code by eh_UserActions or OnAppearing also raise this event,
                    // so SetCategory can receive the category that is already selected. A current
                    // item of another type is not saved, but the refreshes below still run.
                    _AppEngine.RunTimeData.MenuCategoriesFeatures.SetCategory(e.CurrentItem as cls_MenuCategory);
                }

                _CustomerFoodMenuViewModel.RefreshUI();

                // Refresh all items for Bills in View
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Refresh all items for Bills in View
                    var Category = (cls_MenuCategory)fro_CarouselView_Categories.CurrentItem;
                    if (Category != null)
                    {
                        foreach (var StockCard in Category.Items)
                        {
                            StockCard.RefreshUI();
                        }
                    }
                }
                );

            }
            catch (Exception Excep)
            {
                _AppEngine.TrackError(Excep, TraceEventType.Error, 3, $"{CONST_ClassName} - fro_CarouselView_Categories_CurrentItemChanged: {Excep.Message}.", true);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            try
            {
                // only to memorize that all menu was selected before
                if (_AppEngine.GARVETRANavigation.PreviousPage != enm_GARVETRA_TabbedPageNumbers.Waiter_eMenu)
                {
                    _AppEngine.GARVETRANavigation.PreviousPage = enm_GARVETRA_TabbedPageNumbers.Waiter_eMenu;
                }
            }
            catch (Exception)
            {
                // Do not use TrackError here - on logout this might produce a crash
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true below stops the platform's default back handling; navigation is left
            // to the view model's GoBack, which is posted to the main thread.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await _CustomerFoodMenuViewModel.GoBack();
            }
            );
            return true;
        }


        #region IDisposable Support

        private bool disposedValue = false; // To detect redundant calls

        /// <summary>
        /// Runs only once: disposedValue is set even when unsubscribing throws, so a second call
        /// does nothing. The view model is disposed only when disposing is true, but the event
        /// handlers are detached in both cases.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                try
                {
                    if (disposing)
                    {
                        // Release objects
                        _CustomerFoodMenuViewModel.Dispose();
                    }
                    // Detaching removes the AppEngine's references to this page's handlers, so
                    // later events no longer reach a disposed page.
                    _AppEngine.RunTimeData.DataChanges -= eh_DataChanges;
                    _AppEngine.GARVETRANavigation.UserAction -= eh_UserActions;
                }
                catch (Exception Excep)
                {
                    _AppEngine.TrackError(Excep, TraceEventType.Error, 3, $"{CONST_ClassName} - Dispose: {Excep.Message}.", true);
                }

                disposedValue = true;
            }
        }

        /// <summary>
        /// Disposes managed resources through Dispose(true), then tells the garbage collector not
        /// to run a finalizer for this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

    }
}
