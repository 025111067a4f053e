/*
 * Hosts the waiter's screen for bill item order text. The constructor builds a
 * BillItemOrderTextViewModel from this page and the shared AppEngine and makes it the binding
 * context, so the view model drives the page. The hardware back button is passed on to the view
 * model's BackCommand, and opening the new-text popup moves keyboard focus into its entry field.
 * Errors in construction and in the popup handler are reported through the AppEngine's TrackError.
 */
namespace GARVETRA.UI.WaiterPages.Bill
{
    using GARVETRA.UI.WaiterViewModels.Bill;
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Reflection;
    using System.Threading.Tasks;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BillItemOrderTextPage : ContentPage, IDisposable
    {
        #region Constances

        private const string CONST_ClassName = @"BillItemOrderTextPage";

        #endregion Constances

        #region Variables

        BillItemOrderTextViewModel _BillItemOrderTextViewModel;
        GARVETRA.AppEngine.AppEngine _AppEngine;

        #endregion Variables

        #region Constructor

        public BillItemOrderTextPage(GARVETRA.AppEngine.AppEngine u_AppEngine)
        {
            try
            {
                InitializeComponent();
                _AppEngine = u_AppEngine;
                // Created after InitializeComponent, so the XAML elements already exist when the
                // view model receives the page.
                _BillItemOrderTextViewModel = new BillItemOrderTextViewModel(this, _AppEngine);
                this.BindingContext = _BillItemOrderTextViewModel;
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - Constructor: {1}.", new object[] { CONST_ClassName, ex.Message }), true);
            }
        }

        #endregion Constructor

        #region Methods

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true stops the platform's default back navigation. The view model's
            // BackCommand runs later on the main thread and decides what happens.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Task.Delay(0);
                _BillItemOrderTextViewModel.BackCommand.Execute(null);
            });
            return true;
        }

        #endregion Methods

        #region Private Methods

        private void fro_Popup_OrderPage_NewText_Opened(object sender, EventArgs e)
        {
            try
            {
                // Reflection reaches the popup's platform object and then its content template
                // Grid, where the entry is looked up by name. If either member is missing, the
                // exception that follows is caught and logged below.
                var NativeObject = fro_Popup_OrderPage_NewText.GetType().GetRuntimeProperties().FirstOrDefault(x => x.Name.Equals("NativeObject")).GetValue(fro_Popup_OrderPage_NewText);
                Grid NativeObjectView = NativeObject.GetType().GetRuntimeFields().FirstOrDefault(x => x.Name.Equals("formsPopupViewContentTemplate")).GetValue(NativeObject) as Grid;
                NativeObjectView.FindByName<Entry>("fro_Entry_NewSpecification")?.Focus();
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, "fro_Popup_OrderPage_NewText_Opened - " + ex.Message + ".", true);
                Console.WriteLine(ex.Message);
            }
        }

        #endregion Private Methods

        #region Disposing

        /// <summary>
        /// Only records that disposal ran, so calls after the first do nothing further. No
        /// resources are released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool disposedValue = false;

        #endregion Disposing
    }
}
