/*
 * Carries one stock card's data for an inventory count: the quantity in evidence, the physically
 * counted quantity and its previous value, their difference and any surplus. It also holds the
 * card's VAT rate and four VAT-inclusive price levels, which GetPriceWithVAT reads by level
 * number. Per-variant counts of the same shape live in Variants.
 */
using System;
using System.Collections.Generic;

// Ta:1715 20170914 Inventúrna karta - skladový doklad

namespace Solletia.OBERON.Stock.StockCards
{
    public class StockCardInventory : IDisposable
    {
        public long IDNum { get; set; }
        public long IDNum_Stock { get; set; }
        public string StockName { get; set; }
        public string Number { get; set; }
        public string CashRegisterCode { get; set; }
        public string CashRegisterCode_LinkedItem { get; set; }
        public string Name { get; set; }
        public string TextAdditional { get; set; }
        public string Barcode { get; set; }
        /// <summary>
        /// Mernä jednotka
        /// </summary>
        public string Unit { get; set; }
        public DateTime DateTime_LastUpdate_Inventory { get; set; }

        /// <summary>
        /// Mernä jednotka vaha
        /// </summary>
        public List<UnitInfo> UnitOthers { get; set; }

        public List<StockCardInventory_Variant> Variants { get; set; }
        /// <summary>
        /// True whenever Variants is non-null, even when the list is empty. StockCard.HasVariants
        /// differs: it also requires at least one entry.
        /// </summary>
        public bool HasVariants
        {
            get
            {
                try
                {
                    if (Variants != null)
                    {
                        return true;
                    }
                    return false;
                }
                catch (System.Exception)
                {
                    return false;
                }
            }
        }
        public decimal AmountEvidence { get; set; }
        public bool AmountPhysicalIsSet { get; set; }
        public decimal AmountPhysicalPrevious { get; set; }
        public decimal AmountPhysical { get; set; }
        public decimal AmountDifference { get; set; }
        public decimal Amount_Surplus { get; set; }
        public byte VATRate { get; set; }
        public decimal PriceWithVAT1 { get; set; }
        public decimal PriceWithVAT2 { get; set; }
        public decimal PriceWithVAT3 { get; set; }
        public decimal PriceWithVAT4 { get; set; }

        public string Location { get; set; }
        public bool Unavailable { get; set; }
        public byte[] ImageData { get; set; }

        /// <summary>
        /// Levels 1–4 return the matching price. Every other value, including 0, returns
        /// PriceWithVAT1, whereas StockCard.GetPriceWithVAT returns the highest price for level 0.
        /// </summary>
        public decimal GetPriceWithVAT(int u_PriceLevel)
        {
            try
            {
                switch (u_PriceLevel)
                {
                    case 1:
                        return PriceWithVAT1;

                    case 2:
                        return PriceWithVAT2;

                    case 3:
                        return PriceWithVAT3;
                    case 4:
                        return PriceWithVAT4;
                    default:
                        return PriceWithVAT1;
                }
            }
            catch (Exception)
            {

                throw;
            }
        }





        #region IDisposable Support

        private bool disposedValue = false;   

        /// <summary>
        /// Holds no resources. The flag only makes repeated calls do nothing.
        /// </summary>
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
