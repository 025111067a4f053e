// Stands in for Android.App (Mono.Android) and AndroidX.AppCompat.App: Activity with its lifecycle, ActivityAttribute, Application.Context, AppCompatActivity.
using System;
using Android.Content;
using Android.OS;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public Android.Content.PM.LaunchMode LaunchMode { get; set; }
    }

    public class Application : Context
    {
        public static Context Context { get; } = new Application();
    }

    /// <summary>The lifecycle methods are called by <see cref="ActivityHost"/>, in Android's order.</summary>
    public class Activity : Context
    {
        internal bool lc_Started, lc_Resumed, lc_Stopped;

        public Intent Intent { get; set; }
        public bool IsFinishing { get; private set; }

        /// <summary>
        /// The body is empty here, so nothing checks that overrides call the base method; Android
        /// throws SuperNotCalledException when an OnCreate override skips it.
        /// </summary>
        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual void OnCreate(Bundle savedInstanceState, PersistableBundle persistentState)
        {
            this.OnCreate(savedInstanceState);
        }

        protected internal virtual void OnStart()
        {
        }

        protected internal virtual void OnRestart()
        {
        }

        protected internal virtual void OnResume()
        {
        }

        protected internal virtual void OnPause()
        {
        }

        protected internal virtual void OnStop()
        {
        }

        protected internal virtual void OnDestroy()
        {
        }

        protected internal virtual void OnNewIntent(Intent intent)
        {
        }

        public virtual void OnBackPressed()
        {
            this.Finish();
        }

        public virtual void Finish()
        {
            this.IsFinishing = true;
        }
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Android.App.Activity
    {
    }
}
