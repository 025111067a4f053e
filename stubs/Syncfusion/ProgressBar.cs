// Stands in for Syncfusion.XForms.ProgressBar (SfCircularProgressBar): a progress value the host shows as a percentage; nothing is drawn.
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Syncfusion.XForms.ProgressBar
{
    public abstract class ProgressBarBase : View, IHostText
    {
        public static readonly BindableProperty ProgressProperty = BindableProperty.Create("Progress", typeof(double), typeof(ProgressBarBase), 0.0);
        public static readonly BindableProperty ProgressColorProperty = BindableProperty.Create("ProgressColor", typeof(Color), typeof(ProgressBarBase), Color.Default);
        public static readonly BindableProperty TrackColorProperty = BindableProperty.Create("TrackColor", typeof(Color), typeof(ProgressBarBase), Color.Default);
        public static readonly BindableProperty SegmentCountProperty = BindableProperty.Create("SegmentCount", typeof(int), typeof(ProgressBarBase), 1);
        public static readonly BindableProperty GapWidthProperty = BindableProperty.Create("GapWidth", typeof(double), typeof(ProgressBarBase), 0.0);

        public double Progress { get { return (double)this.GetValue(ProgressProperty); } set { this.SetValue(ProgressProperty, value); } }
        public Color ProgressColor { get { return (Color)this.GetValue(ProgressColorProperty); } set { this.SetValue(ProgressColorProperty, value); } }
        public Color TrackColor { get { return (Color)this.GetValue(TrackColorProperty); } set { this.SetValue(TrackColorProperty, value); } }
        public int SegmentCount { get { return (int)this.GetValue(SegmentCountProperty); } set { this.SetValue(SegmentCountProperty, value); } }
        public double GapWidth { get { return (double)this.GetValue(GapWidthProperty); } set { this.SetValue(GapWidthProperty, value); } }

        string IHostText.HostText
        {
            // Progress is printed as a percent as it stands, with no Minimum or Maximum applied.
            // SfCircularProgressBar maps Progress between Minimum and Maximum, which default to 0
            // and 100.
            get { return this.Progress.ToString("0", CultureInfo.InvariantCulture) + " %"; }
        }
    }

    public class SfCircularProgressBar : ProgressBarBase
    {
        public static readonly BindableProperty ShowProgressValueProperty = BindableProperty.Create("ShowProgressValue", typeof(bool), typeof(SfCircularProgressBar), true);

        public bool ShowProgressValue { get { return (bool)this.GetValue(ShowProgressValueProperty); } set { this.SetValue(ShowProgressValueProperty, value); } }
    }
}
