/*
 * Represents one line of a received order: a DocumentItem with delivered, reserved and verified
 * quantities, a synchronisation state and a stock card reference. OrderReceived rejects
 * zero-amount lines through Validation_NonZeroAmount, merges only NotSent lines and searches only
 * lines not in that state. AmountVerifySet converts a verified quantity from the entered unit
 * before storing or accumulating it. Clone copies IDs, quantities, colour and state, clones
 * ItemValues with all fields, and keeps the same StockCard reference.
 */
using Solletia.Basic.Exceptions;
using Solletia.OBERON.ApplicationEnvironment;
using Solletia.OBERON.Shared.Common.Document;
using Solletia.OBERON.Stock.StockCards;
using System;
using System.Drawing;

namespace Solletia.OBERON.Stock.OrderReceived
{
    public class OrderReceivedItem : IDisposable
    {
        /// <summary>
        /// A new line starts as NotSent, the enum's zero value, with a DocumentItem built from the
        /// configuration. If that constructor throws, ItemValues stays null and the error is only
        /// printed.
        /// </summary>
        public OrderReceivedItem(AppConfiguration u_AppConfiguration)
        {
            try
            {
                this._AppConfiguration = u_AppConfiguration;
                
                this.ItemValues = new DocumentItem(u_AppConfiguration);
            }
            catch (Exception ex) { Console.WriteLine(ex.Message); }
        }

        #region Objekty
        public DocumentItem ItemValues { get; set; }
        #endregion //--------------

        #region Urcenie novoprijate polozky a driver

        private AppConfiguration _AppConfiguration;

        private enm_SynchroState _SynchroState;
        /// <summary>
        /// NotSent is 0 and Sent follows as 1.
        /// </summary>
        public enum enm_SynchroState : byte { NotSent = 0, Sent }


        #endregion --------

        public long IDNum { get; set; }
        public long IDNum_Stock { get; set; }
        public long IDNum_StockCard { get; set; }
        public Color ItemColor { get; set; }
        public decimal AmountDelivered { get; set; }
        public decimal AmountReserved { get; set; }
        /// <summary>
        /// +++ Mnozstvo overeneh
        /// </summary>
        public decimal AmountVerified { get; set; }
        /// <summary>
        /// Je pouzity v publickej premennej AmountVerified?
        /// </summary>
        public bool AmountVerifiedIsSet { get; set; }
        public enm_SynchroState SynchroState
        {
            get
            {
                return _SynchroState;
            }
            set
            {
                // Assigning the value already held returns without storing it again.
                if (_SynchroState == value) return;

                _SynchroState = value;
            }
        }
        public StockCard StockCard { get; set; }
        public int SortOrder { get; set; }

        #region Functions

        /// <summary>
        /// Nastavenie mnozstva pre overenie na poloze vo vyduvajke
        /// </summary>
        /// <param name="AmountVerify">Hodnota v mnozstve</param>
        /// <param name="UnitName">Merna jednotka v ktorej bolo zadane mnozstvo.</param>
        public ZalvonoException AmountVerifySet(decimal AmountVerify, string UnitName, bool u_Increment = false)
        {
            ZalvonoException myEx = ZalvonoException.GetDefault();
            decimal myAmount = AmountVerify;

            try
            {
                // Conversion happens only when the line uses an alternative unit, UnitName equals
                // that unit's name ignoring case, and the coefficient is nonzero. For example, 2
                // entered in a unit with coefficient 12 becomes 24. The base unit name, an unknown
                // name or a zero coefficient leave the amount unchanged. A null UnitName on such a
                // line throws and yields a failure with code 1.
                if (this.ItemValues.IsUnitOther)
                {
                    if (UnitName.ToLower() == this.ItemValues.UnitOther.Name.ToLower())
                    {
                        if (this.ItemValues.UnitOther?.Coeficient != 0)
                        {
                            myAmount = AmountVerify * this.ItemValues.UnitOther.Coeficient;
                        }
                    }
                    else if (UnitName.ToLower() == this.ItemValues.Unit.ToLower())
                    {
                        myAmount = AmountVerify;
                    }
                }
                else
                {
                    myAmount = AmountVerify;
                }

                // With u_Increment the converted amount is added, so 24 on top of 10 gives 34;
                // otherwise it replaces the old value. AmountVerifiedIsSet is raised in both
                // cases.
                if (u_Increment)
                {
                    this.AmountVerified += myAmount;
                }
                else
                {
                    this.AmountVerified = myAmount;
                }

                this.AmountVerifiedIsSet = true;

                myEx.Result = true;

                return myEx;
            }
            catch (Exception ex)
            {
                myEx = ZalvonoException.Get("Chyba pri nastavení množsta pre overenie. " + ex.Message, 1);
                return myEx;
            }
        }

        /// <summary>
        /// Overenie nenuloveho mnozstva
        /// </summary>
        internal ZalvonoException Validation_NonZeroAmount()
        {
            ZalvonoException myEx = null;
            myEx = ZalvonoException.GetDefault();

            try
            {
                // This is an exact comparison with zero, so negative amounts pass. A null
                // ItemValues throws and becomes a failure with code 1.
                if (this.ItemValues.Amount_Unit == decimal.Zero)
                {
                    myEx = ZalvonoException.Get(string.Format("Je potrebné zadať množstvo."), 1);
                    return myEx;
                }

                myEx.Result = true;

                return myEx;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                myEx = ZalvonoException.Get(ex.Message, 1);
                return myEx;
            }
        }
        #endregion

        /// <summary>
        /// The copy gets a DocumentItem built from the given configuration, which is then replaced
        /// by ItemValues.Clone with all field mappings. On failure Throw is called with the
        /// message, and the null return is reached only if Throw returns normally.
        /// </summary>
        public OrderReceivedItem Clone(AppConfiguration u_AppConfiguration)
        {
            try
            {

                OrderReceivedItem myNew = new OrderReceivedItem(u_AppConfiguration);

                myNew.SynchroState = this.SynchroState;
                myNew.IDNum = this.IDNum;
                myNew.IDNum_Stock = this.IDNum_Stock;
                myNew.IDNum_StockCard = this.IDNum_StockCard;
                myNew.StockCard = this.StockCard;
                myNew.ItemColor = this.ItemColor;
                myNew.AmountVerified = this.AmountVerified;
                myNew.AmountVerifiedIsSet = this.AmountVerifiedIsSet;
                myNew.AmountDelivered = this.AmountDelivered;
                myNew.AmountReserved = this.AmountReserved;

                myNew.ItemValues = new DocumentItem(u_AppConfiguration);

                myNew.ItemValues = this.ItemValues.Clone(DocumentItem.enm_FieldMappingMode.All);

                return myNew;
            }
            catch (Exception ex)
            {
                ZalvonoException.Throw("OrderReceived clone error: " + ex.Message, 0);

                return null;
            }
        }

        #region IDisposable Support

        /// <summary>
        /// The disposedValue flag makes every call after the first do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                if (disposing) { }

                try
                {


                }
                catch (Exception ex) { }

                this.disposedValue = true;
            }
        }
        private bool disposedValue = false; // Zistovanie nadmernych volani

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
