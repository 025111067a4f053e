// Stands in for Android.OS (Mono.Android): Bundle, PersistableBundle (no values: nothing in the app puts any), IBinder and Binder.
namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object
    {
    }

    public sealed class PersistableBundle : Java.Lang.Object
    {
    }

    public interface IBinder
    {
    }

    public class Binder : Java.Lang.Object, IBinder
    {
    }
}
