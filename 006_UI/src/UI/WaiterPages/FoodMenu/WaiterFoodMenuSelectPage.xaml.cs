/*
 * Page for choosing food menu items, built around a view model that receives both the page and the
 * app engine. The constructor loads the XAML, sets the view model as binding context and fills the
 * list from the engine's runtime side-dish data. Each appearance refreshes the view model, and the
 * hardware back button is handed to the view model's back command.
 */
using System.Threading.Tasks;
using GARVETRA.AppEngine;
using GARVETRA.UI.WaiterViewModels.FoodMenu;
using Syncfusion.XForms.PopupLayout;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.WaiterPages.FoodMenu
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  [XamlFilePath("UI\\WaiterPages\\FoodMenu\\WaiterFoodMenuSelectPage.xaml")]
  public partial class WaiterFoodMenuSelectPage : ContentPage, System.IDisposable
  {
    private const string CONST_ClassName = "WaiterFoodMenuSelectPage";
    private WaiterFoodMenuSelectViewModel _WaiterFoodMenuSelectViewModel;
    private AppEngine.AppEngine _AppEngine;
    private bool disposedValue;

    public WaiterFoodMenuSelectPage(AppEngine.AppEngine u_AppEngine)
    {
      try
      {
        // This must run first so that fro_SfListVieweMenuItems exists before its ItemsSource is
        // assigned.
        this.InitializeComponent();
        this._AppEngine = u_AppEngine;
        // The view model gets a reference to this page as well as to the engine.
        this._WaiterFoodMenuSelectViewModel = new WaiterFoodMenuSelectViewModel(this, this._AppEngine);
        this.BindingContext = this._WaiterFoodMenuSelectViewModel;
        // The list displays the collection held in the engine's runtime data.
        this.fro_SfListVieweMenuItems.ItemsSource = this._AppEngine.RunTimeData.MenuCategoriesFeatures.StockCard_Selected_SideDishList;
      }
      catch (System.Exception ex)
      {
        // Errors are reported through the engine and not rethrown, so the page can still be
        // created with only part of its setup done.
        this._AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 3, string.Format("{0} - Constructor: {1}.", CONST_ClassName, ex.Message), true, null);
      }
    }

    protected override void OnAppearing()
    {
      base.OnAppearing();
      try
      {
        // Runs on every appearance, so the UI is refreshed again when the user returns to this
        // page.
        this._WaiterFoodMenuSelectViewModel.RefreshUI();
      }
      catch (System.Exception ex)
      {
        this._AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 3, string.Format("{0} - OnAppearing: {1}.", CONST_ClassName, ex.Message), true, null);
      }
    }

    protected override void OnDisappearing() => base.OnDisappearing();

    protected override bool OnBackButtonPressed()
    {
      // The back command is queued on the main thread, so it runs after this override has already
      // returned.
      Device.BeginInvokeOnMainThread(new System.Action(async () =>
      {
        await Task.Delay(0);
        this._WaiterFoodMenuSelectViewModel.BackCommand.Execute(null);
      }));
      // Returning true marks the press as handled and stops the default pop, so navigation is left
      // to BackCommand.
      return true;
    }

    protected virtual void Dispose(bool disposing)
    {
      // No resources are released here; the flag only makes later calls do nothing.
      if (!this.disposedValue)
      {
        this.disposedValue = true;
      }
    }

    public void Dispose()
    {
      this.Dispose(true);
      // SuppressFinalize tells the garbage collector that no finalizer needs to run for this
      // object.
      System.GC.SuppressFinalize(this);
    }
  }
}
