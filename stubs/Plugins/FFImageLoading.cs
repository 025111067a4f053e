// Stands in for FFImageLoading.Forms (CachedImage): an Xamarin.Forms Image; nothing is downloaded, cached or downsampled.
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        /// <summary>
        /// Stored only here; FFImageLoading downsamples images to view size when true.
        /// </summary>
        public static readonly BindableProperty DownsampleToViewSizeProperty = BindableProperty.Create("DownsampleToViewSize", typeof(bool), typeof(CachedImage), false);

        public bool DownsampleToViewSize { get { return (bool)this.GetValue(DownsampleToViewSizeProperty); } set { this.SetValue(DownsampleToViewSizeProperty, value); } }
    }
}
