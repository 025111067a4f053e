/*
 * Android renderer for the Zalvono_Entry control. Once the native view exists, it selects all of
 * its text whenever it gains focus and gives it a dark grey background.
 */
using Android.Content;
using GARVETRA.Droid.Custom_Renderers.Zalvono_Entry;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(GARVETRA.Controls.Zalvono_Entry.Zalvono_Entry), typeof(Zalvono_EntryRenderer))]

namespace GARVETRA.Droid.Custom_Renderers.Zalvono_Entry
{
    class Zalvono_EntryRenderer : EntryRenderer
    {
        public Zalvono_EntryRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Entry> e)
        {
            base.OnElementChanged(e);

            // Control can be null when no native view exists, so the styling is applied only when
            // it is present.
            if (Control != null)
            {
                Control.SetSelectAllOnFocus(true);
                // A plain colour replaces the whole background drawable.
                Control.SetBackgroundColor(Android.Graphics.Color.DarkGray);
            }
        }
    }
}
