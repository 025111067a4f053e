/*
 * Gives the bill split page a parameterless constructor that only loads its compiled XAML layout.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.CommunityToolkit.Extensions;
using Zenneto.UserControl;
using Syncfusion.ListView.XForms;
using GARVETRA.Services.PaxSoftPos;
using Syncfusion.XForms.PopupLayout;
using Syncfusion.XForms.EffectsView;
using GARVETRA.MultiLanguage;
using GARVETRA.Model.MobileWaiter;
using GARVETRA.ModelView;
using GARVETRA.Services;

namespace GARVETRA.UI.WaiterPages.Bill
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WaiterBillSplitPage : ContentPage, IDisposable
    {        
        public WaiterBillSplitPage()
        {
            // Named XAML elements stay null until this call creates them, so it must come before
            // any code in the constructor that uses them.
            InitializeComponent();            
        }

    }
}
