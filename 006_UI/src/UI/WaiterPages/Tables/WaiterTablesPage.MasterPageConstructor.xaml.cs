/*
 * Sets up the waiter tables page: loads its XAML, binds a view model built from the root page,
 * then registers the platform NFC manager and starts NFC listening.
 */
using GARVETRA.UI.RootApp;
using GARVETRA.WORKERS;
using Plugin.NFC;
using Syncfusion.XForms.ListView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CT = System.Threading.CancellationToken;

namespace GARVETRA.UI.WaiterPages.Tables;

[XamlFilePath("UI\\WaiterPages\\Tables\\WaiterTablesPage.xaml")]
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class WaiterTablesPage : ContentPage, System.IDisposable
{
    #region CONSTRUCTORS
    public WaiterTablesPage(MasterPage root)
    {
        InitializeComponent();
        BindingContext = new WaiterTablesPageVM(root);
            
        // The NFC manager is resolved from DependencyService and made the default before CrossNFC
        // is initialized and starts listening.
        NfcManager nm = DependencyService.Get<NfcManager>();
        NfcManager.Default = nm;
        CrossNFC.Init();
        CrossNFC.Current.StartListening();
    }
    #endregion
}
