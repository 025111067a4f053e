/*
 * Constructors bind the page to its view model and, when given a menu, load it into the view
 * model; a given table is kept in a field. On appearing, the page styles the status and action
 * bars. After a one-second delay it checks the employee, table and menu, and when they pass it
 * opens the section page modally and records the chosen table and menu in the session. On
 * disappearing, it clears the food caches, disposes and drops the view model and empties the table
 * spinner, so the view model is unusable after that.
 */
namespace GARVETRA.UI.CustomerPages.FoodMenu
{
    using GARVETRA.UI.Services;
    using GARVETRA.UI.Services.Logging;
    using GARVETRA.UI.Services.UI;
    using GARVETRA.UI.Services.Web;
    using GARVETRA.UI.ViewModel.ActionBar;
    using System;
    using WebServiceConnector.FensaviaCloudServices.CloudServices.DataAccess;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    /// <summary>
    /// Page for showing foods for a specific section.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerFoodMenuSelectPage : ContentPage, IDisposable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomerFoodMenuSelectPage"/> class.
        /// </summary>
        public CustomerFoodMenuSelectPage()
        {
            this.InitializeComponent();
            this.BindingContext = this.viewModel;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomerFoodMenuSelectPage"/> class.
        /// </summary>
        /// <param name="menu">The selected menu.</param>
        public CustomerFoodMenuSelectPage(CloudFoodMenu menu)
        {
            this.InitializeComponent();
            this.BindingContext = this.viewModel;
            this.viewModel.Initialize(menu);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomerFoodMenuSelectPage"/> class.
        /// </summary>
        /// <param name="table">Selected table.</param>
        /// <param name="menu">Selected menu.</param>
        public CustomerFoodMenuSelectPage(CloudSellingTable table, CloudFoodMenu menu)
        {
            // Stored before InitializeComponent and never handed to the view model; only
            // OnAppearing reads it.
            this.table = table;
            this.InitializeComponent();
            this.BindingContext = this.viewModel;
            this.viewModel.Initialize(menu);
        }

        /// <summary>
        /// Called whenever the page will be visible.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            ApplicationStyle.ChangeStatusBarColor(this, ApplicationStyle.GarvetraYellow);
            MyActionBar.Initialize("GARÇOM: SELECIONE A MESA", 0, 1, null);
            Caller.InvokeDelayed(async delegate {
                FirmEmployee employee = Session.CurrentLoggedEmployee;
                // When a table was passed in, the assigned-table query is skipped; otherwise the
                // employee's assigned table must equal the session's current table. The employee
                // and the selected menu must both be non-null.
                if ((this.table is not null || await OpenTableQuery.QueryAssignedTableForEmployeeAsync(employee) == Session.CurrentLoggedTable)
                && employee is not null && this.viewModel.SelectedMenu is not null)
                {
                    // Both values are read before the modal push, since OnDisappearing may run
                    // during the push and set the view model to null.
                    var selectedTable = this.viewModel.SelectedTable;
                    var selectedMenu = this.viewModel.SelectedMenu;
                    await this.Navigation.PushModalAsync(new CustomerFoodSectionSelectPage(this.table, selectedMenu),true);
                    // The session is updated only after the push completes, and the user name and
                    // table address are reset to null.
                    Session.CurrentLoggedTable = selectedTable;
                    Session.CurrentLoggedMenu = selectedMenu;
                    Session.CurrentLoggedUserName = null;
                    Session.CurrentLoggedTableAddress = null;
                }
            }, 1000);
        }

        protected override void OnDisappearing() {
            CacheData.RegisterDataForFoodDetails.Clear();
            CacheData.RegisterDataForFoodList.Clear();
            this.viewModel.Dispose();
            this.viewModel = null;
            this.SpinwheelTableNumber.Items.Clear();
            base.OnDisappearing();
        }
    }
}
