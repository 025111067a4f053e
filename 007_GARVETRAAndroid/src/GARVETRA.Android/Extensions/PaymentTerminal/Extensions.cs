/*
 * Extension methods for tasks and strings. One waits on a task for at most a given time and
 * reports its status. The other three parse a string into a long, decimal or DateTime, and return
 * the caller's default when parsing fails.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace GARVETRA.Droid.Extensions.PaymentTerminal
{
    public static class Extension
    {
        // https://stackoverflow.com/questions/4238345/asynchronously-wait-for-taskt-to-complete-with-timeout
        public static async Task<TaskStatus> TimeoutAfter<TResult>(this Task<TResult> u_Task, TimeSpan u_Timeout)
        {
            // A finished task, or a zero or negative timeout, skips the wait, so the status is
            // read at once. The task is only observed here, never cancelled.
            if (!u_Task.IsCompleted && (u_Timeout > TimeSpan.Zero))
            {
                using (var m_Cts = new CancellationTokenSource())
                {
                    // The wait ends when the task or the delay finishes first. A task done in 200
                    // ms against a 2000 ms timeout returns RanToCompletion after about 200 ms.
                    await Task.WhenAny(u_Task, Task.Delay(u_Timeout, m_Cts.Token)).ConfigureAwait(false);
                    // Cancelling stops the pending delay when the task finished first.
                    m_Cts.Cancel();
                }
            }
            return u_Task.Status;
        }

        public static long ToLongOrDefault(this string u_Value, long u_Default)
        {
            // Null, empty, non-numeric or overflowing input falls back to the default.
            if (!long.TryParse(u_Value, out var myResult))
            {
                myResult = u_Default;
            }
            return myResult;
        }

        public static decimal ToDecimalOrDefault(this string u_Value, decimal u_Default)
        {
            if (!decimal.TryParse(u_Value, out var myResult))
            {
                myResult = u_Default;
            }
            return myResult;
        }

        public static DateTime ToDateTimeOrDefault(this string u_Value, string u_Format, DateTime u_Default)
        {
            // Only strings exactly matching the format under the invariant culture parse; anything
            // else yields the default.
            if (!DateTime.TryParseExact(u_Value, u_Format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var myResult))
            {
                myResult = u_Default;
            }
            return myResult;
        }
    }
}
