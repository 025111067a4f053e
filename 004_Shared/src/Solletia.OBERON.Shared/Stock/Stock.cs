/*
 * Holds one stock's identity (numeric id, name, database table number), three behaviour flags and
 * a category tree root path. Each property is a plain wrapper over a private field, and Clone
 * builds a new Stock from those fields.
 */
using Solletia.OBERON.Basic;

namespace Solletia.OBERON.Shared.Stock
{
    public class Stock
    {
        #region    constructors
        public Stock()
        { }
        #endregion

        #region    properties

        private long prp_IDNum;
        public long IDNum { get { return prp_IDNum; } set { this.prp_IDNum = value; } }

        private string prp_Name;
        public string Name { get { return prp_Name; } set { this.prp_Name = value; } }

        private string prp_DatabaseTable_Number;
        public string DatabaseTableNumber { get { return prp_DatabaseTable_Number; } set { this.prp_DatabaseTable_Number = value; } }

        #endregion

        #region    Stock settigs and informations about exist this stock in other database

        private bool prp_ExternalStock;
        public bool ExternalStock { get { return this.prp_ExternalStock; } set { this.prp_ExternalStock = value; } }

        private bool prp_CreditLimitCalculate;
        public bool CreditLimitCalculate { get { return this.prp_CreditLimitCalculate; } set { this.prp_CreditLimitCalculate = value; } }

        private bool prp_MoreStock_UpdatePrices;
        public bool MoreStock_UpdatePrices { get { return this.prp_MoreStock_UpdatePrices; } set { this.prp_MoreStock_UpdatePrices = value; } }
        #endregion

        #region    Stock other settings

        private string prp_TreeCategory_RootPath;
        public string TreeCategory_RootPath { get { return this.prp_TreeCategory_RootPath; } set { this.prp_TreeCategory_RootPath = value; } }

        #endregion
        #region    public methods
        /// <summary>
        /// Copies all seven fields into a new instance. They are longs, bools and immutable
        /// strings, so changing the clone afterwards leaves this instance untouched.
        /// </summary>
        public Stock Clone()
        {
            var t_Clone = new Stock();
            t_Clone.IDNum = this.prp_IDNum;
            t_Clone.Name = this.prp_Name;
            t_Clone.DatabaseTableNumber = this.prp_DatabaseTable_Number;
            t_Clone.ExternalStock = this.prp_ExternalStock;
            t_Clone.CreditLimitCalculate = this.prp_CreditLimitCalculate;
            t_Clone.MoreStock_UpdatePrices = this.prp_MoreStock_UpdatePrices;
            t_Clone.TreeCategory_RootPath = this.prp_TreeCategory_RootPath;
            return t_Clone;
        }
        #endregion
    }
}
