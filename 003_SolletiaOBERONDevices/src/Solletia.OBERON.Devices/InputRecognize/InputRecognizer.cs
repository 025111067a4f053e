/*
 * Tries to tell fast, scanner-like input apart from manual typing by timing how the text grows.
 * The caller passes the whole current text to Set_Input on each change. That call restarts a
 * stopwatch for the gap since the last change, starts a total stopwatch on the first non-empty
 * text and stops it when the text is empty. A 50 ms repeating timer waits until the text is longer
 * than five characters. It then checks whether the current gap is at least twice the average time
 * per character and that the average is under 100 ms. When both hold, it clears the text and
 * raises _InputRecognizer_Handler with an empty result.
 */
using System;
using System.Diagnostics;
using System.Timers;
namespace Solletia.OBERON.Devices.InputRecognize
{
    public class InputRecognizer
    {
        /// <summary>
        /// Limit in milliseconds per character. An average of 100 or more counts as human typing
        /// and raises nothing.
        /// </summary>
        const long CONST_AverageUserInput = 100;
        private Stopwatch _GlobalStopWatch;
        private Stopwatch _SingleCharStopWatch;
        private System.Timers.Timer _Timer;
        private string _Input;
        private bool _OnEvent_Inprogress;

        public InputRecognizer()
        {
            try
            {
                _SingleCharStopWatch = new Stopwatch();
                _GlobalStopWatch = new Stopwatch();
                _Input = string.Empty;
                _OnEvent_Inprogress = false;
                this.Set_Timer(50);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("InputRecognizer Constructor Error " + ex.Message);
            }
        }

        private long AverageEntryTimeOfChar
        {
            get
            {
                // Integer division: 13 characters in 260 ms give 20 ms per character. With no time
                // elapsed or no text, the average is 0.
                if (_GlobalStopWatch.ElapsedMilliseconds != 0)
                {
                    if (_Input.Length != 0)
                        return _GlobalStopWatch.ElapsedMilliseconds / _Input.Length;
                    else
                        return 0;
                }
                else
                    return 0;
            }
        }

        public void Set_Input(string u_Input)
        {
            try
            {
                _SingleCharStopWatch.Restart();

                // The total stopwatch is started only if it is not already running. It then keeps
                // measuring from the first character until an empty input stops it.
                if (_GlobalStopWatch.IsRunning == false)
                {
                    if (u_Input.Length >= 1 == true)
                        _GlobalStopWatch.Restart();
                }

                if (u_Input.Length == 0)
                    _GlobalStopWatch.Stop();

                Console.WriteLine(string.Format("Priemerný čas zadania jedného znaku {0}", _GlobalStopWatch.ElapsedMilliseconds));

                _Input = u_Input;
            }
            catch (Exception ex)
            {
                Console.WriteLine("InputRecognizer Set_Input Error " + ex.Message);
            }
        }

        private void Set_Timer(double u_Interval)
        {
            try
            {
                // The timer fires every 50 ms on a thread-pool thread, and AutoReset makes it
                // repeat.
                _Timer = new System.Timers.Timer(u_Interval);
                _Timer.Elapsed += new ElapsedEventHandler(this.OnTimedEvent);
                _Timer.AutoReset = true;
                _Timer.Enabled = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("InputRecognizer Set_Timer Error " + ex.Message);
            }
        }

        private void OnTimedEvent(Object source, ElapsedEventArgs e)
        {
            try
            {
                // This flag skips a tick while an earlier one is still running, since Elapsed can
                // be raised again before the handler returns.
                if (_OnEvent_Inprogress == true)
                    return;

                _OnEvent_Inprogress = true;

                if (_Input.Length <= 5)
                {
                    _OnEvent_Inprogress = false;
                    return;
                }

                // With an average of 20 ms per character, the event fires once the input has
                // paused for at least 40 ms.
                if (_SingleCharStopWatch.ElapsedMilliseconds >= (AverageEntryTimeOfChar * 2))
                {
                    if (AverageEntryTimeOfChar >= CONST_AverageUserInput)
                    {
                        _OnEvent_Inprogress = false;
                        return;
                    }

                    // The text is cleared before the event is raised, so later ticks see five
                    // characters or fewer and do not fire again for the same input.
                    _Input = string.Empty;

                    InputRecognizer_Result InputRecognizer_Result_Obj = new InputRecognizer_Result();

                    _InputRecognizer_Handler(this, InputRecognizer_Result_Obj);

                    _OnEvent_Inprogress = false;
                }
                else
                {
                    _OnEvent_Inprogress = false;
                }
            }
            catch (Exception ex)
            {
                _OnEvent_Inprogress = false;
                Console.WriteLine("InputRecognizer OnTimedEvent Error " + ex.Message);
            }
        }

        public delegate void InputRecognizer_Handler(InputRecognizer m, InputRecognizer_Result e);
        public event InputRecognizer_Handler _InputRecognizer_Handler;

        public class InputRecognizer_Result : EventArgs
        { }
    }
}
