/*
 * Holds the current delivery time in minutes. The value starts at the configured minimum and is
 * refreshed from the cash register web service. GetDeliveryTime first resets the value to the
 * configured minimum, then waits for a communication check and asks the service for the time. It
 * keeps the configured minimum when the service answers zero or less. Errors are returned as a
 * ZalvonoException instead of being thrown. The file also declares a nested rate class whose
 * members and display rules match the one in DeliveryRatesFeatures.
 */
using OBERONCashRegisterService;
using System;
using System.Threading.Tasks;
using Solletia.Basic.Exceptions;
using GARVETRA.Resources.Language;

namespace GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses
{
    public class DeliveryTimeFeatures : IDisposable
    {
        private const string CONST_ClassName = "DeliveryTimeFeatures";
        private readonly AppEngine prp_AppEngine;

        public AppEngine AppEngine { get => prp_AppEngine; }



        /// <summary>
        /// Holds the configured minimum until a service call succeeds with a positive value; every
        /// GetDeliveryTime call resets it to that minimum first.
        /// </summary>
        private int prp_ActualDeliveryTimeMinutes;
        public int ActualDeliveryTimeMinutes { get => prp_ActualDeliveryTimeMinutes; }

        public DeliveryTimeFeatures(AppEngine u_AppEngine)
        {
            try
            {
                prp_AppEngine = u_AppEngine;
                // Starts from the configured minimum, so ActualDeliveryTimeMinutes can be read
                // before any service call.
                prp_ActualDeliveryTimeMinutes = this.AppEngine.AppConfigurationGARVETRA.DeliverySettings.DeliveryTimeMin;
            }
            catch (Exception myEx)
            {
                AppEngine.Logger.TraceEvent(System.Diagnostics.TraceEventType.Error, 1, $"{CONST_ClassName} - Constructor error: {myEx.Message}.");
            }
        }

        /// <summary>
        /// Result true means ActualDeliveryTimeMinutes now holds the service value or the fallback.
        /// On failure the value stays at the configured minimum set at the start.
        /// </summary>
        public ZalvonoException GetDeliveryTime(bool u_CheckIsBusy)
        {
            ZalvonoException myEx = ZalvonoException.GetDefault();
            try
            {
                // Reset first, so a failed check or service call leaves the configured minimum
                // rather than an earlier service value.
                prp_ActualDeliveryTimeMinutes = this.AppEngine.AppConfigurationGARVETRA.DeliverySettings.DeliveryTimeMin;
                Task<ZalvonoException> taskCheckCommunication = AppEngine.CheckCommunication(u_CheckIsBusy, false);
                // Waits synchronously for the check; when the check fails, its error object is
                // returned unchanged.
                taskCheckCommunication.Wait();
                if (!taskCheckCommunication.Result.Result)
                {
                    return taskCheckCommunication.Result;
                }
                // Filled by the service through the ref parameter.
                int dt = 0;
                myEx = AppEngine.WebServiceClient.GetDeliveryTime(ref dt);
                if (!myEx.Result)
                {
                    this.AppEngine.Logger.TraceEvent(System.Diagnostics.TraceEventType.Error, 2, "DeliveryTimeFeatures - Read GetDeliveryTime error: " + myEx.GetFullMessage());
                    // Error number 2 starts another communication check with the second argument
                    // true, which is not waited on.
                    if (myEx.ErrNumber == 2)
                    {
                        this.AppEngine.CheckCommunication(u_CheckIsBusy, true);
                    }
                    return myEx;
                }
                // A non-positive answer counts as no time given: 0 from the service becomes the
                // configured DeliveryTimeMin, while 45 is kept.
                if (dt <= 0)
                    dt = this.AppEngine.AppConfigurationGARVETRA.DeliverySettings.DeliveryTimeMin;
                prp_ActualDeliveryTimeMinutes = dt;
                this.AppEngine.Logger.TraceEvent(System.Diagnostics.TraceEventType.Information, 2, $"{CONST_ClassName} - Read GetDeliveryTime - Time: {ActualDeliveryTimeMinutes} min.");
                myEx.Result = true;
                return myEx;
            }
            catch (Exception myEx2)
            {
                // Unexpected exceptions are logged and turned into a ZalvonoException that carries
                // only the message.
                this.AppEngine.Logger.TraceEvent(System.Diagnostics.TraceEventType.Error, 2, "DeliveryTimeFeatures - GetDeliveryTime error: " + myEx2.Message + ".");
                myEx = ZalvonoException.Get(myEx2.Message);
            }
            return myEx;
        }


        #region cls_DeliveryShippingRate
        /// <summary>
        /// Rate model with the same fields and display rules as
        /// DeliveryRatesFeatures.cls_DeliveryShippingRate. It is a separate type, so an instance of
        /// one cannot be used where the other is expected.
        /// </summary>
        public class cls_DeliveryShippingRate
        {
            private readonly AppEngine prp_AppEngine;
            public AppEngine AppEngine { get => prp_AppEngine; }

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
            public decimal PriceWithWAT;
            /// <summary>
            /// Empty for pick-up rates; otherwise the price with two decimals in the current
            /// culture.
            /// </summary>
            public string Show_PriceWithVAT
            {
                get
                {
                    if(this.DeliveryShippingRateType == enm_DeliveryShippingRateType.PickUp)
                    {
                        return string.Empty;
                    }
                    return $"{PriceWithWAT.ToString("0.00")}";
                }
            }

            public decimal MinimalOrderPrice;
            public decimal DeliveryPriceFreeFrom;
            /// <summary>
            /// Zero gives an empty string; otherwise the localized label gets the amount and the
            /// configured currency mark. Any exception also gives an empty string.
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
                    catch(Exception)
                    {
                        return string.Empty; 
                    }
                }
            }
            /// <summary>
            /// Empty for pick-up rates or when the configured mark is blank; otherwise returns the
            /// configured mark.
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
            /// "R" for pick-up and "C" for every other type.
            /// </summary>
            public string ImageText
            {
                get 
                { 
                    if(this.DeliveryShippingRateType == enm_DeliveryShippingRateType.PickUp)
                    {
                        return "R";
                    }
                    return "C"; 
                }
            }

            /// <summary>
            /// A notice made only of whitespace still counts as visible; only a null or empty
            /// notice is hidden.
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
            /// Copies all fields from the service object and logs through u_AppEngine. Because the
            /// enum cast keeps undefined numbers, Default is used only if reading the value throws.
            /// </summary>
            public void From(AppEngine u_AppEngine, OBERONCashRegisterService.DeliveryShippingRate u_ws_DeliveryShippingRate)
            {
                try
                {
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
        /// Only marks the object as disposed; nothing is released, and ActualDeliveryTimeMinutes
        /// stays readable.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                this.disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
