/*
 * Provides the page's parameterless constructor, which builds its XAML-declared controls and sets
 * no binding context or data.
 */
using System;
using Solletia.CrashAnalytics;
using GARVETRA.Converters;
using GARVETRA.Resources.Exceptions;
using GARVETRA.Resources.Models;
using GARVETRA.UI.DialogPages;
using GARVETRA.ViewModels.Waiter.Bill;
using GARVETRA.WebServiceConnector.Dtos.Output.InvoicesServicesDtos.WaiterDtos;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.WaiterPages.Bill;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class WaiterBillPage : ContentPage, IDisposable
{
    public WaiterBillPage()
    {
        // This call creates the XAML-declared elements, so it must run before any named control on
        // the page is used.
        InitializeComponent();
    }
}
