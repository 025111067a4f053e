/*
 * Parameterless constructor for a XAML-compiled Xamarin.Forms content page that loads the page's
 * declared layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.SettingPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WebServiceSettingsPage : ContentPage
    {
        public WebServiceSettingsPage()
        {
            // Named XAML elements stay null until this call loads them.
            InitializeComponent();
        }

    }
}
