/*
 * Loads the list of delivery and shipping rates from the cash register web service and keeps them
 * in an observable collection for binding. LoadData first raises an application-loading
 * notification. It then waits for a communication check, fetches the rate array, converts each
 * entry into a nested cls_DeliveryShippingRate and swaps the contents of Items under a lock. Each
 * converted rate keeps a reference to the shared AppEngine, and its display properties read the
 * currency mark from that engine. Failures are logged and returned as a ZalvonoException rather
 * than thrown, so callers must check its Result flag.
 */
using OBERONCashRegisterService;
using System;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using Solletia.Basic.Exceptions;
using GARVETRA.Resources.Language;

namespace GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses
{
    public class DeliveryRatesFeatures : IDisposable
    {
        /// <summary>
        /// Prefix for log messages written by this class and by its nested rate class.
        /// </summary>
        private const string CONST_ClassName = "DeliveryRatesFeatures";
        private readonly AppEngine prp_AppEngine;

        public AppEngine AppEngine { get => prp_AppEngine; }



        /// <summary>
        /// One collection instance is kept for the life of the object and refilled in place, so
        /// bindings to Items stay attached; Dispose sets it to null.
        /// </summary>
        private ObservableCollection<cls_DeliveryShippingRate> prp_Items;
        public ObservableCollection<cls_DeliveryShippingRate> Items { get => prp_Items; }

        /// <summary>
        /// Only stores the engine and creates the empty collection; no data is loaded until
        /// LoadData is called.
        /// </summary>
        public DeliveryRatesFeatures(AppEngine u_AppEngine)
        {
            try
            {
                prp_AppEngine = u_AppEngine;
                prp_Items = new ObservableCollection<cls_DeliveryShippingRate>();
            }
            catch (Exception myEx)
            {
                AppEngine.Logger.TraceEvent(System.Diagnostics.TraceEventType.Error, 1, $"{CONST_ClassName} - Constructor error: {myEx.Message}.");
            }
        }

        /// <summary>
        /// Returns a ZalvonoException whose Result is true on success. When the communication check
        /// or the service call fails, it returns that error and leaves Items unchanged.
        /// u_CheckIsBusy is passed straight to AppEngine.CheckCommunication.
        /// </summary>
        public ZalvonoException LoadData(bool u_CheckIsBusy)
        {
            ZalvonoException myEx = ZalvonoException.GetDefault();
            try
            {
                // The loading notification is best-effort: any exception raised by a listener is
                // swallowed so it cannot stop the load.
                try
                {
                    AppEngine.OnAplicationLoading(new AppEngine.cls_AplicationLoadingEventArgs(AppEngine.cls_AplicationLoadingEventArgs.enm_AplicationLoading.DeliveryRate));
                }
                catch
                {
                }
                Task<ZalvonoException> taskCheckCommunication = AppEngine.CheckCommunication(u_CheckIsBusy, false);
                // Blocks the calling thread until the check completes; when the check fails, its
                // own ZalvonoException is returned unchanged.
                taskCheckCommunication.Wait();
                if (!taskCheckCommunication.Result.Result)
                {
                    return taskCheckCommunication.Result;
                }
                // Filled by the service call through the ref parameter.
                OBERONCashRegisterService.DeliveryShippingRate[] dsr = null;
                myEx = AppEngine.WebServiceClient.GetDeliveryShippingRates(ref dsr);
                if (!myEx.Result)
                {
                    this.AppEngine.Logger.TraceEvent(System.Diagnostics.TraceEventType.Error, 2, "DeliveryRatesFeatures - Read GetDeliveryShippingRates error: " + myEx.GetFullMessage());
                    // Error number 2 starts another communication check with the second argument
                    // true; that task is started but not waited on before the error is returned.
                    if (myEx.ErrNumber == 2)
                    {
                        this.AppEngine.CheckCommunication(u_CheckIsBusy, true);
                    }
                    return myEx;
                }
                // Entries are converted into a separate collection first, so an exception during
                // conversion leaves the current Items untouched.
                ObservableCollection<cls_DeliveryShippingRate> myItems = new ObservableCollection<cls_DeliveryShippingRate>();
                // If the service reports success but leaves dsr null, this loop throws, and the
                // outer catch turns the exception into an error result.
                foreach (OBERONCashRegisterService.DeliveryShippingRate item in dsr)
                {
                    cls_DeliveryShippingRate objDSR = new cls_DeliveryShippingRate(this.AppEngine);
                    objDSR.From(this.AppEngine, item);
                    myItems.Add(objDSR);
                }
                // The clear-and-refill runs under a lock on the collection, so other code locking
                // the same instance sees either the old list or the new one in full; each Add
                // still raises its own change notification.
                lock (prp_Items)
                {
                    prp_Items.Clear();
                    foreach (cls_DeliveryShippingRate objItem in myItems)
                    {
                        prp_Items.Add(objItem);
                    }
                }
                this.AppEngine.Logger.TraceEvent(System.Diagnostics.TraceEventType.Information, 2, $"{CONST_ClassName} - Read GetDeliveryShippingRates - Records: {prp_Items.Count}");
                // Result is set explicitly because myEx is the object returned by the service
                // call.
                myEx.Result = true;
                return myEx;
            }
            catch (Exception myEx2)
            {
                // Any unexpected exception is logged and wrapped in a new ZalvonoException that
                // carries only its message.
                this.AppEngine.Logger.TraceEvent(System.Diagnostics.TraceEventType.Error, 2, "DeliveryRatesFeatures - LoadData error: " + myEx2.Message + ".");
                myEx = ZalvonoException.Get(myEx2.Message);
            }
            return myEx;
        }


