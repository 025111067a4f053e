/*
 * Holds one stock card's master data in memory and turns it into prices and document lines. Every
 * price is read from the attached StockCardPriceInfo. Price_Get and GetPriceWithVAT select a price
 * level, and the two Prices_Document*Get methods pass the whole card to DocumentBasePrice.
 * ConvertTo_DocumentItem copies the card's identity into a DocumentItem, picks its VAT rate from
 * the movement document type, and asks UnitOtherGet for an alternative unit from UnitOthers. Most
 * methods catch their own exceptions and return a fallback value (zero, null or an error result)
 * instead of throwing.
 */
using Solletia.Basic.Exceptions;
using Solletia.OBERON.Basic.Common.VAT;
using Solletia.OBERON.Shared.Stock;
using Solletia.OBERON.Stock.SerialNumbers;
using System;
using System.Collections.Generic;
using System.Linq;

// ta:1130	20161108	Malé úpravy v skladovej karte. Presun niektorých konverzií do rovnakého súboru
// ta:1276	20170131	Rozšírenie funkcionality skladovej karty o tvary: Služba, Receptúra, VO a Sada
// ta:1433	20170324	Zobrazovanie minimálnej a maximálnej zásoby. Nová skladová karta a nový umiestnovací doklad.
// ta:1714	20170914	V skladovej karte je možné vymazať cenu bez DPH
// ta:1837 20171005 Malé úpravy v skladovej karte
// ta:1876 20171024 Automatické vyhľadávanie položky

// ta:1889 20171118 Neaktívna skladová karta
// ta:2318 20180317 Karty zo skladu

namespace Solletia.OBERON.Stock.StockCards
{
    #region StockCard

    public class StockCard : IDisposable
    {
        /// <summary>
        /// Each type is identified by its byte value, not by where it is declared: the values run 0
        /// to 4 plus 9 for ReturnablePackaging. A new member needs a number that is not yet used.
        /// </summary>
        public enum enm_StockCardType : byte
        {
            [System.ComponentModel.Description("Jednoduchá karta")]
            Simple = 0,
            [System.ComponentModel.Description("Vratný obal")]
            ReturnablePackaging = 9,
            [System.ComponentModel.Description("Služba")]
            Service = 1,
            [System.ComponentModel.Description("Sada")]
            Collection = 4,
            [System.ComponentModel.Description("Výrobok")]
            Product = 2,
            [System.ComponentModel.Description("Receptúra")]
            Recipe = 3
        }

        public enum enm_GuaranteePeriodUnit : byte
        {
            [System.ComponentModel.Description("neuvedené")]
            None = 0,
            [System.ComponentModel.Description("dni")]
            Days = 1,
            [System.ComponentModel.Description("mesiace")]
            Months = 2,
            [System.ComponentModel.Description("roky")]
            Years = 3,
            [System.ComponentModel.Description("doživotná")]
            Life_Guarantee = 9
        }

        /// <summary>
        /// Automatic is 99 so it cannot collide with a concrete lookup. StockCardFeatures returns
        /// it when the input's shape does not settle the method. StockCard_IDNum is the only member
        /// without a Description.
        /// </summary>
        public enum enm_FindMethod
        {
            [System.ComponentModel.Description("Automaticky")]
            Automatic = 99,
            StockCard_IDNum = 0,
            [System.ComponentModel.Description("Číslo")]
            StockCard_Number = 1,
            [System.ComponentModel.Description("EAN")]
            StockCard_Barcode = 2,
            [System.ComponentModel.Description("Kód položky")]
            StockCard_ItemCode = 3,
            [System.ComponentModel.Description("Názov")]
            StockCard_Name = 8
        }

        public enum enm_StockCard_SerialNumbers_Mode : byte
        {
            [System.ComponentModel.Description("Neevidovať")]
            None = 0,
            [System.ComponentModel.Description("Evidovať výrobné čísla")]
            ProductionNumber = 1,
            [System.ComponentModel.Description("Evidovať sériové čísla")]
            SerialNumber = 2
        }

