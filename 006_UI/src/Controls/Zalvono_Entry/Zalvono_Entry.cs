/*
 * Zalvono_Entry is an Entry subclass with an empty constructor and no added behavior.
 */
using Xamarin.Forms;

namespace GARVETRA.Controls.Zalvono_Entry
{
    public class Zalvono_Entry : Entry
    {
        public Zalvono_Entry()
        {
        }
    }
}
