// Solletia.Basic (the maker's base library, missing from the first commit): Timers.Time, pauses and time-outs, written from its callers.
using System;
using System.Threading;

namespace Solletia.Basic.Timers
{
    public static class Time
    {
        /// <summary>
        /// Pozastaví aktuálne vlákno na zadaný počet milisekúnd.
        /// </summary>
        public static void Pause(int u_Milliseconds)
        {
            Thread.Sleep(u_Milliseconds);
        }

        /// <summary>
        /// Indikuje, či od u_StartTicks (Environment.TickCount) uplynulo aspoň u_TimeOut milisekúnd.
        /// </summary>
        public static bool IsTimeOut(int u_StartTicks, int u_TimeOut)
        {
            return unchecked(Environment.TickCount - u_StartTicks) >= u_TimeOut;
        }
    }
}
