using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Solletia.OBERON.Shared.Stock;
using Solletia.OBERON.Shared.Common.Document;
using static Solletia.OBERON.Shared.Common.Document.PriceEngine.BasePricesCollection;

namespace Solletia.OBERON.Stock.StockCards
{
    /// <summary> Skladová cena tovaru pre účely rozoznania ceny na dane doklady. </summary>
    [SuppressMessage("Naming", "MA0048:File name must match type name", Justification = "<Pending>")]
    [SuppressMessage("Style", "VSTHRD200:Use Async suffix for async methods", Justification = "<Pending>")]
    public class DocumentBasePrice
    {
        #region "VARIABLES, PROPERTIES - BASE"
        /// <summary> Index k cene Prices. </summary>
        private byte prp_DefaultPriceIndex;
        /// <summary> Index k cene v DefaultPrice_ExtendedPrices. </summary>
        private int lc_DefaultPrice_ExtendedPricesIndex;

        /// <summary> Index k cene Prices. </summary>
        public byte DefaultPrice_Index { get { return prp_DefaultPriceIndex; } }
        /// <summary> Je index pre predvolenú cenu v zozname cien? Ak je True, je nutné použiť DefaultPrice_ExtendedPricesIndex </summary>
        public bool DefaultPrice_IsExtendedPrices { get { if (Prices == null || Prices.Count == 0) return false; else if (lc_DefaultPrice_ExtendedPricesIndex >= 0) return true; else return false; } }

        /// <summary> Štruktúra pre položku v DocumentBasePrice. </summary>
        public struct stc_PriceDocument
        {
            /// <summary>Cena bez DPH</summary>
            public decimal Price_WithoutVAT_Unit;

            /// <summary>Cena s DPH</summary>
            public decimal Price_WithVAT_Unit;

            /// <summary>Cena bez DPH pred uplatnením zľavy.</summary>
            public decimal Price_WithoutVAT_Unit_BeforeDiscount;

            /// <summary>Cena s DPH pred uplatnením zľavy.</summary>
            public decimal Price_WithVAT_Unit_BeforeDiscount;

            /// <summary>Doplnkova informacia - zlava v percentach</summary>
            public decimal Discount;

            /// <summary>Názov pre cenu</summary>
            public string Name;

            /// <summary> Sadzba DPH </summary>
            public byte VatRate;

            /// <summary> Merná jednotka </summary>
            public string UnitName;

            /// <summary> Typ ceny </summary>
            public DocumentItem.enm_PriceType PriceType;

            /// <summary> Asociovaný cenový level </summary>
            public byte PriceLevel;

            /// <summary> Set discount mode to the price </summary>
            public stc_BasePriceItem.enm_DiscountMode DiscountMode;

            /// <summary> Maximálna povolená zľava </summary>
            public decimal DiscountMax;

            /// <summary> Text pravidla extended ceny. </summary>
            public string ExtendedPriceRuleText;

            /// <summary> ID pravidla extended ceny. </summary>
            public long ExtendedPriceRuleIDNum;

            /// <summary> Informácia, či cena je závislá od množstva. </summary>
            public bool ExtendedPriceAmountDependent;
        }

