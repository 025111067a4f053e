/*
 * A Xamarin.Forms waiter page that searches stock cards by typed text and lists the matches,
 * backed by a view model it creates with the shared app engine. The constructor makes that view
 * model the binding context. Each text change queries the engine's run-time menu data and swaps
 * the list's items source. Appearing focuses the search bar through the view model, the back
 * button is routed to the view model's back command, and Dispose releases the view model once.
 */
using GARVETRA.AppEngine;
using GARVETRA.Controls.Zalvono_ListView;
using GARVETRA.UI.WaiterViewModels.FoodMenu;
using Syncfusion.XForms.PopupLayout;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.WaiterPages.FoodMenu;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class WaiterFoodMenuSearchPage : ContentPage, IDisposable
{

	//==========================================================================================
	// CONSTANT
	//==========================================================================================
	const string CONST_ClassName = "WaiterFoodMenuSearchPage";
	//==========================================================================================
	// VARIABLES 
	//==========================================================================================
	
	#region "MEMBER VARIABLES"

	WaiterFoodMenuSearchViewModel _WaiterFoodMenuSearchViewModel;
	AppEngine.AppEngine _AppEngine;
	
	#region "IDisposable Support"
	private bool disposedValue; // To detect redundant calls
	#endregion "IDisposable Support"

	#endregion "MEMBER VARIABLES"

	//==========================================================================================
	// INITIALIZE
	//==========================================================================================
	#region "XAMLFORMS Initialize"
	public WaiterFoodMenuSearchPage(AppEngine.AppEngine u_AppEngine)
	{
		try
		{
			//'Inits
			InitializeComponent();

			//'AppEngine
			_AppEngine = u_AppEngine;

			//'Model
			_WaiterFoodMenuSearchViewModel = new WaiterFoodMenuSearchViewModel(this, _AppEngine);
			// XAML bindings on this page resolve against the view model from here on.
			BindingContext = _WaiterFoodMenuSearchViewModel;

		}
		catch (Exception ex)
		{
			_AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - Constructor: {ex.Message}.");
		}
	}
	#endregion "XAMLFORMS Initialize"

	//==========================================================================================
	// FRONT
	//==========================================================================================

	#region "PAGE LIFECYCLE EVENTS"

	#endregion

	#region "FRONT CONTROL EVENTS"

	void fro_WaiterFoodMenuSearchBar_TextChanged(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
	{
		try
		{
			// A search needs at least two characters: "ch" runs a query, while "c" or an empty box
			// falls to the next check and clears the list.
			if (e.NewTextValue.Length >= 2)
			{
				ObservableCollection<GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses.cls_StockCard> u_ListofStockCardItem = new();
				// The fresh collection goes in by ref, and the list is given whatever collection
				// the reference holds afterwards, so each keystroke shows a new collection.
				_AppEngine.RunTimeData.MenuCategoriesFeatures.GetStockCards_FullText(e.NewTextValue, ref u_ListofStockCardItem);
				this.fro_Zalvono_ListView.ItemsSource = u_ListofStockCardItem;
			}
			if (e.NewTextValue.Length <= 1)
			{
				this.fro_Zalvono_ListView.ItemsSource = null;
			}
		}
		catch (Exception ex)
		{
			_AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - fro_WaiterFoodMenuSearchBar_TextChanged: {ex.Message}.", true);
		}
	}

	protected override void OnAppearing()
	{
		base.OnAppearing();
		try
		{
			//'Controls
			_WaiterFoodMenuSearchViewModel.z_Focus_SearchBar();
		}
		catch (Exception ex)
		{
			_AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - OnAppearing: {ex.Message}.");
		}
	}
    protected override void OnDisappearing()
    {
       
        base.OnDisappearing();
    }
    /// <summary>
    /// Focuses through the view model and also on the control directly; any exception here is
    /// swallowed without tracking.
    /// </summary>
    public void FocusSearchBar()
	{
		try
		{
			_WaiterFoodMenuSearchViewModel.z_Focus_SearchBar();
			fro_WaiterFoodMenuSearchBar.Focus();
		}
		catch (Exception)
		{ }
	}
	/// <summary>
	/// Returning true stops the platform's own back navigation, so leaving the page is left to the
	/// view model's back command.
	/// </summary>
	protected override bool OnBackButtonPressed()
	{
		// The command is queued on the main thread, so it runs after this handler has returned.
		Device.BeginInvokeOnMainThread(async () =>
		{
			await System.Threading.Tasks.Task.Delay(millisecondsDelay: 0); // Not working without this 
			_WaiterFoodMenuSearchViewModel.BackCommand.Execute(null);
		});
		return true; //'Always Cancel
	}
	#endregion

	#region "IDisposable Support"
	// This code added to correctly implement the disposable pattern.
	protected virtual void Dispose(bool disposing)
	{

		// The flag makes repeat calls no-ops, and it is set even when cleanup throws, so a failed
		// cleanup is not retried.
		if (!disposedValue)
		{
			try
			{
				if (disposing)
				{
					_WaiterFoodMenuSearchViewModel.Dispose();

					fro_Popup_Items_LongPress = null;

				}
			}
			catch (Exception ex)
			{
				_AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - Dispose: {ex.Message}.");
			}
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
}