        #region cls_DeliveryShippingRate
        /// <summary>
        /// UI model for one rate: From fills the raw values, and the Show_, ImageText and
        /// IsVisibleNotice properties derive display values from them.
        /// </summary>
        public class cls_DeliveryShippingRate
        {
            private readonly AppEngine prp_AppEngine;
            public AppEngine AppEngine { get => prp_AppEngine; }

            /// <summary>
            /// Numeric values follow the service's DeliveryRateType; PickUp hides the price and the
            /// currency in the display properties.
            /// </summary>
            public enum enm_DeliveryShippingRateType : int
            {
                Default = 0,
                PickUp = 1,
            }

            public enm_DeliveryShippingRateType DeliveryShippingRateType;

            public long SortOrder;
            public long IDNum;
            public string Name { get; set; }
            public string Notice { get; set; }
            /// <summary>
            /// Price as sent by the service; Show_PriceWithVAT formats it.
            /// </summary>
            public decimal PriceWithWAT;
            /// <summary>
            /// Empty for pick-up rates; otherwise the price with two decimals, so 3.5 becomes
            /// "3.50", with the decimal separator of the current culture.
            /// </summary>
            public string Show_PriceWithVAT
            {
                get
                {
                    if (this.DeliveryShippingRateType == enm_DeliveryShippingRateType.PickUp)
                    {
                        return string.Empty;
                    }
                    return $"{PriceWithWAT.ToString("0.00")}";
                }
            }

