/*
 * Page code-behind that builds its view model with the shared AppEngine and binds to it. It hands
 * the hardware back button to the view model's BackCommand. When the new-specification popup
 * opens, it reaches into the popup's native object by reflection to find and focus its entry.
 * Exceptions from construction and from the popup handler are reported through
 * AppEngine.TrackError rather than rethrown.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GARVETRA.UI.WaiterViewModels.FoodMenu;
using GARVETRA.AppEngine;

namespace GARVETRA.UI.WaiterPages.FoodMenu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WaiterFoodMenuEditSpecificationsPage : ContentPage
    {

        //*********
        //Constants
        //*********
        private const string CONST_ClassName = "WaiterFoodMenuEditSpecificationsPage";


        //******************
        //Referenced Objects
        //******************
        private WaiterFoodMenuEditSpecificationsViewModel _WaiterFoodMenuEditSpecificationsViewModel;
        private AppEngine.AppEngine _AppEngine;








        public WaiterFoodMenuEditSpecificationsPage(GARVETRA.AppEngine.AppEngine u_AppEngine)
        {
            try
            {

                InitializeComponent();
                _AppEngine = u_AppEngine;
                // The view model receives this page and the engine, so _AppEngine is set first.
                _WaiterFoodMenuEditSpecificationsViewModel = new WaiterFoodMenuEditSpecificationsViewModel(this, _AppEngine);
                // XAML bindings on this page resolve against the view model from here on.
                this.BindingContext = _WaiterFoodMenuEditSpecificationsViewModel;

            }
            catch (Exception ex)
            {

                _AppEngine.TrackError(ex, TraceEventType.Error, 3, String.Format("{0} - Constructor: {1}.", CONST_ClassName, ex.Message), true, null);
            }

        }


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
            // The back logic is queued on the main thread, and returning true stops the default
            // back navigation, so leaving the page is left to BackCommand.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Task.Delay(0);

                _WaiterFoodMenuEditSpecificationsViewModel.BackCommand.Execute(null);
            });

            return true;
        }


        private void fro_Popup_NewSpecification_NewText_Opened(object sender, EventArgs e)
        {
            try
            {

                // Reflection reads the "NativeObject" property by name; if no such property
                // exists, FirstOrDefault yields null and the call throws into the catch below.
                var fro_Object = fro_Popup_NewSpecification_NewText.GetType().GetRuntimeProperties()
                                                            .FirstOrDefault(x => x.Name.Equals("NativeObject")).GetValue(fro_Popup_NewSpecification_NewText);

                // The "as" cast leaves the template null when the field holds something other than
                // a Grid.
                Grid fro_FormsPopupViewContentTemplate = fro_Object.GetType().GetRuntimeFields().FirstOrDefault(x => x.Name.Equals("formsPopupViewContentTemplate")).GetValue(fro_Object) as Grid;

                Entry fro_Selected_Entry_NewText = fro_FormsPopupViewContentTemplate.FindByName<Entry>("fro_Entry_NewSpecification");


                // The null-conditional call skips focusing when no entry named
                // fro_Entry_NewSpecification is found.
                fro_Selected_Entry_NewText?.Focus();

            }catch(Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, "fro_Popup_OrderPage_NewText_Opened - " + ex.Message + ".", true, null);
                Console.WriteLine(ex.Message);


            }

        }
    }
}
