/*
 * Holds inventory-count figures for one variant of a stock card: evidence, physical, previous
 * physical and difference amounts, the same set StockCardInventory keeps for the whole card, plus
 * barcode, name and sort order. Dispose releases nothing and only records that it has run, so
 * repeated calls do nothing.
 */
using System;


// Ta:1838 20170920 Inventúrna karta - Varianty

namespace Solletia.OBERON.Stock.StockCards
{
    public class StockCardInventory_Variant : IDisposable
    {
        public decimal AmountDifference { get; set; }
        public decimal AmountEvidence { get; set; }
        public decimal AmountPhysical { get; set; }
        public decimal AmountPhysicalPrevious { get; set; }
        public string Barcode { get; set; }
        public bool Disabled { get; set; }
        public long IDNum { get; set; }
        public string Name { get; set; }
        public long SortOrder { get; set; }

        #region IDisposable Support

        private bool disposedValue = false;

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
