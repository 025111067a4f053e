/*
 * Connects the waiter food menu page to the AppEngine runtime data. The constructor creates the
 * view model as BindingContext, subscribes to navigation user actions and shows the first menu
 * category's items. Category selections and search text then switch the grid's ItemsSource between
 * a category's items and full-text search results, and the view model is told to refresh its
 * category properties. Each handler reports errors through TrackError instead of throwing them.
 * Dispose releases the view model and unsubscribes from navigation events, which stops the page
 * from receiving further user actions.
 */
namespace GARVETRA.UI.WaiterPages.FoodMenu
{
    using System;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Threading.Tasks;
    using Xamarin.Forms;
    using AppEngine;
    using AppEngine.AppEngineClasses.RunTimeDataClasses;
    using static AppEngine.AppNavigation;
    using Syncfusion.XForms.PopupLayout;
    using UI.WaiterViewModels.FoodMenu;


    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class WaiterFoodMenuPage : ContentPage, IDisposable
    {
        private const string CONST_ClassName = "WaiterFoodMenuPage";
        private WaiterFoodMenuViewModel _WaiterFoodMenuViewModel;
        private AppEngine _AppEngine;
        private bool disposedValue = false;

        public WaiterFoodMenuPage(AppEngine u_AppEngine)
        {
            try
            {
                InitializeComponent();

                _AppEngine = u_AppEngine;
                _WaiterFoodMenuViewModel = new WaiterFoodMenuViewModel(this, _AppEngine);
                BindingContext = _WaiterFoodMenuViewModel;

                _AppEngine.GARVETRANavigation.UserAction += eh_UserActions;

                // Starts on category index 0. An empty category list throws here, and the catch
                // reports it, leaving the grid without items.
                fro_CollectionView_StockCards.ItemsSource = _AppEngine.RunTimeData.MenuCategoriesFeatures.Items[0].Items;

            }
            catch (Exception e)
            {
                _AppEngine.TrackError(e, TraceEventType.Error, 3, string.Format("{0} - Constructor: {1}.", CONST_ClassName, e.Message), true);
            }
        }

        private void eh_UserActions(cls_UserActionEventArgs u_UserActionEventArgs)
        {
            try
            {
                // Only SelectMenuCategories is handled; other user actions are ignored.
                if (u_UserActionEventArgs.UserAction == cls_UserActionEventArgs.enm_UserAction.SelectMenuCategories)
                {
                    // The work is posted to the main thread, so the surrounding try/catch does not
                    // cover exceptions thrown inside the lambda.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // IndexOf returns -1 when SelectedCategory is not in Items, for example
                        // when it is null or a stale object. In that case the grid keeps its
                        // current source.
                        int t_SelectedCategorieIndex = _AppEngine.RunTimeData.MenuCategoriesFeatures.Items.IndexOf(_AppEngine.RunTimeData.MenuCategoriesFeatures.SelectedCategory);
                        if (t_SelectedCategorieIndex >= 0)
                        {
                            fro_CollectionView_StockCards.ItemsSource = _AppEngine.RunTimeData.MenuCategoriesFeatures.Items[t_SelectedCategorieIndex].Items;
                            // Raises change notifications so the toolbar's category name, colour
                            // ellipse and its visibility re-read the new selection.
                            _WaiterFoodMenuViewModel.OnPropertyChanged("ActiveCategoryName");
                            _WaiterFoodMenuViewModel.OnPropertyChanged("ActiveCategoryColor");
                            _WaiterFoodMenuViewModel.OnPropertyChanged("Enable_CategoryBrush");
                        }

                        await Task.Delay(0);
                    });
                }
            }
            catch (Exception e)
            {
                _AppEngine.TrackError(e, TraceEventType.Error, 3, string.Format("{0} - eh_UserActions: {1}.", CONST_ClassName, e.Message), true);
            }
        }

        private void fro_SearchBar_StockCards_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Full-text search starts at three characters: typing "sou" builds a fresh
                // collection, GetStockCards_FullText fills it, and the grid shows it.
                if (e.NewTextValue.Length >= 3)
                {
                    ObservableCollection<cls_StockCard> t_StockCards = new ObservableCollection<cls_StockCard>();
                    _AppEngine.RunTimeData.MenuCategoriesFeatures.GetStockCards_FullText(e.NewTextValue, ref t_StockCards);
                    fro_CollectionView_StockCards.ItemsSource = t_StockCards;
                }

                // Two characters or fewer, including clearing the bar, restore the selected
                // category's items. The two length checks never both apply.
                if (e.NewTextValue.Length <= 2)
                {
                    int t_SelectedCategorieIndex = _AppEngine.RunTimeData.MenuCategoriesFeatures.Items.IndexOf(_AppEngine.RunTimeData.MenuCategoriesFeatures.SelectedCategory);
                    if (t_SelectedCategorieIndex >= 0)
                    {
                        fro_CollectionView_StockCards.ItemsSource = _AppEngine.RunTimeData.MenuCategoriesFeatures.Items[t_SelectedCategorieIndex].Items;
                    }
                }
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - fro_SearchBar_StockCards_TextChanged: {1}.", CONST_ClassName, ex.Message), true);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            try
            {
                _WaiterFoodMenuViewModel.RefreshUI();
            }
            catch (Exception e)
            {
                _AppEngine.TrackError(e, TraceEventType.Error, 3, string.Format("{0} - OnAppearing: {1}.", CONST_ClassName, e.Message), true);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            try
            {
                // Records this page as PreviousPage when leaving it; the comparison skips a
                // redundant assignment.
                if (_AppEngine.GARVETRANavigation.PreviousPage != enm_GARVETRA_TabbedPageNumbers.Waiter_eMenu)
                {
                    _AppEngine.GARVETRANavigation.PreviousPage = enm_GARVETRA_TabbedPageNumbers.Waiter_eMenu;
                }
            }
            catch (Exception)
            { 
                
            }            
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the hardware back press. Navigation is left to the view
            // model's GoBack, which runs asynchronously on the main thread.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await _WaiterFoodMenuViewModel.GoBack();
            });

            return true;
        }

        protected virtual void Dispose(bool disposing)
        {
            // disposedValue makes repeated Dispose calls do nothing.
            if (!disposedValue)
            {
                try
                {
                    if (disposing)
                    {
                        _WaiterFoodMenuViewModel.Dispose();
                        fro_Popup_Items_LongPress = null;
                    }

                    // Unsubscribing happens even when disposing is false, so the navigation event
                    // stops calling eh_UserActions on this page.
                    _AppEngine.GARVETRANavigation.UserAction -= eh_UserActions;
                    
                }
                catch (Exception e)
                {
                    _AppEngine.TrackError(e, TraceEventType.Error, 3, string.Format("{0} - Dispose: {1}.", CONST_ClassName, e.Message), true);
                }

                // Set even when cleanup threw, so a failed dispose is not attempted again.
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
