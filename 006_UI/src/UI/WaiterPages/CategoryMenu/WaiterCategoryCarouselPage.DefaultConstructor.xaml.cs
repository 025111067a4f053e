/*
 * Builds the waiter category carousel page from its XAML markup when the page is created with no
 * arguments.
 */
using GARVETRA.API.Database;
using GARVETRA.API.RestAPI;
using GARVETRA.API.RestAPI.Http;
using GARVETRA.Controls.CashRegister.Services;
using GARVETRA.Controls.CashRegister.Views;
using GARVETRA.Controls.Zalvono_CarouselPage;
using GARVETRA.GlobalSource;
using GARVETRA.OberobVM;
using GARVETRA.Stock.Views;
using GARVETRA.WebServiceConnector._WS_Integration;
using GARVETRA.WebServiceConnector._WS_ShopDetails;
using OBERON.CashRegister.Models;
using System;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using Syncfusion.SfTabView.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static System.Net.WebRequestMethods;

namespace GARVETRA.UI.WaiterPages.CategoryMenu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WaiterCategoryCarouselPage : Zalvono_CarouselPage, IDisposable
    {
        /// <summary>
        /// Parameterless constructor, needed so the page can be created without passing any data.
        /// </summary>
        public WaiterCategoryCarouselPage()
        {
            // Loads the compiled XAML and assigns its named elements, so this call must come
            // before any code that uses them.
            InitializeComponent();
        }
    }
}
