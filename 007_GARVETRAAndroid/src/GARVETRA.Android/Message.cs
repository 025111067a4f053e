/*
 * Android implementation of IMessage, registered with the Xamarin.Forms dependency service. It
 * shows the message as a toast in the centre of the screen, and the two methods differ only in how
 * long it stays.
 */
using Android.App;
using Android.Widget;
using GARVETRA.Interfaces.Message;

[assembly: Xamarin.Forms.Dependency(typeof(GARVETRA.Droid.Custom_Renderers.Message.MessageRenderer))]

namespace GARVETRA.Droid.Custom_Renderers.Message
{
    public class MessageRenderer : IMessage
    {
        public void LongAlert(string u_Message)
        {
            Toast toast = Toast.MakeText(Android.App.Application.Context, u_Message, ToastLength.Long);
            // Centre gravity with zero offsets replaces the default toast position.
            toast.SetGravity(Android.Views.GravityFlags.Center, 0, 0);
            toast.Show();
        }

        public void ShortAlert(string u_Message)
        {
            Toast toast = Toast.MakeText(Android.App.Application.Context, u_Message, ToastLength.Short);
            toast.SetGravity(Android.Views.GravityFlags.Center, 0, 0);
            toast.Show();
        }
    }
}
