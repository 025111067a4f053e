/*
 * Holds the currently open bills downloaded from the cash register web service and answers lookups
 * over them by table number, sub-bill name or device identifier. LoadData checks communication
 * through AppEngine, fetches the bills, converts each to cls_BillOpen and replaces the BillsOpen
 * collection as a whole. The lookup methods and GetMaxDateTimeLastUpdate read only what the last
 * successful load stored. In MobileWaiter mode two ID lists remember which bills have already been
 * recorded for a service call or a payment request, and NotificationRemoveFromGeneratedList
 * forgets a bill so it can be recorded again.
 */
namespace GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses
{
    using CommunityToolkit.Mvvm.ComponentModel;
    using Solletia.Basic.Exceptions;
    using Solletia.OBERON.Stock;
    using Solletia.OBERON.Stock.CashRegisterOBERON;
    using Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen;
    using OBERONCashRegisterService;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Threading.Tasks;
    using static GARVETRA.AppEngine.AppEngine;
    using static Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen.BillOpen;

    /// <summary>
    /// BillsOpenFeatures
    /// </summary>
    public class BillsOpenFeatures : IDisposable
    {
        #region private

        /// <summary>
        /// CONST_ClassName
        /// </summary>
        private const string CONST_ClassName = "BillsOpenFeatures";

        #endregion

        #region prp - public AppEngine AppEngine

        /// <summary>
        /// prp_AppEngine
        /// </summary>
        private AppEngine prp_AppEngine = null;

        /// <summary>
        /// public AppEngine AppEngine
        /// </summary>
        public AppEngine AppEngine
        {
            get
            {
                return prp_AppEngine;
            }
        }

        #endregion

        #region prp - BlockingCollection<cls_BillOpen> BillsOpen

        /// <summary>
        /// prp_BillsOpen
        /// </summary>
        private BlockingCollection<cls_BillOpen> prp_BillsOpen = null;

