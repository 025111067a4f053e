/*
 * A resource dictionary whose entries load from compiled XAML when constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HugeFontStyle : ResourceDictionary
    {
        public HugeFontStyle()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Built once at type initialization, so every read returns the same dictionary object.
        /// </summary>
        public static HugeFontStyle SharedInstance { get; } = new HugeFontStyle();
    }
}
