// Stands in for Syncfusion.XForms.Buttons (SfSwitch and its switch settings): a switch whose IsOn the host toggles with a tap.
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Syncfusion.XForms.Buttons
{
    public enum VisualType { Default, Material, Cupertino }

    /// <summary>The state a DefaultSwitchSettings is for (x:TypeArguments in XAML).</summary>
    public sealed class OnState
    {
    }

    /// <summary>
    /// In this stub these colors are kept but never drawn, unlike Syncfusion, which paints the
    /// switch's thumb and track with them.
    /// </summary>
    public class SwitchSettings : BindableObject
    {
        public static readonly BindableProperty ThumbColorProperty = BindableProperty.Create("ThumbColor", typeof(Color), typeof(SwitchSettings), Color.Default);
        public static readonly BindableProperty ThumbBorderColorProperty = BindableProperty.Create("ThumbBorderColor", typeof(Color), typeof(SwitchSettings), Color.Default);
        public static readonly BindableProperty TrackColorProperty = BindableProperty.Create("TrackColor", typeof(Color), typeof(SwitchSettings), Color.Default);
        public static readonly BindableProperty TrackBorderColorProperty = BindableProperty.Create("TrackBorderColor", typeof(Color), typeof(SwitchSettings), Color.Default);
        public static readonly BindableProperty BusyIndicatorColorProperty = BindableProperty.Create("BusyIndicatorColor", typeof(Color), typeof(SwitchSettings), Color.Default);

        public Color ThumbColor { get { return (Color)this.GetValue(ThumbColorProperty); } set { this.SetValue(ThumbColorProperty, value); } }
        public Color ThumbBorderColor { get { return (Color)this.GetValue(ThumbBorderColorProperty); } set { this.SetValue(ThumbBorderColorProperty, value); } }
        public Color TrackColor { get { return (Color)this.GetValue(TrackColorProperty); } set { this.SetValue(TrackColorProperty, value); } }
        public Color TrackBorderColor { get { return (Color)this.GetValue(TrackBorderColorProperty); } set { this.SetValue(TrackBorderColorProperty, value); } }
        public Color BusyIndicatorColor { get { return (Color)this.GetValue(BusyIndicatorColorProperty); } set { this.SetValue(BusyIndicatorColorProperty, value); } }
    }

    public class DefaultSwitchSettings<T> : SwitchSettings
    {
    }

    public class SfSwitch : Layout, IHostTappable, IHostText
    {
        public static readonly BindableProperty IsOnProperty = BindableProperty.Create("IsOn", typeof(bool?), typeof(SfSwitch), false, BindingMode.TwoWay);
        public static readonly BindableProperty VisualTypeProperty = BindableProperty.Create("VisualType", typeof(VisualType), typeof(SfSwitch), VisualType.Default);
        public static readonly BindableProperty SwitchSettingsProperty = BindableProperty.Create("SwitchSettings", typeof(SwitchSettings), typeof(SfSwitch), null);

        public bool? IsOn { get { return (bool?)this.GetValue(IsOnProperty); } set { this.SetValue(IsOnProperty, value); } }
        public VisualType VisualType { get { return (VisualType)this.GetValue(VisualTypeProperty); } set { this.SetValue(VisualTypeProperty, value); } }
        public SwitchSettings SwitchSettings { get { return (SwitchSettings)this.GetValue(SwitchSettingsProperty); } set { this.SetValue(SwitchSettingsProperty, value); } }

        string IHostText.HostText
        {
            get { return this.IsOn == true ? "on" : this.IsOn == false ? "off" : "indeterminate"; }
        }

        bool IHostTappable.HostTap()
        {
            // In this stub a tap sets IsOn at once, with null or false giving true and true giving
            // false, and nothing is animated as it is in Syncfusion's SfSwitch.
            this.IsOn = this.IsOn != true;
            return true;
        }

        bool IHostTappable.HostLongPress()
        {
            return false;
        }
    }
}
