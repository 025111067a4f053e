/*
 * Zalvono_ListView is a Syncfusion SfListView subclass with an empty constructor and no added
 * behavior.
 */
using Syncfusion.ListView.XForms;

namespace GARVETRA.Controls.Zalvono_ListView
{
    public class Zalvono_ListView : SfListView
    {
        public Zalvono_ListView()
        {
        }
    }
}
