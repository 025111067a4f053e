using System;
using Xamarin.Forms;
using GARVETRA.AppEngine.AppEngineClasses.DataInterface;
using GARVETRA.AppEngine.AppEngineClasses.Enums;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;
using GARVETRA.UI.Converter.ValueConverters;
using GARVETRA.UI.Custom;
using GARVETRA.UI.Interface;

namespace GARVETRA.UI.WaiterPages.FoodMenu;

public partial class WaiterFoodMenuSearchPage : ContentPage, IDisposable
{
}
