/*
 * Creates the customer food menu selection page with no arguments and builds its on-screen
 * controls from the page's XAML markup, which the XamlCompilation attribute compiles at build
 * time.
 */
using System;
using CommunityToolkit.Mvvm.Input;
using Solletia.BASIC.MVVM.Helpers;
using GARVETRA.BusinessLogicLayer;
using GARVETRA.BusinessLogicLayer.ViewModels;
using GARVETRA.Core.Enumerators;
using GARVETRA.Core.Extensions;
using GARVETRA.Core.Helpers;
using GARVETRA.DataAccessLayer;
using GARVETRA.Navigational;
using GARVETRA.UI.CommonPages;
using GARVETRA.UI.Controls;
using GARVETRA.UI.CustomerPages.FoodMenu.FrequentFoods;
using GARVETRA.UI.PlaceOrderPage.FroPopupView;
using GARVETRA.UI.Popup;
using GARVETRA.WebServiceConnector.ServiceModels;
using GARVETRA.WebServiceConnector.ServiceModels.AddOrder.Request;
using Syncfusion.XForms.PopupLayout;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.CustomerPages.FoodMenu;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CustomerFoodMenuSelectPage : ContentPage, IDisposable
{
    #region Construstor...

    /// <summary>
    /// Takes no arguments, so creating the page needs no setup data.
    /// </summary>
    public CustomerFoodMenuSelectPage()
    {
        // Named elements from the markup stay null until this call builds the page's controls, so
        // code that reads them must run after it.
        InitializeComponent();
    }

    #endregion Construstor...
}
