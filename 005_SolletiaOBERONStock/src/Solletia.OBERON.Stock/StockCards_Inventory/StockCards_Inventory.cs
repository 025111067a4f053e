using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Solletia.Basic.Exceptions;
using Solletia.OBERON.ApplicationEnvironment;
using Solletia.OBERON.Shared.Common.Document;
using Solletia.OBERON.Shared.Stock;
using Microsoft.Win32.SafeHandles;

namespace Solletia.OBERON.Stock.StockCards_Inventory
{
    /// <summary> Trieda obsahuje informácie o skladovej karte, ktorá bude použitá pri skladových položok dokladu.  </summary>
    [SuppressMessage("Naming", "MA0048:File name must match type name", Justification = "<Pending>")]
    public class StockCards_Inventory : IDisposable
    {
        #region "VARIABLES, PROPERTIES - BASE"
        /// <summary>Primárny kľúč  </summary>
        public long IDNum { get; set; }
        /// <summary>Identifikátor skladu.</summary>
        public long StockIDNum { get; set; }
        /// <summary>Názov skladu.</summary>
        public string StockName { get; set; }

        /// <summary>Číslo tovarovej karty pre lokálne účely. </summary>
        public string CardNumber { get; set; }
        /// <summary>Názov tovaru. </summary>
        public string Name { get; set; }
        /// <summary>Katalógové číslo výrobcu. </summary>
        public string CatalogNumber { get; set; }

        /// <summary>Kód artiklu pre potreby Front-office programu. </summary>
        public string CashRegisterCode { get; set; }
        /// <summary>Meracia jednotka, ktorá je aplikovaná pri prvkoch karty. </summary>
        public string Unit { get; set; }
        /// <summary>Unit calculation</summary>
        public bool UnitCalculation { get; set; }

        /// <summary>Čiarové kódy. </summary>
        public string BarCodes { get; set; }
        /// <summary>Čiarový kód. </summary>
        public string BarCode { get; set; }

        /// <summary>Skupinové triedenie skladových kariet podľa skupín skladov. </summary>
        public string StockGroup { get; set; }
        /// <summary>Skupinové triedenie skladových kariet podľa skupín skladov. </summary>
        public string ProductGroup { get; set; }
        /// <summary>Umiestnenie - názov miesta v sklade, kde je možne tovar nájsť. </summary>
        public string Location { get; set; }

        /// <summary> Výška tovarových zásob tejto tovarovej karty. </summary>
        public decimal StockCardAmount_Actual { get; set; }
        /// <summary>AmountEvidence</summary>
        public decimal AmountEvidence { get; set; }

        /// <summary>Príznak, či bola nastavená zadaná skutočná hodnota položky. </summary>
        public bool AmountPhysicalIsSet { get; set; }
        /// <summary>AmountPhysicalPrevious</summary>
        public decimal AmountPhysicalPrevious { get; set; }
        /// <summary>AmountPhysical</summary>
        public decimal AmountPhysical { get; set; }
        /// <summary>AmountDifference</summary>
        public decimal AmountDifference { get; set; }

        /// <summary>Amount_Surplus</summary>
        public decimal Amount_Surplus { get; set; }

        /// <summary> Doplňujúca poznámka k položke. </summary>
        public string Description { get; set; }

        /// <summary>AmountIsSet</summary>
        public bool AmountIsSet { get; set; }

        /// <summary>Príznak vybranej položky na inventúru(Inventar. zJSON)</summary>
        public bool IsStockCardSelected { get; set; }

        /// <summary>Dátum a čas uloženia položky v inventúre.</summary>
        public DateTime DateTime_LastUpdate_Inventory { get; set; }

        /// <summary>StockCardPriceInfo</summary>
        public Solletia.OBERON.Stock.StockCards.StockCardPriceInfo StockCardPriceInfo { get; set; }

        /// <summary>Preferovaná cena</summary>
        public enm_Preferred_Price Preferred_Price { get; set; }
        /// <summary>Preffered Price</summary>
        public enum enm_Preferred_Price : byte
        {
            /// <summary>Price_1</summary>
            Price_1 = 1,
            /// <summary>Price_2</summary>
            Price_2,
            /// <summary>Price_3</summary>
            Price_3,
            /// <summary>Price_4</summary>
            Price_4
        }
        #endregion

        #region "VARIANTS"
        /// <summary> Výrobkové variacie pre túto skladovú kartu.  </summary>
        public List<StockCards_Inventory_Variant> Inventory_Variants { get; set; }

        /// <summary> Kontrola, či skladová karta má definované varianty.  </summary>
        public bool HasVariants { get { return Inventory_Variants == null ? false : Inventory_Variants.Count == 0 ? false : true; } set { } }
        #endregion

        #region "NEW"
        /// <summary> Konštruktor triedy.  </summary>
        public StockCards_Inventory()
        {
            // The list starts empty so callers can add variants without a null check, and
            // HasVariants stays false until a variant is added.
            Inventory_Variants = new List<StockCards_Inventory_Variant>();
        }
        #endregion

