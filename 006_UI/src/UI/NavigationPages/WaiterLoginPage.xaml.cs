/*
 * Shows the waiter login screen and binds it to a view model that receives both the page and the
 * app engine. The view model is refreshed each time the page appears, and the back button is
 * handled by popping the navigation stack on the main thread.
 */
namespace GARVETRA.UI.NavigationPages
{
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class WaiterLoginPage : Xamarin.Forms.ContentPage
    {
        private const string CONST_ClassName = "WaiterLoginPage";
        private NavigationViewModel.WaiterLoginViewModel _WaiterLoginViewModel;
        private AppEngine.AppEngine _AppEngine;
        public WaiterLoginPage(AppEngine.AppEngine u_AppEngine)
        {
            try
            {
                InitializeComponent();
                // Stored before the view model is built, so the catch block can report a failure
                // of that constructor through the engine.
                _AppEngine = u_AppEngine;
                _WaiterLoginViewModel = new NavigationViewModel.WaiterLoginViewModel(this, u_AppEngine);
                BindingContext = _WaiterLoginViewModel;
            }
            catch (System.Exception e)
            {
                _AppEngine.TrackError(e, System.Diagnostics.TraceEventType.Error, 3, $"{CONST_ClassName} - Constructor: {e.Message}.", true, null);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                _WaiterLoginViewModel.RefreshUI();
            }
            catch (System.Exception e)
            {
                    // Failures here are only written to the console, not tracked through the
                    // engine.
                    System.Console.WriteLine(e.Message);
            }
        }
        protected override bool OnBackButtonPressed()
        {
            Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
            {
                if (Navigation.NavigationStack.Count > 0)
                {
                    await Navigation.PopAsync();
                }
            });

            // True marks the back press as handled, so only the queued pop runs, not the default
            // back navigation.
            return true;
        }
    }
}