            public decimal MinimalOrderPrice;
            public decimal DeliveryPriceFreeFrom;
            /// <summary>
            /// Zero means there is no free-delivery threshold and gives an empty string. Otherwise
            /// the localized label gets the amount with two decimals as argument 0 and the
            /// configured currency mark as argument 1. Any exception, for example from missing
            /// configuration, also gives an empty string.
            /// </summary>
            public string Show_DeliveryPriceFreeFrom
            {
                get
                {
                    try
                    {
                        if (this.DeliveryPriceFreeFrom == 0)
                        {
                            return string.Empty;
                        }
                        return string.Format(AppResources.lbl_CustomerPaymentPage_DeliveryRateSelect_PriceFreeFrom, DeliveryPriceFreeFrom.ToString("0.00"), this.AppEngine.AppConfigurationGARVETRA.AppConfigurationBase.Common.CurrencyCodeMark);
                    }
                    catch (Exception)
                    {
                        return string.Empty;
                    }
                }
            }
            /// <summary>
            /// Empty for pick-up rates or when the configured mark is null or whitespace; otherwise
            /// returns the configured mark itself.
            /// </summary>
            public string Show_CurrencyCodeMark
            {
                get
                {
                    if (this.DeliveryShippingRateType == enm_DeliveryShippingRateType.PickUp)
                    {
                        return string.Empty;
                    }
                    if (string.IsNullOrWhiteSpace(this.AppEngine.AppConfigurationGARVETRA.AppConfigurationBase.Common.CurrencyCodeMark))
                    {
                        return string.Empty;
                    }
                    return this.AppEngine.AppConfigurationGARVETRA.AppConfigurationBase.Common.CurrencyCodeMark;
                }
            }
            /// <summary>
            /// Short icon text: "R" for pick-up and "C" for every other type.
            /// </summary>
            public string ImageText
            {
                get
                {
                    if (this.DeliveryShippingRateType == enm_DeliveryShippingRateType.PickUp)
                    {
                        return "R";
                    }
                    return "C";
                }
            }

            /// <summary>
            /// True only when Notice is neither null nor empty; a notice made only of whitespace
            /// still counts as visible.
            /// </summary>
            public bool IsVisibleNotice
            {
                get
                {
                    if (string.IsNullOrEmpty(this.Notice))
                    {
                        return false;
                    }
                    return true;
                }
            }

            public cls_DeliveryShippingRate(AppEngine u_AppEngine)
            {
                try
                {
                    prp_AppEngine = u_AppEngine;
                }
                catch (Exception myEx)
                {
                    this.AppEngine.Logger.TraceEvent(System.Diagnostics.TraceEventType.Error, 1, $"{CONST_ClassName} - Constructor error: {myEx.Message}.");
                }
            }

            /// <summary>
            /// Copies every field from the service object, using u_AppEngine only for logging. If
            /// an exception occurs partway through, the fields copied so far stay set and the error
            /// is logged, not thrown.
            /// </summary>
            public void From(AppEngine u_AppEngine, OBERONCashRegisterService.DeliveryShippingRate u_ws_DeliveryShippingRate)
            {
                try
                {
                    // Casting a number to an enum does not check that the value is defined, so an
                    // unknown number is stored as is; Default is used only if reading the value
                    // throws.
                    try
                    {
                        this.DeliveryShippingRateType = (enm_DeliveryShippingRateType)u_ws_DeliveryShippingRate.DeliveryRateType;
                    }
                    catch (Exception)
                    {
                        this.DeliveryShippingRateType = enm_DeliveryShippingRateType.Default;
                    }
                    this.SortOrder = u_ws_DeliveryShippingRate.SortOrder;
                    this.IDNum = u_ws_DeliveryShippingRate.IDNum;
                    this.Name = u_ws_DeliveryShippingRate.Name;
                    this.Notice = u_ws_DeliveryShippingRate.Notice;
                    this.PriceWithWAT = u_ws_DeliveryShippingRate.PriceWithWAT;
                    this.MinimalOrderPrice = u_ws_DeliveryShippingRate.MinimalOrderPrice;
                    this.DeliveryPriceFreeFrom = u_ws_DeliveryShippingRate.DeliveryPriceFreeFrom;
                }
                catch (Exception myEx)
                {
                    u_AppEngine.Logger.TraceEvent(System.Diagnostics.TraceEventType.Error, 1, $"{CONST_ClassName} - ConvertData error: {myEx.Message}.");
                }
            }
        }
        #endregion cls_DeliveryShippingRate


        #region IDisposable Support
        private bool disposedValue = false;

        /// <summary>
        /// Clears and drops the collection on the first call only; later calls do nothing, and the
        /// disposing flag is not read. Items returns null afterwards.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                try
                {
                    if (prp_Items != null)
                    {
                        prp_Items.Clear();
                        prp_Items = null;
                    }
                }
                catch (Exception)
                {
                }
                this.disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Tells the runtime that no finalizer needs to run for this object.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
