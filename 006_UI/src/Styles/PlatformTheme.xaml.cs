/*
 * Loads a Xamarin.Forms resource dictionary from compiled XAML and offers one shared static
 * instance.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlatformTheme : ResourceDictionary
    {
        public PlatformTheme()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Built once with the type; the public constructor still allows separate dictionaries.
        /// </summary>
        public static PlatformTheme SharedInstance { get; } = new PlatformTheme();
    }
}
