/*
 * Builds a Xamarin.Forms resource dictionary from its XAML file and offers one shared instance for
 * reuse.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.Styles
{
    [XamlFilePath("Styles\\NormalFontStyle.xaml")]
    public partial class NormalFontStyle : ResourceDictionary
    {

        public NormalFontStyle()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Created once when the type initializes, so every SharedInstance read returns the same
        /// dictionary.
        /// </summary>
        private static readonly NormalFontStyle _sharedInstance = new NormalFontStyle();
        public static NormalFontStyle SharedInstance
        {
            get { return _sharedInstance; }
        }
    }
}
