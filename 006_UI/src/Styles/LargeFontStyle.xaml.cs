/*
 * Resource dictionary that loads its XAML resources on construction, with one shared static
 * instance.
 */
namespace GARVETRA.Styles
{
    public partial class LargeFontStyle : Xamarin.Forms.ResourceDictionary
    {
        public LargeFontStyle()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Built once when the type initializes, so every caller shares this same dictionary.
        /// </summary>
        public static LargeFontStyle SharedInstance { get; } = new LargeFontStyle();
    }
}