        /// <summary>
        /// public BlockingCollection<cls_BillOpen> BillsOpen
        /// </summary>
        public BlockingCollection<cls_BillOpen> BillsOpen
        {
            get
            {
                return prp_BillsOpen;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// BillsOpenFeatures
        /// </summary>
        /// <param name="u_AppEngine">u_AppEngine</param>
        public BillsOpenFeatures(AppEngine u_AppEngine)
        {
            try
            {
                prp_AppEngine = u_AppEngine;

                // In this class the collection is only filled, enumerated and replaced; a plain
                // foreach over it reads the items without removing them.
                prp_BillsOpen = new BlockingCollection<cls_BillOpen>();

                // These lists hold bill IDNum values already recorded by
                // NotificationGenerateInDevice, one list per notification kind; each ID appears at
                // most once in a list because the method checks before adding.
                lc_BillOpenIDNums_HasGeneratedNotification_IsUserCallService = new List<long>();
                lc_BillOpenIDNums_HasGeneratedNotification_IsUserRequiredPayment = new List<long>();
            }
            catch (Exception e)
            {
                this.AppEngine.TrackError(e, System.Diagnostics.TraceEventType.Error, 1, string.Format("{0} - Constructor error: {1}.", CONST_ClassName, e.Message), true, null);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// LoadData
        /// </summary>
        /// <param name="u_CheckIsBusy">Check IsBusy</param>
        public ZalvonoException LoadData(bool u_CheckIsBusy)
        {
            ZalvonoException returnException = null;

            returnException = ZalvonoException.GetDefault();

            try
            {
                // BackgroundWorkerDelayLastExecute is called with the same arguments before the
                // communication check and again after the download, so it runs on both sides of
                // the network work.
                this.AppEngine.BackgroundWorkerDelayLastExecute(true, false, false);

                Task<ZalvonoException> t_Check;
                t_Check = this.AppEngine.CheckCommunication(u_CheckIsBusy, false);
                // Blocks the calling thread until the asynchronous communication check finishes;
                // on failure that result is returned unchanged and no bills are fetched.
                t_Check.Wait();
                if (!t_Check.Result.Result)
                {
                    return t_Check.Result;
                }

                OBERONCashRegisterService.BillOpen[] t_BillsOpen = null;
                returnException = this.AppEngine.WebServiceClient.GetBillsOpen(ref t_BillsOpen);
                if (!returnException.Result)
                {
                    // Only for error number 2 is the communication check started again with its
                    // second argument true; its task is not waited on and the service error is
                    // returned immediately.
                    if (returnException.ErrNumber == 2)
                    {
                        this.AppEngine.CheckCommunication(u_CheckIsBusy, true);
                    }
                    return returnException;
                }

                this.AppEngine.BackgroundWorkerDelayLastExecute(true, false, false);

                // New bills go into a fresh collection, so the old one stays in place until the
                // swap and lookups during a failed load still see the previous bills.
                BlockingCollection<cls_BillOpen> t_BillsOpenTemp = new BlockingCollection<cls_BillOpen>();
                foreach (OBERONCashRegisterService.BillOpen t_BillOpen in t_BillsOpen)
                {
                    // Each bill is created with false as its second constructor argument and then
                    // filled from the service object.
                    cls_BillOpen clsNew = new cls_BillOpen(AppEngine, false);
                    clsNew.FromWsBillOpen(t_BillOpen);

                    t_BillsOpenTemp.Add(clsNew);
                }

                // The lock is taken on the old collection object while the field is redirected.
                // Unlike the definitions list, the old collection is not cleared, so holders of
                // the earlier reference keep the previous bills.
                lock (prp_BillsOpen)
                {
                    prp_BillsOpen = t_BillsOpenTemp;
                }

                // Result turns true only after the swap; the early returns above carry the
                // communication or service error as received.
                returnException.Result = true;
            }
            catch (Exception e)
            {
                this.AppEngine.TrackError(e, System.Diagnostics.TraceEventType.Error, 2, string.Format("{0} - LoadData error: {1}.", CONST_ClassName, e.Message), true, null);
                returnException = ZalvonoException.Get(e.Message);
            }

            return returnException;
        }

        /// <summary>
        /// GetBillOpen
        /// </summary>
        /// <param name="u_TableNumber">u_TableNumber</param>
        /// <param name="u_SubBillName">u_SubBillName</param>
        /// <param name="urf_BillOpen">urf_BillOpen</param>
        /// <returns></returns>
        public ZalvonoException GetBillOpen(int u_TableNumber, string u_SubBillName, ref List<cls_BillOpen> urf_BillOpen)
        {
            ZalvonoException returnException = null;

            returnException = ZalvonoException.GetDefault();

            try
            {
                // Collects every bill for the table. A non-blank sub-bill name narrows the match
                // to bills whose SubBillName compares equal through string.Compare, which is
                // case-sensitive and culture-aware, while a null, empty or whitespace name keeps
                // all of the table's bills. Example: table 5 with sub-bills A and B and name "B"
                // yields one bill, and with name "" it yields two.
                List<cls_BillOpen> t_List = new List<cls_BillOpen>();
                foreach (cls_BillOpen t_cls_BillOpen in this.BillsOpen)
                {
                    if (t_cls_BillOpen.Number == u_TableNumber)
                    {
                        if (!string.IsNullOrWhiteSpace(u_SubBillName))
                        {
                            if (string.Compare(t_cls_BillOpen.SubBillName, u_SubBillName) == 0)
                            {
                                t_List.Add(t_cls_BillOpen);
                            }
                        }
                        else
                        {
                            t_List.Add(t_cls_BillOpen);
                        }
                    }
                }

                // An empty match gives error 9170, yet the ref list is still assigned below, so
                // unless an exception occurs the caller receives a list, possibly empty.
                if (t_List.Count == 0)
                {
                    returnException = ZalvonoException.Get(@"Účet nenájdený.", 9170);
                }
                else
                {
                    returnException.Result = true;
                }

                urf_BillOpen = t_List;
            }
            catch (Exception e)
            {
                this.AppEngine.TrackError(e, System.Diagnostics.TraceEventType.Error, 2, string.Format("{0} - GetBillOpen error: {1}.", CONST_ClassName, e.Message), true, null);
                returnException = ZalvonoException.Get(e.Message);
            }

            return returnException;
        }

        /// <summary>
        /// GetBillOpen
        /// </summary>
        /// <param name="u_DeviceIdentifier">u_DeviceIdentifier</param>
        /// <param name="urf_BillOpenIDNum">urf_BillOpenIDNum</param>
        /// <returns></returns>
        public ZalvonoException GetBillOpen(string u_DeviceIdentifier, ref long urf_BillOpenIDNum)
        {
            ZalvonoException returnException = null;

            returnException = ZalvonoException.GetDefault();

            try
            {
                // Zero doubles as the not-found marker, so a bill whose IDNum is 0 is reported as
                // if nothing matched.
                long t_BillOpenIDNum = 0;
                foreach (cls_BillOpen t_cls_BillOpen in this.BillsOpen)
                {
                    // The first bill whose ExternalGUID equals the device identifier wins and the
                    // loop stops there.
                    if (string.Compare(t_cls_BillOpen.ExternalGUID, u_DeviceIdentifier) == 0)
                    {
                        t_BillOpenIDNum = t_cls_BillOpen.IDNum;
                        break;
                    }
                }

                if (t_BillOpenIDNum == 0)
                {
                    returnException = ZalvonoException.Get(@"Účet nenájdený.", 9170);
                }
                else
                {
                    returnException.Result = true;
                }

                // The ref output is written in both outcomes, with 0 on a miss.
                urf_BillOpenIDNum =t_BillOpenIDNum;
            }
            catch (Exception e)
            {
                this.AppEngine.TrackError(e, System.Diagnostics.TraceEventType.Error, 2, string.Format("{0} - GetBillOpen error: {1}.", CONST_ClassName, e.Message), true, null);
                returnException = ZalvonoException.Get(e.Message);
            }

            return returnException;
        }

        /// <summary>
        /// GetMaxDateTimeLastUpdate
        /// </summary>
        /// <returns></returns>
        public DateTime GetMaxDateTimeLastUpdate()
        {
            // default(DateTime), equal to DateTime.MinValue, serves as the starting value and as
            // the result when there are no bills, the collection is null or enumeration throws.
            DateTime t_DateTime = default(DateTime);

            try
            {
                if (this.BillsOpen == null) { return default(DateTime); }

                foreach (cls_BillOpen t_cls_BillOpen in this.BillsOpen)
                {
                    // A default value means no bill has been seen yet, so the first bill seeds the
                    // maximum. Example with last-update ticks 100, 300 and 200: the value becomes
                    // 100, then 300, and stays 300. A bill whose own time is default leaves the
                    // value default, and the next bill seeds it.
                    if (t_DateTime == default(DateTime))
                    {
                        t_DateTime = t_cls_BillOpen.DateTime_LastUpdate;
                    }
                    else
                    {
                        if (t_cls_BillOpen.DateTime_LastUpdate > t_DateTime)
                        {
                            t_DateTime = t_cls_BillOpen.DateTime_LastUpdate;
                        }
                    }
                }

                return t_DateTime;
            }
            catch (Exception)
            {
                return default(DateTime);
            }
        }

        /// <summary>
        /// GenerateNotificationInDevice
        /// </summary>
        /// <returns></returns>
        public ZalvonoException NotificationGenerateInDevice()
        {
            ZalvonoException returnException = null;

            returnException = ZalvonoException.GetDefault();

            try
            {
                // Outside MobileWaiter mode nothing is recorded and success is returned at once.
                if (this.AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode != GARVETRA.AppEngine.AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.MobileWaiter)
                {
                    returnException.Result = true;
                    return returnException;
                }

                // Notification
                foreach (var e_item in this.BillsOpen)
                {
                    // Bills with IsUserCallService set go into the first list, and bills whose
                    // IsUserRequiredPayment is anything but No go into the second. Exists prevents
                    // duplicates, so repeated calls over the same bills leave both lists unchanged
                    // after the first pass.
                    if (e_item.IsUserCallService)
                    {
                        if (!lc_BillOpenIDNums_HasGeneratedNotification_IsUserCallService.Exists(delegate (long e) { return e == e_item.IDNum; }))
                        {
                            lc_BillOpenIDNums_HasGeneratedNotification_IsUserCallService.Add(e_item.IDNum);
                        }
                    }

                    if (e_item.IsUserRequiredPayment != enm_IsUserRequiredPayment.No)
                    {
                        if (!lc_BillOpenIDNums_HasGeneratedNotification_IsUserRequiredPayment.Exists(delegate (long e) { return e == e_item.IDNum; }))
                        {
                            lc_BillOpenIDNums_HasGeneratedNotification_IsUserRequiredPayment.Add(e_item.IDNum);
                        }
                    }
                }

                // Entries are only added here; a bill stays listed after its flags clear until
                // NotificationRemoveFromGeneratedList removes it.
                returnException.Result = true;
            }
            catch (Exception e)
            {
                this.AppEngine.TrackError(e, System.Diagnostics.TraceEventType.Error, 2, string.Format("{0} - GenerateNotificationInDevice error: {1}.", CONST_ClassName, e.Message), true, null);
                returnException = ZalvonoException.Get(e.Message);
            }

            return returnException;
        }

        /// <summary>
        /// NotificationRemoveFromGeneratedList
        /// </summary>
        /// <param name="u_BillOpenIDNum">u_BillOpenIDNum</param>
        public void NotificationRemoveFromGeneratedList(long u_BillOpenIDNum)
        {
            try
            {
                // This is the same mode check as in NotificationGenerateInDevice, so outside
                // MobileWaiter the lists are left untouched.
                if (this.AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode != GARVETRA.AppEngine.AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.MobileWaiter)
                {
                    return;
                }

                // List.Remove drops the first matching entry and returns false without error when
                // the ID is absent; because adding avoids duplicates, one call clears the ID from
                // each list.
                lc_BillOpenIDNums_HasGeneratedNotification_IsUserCallService.Remove(u_BillOpenIDNum);
                lc_BillOpenIDNums_HasGeneratedNotification_IsUserRequiredPayment.Remove(u_BillOpenIDNum);
            }
            catch (Exception e)
            {
                this.AppEngine.TrackError(e, System.Diagnostics.TraceEventType.Error, 2, string.Format("{0} - NotificationRemoveFromGeneratedList error: {1}.", CONST_ClassName, e.Message), true, null);
            }
        }
        #endregion

        #region IDisposable Support

        /// <summary>
        /// disposedValue
        /// </summary>
        private bool disposedValue = false;

        /// <summary>
        /// lc_BillOpenIDNums_HasGeneratedNotification
        /// </summary>
        private List<long> lc_BillOpenIDNums_HasGeneratedNotification_IsUserCallService = new List<long>();

        /// <summary>
        /// lc_BillOpenIDNums_HasGeneratedNotification
        /// </summary>
        private List<long> lc_BillOpenIDNums_HasGeneratedNotification_IsUserRequiredPayment = new List<long>();

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">disposing</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                try
                {
                    if (prp_BillsOpen != null)
                    {
                        // Only the reference is dropped. Afterwards BillsOpen is null,
                        // GetMaxDateTimeLastUpdate returns the default value, and lookups by table
                        // or device fail inside their loops and return the error from their catch
                        // blocks.
                        prp_BillsOpen = null;
                    }
                }
                catch (Exception) { }

                // The flag makes repeated Dispose calls do nothing; the two notification ID lists
                // are not cleared here.
                disposedValue = true;
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
