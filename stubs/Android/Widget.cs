// Stands in for Android.Widget, Android.Views, Android.Graphics and Android.Runtime (Mono.Android): Toast, View / EditText, GravityFlags, Color, ResourceIdManager.
using System;

namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    public sealed class Toast : Java.Lang.Object
    {
        /// <summary>The host's screen: raised with the text of each shown toast. With no subscriber the text goes to the console.</summary>
        public static event Action<string> Shown;

        Toast(string u_Text, ToastLength u_Duration)
        {
            this.Text = u_Text;
            this.Duration = u_Duration;
        }

        public string Text { get; }
        public ToastLength Duration { get; }
        public Android.Views.GravityFlags Gravity { get; private set; }

        public static Toast MakeText(Android.Content.Context c, string text, ToastLength d)
        {
            return new Toast(text, d);
        }

        public void SetGravity(Android.Views.GravityFlags g, int x, int y)
        {
            this.Gravity = g;
        }

        public void Show()
        {
            var lc_Shown = Shown;
            if (lc_Shown != null)
            {
                lc_Shown(this.Text);
            }
            else
            {
                Console.WriteLine($"[toast] {this.Text}");
            }
        }
    }

    public class EditText : Android.Views.View
    {
        public EditText(Android.Content.Context u_Context)
        {
        }

        public bool SelectAllOnFocus { get; private set; }

        public void SetSelectAllOnFocus(bool b)
        {
            this.SelectAllOnFocus = b;
        }
    }
}

namespace Android.Views
{
    [Flags]
    public enum GravityFlags
    {
        Center = 17,
    }

    public class View : Java.Lang.Object
    {
        public Android.Graphics.Color BackgroundColor { get; private set; }

        public void SetBackgroundColor(Android.Graphics.Color c)
        {
            this.BackgroundColor = c;
        }
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int u_Argb)
        {
            this.Argb = u_Argb;
        }

        public int Argb { get; }

        public static Color DarkGray
        {
            get { return new Color(unchecked((int)0xFF444444)); }
        }
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        /// <summary>No-op: the app's resource ids are its own; no library's ids are merged in.</summary>
        public static void UpdateIdValues()
        {
        }
    }
}
