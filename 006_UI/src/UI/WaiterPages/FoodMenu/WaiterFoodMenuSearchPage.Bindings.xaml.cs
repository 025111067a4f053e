/*
 * Binds the page's navigation bar and search entry to view model members by property name, so they
 * resolve against whatever BindingContext the controls carry. The back command and the title come
 * from the view model, while the search text is kept in sync both ways.
 */
using Solletia.Controls.ZalvonoCell;
using Solletia.Controls.ZalvonoPopup;
using Solletia.OBERON.Shared;
using Solletia.OBERON.Shared.Models;
using GARVETRA.Controls.Zalvono_Entry;
using GARVETRA.Controls.Zalvono_Frame;
using GARVETRA.Controls.Zalvono_ListView;
using GARVETRA.Controls.ZalvonoButton;
using GARVETRA.Controls.ZalvonoLabel;
using GARVETRA.Controls.ZalvonoNavigationBar;
using GARVETRA.Controls.ZalvonoStepper;
using GARVETRA.UI.WaiterViewModels.FoodMenu;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.PopupLayout;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.WaiterPages.FoodMenu
{
    public partial class WaiterFoodMenuSearchPage : ContentPage, IDisposable
    {
        #region Bindings
        void ApplyBindings(ZalvonoNavigationBar NavigationBar)
        {
            NavigationBar.SetBinding(ZalvonoNavigationBar.BackCommandProperty, nameof(WaiterFoodMenuSearchViewModel.BackCommand));
            NavigationBar.SetBinding(ZalvonoNavigationBar.TitleProperty, nameof(WaiterFoodMenuSearchViewModel.ActiveBillName), BindingMode.OneWay);
            // Two-way, so typed text updates SearchText and any change the view model makes to
            // SearchText shows in the entry.
            fro_WaiterFoodMenuSearchBar.SetBinding(Zalvono_Entry.TextProperty, nameof(WaiterFoodMenuSearchViewModel.SearchText), BindingMode.TwoWay);
        }
        #endregion
    }
}
