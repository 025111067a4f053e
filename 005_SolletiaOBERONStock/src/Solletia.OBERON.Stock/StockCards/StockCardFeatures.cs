/*
 * Decides how a stock-card search string should be looked up, from its shape alone. An all-numeric
 * value shorter than 7 characters is treated as an item code, and a longer numeric value as a
 * barcode. Non-numeric input gives Automatic from the StockCard_AutomaticSearchDetection overloads
 * and Name from ConvertAutomatic. WeightCode_Detection recognises 13-character values starting
 * with 20 to 29, the EAN-13 prefixes kept for in-store numbering.
 */
using Solletia.Basic;
using System;
using System.Linq;

namespace Solletia.OBERON.Stock.StockCards
{
    public static class StockCardFeatures
    {

        /// <summary>
        /// Examines only the first element of the array. A null or empty array throws inside the
        /// try and yields Automatic. Example: "12345" gives ItemCode, "8581234567890" gives
        /// Barcode, and "milk" gives Automatic.
        /// </summary>
        public static StockCard.enm_FindMethod StockCard_AutomaticSearchDetection(string[] u_SearchValue, bool u_WeightCode = false)
        {
            try
            {
                bool IsNumeric = Numerics.IsNumeric(u_SearchValue.First());
                if (IsNumeric)
                {
                    if (u_SearchValue.First().Length < 7)
                    {
                        return StockCard.enm_FindMethod.StockCard_ItemCode;
                    }
                    else
                    {
                        if (u_WeightCode)
                        {
                            if (WeightCode_Detection(u_SearchValue.First()))
                            {
                                return StockCard.enm_FindMethod.StockCard_Barcode;
                            }
                        }
                        return StockCard.enm_FindMethod.StockCard_Barcode;
                    }
                }
                return StockCard.enm_FindMethod.Automatic;
            }
            catch (Exception)
            {
                return StockCard.enm_FindMethod.Automatic;
            }
        }

        /// <summary>
        /// Applies the same rules to a single string. Unlike the array overload it catches nothing,
        /// so an exception from IsNumeric or from reading Length reaches the caller.
        /// </summary>
        public static StockCard.enm_FindMethod StockCard_AutomaticSearchDetection(string u_SearchValue, bool u_WeightCode = false)
        {
            bool IsNumeric = Numerics.IsNumeric(u_SearchValue);
            if (IsNumeric)
            {
                if (u_SearchValue.Length < 7)
                {
                    return StockCard.enm_FindMethod.StockCard_ItemCode;
                }
                else
                {
                    if (u_WeightCode)
                    {
                        if (WeightCode_Detection(u_SearchValue))
                        {
                            return StockCard.enm_FindMethod.StockCard_Barcode;
                        }
                    }
                    return StockCard.enm_FindMethod.StockCard_Barcode;
                }
            }
            return StockCard.enm_FindMethod.Automatic;
        }

        /// <summary>
        /// Applies the same numeric rules, but resolves non-numeric input and any failure to
        /// StockCard_Name. Its result is therefore always ItemCode, Barcode or Name, never
        /// Automatic.
        /// </summary>
        public static StockCard.enm_FindMethod ConvertAutomatic(string u_SearchValue, bool u_WeightCode = false)
        {
            try
            {
                bool IsNumeric = Numerics.IsNumeric(u_SearchValue);
                if (IsNumeric)
                {
                    if (u_SearchValue.Length < 7)
                    {
                        return StockCard.enm_FindMethod.StockCard_ItemCode;
                    }
                    else
                    {
                        if (u_WeightCode)
                        {
                            if (WeightCode_Detection(u_SearchValue))
                            {
                                return StockCard.enm_FindMethod.StockCard_Barcode;
                            }
                        }
                        return StockCard.enm_FindMethod.StockCard_Barcode;
                    }
                }
                return StockCard.enm_FindMethod.StockCard_Name;

            }
            catch (System.Exception)
            {
                return StockCard.enm_FindMethod.StockCard_Name;
            }
        }


        /// <summary>
        /// Requires exactly 13 characters and a first two characters from "20" to "29". Example:
        /// "2301234005678" gives true, while a 12-character or "85…" value gives false. A null
        /// value throws inside the try, the message is printed, and the result is false.
        /// </summary>
        public static bool WeightCode_Detection(string u_Value)
        {
            try
            {
                if (u_Value.Length == 13)
                {
                    if (u_Value.StartsWith("20") | u_Value.StartsWith("21") | u_Value.StartsWith("22") | u_Value.StartsWith("23") | u_Value.StartsWith("24") | u_Value.StartsWith("25") | u_Value.StartsWith("26") | u_Value.StartsWith("27") | u_Value.StartsWith("28") | u_Value.StartsWith("29"))
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;

            }
        }
    }
}
