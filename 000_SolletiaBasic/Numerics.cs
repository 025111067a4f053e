// Solletia.Basic (the maker's base library, missing from the first commit): Numerics, rounding and lenient number conversions, written from its callers.
using System;
using System.Globalization;
using System.Text;

namespace Solletia.Basic
{
    public static class Numerics
    {
        #region ' Round '

        /// <summary>
        /// Spôsob zaokrúhlenia
        /// </summary>
        public enum enm_RoundType
        {
            /// <summary>Bežné zaokrúhlenie, polovica od nuly (1,25 -> 1,3; -1,25 -> -1,3)</summary>
            Normal = 0,
            /// <summary>Aritmetické zaokrúhlenie, polovica od nuly</summary>
            Aritmetic = 1,
            /// <summary>Matematické zaokrúhlenie, polovica od nuly</summary>
            Mathematical = 2,
            /// <summary>Ako System.Math.Round: polovica k párnej číslici (bankové, 1,25 -> 1,2; 1,35 -> 1,4)</summary>
            Match = 3,
            /// <summary>Polovica od nuly (MidpointRounding.AwayFromZero)</summary>
            MidpointRounding_AwayFromZero = 4,
            /// <summary>Polovica sa posúva smerom od nuly, nie bankové zaokrúhlenie</summary>
            MoveInDirectionFarFromZero = 5,
            /// <summary>Odrezanie číslic vpravo (smerom k nule, 1,29 -> 1,2)</summary>
            Right = 6,
            /// <summary>Zaokrúhlenie nahor, od nuly (1,21 -> 1,3; -1,21 -> -1,3)</summary>
            RoundUp = 7,
        }

        /// <summary>
        /// Zaokrúhli hodnotu na zadaný počet desatinných miest zadaným spôsobom.
        /// </summary>
        public static decimal Round(decimal u_Value, byte u_DecimalPlaces, enm_RoundType u_RoundType = enm_RoundType.Normal)
        {
            switch (u_RoundType)
            {
                case enm_RoundType.Match:
                    return Math.Round(u_Value, u_DecimalPlaces, MidpointRounding.ToEven);

                case enm_RoundType.Right:
                    return Math.Round(u_Value, u_DecimalPlaces, MidpointRounding.ToZero);

                case enm_RoundType.RoundUp:
                    return Math.Round(u_Value, u_DecimalPlaces, u_Value < 0 ? MidpointRounding.ToNegativeInfinity : MidpointRounding.ToPositiveInfinity);

                default:
                    return Math.Round(u_Value, u_DecimalPlaces, MidpointRounding.AwayFromZero);
            }
        }

        /// <summary>
        /// Bankové zaokrúhlenie na násobok 1/u_Factor (u_Factor 2 = na 0,5; 100 = na 0,01), polovica k párnemu násobku.
        /// </summary>
        public static decimal BRound(double u_Value, double u_Factor)
        {
            decimal lc_Factor = Convert.ToDecimal(u_Factor);
            decimal lc_Value = Convert.ToDecimal(u_Value) * lc_Factor;

            return Math.Round(lc_Value, 0, MidpointRounding.ToEven) / lc_Factor;
        }

        /// <summary>
        /// Počet platných desatinných miest (0,250 -> 2).
        /// </summary>
        public static byte GetNumericPrecision(decimal u_Value)
        {
            decimal lc_Value = u_Value / 1.0000000000000000000000000000m;
            return (byte)((decimal.GetBits(lc_Value)[3] >> 16) & 0xFF);
        }

        #endregion

        #region ' Val '

        /// <summary>
        /// Indikuje, či hodnota je číslo (číselný typ, alebo text čísla s desatinnou čiarkou či bodkou).
        /// </summary>
        public static bool IsNumeric(this object u_Value)
        {
            if (u_Value == null || u_Value is DBNull)
                return false;

            if (u_Value is IConvertible lc_Convertible && lc_Convertible.GetTypeCode() >= TypeCode.SByte && lc_Convertible.GetTypeCode() <= TypeCode.Decimal)
                return true;

            string lc_Text = u_Value.ToString().Trim().Replace(',', '.');
            if (lc_Text.Length == 0)
                return false;

            return decimal.TryParse(lc_Text, NumberStyles.Float, CultureInfo.InvariantCulture, out decimal lc_Result);
        }

