// Stands in for Xamarin.Essentials: MainThread (the UI queue), Preferences (a JSON file in the device folder), FileSystem, DeviceInfo, VersionTracking, Launcher, Vibration, Permissions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public static class MainThread
    {
        public static bool IsMainThread
        {
            get { return UiDispatcher.IsMainThread; }
        }

        public static void BeginInvokeOnMainThread(Action action)
        {
            if (IsMainThread) action();
            else UiDispatcher.Post(action, false);
        }

        public static Task InvokeOnMainThreadAsync(Action action)
        {
            return InvokeOnMainThreadAsync<object>(() => { action(); return (object)null; });
        }

        public static Task<T> InvokeOnMainThreadAsync<T>(Func<T> func)
        {
            if (IsMainThread)
            {
                try { return Task.FromResult(func()); }
                catch (Exception lc_Exception) { return Task.FromException<T>(lc_Exception); }
            }
            return Device.InvokeOnMainThreadAsync(func);
        }

        public static Task InvokeOnMainThreadAsync(Func<Task> funcTask)
        {
            if (IsMainThread) return funcTask();
            return Device.InvokeOnMainThreadAsync(funcTask);
        }

        public static Task<T> InvokeOnMainThreadAsync<T>(Func<Task<T>> funcTask)
        {
            if (IsMainThread) return funcTask();
            return Device.InvokeOnMainThreadAsync(funcTask);
        }
    }

    /// <summary>Key/value settings of the app, kept like a phone keeps them: in preferences.json of the device folder (Host.DeviceFolder).</summary>
    public static class Preferences
    {
        static readonly object s_Lock = new object();
        static Dictionary<string, string> s_Values;
        static string s_File;

        static Dictionary<string, string> Values
        {
            get
            {
                string lc_File = Path.Combine(DeviceFolder.Path, "preferences.json");
                if (s_Values != null && s_File == lc_File) return s_Values;
                s_File = lc_File;
                s_Values = new Dictionary<string, string>();
                try
                {
                    if (File.Exists(lc_File)) s_Values = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(lc_File)) ?? new Dictionary<string, string>();
                }
                catch (Exception lc_Exception)
                {
                    XfTrace.Write("Preferences: " + lc_File + " unreadable: " + lc_Exception.Message);
                }
                return s_Values;
            }
        }

        static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(s_File));
            File.WriteAllText(s_File, JsonSerializer.Serialize(s_Values, new JsonSerializerOptions { WriteIndented = true }));
        }

        static string GetRaw(string u_Key)
        {
            lock (s_Lock)
            {
                string lc_Value;
                return Values.TryGetValue(u_Key, out lc_Value) ? lc_Value : null;
            }
        }

        static void SetRaw(string u_Key, string u_Value)
        {
            lock (s_Lock)
            {
                if (u_Value == null) Values.Remove(u_Key);
                else Values[u_Key] = u_Value;
                Save();
            }
        }

        public static bool ContainsKey(string key)
        {
            return GetRaw(key) != null;
        }

        public static void Remove(string key)
        {
            SetRaw(key, null);
        }

        public static void Clear()
        {
            lock (s_Lock)
            {
                Values.Clear();
                Save();
            }
        }

        public static string Get(string key, string defaultValue) { return GetRaw(key) ?? defaultValue; }
        public static bool Get(string key, bool defaultValue) { bool lc_Value; return bool.TryParse(GetRaw(key), out lc_Value) ? lc_Value : defaultValue; }
        public static int Get(string key, int defaultValue) { int lc_Value; return int.TryParse(GetRaw(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out lc_Value) ? lc_Value : defaultValue; }
        public static long Get(string key, long defaultValue) { long lc_Value; return long.TryParse(GetRaw(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out lc_Value) ? lc_Value : defaultValue; }
        public static double Get(string key, double defaultValue) { double lc_Value; return double.TryParse(GetRaw(key), NumberStyles.Float, CultureInfo.InvariantCulture, out lc_Value) ? lc_Value : defaultValue; }
        public static DateTime Get(string key, DateTime defaultValue) { long lc_Value; return long.TryParse(GetRaw(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out lc_Value) ? DateTime.FromBinary(lc_Value) : defaultValue; }

        public static void Set(string key, string value) { SetRaw(key, value); }
        public static void Set(string key, bool value) { SetRaw(key, value.ToString()); }
        public static void Set(string key, int value) { SetRaw(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void Set(string key, long value) { SetRaw(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void Set(string key, double value) { SetRaw(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void Set(string key, DateTime value) { SetRaw(key, value.ToBinary().ToString(CultureInfo.InvariantCulture)); }
    }

    /// <summary>The phone's storage folder: env var GARVETRA_DEVICE_DIR, default ~/.garvetra-device (read at first use; Host.DeviceFolder changes it).</summary>
    internal static class DeviceFolder
    {
        static string s_Path;

        internal static string Path
        {
            get
            {
                if (s_Path == null)
                {
                    string lc_Folder = Environment.GetEnvironmentVariable("GARVETRA_DEVICE_DIR");
                    if (string.IsNullOrWhiteSpace(lc_Folder)) lc_Folder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".garvetra-device");
                    s_Path = lc_Folder;
                }
                return s_Path;
            }
            set { s_Path = value; }
        }
    }

    public static class FileSystem
    {
        public static string AppDataDirectory
        {
            get
            {
                string lc_Folder = Path.Combine(DeviceFolder.Path, "files");
                Directory.CreateDirectory(lc_Folder);
                return lc_Folder;
            }
        }

        public static string CacheDirectory
        {
            get
            {
                string lc_Folder = Path.Combine(DeviceFolder.Path, "cache");
                Directory.CreateDirectory(lc_Folder);
                return lc_Folder;
            }
        }
    }

    public static class DeviceInfo
    {
        /// <summary>
        /// Model and Manufacturer are fixed values in this stub; Xamarin.Essentials reads them from
        /// the device.
        /// </summary>
        public static string Model { get { return "AndroidHost"; } }
        public static string Manufacturer { get { return "GARVETRA"; } }
        /// <summary>
        /// Name and VersionString come from the machine and operating system running this code, not
        /// from a phone.
        /// </summary>
        public static string Name { get { return Environment.MachineName; } }
        public static string VersionString { get { return Environment.OSVersion.VersionString; } }
    }

    public static class VersionTracking
    {
        /// <summary>The app's version: the assembly version of the running Application (the package version on a phone).</summary>
        public static string CurrentVersion
        {
            get
            {
                Assembly lc_Assembly = Application.Current != null ? Application.Current.GetType().Assembly : Assembly.GetEntryAssembly();
                Version lc_Version = lc_Assembly == null ? null : lc_Assembly.GetName().Version;
                return lc_Version == null ? "1.0" : lc_Version.ToString(3);
            }
        }

        public static string CurrentBuild
        {
            get
            {
                Assembly lc_Assembly = Application.Current != null ? Application.Current.GetType().Assembly : Assembly.GetEntryAssembly();
                Version lc_Version = lc_Assembly == null ? null : lc_Assembly.GetName().Version;
                // The build is the fourth part of the assembly version, or "1" when no version is
                // found; Xamarin.Essentials gives the package's build number (versionCode on
                // Android).
                return lc_Version == null ? "1" : lc_Version.Revision.ToString(CultureInfo.InvariantCulture);
            }
        }
    }

    public static class Launcher
    {
        /// <summary>Records the address (Host.LaunchedUris); nothing is opened.</summary>
        public static Task OpenAsync(Uri uri)
        {
            Host.RecordLaunch(uri);
            return Task.CompletedTask;
        }

        public static Task OpenAsync(string uri)
        {
            return OpenAsync(new Uri(uri));
        }

        public static Task<bool> CanOpenAsync(Uri uri)
        {
            // Every address is reported openable and the uri is ignored; Xamarin.Essentials asks
            // the platform whether an app can handle it.
            return Task.FromResult(true);
        }
    }

    public static class Vibration
    {
        public static void Vibrate() { Vibrate(TimeSpan.FromMilliseconds(500)); }
        public static void Vibrate(double duration) { Vibrate(TimeSpan.FromMilliseconds(duration)); }
        /// <summary>
        /// Nothing vibrates: the duration only goes to the trace, and Cancel does nothing, unlike
        /// Xamarin.Essentials, which drives the device's vibrator.
        /// </summary>
        public static void Vibrate(TimeSpan duration) { XfTrace.Write("Vibration: " + duration.TotalMilliseconds + " ms"); }
        public static void Cancel() { }
    }

    public enum PermissionStatus
    {
        Unknown,
        Denied,
        Disabled,
        Granted,
        Restricted
    }

    public static class Permissions
    {
        public abstract class BasePermission
        {
            /// <summary>
            /// Every permission reads as Granted and nothing is asked, unlike Xamarin.Essentials,
            /// which checks and requests it from the platform.
            /// </summary>
            public virtual Task<PermissionStatus> CheckStatusAsync() { return Task.FromResult(PermissionStatus.Granted); }
            public virtual Task<PermissionStatus> RequestAsync() { return Task.FromResult(PermissionStatus.Granted); }
        }

        public class Vibrate : BasePermission { }

        public static Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : BasePermission, new()
        {
            return new TPermission().CheckStatusAsync();
        }

        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new()
        {
            return new TPermission().RequestAsync();
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
        public bool Conditional;
    }
}
