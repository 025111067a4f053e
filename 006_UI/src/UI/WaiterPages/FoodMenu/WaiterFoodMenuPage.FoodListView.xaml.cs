/*
 * Builds the waiter food menu page: the constructor loads the XAML layout, then queues creation of
 * a FoodListView on the main thread and adds it to the food menu container.
 */
using GARVETRA.AppEngine.AppEngineClasses;
using GARVETRA.AppEngine.ControlClasses;
using GARVETRA.AppEngine.DataClasses;
using GARVETRA.AppEngine.RenderClasses;
using GARVETRA.AppEngine.RunTimeDataClasses;
using GARVETRA.LanguageManager;
using GARVETRA.UI.WaiterPages.ActiveBillContent;
using GARVETRA.UI.WaiterPages.FoodFilters;
using Syncfusion.SfListView.XForms;
using Syncfusion.SfListView.XForms.Helpers;
using System;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static GARVETRA.AppEngine.EngineMethodHolder.cls_Method;
using static GARVETRA.AppEngine.EngineMethodHolder.cls_MethodWithReturn;


namespace GARVETRA.UI.WaiterPages.FoodMenu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WaiterFoodMenuPage : ContentPage, IDisposable
    {
        public WaiterFoodMenuPage()
        {
            // Runs first so that contentView_FoodMenuParent exists before the queued callback adds
            // to it.
            InitializeComponent();
            // The work is queued rather than run inline, so the list view is built after the
            // constructor returns.
            Dispatcher.BeginInvokeOnMainThread(() =>
            {
                foodListView = new FoodListView();
                contentView_FoodMenuParent.Add(foodListView);
            });
        }
    }   
}
