/*
 * A XAML-compiled resource dictionary, with one shared instance built when the class is first
 * used.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppTheme : ResourceDictionary
    {
        public static AppTheme SharedInstance { get; } = new AppTheme();

        public AppTheme()
        {
            // Loads the resources declared in the paired XAML; without this call the dictionary
            // stays empty.
            this.InitializeComponent();
        }
    }
}
