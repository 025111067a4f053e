// Ta:1245 20170109 Prvé banany. Matica a výrobné čísla.

namespace Solletia.OBERON.Stock.StockCards
{
    /// <summary>
    /// One variant of a stock card, with its own amount, minimal and maximal amounts, barcode,
    /// catalog number and name.
    /// </summary>
    public class StockCard_Variant
    {
        public decimal Amount { get; set; }
        public decimal AmountMaximal { get; set; }
        public decimal AmountMinimal { get; set; }
        public string CatalogNumber { get; set; }
        public string DateTime_LastUpdate { get; set; }
        public bool Disabled { get; set; }
        public long IDNum { get; set; }
        public long IDNumSource { get; set; }

        public long IDNumStock { get; set;  }
        public long IDNumStockCard { get; set; }
        public string Notice { get; set; }
        public long SortOrder { get; set; }
        public string VariantsDefinition { get; set; }
        public string Barcode { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// MemberwiseClone makes a shallow copy. Every member is a value type or an immutable
        /// string, so the copy shares no state that could be changed through the original.
        /// </summary>
        public StockCard_Variant Clone()
        {
            return (StockCard_Variant)this.MemberwiseClone();
        }
    }

}
