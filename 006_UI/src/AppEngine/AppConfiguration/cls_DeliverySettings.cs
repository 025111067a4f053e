/*
 * Holds a company's food delivery timing rules, taken from the service's company settings, and
 * checks a requested delivery time against them. FromWsCompanySettings copies the values and
 * parses the three time strings through z_ToTimeSpan. OrderDeliveryHoursValidate then compares the
 * current time of day and the requested time with those values and returns the first rule that
 * fails as an error result. Every value is a time of day within one day, so opening hours that
 * pass midnight are refused as a settings error.
 */
using GARVETRA.Resources.Language;
using Solletia.Basic.Exceptions;
using System;
using System.Diagnostics;
using System.Globalization;

namespace GARVETRA.AppEngine.AppConfiguration
{
    /// <summary>
    /// The food delivery settings of the company (from the company settings of the service)
    /// </summary>
    public class cls_DeliverySettings
    {
        #region Private Const
        private const string CONST_ClassName = "DeliverySettings";
        #endregion

        #region Properties Get and Set
        /// <summary>
        /// Minutes a delivery needs before closing; OpenHoursOrderTo subtracts it from OpenHoursTo.
        /// </summary>
        private int prp_DeliveryTimeMin; public int DeliveryTimeMin { get { return prp_DeliveryTimeMin; } set { prp_DeliveryTimeMin = value; } }
        private string prp_ShippingCode = string.Empty; public string ShippingCode { get { return prp_ShippingCode; } set { prp_ShippingCode = value; } }
        private TimeSpan prp_OrderFrom; public TimeSpan OrderFrom { get { return prp_OrderFrom; } set { prp_OrderFrom = value; } }
        private TimeSpan prp_OpenHoursFrom; public TimeSpan OpenHoursFrom { get { return prp_OpenHoursFrom; } set { prp_OpenHoursFrom = value; } }
        private TimeSpan prp_OpenHoursTo; public TimeSpan OpenHoursTo { get { return prp_OpenHoursTo; } set { prp_OpenHoursTo = value; } }
        private bool prp_IsTodayOpen; public bool IsTodayOpen { get { return prp_IsTodayOpen; } set { prp_IsTodayOpen = value; } }

        /// <summary>
        /// The last time an order is taken: the delivery time before closing
        /// </summary>
        public TimeSpan OpenHoursOrderTo
        {
            // Example: OpenHoursTo 22:00 with DeliveryTimeMin 45 gives 21:15; TimeSpan.Subtract
            // does not wrap, so a delivery time longer than the closing time gives a negative
            // span.
            get { return OpenHoursTo.Subtract(TimeSpan.FromMinutes(DeliveryTimeMin)); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// A failure, for example a null settings object, is logged; fields assigned before it keep
        /// their new values and the rest keep their previous ones.
        /// </summary>
        public void FromWsCompanySettings(AppEngine u_AppEngine, OBERONCashRegisterService.CompanySettings u_Ws_CompanySettings)
        {
            try
            {
                DeliveryTimeMin = u_Ws_CompanySettings.eMenu_FoodDelivery_TimeMin;
                ShippingCode = u_Ws_CompanySettings.eMenu_FoodDelivery_ShippingCode ?? string.Empty;
                OrderFrom = z_ToTimeSpan(u_Ws_CompanySettings.eMenu_FoodDelivery_OrderFrom);
                OpenHoursFrom = z_ToTimeSpan(u_Ws_CompanySettings.eMenu_FoodDelivery_OpenHours_From);
                OpenHoursTo = z_ToTimeSpan(u_Ws_CompanySettings.eMenu_FoodDelivery_OpenHours_To);
                IsTodayOpen = u_Ws_CompanySettings.eMenu_FoodDelivery_IsTodayOpen;
            }
            catch (Exception ex)
            {
                u_AppEngine.Logger.TraceEvent(TraceEventType.Error, 3, "{0} - FromWsCompanySettings: {1}.", CONST_ClassName, ex.Message);
            }
        }

        /// <summary>
        /// Can an order be delivered at the given time of today?
        /// </summary>
        public ZalvonoException OrderDeliveryHoursValidate(AppEngine u_AppEngine, TimeSpan u_DeliveryTime)
        {
            ZalvonoException lc_Result = ZalvonoException.GetDefault();
            try
            {
                // Uses the device's local clock, and the checks run in a fixed order where the
                // first failure decides the message. Example with OrderFrom 9:00, hours
                // 10:00–22:00 and 45 minutes: at 21:30 the closing check passes and the order-time
                // check (21:15) fails; at 8:30 the OrderFrom check fails first.
                TimeSpan lc_Now = DateTime.Now.TimeOfDay;

                // Hours that end at or before their start count as a settings error, including
                // both values being zero after unparsable strings.
                if (OpenHoursTo <= OpenHoursFrom)
                {
                    return ZalvonoException.Get(AppResources.msg_Bill_Delivery_Customer_DeliverySettingsError);
                }
                if (!IsTodayOpen)
                {
                    return ZalvonoException.Get(AppResources.msg_Bill_Delivery_Customer_OpenHoursClosed);
                }
                if (lc_Now < OrderFrom)
                {
                    return ZalvonoException.Get(AppResources.msg_Bill_Delivery_Customer_OpenHoursFromErr);
                }
                if (lc_Now >= OpenHoursTo)
                {
                    return ZalvonoException.Get(AppResources.msg_Bill_Delivery_Customer_DeliveryOpenHoursClosed);
                }
                if (lc_Now > OpenHoursOrderTo)
                {
                    return ZalvonoException.Get(AppResources.msg_Bill_Delivery_Customer_DeliveryOpenHoursTimeExpired);
                }
                // A requested time earlier than now is refused before the range is checked.
                if (u_DeliveryTime < lc_Now)
                {
                    return ZalvonoException.Get(AppResources.msg_Bill_Delivery_Customer_DeliveryOpenHoursTimeSend);
                }
                // Both bounds are inclusive, so exactly 10:00 or 22:00 passes.
                if (u_DeliveryTime < OpenHoursFrom || u_DeliveryTime > OpenHoursTo)
                {
                    return ZalvonoException.Get(AppResources.msg_Bill_Delivery_Customer_OpenHoursOutOfRange);
                }

                // Reached only when every check passed; otherwise the default result from
                // GetDefault is returned.
                lc_Result.Result = true;
            }
            catch (Exception ex)
            {
                u_AppEngine.Logger.TraceEvent(TraceEventType.Error, 3, "{0} - OrderDeliveryHoursValidate: {1}.", CONST_ClassName, ex.Message);
                lc_Result = ZalvonoException.Get(ex.Message);
            }
            return lc_Result;
        }

        /// <summary>
        /// Accepts a plain time such as "10:30", or a full date-and-time string of which only the
        /// time of day is kept; null or unparsable input gives TimeSpan.Zero. The TimeSpan parse is
        /// tried first, so "1.02:00" becomes a span of one day and two hours.
        /// </summary>
        private static TimeSpan z_ToTimeSpan(string u_Value)
        {
            TimeSpan lc_TimeSpan;
            DateTime lc_DateTime;
            if (TimeSpan.TryParse(u_Value, CultureInfo.InvariantCulture, out lc_TimeSpan))
            {
                return lc_TimeSpan;
            }
            if (DateTime.TryParse(u_Value, CultureInfo.InvariantCulture, DateTimeStyles.None, out lc_DateTime))
            {
                return lc_DateTime.TimeOfDay;
            }
            return TimeSpan.Zero;
        }
        #endregion
    }
}
