using GARVETRA.Controls.Zalvono_CarouselPage;
using GARVETRA.Controls.Zalvono_Label;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.WaiterPages.CategoryMenu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WaiterCategoryCarouselPage
 : Zalvono_CarouselPage, IDisposable
    {

    }
}
