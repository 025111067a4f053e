/*
 * Registers this Android implementation of ICloseApplication with the Xamarin.Forms
 * DependencyService; CloseApplication casts Forms.Context to an Activity and finishes it.
 */
using Android.App;
using GARVETRA.Interfaces.CloseApplication;

[assembly: Xamarin.Forms.Dependency(typeof(GARVETRA.Droid.Custom_Renderers.CloseApplication.CloseApplicationRenderer))]

namespace GARVETRA.Droid.Custom_Renderers.CloseApplication
{
    public class CloseApplicationRenderer : ICloseApplication
    {
        public void CloseApplication()
        {
            ((Activity)Xamarin.Forms.Forms.Context).Finish();
        }
    }
}
