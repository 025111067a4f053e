/*
 * Holds a cash-register code and the weight string read from a weighed-goods code, and converts a
 * numeric weight into a stock amount by unit.
 */
using System;

namespace Solletia.OBERON.Stock.StockCards
{
    public class WeightCode
    {
        public WeightCode()
        {}
        public string CashRegisterCode { get; set; }
        public string Weight { get; set; }

        /// <summary>
        /// Returns 1 for the weight -1, divides by 1000 for "kg" (1250 gives 1.25), and returns the
        /// weight unchanged for "g" and for any other unit. Unit names are compared
        /// case-sensitively, so "KG" takes the unchanged path.
        /// </summary>
        public decimal SetAmount_FromWeightCode(decimal u_Weight, string u_Unit)
        {
            decimal amount = 1;
            try
            {
                if (u_Weight == -1)
                    return 1;

                switch (u_Unit)
                {
                    case "g":
                        amount = u_Weight;
                        break;

                    case "kg":
                        amount = u_Weight / 1000;
                        break;
                    default:
                        amount = u_Weight;
                        break;
                }

                return amount;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return amount;
            }
        }
    }
}
