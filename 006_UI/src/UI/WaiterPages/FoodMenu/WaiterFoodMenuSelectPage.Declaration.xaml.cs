using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using GARVETRA.Model;
using GARVETRA.ResourceManager;
using GARVETRA.UI.Base;
using GARVETRA.UI.ControlTemplates;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.Buttons;
using System;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.WaiterPages.FoodMenu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WaiterFoodMenuSelectPage : ContentPage, IDisposable
    {
    }
}
