// Solletia.Basic (the maker's base library, missing from the first commit): DateAndTime, date formats of the UI, SOAP and JSON, written from its callers.
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml;

namespace Solletia.Basic
{
    public static class DateAndTime
    {
        private const string CONST_Format_DateTime = "dd.MM.yyyy HH:mm:ss";
        private const string CONST_Format_SOAP = "yyyy-MM-dd'T'HH:mm:ss.fff";

        public enum enm_RoundingDirection
        {
            Ceiling = 1,
        }

        #region ' To string '

        /// <summary>
        /// Dátum ako text v zadanom formáte (napr. "dd.MM.yyyy").
        /// </summary>
        public static string Convert_Date_To_String(DateTime u_Date, string u_Format)
        {
            return u_Date.ToString(u_Format, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Dátum a čas ako text "dd.MM.yyyy HH:mm:ss".
        /// </summary>
        public static string Convert_DateTime_ToString(DateTime u_DateTime)
        {
            return u_DateTime.ToString(CONST_Format_DateTime, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Dátum a čas ako text pre SOAP (xsd:dateTime, "yyyy-MM-ddTHH:mm:ss.fff").
        /// </summary>
        public static string Convert_DateTime_ToSOAP(DateTime u_DateTime)
        {
            return u_DateTime.ToString(CONST_Format_SOAP, CultureInfo.InvariantCulture);
        }

        #endregion

        #region ' From string '

        /// <summary>
        /// Dátum a čas z textu SOAP (xsd:dateTime); čas v UTC alebo s posunom sa prevedie na miestny.
        /// </summary>
        /// <param name="u_Value">Text</param>
        /// <param name="u_ThrowException">true = chybný text vyvolá výnimku, false = vráti DateTime.MinValue</param>
        public static DateTime Convert_DateTime_FromSOAP(string u_Value, bool u_ThrowException = false)
        {
            try
            {
                DateTime lc_DateTime = XmlConvert.ToDateTime(u_Value.Trim(), XmlDateTimeSerializationMode.RoundtripKind);
                return lc_DateTime.Kind == DateTimeKind.Utc ? lc_DateTime.ToLocalTime() : lc_DateTime;
            }
            catch (Exception)
            {
                if (u_ThrowException) throw;
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Dátum a čas z textu JSON ("/Date(milisekundy[+hhmm])/" alebo ISO 8601) v miestnom čase.
        /// </summary>
        /// <param name="u_Value">Text</param>
        /// <param name="u_ThrowException">true = chybný text vyvolá výnimku, false = vráti DateTime.MinValue</param>
        public static DateTime Convert_DateTime_FromJSON(string u_Value, bool u_ThrowException)
        {
            try
            {
                Match lc_Match = Regex.Match(u_Value.Trim(), @"^/?Date\((-?\d+)([+-]\d{4})?\)/?$");

                if (lc_Match.Success)
                    return DateTimeOffset.FromUnixTimeMilliseconds(long.Parse(lc_Match.Groups[1].Value, CultureInfo.InvariantCulture)).LocalDateTime;

                DateTime lc_DateTime = DateTime.Parse(u_Value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                return lc_DateTime.Kind == DateTimeKind.Utc ? lc_DateTime.ToLocalTime() : lc_DateTime;
            }
            catch (Exception)
            {
                if (u_ThrowException) throw;
                return DateTime.MinValue;
            }
        }

        #endregion

        /// <summary>
        /// Zaokrúhli čas na násobok zadaných minút (Ceiling = nahor, 12:01 po 5 min -> 12:05).
        /// </summary>
        public static DateTime RoundMinute(DateTime u_DateTime, int u_Minutes, enm_RoundingDirection u_Direction)
        {
            long lc_Step = TimeSpan.TicksPerMinute * u_Minutes;

            if (u_Direction == enm_RoundingDirection.Ceiling && lc_Step > 0)
                return new DateTime((u_DateTime.Ticks + lc_Step - 1) / lc_Step * lc_Step, u_DateTime.Kind);

            return u_DateTime;
        }
    }
}
