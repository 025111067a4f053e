/*
 * Keeps an outgoing stock release document in memory: header data, a list of ReleaseNoteItem lines
 * and the price totals derived from them. AddItem_Async validates a line and then replaces, merges
 * or appends it, and the DeleteItem overloads remove lines; each add or delete that gets past its
 * checks ends in Recalculate_ItemValues, which passes all item values to PriceValues. Pricing is
 * prepared on a caller's PriceEngine in two steps: PriceEngineSet loads the document settings and
 * a stock card's outgoing base price, and PriceEngineSetOutputMode then applies one item's unit,
 * VAT mode, currency and amount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Solletia.OBERON.Shared.Common.Currency;
using Solletia.OBERON.Shared.Common.Document;
using Solletia.OBERON.Shared.Common.Units;
using Solletia.OBERON.Shared.Stock;
using Solletia.OBERON.Stock.StockCards;
using Solletia.OBERON.Stock.StockDocumentItems;
using Solletia.Basic.Exceptions;

namespace Solletia.OBERON.Stock.ReleaseNotes
{
    public class ReleaseNote : IDisposable
    {
        //--------------------------------------------------------------------------------------PRIVATE
        //objekty OBERON-u
        private Shared.ObjectsOBERON ObjectsOBERON;

        /// <summary>
        /// Starts at DateTime.MinValue but the constructor overwrites it with the current local
        /// time.
        /// </summary>
        private DateTime prp_Document_Date = DateTime.MinValue;

        /// <summary>
        /// Byte-backed flag telling whether nothing, part or all of the document's amount has been
        /// taken out of stock; starts at No.
        /// </summary>
        private enm_HasAmountStockOut _StockOut = enm_HasAmountStockOut.No;

        /// <summary>
        /// Free-text name of the release type; MovementDocument_Type_Object resolves it against the
        /// shared release type list.
        /// </summary>
        private string prp_MovementDocumentType;
        //--------------------------------------------------------------------------------------PUBLIC

        #region Contructor
        public ReleaseNote(Shared.ObjectsOBERON u_ObjectsOBERON)
        {
            try
            {
                // RecordGUID has no initializer, so on a new instance this check passes and every
                // note gets a fresh GUID string.
                if (string.IsNullOrWhiteSpace(RecordGUID))
                {
                    this.RecordGUID = System.Guid.NewGuid().ToString();
                }
                this.ObjectsOBERON = u_ObjectsOBERON;
                Items = new List<ReleaseNoteItem>();
                PriceSettings = new Shared.Common.Document.DocumentPriceSettings();
                PriceValues = new Shared.Common.Document.DocumentPriceValues(ObjectsOBERON._AppConfiguration);
                Document_BusinessPartner = new Shared.Common.Document.DocumentBusinessPartner();
                DocumentShipping = new Shared.Common.Document.DocumentShipping();
                this.Document_Date = DateTime.Now;
            }
            catch (Exception ex) 
            { 
                // Any exception during construction is only written to the console, so the
                // instance is still returned with whatever members were set before the failure.
                Console.WriteLine(ex.Message);
            }
        }
        #endregion

        #region PROPERTIES

        /// <summary>
        /// Replaced, merged into or appended by AddItem_Async; after changing it directly, call
        /// Recalculate_ItemValues so PriceValues matches the list again.
        /// </summary>
        public List<ReleaseNoteItem> Items { get; set; }

        public Shared.Common.Document.DocumentPriceSettings PriceSettings { get; set; }
        /// <summary>
        /// Document-level price totals; refreshed only through Recalculate_ItemValues, which hands
        /// it the ItemValues of every line.
        /// </summary>
        public Shared.Common.Document.DocumentPriceValues PriceValues { get; set; }
        public Shared.Common.Document.DocumentBusinessPartner Document_BusinessPartner { get; set; }

        public Shared.Common.Document.DocumentShipping DocumentShipping { get; set; }
        public long IDNum { get; set; }
        public string RecordGUID { get; set; }
        public DateTime Document_Date
        {
            get
            {
                return prp_Document_Date;
            }
            set
            {
                this.prp_Document_Date = value;
            }
        }
        public enm_HasAmountStockOut StockOut
        {
            get => _StockOut;
            set
            {
                // Returns early when the value does not change, so repeated assignments of the
                // same state have no effect.
                if (_StockOut == value) return;
                //-------------------
                _StockOut = value;
            }
        }
        public string MovementDocumentType
        {
            get
            {
                return prp_MovementDocumentType;
            }
            set
            {
                this.prp_MovementDocumentType = value;
            }
        }

        public MovementDocument_Type MovementDocument_Type_Object
        {
            get
            {
                MovementDocument_Type _MovementDocument_Type_Object = null;
                try
                {
                    // Matches the stored MovementDocumentType against each type's Name with a
                    // case-sensitive equality check.
                    foreach (MovementDocument_Type m_MovementDocument_Type in ObjectsOBERON.MovementDocument_ReleaseType_List)
                    {
                        if (this.MovementDocumentType == m_MovementDocument_Type.Name)
                        {
                            return m_MovementDocument_Type;
                        }
                    }
                    // With no match, including a null MovementDocumentType, the first release type
                    // in the list is used; an empty list yields null.
                    return ObjectsOBERON.MovementDocument_ReleaseType_List.FirstOrDefault();
                }
                catch (Exception ex)
                {
                    // A failure during the lookup, such as a null type list, is printed and the
                    // property returns null.
                    Console.WriteLine(ex.Message);
                }
                return _MovementDocument_Type_Object;
            }
        }
        
        public cls_ForeignCurrencyInfo ForeignCurrency_Object
        {
            get
            {
                cls_ForeignCurrencyInfo _ForeignCurrencyInfo = null;
                try
                {
                    // A null currency list is treated as empty here, so the loop simply finds
                    // nothing.
                    foreach (cls_ForeignCurrencyInfo m_ForeignCurrencyInfo in ObjectsOBERON.Currency_List ?? Enumerable.Empty<cls_ForeignCurrencyInfo>())
                    {
                        // Codes are compared case-insensitively through ToLower, so "eur" matches
                        // "EUR".
                        if (this.PriceValues.FC_Code.ToLower() == m_ForeignCurrencyInfo.Code.ToLower())
                        {
                            return m_ForeignCurrencyInfo;
                        }
                    }
                    // Without a match the first listed currency is returned; if the list is null
                    // this call throws and the catch below turns that into a null result.
                    return ObjectsOBERON.Currency_List.FirstOrDefault<cls_ForeignCurrencyInfo>();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                return _ForeignCurrencyInfo;
            }
        }

        public string StockName
        {
            get; set;
        }
        public string Notice { get; set; }
        public string NumberOrder { get; set; }

        public bool Settled { get; set; } = false;

        public string PersonRegistered { get; set; }

        public string Document_Number { get; set; } //cislo dodacieho listu, naspat prichadza z PC

        public string Branch_Name { get; set; }

        public string UserLastUpdate { get; set; }
        public string UserAdd { get; set; }
        #endregion

        /// <summary>
        /// Prepares a PriceEngine for pricing one stock card on this release note. Both arguments
        /// are checked first and a missing one returns a failed result before anything is changed.
        /// The document price settings are then rebuilt from configuration, business partner and
        /// release type, so later changes to those are picked up on every call.
        /// </summary>
        public ZalvonoException PriceEngineSet(ref PriceEngine urf_PriceEngine, StockCard u_StockCard, decimal u_Amount = 1)
        {
            ZalvonoException ex = ZalvonoException.GetDefault();
            DocumentBasePrice documentBasePriceOut = null;
            try
            {
                //---------------------------------------------------------------------------
                if (urf_PriceEngine == null)
                {
                    ex = ZalvonoException.Get(message: "Objekt PriceEngine nie je zadaný.");
                    return ex;
                }
                if (u_StockCard == null)
                {
                    ex = ZalvonoException.Get(message: "Objekt skladovej karty nie je zadaný.");
                    return ex;
                }

                this.PriceSettings.SetPriceSettings(this.ObjectsOBERON._AppConfiguration, this.Document_BusinessPartner, this.MovementDocument_Type_Object);

                
                //---------------------------------------------------------------------------
                documentBasePriceOut = u_StockCard.Prices_DocumentOutcomingGet(u_StockCard.StockCardPriceInfo.VATRate, this.PriceSettings.PriceLevel_Type, this.PriceSettings.Markup);
                // Earlier prices are cleared before the new settings and base price are loaded, so
                // nothing from a previous stock card is left in the engine.
                urf_PriceEngine.PricesClear();
                urf_PriceEngine.SetDocumentSettings(Convert.ToByte(this.PriceSettings.PriceLevel_Type), this.PriceSettings.Discount, this.PriceSettings.Markup, this.PriceSettings.ItemWithoutVAT);
                // The base price is written into the engine as an outgoing movement, which fixes
                // the direction of the price calculation for this document.
                documentBasePriceOut.ToPriceEngine(ref urf_PriceEngine, true, MovementDocument_Type.enm_MovementTypes.Outcoming);
                ex.Result = true;
                return ex;
            }
            catch (Exception ex2)
            {
                // Any exception is wrapped into a failed result with the original message
                // appended; nothing is rethrown.
                ex = ZalvonoException.Get(message: $"Chyba pri tvorbe PriceEngine. {ex2.Message}");
                return ex;
            }
            finally
            {
                if (documentBasePriceOut!=null) documentBasePriceOut = null;
            }
        }

        /// <summary>
        /// Second step after PriceEngineSet: it sets how the engine outputs prices for one document
        /// item, passing the item's VAT mode, VAT rate, unit, optional foreign currency, exchange
        /// rate and unit amount into SetOutputMode, whose result is returned unchanged.
        /// </summary>
        public ZalvonoException PriceEngineSetOutputMode(ref PriceEngine urf_PriceEngine, DocumentItem u_DocumentItem)
        {
            ZalvonoException result = ZalvonoException.GetDefault();
            try
            {
                if (urf_PriceEngine == null)
                {
                    result = ZalvonoException.Get(message: "Objekt PriceEngine nie je zadaný.");
                    return result;
                }

                if (u_DocumentItem == null)
                {
                    result = ZalvonoException.Get(message: "Objekt Item nie je zadaný.");
                    return result;
                }

                //POZOR!!!
                //jednotka v DocumentItem obsahuje nazov jednotky
                //pricecoeficient v DocumentItem obsahuje aplikovanu zlavu a pr.
                DocumentItemUnitInfo m_Unit = null;
                // An item with its own alternative unit uses a clone of it, so the engine cannot
                // alter the item's unit object.
                if (u_DocumentItem.IsUnitOther == true)
                {
                    m_Unit = u_DocumentItem.UnitOther.Clone();
                }
                else
                {
                    // Otherwise the item's unit name is looked up in the shared unit list; the
                    // helper leaves m_Unit null when that list is null and leaves Name empty when
                    // no unit matches.
                    z_ConvertUnitTo_DocumentItemUnitInfo(u_UnitName: u_DocumentItem.Unit, u_UnitList: ObjectsOBERON.Unit_List, urf_DocumentItemUnitInfo: ref m_Unit);
                    if (m_Unit == null || string.IsNullOrWhiteSpace(m_Unit.Name) == true)
                    {
                        try
                        {
                            // The error is thrown and caught straight away, so it is only printed
                            // to the console and pricing goes on.
                            ZalvonoException.Throw(message: "Pred nastavením ceny je potrebné nastaviť MJ.");
                        }
                        catch (Exception ex_unitNull) 
                        { 
                            Console.WriteLine(ex_unitNull.Message);
                        }

                        // Fallback unit whose name is taken from the item's Name, not from its
                        // unit.
                        m_Unit = new DocumentItemUnitInfo();
                        m_Unit.Name = u_DocumentItem.Name;
                    }
                }

                cls_ForeignCurrencyInfo m_FC = null;
                if (u_DocumentItem.IsForeignCurrency == true)
                {
                    // A currency info object is built from the item's own currency fields rather
                    // than taken from the shared currency list.
                    m_FC = new cls_ForeignCurrencyInfo();
                    m_FC.Name = u_DocumentItem.FC_CurrencyCode;
                    m_FC.Code = u_DocumentItem.FC_CurrencyCode;
                    m_FC.Amount = u_DocumentItem.FC_ExchangeAmount;
                    m_FC.InverseExchangeRate = u_DocumentItem.FC_IsInverseExchangeRate;
                    // A value of -1 means no precision is set, and 2 decimal places are used; any
                    // other value is taken as given, for example 3 gives three decimals.
                    if (u_DocumentItem._DecimalPlace_Price_VAT_FC == -1)
                        m_FC.Rounding_DecimalPlace = 2;
                    else
                        m_FC.Rounding_DecimalPlace = u_DocumentItem._DecimalPlace_Price_VAT_FC;
                    m_FC.Code = u_DocumentItem.FC_CurrencyCode;
                }
                // Only the unit amount is passed; the engine's result replaces the default result
                // and is returned as it is, whether or not it succeeded.
                result = urf_PriceEngine.SetOutputMode(u_UserInputVATMode: u_DocumentItem._Price_UserInput_VATMode, u_VATRate: u_DocumentItem.VAT_Rate, u_UnitInfo: m_Unit, u_ForeignCurrencyInfo: m_FC, u_ExchangeRate: u_DocumentItem.FC_ExchangeRate, u_Amount: u_DocumentItem.Amount_Unit);
                if (result.Result == false)
                {
                    return result;
                }

            }
            catch (Exception ex)
            {
                // Exceptions become a failed result prefixed with the method's label and the
                // original message.
                result = ZalvonoException.Get(message: "SetPriceEngineOutputMode error:  " + ex.Message);
            }
            return result;
        }

        #region AddItem_Async
        /// <summary>
        /// ak sa polozka s rovnakym RecordGUID uz nachadza v zozname, nahradi ju
        /// inak skontroluje, ci sa takato polozka uz nachadza v zozname
        /// ak ano, zvysi jej mnozstvo, dana polozka na vstupe sa nepouzije
        /// 
        /// ak nie, do zoznamu vlozi tuto polozku aj s mnozstvom
        /// </summary>
        /// <param name="u_ReleaseNoteItem"></param>
        /// <returns></returns>
        public async Task<ZalvonoException> AddItem_Async(ReleaseNoteItem u_ReleaseNoteItem)
        {
            ZalvonoException myEx = ZalvonoException.GetDefault();
            // The whole validate-and-merge step runs inside Task.Run and the caller awaits its
            // returned result.
            myEx = await Task.Run(() =>
            {
                ZalvonoException ex = ZalvonoException.GetDefault();
                try
                {
                    // A zero amount is rejected first, and the list is not touched when a check
                    // fails.
                    ex = u_ReleaseNoteItem.Validation_NonZeroAmount();
                    if (ex.Result == false)
                    {
                        return ex;
                    }
                    // Second check, done by the item itself, on the stock card's amount; a failure
                    // again leaves Items unchanged and skips the recalculation.
                    ex = u_ReleaseNoteItem.Validation_StockCardNegativeAmount();
                    if (ex.Result == false)
                    {
                        return ex;
                    }
                    // When no line has this RecordGUID, FirstOrDefault gives null and IndexOf
                    // returns -1, which sends control to the merge branch.
                    int existingReleaseNoteItemIndex = Items.IndexOf(Items.Where(ReleaseNoteItem => ReleaseNoteItem.ItemValues.RecordGUID == u_ReleaseNoteItem.ItemValues.RecordGUID).FirstOrDefault());
                    if (existingReleaseNoteItemIndex >= 0) //najde na zaklade RecordGUID
                    {
                        // A line with the same RecordGUID is swapped for the incoming one, so
                        // editing an existing line replaces it instead of adding to its amount.
                        Items[existingReleaseNoteItemIndex] = u_ReleaseNoteItem; //zaklade RecordGUID vymeni za existujuci prvok
                    }
                    else
                    {
                        // Merge rule: same name, number, unit, alternative unit name and variant,
                        // unit price with VAT equal after rounding to 2 decimals, and only when
                        // the existing line is still NotSent. For example 10.004 and 9.996 both
                        // round to 10.00 and match, while lines already sent never take added
                        // amounts.
                        int existingItemIndex = Items.IndexOf(Items.Where(ReleaseNoteItem => ReleaseNoteItem.ItemValues.Name == u_ReleaseNoteItem.ItemValues.Name && ReleaseNoteItem.ItemValues.Number == u_ReleaseNoteItem.ItemValues.Number && Math.Round(ReleaseNoteItem.ItemValues.Price_WithVAT_Unit, 2) == Math.Round(u_ReleaseNoteItem.ItemValues.Price_WithVAT_Unit, 2) && ReleaseNoteItem.ItemValues.Unit == u_ReleaseNoteItem.ItemValues.Unit && ReleaseNoteItem.ItemValues.UnitOther.Name == u_ReleaseNoteItem.ItemValues.UnitOther.Name && ReleaseNoteItem.ItemValues.VariantName == u_ReleaseNoteItem.ItemValues.VariantName && ReleaseNoteItem.SynchroState == ReleaseNoteItem.enm_SynchroState.NotSent).FirstOrDefault());
                        if (existingItemIndex >= 0)
                        {
                            bool automCalc = Items[existingItemIndex].ItemValues._AutoCalculate;
                            // Auto calculation is forced on while the amount is increased and the
                            // line's own setting is restored after, so the merge always runs with
                            // it on.
                            Items[existingItemIndex].ItemValues._AutoCalculate = true;
                            // Amounts add up: an existing line of 2 units merged with an incoming
                            // 3 becomes 5, and the incoming object is dropped.
                            Items[existingItemIndex].ItemValues.Amount_Unit += u_ReleaseNoteItem.ItemValues.Amount_Unit; //pocita sa amount
                            // The stock-out amount is added in the same way so it stays in step
                            // with the summed amount.
                            Items[existingItemIndex].AmountStockOut += u_ReleaseNoteItem.AmountStockOut; //pocita sa amount aj pre serial number
                            Items[existingItemIndex].ItemValues._AutoCalculate = automCalc;


                            //ak rovnaka polozka aj s rovnakym serial number uz existuje hned to aj scita
                            if (u_ReleaseNoteItem.SerialNumbers != null && u_ReleaseNoteItem.SerialNumbers.Count > 0) //kontrola ze uz nejaky serial number existuje
                            {
                                // A line that had no serial numbers gets an empty list before the
                                // incoming ones are merged into it.
                                if (Items[existingItemIndex].SerialNumbers == null)
                                {
                                    Items[existingItemIndex].SerialNumbers = new System.Collections.Generic.List<SerialNumbers.SerialNumberItem>();
                                }

                                foreach (SerialNumbers.SerialNumberItem tmp_SerialNumberItem in u_ReleaseNoteItem.SerialNumbers)
                                {
                                   // Serial numbers are matched by exact string; FirstOrDefault
                                   // returning null makes IndexOf return -1 for a new number.
                                   int existingSN = Items[existingItemIndex].SerialNumbers.IndexOf(Items[existingItemIndex].SerialNumbers.Where(SerialNumberItem=> SerialNumberItem.SerialNumber==tmp_SerialNumberItem.SerialNumber).FirstOrDefault());
                                    if (existingSN >= 0)
                                    {
                                        // A repeated serial number adds its amount: existing "A"
                                        // with 1 and incoming "A" with 2 leave one entry "A" with
                                        // 3.
                                        Items[existingItemIndex].SerialNumbers[existingSN].Amount = Items[existingItemIndex].SerialNumbers[existingSN].Amount + tmp_SerialNumberItem.Amount;
                                    }
                                    else
                                    {
                                        // A new serial number is added as the incoming object
                                        // itself, not a copy.
                                        Items[existingItemIndex].SerialNumbers.Add(tmp_SerialNumberItem);
                                    }
                                }
                            }
                        }
                        else //polozka je nova vlozi sa ako lubuvolna
                        {
                            // No line matched by GUID or by content, so the incoming object is
                            // appended as a new line.
                            Items.Add(u_ReleaseNoteItem);
                        }
                    }
                    // Runs after a replace, merge or append alike, so document totals always
                    // follow the list when the add succeeds.
                    Recalculate_ItemValues();
                    ex.Result = true;
                    return ex;
                }
                catch (Exception ex2)
                {
                    // Any exception, for example from a line without ItemValues, is returned as a
                    // failed result with its message.
                    ex = ZalvonoException.Get(message: string.Format("Chyba pri pridaní položky do výdajky. {0}", ex2.Message));
                    return ex;
                }
            });

            return myEx;
        }
        #endregion
        #region DeleteItem
        /// <summary>
        /// Removes a line by object reference; a null argument returns a failed result without
        /// touching the list or recalculating.
        /// </summary>
        public ZalvonoException DeleteItem(ReleaseNoteItem u_Item)
        {
            ZalvonoException ex = ZalvonoException.GetDefault();
            try
            {
                if (u_Item == null)
                {
                    return ZalvonoException.Get(string.Format("Chyba pri vymazaní položky z výdajky. Objekt položky je prázdny.", new object[0]));
                }
                // List.Remove matches by equality and does nothing when the object is not in the
                // list, yet the method still recalculates and reports success.
                Items.Remove(u_Item);
                Recalculate_ItemValues();
                ex.Result = true;
            }
            catch (Exception ex2)
            {
                return ZalvonoException.Get(string.Format("Chyba pri vymazaní položky z výdajky. {0}", ex2.Message));
            }
            return ex;
        }
        /// <summary>
        /// Removes the first line whose ItemValues.RecordGUID equals the given string; an empty or
        /// null GUID returns a failed result straight away.
        /// </summary>
        public ZalvonoException DeleteItem(string u_ItemGUID)
        {
            ZalvonoException ex = ZalvonoException.GetDefault();
            try
            {
                if (string.IsNullOrEmpty(u_ItemGUID))
                {
                    return ZalvonoException.Get(string.Format("Chyba pri vymazaní položky z výdajky. GUID položky je prázdny.", new object[0]));
                }
                foreach (ReleaseNoteItem m_Item in Items ?? Enumerable.Empty<ReleaseNoteItem>())
                {
                    if (m_Item.ItemValues.RecordGUID == u_ItemGUID)
                    {
                        Items.Remove(m_Item);
                        // Leaving the loop right after Remove is required, since continuing to
                        // enumerate a List that was just changed throws.
                        break;
                    }
                }
                // Runs even when no line matched, so an unknown GUID still recalculates and
                // reports success.
                Recalculate_ItemValues();
                ex.Result = true;
            }
            catch (Exception ex2)
            {
                ex = ZalvonoException.Get(string.Format("Chyba pri vymazaní položky z výdajky. {0}", ex2.Message));
                return ex;
            }
            return ex;
        }
        #endregion

        #region Recalculate_ItemValues
        //funkcia prepocita ceny pre vsetky polozky
        public void Recalculate_ItemValues()
        {
            try
            {
                List<DocumentItem> my_Items = new List<DocumentItem>();
                foreach (ReleaseNoteItem tmpReleaseNoteItem in Items)
                {
                    my_Items.Add(tmpReleaseNoteItem.ItemValues);
                }
                PriceValues.Set_Items(my_Items);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        #endregion

        #region UpdateItemAmount
        /// <summary>
        /// Finds the line by RecordGUID and sets its amount in the given unit through Amount_SET
        /// with the third argument true; a missing GUID returns a failed result with exception type
        /// 1.
        /// </summary>
        public ZalvonoException UpdateItemAmount(string RecordGUID, string Unit, decimal Amount)
        {
            ZalvonoException result = ZalvonoException.GetDefault();
            try
            {
                // Uses the same FirstOrDefault-then-IndexOf lookup as the add path, so -1 means no
                // line has this GUID.
                int nItemIndex = Items.IndexOf(Items.Where(ReleaseNoteItem => ReleaseNoteItem.ItemValues.RecordGUID == RecordGUID).FirstOrDefault());
                if (nItemIndex == -1)
                {
                    result = ZalvonoException.Get(message: $"Chyba pri nastavení množstva položke výdajky.",iZalvonoExceptionTypeException: 1);
                    return result;
                }
                // Only this line's values are changed; the document totals in PriceValues are
                // refreshed only when Recalculate_ItemValues runs.
                Items[nItemIndex].ItemValues.Amount_SET(Amount, Unit, true);
                result.Result = true;
            }
            catch (Exception ex)
            {
                result = ZalvonoException.Get(message: $"Chyba pri nastavení množstva. {ex.Message}" , iZalvonoExceptionTypeException:  1);
                return result;
            }
            return result;
        }
        #endregion

        #region UpdateItemAmountStockOut
        /// <summary>
        /// Finds the line by RecordGUID and hands the stock-out amount, its unit name and the
        /// increment flag to the line's own AmountStockOutSet; any failure it reports is passed
        /// back unchanged.
        /// </summary>
        public ZalvonoException UpdateItemAmountStockOut(string RecordGUID, decimal AmountStockOut, string UnitName, bool u_Increment = false)
        {
            ZalvonoException result = ZalvonoException.GetDefault();
            try
            {
                int nItemIndex = Items.IndexOf(Items.Where(ReleaseNoteItem => ReleaseNoteItem.ItemValues.RecordGUID == RecordGUID).FirstOrDefault());
                if (nItemIndex == -1)
                {
                    result = ZalvonoException.Get(message: $"Chyba pri nastavení množstva pre vyskladnenie na položke výdajky. Položka sa nenašla v zozname existujúcih záznamov.",iZalvonoExceptionTypeException: 1);
                    return result;
                }
                result = Items[nItemIndex].AmountStockOutSet(AmountStockOut, UnitName, u_Increment);
                if (result.Result == false)
                {
                    return result;
                }
                // Reached only when AmountStockOutSet succeeded, so this just keeps the success
                // flag set.
                result.Result = true;
            }
            catch (Exception ex)
            {
                result = ZalvonoException.Get(message: $"Chyba pri nastavení množstva pre vyskladnenie na položke výdajky. {ex.Message}" ,iZalvonoExceptionTypeException: 1);
                return result;
            }
            return result;
        }
        #endregion

        #region FindItem
        /// <summary>
        /// funkcia pre overenie mnozstva vo vydajke
        /// hlada polozky vydajky podla hodnoty u_Value a metody hladania u_FindMethod
        /// polozky v stave NotSent sa preskakuju
        /// 
        /// VYSTUP
        /// zoznam najdenych poloziek s objektom StockCard a ItemValues
        /// </summary>
        /// <param name="u_Value"></param>
        /// <param name="u_FindMethod"></param>
        /// <param name="out_StockDocumentItemList"></param>
        /// <returns></returns>
        public ZalvonoException FindItem(string u_Value, StockCard.enm_FindMethod u_FindMethod, out List<StockDocumentItem> out_StockDocumentItemList)
        {
            ZalvonoException ex = ZalvonoException.GetDefault();
            // The out list is created before the try block, so callers get an empty list, not
            // null, even when the search throws.
            out_StockDocumentItemList = new List<StockDocumentItem>();
            try
            {
                foreach (ReleaseNoteItem r_Item in Items ?? Enumerable.Empty<ReleaseNoteItem>())
                {
                    // Lines still NotSent are left out, so only lines already sent take part in
                    // the amount check.
                    if (r_Item.SynchroState == ReleaseNoteItem.enm_SynchroState.NotSent)
                        continue;

                    StockDocumentItem stockDocumentItem = new StockDocumentItem();
                    // The match is decided by the shared StockDocumentItems search over the line's
                    // stock card and item values; a failed result just skips this line.
                    ex = StockDocumentItems.Features.FindStockDocumentItem(u_Value, u_FindMethod, r_Item.StockCard, r_Item.ItemValues);
                    if (ex.Result == false) continue;
                    stockDocumentItem.StockCard = r_Item.StockCard;
                    stockDocumentItem.ItemValues = r_Item.ItemValues;
                    out_StockDocumentItemList.Add(stockDocumentItem);
                }
                if (out_StockDocumentItemList.Count == 0)
                {
                    // When nothing matched, failure code 9170 is returned and the message names
                    // the searched value; ex from the last search is replaced.
                    return ex = ZalvonoException.Get(message: "Režim overenia množstva: skladová položka sa podľa hodnoty '" + u_Value + "' vo výdajke nenašla.", iZalvonoExceptionTypeException: 9170);
                }
                // At least one line matched, so success is set even if the last line checked did
                // not match.
                ex.Result = true;
                return ex;
            }
            catch (Exception ex2)
            {
                ex = ZalvonoException.Get(message: string.Format("Režim overenia množstva: chyba pri vyhľadaní položky. ReleaseNote - FindItem {0}", ex2.Message));
                return ex;
            }
        }
        #endregion

        #region z_ConvertUnitTo_DocumentItemUnitInfo
        /// <summary>
        /// konvertuje jednotku na DocumentItemUnitInfo
        /// </summary>
        /// <param name="u_UnitName"></param>
        /// <param name="u_UnitList"></param>
        /// <param name="urf_DocumentItemUnitInfo"></param>
        private void z_ConvertUnitTo_DocumentItemUnitInfo(string u_UnitName, List<Unit> u_UnitList, ref DocumentItemUnitInfo urf_DocumentItemUnitInfo)
        {
            // Fills the referenced unit info from the first unit whose name matches
            // case-insensitively, setting both coefficients to 0 and copying the integer-only
            // flag.
            try
            {
                // A null unit list returns before any object is created, so the caller's reference
                // can stay null.
                if (u_UnitList==null ) { return; }
                // A new unit info is created before the search, so an unmatched name leaves a
                // non-null object with no name set.
                if (urf_DocumentItemUnitInfo== null) { urf_DocumentItemUnitInfo = new DocumentItemUnitInfo();  }

                foreach (Unit u_Unit in u_UnitList ?? Enumerable.Empty<Unit>())
                {
                    if (u_Unit.Name.ToLower() == u_UnitName.ToLower())
                    {
                        urf_DocumentItemUnitInfo.Name = u_Unit.Name;
                        urf_DocumentItemUnitInfo.Coeficient = 0;
                        urf_DocumentItemUnitInfo.PriceCoeficient = 0;
                        urf_DocumentItemUnitInfo.OnlyIntegerAmount = u_Unit.OnlyIntegerAmount;
                        return;
                    }
                }
            }
            catch (Exception ex) {
                // A null unit name makes ToLower throw; the exception is only printed and the
                // reference keeps whatever state it reached.
                Console.WriteLine(ex.ToString());
            }
        }
        #endregion

        #region IDisposable
        // Flag to detect if Dispose() has been called
        private bool disposed = false;
        //  Implement IDisposable interface.
        public void Dispose()
        {
            // Call the virtual Dispose method, sending it <code>true</code>
            // notifying that the Dispose method was called programmatically
            // and that it is also to free any managed resources.
            Dispose(true);

            // Tells the garbage collector not to run a finalizer for this object, since cleanup
            // has already been done.
            GC.SuppressFinalize(this);
        }

        // Virtual function for Dispose.  If you subclass this class and have
        // extra native resources to free, this is where you'd put that code.
        //   Do not make this public, as you want to enforce that the derived
        //   outside code cannot call this.  
        protected virtual void Dispose(bool disposing)
        {
            // The disposed flag makes further calls do nothing, so calling Dispose more than once
            // is harmless.
            if (this.disposed) { return; } // Do nothing if already called Dispose

            if (disposing)
            {
                // Free other state (managed objects) if there are any.
            }

            // Free your own state (unmanaged objects) if applicable.
            disposed = true;
        }
        #endregion

        /// <summary>
        /// Stock-out state used by the StockOut property, stored as a byte: No is 0, Partial is 1
        /// and Yes is 2.
        /// </summary>
        public enum enm_HasAmountStockOut : byte
        {
            No = 0,
            Partial = 1,
            Yes = 2
        }
    }
}
