/*
 * Tracks when each periodic background job last ran and answers whether it is due again. Each
 * IsTimeOut getter subtracts its job's timestamp from the current local time and compares the
 * result with an interval in seconds. When a timestamp is unset, the getter first stamps it with
 * the current time, so a query both reads and writes state. The constructor and DelayLastExecute
 * push timestamps forward to now, postponing the jobs.
 */
using System;

namespace GARVETRA.AppEngine.BackgroundWorker
{
    //############################################
    /// <summary>
    /// cls_BackgroundWorkerData contains methods that maintains a history of successful background worker executions
    /// </summary>
    //############################################
    internal class cls_BackgroundWorkerData
    {
        public enum enm_DoWorkType: byte
        {
            None = 0,
            Ping = 1,
            Tables = 2,
            StockCards = 3,
            ActiveBillOpen = 5,
        }

        /// <summary>
        /// Intervals are in seconds, matching the TotalSeconds comparisons in the IsTimeOut
        /// getters.
        /// </summary>
        public const int CONST_PingInterval = 30;
        public const int CONST_TablesInterval = 30;
        public const int CONST_StockCardsInterval = 60;
        /// <summary>
        /// 15 * 60 is 900 seconds, fifteen minutes.
        /// </summary>
        public const int CONST_ActiveBillRefreshAfterResume = 15 * 60;
        public const int CONST_ActiveBillOpenInterval = 40;

        public enm_DoWorkType DoWorkType { get; set; }
        public DateTime Ping_LastExecute { get; set; }
        public DateTime Tables_LastExecute { get; set; }
        public DateTime StockCards_LastExecute { get; set; }
        public DateTime ActiveBillOpen_LastExecute { get; set; }
        public bool Ping_IsTimeOut
        {
            get
            {
                TimeSpan T;

                // An unset timestamp is set to now, so the first query returns false and starts a
                // fresh interval instead of treating the job as long overdue.
                if (Ping_LastExecute == default(DateTime)) Ping_LastExecute = DateTime.Now;
                T = default(TimeSpan);
                T = DateTime.Now.Subtract(Ping_LastExecute);
                // The comparison is strictly greater than, so 30 seconds after the last run still
                // returns false and 31 seconds returns true.
                if (T.TotalSeconds > CONST_PingInterval) return true;
                return false;
            }
        }//by date time
        public bool Tables_IsTimeOut
        {
            get
            {
                TimeSpan T;

                if (Tables_LastExecute == default(DateTime)) Tables_LastExecute = DateTime.Now;
                T = default(TimeSpan);
                T = DateTime.Now.Subtract(Tables_LastExecute);
                if (T.TotalSeconds > CONST_TablesInterval) return true;
                return false;
            }
        }//by date time
        public bool StockCards_IsTimeOut
        {
            get
            {
                TimeSpan T;

                if (StockCards_LastExecute == default(DateTime)) StockCards_LastExecute = DateTime.Now;
                T = default(TimeSpan);
                T = DateTime.Now.Subtract(StockCards_LastExecute);
                // Same pattern with a 60-second window: 45 seconds elapsed gives false, 61 gives
                // true.
                if (T.TotalSeconds > CONST_StockCardsInterval) return true;
                return false;
            }
        }//by date time
        public bool ActiveBillOpen_IsTimeOut
        {
            get
            {
                TimeSpan T;

                if (ActiveBillOpen_LastExecute == default(DateTime)) ActiveBillOpen_LastExecute = DateTime.Now;
                T = default(TimeSpan);
                T = DateTime.Now.Subtract(ActiveBillOpen_LastExecute);
                // The window here is 40 seconds, so 41 seconds since the last stamp returns true.
                if (T.TotalSeconds > CONST_ActiveBillOpenInterval) return true;
                return false;
            }
        }//by date time

        //############################################
        /// <summary>
        /// Constructor
        /// </summary>
        //############################################
        public cls_BackgroundWorkerData()
        {
            try
            {
                // All timestamps start at now, so no job is due until its first interval has
                // passed.
                DelayLastExecute(true, true, true);
            }
            catch (Exception)
            {
            }
        }

        //############################################
        /// <summary>
        /// Delays the LastExecute values for the types True
        /// </summary>
        /// <param name="u_Tables"></param>
        /// <param name="u_StockCards"></param>
        /// <param name="u_ActiveBillOpen"></param>
        //############################################
        public void DelayLastExecute(bool u_Tables, bool u_StockCards, bool u_ActiveBillOpen)
        {
            try
            {
                // Ping is always restamped, whatever the flags; only the other three are optional.
                // For example, DelayLastExecute(false, true, false) postpones Ping and StockCards
                // but leaves Tables and ActiveBillOpen on their existing schedule.
                Ping_LastExecute = DateTime.Now;
                if (u_Tables) Tables_LastExecute = DateTime.Now;
                if (u_StockCards) StockCards_LastExecute = DateTime.Now;
                if (u_ActiveBillOpen) ActiveBillOpen_LastExecute = DateTime.Now;
            }
            catch (Exception)
            {
            }
        }
    }
}
