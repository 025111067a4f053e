using System;
using Solletia.Basic;

namespace Solletia.OBERON.Basic.Common.VAT
{
    public class VAT_Calculating
    {
        /// <summary>
        /// Calculates price with VAT
        /// </summary>
        /// <param name="u_Price_WithoutVAT">Price without VAT</param>
        /// <param name="u_VAT_Rate">VAT rate (0-100)</param>
        /// <param name="u_DecimalPlace_Price">Price rounding (default 2 decimal places)</param>
        /// <param name="u_DecimalPlace_VAT">VAT rounding (default 2 decimal places)</param>
        /// <returns>Price with VAT</returns>
        public static decimal Get_PriceWithVAT(decimal u_Price_WithoutVAT, byte u_VAT_Rate, byte u_DecimalPlace_Price = 2, byte u_DecimalPlace_VAT = 2)
        {
            decimal v_Price_WithVAT = default(decimal);

            if (u_VAT_Rate == 0)
            {
                v_Price_WithVAT = Numerics.Round(u_Price_WithoutVAT, u_DecimalPlace_Price, Numerics.enm_RoundType.MidpointRounding_AwayFromZero);
            }
            else
            {
                decimal v_VAT = Convert.ToDecimal(Convert.ToDouble(u_Price_WithoutVAT) * (u_VAT_Rate / 100.0));
                v_VAT = Numerics.Round(v_VAT, u_DecimalPlace_VAT, Numerics.enm_RoundType.MidpointRounding_AwayFromZero);
                v_Price_WithVAT = u_Price_WithoutVAT + v_VAT;
                v_Price_WithVAT = Numerics.Round(v_Price_WithVAT, u_DecimalPlace_Price, Numerics.enm_RoundType.MidpointRounding_AwayFromZero);
            }

            return v_Price_WithVAT;
        }

        /// <summary>
        /// Calculates price without VAT
        /// </summary>
        /// <param name="u_Price_WithVAT">Price with VAT</param>
        /// <param name="u_VAT_Rate">VAT rate (0-100)</param>
        /// <param name="u_DecimalPlace_Price">Price rounding (default 2 decimal places)</param>
        /// <param name="u_DecimalPlace_VAT">VAT rounding (default 2 decimal places)</param>
        /// <returns>Price without VAT</returns>
        public static decimal Get_PriceWithoutVAT(decimal u_Price_WithVAT, byte u_VAT_Rate, byte u_DecimalPlace_Price = 2, byte u_DecimalPlace_VAT = 2)
        {
            decimal v_VAT = Convert.ToDecimal(Convert.ToDouble(u_Price_WithVAT) - (Convert.ToDouble(u_Price_WithVAT) / (1D + ((double)u_VAT_Rate / 100))));
            v_VAT = Numerics.Round(v_VAT, u_DecimalPlace_VAT, Numerics.enm_RoundType.MidpointRounding_AwayFromZero);
            decimal v_Price_WithoutVAT = u_Price_WithVAT - v_VAT;
            v_Price_WithoutVAT = Numerics.Round(v_Price_WithoutVAT, u_DecimalPlace_Price, Numerics.enm_RoundType.MidpointRounding_AwayFromZero);

            return v_Price_WithoutVAT;
        }

        /// <summary>
        /// Calculates VAT of a price
        /// </summary>
        /// <param name="u_Price_WithVAT">Price with VAT</param>
        /// <param name="u_VAT_Rate">VAT Rate (0-100)</param>
        /// <param name="u_DecimalPlace_VAT">VAT rounding (default 2 decimal places)</param>
        /// <returns>VAT</returns>
        public static decimal Get_VAT_FromPriceWithVAT(decimal u_Price_WithVAT, byte u_VAT_Rate, byte u_DecimalPlace_VAT = 2)
        {
            decimal v_VAT = default(decimal);

            v_VAT = Convert.ToDecimal(Convert.ToDouble(u_Price_WithVAT) - (Convert.ToDouble(u_Price_WithVAT) / (1D + ((double)u_VAT_Rate / 100))));
            v_VAT = Numerics.Round(v_VAT, u_DecimalPlace_VAT, Numerics.enm_RoundType.MidpointRounding_AwayFromZero);

            return v_VAT;
        }
    }
}
