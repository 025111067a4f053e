/*
 * Holds an incoming stock receipt in memory: a header (partner, date, document type, currency,
 * numbers, notes), a list of ReceiveNoteItem lines, and document-level price settings and totals.
 * Items are added, merged, replaced, removed or re-quantified through AddItem_Async, DeleteItem
 * and the two UpdateItem methods. After each add or delete, Recalculate_ItemValues pushes every
 * item's ItemValues into PriceValues so the totals follow the list. PriceEngineSet and
 * PriceEngineSetOutputMode prepare an external PriceEngine for one item: the first loads the stock
 * card's incoming prices with the current PriceSettings, the second fixes unit, VAT rate, currency
 * and amount for output. Most methods report their outcome through a ZalvonoException whose Result
 * flag is set true on success, instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Solletia.Basic.Exceptions;
using Solletia.OBERON.Shared;
using Solletia.OBERON.Shared.Common.Currency;
using Solletia.OBERON.Shared.Common.Document;
using Solletia.OBERON.Shared.Common.Units;
using Solletia.OBERON.Shared.Stock;
using Solletia.OBERON.Stock.StockCards;
using Solletia.OBERON.Stock.SerialNumbers;
using Solletia.OBERON.Stock.StockDocumentItems;
using static Solletia.OBERON.Stock.ReceiveNotes.ReceiveNoteItem;

namespace Solletia.OBERON.Stock.ReceiveNotes
{
    /// <summary>
    /// Vytvorenie dokladu príjemka
    /// </summary>
    public class ReceiveNote : IDisposable
    {
        /// <summary>
        /// Shared context supplying the app configuration and the lookup lists (receive document
        /// types, currencies, units) that the getters and price methods search. It is assigned only
        /// in the constructor.
        /// </summary>
        private readonly ObjectsOBERON ObjectsOBERON;

        /// <summary>
        /// Three-valued state stored in StockIn. This class only holds it and never derives it from
        /// the item amounts.
        /// </summary>
        public enum enm_HasAmountStockIn : byte
        {
            No,
            Partial,
            Yes
        }

        /// <summary>
        /// Prepares an empty receipt: a new GUID when RecordGUID is blank, an empty item list,
        /// default price settings, price values bound to the app configuration, an empty business
        /// partner and the current local time as document date. An exception is only written to the
        /// console and not rethrown, so properties after the failing step stay null.
        /// </summary>
        public ReceiveNote(ObjectsOBERON u_ObjectsOBERON)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(RecordGUID))
                {
                    RecordGUID = Guid.NewGuid().ToString();
                }

                ObjectsOBERON = u_ObjectsOBERON;

                Items = new List<ReceiveNoteItem>();

                PriceSettings = new DocumentPriceSettings();

                // PriceValues needs the app configuration, so ObjectsOBERON must be assigned
                // first. A null u_ObjectsOBERON makes this line throw into the catch.
                PriceValues = new DocumentPriceValues(ObjectsOBERON._AppConfiguration);

                Document_BusinessPartner = new DocumentBusinessPartner();

                Document_Date = DateTime.Now;

            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);

            }
        }

        /// <summary>
        /// Edit the document lines through the add, delete and update methods. Direct changes to
        /// this list reach PriceValues only when Recalculate_ItemValues next runs.
        /// </summary>
        public List<ReceiveNoteItem> Items { get; set; }

        public DocumentPriceSettings PriceSettings { get; set; }

        public DocumentPriceValues PriceValues { get; set; }

        public DocumentBusinessPartner Document_BusinessPartner { get; set; }

        public Int64 IDNum { get; set; }

        public String RecordGUID { get; set; }


        public DateTime Document_Date { get; set; }

        private enm_HasAmountStockIn _StockIn = enm_HasAmountStockIn.No;
        /// <summary>
        /// The setter returns early when the value is unchanged; otherwise it stores the value with
        /// no other side effect.
        /// </summary>
        public enm_HasAmountStockIn StockIn { get => _StockIn; set { if (_StockIn == value) return; _StockIn = value; } }


        /// <summary>
        /// Typ dokladu
        /// </summary>
        public String MovementDocumentType
        {
            get { return prp_MovementDocumentType; }
            set { prp_MovementDocumentType = value; }
        }

        /// <summary>
        /// Name of the selected receive document type. MovementDocument_Type_Object matches it
        /// against the receive type list by exact, case-sensitive comparison.
        /// </summary>
        private string prp_MovementDocumentType = null;

        /// <summary>
        /// Typ dokladu
        /// </summary>
        public Shared.Stock.MovementDocument_Type MovementDocument_Type_Object
        {
            // Returns the first receive type whose Name equals MovementDocumentType. When no name
            // matches, it falls back to the first list entry, or to null for an empty list. An
            // exception, such as a null list, is written to the console and null is returned.
            // Example: MovementDocumentType "X" with list [A, B] gives A.
            get
            {
                MovementDocument_Type out_MovementDocument_Type_Object = null;
                try
                {
                    foreach (MovementDocument_Type tmp_MovementDocument_Type_Object in ObjectsOBERON.MovementDocument_ReceiveType_List)
                    {
                        if (MovementDocumentType == tmp_MovementDocument_Type_Object.Name)
                        {
                            return tmp_MovementDocument_Type_Object;
                        }
                    }

                    return ObjectsOBERON.MovementDocument_ReceiveType_List.FirstOrDefault();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }

                return out_MovementDocument_Type_Object;
            }
        }


        /// <summary>
        /// Mena Objekt
        /// </summary>
        public cls_ForeignCurrencyInfo ForeignCurrency_Object
        {
            // Compares PriceValues.FC_Code with each currency Code case-insensitively by lowering
            // both, and returns the first match. With no match it returns the first entry in
            // Currency_List, or null for an empty list. An exception, for example from a null
            // FC_Code or Code, is written to the console and yields null. Example: FC_Code "abc"
            // matches Code "ABC".
            get
            {
                cls_ForeignCurrencyInfo out_ForeignCurrencyInfo_Object = null;
                try
                {
                    foreach (cls_ForeignCurrencyInfo tmp_ForeignCurrencyInfo in ObjectsOBERON.Currency_List)
                    {
                        if (PriceValues.FC_Code.ToLower() == tmp_ForeignCurrencyInfo.Code.ToLower())
                        {
                            return tmp_ForeignCurrencyInfo;
                        }
                    }

                    return ObjectsOBERON.Currency_List.FirstOrDefault();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }

                return out_ForeignCurrencyInfo_Object;
            }
        }

        public string StockName { get; set; }

        /// <summary>
        /// Poznámka 
        /// </summary>
        public string Notice { get; set; }

        /// <summary>
        /// Interné info
        /// </summary>
        public string NumberOrder { get; set; }

        /// <summary>
        /// Vysporiadané 
        /// </summary>
        public Boolean Settled { get; set; }
        /// <summary>
        /// Registroval 
        /// </summary>
        public string PersonRegistered { get; set; }
        /// <summary>
        /// Číslo dokladu
        /// </summary>
        public string Document_Number { get; set; }
        /// <summary>
        /// Prevádzka 
        /// </summary>
        public string Branch_Name { get; set; }
        /// <summary>
        /// Externý doklad 
        /// </summary>
        public string ExternalDocument { get; set; }
        /// <summary>
        /// Poradové číslo príkazu( dodáciek ) príjmu 
        /// </summary>
        public string EntryOrderNumber { get; set; }
        /// <summary>
        /// Čislo dodacieho listu 
        /// </summary>
        public string DeliveryNoteNumber { get; set; }
        /// <summary>
        /// Posledna aktualizácia používateľom
        /// </summary>
        public string UserLastUpdate { get; set; }
        /// <summary>
        /// Vytvorené používateľom
        /// </summary>
        public string UserAdd { get; set; }

        /// <summary>
        /// Metoda vytvorí a nastaví enginu pre nastavovanie cien na položkách dokladu
        /// </summary>
        /// <param name="urf_PriceEngine">Objekt s metódami pre nastavovanie rôznych cien na položkách ( min 2.úroveň cien, info o cene, MO, ... )</param>
        /// <param name="u_StockCard">Skladová karta pre ktorú sú nastavované ceny</param>
        /// <param name="u_Amount">Množstvo v príslušnej mj</param>
        /// <returns></returns>
        public ZalvonoException PriceEngineSet(ref PriceEngine urf_PriceEngine, StockCard u_StockCard, decimal u_Amount = 1)
        {
            // Fills urf_PriceEngine with the stock card's incoming prices under the current
            // document settings. Failures come back as ZalvonoException messages rather than
            // thrown exceptions, and the two null checks return before PriceSettings or the engine
            // is touched.
            ZalvonoException myEx = ZalvonoException.GetDefault();

            DocumentBasePrice myStockCardPrice = null;

            try
            {
                if (urf_PriceEngine == null)
                {
                    myEx = ZalvonoException.Get("Objekt PriceEngine nie je zadaný.");
                    return myEx;
                }

                if (u_StockCard == null)
                {
                    myEx = ZalvonoException.Get("Objekt skladovej karty nie je zadaný.");
                    return myEx;
                }

                //Nastavenia formuláru 
                PriceSettings.SetPriceSettings(ObjectsOBERON._AppConfiguration, Document_BusinessPartner, MovementDocument_Type_Object);

                //ak je odskladnená z inej prevadzky na ktorej su ine ceny, musia sa nacitat ceny z databazy - SI
                if (!string.IsNullOrEmpty(u_StockCard.StockCardPriceInfo.VATRateonSuply.ToString()) && u_StockCard.StockCardPriceInfo.VATRateonSuply != 0)
                {
                    // A non-zero VAT rate on supply takes precedence when choosing the incoming
                    // price set; otherwise the card's ordinary VATRate is used. Example:
                    // VATRateonSuply 0 and VATRate 20 loads the prices for rate 20.
                    myStockCardPrice = u_StockCard.Prices_DocumentIncomingGet(u_StockCard.StockCardPriceInfo.VATRateonSuply);
                }
                else
                {
                    myStockCardPrice = u_StockCard.Prices_DocumentIncomingGet(u_StockCard.StockCardPriceInfo.VATRate);
                }

                // Any prices left in the engine from an earlier call are removed before this
                // card's prices are loaded.
                urf_PriceEngine.PricesClear();

                // The price level (converted to a byte), discount, markup and the without-VAT flag
                // come from PriceSettings, refreshed just above from configuration, partner and
                // document type. They are set on the engine before the card prices are loaded into
                // it.
                urf_PriceEngine.SetDocumentSettings(Convert.ToByte(PriceSettings.PriceLevel_Type), PriceSettings.Discount, PriceSettings.Markup, PriceSettings.ItemWithoutVAT);

                //pri nastavení cien zisnemé či pribieajú aj okrajové náklady (ceny záloh pomocou eviden. článkov už budú obsahovať okraj. nakl.)
                myStockCardPrice.ToPriceEngine(ref urf_PriceEngine, true, MovementDocument_Type.enm_MovementTypes.Incoming);

                // Result is marked true only after the prices are loaded. An exception anywhere
                // above instead returns a message with code 0.
                myEx.Result = true;
                return myEx;
            }
            catch (Exception ex)
            {
                myEx = ZalvonoException.Get(string.Format("Chyba pri tvorbe PriceEngine. {0}", ex.Message), 0);
                return myEx;
            }
            finally
            {
                if (myStockCardPrice != null)
                    myStockCardPrice = null;
            }
        }


        /// <summary>
        /// Metoda nastaví vstupné polia pre výpočet ceny na položke dokladu
        /// </summary>
        /// <param name="urf_PriceEngine">Objekt s metódami pre nastavovanie rôznych cien na položkách ( min 2.úroveň cien, info o cene, MO, ... )</param>
        /// <returns></returns>
        public ZalvonoException PriceEngineSetOutputMode(ref PriceEngine urf_PriceEngine, DocumentItem u_DocumentItem)
        {
            // Sets how the engine outputs prices for one document item: VAT input mode, VAT rate,
            // unit, optional foreign currency, exchange rate and unit amount.
            ZalvonoException myEx = ZalvonoException.GetDefault();

            try
            {
                if (urf_PriceEngine == null)
                {
                    myEx = ZalvonoException.Get("Objekt PriceEngine nie je zadaný.");
                    return myEx;
                }

                if (u_DocumentItem == null)
                {
                    myEx = ZalvonoException.Get("Objekt Item nie je zadaný.");
                    return myEx;
                }

                DocumentItemUnitInfo myUnitObject = null;

                // For an item with an explicit other unit, a clone of UnitOther is passed rather
                // than the item's own instance.
                if (u_DocumentItem.IsUnitOther)
                {
                    myUnitObject = u_DocumentItem.UnitOther.Clone();
                }
                else
                {
                    //prevod nastavenia pre z_SetDataGridRow
                    z_ConvertUnitTo_DocumentItemUnitInfo(u_DocumentItem.Unit, ObjectsOBERON.Unit_List, ref myUnitObject);

                    // When Unit_List is null, myUnitObject stays null. When no unit name matches,
                    // the created object is left without a name. In both cases the message below
                    // is only logged, and work continues with a fallback unit.
                    if (myUnitObject == null || string.IsNullOrWhiteSpace(myUnitObject.Name))
                    {
                        //nastvenie MJ nebude na 100% vzdy naplnené tam kde je priamo 8 položiek na dokumente takže neodchytím
                        //ale ostatné miesta by mali byť v poriadku
                        try
                        {
                            // Throwing and immediately catching only writes the message to the
                            // console; the price setup is not interrupted.
                            ZalvonoException.Throw("Pred nastavením ceny je potrebné nastaviť MJ.");
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message);
                        }

                        // Only the item's Name is set on the fallback unit.
                        myUnitObject = new DocumentItemUnitInfo();
                        myUnitObject.Name = u_DocumentItem.Name;
                    }
                }


                cls_ForeignCurrencyInfo myForeignCurrencyInfo = null;

                // Currency info is built only for foreign-currency items; otherwise null is passed
                // to the engine.
                if (u_DocumentItem.IsForeignCurrency)
                {
                    myForeignCurrencyInfo = new cls_ForeignCurrencyInfo();
                    myForeignCurrencyInfo.Name = u_DocumentItem.FC_CurrencyCode;
                    myForeignCurrencyInfo.Code = u_DocumentItem.FC_CurrencyCode;
                    myForeignCurrencyInfo.Amount = u_DocumentItem.FC_ExchangeAmount;
                    myForeignCurrencyInfo.InverseExchangeRate = u_DocumentItem.FC_IsInverseExchangeRate;
                    // A value of -1 is replaced by 2 rounding decimal places; any other value is
                    // used as is, e.g. 3 gives 3.
                    if (u_DocumentItem._DecimalPlace_Price_VAT_FC == -1)
                        myForeignCurrencyInfo.Rounding_DecimalPlace = 2;
                    else
                        myForeignCurrencyInfo.Rounding_DecimalPlace = u_DocumentItem._DecimalPlace_Price_VAT_FC;
                    myForeignCurrencyInfo.Code = u_DocumentItem.FC_CurrencyCode;
                }

                //Prinadleži k ceneám tab položky
                myEx = urf_PriceEngine.SetOutputMode(u_DocumentItem._Price_UserInput_VATMode, u_DocumentItem.VAT_Rate, myUnitObject, myForeignCurrencyInfo, u_DocumentItem.FC_ExchangeRate, u_DocumentItem.Amount_Unit);
                // A failed SetOutputMode result is returned unchanged. A successful one reaches
                // the same final return, so the caller receives the engine's own result.
                if (!myEx.Result)
                {
                    return myEx;
                }
            }
            catch (Exception ex)
            {
                // Only an exception replaces the engine's result, with a message prefixed by the
                // method name.
                myEx = ZalvonoException.Get("SetPriceEngineOutputMode error:  " + ex.Message);
            }

            return myEx;
        }


        #region {K A R T Y}

        /// <summary>
        /// Asynchrónne pridanie položky prijemky s možnosťou agregácie množstiev s existujúcou položkou
        /// </summary>
        public async Task<ZalvonoException> AddItem_Async(ReceiveNoteItem u_ReceiveNoteItem)
        {
            // The whole merge runs inside Task.Run, and the awaited result of that lambda becomes
            // the method's result.
            ZalvonoException myEx = ZalvonoException.GetDefault();

            myEx = await Task.Run(() =>
            {
                ZalvonoException lpvEx = ZalvonoException.GetDefault();

                try
                {
                    // Items with a zero amount are rejected before the list is searched, by
                    // returning the validation's own result.
                    lpvEx = u_ReceiveNoteItem.Validation_NonZeroAmount();

                    if (!lpvEx.Result)
                    {
                        return lpvEx;
                    }

                    //najrpv hľadá na základe GUID - napríklad pri úprave položky na doklade 
                    int tmp_FirstIndex = Items.IndexOf(Items.Where(ReceiveNoteItem => ReceiveNoteItem.ItemValues.RecordGUID == u_ReceiveNoteItem.ItemValues.RecordGUID).FirstOrDefault());

                    // An item with the same RecordGUID is replaced as a whole, so re-submitting an
                    // edited item does not add its amount a second time.
                    if (tmp_FirstIndex >= 0)
                    {
                        //položka sa nájde a nahradí sa
                        Items[tmp_FirstIndex] = u_ReceiveNoteItem;
                    }
                    else
                    {
                        //ak sa nenašla hľadá sa prípadná zhoda na základe rovnakých ostatných dát položky
                        //pri nastavení agregácie položiek pri zadávaní rovnakých položiek

                        //v prípade šaržovaných a sériových nebudú rovnaké položky sú v rámci nastavenia

                        int tmp_FirstByAttributesIndex = Items.IndexOf(Items.Where(ReceiveNoteItem => 
                                        ReceiveNoteItem.ItemValues.Name == u_ReceiveNoteItem.ItemValues.Name &&
                                        ReceiveNoteItem.ItemValues.Number == u_ReceiveNoteItem.ItemValues.Number &&
                                        //chceme by to zaokruhlené ladilo s mnozstvom, ostane trochu v pameti ale nieje to prehladnejsie
                                        Math.Round(ReceiveNoteItem.ItemValues.Price_WithVAT_Unit, 2) == Math.Round(u_ReceiveNoteItem.ItemValues.Price_WithVAT_Unit, 2) &&
                                        ReceiveNoteItem.ItemValues.Unit == u_ReceiveNoteItem.ItemValues.Unit &&
                                        ReceiveNoteItem.ItemValues.UnitOther.Name == u_ReceiveNoteItem.ItemValues.UnitOther.Name &&
                                        ReceiveNoteItem.ItemValues.VariantName == u_ReceiveNoteItem.ItemValues.VariantName &&

                                        ReceiveNoteItem.SynchroState == ReceiveNoteItem.enm_SynchroState.NotSent
                                        ).FirstOrDefault());

                        //tu je kontrola uz uskytyjucej sa polozky v zozname 
                        if (tmp_FirstByAttributesIndex >= 0)
                        {
                            // A merge needs equal Name, Number, Unit, UnitOther.Name and
                            // VariantName, and unit prices with VAT that are equal after rounding
                            // to 2 decimals (e.g. 10.004 and 9.996 both give 10.00). The existing
                            // item must also still be NotSent; the incoming item's synchro state
                            // is not compared.
                            bool myItemAutoCalcState = Items[tmp_FirstByAttributesIndex].ItemValues._AutoCalculate;

                            // _AutoCalculate is switched on only while the amounts change, then
                            // put back to its saved value, so the merged item keeps its own
                            // setting afterwards.
                            Items[tmp_FirstByAttributesIndex].ItemValues._AutoCalculate = true;

                            // Both the unit amount and the stock-in amount are summed, e.g.
                            // existing 3 plus incoming 2 gives 5. The incoming item object itself
                            // is not added to the list.
                            Items[tmp_FirstByAttributesIndex].ItemValues.Amount_Unit = Items[tmp_FirstByAttributesIndex].ItemValues.Amount_Unit + u_ReceiveNoteItem.ItemValues.Amount_Unit;

                            Items[tmp_FirstByAttributesIndex].AmountStockIn = Items[tmp_FirstByAttributesIndex].AmountStockIn + u_ReceiveNoteItem.AmountStockIn;

                            Items[tmp_FirstByAttributesIndex].ItemValues._AutoCalculate = myItemAutoCalcState;

                            //Sériové čísla dáme naspäť do existujúcej položky

                            if (u_ReceiveNoteItem.SerialNumbers != null && u_ReceiveNoteItem.SerialNumbers.Count > 0)
                            {
                                // A missing serial list on the existing item is created before the
                                // incoming serials are merged into it.
                                if (Items[tmp_FirstByAttributesIndex].SerialNumbers == null)
                                {
                                    Items[tmp_FirstByAttributesIndex].SerialNumbers = new List<SerialNumberItem>();
                                }

                                foreach (SerialNumberItem tmp_SerialNumberItem in u_ReceiveNoteItem.SerialNumbers)
                                {
                                    // A serial number already on the existing item gets its Amount
                                    // increased; a new one is appended as the same object.
                                    // Example: existing S1×1 plus incoming S1×1 and S2×1 gives
                                    // S1×2 and S2×1.
                                    int tmp2_FirstIndex = Items[tmp_FirstByAttributesIndex].SerialNumbers.IndexOf(Items[tmp_FirstByAttributesIndex].SerialNumbers.Where(SerialNumberItem => SerialNumberItem.SerialNumber == tmp_SerialNumberItem.SerialNumber).FirstOrDefault());

                                    if (tmp2_FirstIndex >= 0)
                                    {
                                        Items[tmp_FirstByAttributesIndex].SerialNumbers[tmp2_FirstIndex].Amount = Items[tmp_FirstByAttributesIndex].SerialNumbers[tmp2_FirstIndex].Amount + tmp_SerialNumberItem.Amount;
                                    }
                                    else
                                    {
                                        Items[tmp_FirstByAttributesIndex].SerialNumbers.Add(tmp_SerialNumberItem);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // With neither a GUID nor an attribute match, the item becomes a new
                            // line.
                            Items.Add(u_ReceiveNoteItem);
                        }
                    }

                    // Totals are rebuilt after every successful replace, merge or add, so
                    // PriceValues matches the list.
                    Recalculate_ItemValues();

                    lpvEx.Result = true;
                    return lpvEx;
                }
                catch (Exception ex)
                {
                    // Any exception becomes a failed result with code 0 instead of faulting the
                    // returned task.
                    lpvEx = ZalvonoException.Get(string.Format("Chyba pri pridaní položky do príjemky. {0}", ex.Message), 0);
                    return lpvEx;
                }
            });

            return myEx;
        }

        /// <summary>
        /// Metoda vymaže celý objekt s informacou o položke
        /// </summary>
        public ZalvonoException DeleteItem(ReceiveNoteItem u_Item)
        {
            // Removal goes through List.Remove, which locates the item by Equals. If it is not in
            // the list, nothing is removed, yet totals are still rebuilt and Result is set true.
            ZalvonoException myEx = ZalvonoException.GetDefault();

            try
            {
                if (u_Item == null)
                {
                    return ZalvonoException.Get(string.Format("Chyba pri vymazaní položky z príjemky. Objekt položky je prázdny."), 0);
                }

                Items.Remove(u_Item);

                Recalculate_ItemValues();

                myEx.Result = true;
            }
            catch (Exception ex)
            {
                myEx = ZalvonoException.Get(string.Format("Chyba pri vymazaní položky do príjemky. {0}", ex.Message), 0);
                return myEx;
            }

            return myEx;
        }

        /// <summary>
        /// Metoda vymaže položku na základe jej GUID
        /// </summary>
        public ZalvonoException DeleteItem(String u_ItemGUID)
        {
            ZalvonoException myEx = ZalvonoException.GetDefault();

            try
            {
                if (String.IsNullOrEmpty(u_ItemGUID))
                {
                    return ZalvonoException.Get(string.Format("Chyba pri vymazaní položky z príjemky. GUID položky je prázdny."), 0);
                }

                // Only the first item with a matching RecordGUID is removed. Leaving the loop
                // right after Remove matters, because the foreach enumerator throws on its next
                // step once the list has changed. An unknown GUID removes nothing and still
                // reports success.
                foreach (ReceiveNoteItem tmp_ReceiveNoteitem in Items)
                {
                    if (tmp_ReceiveNoteitem.ItemValues.RecordGUID == u_ItemGUID)
                    {
                        Items.Remove(tmp_ReceiveNoteitem);
                        break;
                    }
                }

                Recalculate_ItemValues();

                myEx.Result = true;
            }
            catch (Exception ex)
            {
                myEx = ZalvonoException.Get(string.Format("Chyba pri vymazaní položky z príjemky. {0}", ex.Message), 0);
                return myEx;
            }

            return myEx;
        }

        /// <summary>
        /// Prepočíta v objekte DocumentPriceValues hodnoty na položkách pre prepočet DPH, Súm, ...
        /// </summary>
        public void Recalculate_ItemValues()
        {
            try
            {
                // PriceValues receives a new list holding each item's ItemValues in list order, so
                // the document totals are derived from the current items. Exceptions are only
                // written to the console.
                List<DocumentItem> tmp_DocumentItemList = new List<DocumentItem>();

                foreach (ReceiveNoteItem tmp_ReceiveNoteitem in Items)
                {
                    tmp_DocumentItemList.Add(tmp_ReceiveNoteitem.ItemValues);
                }

                PriceValues.Set_Items(tmp_DocumentItemList);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Metoda aktualizuje a nastaví množstvo na položke prijemky
        /// </summary>
        public ZalvonoException UpdateItemAmount(string RecordGUID, string Unit, decimal Amount)
        {
            ZalvonoException myEx = ZalvonoException.GetDefault();

            try
            {
                // The item is looked up by RecordGUID; not finding it returns an error with code
                // 1.
                int tmp_ItemIndex = Items.IndexOf(Items.Where(ReceiveNoteItem => ReceiveNoteItem.ItemValues.RecordGUID == RecordGUID).FirstOrDefault());

                if (tmp_ItemIndex == -1)
                {
                    myEx = ZalvonoException.Get("Chyba pri nastavení množstva položke príjemky.", 1);
                    return myEx;
                }

                // Amount_SET applies the amount with the given unit name. Unlike add and delete,
                // this method does not call Recalculate_ItemValues, so PriceValues is refreshed
                // only by a later add, delete or explicit call.
                Items[tmp_ItemIndex].ItemValues.Amount_SET(Amount, Unit, true);

                //nastavenie množstva cez Set overi či sú v poriadku automaticky prepočítavané ceny

                myEx.Result = true;
            }
            catch (Exception ex)
            {
                myEx = ZalvonoException.Get("Chyba pri nastavení množstva. " + ex.Message, 1);
                return myEx;
            }

            return myEx;
        }

        /// <summary>
        /// Metoda aktualizuje a nastaví množstvo na položke prijemky na naskladnenie s overenín
        /// </summary>
        public ZalvonoException UpdateItemAmountStockIn(string RecordGUID, decimal AmountStockIn, string UnitName, bool u_Increment = false)
        {
            ZalvonoException myEx = ZalvonoException.GetDefault();

            try
            {
                // Same RecordGUID lookup as UpdateItemAmount; a missing item returns an error with
                // code 1.
                int tmp_ItemIndex = Items.IndexOf(Items.Where(ReleaseNoteItem => ReleaseNoteItem.ItemValues.RecordGUID == RecordGUID).FirstOrDefault());

                if (tmp_ItemIndex == -1)
                {
                    myEx = ZalvonoException.Get("Chyba pri nastavení množstva pre naskladnenie.", 1);
                    return myEx;
                }

                // The item's AmountStockInSet does the work, with u_Increment passed through, and
                // its failed result is returned unchanged.
                myEx = Items[tmp_ItemIndex].AmountStockInSet(AmountStockIn, UnitName, u_Increment);

                if (!myEx.Result)
                {
                    return myEx;
                }

                myEx.Result = true;
            }
            catch (Exception ex)
            {
                myEx = ZalvonoException.Get("Chyba pri nastavení množstva pre naskladnenie. " + ex.Message, 1);
                return myEx;
            }

            return myEx;
        }

        /// <summary>
        /// Vráti zoznam položiek používané pre funkcie overovania, ak má StockCard nastavené sériovené skladovanie, tak vráti zoznam StockDocumentItem v ktom dohľadá hodnoty zodpovedajúce vyhľadávacej metóde(SN, EAN, NAME, KEY)
        /// </summary>
        public ZalvonoException FindItem(string u_Value, StockCard.enm_FindMethod u_FindMethod, out List<StockDocumentItem> out_StockDocumentItemList)
        {
            ZalvonoException myEx = ZalvonoException.GetDefault();
            // The out list is created before the try, so callers always get a list, empty on
            // failure, never null.
            out_StockDocumentItemList = new List<StockDocumentItem>();

            try
            {
                //môže sa stať, že došlo k chybe v ramci SN a polozka zostala v zozname o 'StockCard' hodnote = null a hodi to out of range
                foreach (ReceiveNoteItem tmp_Item in Items)
                {
                    // Items still in NotSent state are skipped; only items in any other synchro
                    // state are searched.
                    if (tmp_Item.SynchroState == enm_SynchroState.NotSent)
                    {
                        continue;
                    }

                    //Prie každý Item sa vytvori pomocna StockDocumentItem polozka ktorá sa naplni ak Item je ina ako nenajdeny
                    StockDocumentItem myStockDocumentItem = new StockDocumentItem();

                    // FindStockDocumentItem matches u_Value against the item's stock card and
                    // values by the chosen method. An item with a false result is skipped, not
                    // reported.
                    myEx = StockDocumentItems.Features.FindStockDocumentItem(u_Value, u_FindMethod, tmp_Item.StockCard, tmp_Item.ItemValues);

                    //Item nejde do pola nenajdenych, lebo sa hladalo pomocou už existujúcich StockCard položiek v príjemke (scan shape //scan shape multiply)
                    if (!myEx.Result)
                    {
                        continue;
                    }

                    myStockDocumentItem.StockCard = tmp_Item.StockCard;
                    myStockDocumentItem.ItemValues = tmp_Item.ItemValues;
                    out_StockDocumentItemList.Add(myStockDocumentItem);
                }

                // When nothing matched, the returned message carries code 9170 and quotes the
                // searched value.
                if (out_StockDocumentItemList.Count == 0)
                {
                    return myEx = ZalvonoException.Get("Režim overenia množstva: skladová položka sa podľa hodnoty '" + u_Value + "' v príjemke nenašla.", 9170); //nenajdene 
                }

                myEx.Result = true;
            }
            catch (Exception ex)
            {
                myEx = ZalvonoException.Get(string.Format("Režim overenia množstva: chyba pri hľadaní položky. ReceiveNote - FindItem {0}", ex.Message), 0);
                return myEx;
            }

            return myEx;
        }

        #endregion

        /// <summary>
        /// Fills urf_DocumentItemUnitInfo from the first unit whose name matches u_UnitName
        /// case-insensitively, creating the object when it is null. Both coefficients are set to 0
        /// and only OnlyIntegerAmount is copied. A null unit list leaves the reference untouched,
        /// so null stays null. A name with no match leaves a created object without a name. A null
        /// u_UnitName throws inside the loop and is only logged.
        /// </summary>
        private void z_ConvertUnitTo_DocumentItemUnitInfo(string u_UnitName, List<Unit> u_UnitList, ref DocumentItemUnitInfo urf_DocumentItemUnitInfo)
        {
            try
            {
                if (u_UnitList == null)
                {
                    return;

                }

                if (urf_DocumentItemUnitInfo == null)
                {
                    urf_DocumentItemUnitInfo = new DocumentItemUnitInfo();
                }

                foreach (Unit tmp_DocumentUnit in u_UnitList)
                {
                    if (tmp_DocumentUnit.Name.ToLower() == u_UnitName.ToLower())
                    {
                        urf_DocumentItemUnitInfo.Name = tmp_DocumentUnit.Name;
                        urf_DocumentItemUnitInfo.Coeficient = 0;
                        urf_DocumentItemUnitInfo.PriceCoeficient = 0;
                        urf_DocumentItemUnitInfo.OnlyIntegerAmount = tmp_DocumentUnit.OnlyIntegerAmount;
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }


        private bool disposed = false;

        /// <summary>
        /// Calls the virtual overload with disposing true, then suppresses finalization, so a
        /// derived class can extend cleanup by overriding Dispose(bool).
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls return without doing anything.
            if (disposed)
                return;

            if (disposing)
            {
            }

            disposed = true;
        }
    }


}
