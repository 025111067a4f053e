/*
 * Keeps an in-memory list of bill-open definitions fetched from the cash register web service and
 * lets callers look one up by table number. LoadData first raises the loading event and confirms
 * communication through AppEngine. It then downloads the definitions, converts each one and swaps
 * the finished list into Items. GetBillOpenDefinition only scans whatever Items holds at that
 * moment, so it finds nothing until a load has succeeded. Errors are logged through
 * AppEngine.TrackError and returned as ZalvonoException results rather than thrown.
 */
namespace GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses
{
    using Solletia.Basic.Exceptions;
    using Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpenDefinition;
    using OBERONCashRegisterService;
    using System;
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;

    /// <summary>
    /// BillsOpenDefinitionFeatures
    /// </summary>
    public partial class BillsOpenDefinitionFeatures : IDisposable
    {
        #region private

        /// <summary>
        /// CONST_ClassName
        /// </summary>
        private const string CONST_ClassName = "BillsOpenDefinitionFeatures";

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

        #region prp - ObservableCollection<cls_BillOpenDefinition> Items

        /// <summary>
        /// public ObservableCollection<cls_BillOpenDefinition> Items 
        /// </summary>
        public ObservableCollection<cls_BillOpenDefinition> Items
        {
            get
            {
                return prp_Items;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// BillsOpenDefinitionFeatures
        /// </summary>
        /// <param name="u_AppEngine">u_AppEngine</param>
        public BillsOpenDefinitionFeatures(AppEngine u_AppEngine)
        {
            try
            {
                prp_AppEngine = u_AppEngine;

                prp_Items = new ObservableCollection<cls_BillOpenDefinition>();
            }
            catch (Exception e)
            {
                // The error is logged through the engine assigned just above, and the instance is
                // still created.
                this.AppEngine.TrackError(e, System.Diagnostics.TraceEventType.Error, 1, string.Format("{0} - Constructor error: {1}.", CONST_ClassName, e.Message), true, null);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// LoadData
        /// </summary>
        /// <param name="u_CheckIsBusy">u_CheckIsBusy</param>
        public ZalvonoException LoadData(bool u_CheckIsBusy)
        {
            ZalvonoException returnException = null;

            // The result starts from the default and Result is set true only at the end; both
            // early returns below hand back a result whose Result is false.
            returnException = ZalvonoException.GetDefault();

            try
            {
                #region LoadingTablesFinish event
                // The loading notification is raised before any network work, and any exception
                // from its handlers is swallowed so that a listener failure cannot stop the load.
                try
                {
                    this.AppEngine.OnAplicationLoading(new AppEngine.cls_AplicationLoadingEventArgs(AppEngine.cls_AplicationLoadingEventArgs.enm_AplicationLoading.LoadTablesAndBills));
                }
                catch (Exception) { }
                #endregion

                Task<ZalvonoException> t_Check;
                t_Check = this.AppEngine.CheckCommunication(u_CheckIsBusy, false);
                // Blocks the calling thread until the asynchronous communication check finishes;
                // on failure its own result is returned unchanged and the service is never called.
                t_Check.Wait();
                if (!t_Check.Result.Result)
                {
                    return t_Check.Result;
                }

                OBERONCashRegisterService.BillOpenDefinition[] t_BillsOpenDefinition = null;
                // The service fills the array through the ref parameter and reports success or
                // failure in the returned object.
                returnException = this.AppEngine.WebServiceClient.GetBillsOpenDefinition(ref t_BillsOpenDefinition);
                if (!returnException.Result)
                {
                    // Only for error number 2 is the communication check started again, this time
                    // with its second argument true; that task is not waited on, so the caller
                    // gets the service error at once.
                    if (returnException.ErrNumber == 2)
                    {
                        this.AppEngine.CheckCommunication(u_CheckIsBusy, true);
                    }
                    return returnException;
                }

                // Definitions are built into a separate collection first, so Items keeps its
                // previous content if a conversion throws. A null array from the service also ends
                // in the catch below.
                ObservableCollection<cls_BillOpenDefinition> t_BillsOpenDefinitionTemp = new ObservableCollection<cls_BillOpenDefinition>();
                foreach (OBERONCashRegisterService.BillOpenDefinition t_BillOpenDefinition in t_BillsOpenDefinition)
                {
                    cls_BillOpenDefinition clsNew = new cls_BillOpenDefinition();
                    clsNew.From(AppEngine, t_BillOpenDefinition);

                    t_BillsOpenDefinitionTemp.Add(clsNew);
                }

                // The old collection is cleared before the field is pointed at the new one, so
                // code still holding the previous Items reference sees it emptied rather than
                // stale.
                lock (prp_Items)
                {
                    prp_Items.Clear();
                    prp_Items = t_BillsOpenDefinitionTemp;
                }

                returnException.Result = true;
                return returnException;
            }
            catch (Exception e)
            {
                this.AppEngine.TrackError(e, System.Diagnostics.TraceEventType.Error, 2, string.Format("{0} - LoadData error: {1}.", CONST_ClassName, e.Message), true, null);
                returnException = ZalvonoException.Get(e.Message);
            }

            return returnException;
        }

        /// <summary>
        /// GetBillOpenDefinition
        /// </summary>
        /// <param name="u_TableNumber">u_TableNumber</param>
        /// <param name="urf_BillOpenDefinition">urf_BillOpenDefinition</param>
        /// <returns></returns>
        public ZalvonoException GetBillOpenDefinition(int u_TableNumber, ref cls_BillOpenDefinition urf_BillOpenDefinition)
        {
            ZalvonoException returnException = null;

            returnException = ZalvonoException.GetDefault();

            try
            {
                // The ref output is reset first, so a miss leaves it null rather than holding the
                // caller's earlier value.
                urf_BillOpenDefinition = null;
                // Linear scan that keeps the first definition whose Number equals the table
                // number; if numbers repeat, later entries are never returned.
                foreach (cls_BillOpenDefinition t_cls_BillOpenDefinition in this.Items)
                {
                    if (t_cls_BillOpenDefinition.Number == u_TableNumber)
                    {
                        urf_BillOpenDefinition = t_cls_BillOpenDefinition;
                        break;
                    }
                }

                if (urf_BillOpenDefinition == null)
                {
                    // A missing table gives error 9170 with Result false, and the ref output stays
                    // null.
                    returnException = ZalvonoException.Get(@"Stôl nebol nájdený.", 9170);

                    return returnException;
                }

                returnException.Result = true;
                return returnException;
            }
            catch (Exception e)
            {
                this.AppEngine.TrackError(e, System.Diagnostics.TraceEventType.Error, 2, string.Format("{0} - GetBillOpenDefinition error: {1}.", CONST_ClassName, e.Message), true, null);
                returnException = ZalvonoException.Get(e.Message);
            }

            return returnException;
        }
        #endregion

        #region IDisposable Support

        /// <summary>
        /// disposedValue
        /// </summary>
        private bool disposedValue = false;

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
                    // After disposal Items returns null, so a later GetBillOpenDefinition fails
                    // inside its loop and returns the error built in its catch.
                    if (prp_Items != null)
                    {
                        prp_Items.Clear();
                        prp_Items = null;
                    }
                }
                catch (Exception) { }

                // The flag makes repeated Dispose calls do nothing.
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
