// Stands in for Syncfusion.XForms.BadgeView (SfBadgeView, BadgeSetting): a content view with a badge text, which the host shows.
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Syncfusion.XForms.BadgeView
{
    public enum BadgeType { None, Warning }
    public enum BadgeAnimation { None, Scale }
    public enum BadgePosition { TopRight, TopLeft, BottomLeft, BottomRight }
    public enum BadgeAlignment { Start, Center, End }

    /// <summary>
    /// In this stub these settings are only stored and nothing reads them, while Syncfusion's
    /// BadgeSetting styles and places the badge it draws.
    /// </summary>
    public class BadgeSetting : BindableObject
    {
        public static readonly BindableProperty BadgeTypeProperty = BindableProperty.Create("BadgeType", typeof(BadgeType), typeof(BadgeSetting), BadgeType.None);
        public static readonly BindableProperty BadgeAnimationProperty = BindableProperty.Create("BadgeAnimation", typeof(BadgeAnimation), typeof(BadgeSetting), BadgeAnimation.None);
        public static readonly BindableProperty BadgePositionProperty = BindableProperty.Create("BadgePosition", typeof(BadgePosition), typeof(BadgeSetting), BadgePosition.TopRight);
        public static readonly BindableProperty BadgeAlignmentProperty = BindableProperty.Create("BadgeAlignment", typeof(BadgeAlignment), typeof(BadgeSetting), BadgeAlignment.Center);
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create("BackgroundColor", typeof(Color), typeof(BadgeSetting), Color.Default);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create("TextColor", typeof(Color), typeof(BadgeSetting), Color.Default);
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create("FontSize", typeof(double), typeof(BadgeSetting), 12.0);
        public static readonly BindableProperty OffsetProperty = BindableProperty.Create("Offset", typeof(Point), typeof(BadgeSetting), default(Point));

        public BadgeType BadgeType { get { return (BadgeType)this.GetValue(BadgeTypeProperty); } set { this.SetValue(BadgeTypeProperty, value); } }
        public BadgeAnimation BadgeAnimation { get { return (BadgeAnimation)this.GetValue(BadgeAnimationProperty); } set { this.SetValue(BadgeAnimationProperty, value); } }
        public BadgePosition BadgePosition { get { return (BadgePosition)this.GetValue(BadgePositionProperty); } set { this.SetValue(BadgePositionProperty, value); } }
        public BadgeAlignment BadgeAlignment { get { return (BadgeAlignment)this.GetValue(BadgeAlignmentProperty); } set { this.SetValue(BadgeAlignmentProperty, value); } }
        public Color BackgroundColor { get { return (Color)this.GetValue(BackgroundColorProperty); } set { this.SetValue(BackgroundColorProperty, value); } }
        public Color TextColor { get { return (Color)this.GetValue(TextColorProperty); } set { this.SetValue(TextColorProperty, value); } }
        public double FontSize { get { return (double)this.GetValue(FontSizeProperty); } set { this.SetValue(FontSizeProperty, value); } }
        public Point Offset { get { return (Point)this.GetValue(OffsetProperty); } set { this.SetValue(OffsetProperty, value); } }
    }

    /// <summary>
    /// No badge is drawn in this stub: the host sees only BadgeText, whereas Syncfusion's
    /// SfBadgeView renders the badge over its content.
    /// </summary>
    public class SfBadgeView : ContentView, IHostText
    {
        public static readonly BindableProperty BadgeTextProperty = BindableProperty.Create("BadgeText", typeof(string), typeof(SfBadgeView), null);
        public static readonly BindableProperty BadgeSettingsProperty = BindableProperty.Create("BadgeSettings", typeof(BadgeSetting), typeof(SfBadgeView), null,
            defaultValueCreator: b => new BadgeSetting());

        public string BadgeText { get { return (string)this.GetValue(BadgeTextProperty); } set { this.SetValue(BadgeTextProperty, value); } }
        public BadgeSetting BadgeSettings { get { return (BadgeSetting)this.GetValue(BadgeSettingsProperty); } set { this.SetValue(BadgeSettingsProperty, value); } }

        string IHostText.HostText
        {
            get { return this.BadgeText; }
        }
    }
}
