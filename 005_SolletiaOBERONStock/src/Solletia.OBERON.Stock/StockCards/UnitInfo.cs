/*
 * Describes one alternative unit of measure for a stock card: name, conversion and price
 * coefficients, whether only whole amounts are allowed, and the movements it serves.
 * StockCard.UnitOtherGet picks an entry by UnitMovementType and copies its name and coefficients
 * into a document item unit. Two entries count as equal when their names match ignoring case.
 */
using System;

namespace Solletia.OBERON.Stock.StockCards
{
    public class UnitInfo
    {
        // Ta:1534 20170609 Multiple Units

        public enum enm_UnitMovementType : byte
        {
            None = 0,
            [System.ComponentModel.Description("MJ pre príjem")]
            Incoming = 1,
            [System.ComponentModel.Description("MJ pre výdaj")]
            Outcoming = 2,
            [System.ComponentModel.Description("MJ pre príjem a výdaj")]
            IncomingAndOutcoming = 3
        }

        public enum enm_PackageMode : byte
        {
            None = 0,
            [System.ComponentModel.Description("Obal vložiť do dokladu vždy")]
            InsertAlways = 1,
            [System.ComponentModel.Description("Obal do dokladu vybrať manuálne")]
            InsertManualy = 2,
            [System.ComponentModel.Description("Obal vložiť do dokladu vždy (len plné balenie)")]
            InsertFullPackageDown = 8,
            [System.ComponentModel.Description("Obal vložiť do dokladu vždy (aj čiastočné balenie)")]
            InsertFullPackagUp = 16
        }

        private const char CONST_ValueSeparator = '~';

        public string UnitName { get; set; }
        public decimal UnitCoeficient { get; set; }
        public bool OnlyIntegerAmount { get; set; }
        public decimal PriceWithVAT { get; set; }
        public decimal PriceCoeficient { get; set; }
        public decimal PriceWithVAT_Coeficient { get; set; }
        public string PackageStockCardNumber { get; set; }
        public UnitInfo.enm_UnitMovementType UnitMovementType;
        public UnitInfo.enm_PackageMode PackageMode;


        /// <summary>
        /// Compares names only, after ToLower, so "KG" equals "kg" and two null names are equal.
        /// StockCard.UnitOtherGet locates entries through this when it calls IndexOf.
        /// </summary>
        public override bool Equals(object obj)
        {
            UnitInfo item = obj as UnitInfo;
            if (item == null)
            {
                return false;
            }
            return UnitName?.ToLower() == item.UnitName?.ToLower();
        }
    }
}
