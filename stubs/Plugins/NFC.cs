// Stands in for Plugin.NFC (CrossNFC): the phone's NFC reader is a device; the host presents a tag (CrossNFC.Present), which raises OnMessageReceived while the app listens.
using Xamarin.Forms;

namespace Plugin.NFC
{
    public delegate void NdefMessageReceivedEventHandler(ITagInfo tagInfo);

    public interface ITagInfo
    {
        string SerialNumber { get; }
    }

    public interface INFC
    {
        bool IsAvailable { get; }
        bool IsEnabled { get; }
        void StartListening();
        void StopListening();
        event NdefMessageReceivedEventHandler OnMessageReceived;
    }

    public static class CrossNFC
    {
        static readonly NfcReader prp_Current = new NfcReader();

        /// <summary>Nothing to set up: the stand-in reader is there from the start.</summary>
        public static void Init()
        {
        }

        public static bool IsSupported
        {
            get { return true; }
        }

        public static INFC Current
        {
            get { return prp_Current; }
        }

        /// <summary>Host hook: a tag with this serial number is held to the phone. False when the app is not listening (the tag is not read).</summary>
        public static bool Present(string serialNumber)
        {
            return prp_Current.Read(new TagInfo(serialNumber));
        }
    }

    sealed class TagInfo : ITagInfo
    {
        internal TagInfo(string u_SerialNumber)
        {
            this.SerialNumber = u_SerialNumber;
        }

        public string SerialNumber { get; private set; }
    }

    sealed class NfcReader : INFC
    {
        volatile bool prp_Listening;

        public bool IsAvailable
        {
            get { return true; }
        }

        public bool IsEnabled
        {
            get { return true; }
        }

        public event NdefMessageReceivedEventHandler OnMessageReceived;

        public void StartListening()
        {
            this.prp_Listening = true;
        }

        public void StopListening()
        {
            this.prp_Listening = false;
        }

        /// <summary>A tag read while listening is handed to the app on the UI thread, as the plug-in does.</summary>
        internal bool Read(ITagInfo u_Tag)
        {
            if (!this.prp_Listening) return false;
            Device.BeginInvokeOnMainThread(() => this.OnMessageReceived?.Invoke(u_Tag));
            return true;
        }
    }
}
