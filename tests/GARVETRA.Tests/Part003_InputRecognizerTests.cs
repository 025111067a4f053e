/*
 * Checks that InputRecognizer tells a scanner from a person by how fast its input grows. Each call
 * to Set_Input passes the whole text so far, one character longer than the last. The handler event
 * fires for a burst with no pauses. It does not fire for six prefixes typed 150 ms apart.
 */
using System.Threading;
using Solletia.OBERON.Devices.InputRecognize;
using Xunit;

namespace GARVETRA.Tests
{
    // Timing test: it runs alone, so other tests do not delay the recognizer's timer.
    [CollectionDefinition(nameof(Part003_InputRecognizerTests), DisableParallelization = true)]
    [Collection(nameof(Part003_InputRecognizerTests))]
    public class Part003_InputRecognizerTests
    {
        [Fact]
        public void SetInput_ScannerSpeed_RaisesEvent_PersonSpeed_DoesNot()
        {
            // A scanner types the whole code at once.
            InputRecognizer lc_Scanner = new InputRecognizer();
            using ManualResetEventSlim lc_ScannerEvent = new ManualResetEventSlim();
            lc_Scanner._InputRecognizer_Handler += (u_Sender, u_Result) => lc_ScannerEvent.Set();

            string lc_Code = "8588000123456";
            for (int i = 1; i <= lc_Code.Length; i++)
                lc_Scanner.Set_Input(lc_Code.Substring(0, i));

            // The event may come from the recognizer's timer after Set_Input returns, so the test
            // waits up to five seconds for it.
            Assert.True(lc_ScannerEvent.Wait(5000));

            // A person types six characters, 150 ms each.
            InputRecognizer lc_Person = new InputRecognizer();
            using ManualResetEventSlim lc_PersonEvent = new ManualResetEventSlim();
            lc_Person._InputRecognizer_Handler += (u_Sender, u_Result) => lc_PersonEvent.Set();

            string lc_Text = "123456";
            for (int i = 1; i <= lc_Text.Length; i++)
            {
                lc_Person.Set_Input(lc_Text.Substring(0, i));
                Thread.Sleep(150);
            }

            // The 500 ms wait after the last pause gives the timer time to fire; no event in that
            // time is the expected result.
            Assert.False(lc_PersonEvent.Wait(500));
        }
    }
}
