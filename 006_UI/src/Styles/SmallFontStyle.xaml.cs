/*
 * Wraps a XAML-defined resource dictionary, filled in its constructor, and offers one shared
 * static instance for reuse.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GARVETRA.Controls.Zalvono_Label;

namespace GARVETRA.Styles
{
    public partial class SmallFontStyle : ResourceDictionary
    {
        public static SmallFontStyle SharedInstance { get; } = new SmallFontStyle();

        public SmallFontStyle()
        {
            // Loads the paired XAML markup into this dictionary, so its resources exist only after
            // this call.
            InitializeComponent();
        }
    }
}
