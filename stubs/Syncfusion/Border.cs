// Stands in for Syncfusion.XForms.Border (SfBorder): a content view; its border is not drawn.
using Xamarin.Forms;

namespace Syncfusion.XForms.Border
{
    public class SfBorder : ContentView
    {
    }
}
