/******************************************************************************************************/
/* Reference Project = Garvetra                                                                          */
/* Date = 15-03-2021                                                                                  */
/* File = WaiterCategoryCarouselPage.Xaml.cs                                                          */
/******************************************************************************************************/
using System;
using GARVETRA.Business;
using GARVETRA.Helpers.Language;
using GARVETRA.UI.WaiterViewModels.CategoryMenu;
using Syncfusion.XForms.PopupLayout;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.WaiterPages.CategoryMenu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WaiterCategoryCarouselPage : GARVETRA.Controls.Zalvono_CarouselPage.Zalvono_CarouselPage, IDisposable
    {
        /// <summary>
        /// Copies the engine's current open bill reference into the view model, which the
        /// constructor sets as the page's BindingContext, so the bill list on the page follows
        /// whatever bill the run-time data now holds as open.
        /// </summary>
        private void UpdateBillOpen()
        {
            _WaiterCategoryMenuCarouselViewModel.BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;
        }

        /// <summary>
        /// Performs the same assignment as UpdateBillOpen: the view model's BillOpen becomes the
        /// engine's current open bill, with no check of IDNum or null.
        /// </summary>
        private void RefreshBillOpen()
        {
            _WaiterCategoryMenuCarouselViewModel.BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;
        }

        /// <summary>
        /// Scrolls the bill items list without animation, using the open bill's item count as the
        /// row index; for example, with 4 items it passes row 4.
        /// </summary>
        private void ScrollToLastBillItem()
        {
            fro_ListView_BillItems.LayoutManager.ScrollToRowIndex(_AppEngine.RunTimeData.BillFeatures.BillOpen.Items.Count, false);
        }
    }
}
