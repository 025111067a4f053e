// Stands in for Android.Content (Mono.Android): Context (activities, bound services, resources), Intent, ComponentName, IServiceConnection and their enums, PackageManager, Res.Configuration / Resources, Util.DisplayMetrics.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.OS;

namespace Android.Content
{
    public enum ActivityFlags
    {
        SingleTop = 0x20000000,
    }

    [Flags]
    public enum Bind
    {
        AutoCreate = 1,
    }

    public interface IServiceConnection
    {
        void OnServiceConnected(ComponentName name, IBinder service);
        void OnServiceDisconnected(ComponentName name);
    }

    public sealed class ComponentName : Java.Lang.Object
    {
        public ComponentName(string pkg, string cls)
        {
            this.PackageName = pkg;
            this.ClassName = cls;
        }

        internal ComponentName(Type u_Class) : this(u_Class.Assembly.GetName().Name, u_Class.FullName)
        {
            this.Class = u_Class;
        }

        public string PackageName { get; }
        public string ClassName { get; }

        /// <summary>The activity class, when the component was named by its type.</summary>
        internal Type Class { get; }
    }

    public class Intent : Java.Lang.Object
    {
        public Intent()
        {
        }

        public Intent(Context ctx, Type type)
        {
            this.Component = new ComponentName(type);
        }

        public Bundle Extras { get; private set; }
        public ComponentName Component { get; private set; }
        public ActivityFlags Flags { get; private set; }

        public Intent PutExtras(Bundle extras)
        {
            // The extras argument is ignored: this stub only makes sure Extras is not null,
            // leaving an empty Bundle, while Android's PutExtras copies every extra of the given
            // bundle into the intent.
            this.Extras = this.Extras ?? new Bundle();
            return this;
        }

        public Intent SetComponent(ComponentName c)
        {
            this.Component = c;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            this.Flags = flags;
            return this;
        }
    }

    public class Context : Java.Lang.Object
    {
        static readonly List<IServiceConnection> lc_BoundConnections = new List<IServiceConnection>();

        public Context()
        {
            this.Resources = new Res.Resources(new Res.Configuration());
        }

        public virtual Res.Resources Resources { get; private set; }

        public virtual Context CreateConfigurationContext(Res.Configuration config)
        {
            return new Context() { Resources = new Res.Resources(config) };
        }

        /// <summary>Queues the intent; the host's <see cref="Android.App.ActivityHost.RunPending"/> starts the activity on its main thread.</summary>
        public virtual void StartActivity(Intent intent)
        {
            Android.App.ActivityHost.Enqueue(intent);
        }

        /// <summary>Binds an installed app's service: false when no installed app offers the component; else OnServiceConnected follows asynchronously, as on Android.</summary>
        public virtual bool BindService(Intent service, IServiceConnection conn, Bind flags)
        {
            var lc_Component = service.Component;
            var lc_Binder = lc_Component == null ? null : CN.Nexgo.Smartconnect.GPTomDevice.OnBind(lc_Component);
            if (lc_Binder == null)
            {
                return false;
            }

            lock (lc_BoundConnections)
            {
                lc_BoundConnections.Add(conn);
            }
            Task.Run(async () =>
            {
                await Task.Delay(CN.Nexgo.Smartconnect.GPTomDevice.CallbackDelayMs);
                lock (lc_BoundConnections)
                {
                    if (!lc_BoundConnections.Contains(conn))
                    {
                        return;
                    }
                }
                // This call runs on a thread-pool thread once the delay has passed, while Android
                // delivers OnServiceConnected on the app's main thread.
                conn.OnServiceConnected(lc_Component, lc_Binder);
            });
            return true;
        }

        public virtual void UnbindService(IServiceConnection conn)
        {
            lock (lc_BoundConnections)
            {
                if (!lc_BoundConnections.Remove(conn))
                {
                    throw new ArgumentException("Service not registered: " + conn);
                }
            }
        }
    }
}

namespace Android.Content.PM
{
    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
    }

    public abstract class PackageManager : Java.Lang.Object
    {
        public class NameNotFoundException : Exception
        {
        }
    }
}

namespace Android.Content.Res
{
    public sealed class Configuration : Java.Lang.Object
    {
        public Java.Util.Locale Locale { get; private set; }

        /// <summary>The user's font size setting (1.0 = normal); a host may change it.</summary>
        public float FontScale { get; set; } = 1.0f;

        public void SetLocale(Java.Util.Locale locale)
        {
            this.Locale = locale;
        }

        /// <summary>No-op: the stand-in lays nothing out.</summary>
        public void SetLayoutDirection(Java.Util.Locale locale)
        {
        }
    }

    public sealed class Resources : Java.Lang.Object
    {
        internal Resources(Configuration u_Configuration)
        {
            this.Configuration = u_Configuration;
        }

        public Configuration Configuration { get; private set; }

        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();

        public void UpdateConfiguration(Configuration config, Android.Util.DisplayMetrics metrics)
        {
            // The metrics argument is ignored here, while Android applies non-null metrics to the
            // resources' DisplayMetrics.
            this.Configuration = config;
        }
    }
}

namespace Android.Util
{
    /// <summary>The screen's metrics; the stand-in has no screen, so it holds none.</summary>
    public sealed class DisplayMetrics : Java.Lang.Object
    {
    }
}
