/*
 * Converts amounts between the default and a foreign currency using an exchange rate per unit
 * amount, rounding mathematically. A zero value, rate or amount yields 0, and so does any
 * exception, after its message is printed to the console.
 */
using System;
using Solletia.Basic;

namespace Solletia.OBERON.Shared.Common.Currency
{
    public static class Features
    {
        public static decimal ConvertToDefaultCurrency(decimal u_Value, decimal u_ExchangeRate, Int32 u_Amount, SByte u_Round_Places = 2)
        {
            decimal dec_vypocet;

            try
            {
                if (u_Value == 0m) return 0m;
                if (u_ExchangeRate == 0m) return 0m;
                if (u_Amount == 0) return 0m;

                // Example: value 100, rate 25 and amount 1 give 100 / 25 * 1 = 4.
                dec_vypocet = (u_Value / u_ExchangeRate) * (decimal)u_Amount;
                // A negative u_Round_Places makes Convert.ToByte overflow, so the catch returns 0.
                return Numerics.Round(dec_vypocet, System.Convert.ToByte(u_Round_Places), Numerics.enm_RoundType.Mathematical);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return 0m;
        }
        public static decimal ConvertToForeignCurrency(decimal u_Value, decimal u_ExchangeRate, Int32 u_Amount, SByte u_Round_Places = 2)
        {
            decimal dec_vypocet;

            try
            {
                if (u_Value == 0m) return 0m;
                if (u_ExchangeRate == 0m) return 0m;
                if (u_Amount == 0) return 0m;

                // The inverse of the conversion above: value 4, rate 25 and amount 1 give 4 * 25 /
                // 1 = 100.
                dec_vypocet = (u_Value * u_ExchangeRate) / (decimal)u_Amount;
                return Numerics.Round(dec_vypocet, System.Convert.ToByte(u_Round_Places), Numerics.enm_RoundType.Mathematical);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return 0m;
        }
    }
}
