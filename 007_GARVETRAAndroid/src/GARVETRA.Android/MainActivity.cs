// The Android head's main activity, missing from the first commit: creates the engine and loads the Xamarin.Forms app.
using Android.App;
using Android.Content.PM;
using Android.OS;
using Plugin.NFC;

namespace GARVETRA.Droid
{
    /// <summary>
    /// With SingleTop, an intent for this activity while it is already on top goes to the running
    /// instance's OnNewIntent instead of creating a second one.
    /// </summary>
    [Activity(Label = "GARVETRA", Theme = "@style/MainTheme", LaunchMode = LaunchMode.SingleTop)]
    public class MainActivity : Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Xamarin.Forms.Forms.Init(this, savedInstanceState);
            new Xamarin.CommunityToolkit.Initializer.XCTInitCaller().CallInit();
            CrossNFC.Init();

            float lc_FontScale = Resources.Configuration.FontScale;
            // Below 0.95 gives Small, below 1.1 Normal, below 1.25 Large, anything higher Huge;
            // for example, a system font scale of 1.15 gives Large.
            string lc_FontSize = lc_FontScale < 0.95f ? "Small" : lc_FontScale < 1.1f ? "Normal" : lc_FontScale < 1.25f ? "Large" : "Huge";

            LoadApplication(new App(new AppEngine.AppEngine(), lc_FontSize));
        }
    }
}
