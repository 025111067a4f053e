/*
 * Turns a caller-filled list of base prices into the price rows a document item can offer, each
 * recomputed for the document's VAT rate, VAT input mode, unit, quantity and optional foreign
 * currency. Callers fill BasePrices through its Add overloads, then call SetOutputMode, which
 * stores the output context and rebuilds Prices; SetDocumentSettings can then add
 * document-discount rows. z_GeneratePrices walks the base prices and asks z_GenerateOnePrice for
 * each figure, which lets a temporary DocumentItem do the VAT, unit and currency conversion.
 * GetPriceIndex and GetDefaultPriceIndex then pick a row from Prices. Most failures are written to
 * the console or returned as a ZalvonoException rather than thrown.
 */
using Solletia.Basic;
using Solletia.OBERON.Shared.Common.Currency;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Solletia.OBERON.Shared.Common.Document
{
    /// <summary>
    /// Keeps two lists: BasePrices is the input, and Prices is derived from it and rebuilt from
    /// scratch on each generation, so edits made directly to Prices last only until the next
    /// SetOutputMode or SetDocumentSettings call.
    /// </summary>
    public class PriceEngine : IDisposable
    {
        /// <summary>
        /// Input price list, created in the constructor and filled by the caller; every generated
        /// row comes from one entry here.
        /// </summary>
        private BasePricesCollection prp_BasePrices = null;
        /// <summary>
        /// Output rows; created on first use by the Prices getter or by z_GeneratePrices, and
        /// cleared and refilled on each generation.
        /// </summary>
        private List<stc_PriceItem> prp_Prices = null;
        /// <summary>
        /// Clone of the unit passed to SetOutputMode, or an empty unit when none is passed;
        /// z_GenerateOnePrice reads its Name and coefficients, so it stays null until SetOutputMode
        /// has run.
        /// </summary>
        private DocumentItemUnitInfo prp_UnitInfo = null;
        /// <summary>
        /// Clone of the currency passed to SetOutputMode; when none is passed it is cleared
        /// instead, which makes IsForeignCurrency false.
        /// </summary>
        private cls_ForeignCurrencyInfo prp_ForeignCurrencyInfo = null;
        /// <summary>
        /// Updated only when SetOutputMode receives a currency, so a call without one keeps the
        /// previous rate.
        /// </summary>
        private decimal prp_ForeignCurrencyExchangeRate = 0;
        private byte prp_VatRate = 0;
        private DocumentItem.enm_Price_UserInput_VATMode prp_UserInputVATMode;
        /// <summary>
        /// Quantity the prices are computed for; starts at 1 and is kept non-negative by the Amount
        /// setter.
        /// </summary>
        private decimal prp_Amount = 1;
        /// <summary>
        /// Holds the document-level discount and default price level; created in the constructor
        /// and changed through SetDocumentSettings.
        /// </summary>
        private cls_DocumentSettings prp_DocumentSettings = null;
        /// <summary>
        /// Set once by Dispose(bool) so a second Dispose call does nothing.
        /// </summary>
        private bool disposedValue;

        /// <summary>
        /// Creates the input collection and the settings object; any exception is only written to
        /// the console.
        /// </summary>
        public PriceEngine ()
        {
            try
            {
                prp_BasePrices = new BasePricesCollection();
                prp_DocumentSettings = new cls_DocumentSettings();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        public BasePricesCollection BasePrices
        {
            get
            {
                return prp_BasePrices;
            }
        }
        /// <summary>
        /// Creates the list on first read, so callers normally get an empty list, not null, before
        /// any generation.
        /// </summary>
        public List<stc_PriceItem> Prices
        {
            get
            {
                try
                {
                    if (prp_Prices == null) prp_Prices = new List<stc_PriceItem>();

                    return prp_Prices;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message); 

                    return null;
                }
            }
        }
        public DocumentItemUnitInfo UnitInfo
        {
            get
            {
                return prp_UnitInfo;
            }
        }
        public cls_ForeignCurrencyInfo ForeignCurrencyInfo
        {
            get
            {
                return prp_ForeignCurrencyInfo;
            }
        }
        public decimal ForeignCurrencyExchangeRate
        {
            get
            {
                return prp_ForeignCurrencyExchangeRate;
            }
        }
        /// <summary>
        /// True only when a currency object is present and its Code holds a non-blank value; any
        /// exception while checking counts as false.
        /// </summary>
        public bool IsForeignCurrency
        {
            get
            {
                try
                {
                    if (ForeignCurrencyInfo == null) return false;
                    if (string.IsNullOrWhiteSpace(ForeignCurrencyInfo.Code)) return false;

                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
        public byte VatRate
        {
            get
            {
                return prp_VatRate;
            }
        }
        public DocumentItem.enm_Price_UserInput_VATMode UserInputVATMode
        {
            get
            {
                return prp_UserInputVATMode;
            }
        }
        /// <summary>
        /// Quantity used by z_GenerateOnePrice when it builds its temporary item.
        /// </summary>
        public decimal Amount
        {
            get
            {
                return prp_Amount;
            }
            // Stores the absolute value, so -3 becomes 3; zero is kept here and only replaced by 1
            // when a price is generated.
            set
            {
                prp_Amount = Math.Abs(value);                
            }
        }
        public cls_DocumentSettings DocumentSettings
        {
            get
            {
                return prp_DocumentSettings;
            }
        }

        /// <summary>
        /// One offered price. Price is in the document currency and PriceFC in the foreign
        /// currency; PriceFC stays 0 when the engine is not in foreign-currency mode.
        /// PriceBeforeDiscount holds the gross unit price before the base price's own discount.
        /// </summary>
        public struct stc_PriceItem
        {
            public string Name;
            public decimal Price;
            public decimal PriceFC;
            public decimal PriceBeforeDiscount;
            public decimal Discount;
            public DocumentItem.enm_PriceType PriceType;
            public byte PriceLevel;
            public BasePricesCollection.stc_BasePriceItem.enm_DiscountMode DiscountMode;
            public decimal DiscountMax;
            public string ExtendedPriceRuleText;
            public long ExtendedPriceRuleIDNum;
            public bool ExtendedPriceAmountDependent;

            /// <summary>
            /// Resets every field to its empty value; a failure is passed to ZalvonoException.Throw
            /// with the method name prefixed.
            /// </summary>
            public void Clear()
            {
                try
                {
                    Name = string.Empty;
                    Price = 0;
                    PriceFC = 0;
                    PriceBeforeDiscount = 0;
                    Discount = 0;
                    PriceType = DocumentItem.enm_PriceType.Default;
                    PriceLevel = 0;
                    DiscountMode = BasePricesCollection.stc_BasePriceItem.enm_DiscountMode.Default;
                    DiscountMax = 0;
                    ExtendedPriceRuleText = string.Empty;
                    ExtendedPriceRuleIDNum = 0;
                    ExtendedPriceAmountDependent = false;
                }
                catch (Exception ex)
                {
                    Solletia.Basic.Exceptions.ZalvonoException.Throw("PriceEngine - stc_PriceItem.Clear: " + ex.Message, 0);
                }
            }
        }
        /// <summary>
        /// Stores the output context in this order: VAT mode, VAT rate, quantity, unit, currency.
        /// It then rebuilds Prices, so every argument must be final before the call. Returns a
        /// ZalvonoException with Result true on success, or one carrying the error text when an
        /// exception occurs.
        /// </summary>
        public Solletia.Basic.Exceptions.ZalvonoException SetOutputMode(DocumentItem.enm_Price_UserInput_VATMode u_UserInputVATMode, byte u_VATRate, DocumentItemUnitInfo u_UnitInfo, cls_ForeignCurrencyInfo u_ForeignCurrencyInfo = null, decimal u_ExchangeRate = 0, decimal u_Amount = 1)
        {
            Solletia.Basic.Exceptions.ZalvonoException output = Solletia.Basic.Exceptions.ZalvonoException.GetDefault();

            try
            {
                prp_UserInputVATMode = u_UserInputVATMode;
                prp_VatRate = u_VATRate;
                Amount = u_Amount;

                // A null unit reuses the existing UnitInfo object and clears it, creating it only
                // on the first call, so UnitInfo is never null after this point.
                if (u_UnitInfo == null)
                {
                    if (prp_UnitInfo == null) prp_UnitInfo = new DocumentItemUnitInfo();
                    else UnitInfo.Clear();
                }
                else prp_UnitInfo = u_UnitInfo.Clone();                

                // Without a currency the stored info is cleared rather than set to null, so
                // ForeignCurrencyInfo can still be read afterwards while IsForeignCurrency reports
                // false.
                if (u_ForeignCurrencyInfo == null)
                {
                    if (prp_ForeignCurrencyInfo == null) prp_ForeignCurrencyInfo = new cls_ForeignCurrencyInfo();
                    prp_ForeignCurrencyInfo.Clear();
                }
                else
                {
                    prp_ForeignCurrencyInfo = u_ForeignCurrencyInfo.Clone();
                    prp_ForeignCurrencyExchangeRate = u_ExchangeRate;
                }

                // Regenerates from the current BasePrices; any base price added after this call
                // stays out of Prices until the next SetOutputMode or SetDocumentSettings.
                z_GeneratePrices();

                output.Result = true;
            }
            catch (Exception ex)
            {
                output = Solletia.Basic.Exceptions.ZalvonoException.Get("SetOutputMode error:  " + ex.Message);
            }

            return output;
        }
        /// <summary>
        /// Stores the document-level settings. Discount drives the extra discount rows in
        /// z_GeneratePrices, and DefaultPriceLevel steers GetDefaultPriceIndex.
        /// </summary>
        public Solletia.Basic.Exceptions.ZalvonoException SetDocumentSettings(byte u_DefaultPriceLevel, decimal u_Discount, decimal u_Markup, bool u_ItemsWithoutVAT)
        {
            Solletia.Basic.Exceptions.ZalvonoException output = Solletia.Basic.Exceptions.ZalvonoException.GetDefault();

            try
            {
                DocumentSettings.DefaultPriceLevel = u_DefaultPriceLevel;
                DocumentSettings.ItemsWithoutVAT = u_ItemsWithoutVAT;
                DocumentSettings.Discount = u_Discount;
                DocumentSettings.Markup = u_Markup;

                // Regenerates only when base prices exist; with an empty input list, Prices is
                // left as it is.
                if (BasePrices.Count > 0) z_GeneratePrices();

                output.Result = true;
            }
            catch (Exception ex)
            {
                output = Solletia.Basic.Exceptions.ZalvonoException.Get("SetOutputMode error:  " + ex.Message);
            }

            return output;
        }
        /// <summary>
        /// Finds the row that best matches a price the caller already has, returning the first hit
        /// or -1 when the list is empty or nothing matches.
        /// </summary>
        public int GetPriceIndex(decimal u_Price, decimal u_DiscountPercento)
        {
            int output = -1;

            try
            {
                if (Prices?.Count == 0)
                {
                    return output;
                }

                // First pass needs both the price and the discount percent to match exactly.
                for (int i = 0; i <= Prices.Count -1; i++)
                {
                    if (Prices[i].Price == u_Price & Prices[i].Discount == u_DiscountPercento)
                    {
                        output = i;
                        return output;
                    }
                }

                // Second pass ignores the discount and accepts a price within 0.02 after both
                // sides are rounded to 3 places; for example, a stored 10.005 against a requested
                // 10.02 differs by 0.015 and matches.
                for (int i = 0; i <= Prices.Count -1; i++)
                {
                    double odchylka = (double)(Numerics.Round(Prices[i].Price, 3) - Numerics.Round(u_Price, 3));
                    if (Math.Abs(odchylka) < 0.02)
                    {
                        output = i;
                        return output;
                    }
                }
            }
            catch (Exception ex)
            {
                Solletia.Basic.Exceptions.ZalvonoException.Get("GetPriceIndex error: " + ex.Message);
            }

            return output;
        }
        /// <summary>
        /// Picks the row a new document item should start with, trying the price types in a fixed
        /// priority order and returning the first row of the first type found. Returns -1 when the
        /// list is empty or no rule matches.
        /// </summary>
        public int GetDefaultPriceIndex(bool u_Incoming = false)
        {
            int output = -1;

            try
            {
                if (Prices?.Count == 0)
                {
                    return output;
                }

                // Incoming documents take the last purchase price, then the supply price, and
                // never fall through to the sale rules below.
                if (u_Incoming)
                {
                    for (int i = 0; i <= Prices.Count -1; i++)
                    {
                        if (Prices[i].PriceType == DocumentItem.enm_PriceType.LastPurchase)
                        {
                            output = i;
                            return output;
                        }
                    }

                    for (int i = 0; i <= Prices.Count -1; i++)
                    {
                        if (Prices[i].PriceType == DocumentItem.enm_PriceType.Supply)
                        {
                            output = i;
                            return output;
                        }
                    }

                    return output;
                }

                // Sale priority runs SellMarkup, then SellExtendedAction, then SellExtended, then
                // document-discount rows, then standard prices at the default level, then the
                // highest price.
                for (int i = 0; i <= Prices.Count -1; i++)
                {
                    if (Prices[i].PriceType == DocumentItem.enm_PriceType.SellMarkup)
                    {
                        output = i;
                        return output;
                    }
                }

                for (int i = 0; i <= Prices.Count -1; i++)
                {
                    if (Prices[i].PriceType == DocumentItem.enm_PriceType.SellExtendedAction)
                    {
                        output = i;
                        return output;
                    }
                }

                for (int i = 0; i <= Prices.Count -1; i++)
                {
                    if (Prices[i].PriceType == DocumentItem.enm_PriceType.SellExtended)
                    {
                        output = i;
                        return output;
                    }
                }

                // A default level of 0 means no level is preferred, so both level-specific
                // searches are skipped.
                if (DocumentSettings.DefaultPriceLevel != 0)
                {
                    for (int i = 0; i <= Prices.Count -1; i++)
                    {
                        if (Prices[i].PriceType == DocumentItem.enm_PriceType.SellDiscount & Prices[i].PriceLevel == DocumentSettings.DefaultPriceLevel)
                        {
                            output = i;
                            return output;
                        }
                    }
                }

                for (int i = 0; i <= Prices.Count -1; i++)
                {
                    if (Prices[i].PriceType == DocumentItem.enm_PriceType.SellDiscount)
                    {
                        output = i;
                        return output;
                    }
                }

                if (DocumentSettings.DefaultPriceLevel != 0)
                {
                    for (int i = 0; i <= Prices.Count -1; i++)
                    {
                        if (Prices[i].PriceType == DocumentItem.enm_PriceType.SellStandard & Prices[i].PriceLevel == DocumentSettings.DefaultPriceLevel)
                        {
                            output = i;
                            return output;
                        }
                    }
                }

                // Last resort: the row with the highest price. The comparison is strict, so on a
                // tie the earlier row wins; if every price is zero or negative, output stays -1.
                decimal highestPrice = 0;
                for (int i = 0; i <= Prices.Count -1; i++)
                {
                    if (Prices[i].Price > highestPrice)
                    {
                        highestPrice = Prices[i].Price;
                        output = i;
                    }
                }
                if (output >=0) 
                {
                    return output;
                }
            }
            catch (Exception ex)
            {
                Solletia.Basic.Exceptions.ZalvonoException.Get("GetPriceIndex error: " + ex.Message);
            }

            return output;
        }
        /// <summary>
        /// Removes extended and extended-action prices from both lists, so Prices stays consistent
        /// without a regeneration.
        /// </summary>
        public void RemoveSellExtended()
        {
            try
            {
                // Walks backward so that RemoveAt only shifts entries that have already been
                // checked.
                for (int i = BasePrices.Count - 1; i >= 0; i += -1)
                {
                    if (BasePrices[i].PriceType == DocumentItem.enm_PriceType.SellExtended | BasePrices[i].PriceType == DocumentItem.enm_PriceType.SellExtendedAction) BasePrices.RemoveAt(i);
                }

                for (int i = Prices.Count - 1; i >= 0; i += -1)
                {
                    if (Prices[i].PriceType == DocumentItem.enm_PriceType.SellExtended | Prices[i].PriceType == DocumentItem.enm_PriceType.SellExtendedAction) Prices.RemoveAt(i);
                }
            }
            catch (Exception ex)
            {
                Solletia.Basic.Exceptions.ZalvonoException.Get("RemoveSellExtended error:  " + ex.Message);
            }
        }
        /// <summary>
        /// Empties both lists; a later SetOutputMode then produces no rows until base prices are
        /// added again.
        /// </summary>
        public void PricesClear()
        {
            try
            {
                Prices.Clear();
                BasePrices.Clear();
            }
            catch (Exception ex)
            {
                Solletia.Basic.Exceptions.ZalvonoException.Get("PricesClear error:  " + ex.Message);
            }
        }
        /// <summary>
        /// Rebuilds Prices in two stages. First it adds one row per base price, in the same order,
        /// so the first BasePrices.Count rows line up index for index with BasePrices. Then, only
        /// when the document discount is nonzero, it appends a SellDiscount row for each eligible
        /// standard price.
        /// </summary>
        private Solletia.Basic.Exceptions.ZalvonoException z_GeneratePrices()
        {
            Solletia.Basic.Exceptions.ZalvonoException output = Solletia.Basic.Exceptions.ZalvonoException.GetDefault();

            try
            {
                if (prp_Prices == null) prp_Prices = new List<stc_PriceItem>();
                else prp_Prices.Clear();
                                
                for (int i = 0; i <= BasePrices.Count -1; i++)
                {
                    // A discount of 0 tells z_GenerateOnePrice to apply only the base price's own
                    // discount, if it has one.
                    decimal price = z_GenerateOnePrice(BasePrices[i], 0, false);
                    stc_PriceItem priceItem = new stc_PriceItem();
                    priceItem = BasePrices[i].ToPriceItem();
                    priceItem.Price = price;
                    
                    // The foreign-currency figure is computed separately with the same inputs;
                    // without a foreign currency PriceFC keeps the 0 that ToPriceItem leaves.
                    if (IsForeignCurrency) priceItem.PriceFC = z_GenerateOnePrice(BasePrices[i], 0, true);

                    prp_Prices.Add(priceItem);
                }

                if (DocumentSettings.Discount != 0)
                {
                    // Only SellStandard prices whose DiscountMode is not Disabled receive a
                    // document-discount row.
                    for (int i = 0; i <= BasePrices.Count -1; i++)
                    {
                        if (!(BasePrices[i].PriceType == DocumentItem.enm_PriceType.SellStandard)) continue;
                        if (BasePrices[i].DiscountMode == BasePricesCollection.stc_BasePriceItem.enm_DiscountMode.Disabled) continue;

                        var discountPrice = new stc_PriceItem();
                        discountPrice = BasePrices[i].ToPriceItem();

                        discountPrice.PriceType = DocumentItem.enm_PriceType.SellDiscount;                        
                        // DiscountMax caps the document discount, and 0 means no cap; for example,
                        // a 15 % document discount becomes 10 with DiscountMax 10 and stays 15
                        // with DiscountMax 0.
                        if (BasePrices[i].DiscountMax != 0)
                        {
                            if (DocumentSettings.Discount > BasePrices[i].DiscountMax)
                            {
                                discountPrice.Discount = BasePrices[i].DiscountMax;
                            }
                            else
                            {
                                discountPrice.Discount = DocumentSettings.Discount;
                            }
                        }
                        else
                        {
                            discountPrice.Discount = DocumentSettings.Discount;
                        }
                        
                        // The row name includes the index of its base price and the discount
                        // applied.
                        discountPrice.Name = string.Format("Predajná cena {0} - zľava {1} %", i, discountPrice.Discount);
                        discountPrice.Price = z_GenerateOnePrice(BasePrices[i], discountPrice.Discount, false);
                        if (IsForeignCurrency) discountPrice.PriceFC = z_GenerateOnePrice(BasePrices[i], discountPrice.Discount, true);
                        prp_Prices.Add(discountPrice);
                    }
                }

            }
            catch (Exception ex)
            {
                output = Solletia.Basic.Exceptions.ZalvonoException.Get("z_GeneratePrices error:  " + ex.Message);
            }

            return output;
        }
        /// <summary>
        /// Computes one unit price for the engine's output context, or returns -1 if an exception
        /// occurs. It returns the stored price directly when nothing needs converting. Otherwise it
        /// loads a temporary DocumentItem with the VAT rate, unit, quantity, currency and discount,
        /// reads the price back in the requested unit, currency and VAT mode, and disposes the
        /// item.
        /// </summary>
        private decimal z_GenerateOnePrice(BasePricesCollection.stc_BasePriceItem u_BasePrice, decimal u_Discount, bool u_CalcForeignCurrency)
        {
            decimal priceWithVATUnit = 0;
            decimal priceWithoutVATUnit = 0;
            DocumentItem item = null;
            decimal output = -1;

            try
            {
                // A zero quantity is replaced by 1 on the engine itself before it is used below.
                if (Amount == 0) Amount = 1;
                    
                // A base price with its own discount starts from its pre-discount figures, so the
                // discount can be applied again by the item. A missing pre-discount figure is only
                // reported on the console, and the zero values continue into the calculation.
                if (u_BasePrice.Discount == 0)
                {
                    priceWithVATUnit = u_BasePrice.PriceWithVATUnit;
                    priceWithoutVATUnit = u_BasePrice.PriceWithoutVATUnit;
                }
                else
                {
                    priceWithVATUnit = u_BasePrice.PriceWithVATUnit_BeforeDiscount;
                    priceWithoutVATUnit = u_BasePrice.PriceWithoutVATUnit_BeforeDiscount;
                    if (priceWithVATUnit == 0 | priceWithoutVATUnit == 0)
                    {
                        try
                        {
                            Solletia.Basic.Exceptions.ZalvonoException.Throw("GenerateOnePrice error:  cena pred zľavou nie je zadaná");
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message);
                        }
                    }
                    // When the caller passes no discount, the base price's own discount is used
                    // instead, so the first-stage rows keep their stored discount.
                    if (u_Discount == 0) u_Discount = u_BasePrice.Discount;
                }

                // Fast path: same currency, no special price coefficient, same VAT rate, same unit
                // (compared case-insensitively) and no discount. The stored unit price for the
                // input VAT mode is returned unrounded.
                if (!IsForeignCurrency && !u_CalcForeignCurrency && UnitInfo.PriceCoeficient == 0 && VatRate == u_BasePrice.VatRate && string.Compare(UnitInfo.Name, u_BasePrice.UnitName, true) == 0 && u_Discount == 0)
                {
                    if (UserInputVATMode == DocumentItem.enm_Price_UserInput_VATMode.set_price_WithVAT) output = priceWithVATUnit;
                    else output = priceWithoutVATUnit;

                    return output;
                }

                item = new DocumentItem(null);
                item.VAT_Rate = VatRate;

                // Nastavenie unity a množstva.
                if (string.Compare(u_BasePrice.UnitName, UnitInfo.Name, true) != 0)
                {
                    item.Unit = u_BasePrice.UnitName;
                    item.UnitOtherSET(UnitInfo, false);
                    item.Amount_SET(Amount, u_BasePrice.UnitName, true);
                }
                else
                {
                    item.Amount_Unit = Amount;
                    item.Unit = u_BasePrice.UnitName;
                }

                // Auto-calculation is switched on before prices are set, so each price assignment
                // below makes the item recompute its other figures.
                item._AutoCalculate = true;
                item.DiscountClear();

                if (IsForeignCurrency)
                {
                    item.FC_CurrencyCode = ForeignCurrencyInfo.Code;
                    item.FC_ExchangeRate = ForeignCurrencyExchangeRate;
                }

                // Ak je taky koeficient, že nejde o lineárny, tak sa musí prepočítať cena skladovacej jednotky na menu.
                if (UnitInfo.PriceCoeficient != 0)
                {
                    // Both branches scale the unit price by PriceCoeficient, since multiplying and
                    // then dividing by Coeficient cancels out. For example, 12.5 with
                    // PriceCoeficient 0.8 gives 10; the result is rounded to 4 places when
                    // Coeficient is above 1 and to 3 places otherwise.
                    if (UnitInfo.Coeficient > 1)
                    {
                        priceWithVATUnit = priceWithVATUnit * UnitInfo.Coeficient * UnitInfo.PriceCoeficient / UnitInfo.Coeficient;
                        priceWithoutVATUnit = priceWithoutVATUnit * UnitInfo.Coeficient * UnitInfo.PriceCoeficient / UnitInfo.Coeficient;

                        priceWithVATUnit = Numerics.Round(priceWithVATUnit, 4);
                        priceWithoutVATUnit = Numerics.Round(priceWithoutVATUnit, 4);
                    }
                    else
                    {
                        priceWithVATUnit = Numerics.Round(priceWithVATUnit * UnitInfo.PriceCoeficient, 3);
                        priceWithoutVATUnit = Numerics.Round(priceWithoutVATUnit * UnitInfo.PriceCoeficient, 3);

                        priceWithVATUnit = Numerics.Round(priceWithVATUnit, 3);
                        priceWithoutVATUnit = Numerics.Round(priceWithoutVATUnit, 3);
                    }
                }


                // Ak nie je aplikovaná zľava
                if (u_Discount == 0)
                {
                    // Bez DPH    
                    if (VatRate == 0)
                    {
                        item.Price_WithoutVAT_Unit = priceWithoutVATUnit;
                    }
                    // Sadzba DPH doklady a cenovej hladiny je rovnaká 
                    else if (VatRate == u_BasePrice.VatRate)
                    {
                        if (UserInputVATMode == DocumentItem.enm_Price_UserInput_VATMode.set_price_WithVAT) item.Price_WithVAT_Unit = priceWithVATUnit;
                        else item.Price_WithoutVAT_Unit = priceWithoutVATUnit;
                    }
                    // Sadzba DPH dokladu (VatRate) je iná ako sadzba v cenníku (u_BasePrice.VatRate)
                    else
                    {
                        item.Price_WithoutVAT_Unit = priceWithoutVATUnit;
                    }
                }
                else
                {
                    // Sadzba DPH doklady a cenovej hladiny je rovnaká 
                    if (VatRate == u_BasePrice.VatRate)
                    {
                        item.Price_WithVAT_WithoutDiscount = Numerics.Round(priceWithVATUnit * Amount, Convert.ToByte(3));
                        item.Discount = u_Discount;
                    }
                    // Sadzba DPH dokladu je iná ako sadzba v cenníku
                    else
                    {
                        // item.VAT_Rate was set to VatRate above, so a nonzero document rate
                        // re-grosses the net total at that rate, and a zero rate takes the last
                        // branch; the result is rounded to 2 places.
                        decimal priceVAT = 0;
                        if (item.VAT_Rate != 0 & VatRate != 0) priceVAT = Solletia.OBERON.Basic.Common.VAT.VAT_Calculating.Get_PriceWithVAT(priceWithoutVATUnit * Amount, VatRate, 2, 2);      // Zmena  sadzby dph.
                        else if (item.VAT_Rate == 0 & VatRate != 0) priceVAT = Solletia.OBERON.Basic.Common.VAT.VAT_Calculating.Get_PriceWithoutVAT(priceWithVATUnit * Amount, VatRate, 2, 2);
                        else priceVAT = Solletia.OBERON.Basic.Common.VAT.VAT_Calculating.Get_PriceWithVAT(priceWithoutVATUnit * Amount, item.VAT_Rate, 2, 2);

                        item.Price_WithVAT_WithoutDiscount = Numerics.Round(priceVAT, Convert.ToByte(2));
                        item.Discount = u_Discount;
                    }
                }

                // Suma
                if (IsForeignCurrency & u_CalcForeignCurrency) output = item.PriceGET(UnitInfo.Name, ForeignCurrencyInfo.Code, UserInputVATMode);
                else output = item.PriceGET(UnitInfo.Name, null, UserInputVATMode);

                // The starting value of 3 is replaced by the item's own decimal places for unit
                // prices in the given VAT mode.
                byte decimalPlaces = 3;
                decimalPlaces = item._DecimalPlacePriceUnitGet(UserInputVATMode);
                output = Numerics.Round(output, decimalPlaces);
            }
            catch (Exception ex)
            {
                Solletia.Basic.Exceptions.ZalvonoException.Get("PriceEngine GenerateOnePrice error: " + ex.Message);
            }
            finally
            {
                // The temporary item is disposed on every path, including after an exception.
                if (item != null) { item.Dispose(); item = null; }
            }

            return output;
        }

        /// <summary>
        /// Clears and releases both price lists only when called from Dispose(); the settings, unit
        /// and currency references are dropped in either case.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    if (prp_BasePrices != null) { prp_BasePrices.Clear(); prp_BasePrices = null; }
                    if (prp_Prices != null) { prp_Prices.Clear(); prp_Prices = null; }
                }

                prp_DocumentSettings = null;
                prp_UnitInfo = null;
                prp_ForeignCurrencyInfo = null;
                disposedValue = true;
            }
        }
        
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Document-level inputs: Discount is a percent applied to standard prices, and
        /// DefaultPriceLevel is the level GetDefaultPriceIndex prefers, with 0 meaning none.
        /// </summary>
        public class cls_DocumentSettings
        {
            public bool ItemsWithoutVAT { get; set; }
            public byte DefaultPriceLevel { get; set; }
            public decimal Discount { get; set; }
            public decimal Markup { get; set; }
        }
        /// <summary>
        /// Typed wrapper over CollectionBase that stores stc_BasePriceItem values.
        /// </summary>
        public class BasePricesCollection : CollectionBase
        {
            /// <summary>
            /// One input price with net and gross unit figures, both before and after its own
            /// discount, plus its VAT rate and unit. z_GenerateOnePrice compares the rate and unit
            /// with the engine's output context.
            /// </summary>
            public struct stc_BasePriceItem
            {
                public string Name;
                public decimal PriceWithVATUnit;
                public decimal PriceWithoutVATUnit;
                public decimal PriceWithoutVATUnit_BeforeDiscount;
                public decimal PriceWithVATUnit_BeforeDiscount;
                public decimal Discount;
                public enm_DiscountMode DiscountMode;
                public decimal DiscountMax;
                public string ExtendedPriceRuleText;
                public Int64 ExtendedPriceRuleIDNum;
                public bool ExtendedPriceAmountDependent;
                public byte VatRate;
                public string UnitName;
                public DocumentItem.enm_PriceType PriceType;
                public byte PriceLevel;

                /// <summary>
                /// Controls whether a standard price receives a document-discount row; Disabled
                /// excludes it in z_GeneratePrices.
                /// </summary>
                public enum enm_DiscountMode : byte
                {
                    Default = 0,
                    Disabled = 1,
                    IgnoreOther = 4
                }
                /// <summary>
                /// Copies the descriptive fields into an output row. Price and PriceFC are left at
                /// 0 for z_GeneratePrices to fill.
                /// </summary>
                public PriceEngine.stc_PriceItem ToPriceItem()
                {
                    PriceEngine.stc_PriceItem priceItem = new PriceEngine.stc_PriceItem();

                    try
                    {
                        priceItem.Name = Name;
                        priceItem.PriceType = PriceType;
                        priceItem.PriceLevel = PriceLevel;
                        priceItem.Discount = Discount;
                        priceItem.PriceBeforeDiscount = PriceWithVATUnit_BeforeDiscount;
                        // When no pre-discount gross price is stored and there is no discount, the
                        // current gross price stands in for it; with a discount, the field stays
                        // 0.
                        if (priceItem.PriceBeforeDiscount == 0)
                        {
                            if (Discount == 0) priceItem.PriceBeforeDiscount = PriceWithVATUnit;
                            else
                            {
                                // Error.
                            }
                        }
                        priceItem.DiscountMode = DiscountMode;
                        priceItem.DiscountMax = DiscountMax;
                        priceItem.ExtendedPriceRuleText = ExtendedPriceRuleText;
                        priceItem.ExtendedPriceRuleIDNum = ExtendedPriceRuleIDNum;
                        priceItem.ExtendedPriceAmountDependent = ExtendedPriceAmountDependent;
                        priceItem.Discount = Discount;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.ToString());
                    }

                    return priceItem; 
                }
            }
            
            /// <summary>
            /// The cast unboxes a copy of the struct, so changing fields on the returned value does
            /// not change the stored entry; to change an entry, remove it and add it again.
            /// </summary>
            public stc_BasePriceItem this[int u_Index]
            {
                get { return (stc_BasePriceItem)base.List[u_Index]; }
            }

            /// <summary>
            /// Adds an undiscounted price whose pre-discount figures equal the current ones.
            /// Validation messages go only to the console, so an entry with an empty name or a zero
            /// price is still added.
            /// </summary>
            public void Add(string u_Name, decimal u_PriceWithoutVAT, decimal u_PriceWithVAT, byte u_VAT_Rate, string u_UnitName, DocumentItem.enm_PriceType u_PriceType, byte u_PriceLevel, stc_BasePriceItem.enm_DiscountMode u_DiscountMode, decimal u_DiscountMax)
            {
                try
                {
                    try
                    {
                        // Behové audity.
                        if (string.IsNullOrWhiteSpace(u_Name)) Solletia.Basic.Exceptions.ZalvonoException.Throw("Price engine: u_Name is empty.");
                        if (string.IsNullOrWhiteSpace(u_UnitName)) Solletia.Basic.Exceptions.ZalvonoException.Throw("Price engine: u_UnitName is empty.");
                        if (u_PriceWithoutVAT == 0) Solletia.Basic.Exceptions.ZalvonoException.Throw("Price engine: u_PriceWithVAT is zero.");
                        if (u_PriceWithVAT == 0) Solletia.Basic.Exceptions.ZalvonoException.Throw("Price engine: u_PriceWithVAT is zero.");
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }

                    stc_BasePriceItem priceItem = new stc_BasePriceItem();
                    priceItem.Name = u_Name;
                    priceItem.PriceWithVATUnit = u_PriceWithVAT;
                    priceItem.PriceWithVATUnit_BeforeDiscount = u_PriceWithVAT;
                    priceItem.PriceWithoutVATUnit = u_PriceWithoutVAT;
                    priceItem.PriceWithoutVATUnit_BeforeDiscount = u_PriceWithoutVAT;
                    priceItem.VatRate = u_VAT_Rate;
                    priceItem.UnitName = u_UnitName;
                    priceItem.PriceType = u_PriceType;
                    priceItem.PriceLevel = u_PriceLevel;
                    priceItem.DiscountMode = u_DiscountMode;
                    priceItem.DiscountMax = u_DiscountMax;

                    List.Add(priceItem);
                }
                catch (Exception ex)
                {
                    // Any other failure is passed to ZalvonoException.Throw with the collection
                    // name prefixed.
                    Solletia.Basic.Exceptions.ZalvonoException.Throw("PriceEngine - BasePricesCollection.add: " + ex.Message);
                    Console.WriteLine(ex.Message);
                }
            }
            /// <summary>
            /// Adds a price that may carry its own discount and an extended-price rule; as in the
            /// shorter overload, validation failures are only written to the console.
            /// </summary>
            public void Add(string u_Name, decimal u_PriceWithoutVAT, decimal u_PriceWithVAT, decimal u_DiscountPercento, decimal u_PriceWithoutVAT_BeforeDiscount, decimal u_PriceWithVAT_BeforeDiscount, byte u_VAT_Rate, string u_UnitName, DocumentItem.enm_PriceType u_PriceType, byte u_PriceLevel, stc_BasePriceItem.enm_DiscountMode u_DiscountMode, decimal u_DiscountMax, string u_ExtendedPriceRuleText = null, long u_ExtendedPriceRuleIDNum = 0, bool u_ExtendedPriceAmountDependent = false)
            {
                try
                {
                    stc_BasePriceItem priceItem = new stc_BasePriceItem();

                    try
                    {
                        // Behové audity.
                        if (string.IsNullOrWhiteSpace(u_Name)) Solletia.Basic.Exceptions.ZalvonoException.Throw("Price engine: u_Name is empty.");
                        if (string.IsNullOrWhiteSpace(u_UnitName)) Solletia.Basic.Exceptions.ZalvonoException.Throw("Price engine: u_UnitName is empty.");
                        if (u_PriceWithoutVAT == 0) Solletia.Basic.Exceptions.ZalvonoException.Throw("Price engine: u_PriceWithVAT is zero.");
                        if (u_PriceWithVAT == 0) Solletia.Basic.Exceptions.ZalvonoException.Throw("Price engine: u_PriceWithVAT is zero.");
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }

                    priceItem.Name = u_Name;
                    priceItem.PriceWithVATUnit = u_PriceWithVAT;
                    priceItem.PriceWithoutVATUnit = u_PriceWithoutVAT;
                    priceItem.Discount = u_DiscountPercento;
                    priceItem.PriceWithoutVATUnit_BeforeDiscount = u_PriceWithoutVAT_BeforeDiscount;
                    priceItem.PriceWithVATUnit_BeforeDiscount = u_PriceWithVAT_BeforeDiscount;
                    // A missing pre-discount gross price falls back to the current prices when
                    // there is no discount. With a discount it is only reported, and the entry is
                    // stored with zero pre-discount figures, which z_GenerateOnePrice reports
                    // again when it uses them.
                    if (priceItem.PriceWithVATUnit_BeforeDiscount == 0)
                    {
                        if (priceItem.Discount == 0)
                        {
                            priceItem.PriceWithoutVATUnit_BeforeDiscount = u_PriceWithoutVAT;
                            priceItem.PriceWithVATUnit_BeforeDiscount = u_PriceWithVAT;
                        }
                        else
                        {
                            try
                            {
                                Solletia.Basic.Exceptions.ZalvonoException.Throw("Cena pred zľavou nie je zadaná.");
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine(ex.Message);
                            }
                        }
                    }
                    priceItem.DiscountMode = u_DiscountMode;
                    priceItem.DiscountMax = u_DiscountMax;
                    priceItem.ExtendedPriceRuleText = u_ExtendedPriceRuleText;
                    priceItem.ExtendedPriceRuleIDNum = u_ExtendedPriceRuleIDNum;
                    priceItem.ExtendedPriceAmountDependent = u_ExtendedPriceAmountDependent;
                    priceItem.VatRate = u_VAT_Rate;
                    priceItem.UnitName = u_UnitName;
                    priceItem.PriceType = u_PriceType;
                    priceItem.PriceLevel = u_PriceLevel;

                    List.Add(priceItem);
                }
                catch (Exception ex)
                {
                    // Failures while building or adding the entry are passed to
                    // ZalvonoException.Throw with the collection name prefixed.
                    Solletia.Basic.Exceptions.ZalvonoException.Throw("PriceEngine - BasePricesCollection.add: " + ex.Message);
                    Console.WriteLine(ex.Message);
                }
            }
        }
    }
}