        /// <summary> Zoznam cien dokladu. </summary>
        private List<stc_PriceDocument> prp_Prices; public List<stc_PriceDocument> Prices { get { return prp_Prices; } }
        #endregion
        #region "NEW, INIT, ASIGNMENT"
        /// <summary> Konstruktor triedy </summary>
        /// <param name="u_StockCard">Instance ReferenceStockCardu</param>
        /// <param name="u_VAT_Rate">Sadzba DPH</param>
        /// <param name="u_PriceMaking_PriceLevel_Type">Polozky od 1. do 4. ceny predaje, ktory bude predvoleny pri prvom nacitani ceny</param>
        /// <param name="u_PriceMaking_Markup">Priplatok na jednotkovu nakupnu cenu. Nie je medzi nakupnou a predajnou cenou. Slouzi pro rychle zadavanie dokladov</param> 
        public DocumentBasePrice(StockCard u_StockCard, byte u_VAT_Rate, DocumentItem.enm_PriceLevelType u_PriceMaking_PriceLevel_Type, decimal u_PriceMaking_Markup)
        {
            //potrebne pre proces: defaultna cena
            decimal num_PriceDefault_WithVAT_Value = 0;

            // Empties the list and resets both indexes before anything is added, so all indexes
            // below count from zero.
            z_New();

            try
            {
                // Helper item with one unit, used only to turn a price without VAT into one with
                // VAT. Set Price_WithoutVAT_Unit first, then read Price_WithVAT_Unit before the
                // next price overwrites it.
                DocumentItem x_DocumentItem_VAT_Calc = new DocumentItem(null) { Amount_Unit = 1 };

                //nastavenie sadzby DPH
                x_DocumentItem_VAT_Calc.VAT_Rate = u_VAT_Rate;

                // The purchase branch adds at most two entries. It makes the last purchase price
                // the default (index 1) only when that price is non-zero.
                if (u_PriceMaking_PriceLevel_Type == DocumentItem.enm_PriceLevelType.Purchase_Price)//Načítať cenu obstarania
                {
                    //vytvorenie informacie o predajnej cene 
                    stc_PriceDocument x_Price = new stc_PriceDocument();
                    x_Price.Name = "Obstarávacia cena";
                    x_Price.PriceType = DocumentItem.enm_PriceType.Purchase;
                    x_Price.VatRate = u_VAT_Rate;
                    x_Price.UnitName = u_StockCard.Unit;
                    x_Price.Price_WithoutVAT_Unit = u_StockCard.StockCardPriceInfo.PriceSupply;
                    x_DocumentItem_VAT_Calc.Price_WithoutVAT_Unit = u_StockCard.StockCardPriceInfo.PriceSupply;
                    x_Price.Price_WithVAT_Unit = x_DocumentItem_VAT_Calc.Price_WithVAT_Unit;
                    //pridanie do kolekcie cien
                    prp_Prices.Add(x_Price);
                    prp_DefaultPriceIndex = 0;

                    //vytvorenie informacie o poslednej nakupnej cene 
                    if (u_StockCard.StockCardPriceInfo.PriceLastPurchase != decimal.Zero)
                    {
                        // stc_PriceDocument is a struct and Add stored a copy, so reusing x_Price
                        // here leaves the entry already in the list unchanged.
                        x_Price.Name = "Posledná nákupná cena";
                        x_Price.PriceType = DocumentItem.enm_PriceType.Last_Purchase;
                        x_Price.VatRate = u_VAT_Rate;
                        x_Price.UnitName = u_StockCard.Unit;
                        x_Price.Price_WithoutVAT_Unit = u_StockCard.StockCardPriceInfo.PriceLastPurchase;
                        x_DocumentItem_VAT_Calc.Price_WithoutVAT_Unit = u_StockCard.StockCardPriceInfo.PriceLastPurchase;
                        x_Price.Price_WithVAT_Unit = x_DocumentItem_VAT_Calc.Price_WithVAT_Unit;
                        //pridanie do kolekcie cien
                        prp_Prices.Add(x_Price);
                        prp_DefaultPriceIndex = 1;
                    }
                }
                else //Načítať cenu pre predaj a nastaviť jednu z predajných cien ako default
                {
                    //ak sa má nastaviť cena z 1. až 4 ceny, skontroluj či je vyplnená
                    if (u_PriceMaking_PriceLevel_Type == DocumentItem.enm_PriceLevelType.Selling_Price_1 && u_StockCard.StockCardPriceInfo.Price1WithVAT == decimal.Zero)
                        u_PriceMaking_PriceLevel_Type = DocumentItem.enm_PriceLevelType.Auto;
                    else if (u_PriceMaking_PriceLevel_Type == DocumentItem.enm_PriceLevelType.Selling_Price_2 && u_StockCard.StockCardPriceInfo.Price2WithVAT == decimal.Zero)
                        u_PriceMaking_PriceLevel_Type = DocumentItem.enm_PriceLevelType.Auto;
                    else if (u_PriceMaking_PriceLevel_Type == DocumentItem.enm_PriceLevelType.Selling_Price_3 && u_StockCard.StockCardPriceInfo.Price3WithVAT == decimal.Zero)
                        u_PriceMaking_PriceLevel_Type = DocumentItem.enm_PriceLevelType.Auto;
                    else if (u_PriceMaking_PriceLevel_Type == DocumentItem.enm_PriceLevelType.Selling_Price_4 && u_StockCard.StockCardPriceInfo.Price4WithVAT == decimal.Zero)
                        u_PriceMaking_PriceLevel_Type = DocumentItem.enm_PriceLevelType.Auto;

                    //vytvorenie informacie o predajnej cene 
                    stc_PriceDocument x_Price;

                    //OBSTARAVACA CENA
                    //ak je povolenie na zobrazenie obst. ceny a jej hodnota je vacsia ako nula, zobrazi sa do poloziek
                    if (u_StockCard._AppConfiguration.UserInfo.Privileges.Stock.StockCard_PricesSupply_Visible && u_StockCard.StockCardPriceInfo.PriceSupply != decimal.Zero)
                    {
                        // The supply price is listed only with the visibility privilege and a
                        // non-zero value. It is then the first entry, so index 0 is correct here.
                        x_Price = new stc_PriceDocument();
                        x_Price.Name = "Obstarávacia cena";
                        x_Price.PriceType = DocumentItem.enm_PriceType.Purchase;
                        x_Price.VatRate = u_VAT_Rate;
                        x_Price.UnitName = u_StockCard.Unit;
                        x_Price.Price_WithoutVAT_Unit = u_StockCard.StockCardPriceInfo.PriceSupply;
                        x_DocumentItem_VAT_Calc.Price_WithoutVAT_Unit = u_StockCard.StockCardPriceInfo.PriceSupply;
                        x_Price.Price_WithVAT_Unit = x_DocumentItem_VAT_Calc.Price_WithVAT_Unit;
                        //pridanie do kolekcie cien
                        prp_Prices.Add(x_Price);
                        prp_DefaultPriceIndex = 0;
                    }

                    //AUTOMATICKE NAVYSENIE
                    DocumentItem x_DocumentItem;
                    if (u_PriceMaking_PriceLevel_Type == DocumentItem.enm_PriceLevelType.Markup_Percentage)
                    {
                        // The markup base prefers the last purchase price and falls back to the
                        // supply price when the last purchase price is zero.
                        decimal x_Price_Purchase;
                        //zistenie ktora cena bude pouzita na markup, preferuje sa posledna nakupna cena pred obstarávacou
                        if (u_StockCard.StockCardPriceInfo.PriceLastPurchase != decimal.Zero)
                            x_Price_Purchase = u_StockCard.StockCardPriceInfo.PriceLastPurchase;
                        else
                            x_Price_Purchase = u_StockCard.StockCardPriceInfo.PriceSupply;

                        x_Price = new stc_PriceDocument();
                        x_Price.PriceType = DocumentItem.enm_PriceType.SellMarkup;
                        x_Price.VatRate = u_VAT_Rate;
                        x_Price.UnitName = u_StockCard.Unit;
                        if (u_PriceMaking_Markup == decimal.Zero) //ak je prirazka 0 nebude automaticky vypocitany aby bol rychlejsi system
                        {
                            // Zero markup skips the profit calculation. The price without VAT
                            // equals the purchase price, and VAT is added directly.
                            x_Price.Name = string.Format("Nulové navýšenie");
                            x_Price.Price_WithoutVAT_Unit = x_Price_Purchase;
                            //apliaciu samostatne pre poistenie proti chybam
                            x_Price.Price_WithVAT_Unit = Basic.Common.VAT.VAT_Calculating.Get_PriceWithVAT(x_Price_Purchase, u_VAT_Rate, 3, 2);
                        }
                        else
                        {
                            // The name shows the markup as passed, e.g. 15 gives "Navýšenie 15 %".
                            x_Price.Name = string.Format("Navýšenie {0} %", u_PriceMaking_Markup);
                            ItemProfitCalculating x_ProfitCalc = new ItemProfitCalculating
                            {
                                VAT_Rate = u_VAT_Rate,
                                Price_Supply_WithoutVAT = x_Price_Purchase,
                                Markup_Percento = u_PriceMaking_Markup
                            };

                            x_Price.Price_WithoutVAT_Unit = x_ProfitCalc.Price_WithoutVAT;
                            x_Price.Price_WithVAT_Unit = x_ProfitCalc.Price_WithVAT;
                        }
                        //pridanie do kolekcie cien
                        prp_Prices.Add(x_Price);
                        // Points the default at the entry just added. Convert.ToByte throws past
                        // 255 entries, but this constructor adds at most eight.
                        prp_DefaultPriceIndex = System.Convert.ToByte(prp_Prices.Count - 1);

                        //Nastavenie defaultnej ceny
                        num_PriceDefault_WithVAT_Value = x_Price.Price_WithVAT_Unit;
                    }

                    //PREDAJNE CENY
                    x_DocumentItem = new DocumentItem(null);
                    x_DocumentItem._DecimalPlace_Price_WithVAT_Unit = Convert.ToSByte(u_StockCard.StockCardPriceInfo.PriceRoundingDecimalPlaces);
                    x_DocumentItem._AutoCalculate = true;
                    x_DocumentItem.Amount_Unit = 1;
                    x_DocumentItem.VAT_Rate = u_VAT_Rate;
                    x_DocumentItem.Unit = u_StockCard.Unit;
                    x_DocumentItem.DiscountClear();

                    //postupne pridavanie cien
                    for (byte x = 1; x <= 4; x++)
                    {
                        // Levels whose price without VAT is zero add no entry, so each pass adds
                        // zero or one entry.
                        z_GeneratePriceSell(u_StockCard, x, u_VAT_Rate, u_PriceMaking_PriceLevel_Type);

                        // Auto keeps the highest price with VAT seen so far. The comparison is
                        // strict, so on a tie the earlier level stays default. Example: levels 10,
                        // 12, 12, 9 pick level 2. When a level adds nothing, the previous last
                        // entry is compared again and cannot win twice.
                        if (u_PriceMaking_PriceLevel_Type == DocumentItem.enm_PriceLevelType.Auto && Prices.Count > 0)
                        {
                            decimal x_PriceComparedCurrent_Value = Prices[Prices.Count - 1].Price_WithVAT_Unit;
                            if (x_PriceComparedCurrent_Value > num_PriceDefault_WithVAT_Value)
                            {
                                num_PriceDefault_WithVAT_Value = x_PriceComparedCurrent_Value;
                                prp_DefaultPriceIndex = System.Convert.ToByte(prp_Prices.Count - 1);
                            }
                        }
                    }
                    
                    //akcna cena
                    if (!string.IsNullOrEmpty(u_StockCard.StockCardPriceInfo.PriceInActionName))
                    {
                        // The action price uses the card's own VAT rate, not u_VAT_Rate, and takes
                        // both price pairs as stored. It never changes the default index.
                        x_Price = new stc_PriceDocument();
                        x_Price.Name = u_StockCard.StockCardPriceInfo.PriceInActionName;
                        x_Price.PriceType = DocumentItem.enm_PriceType.SellExtendedAction;
                        x_Price.VatRate = u_StockCard.StockCardPriceInfo.VATRate;
                        x_Price.UnitName = u_StockCard.Unit;
                        x_Price.Price_WithoutVAT_Unit = u_StockCard.StockCardPriceInfo.PriceInActionWithoutVAT;
                        x_Price.Price_WithVAT_Unit = u_StockCard.StockCardPriceInfo.PriceInActionWithVAT;
                        x_Price.Price_WithoutVAT_Unit_BeforeDiscount = u_StockCard.StockCardPriceInfo.PriceInActionPriceWithoutVATWithoutDiscount;
                        x_Price.Price_WithVAT_Unit_BeforeDiscount = u_StockCard.StockCardPriceInfo.PriceInActionPriceWithVATWithoutDiscount;
                        // A non-zero Discount makes ToPriceEngine pass the before-discount prices
                        // as well.
                        x_Price.Discount = u_StockCard.StockCardPriceInfo.PriceInActionDiscount;
                        //pridanie do kolekcie cien
                        prp_Prices.Add(x_Price);
                    }

                    //posledna nakupna cena
                    if (u_StockCard.StockCardPriceInfo.PriceLastPurchase != decimal.Zero && u_StockCard._AppConfiguration.UserInfo.Privileges.Stock.StockCard_PricesSupply_Visible)
                    {
                        // Added after the sale prices and never made default. It needs both a
                        // non-zero value and the visibility privilege.
                        x_Price = new stc_PriceDocument();
                        x_Price.Name = "Posledná nákupná cena";
                        x_Price.PriceType = DocumentItem.enm_PriceType.Last_Purchase;
                        x_Price.VatRate = u_VAT_Rate;
                        x_Price.UnitName = u_StockCard.Unit;
                        x_Price.Price_WithoutVAT_Unit = u_StockCard.StockCardPriceInfo.PriceLastPurchase;
                        x_DocumentItem_VAT_Calc.Price_WithoutVAT_Unit = u_StockCard.StockCardPriceInfo.PriceLastPurchase;
                        x_Price.Price_WithVAT_Unit = x_DocumentItem_VAT_Calc.Price_WithVAT_Unit;
                        //pridanie do kolekcie cien
                        prp_Prices.Add(x_Price);
                    }
                }
            }
            catch (Exception ex)
            {
                // Entries added before the failure remain, with the default index as last set, and
                // the object is still constructed.
                System.Console.WriteLine(ex.ToString());
            }
        }
        /// <summary> Konstruktor triedy </summary>
        public DocumentBasePrice()
        {
            try { z_New(); } catch (Exception ex) { System.Console.WriteLine(ex.Message); }
        }
        #endregion
        #region "FUNCTIONS"
        /// <summary> Funkcia vyplní PriceEngine. </summary>
        /// <param name="u_PriceEngine">Referencia na existujúci Price Engine, do ktorého chceme cenu vyplniť.</param>
        /// <param name="u_ClearExisting">Či existujúce ceny vymazať.</param>
        /// <param name="u_MovementType">Typ pohybu, podľa ktorého budú v PE vyplnené hodnoty.</param>
        public void ToPriceEngine(ref PriceEngine u_PriceEngine, bool u_ClearExisting, MovementDocument_Type.enm_MovementTypes u_MovementType)
        {
            try
            {
                if (u_PriceEngine == null) return;

                // With no prices the engine is cleared whatever u_ClearExisting says.
                if (Prices == null || Prices.Count == 0)
                {
                    u_PriceEngine.PricesClear();
                    return;
                }

                //Ak chceme vyčistiť existujúce položky
                if (u_ClearExisting) u_PriceEngine.PricesClear();

                u_PriceEngine.Prices.Clear();
                foreach (stc_PriceDocument x_Price in Prices)
                {
                    // Outgoing movements skip both purchase entries. Engine positions can then
                    // differ from Prices, and DefaultPrice_Index always indexes Prices.
                    if(u_MovementType == MovementDocument_Type.enm_MovementTypes.Outcoming)
                    {
                        if (x_Price.PriceType == DocumentItem.enm_PriceType.Purchase || x_Price.PriceType == DocumentItem.enm_PriceType.Last_Purchase)
                        {
                            continue;
                        }
                    }

                    //ak je cena zlavnena, treba ju navysit aby sme dosiahli na povodnu
                    if (x_Price.Discount != decimal.Zero)
                    {
                        // Only discounted entries pass before-discount prices and the extended
                        // rule fields to the engine.
                        u_PriceEngine.BasePrices.Add(x_Price.Name, x_Price.Price_WithoutVAT_Unit, x_Price.Price_WithVAT_Unit, x_Price.Discount, x_Price.Price_WithoutVAT_Unit_BeforeDiscount, x_Price.Price_WithVAT_Unit_BeforeDiscount, x_Price.VatRate, x_Price.UnitName, x_Price.PriceType, x_Price.PriceLevel, x_Price.DiscountMode, x_Price.DiscountMax, x_Price.ExtendedPriceRuleText, x_Price.ExtendedPriceRuleIDNum, x_Price.ExtendedPriceAmountDependent);
                    }
                    else
                    {
                        // The rule text, rule ID and amount dependence are not passed for
                        // non-discounted entries.
                        u_PriceEngine.BasePrices.Add(x_Price.Name, x_Price.Price_WithoutVAT_Unit, x_Price.Price_WithVAT_Unit, x_Price.VatRate, x_Price.UnitName, x_Price.PriceType, x_Price.PriceLevel, x_Price.DiscountMode, x_Price.DiscountMax);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }

        /// <summary> Inicializácia premenných pre triedu </summary>
        private void z_New()
        {
            try
            {
                // Reuses the existing list so the instance returned by Prices stays the same.
                if (prp_Prices != null) prp_Prices.Clear(); else prp_Prices = new List<stc_PriceDocument>();
                prp_DefaultPriceIndex = 0;
                // -1 means no extended index, which makes DefaultPrice_IsExtendedPrices false.
                lc_DefaultPrice_ExtendedPricesIndex = -1;
            }
            catch (Exception ex) { System.Console.WriteLine(ex.Message); }
        }

        /// <summary> Funkcia vygeneruje požadovanú cenu a pridá jej do zoznamu cien prp_Prices </summary>
        /// <param name="u_StockCard"> referencia na StockCard </param>
        /// <param name="u_PriceLevel"> Úroveň ceny: 1-4 </param>
        /// <param name="u_VAT_Rate"> Sadzba DPH pre položku </param>
        /// <param name="u_PriceMaking_PriceLevel_Type"> Index ceny z (1-4)</param>
        private void z_GeneratePriceSell(StockCard u_StockCard, byte u_PriceLevel, byte u_VAT_Rate, DocumentItem.enm_PriceLevelType u_PriceMaking_PriceLevel_Type)
        {
            try
            {
                //deklarovanie informacie o cene 
                stc_PriceDocument x_Price;

                //Ziskanie predajnej ceny danej urovne - bez DPH
                decimal x_Price_WithoutVAT_Unit = (u_StockCard.Price_Get(u_PriceLevel, false));
                // A zero price at this level adds no entry, so that level can never become the
                // default.
                if (x_Price_WithoutVAT_Unit == decimal.Zero) return;

                //Vytvorenie docitem pre vypocet
                DocumentItem x_DocumentItem;
                // Uses the card's configuration when it has one.
                if (u_StockCard._AppConfiguration != null)
                {
                    x_DocumentItem = new DocumentItem(u_StockCard._AppConfiguration);
                }
                else
                {
                    x_DocumentItem = new DocumentItem(null);
                }

                // Convert.ToSByte throws if the rounding places fall outside the sbyte range. The
                // catch below then skips this level.
                x_DocumentItem._DecimalPlace_Price_WithVAT_Unit = Convert.ToSByte(u_StockCard.StockCardPriceInfo.PriceRoundingDecimalPlaces);
                x_DocumentItem._AutoCalculate = true;
                x_DocumentItem.Amount_Unit = 1;
                x_DocumentItem.VAT_Rate = u_VAT_Rate;
                x_DocumentItem.Unit = u_StockCard.Unit;
                x_DocumentItem.DiscountClear();

                //nastavenie struktury ceny
                x_Price = new stc_PriceDocument();
                x_Price.Name = string.Format("Predajná cena {0}", u_PriceLevel);
                x_Price.PriceLevel = u_PriceLevel;
                x_Price.VatRate = u_VAT_Rate;
                x_Price.UnitName = u_StockCard.Unit;
                x_Price.PriceType = DocumentItem.enm_PriceType.SellStandard;
                x_Price.DiscountMax = u_StockCard.StockCardPriceInfo.PriceDiscountMaxPercento;

                //set discount mode to the price
                if (u_StockCard.StockCardPriceInfo.DiscountApplyMode == StockCardPriceInfo.enm_DiscountApplyMode.Disallow)
                {
                    // Only Disallow is mapped. Any other mode leaves DiscountMode at its default
                    // value.
                    x_Price.DiscountMode = stc_BasePriceItem.enm_DiscountMode.Disabled;
                }

                //cena bez DPH priamo z stock karty
                x_Price.Price_WithoutVAT_Unit = x_Price_WithoutVAT_Unit;

                //cena s DPH
                if (u_StockCard.StockCardPriceInfo.VATRate == u_VAT_Rate)
                    x_Price.Price_WithVAT_Unit = u_StockCard.Price_Get(u_PriceLevel, true);
                else
                {
                    // VAT rates differ, so the price with VAT is recalculated from the price
                    // without VAT at u_VAT_Rate. With equal rates the card's stored price with VAT
                    // is used unchanged.
                    x_DocumentItem.Price_WithoutVAT_Unit = x_Price.Price_WithoutVAT_Unit;
                    x_Price.Price_WithVAT_Unit = x_DocumentItem.PriceGET(u_StockCard.Unit, string.Empty, DocumentItem.enm_Price_UserInput_VATMode.With);
                }

                //pridanie do kolekcie cien
                prp_Prices.Add(x_Price);

                //ak je aktualne generovana hladana cena, tak sa nastavi ako index pre redajnu cenu
                if (u_PriceLevel == 1 && u_PriceMaking_PriceLevel_Type == DocumentItem.enm_PriceLevelType.Selling_Price_1)
                    prp_DefaultPriceIndex = System.Convert.ToByte(prp_Prices.Count - 1);

                else if (u_PriceLevel == 2 && u_PriceMaking_PriceLevel_Type == DocumentItem.enm_PriceLevelType.Selling_Price_2)
                    prp_DefaultPriceIndex = System.Convert.ToByte(prp_Prices.Count - 1);

                else if (u_PriceLevel == 3 && u_PriceMaking_PriceLevel_Type == DocumentItem.enm_PriceLevelType.Selling_Price_3)
                    prp_DefaultPriceIndex = System.Convert.ToByte(prp_Prices.Count - 1);

                else if (u_PriceLevel == 4 && u_PriceMaking_PriceLevel_Type == DocumentItem.enm_PriceLevelType.Selling_Price_4)
                    prp_DefaultPriceIndex = System.Convert.ToByte(prp_Prices.Count - 1);

            }
            catch (Exception ex)
            {
                // A failure here adds no entry for this level, and the caller's loop continues
                // with the next level.
                System.Console.WriteLine(ex.Message);
            }
        }
        #endregion
    }
}
