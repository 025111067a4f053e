// Stands in for Xamarin.Forms: Device and the one UI dispatcher (a queue drained by the host's main thread, timers, SynchronizationContext).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public interface IDispatcher
    {
        void BeginInvokeOnMainThread(Action action);
        bool IsInvokeRequired { get; }
    }

    public enum TargetIdiom
    {
        Unsupported,
        Phone,
        Tablet,
        Desktop,
        TV,
        Watch
    }

    public enum NamedSize
    {
        Default,
        Micro,
        Small,
        Medium,
        Large,
        Body,
        Header,
        Title,
        Subtitle,
        Caption
    }

    public static class Device
    {
        public const string iOS = "iOS";
        public const string Android = "Android";
        public const string UWP = "UWP";

        /// <summary>
        /// RuntimePlatform is fixed to Android in this stub, unlike Xamarin.Forms, which reports
        /// the platform the app actually runs on.
        /// </summary>
        public static string RuntimePlatform
        {
            get { return Android; }
        }

        /// <summary>
        /// Idiom is always Phone here, whereas Xamarin.Forms reports the idiom of the device in
        /// use.
        /// </summary>
        public static TargetIdiom Idiom
        {
            get { return TargetIdiom.Phone; }
        }

        /// <summary>
        /// Until some thread has entered the UI queue (s_MainThread still null), this gives false
        /// on every thread; in Xamarin.Forms it is true on any thread other than the platform's
        /// main thread.
        /// </summary>
        public static bool IsInvokeRequired
        {
            get { return UiDispatcher.IsInvokeRequired; }
        }

        /// <summary>
        /// The action is only queued here and runs when the host or a test drains UiDispatcher
        /// through RunPending, RunUntilIdle or RunUntil, not on its own on a platform main thread
        /// as in Xamarin.Forms.
        /// </summary>
        public static void BeginInvokeOnMainThread(Action action)
        {
            UiDispatcher.Post(action, false);
        }

        public static Task InvokeOnMainThreadAsync(Action action)
        {
            return InvokeOnMainThreadAsync<object>(() => { action(); return (object)null; });
        }

        public static Task<T> InvokeOnMainThreadAsync<T>(Func<T> func)
        {
            TaskCompletionSource<T> lc_Completion = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            UiDispatcher.Post(() =>
            {
                try { lc_Completion.SetResult(func()); }
                catch (Exception lc_Exception) { lc_Completion.SetException(lc_Exception); }
            }, false);
            return lc_Completion.Task;
        }

        public static Task InvokeOnMainThreadAsync(Func<Task> funcTask)
        {
            return InvokeOnMainThreadAsync<object>(async () => { await funcTask(); return null; });
        }

        public static Task<T> InvokeOnMainThreadAsync<T>(Func<Task<T>> funcTask)
        {
            TaskCompletionSource<T> lc_Completion = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            UiDispatcher.Post(async () =>
            {
                try { lc_Completion.SetResult(await funcTask()); }
                catch (Exception lc_Exception) { lc_Completion.SetException(lc_Exception); }
            }, false);
            return lc_Completion.Task;
        }

        /// <summary>
        /// This timer fires only while the queue is being drained: once due, its callback is queued
        /// as a timer item, and a true result re-arms it one interval after that run, so with no
        /// draining it never fires.
        /// </summary>
        public static void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            UiDispatcher.StartTimer(interval, callback);
        }

        public static double GetNamedSize(NamedSize size, Type targetElementType)
        {
            return GetNamedSize(size, targetElementType, false);
        }

        /// <summary>
        /// The sizes are fixed numbers in this stub and useOldSizes is ignored, unlike
        /// Xamarin.Forms, which takes named sizes from the platform.
        /// </summary>
        public static double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Header: return 96;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Caption: return 12;
                default: return targetElementType != null && typeof(Button).IsAssignableFrom(targetElementType) ? 14 : 14;
            }
        }

        public static double GetNamedSize(NamedSize size, Element targetElement)
        {
            return GetNamedSize(size, targetElement != null ? targetElement.GetType() : null);
        }
    }

    /// <summary>The one UI queue: every "main thread" call lands here and runs when the host (or a test) drains it.</summary>
    internal sealed class UiDispatcher : IDispatcher
    {
        internal static readonly UiDispatcher Instance = new UiDispatcher();

        sealed class TimerEntry
        {
            public DateTime Due;
            public TimeSpan Interval;
            public Func<bool> Callback;
        }

        sealed class WorkItem
        {
            public Action Action;
            public bool IsTimer;
        }

        static readonly object s_Lock = new object();
        static readonly Queue<WorkItem> s_Queue = new Queue<WorkItem>();
        static readonly List<TimerEntry> s_Timers = new List<TimerEntry>();
        static Thread s_MainThread;
        static readonly UiSynchronizationContext s_Context = new UiSynchronizationContext();
        static DateTime s_LastWork = DateTime.UtcNow;

        void IDispatcher.BeginInvokeOnMainThread(Action action)
        {
            Post(action, false);
        }

        bool IDispatcher.IsInvokeRequired
        {
            get { return IsInvokeRequired; }
        }

        internal static bool IsInvokeRequired
        {
            get
            {
                Thread lc_Main = s_MainThread;
                return lc_Main != null && lc_Main != Thread.CurrentThread;
            }
        }

        internal static bool IsMainThread
        {
            get
            {
                Thread lc_Main = s_MainThread;
                return lc_Main == null || lc_Main == Thread.CurrentThread;
            }
        }

        /// <summary>Makes the calling thread the UI thread: it drains the queue and carries the UI SynchronizationContext.</summary>
        internal static void EnterMainThread()
        {
            s_MainThread = Thread.CurrentThread;
            if (SynchronizationContext.Current != s_Context) SynchronizationContext.SetSynchronizationContext(s_Context);
        }

        internal static void Post(Action u_Action, bool u_IsTimer)
        {
            if (u_Action == null) throw new ArgumentNullException("action");
            lock (s_Lock)
            {
                s_Queue.Enqueue(new WorkItem { Action = u_Action, IsTimer = u_IsTimer });
                Monitor.PulseAll(s_Lock);
            }
        }

        internal static void StartTimer(TimeSpan u_Interval, Func<bool> u_Callback)
        {
            lock (s_Lock)
            {
                s_Timers.Add(new TimerEntry { Due = DateTime.UtcNow + u_Interval, Interval = u_Interval, Callback = u_Callback });
                Monitor.PulseAll(s_Lock);
            }
        }

        static void QueueDueTimers()
        {
            DateTime lc_Now = DateTime.UtcNow;
            for (int lc_Index = s_Timers.Count - 1; lc_Index >= 0; lc_Index--)
            {
                TimerEntry lc_Timer = s_Timers[lc_Index];
                if (lc_Timer.Due > lc_Now) continue;
                s_Timers.RemoveAt(lc_Index);
                s_Queue.Enqueue(new WorkItem
                {
                    IsTimer = true,
                    Action = () =>
                    {
                        if (lc_Timer.Callback())
                        {
                            lock (s_Lock)
                            {
                                lc_Timer.Due = DateTime.UtcNow + lc_Timer.Interval;
                                s_Timers.Add(lc_Timer);
                            }
                        }
                    }
                });
            }
        }

        /// <summary>Runs what is queued now (and timers that are due). Returns how many non-timer items ran.</summary>
        internal static int RunPending()
        {
            EnterMainThread();
            int lc_Count = 0;
            int lc_Limit;
            lock (s_Lock)
            {
                QueueDueTimers();
                lc_Limit = s_Queue.Count;
            }
            while (true)
            {
                WorkItem lc_Item;
                lock (s_Lock)
                {
                    if (s_Queue.Count == 0) break;
                    lc_Item = s_Queue.Dequeue();
                    if (!lc_Item.IsTimer) s_LastWork = DateTime.UtcNow;
                }
                if (!lc_Item.IsTimer) lc_Count++;
                Run(lc_Item.Action);
                if (--lc_Limit <= 0)
                {
                    lock (s_Lock)
                    {
                        QueueDueTimers();
                        lc_Limit = s_Queue.Count;
                    }
                }
            }
            return lc_Count;
        }

        static void Run(Action u_Action)
        {
            try
            {
                u_Action();
            }
            catch (Exception lc_Exception)
            {
                Host.ReportUnhandled(lc_Exception);
            }
        }

        /// <summary>Drains until the queue has stayed empty for u_Settle (work from other threads posts back). False when u_Timeout passed first.</summary>
        internal static bool RunUntilIdle(TimeSpan u_Settle, TimeSpan u_Timeout)
        {
            EnterMainThread();
            DateTime lc_End = DateTime.UtcNow + u_Timeout;
            DateTime lc_IdleSince = DateTime.UtcNow;
            while (true)
            {
                if (RunPending() > 0) lc_IdleSince = DateTime.UtcNow;
                DateTime lc_Now = DateTime.UtcNow;
                if (lc_Now - lc_IdleSince >= u_Settle) return true;
                if (lc_Now >= lc_End) return false;
                lock (s_Lock)
                {
                    if (s_Queue.Count > 0) continue;
                    DateTime lc_WakeAt = lc_IdleSince + u_Settle;
                    if (lc_End < lc_WakeAt) lc_WakeAt = lc_End;
                    foreach (TimerEntry lc_Timer in s_Timers)
                    {
                        if (lc_Timer.Due < lc_WakeAt) lc_WakeAt = lc_Timer.Due;
                    }
                    TimeSpan lc_Wait = lc_WakeAt - DateTime.UtcNow;
                    if (lc_Wait > TimeSpan.Zero) Monitor.Wait(s_Lock, lc_Wait);
                }
            }
        }

        /// <summary>Drains until u_Condition holds. False when u_Timeout passed first.</summary>
        internal static bool RunUntil(Func<bool> u_Condition, TimeSpan u_Timeout)
        {
            EnterMainThread();
            DateTime lc_End = DateTime.UtcNow + u_Timeout;
            while (true)
            {
                RunPending();
                if (u_Condition()) return true;
                if (DateTime.UtcNow >= lc_End) return false;
                lock (s_Lock)
                {
                    if (s_Queue.Count > 0) continue;
                    DateTime lc_WakeAt = DateTime.UtcNow.AddMilliseconds(50);
                    foreach (TimerEntry lc_Timer in s_Timers)
                    {
                        if (lc_Timer.Due < lc_WakeAt) lc_WakeAt = lc_Timer.Due;
                    }
                    TimeSpan lc_Wait = lc_WakeAt - DateTime.UtcNow;
                    if (lc_Wait > TimeSpan.Zero) Monitor.Wait(s_Lock, lc_Wait);
                }
            }
        }

        internal static int PendingCount
        {
            get { lock (s_Lock) { return s_Queue.Count; } }
        }

        internal static void Reset()
        {
            lock (s_Lock)
            {
                s_Queue.Clear();
                s_Timers.Clear();
            }
        }

        sealed class UiSynchronizationContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state)
            {
                UiDispatcher.Post(() => d(state), false);
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                if (UiDispatcher.IsMainThread)
                {
                    d(state);
                    return;
                }
                using (ManualResetEventSlim lc_Done = new ManualResetEventSlim())
                {
                    Exception lc_Error = null;
                    UiDispatcher.Post(() =>
                    {
                        try { d(state); }
                        catch (Exception lc_Exception) { lc_Error = lc_Exception; }
                        finally { lc_Done.Set(); }
                    }, false);
                    lc_Done.Wait();
                    if (lc_Error != null) throw lc_Error;
                }
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }
    }

    /// <summary>The stand-in's trace: one line per event worth knowing (skipped XAML attributes, failed bindings).</summary>
    internal static class XfTrace
    {
        static readonly HashSet<string> s_Once = new HashSet<string>();

        internal static void Write(string u_Line)
        {
            Host.WriteTrace(u_Line);
        }

        /// <summary>Writes the line the first time only.</summary>
        internal static void Once(string u_Line)
        {
            lock (s_Once)
            {
                if (!s_Once.Add(u_Line)) return;
            }
            Host.WriteTrace(u_Line);
        }
    }
}
