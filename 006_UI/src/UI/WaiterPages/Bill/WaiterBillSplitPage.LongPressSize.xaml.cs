/*
 * Holds two size values for the bill-split page, both starting at zero, and a constructor that
 * loads the page's XAML and logs any failure instead of throwing it.
 */
using System;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Syncfusion.XForms.BadgeView;
using Syncfusion.ListView.XForms;

using GARVETRA.Helpers.Log;
using GARVETRA.Helpers.Color;
using GARVETRA.GlobalResource;
using GARVETRA.Helpers.Netzwork;
using GARVETRA.Helpers.Multilanguage;
using GARVETRA.Helpers.DependencyServices.StateInterfaces;
using GARVETRA.Helpers.CustomPopups.ToastMessage;
using GARVETRA.ViewModel.WaiterViewModel.ReceiptPage.ItemsPageVM;

namespace GARVETRA.UI.WaiterPages.Bill
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WaiterBillSplitPage : ContentPage, IDisposable
    {
        /// <summary>
        /// Both size fields stay zero until something assigns them.
        /// </summary>
        double fro_viewElement_Show_Items_LongPress_GetHeight = 0;
        double fro_viewElement_Show_Items_LongPress_GetWidth = 0;

        public WaiterBillSplitPage()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                // Because the exception is logged and not rethrown, the page is still created when
                // XAML loading fails.
                ExceptionLogger.Log(ex);
            }
        }
    }
}
