using System.Diagnostics.CodeAnalysis;

namespace Solletia.OBERON.Stock.StockCards_Inventory
{
    /// <summary> Varianta skladovej karty pre účely inventúry. </summary>
    [SuppressMessage("Naming", "MA0048:File name must match type name", Justification = "<Pending>")]
    public class StockCards_Inventory_Variant
    {
        #region "VARIABLES, PROPERTIES - BASE"
        /// <summary>AmountDifference</summary>
        public decimal AmountDifference { get; set; }

        /// <summary>AmountEvidence</summary>
        public decimal AmountEvidence { get; set; }

        /// <summary>AmountPhysical</summary>
        public decimal AmountPhysical { get; set; }

        /// <summary>AmountPhysicalIsSet</summary>
        public bool AmountPhysicalIsSet { get; set; }

        ///<summary>AmountPhysical_ToShow</summary>
        public string AmountPhysical_ToShow { get { if (this.AmountPhysicalIsSet) { return string.Format("{0} ks", this.AmountPhysical); } else { return string.Empty; } } }
        /// <summary>AmountPhysicalPrevious</summary>
        public decimal AmountPhysicalPrevious { get; set; }

        /// <summary>Barcode</summary>
        public string Barcode { get; set; }

        /// <summary>Disabled</summary>
        public bool Disabled { get; set; }

        /// <summary>IDNum</summary>
        public long IDNum { get; set; }

        /// <summary>Name</summary>
        public string Name { get; set; }

        /// <summary>SortOrder</summary>
        public long SortOrder { get; set; }
        #endregion

    }
}
