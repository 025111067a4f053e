// Stand-in only: the part of Android that runs activities (launcher, activity manager, home and back keys). Context.StartActivity queues its
// intent here from any thread; the host calls RunPending on its main thread, which starts each queued activity in Android's lifecycle order
// and destroys the activities that have called Finish.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;

namespace Android.App
{
    public static class ActivityHost
    {
        static readonly ConcurrentQueue<Intent> lc_Pending = new ConcurrentQueue<Intent>();
        static readonly List<Activity> lc_Stack = new List<Activity>();

        /// <summary>Raised on the caller's thread when StartActivity has queued an intent; the host then calls RunPending on its main thread.</summary>
        public static event Action StartRequested;

        /// <summary>The activity in front (null when none runs).</summary>
        public static Activity Current
        {
            get { return lc_Stack.Count == 0 ? null : lc_Stack[lc_Stack.Count - 1]; }
        }

        internal static void Enqueue(Intent u_Intent)
        {
            lc_Pending.Enqueue(u_Intent);
            StartRequested?.Invoke();
        }

        /// <summary>Forgets every activity (a fresh phone, between tests).</summary>
        public static void Reset()
        {
            while (lc_Pending.TryDequeue(out _)) { }
            lc_Stack.Clear();
        }

        /// <summary>The launcher's tap on the app icon: starts the activity of the assembly marked MainLauncher = true.</summary>
        public static Activity Launch(Assembly u_App)
        {
            var lc_Type = u_App.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Enqueue(new Intent(Application.Context, lc_Type));
            RunPending();
            return Current;
        }

        /// <summary>Starts the queued activities and destroys the finished ones; returns how many intents it handled.</summary>
        public static int RunPending()
        {
            var lc_Count = 0;
            while (lc_Pending.TryDequeue(out var lc_Intent))
            {
                z_Start(lc_Intent);
                lc_Count++;
            }
            if (lc_Stack.Any(a => a.IsFinishing))
            {
                z_Settle();
            }
            return lc_Count;
        }

        /// <summary>The home key: the activity in front is paused and stopped (the Xamarin.Forms app goes to sleep).</summary>
        public static void Sleep()
        {
            if (Current != null)
            {
                z_Stop(Current);
            }
        }

        /// <summary>Back to the app: the activity in front is restarted and resumed.</summary>
        public static void Wake()
        {
            if (Current != null)
            {
                z_Show(Current);
            }
        }

        /// <summary>The back key; false when it closed the last activity.</summary>
        public static bool Back()
        {
            Current?.OnBackPressed();
            z_Settle();
            return Current != null;
        }

        static void z_Start(Intent u_Intent)
        {
            var lc_Type = u_Intent.Component?.Class;
            if (lc_Type == null || !typeof(Activity).IsAssignableFrom(lc_Type))
            {
                throw new InvalidOperationException($"No activity found to handle {u_Intent.Component?.ClassName}.");
            }

            var lc_Top = Current;
            var lc_Attribute = lc_Type.GetCustomAttribute<ActivityAttribute>();
            if (lc_Top != null && lc_Top.GetType() == lc_Type
                && (u_Intent.Flags.HasFlag(ActivityFlags.SingleTop) || lc_Attribute?.LaunchMode == Android.Content.PM.LaunchMode.SingleTop))
            {
                var lc_WasResumed = lc_Top.lc_Resumed;
                z_Pause(lc_Top);
                lc_Top.OnNewIntent(u_Intent);
                if (lc_WasResumed)
                {
                    z_Show(lc_Top);
                }
                return;
            }

            if (lc_Top != null)
            {
                z_Pause(lc_Top);
            }
            var lc_Activity = (Activity)Activator.CreateInstance(lc_Type);
            lc_Activity.Intent = u_Intent;
            lc_Stack.Add(lc_Activity);
            lc_Activity.OnCreate(null);
            z_Show(lc_Activity);
            if (lc_Top != null)
            {
                z_Stop(lc_Top);
                if (lc_Top.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
                {
                    lc_Top.Finish();
                }
            }
            z_Settle();
        }

        static void z_Settle()
        {
            foreach (var lc_Activity in lc_Stack.Where(a => a.IsFinishing).ToList())
            {
                z_Stop(lc_Activity);
                lc_Activity.OnDestroy();
                lc_Stack.Remove(lc_Activity);
            }
            if (Current != null)
            {
                z_Show(Current);
            }
        }

        static void z_Show(Activity u_Activity)
        {
            if (!u_Activity.lc_Started)
            {
                if (u_Activity.lc_Stopped)
                {
                    u_Activity.OnRestart();
                }
                u_Activity.lc_Started = true;
                u_Activity.OnStart();
            }
            if (!u_Activity.lc_Resumed)
            {
                u_Activity.lc_Resumed = true;
                u_Activity.OnResume();
            }
        }

        static void z_Pause(Activity u_Activity)
        {
            if (u_Activity.lc_Resumed)
            {
                u_Activity.lc_Resumed = false;
                u_Activity.OnPause();
            }
        }

        static void z_Stop(Activity u_Activity)
        {
            z_Pause(u_Activity);
            if (u_Activity.lc_Started)
            {
                u_Activity.lc_Started = false;
                u_Activity.lc_Stopped = true;
                u_Activity.OnStop();
            }
        }
    }
}
