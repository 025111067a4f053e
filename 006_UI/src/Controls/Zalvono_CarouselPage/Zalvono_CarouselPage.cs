/*
 * Zalvono_CarouselPage is a CarouselPage subclass with an empty constructor and no added behavior.
 */
using Xamarin.Forms;

namespace GARVETRA.Controls.Zalvono_CarouselPage
{
    public class Zalvono_CarouselPage : CarouselPage
    {
        public Zalvono_CarouselPage()
        {
        }
    }
}
