/*
 * Models one line of a receive note. It pairs the document item values and a stock card with the
 * quantity actually being received and any serial numbers scanned for it. Quantities entered in an
 * alternative unit are converted before they are stored. Operations catch their exceptions and
 * return ZalvonoException objects whose Result is true on success. Clone builds an independent
 * copy that has its own serial-number entries.
 */
using Solletia.Basic.Exceptions;
using Solletia.OBERON.ApplicationEnvironment;
using Solletia.OBERON.Devices.Barcode;
using Solletia.OBERON.Shared.Common.Document;
using Solletia.OBERON.Stock.SerialNumbers;
using Solletia.OBERON.Stock.StockCards;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Solletia.OBERON.Stock.ReceiveNotes
{
    public class ReceiveNoteItem : IDisposable
    {
        private AppConfiguration _AppConfiguration;
        private ReceiveNoteItem.enm_SynchroState _SynchroState;
        private bool disposedValue;

        /// <summary>
        /// Any exception while creating the DocumentItem is only written to the console, so
        /// ItemValues can be left null, and later members that read it would then fail.
        /// </summary>
        public ReceiveNoteItem(AppConfiguration u_AppConfiguration)
        {
            try
            {
                this._AppConfiguration = u_AppConfiguration;
                this.ItemValues = new DocumentItem(u_AppConfiguration);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        public DocumentItem ItemValues { get; set; }

        public long IDNum { get; set; }

        public long IDNum_Stock { get; set; }

        public long IDNum_StockCard { get; set; }

        /// <summary>
        /// Quantity to put into stock after any unit conversion done by AmountStockInSet.
        /// </summary>
        public decimal AmountStockIn { get; set; }

        public Color ItemColor { get; set; }

        public ReceiveNoteItem.enm_SynchroState SynchroState
        {
            get
            {
                return this._SynchroState;
            }
            set
            {
                if (this._SynchroState == value)
                    return;
                this._SynchroState = value;
            }
        }

        public StockCard StockCard { get; set; }

        public List<SerialNumberItem> SerialNumbers { get; set; }

        /// <summary>
        /// Takes a quantity entered in UnitName and either replaces AmountStockIn or, when
        /// u_Increment is true, adds to it. The quantity is converted only when the item uses its
        /// alternative unit, the name matches that unit ignoring case, and the coefficient is
        /// non-zero. For example, 3 entered with coefficient 12 stores 36, or adds 36 to an
        /// existing 10 to give 46. In every other case the quantity is used unchanged.
        /// </summary>
        public ZalvonoException AmountStockInSet(
          decimal AmountStockIn,
          string UnitName,
          bool u_Increment = false)
        {
            ZalvonoException zalvonoException = ZalvonoException.GetDefault();
            decimal d = AmountStockIn;
            try
            {
                if (this.ItemValues.IsUnitOther)
                {
                    if (UnitName.ToLower() == this.ItemValues.UnitOther.Name.ToLower())
                    {
                        DocumentItemUnitInfo unitOther = this.ItemValues.UnitOther;
                        // A zero coefficient leaves the quantity unconverted rather than
                        // multiplying it down to zero.
                        if ((unitOther != null ? (unitOther.Coeficient == new Decimal() ? 0 : 1) : 1) != 0)
                            d = AmountStockIn * this.ItemValues.UnitOther.Coeficient;
                    }
                }
                else
                    d = AmountStockIn;
                if (u_Increment)
                    this.AmountStockIn += d;
                else
                    this.AmountStockIn = d;
                zalvonoException.Result = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return ZalvonoException.Get("Chyba pri nastavení množsta pre naskladnenie. " + ex.Message, 1);
            }
            return zalvonoException;
        }

        /// <summary>
        /// Fails when the unit amount entered in ItemValues is zero; it does not check
        /// AmountStockIn.
        /// </summary>
        internal ZalvonoException Validation_NonZeroAmount()
        {
            ZalvonoException zalvonoException = ZalvonoException.GetDefault();
            try
            {
                if (this.ItemValues.Amount_Unit == Decimal.Zero)
                {
                    return ZalvonoException.Get(string.Format("Je potrebné zadať množstvo."), 1);
                }
                zalvonoException.Result = true;
                return zalvonoException;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return ZalvonoException.Get(ex.Message, 1);
            }
        }
        /// <summary>
        /// Copies the identifiers, state, colour, stock card and quantity. It then replaces the
        /// placeholder ItemValues with a clone made with ApplicationToWorker mapping. Serial
        /// numbers are rebuilt as new SerialNumberItem objects in a new list, and a null list stays
        /// null.
        /// </summary>
        public ReceiveNoteItem Clone(AppConfiguration u_AppConfiguration)
        {
            try
            {
                var receiveNoteItem = new ReceiveNoteItem(u_AppConfiguration)
                {
                    SynchroState = SynchroState,
                    IDNum = IDNum,
                    IDNum_Stock = IDNum_Stock,
                    IDNum_StockCard = IDNum_StockCard,
                    StockCard = StockCard,
                    ItemColor = ItemColor,
                    AmountStockIn = AmountStockIn,
                    ItemValues = new DocumentItem(u_AppConfiguration)
                };
                receiveNoteItem.ItemValues = ItemValues.Clone(DocumentItem.enm_FieldMappingMode.ApplicationToWorker);
                if (SerialNumbers != null)
                {
                    var source = new List<SerialNumberItem>();
                    foreach (var serialNumberItem in SerialNumbers ?? Enumerable.Empty<SerialNumberItem>())
                    {
                        var serialNumberItem2 = new SerialNumberItem
                        {
                            Amount = serialNumberItem.Amount,
                            SerialNumber = serialNumberItem.SerialNumber,
                            Unit = serialNumberItem.Unit,
                            DateProduction = serialNumberItem.DateProduction,
                            DateWarrantedIn = serialNumberItem.DateWarrantedIn,
                            DateWarrantedOut = serialNumberItem.DateWarrantedOut
                        };
                        source.Add(serialNumberItem2);
                    }
                    receiveNoteItem.SerialNumbers = source;
                }
                return receiveNoteItem;
            }
            catch (Exception ex)
            {
                ZalvonoException.Throw("ReceiveNoteItem clone error: " + ex.Message, 0);
                return null;
            }
        }

        public ZalvonoException FromDataBar(Barcode u_Barcode)
        {
            ZalvonoException zalvonoException = ZalvonoException.GetDefault();
            // The list is created even when the stock card does not track serial numbers, so
            // SerialNumbers is non-null after this call.
            if (this.SerialNumbers == null)
                this.SerialNumbers = new List<SerialNumberItem>();
            SerialNumberItem serialNumberItem = new SerialNumberItem();
            try
            {
                // When serial numbers are turned off on the stock card, the scan is accepted as a
                // success without adding anything. A missing StockCard ends in the catch and
                // returns an error.
                if (this.StockCard.SerialNumbersMode == StockCard.enm_StockCard_SerialNumbers_Mode.None)
                {
                    zalvonoException.Result = true;
                    return zalvonoException;
                }
                zalvonoException = serialNumberItem.FromDataBar(u_Barcode);
                if (zalvonoException.Result != true) return zalvonoException;
                // Each scan counts as one piece in the stock card's unit; scanning the same code
                // twice adds two entries.
                serialNumberItem.Amount = Decimal.One;
                serialNumberItem.Unit = this.StockCard.Unit;
                this.SerialNumbers.Add(serialNumberItem);
                zalvonoException.Result = true;
            }
            catch (Exception ex)
            {
                return ZalvonoException.Get("ReceiveNoteItem FromDataBar error: " + ex.Message, 0);
            }
            return zalvonoException;
        }

        /// <summary>
        /// Only marks the object as disposed; repeated calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (this.disposedValue)
                return;
            this.disposedValue = true;
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        public enum enm_SynchroState : byte
        {
            NotSent,
            Sent,
        }
    }

}
