// Stands in for ZXing.Net.Mobile's camera scanner (ZXing.Mobile.MobileBarcodeScanner): the camera is a device; Scan answers with the text the host presents (MobileBarcodeScanner.Present), as a ZXing.Result of the served ZXing.Net package, or null when cancelled.
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        public List<BarcodeFormat> PossibleFormats { get; set; } = new List<BarcodeFormat>();
        public bool? TryHarder { get; set; }
    }

    public class MobileBarcodeScanner
    {
        #region ' Host hook '

        static readonly object s_Lock = new object();
        static readonly Queue<string> s_Presented = new Queue<string>();
        static readonly Queue<TaskCompletionSource<string>> s_Waiting = new Queue<TaskCompletionSource<string>>();

        /// <summary>Host hook: the camera reads <paramref name="text"/> (null: the user cancels). It answers the scan that waits, else the next Scan.</summary>
        public static void Present(string text)
        {
            TaskCompletionSource<string> lc_Waiting = null;
            lock (s_Lock)
            {
                if (s_Waiting.Count > 0) lc_Waiting = s_Waiting.Dequeue();
                else s_Presented.Enqueue(text);
            }
            if (lc_Waiting != null) lc_Waiting.TrySetResult(text);
        }

        /// <summary>True while a Scan waits for the host's answer.</summary>
        public static bool IsScanning
        {
            get { lock (s_Lock) return s_Waiting.Count > 0; }
        }

        #endregion

        public string CancelButtonText { get; set; }

        /// <summary>There is no lens to focus.</summary>
        public void AutoFocus()
        {
        }

        /// <summary>The camera's answer: the text the host presented (waiting for it, without blocking, when none is there yet), or null when cancelled.</summary>
        public async Task<Result> Scan(MobileBarcodeScanningOptions options)
        {
            TaskCompletionSource<string> lc_Answer = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
            lock (s_Lock)
            {
                if (s_Presented.Count > 0) lc_Answer.SetResult(s_Presented.Dequeue());
                else s_Waiting.Enqueue(lc_Answer);
            }
            string lc_Text = await lc_Answer.Task;
            if (lc_Text == null) return null;
            BarcodeFormat lc_Format = options != null && options.PossibleFormats != null && options.PossibleFormats.Count > 0 ? options.PossibleFormats[0] : BarcodeFormat.QR_CODE;
            return new Result(lc_Text, Encoding.UTF8.GetBytes(lc_Text), new ResultPoint[0], lc_Format);
        }
    }
}
