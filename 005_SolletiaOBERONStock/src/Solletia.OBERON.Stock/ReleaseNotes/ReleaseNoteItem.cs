/*
 * Models one line of a release note: a DocumentItem with the ordered amount and unit, the amount
 * actually taken out of stock, the linked stock card and any scanned serial numbers.
 * AmountStockOutSet converts an entered quantity into the main unit and then stores it or adds it,
 * and HasAmountStockOut compares the result with ItemValues.Amount_Unit. The two internal
 * Validation methods check Amount_Unit against zero and against the stock card's amount. They
 * report failure through a returned ZalvonoException instead of throwing. Clone builds a copy for
 * a given AppConfiguration, and FromDataBar appends a serial number decoded from a barcode.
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

namespace Solletia.OBERON.Stock.ReleaseNotes
{
    public class ReleaseNoteItem : IDisposable
    {
        /// <summary>
        /// Kept for Validation_StockCardNegativeAmount, which reads the user's stock privileges
        /// from it.
        /// </summary>
        private AppConfiguration _AppConfiguration;
       
        public ReleaseNoteItem(AppConfiguration u_AppConfiguration)
        {
            // If creating the DocumentItem throws, the error is only written to the console and
            // construction still completes, leaving ItemValues null.
            try
            {
                _AppConfiguration = u_AppConfiguration;
                ItemValues = new DocumentItem(u_AppConfiguration);
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

        }

        public DocumentItem ItemValues { get; set; }
        public long IDNum { get; set; }
        public long IDNum_Stock { get; set; }
        public long IDNum_StockCard { get; set; }
        public decimal AmountStockOut { get; set; }
        public Color ItemColor { get; set; }
        /// <summary>
        /// Zero is tested first, so an item with no stock-out reports No even when Amount_Unit is
        /// also zero. For example, with Amount_Unit 10, an AmountStockOut of 10 gives Yes, 4 gives
        /// Partial and 0 gives No; a value above 10 also gives Partial.
        /// </summary>
        public ReleaseNote.enm_HasAmountStockOut HasAmountStockOut
        {
            get
            {
                if (AmountStockOut == 0m) return ReleaseNote.enm_HasAmountStockOut.No;
                if (AmountStockOut == ItemValues.Amount_Unit) return ReleaseNote.enm_HasAmountStockOut.Yes;
                else return ReleaseNote.enm_HasAmountStockOut.Partial;
            }


        }

        private enm_SynchroState _SynchroState;
        public enm_SynchroState SynchroState
        {
            get => _SynchroState;
            set
            {
                if (_SynchroState == value) return;
                _SynchroState = value;
            }
        }

        public StockCard StockCard { get; set; }
     
        public List<SerialNumberItem> SerialNumbers { get; set; }

        /// <summary>
        /// Converts the entered quantity to the main unit when the item uses a secondary unit, then
        /// either replaces AmountStockOut or, with u_Increment, adds to it. Unit names are compared
        /// case-insensitively, and a name matching neither unit leaves the quantity unconverted.
        /// For example, with a secondary-unit Coeficient of 12, entering 2 in that unit stores 24.
        /// Errors come back as a failed ZalvonoException rather than being thrown.
        /// </summary>
        public ZalvonoException AmountStockOutSet(decimal AmountStockOut, string UnitName, bool u_Increment = false)
        {
            ZalvonoException zalvonoException = ZalvonoException.GetDefault();
            decimal d_AmountStockOut = AmountStockOut;
            try
            {
                //ak sa jedna o vedlajsiu jednotku, alebo o hlavnu, je potrebne prepocitat s koeficientom
                if (ItemValues.IsUnitOther)
                {
                    if (UnitName.ToLower() == ItemValues.UnitOther.Name.ToLower())
                    {
                        // A zero coefficient skips the multiplication, so the entered quantity is
                        // used as is instead of becoming zero.
                        if (ItemValues.UnitOther?.Coeficient != 0)
                        {
                            d_AmountStockOut = AmountStockOut * ItemValues.UnitOther.Coeficient;
                        }
                    }
                    else if (UnitName.ToLower() == (this.ItemValues.Unit).ToLower())
                    {
                        d_AmountStockOut = AmountStockOut;
                    }
                }
                else
                {
                    d_AmountStockOut = AmountStockOut;
                }

                // Incrementing lets repeated entries accumulate; for example, 3 then 2 gives 5.
                if (u_Increment)
                {
                    this.AmountStockOut += d_AmountStockOut;
                }
                else
                {
                    this.AmountStockOut = d_AmountStockOut;
                }

                zalvonoException.Result = true;
            }
            catch(Exception ex)
            {
                zalvonoException = ZalvonoException.Get(($"Chyba pri nastavení množsta pre vyskladnenie. {ex.Message}"));
                return zalvonoException;
            }

            return zalvonoException;
        }

        /// <summary>
        /// Passes at once if the user's privileges allow negative stock card amounts; otherwise it
        /// fails when Amount_Unit exceeds StockCard.Amount. For example, Amount_Unit 7 against a
        /// card amount of 5 fails with a shortage of 2 in the card's unit. An amount of 5 against 5
        /// passes because the card would only reach zero. If StockCard is not set, the resulting
        /// exception is caught and returned as a failure.
        /// </summary>
        internal ZalvonoException Validation_StockCardNegativeAmount()
        {
            ZalvonoException zalvonoException = null;
            zalvonoException = ZalvonoException.GetDefault();
            try
            {
                if(_AppConfiguration.UserInfo.Privileges.Stock.StockCard_Amount_Negative_Enabled == true)
                {
                    zalvonoException.Result = true;
                    return zalvonoException;
                }

                if(ItemValues.Amount_Unit > this.StockCard.Amount)
                {
                    decimal d_AmountDifferent = ItemValues.Amount_Unit - this.StockCard.Amount;
                    zalvonoException = ZalvonoException.Get($"Po vydaní zadaného množstva sa upraví množstvo na skladovej karte " +
                        $"'{this.StockCard.Name}' na zápornú hodnotu '-{d_AmountDifferent} {this.StockCard.Unit}'. " +
                        $"Nie je možné pokračovať vo výdaji.");
                    return zalvonoException;
                }

                zalvonoException.Result = true;
                return zalvonoException;

            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
                zalvonoException = ZalvonoException.Get($"{ex.Message}");
                return zalvonoException;
            }
        }

        /// <summary>
        /// Fails only for an amount of exactly zero, so negative amounts pass this check.
        /// </summary>
        internal ZalvonoException Validation_NonZeroAmount()
        {
            ZalvonoException zalvonoException = ZalvonoException.GetDefault();
            try
            {
                if(ItemValues.Amount_Unit == decimal.Zero)
                {
                    zalvonoException = ZalvonoException.Get($"Je potrebné zadať množstvo.");
                    return zalvonoException;
                }

                zalvonoException.Result = true;
                return zalvonoException;
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
                zalvonoException = ZalvonoException.Get($"{ex.Message}");
                return zalvonoException;
            }
        }

        /// <summary>
        /// Copies the scalar fields, clones ItemValues through DocumentItem.Clone and rebuilds each
        /// serial number as a new SerialNumberItem. StockCard, however, is the same reference as in
        /// the source. When the source has no serial number list, the copy's list stays null.
        /// </summary>
        public ReleaseNoteItem Clone(AppConfiguration u_AppConfiguration)
        {
            try
            {
                var item = new ReleaseNoteItem(u_AppConfiguration);
                item.SynchroState = this.SynchroState;
                item.IDNum = this.IDNum;
                item.IDNum_Stock = this.IDNum_Stock;
                item.IDNum_StockCard = this.IDNum_StockCard;
                item.StockCard = this.StockCard;
                item.AmountStockOut = this.AmountStockOut;
                item.ItemColor = this.ItemColor;
                item.ItemValues = new DocumentItem(u_AppConfiguration);
                item.ItemValues = this.ItemValues.Clone();

                if (this.SerialNumbers != null)
                {
                    var list_SerialNumbers = new List<SerialNumberItem>();
                    var iter = this.SerialNumbers;
                    foreach (SerialNumberItem i in iter ?? Enumerable.Empty<SerialNumberItem>())
                    {
                        var serialNumberItem = new SerialNumberItem
                        {
                            Amount = i.Amount,
                            SerialNumber = i.SerialNumber,
                            Unit = i.Unit,
                            DateProduction = i.DateProduction,
                            DateWarrantedIn = i.DateWarrantedIn,
                            DateWarrantedOut = i.DateWarrantedOut
                        };

                        list_SerialNumbers.Add(serialNumberItem);
                    }
                    item.SerialNumbers = list_SerialNumbers;
                }


                return item;
            }
            catch(Exception ex)
            {
                // On error the message goes to ZalvonoException.Throw, and the return null that
                // follows is reached only if that call returns.
                ZalvonoException.Throw("ReleaseNoteItem clone error: " + ex.Message, 0);
            }

            return null;


        }

        /// <summary>
        /// Appends one serial number read from the barcode to SerialNumbers, with an amount of 1 in
        /// the stock card's unit. Items whose stock card has serial number mode None succeed
        /// without reading the barcode. If SerialNumberItem.FromDataBar fails to decode, its result
        /// is returned unchanged and nothing is added.
        /// </summary>
        public ZalvonoException FromDataBar(Barcode u_Barcode)
        {
            var zalvonoException = ZalvonoException.GetDefault();
            
            // The list is created before the mode check, so it is non-null after any call, even
            // one that adds nothing.
            if(this.SerialNumbers == null)
            {
                this.SerialNumbers = new List<SerialNumberItem>();
            }

            var o_BarcodeInfo = new SerialNumberItem();
   
            try
            {
                if(this.StockCard.SerialNumbersMode == StockCard.enm_StockCard_SerialNumbers_Mode.None)
                {
                    zalvonoException.Result = true;
                    return zalvonoException;
                }

                zalvonoException = o_BarcodeInfo.FromDataBar(u_Barcode);
                if (zalvonoException.Result != true) return zalvonoException;
                o_BarcodeInfo.Amount = 1m;
                o_BarcodeInfo.Unit = this.StockCard.Unit;                
                this.SerialNumbers.Add(o_BarcodeInfo);
                zalvonoException.Result = true;


            }
            catch(Exception ex)
            {
                return ZalvonoException.Get("ReleaseNoteItem FromDataBar error: " + ex.Message, 0);

            }

            return zalvonoException;
        }

        #region IDisposable Support
        /// <summary>
        /// Makes every Dispose call after the first do nothing.
        /// </summary>
        private bool disposedValue = false;

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    
                }

                try
                {
                    
                }
                catch(Exception)
                {

                }

                disposedValue = true;
            }
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// Byte-backed, with NotSent as the default value that a new item's _SynchroState holds.
        /// </summary>
        public enum enm_SynchroState : byte
        {
            NotSent = 0,
            Sent = 1
        }
    }
}