        #region "CONVERT"
        /// <summary> Funkcia vykoná konverziu údajov zo skladovej karty na údaje, ktoré sú potrebné pre aplikovanie na novú položku dokladu. </summary>
        /// <param name="urf_DocumentItem"> Výsledná položka dokladu, v ktorej budú všetky skladové a iné údaje pripravené na aplikovania do novej položky dokladu. </param>
        /// <param name="u_AppConfiguration"> AppConfiguration </param>
        /// <returns> True, ak všetko prebehlo úspešne. False, ak nastala chyba alebo exkluzia pri operácii. </returns>
        public ZalvonoException ConvertTo_DocumentItem(ref DocumentItem urf_DocumentItem, AppConfiguration u_AppConfiguration)
        {
            // Result is set to true only on the last step. A return on any earlier path carries
            // the default or an error.
            ZalvonoException zalvonoException = ZalvonoException.GetDefault();
            try
            {
                if (this == null)
                {
                    zalvonoException = ZalvonoException.Get("Chyba pri konverzii zo skladovej karty. Objekt skladovej karty je prázdny."); return zalvonoException;
                }

                // The caller's reference is replaced here. If a later step throws, the caller
                // keeps this partly filled item together with the error.
                urf_DocumentItem = new DocumentItem(u_AppConfiguration);
                urf_DocumentItem.BarCode = this.BarCode;
                urf_DocumentItem.CashRegister_Code = this.CashRegisterCode;
                urf_DocumentItem.IDNum_Stock = this.StockIDNum;
                urf_DocumentItem.IDNum_StockCard = this.IDNum;
                urf_DocumentItem.Name = this.Name;
                urf_DocumentItem.Notice = this.Description;
                urf_DocumentItem.Number = this.CardNumber;
                urf_DocumentItem.Unit = this.Unit;
                urf_DocumentItem.Tag = this.Location;
                // A null StockCardPriceInfo throws here. The exception is caught and reported as a
                // conversion error.
                urf_DocumentItem.VAT_Rate = this.StockCardPriceInfo.VATRate;

                //autokalkulovanie jednotkovej ceny
                urf_DocumentItem._AutoCalculate = false;

                //Akcia
                if (this.StockCardPriceInfo.PriceInActionName != string.Empty && this.StockCardPriceInfo.PriceInActionWithVAT != decimal.Zero)
                {
                    // The action price is used only when the action has a name and a nonzero price
                    // with VAT. Otherwise the preferred price level applies.
                    urf_DocumentItem.Price_WithVAT_Unit = this.StockCardPriceInfo.PriceInActionWithVAT;
                    urf_DocumentItem.Price_WithoutVAT_Unit = this.StockCardPriceInfo.PriceInActionWithoutVAT;
                }
                else //nie je v akcii... nastavíme aj dalšie ceny
                {
                    //Preferovaná cena
                    switch (this.Preferred_Price)
                    {
                        // Price_1 starts at 1, so the default value 0 matches no case. In that
                        // case the item keeps whatever prices the new DocumentItem starts with.
                        case enm_Preferred_Price.Price_1: urf_DocumentItem.Price_WithVAT_Unit = this.StockCardPriceInfo.Price1WithVAT; urf_DocumentItem.Price_WithoutVAT_Unit = this.StockCardPriceInfo.Price1WithoutVAT; break;
                        case enm_Preferred_Price.Price_2: urf_DocumentItem.Price_WithVAT_Unit = this.StockCardPriceInfo.Price2WithVAT; urf_DocumentItem.Price_WithoutVAT_Unit = this.StockCardPriceInfo.Price2WithoutVAT; break;
                        case enm_Preferred_Price.Price_3: urf_DocumentItem.Price_WithVAT_Unit = this.StockCardPriceInfo.Price3WithVAT; urf_DocumentItem.Price_WithoutVAT_Unit = this.StockCardPriceInfo.Price3WithoutVAT; break;
                        case enm_Preferred_Price.Price_4: urf_DocumentItem.Price_WithVAT_Unit = this.StockCardPriceInfo.Price4WithVAT; urf_DocumentItem.Price_WithoutVAT_Unit = this.StockCardPriceInfo.Price4WithoutVAT; break;
                    }
                }

                //Množstvo
                urf_DocumentItem.Amount_Unit = 1m;

                //Obnovenie kalkulácie ceny
                urf_DocumentItem.PriceSET(urf_DocumentItem.Price_WithVAT_Unit, this.Unit, DocumentItem.enm_Price_UserInput_VATMode.With, true);

                //Meraná jednotka
                urf_DocumentItem.Unit = this.Unit;

                // Only the first variant is carried over to the document item. Any further
                // variants are ignored.
                if (HasVariants)
                {
                    urf_DocumentItem.IDNum_StockCardVariant = Inventory_Variants[0].IDNum;
                    urf_DocumentItem.VariantName = Inventory_Variants[0].Name;
                }

                zalvonoException.Result = true;
                return zalvonoException;
            }
            catch (Exception ex)
            {
                zalvonoException = ZalvonoException.Get(string.Format("Chyba pri konverzii zo skladovej karty. '{0}'", ex.Message));
                return zalvonoException;
            }
        }
        #endregion
        #region IDisposable Support
        private bool disposedValue = false;

        /// <summary>
        /// The card holds nothing to release, so this only records that disposal happened.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                if (disposing)
                {
                }

                this.disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
