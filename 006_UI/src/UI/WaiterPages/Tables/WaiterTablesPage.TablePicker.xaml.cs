/*
 * Code-behind that passes table choices and permission results to its WaiterTablesPageVM binding
 * context. The constructor hooks Page_Appearing, so on each appearance six permission requests are
 * awaited together and copied into view-model flags. A table combo-box change stores the chosen
 * staging table, and OpenPopup opens a given combo box after a delay.
 */
using GARVETRA.ViewModels.WaiterPageViewModels;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.WaiterPages.Tables;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class WaiterTablesPage : ContentPage, IDisposable
{
    public WaiterTablesPage()
    {
        InitializeComponent();
        // Subscribed once here, so the handler runs on every appearance, not only the first.
        this.Appearing += Page_Appearing;
    }

    public async void OpenPopup(Syncfusion.XForms.ComboBox.SfComboBox picker)
    {
        if (picker != null)
        {
            // This async void method returns to its caller at this await, and the dropdown opens
            // about 400 ms later; a null picker does nothing.
            await Task.Delay(400);
            picker.IsDropDownOpen = true;
        }

    }
    private async void cmb_table_OnValueChange(object sender, Syncfusion.XForms.ComboBox.ValueChangeEventArgs e)
    {
        try
        {
            // A null new value leaves the current selection unchanged.
            if (e.NewValue != null)
            {
                WaiterTablesPageVM ViewModel = (WaiterTablesPageVM)this.BindingContext;
                ViewModel.SelectedSearchedTable = e.NewValue != null ? (Solletia.OBERON.CashRegister.CRM.Dtos.OsStagingTableDto)e.NewValue : new Solletia.OBERON.CashRegister.CRM.Dtos.OsStagingTableDto();
            }
        }
        catch (Exception ex)
        {
            // If the BindingContext is not a WaiterTablesPageVM, or the value is not a staging
            // table DTO, the cast throws and ends here, logged to debug output only.
            System.Diagnostics.Debug.WriteLine($"Error: {ex.Message}");
        }

    }

    private async void Page_Appearing(object sender, EventArgs e)
    {
        // All six tasks are created before any is awaited, and each asks CheckPermissionsHelper
        // for the Vibrate permission.
        Task<PermissionStatus> Basic_ToSales_BillPopup_Permission = CheckPermissionsHelper.RequestAsync<Permissions.Vibrate>();
        Task<PermissionStatus> DigitalMenu_AllTables_btn_Permission = CheckPermissionsHelper.RequestAsync<Permissions.Vibrate>();
        Task<PermissionStatus> DigitalMenu_SearchTable_btn_Permission = CheckPermissionsHelper.RequestAsync<Permissions.Vibrate>();
        Task<PermissionStatus> Waiter_Page = CheckPermissionsHelper.RequestAsync<Permissions.Vibrate>();
        Task<PermissionStatus> generalPage = CheckPermissionsHelper.RequestAsync<Permissions.Vibrate>();
        Task<PermissionStatus> FRO_ReportPage = CheckPermissionsHelper.RequestAsync<Permissions.Vibrate>();

        await  Task.WhenAll(
                            Basic_ToSales_BillPopup_Permission, 
                            DigitalMenu_AllTables_btn_Permission, 
                            DigitalMenu_SearchTable_btn_Permission,
                            Waiter_Page,
                            generalPage,
                            FRO_ReportPage
                            );


        WaiterTablesPageVM viewModel = this.BindingContext as WaiterTablesPageVM;
        // Without the expected view model, the results are dropped.
        if (viewModel == null)
            return;
        // Reading Result does not block because WhenAll has completed every task, and only Granted
        // gives true.
        viewModel.Basic_ToSales_BillPopup_Permission = Basic_ToSales_BillPopup_Permission.Result == PermissionStatus.Granted;
        viewModel.DigitalMenu_AllTables_btn_Permission = DigitalMenu_AllTables_btn_Permission.Result == PermissionStatus.Granted;
        viewModel.DigitalMenu_SearchTable_btn_Permission = DigitalMenu_SearchTable_btn_Permission.Result == PermissionStatus.Granted;
        viewModel.Waiter_Page = Waiter_Page.Result == PermissionStatus.Granted;
        viewModel.General_Page = generalPage.Result == PermissionStatus.Granted;
        viewModel.FRO_ReportPage = FRO_ReportPage.Result == PermissionStatus.Granted;
    }
}
