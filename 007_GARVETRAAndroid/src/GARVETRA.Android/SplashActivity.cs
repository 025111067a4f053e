/*
 * Launcher activity with the splash theme that forwards to MainActivity, copying any extras from
 * the launching intent so they reach the main screen. NoHistory keeps it off the back stack.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using AndroidX.AppCompat.App;
using Application = Android.App.Application;

namespace GARVETRA.Droid
{
    [Android.App.Activity(Label = "GARVETRA", NoHistory = true, MainLauncher = true, Theme = "@style/SplashTheme", Icon = "@drawable/GARVETRA_logo_black")]
    public class SplashActivity : AppCompatActivity
    {
        public override void OnCreate(Bundle savedInstanceState, PersistableBundle persistentState)
        {
            base.OnCreate(savedInstanceState, persistentState);

             Intent mainActivity = new Intent(Application.Context, typeof(MainActivity));


             // Copy extras only when the launching intent carries some, so MainActivity gets the
             // same payload.
             if (Intent.Extras != null)
            {
                mainActivity.PutExtras(Intent.Extras);

            }

            // SingleTop reuses MainActivity if it is already at the top of the task instead of
            // creating another instance.
            mainActivity.SetFlags(ActivityFlags.SingleTop);

            StartActivity(mainActivity);
        }

        protected override void OnResume()
        {
            base.OnResume();

            Intent mainActivity = new Intent(Application.Context, typeof(MainActivity));


            if (Intent.Extras != null)
            {
                mainActivity.PutExtras(Intent.Extras);

            }

            StartActivity(mainActivity);
            Task.Run(async () =>
            {
                await SimulateStartup();
            });
        }
        async Task SimulateStartup()
        {
            await Task.Delay(0);
        }
    }
}