        /// <summary>
        /// Hodnota ako VB Val: číta číslo od začiatku textu (medzery sa preskočia, čiarka aj bodka sú desatinné),
        /// na prvom inom znaku skončí; bez čísla vráti 0.
        /// </summary>
        public static decimal ValDec(this object u_Value)
        {
            if (u_Value == null || u_Value is DBNull)
                return decimal.Zero;

            if (u_Value is IConvertible lc_Convertible && lc_Convertible.GetTypeCode() >= TypeCode.SByte && lc_Convertible.GetTypeCode() <= TypeCode.Decimal)
                return Convert.ToDecimal(u_Value);

            StringBuilder lc_Number = new StringBuilder();
            bool lc_Point = false;

            foreach (char lc_Char in u_Value.ToString())
            {
                if (char.IsWhiteSpace(lc_Char))
                    continue;

                if ((lc_Char == '-' || lc_Char == '+') && lc_Number.Length == 0)
                    lc_Number.Append(lc_Char);
                else if (lc_Char >= '0' && lc_Char <= '9')
                    lc_Number.Append(lc_Char);
                else if ((lc_Char == '.' || lc_Char == ',') && lc_Point == false)
                {
                    lc_Point = true;
                    lc_Number.Append('.');
                }
                else
                    break;
            }

            if (decimal.TryParse(lc_Number.ToString(), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal lc_Result))
                return lc_Result;

            return decimal.Zero;
        }

        /// <summary>
        /// Celé číslo z hodnoty ako VB Val (desatinná časť sa odreže).
        /// </summary>
        public static int ValInt(this object u_Value)
        {
            return decimal.ToInt32(ValDec(u_Value));
        }

        #endregion

        #region ' VB6 '

        /// <summary>
        /// Boolean z hodnoty VB6 (-1 / True = true, 0 / False = false, iné nenulové číslo = true).
        /// </summary>
        public static bool ConvertVB6_To_Boolean(string u_Value)
        {
            if (string.IsNullOrWhiteSpace(u_Value))
                return false;

            if (bool.TryParse(u_Value.Trim(), out bool lc_Result))
                return lc_Result;

            return ValDec(u_Value) != decimal.Zero;
        }

        /// <summary>
        /// Hodnota VB6 z Boolean (true = -1, false = 0).
        /// </summary>
        public static int ConvertVB6_From_Boolean(bool u_Value)
        {
            return u_Value ? -1 : 0;
        }

        #endregion

        #region ' Format '

        /// <summary>
        /// Číslo ako text podľa aktuálnej kultúry.
        /// </summary>
        /// <param name="u_Value">Číslo</param>
        /// <param name="u_DecimalPlaces">Počet desatinných miest, -1 = toľko, koľko číslo má</param>
        /// <param name="u_ThousandSeparator">Oddeľovač tisícov ("" = bez oddeľovača)</param>
        public static string Convert_Number_To_String(double u_Value, int u_DecimalPlaces, string u_ThousandSeparator)
        {
            NumberFormatInfo lc_Format = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
            lc_Format.NumberGroupSeparator = u_ThousandSeparator ?? string.Empty;

            string lc_Pattern = u_DecimalPlaces < 0 ? "#,##0.###############" : "#,##0." + new string('0', u_DecimalPlaces);

            return u_Value.ToString(lc_Pattern, lc_Format);
        }

        /// <summary>
        /// Číslo ako text s desatinnou bodkou a pevným počtom desatinných miest.
        /// </summary>
        /// <param name="u_Value">Číslo</param>
        /// <param name="u_DecimalPlaces">Počet desatinných miest</param>
        /// <param name="u_ThousandSeparator">Oddeliť tisíce medzerou</param>
        public static string Format_Point(decimal u_Value, byte u_DecimalPlaces, bool u_ThousandSeparator)
        {
            NumberFormatInfo lc_Format = new NumberFormatInfo { NumberDecimalSeparator = ".", NumberGroupSeparator = u_ThousandSeparator ? " " : string.Empty };

            return u_Value.ToString("#,##0." + new string('0', u_DecimalPlaces), lc_Format);
        }

        #endregion
    }
}