        /// <summary>
        /// Price_Get treats this level number as the recommended price. It lies outside the 0–4
        /// range that selects the highest price or one of the four regular levels.
        /// </summary>
        public const byte CONST_PriceLevelRecommended = 9;

        /// <summary>
        /// Creates empty Variants, SerialNumbers and UnitOthers lists and a blank
        /// StockCardPriceInfo. Because of this, code that reads them right after construction finds
        /// them non-null. Any exception is printed to the console and swallowed.
        /// </summary>
        public StockCard(Solletia.OBERON.ApplicationEnvironment.AppConfiguration u_AppConfiguration)
        {
            try
            {
                _AppConfiguration = u_AppConfiguration;
                this.Variants = new List<StockCard_Variant>();
                this.SerialNumbers = new List<SerialNumber>();
                this.UnitOthers = new List<UnitInfo>();
                this.StockCardPriceInfo = new StockCardPriceInfo();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Same as the other constructor, but leaves _AppConfiguration unset.
        /// ConvertTo_DocumentItem will then pass null to any DocumentItem it has to create.
        /// </summary>
        public StockCard()
        {
            try
            {
                Variants = new List<StockCard_Variant>();
                SerialNumbers = new List<SerialNumber>();
                UnitOthers = new List<UnitInfo>();
                StockCardPriceInfo = new StockCardPriceInfo();
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Set only by the configured constructor. It is used when ConvertTo_DocumentItem must
        /// create a new DocumentItem.
        /// </summary>
        public Solletia.OBERON.ApplicationEnvironment.AppConfiguration _AppConfiguration;

        public System.Drawing.Color ItemColor;

        public DateTime DateTime_Created { get; set; }

        public long IDNum { get; set; }
        public long StockIDNum { get; set; }
        public string StockName { get; set; }

        public string CardNumber { get; set; }
        public string Name { get; set; }
        public string CatalogNumber { get; set; }
        public string CashRegisterCode { get; set; }
        public string CashRegisterCode_LinkedItem { get; set; }
        /// <summary>
        /// Mernä jednotka.
        /// </summary>
        public string Unit { get; set; }

        public bool UnitCalculation { get; set; }

        /// <summary>
        /// Mernä jednotka vaha.
        /// </summary>
        public List<UnitInfo> UnitOthers { get; set; }

        /// <summary>
        /// Holds every price and VAT rate this class reads. If it is replaced with null, Price_Get
        /// falls into its catch and returns 0.
        /// </summary>
        public StockCardPriceInfo StockCardPriceInfo { get; set; }


        public string UnitWeightUnit { get; set; }
        public decimal UnitWeight { get; set; }
        /// <summary>
        /// Mernä jednotka pre porovnanie cien
        /// </summary>
        public string UnitPriceCompare { get; set; }
        /// <summary>
        /// Mernä jednotka pre porovnanie cien
        /// </summary>
        public decimal UnitPriceCompareCoeficient { get; set; }

        public enm_GuaranteePeriodUnit GuaranteePeriodUnit { get; set; }
        public decimal GuaranteePeriodValue { get; set; }

        public string[] BarCodes { get; set; }

        /// <summary>
        /// Returns the first entry of BarCodes, or an empty string when the array is null or has no
        /// entries. ConvertTo_DocumentItem copies this value into the document item.
        /// </summary>
        public string BarCode
        {
            get
            {
                if (this.BarCodes != null && this.BarCodes.Length > 0)
                {
                    return BarCodes[0];
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        public string StockGroup { get; set; }
        public string ProductGroup { get; set; }
        public string Location { get; set; }
        /// <summary>
        /// SetAmount_FromWeightCode writes this value.
        /// </summary>
        public decimal Amount { get; set; }
        public string Description { get; set; }
        public string TextAdditional { get; set; }

        public bool IsStockCardSelected { get; set; }
        public enm_StockCardType CardType { get; set; }
        public string MenuCategory { get; set; }
        /// <summary>
        /// Neaktívna skladová karta = nepoužiteľná v prevádzke.
        /// </summary>
        public bool Unavailable { get; set; }


        public enm_StockCard_SerialNumbers_Mode SerialNumbersMode { get; set; }
        public List<SerialNumber> SerialNumbers { get; set; }

        public List<StockCard_Variant> Variants { get; set; }
        /// <summary>
        /// True only when Variants is non-null and holds at least one entry.
        /// </summary>
        public bool HasVariants
        {
            get
            {
                if (this.Variants == null)
                {
                    return false;
                }
                else
                {
                    if (this.Variants.Count == 0)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            set
            {
            }
        }

        public byte[] ImageData { get; set; }
        public string ImageString { get; set; }

        /// <summary>
        /// Wraps the card in a DocumentBasePrice for an outgoing document, using the given VAT
        /// rate, price-level type and markup. Returns null, after printing the message, if that
        /// constructor throws.
        /// </summary>
        public DocumentBasePrice Prices_DocumentOutcomingGet(byte u_VAT_Rate, Shared.Common.Document.DocumentItem.enm_PriceLevelType u_PriceMaking_PriceLevel_Type, decimal u_PriceMaking_Markup)
        {
            DocumentBasePrice ReturnValue = null;
            try
            {
                ReturnValue = new DocumentBasePrice(this, u_VAT_Rate, u_PriceMaking_PriceLevel_Type, u_PriceMaking_Markup);
            }
            catch (System.Exception Ex)
            {
                Console.WriteLine(Ex.Message);
            }
            return ReturnValue;
        }

        /// <summary>
        /// Same as the outgoing variant, but uses price-level type None and a zero markup.
        /// </summary>
        public DocumentBasePrice Prices_DocumentIncomingGet(byte u_VAT_Rate)
        {
            DocumentBasePrice ReturnValue = null;
            try
            {
                ReturnValue = new DocumentBasePrice(this, u_VAT_Rate, Shared.Common.Document.DocumentItem.enm_PriceLevelType.None, decimal.Zero);
            }
            catch (System.Exception Ex)
            {
                Console.WriteLine(Ex.Message);
            }
            return ReturnValue;
        }

        #region -- Price stuff --

        /// <summary>
        /// Returns one price level, with or without VAT, optionally scaled by a unit coefficient.
        /// Levels 1–4 read the stored pair, 0 returns the highest of levels 1–4, and 9 returns the
        /// recommended price. Any other level, or any exception such as a null StockCardPriceInfo,
        /// gives 0.
        /// </summary>
        public decimal Price_Get(byte u_PriceLevel, bool u_FlagPriceWithVAT, decimal u_UnitCalculationCoefficient = 0)
        {
            decimal u_ReturnValue = default(decimal);
            try
            {
                decimal ReturnValue_WithVAT;
                decimal ReturnValue_WithoutVAT;
                decimal ReturnValue;

                switch (u_PriceLevel)
                {
                    case 1:
                        ReturnValue_WithVAT = this.StockCardPriceInfo.Price1WithVAT;
                        ReturnValue_WithoutVAT = this.StockCardPriceInfo.Price1WithoutVAT;
                        break;

                    case 2:
                        ReturnValue_WithVAT = this.StockCardPriceInfo.Price2WithVAT;
                        ReturnValue_WithoutVAT = this.StockCardPriceInfo.Price2WithoutVAT;
                        break;

                    case 3:
                        ReturnValue_WithVAT = this.StockCardPriceInfo.Price3WithVAT;
                        ReturnValue_WithoutVAT = this.StockCardPriceInfo.Price3WithoutVAT;
                        break;

                    case 4:
                        ReturnValue_WithVAT = this.StockCardPriceInfo.Price4WithVAT;
                        ReturnValue_WithoutVAT = this.StockCardPriceInfo.Price4WithoutVAT;
                        break;

                    // Calls itself for levels 1 to 4 with the same VAT flag and coefficient, so
                    // the values compared are already scaled. The running maximum starts at 0, so
                    // all-negative prices also give 0. Example: prices 10, 25, 0 and 12 give 25.
                    case 0:
                        // vracia najvyšiu hodnotu
                        for (byte ix = 1; ix <= 4; ix++)
                        {
                            decimal ixPrice = this.Price_Get(ix, u_FlagPriceWithVAT, u_UnitCalculationCoefficient);
                            if (ixPrice > u_ReturnValue) u_ReturnValue = ixPrice;
                        }
                        return u_ReturnValue;

                    // Only the VAT-inclusive recommended price is stored. The price without VAT is
                    // derived from it with the card's VATRate rather than read from a field.
                    case StockCard.CONST_PriceLevelRecommended:
                        ReturnValue_WithVAT = this.StockCardPriceInfo.PriceWithVATRecommended;
                        ReturnValue_WithoutVAT = VAT_Calculating.Get_PriceWithoutVAT(ReturnValue_WithVAT, this.StockCardPriceInfo.VATRate, 3, 2);
                        break;

                    // An unknown level is reported through ZalvonoException.Throw. Whether that
                    // call raises or returns, the caller gets 0, because u_ReturnValue is still
                    // zero here and the catch below returns the same value.
                    default:
                        ZalvonoException.Throw(string.Format("Chybná cenová hladina '{0}'.", u_PriceLevel), 0);
                        return u_ReturnValue;
                }



                // The scaling that follows multiplies the chosen price by any coefficient other
                // than 0 or 1, then rounds to three decimals. Example: 2.40 with coefficient 0.333
                // gives 0.7992, rounded to 0.799. A coefficient of 1 leaves the price exactly as
                // stored, without rounding.
                if (u_FlagPriceWithVAT) ReturnValue = ReturnValue_WithVAT; else ReturnValue = ReturnValue_WithoutVAT;
                // Special check, for "Zero" UnitCalculationCoefficient, but we want to DONT apply coefficient
                if (u_UnitCalculationCoefficient != decimal.Zero & u_UnitCalculationCoefficient != decimal.One) ReturnValue = Solletia.Basic.Numerics.Round(ReturnValue * u_UnitCalculationCoefficient, 3, Solletia.Basic.Numerics.enm_RoundType.Normal);
                u_ReturnValue = ReturnValue;

                return u_ReturnValue;
            }
            catch (Exception)
            {
                // Returns 0, because any failure in the switch leaves u_ReturnValue at its
                // default.
                return u_ReturnValue;
            }
        }

        #endregion

        #region --Weight code --

        /// <summary>
        /// Sets Amount to 1 only when the code's Weight is an empty string; otherwise Amount is
        /// left as it was. A null u_WeightCode throws inside the try and comes back as an Info-type
        /// result with Result set to false.
        /// </summary>
        public ZalvonoException SetAmount_FromWeightCode(WeightCode u_WeightCode)
        {
            ZalvonoException ReturnValue = ZalvonoException.GetDefault();
            try
            {
                if (u_WeightCode.Weight == string.Empty)
                {
                    Amount = 1;
                }
                ReturnValue.Result = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                ReturnValue = ZalvonoException.Get("Chyba pri konverzii váženého čiarového kódu.", 0, ZalvonoException.enm_ExceptionTypes.Info);
                ReturnValue.Result = false;
            }

            return ReturnValue;
        }

        #endregion


        /// <summary>
        /// Reads only VAT-inclusive prices and applies no coefficient. Level 0 returns the highest
        /// of the four, starting from Price1 rather than from zero, so negative prices can be
        /// returned. Example: 5, 8, 3 and 8 give 8. Every other level, including 9, falls back to
        /// Price1.
        /// </summary>
        public decimal GetPriceWithVAT(int u_PriceLevel)
        {
            try
            {
                switch (u_PriceLevel)
                {
                    case 1:
                        return this.StockCardPriceInfo.Price1WithVAT;

                    case 2:
                        return this.StockCardPriceInfo.Price2WithVAT;

                    case 3:
                        return this.StockCardPriceInfo.Price3WithVAT;

                    case 4:
                        return this.StockCardPriceInfo.Price4WithVAT;

                    case 0:
                        decimal ReturnValue = this.StockCardPriceInfo.Price1WithVAT;
                        if (this.StockCardPriceInfo.Price2WithVAT > ReturnValue)
                        {
                            ReturnValue = this.StockCardPriceInfo.Price2WithVAT;
                        }

                        if (this.StockCardPriceInfo.Price3WithVAT > ReturnValue)
                        {
                            ReturnValue = this.StockCardPriceInfo.Price3WithVAT;
                        }

                        if (this.StockCardPriceInfo.Price4WithVAT > ReturnValue)
                        {
                            ReturnValue = this.StockCardPriceInfo.Price4WithVAT;
                        }

                        return ReturnValue;

                    default:
                        return this.StockCardPriceInfo.Price1WithVAT;
                }
            }
            catch (Exception)
            {
                return this.StockCardPriceInfo.Price1WithVAT;
            }
        }


        /// <summary>
        /// Returns the alternative unit for a movement type, or null when UnitOthers is null,
        /// nothing fits, or an exception occurs. An entry with exactly that movement type wins.
        /// Otherwise the first IncomingAndOutcoming entry is used. Example: with box (Incoming) and
        /// pack (IncomingAndOutcoming), Incoming gives box and Outcoming gives pack.
        /// </summary>
        public Shared.Common.Document.DocumentItemUnitInfo UnitOtherGet(UnitInfo.enm_UnitMovementType u_UnitMovementType)
        {
            Shared.Common.Document.DocumentItemUnitInfo ReturnValue = null;
            try
            {
                if (UnitOthers == null) return ReturnValue;

                // IndexOf locates the entry through UnitInfo.Equals, which matches names ignoring
                // case. So the index is that of the first unit sharing the found unit's name. When
                // no unit matches, FirstOrDefault gives null and IndexOf returns -1.
                int Item_Index = this.UnitOthers.IndexOf(this.UnitOthers.Where(UnitInfo => UnitInfo.UnitMovementType == u_UnitMovementType).FirstOrDefault());
                if (Item_Index == -1)
                {
                    foreach (var item in this.UnitOthers ?? Enumerable.Empty<UnitInfo>())
                    {
                        if (item.UnitMovementType == u_UnitMovementType || item.UnitMovementType == UnitInfo.enm_UnitMovementType.IncomingAndOutcoming)
                        {
                            ReturnValue = new Shared.Common.Document.DocumentItemUnitInfo
                            {
                                Coeficient = item.UnitCoeficient,
                                Name = item.UnitName,
                                PriceCoeficient = item.PriceCoeficient,
                                OnlyIntegerAmount = item.OnlyIntegerAmount
                            };
                            break;
                        }
                    }
                }
                else
                {
                    ReturnValue = new Shared.Common.Document.DocumentItemUnitInfo
                    {
                        Name = this.UnitOthers[Item_Index].UnitName,
                        Coeficient = this.UnitOthers[Item_Index].UnitCoeficient,
                        PriceCoeficient = this.UnitOthers[Item_Index].PriceCoeficient,
                        OnlyIntegerAmount = this.UnitOthers[Item_Index].OnlyIntegerAmount
                    };
                }
            }
            catch (System.Exception)
            {
            }
            return ReturnValue;
        }


        /// <summary>
        /// Fills the referenced DocumentItem, creating it first if it is null so that the caller
        /// receives the new object, and always sets an amount of 1. Success is signalled by Result
        /// true on the returned ZalvonoException. On failure it returns an Info-type result
        /// carrying the exception message.
        /// </summary>
        public ZalvonoException ConvertTo_DocumentItem(UnitInfo.enm_UnitMovementType u_UnitMovementType, ref Shared.Common.Document.DocumentItem urf_DocumentItem, MovementDocument_Type u_MovementDocument_Type = null)
        {
            ZalvonoException ReturnValue = ZalvonoException.GetDefault();
            try
            {
                if (this == null)
                {
                    ReturnValue = ZalvonoException.Get("Chyba pri konverzii zo skladovej karty. Objekt skladovej karty je prázdny.", 0, ZalvonoException.enm_ExceptionTypes.Info);
                    return ReturnValue;
                }

                if (urf_DocumentItem == null)
                {
                    urf_DocumentItem = new Shared.Common.Document.DocumentItem(_AppConfiguration);
                }

                urf_DocumentItem.IDNum_Stock = StockIDNum;
                urf_DocumentItem.IDNum_StockCard = IDNum;
                urf_DocumentItem.Number = CardNumber;
                urf_DocumentItem.CashRegister_Code = CashRegisterCode;
                urf_DocumentItem.BarCode = BarCode;
                urf_DocumentItem.ItemCalculateType = 0;
                urf_DocumentItem.Name = Name;
                urf_DocumentItem.Unit = Unit;

                // Chooses the VAT rate. With no document type, the card's VATRate is used. A
                // document type marked DocumentItemsWithoutVAT gives 0. A SupplyingBack movement
                // uses VATRateonSuply when it is nonzero, and every other case uses VATRate.
                // Example: VATRate 20 and VATRateonSuply 10 give 10 for SupplyingBack; with
                // VATRateonSuply 0 they give 20.
                if (u_MovementDocument_Type != null)
                {
                    if (u_MovementDocument_Type.DocumentItemsWithoutVAT)
                    {
                        urf_DocumentItem.VAT_Rate = 0;
                    }
                    else
                    {
                        // ta:2318 - Spätný príjem zo skladu - DPH zo skladovej karty na vstupe
                        if (u_MovementDocument_Type.MovementType == MovementDocument_Type.enm_MovementTypes.SupplyingBack && !string.IsNullOrEmpty(this.StockCardPriceInfo.VATRateonSuply.ToString()) && this.StockCardPriceInfo.VATRateonSuply != 0)
                        {
                            urf_DocumentItem.VAT_Rate = this.StockCardPriceInfo.VATRateonSuply;
                        }
                        else
                        {
                            urf_DocumentItem.VAT_Rate = this.StockCardPriceInfo.VATRate;
                        }
                    }
                }
                else
                {
                    urf_DocumentItem.VAT_Rate = this.StockCardPriceInfo.VATRate;
                }

                Shared.Common.Document.DocumentItemUnitInfo Calculation_Unit = null;

                Calculation_Unit = this.UnitOtherGet(u_UnitMovementType);

                // Without an alternative unit, the amount 1 is set in the card's base Unit.
                // Otherwise UnitOtherSET must run first, because the following Amount_SET reads
                // the name from the item's UnitOther.
                if (Calculation_Unit == null)
                {
                    urf_DocumentItem.Amount_SET(1, Unit, false);
                }
                else
                {
                    urf_DocumentItem.UnitOtherSET(Calculation_Unit, true);
                    urf_DocumentItem.Amount_SET(1, urf_DocumentItem.UnitOther.Name, false);
                }

                ReturnValue.Result = true;
                return ReturnValue;
            }
            catch (System.Exception Ex)
            {
                ReturnValue = ZalvonoException.Get(string.Format("Chyba pri konverzii zo skladovej karty. '{0}'", Ex.Message), 0, ZalvonoException.enm_ExceptionTypes.Info);
                return ReturnValue;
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

    #endregion
}
