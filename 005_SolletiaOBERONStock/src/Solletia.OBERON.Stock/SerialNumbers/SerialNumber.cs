/*
 * Holds one serial number record for a stock card: its identifiers, card name and number, amount,
 * production and warranty dates, and a note.
 */
using System;

namespace Solletia.OBERON.Stock.SerialNumbers
{
    public class SerialNumber
    {
        /// <summary>
        /// GUID has no initializer, so it is still null here and each new instance gets a fresh
        /// GUID string, which an object initializer setting GUID would then replace.
        /// </summary>
        public SerialNumber()
        {
            try
            {
                if (string.IsNullOrWhiteSpace(GUID))
                {
                    this.GUID = System.Guid.NewGuid().ToString();
                }
            }
            catch
            {
            }
        }

        public string GUID { get; set; }

        public long IDNum_Stock { get; set; } = 0;

        public long IDNum_Stock_Card { get; set; } = 0;
        public string StockCard_Name { get; set; }
        public string StockCard_Number { get; set; }

        public string Number { get; set; }
        public decimal Amount { get; set; } = 0;
        public DateTime DateProduction { get; set; } = DateTime.MinValue;
        public DateTime DateWarrantedIn { get; set; } = DateTime.MinValue;
        public DateTime DateWarrantedOut { get; set; } = DateTime.MinValue;

        public string Notice { get; set; }
    }
}
