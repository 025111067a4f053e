/*
 * Holds one received order in memory: a list of OrderReceivedItem lines plus document-level price
 * settings, price totals, business partner and shipping data, all created in the constructor.
 * Adding and deleting lines go through Items, and AddItem_Async and both DeleteItem overloads end
 * by calling Recalculate_ItemValues. That method hands every line's DocumentItem to
 * PriceValues.Set_Items, which is how totals follow the list. The two PriceEngine methods fill a
 * caller-supplied engine: PriceEngineSet loads base prices from a stock card using this order's
 * price settings, and PriceEngineSetOutputMode sets unit, VAT and currency output for one document
 * item. FindItem and UpdateItemAmountVerify serve quantity verification, and most public methods
 * report failure through a returned ZalvonoException whose Result flag is false.
 */
using Solletia.Basic.Exceptions;
using Solletia.OBERON.Shared;
using Solletia.OBERON.Shared.Common.Currency;
using Solletia.OBERON.Shared.Common.Document;
using Solletia.OBERON.Shared.Common.Units;
using Solletia.OBERON.Stock.StockCards;
using Solletia.OBERON.Stock.StockDocumentItems;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using static Solletia.OBERON.Stock.OrderReceived.OrderReceived;
using static Solletia.OBERON.Stock.StockCards.StockCard;

namespace Solletia.OBERON.Stock.OrderReceived
{

    public class OrderReceived : IDisposable
    {
        /// <summary>
        /// Set by Dispose(bool) on its first run; later Dispose calls see it and return at once.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Shared application context set once in the constructor; it supplies the configuration
        /// for PriceValues and PriceSettings, the currency list read by ForeignCurrency_Object and
        /// the unit list used by PriceEngineSetOutputMode.
        /// </summary>
        ObjectsOBERON ObjectsOBERON;

        public OrderReceived(ObjectsOBERON u_ObjectsOBERON)
        {
            try
            {
                // RecordGUID has no initializer, so it is null on every new instance and each
                // constructed order gets a fresh GUID string; callers may overwrite it afterwards.
                if (string.IsNullOrWhiteSpace(this.RecordGUID))
                {
                    this.RecordGUID = Guid.NewGuid().ToString();
                }

                this.ObjectsOBERON = u_ObjectsOBERON;

                // The sub-objects are created here in this order, and the catch only prints. If
                // u_ObjectsOBERON is null, for example, reading _AppConfiguration throws at
                // PriceValues, leaving PriceValues, Document_BusinessPartner and DocumentShipping
                // null while Items and PriceSettings exist.
                this.Items = new List<OrderReceivedItem>();
                this.PriceSettings = new DocumentPriceSettings();
                this.PriceValues = new DocumentPriceValues(ObjectsOBERON._AppConfiguration);
                this.Document_BusinessPartner = new DocumentBusinessPartner();
                this.DocumentShipping = new DocumentShipping();

                // The evidence date defaults to the local time at construction.
                this.DateTimeEvidence = DateTime.Now;
            }
            catch (Exception ex) { Console.WriteLine(ex.Message); }
        }

        #region Objekty

        public List<OrderReceivedItem> Items { get; set; }
        public DocumentPriceSettings PriceSettings { get; set; }
        public DocumentPriceValues PriceValues { get; set; }
        public DocumentBusinessPartner Document_BusinessPartner { get; set; }
        public DocumentShipping DocumentShipping { get; set; }

        #endregion

        public long IDNum { get; set; }
        public string RecordGUID { get; set; }

        private DateTime prp_DateTimeEvidence;
        public DateTime DateTimeEvidence
        {
            get { return prp_DateTimeEvidence; }
            set { prp_DateTimeEvidence = value; }
        }

        private DateTime prp_DateDelivery;
        public DateTime DateDelivery
        {
            get { return prp_DateDelivery; }
            set { prp_DateDelivery = value; }
        }

        private DateTime prp_DateReservation;
        public DateTime DateReservation
        {
            get { return prp_DateReservation; }
            set { prp_DateReservation = value; }
        }

        public string OrderState { get; set; }

        /// <summary>
        /// Stored as a byte; the foreign-currency variants are numbered as the base value plus 10,
        /// so Order 1 pairs with Order_FC 11 and Offer 2 pairs with Offer_FC 12.
        /// </summary>
        public enum enm_Order_DocumentType : byte
        {
            [Description("Objednávka")]
            Order = 1,
            [Description("Objednávka v CM")]
            Order_FC = 11,

            [Description("Ponuka")]
            Offer = 2,
            [Description("Ponuka v CM")]
            Offer_FC = 12,
        }

        public enm_Order_DocumentType DocumentType { get; set; }


        #region Reference

        /// <summary>
        /// Vráti referenciu na objekt cudzej meny v aktuálnom zázname
        /// </summary>
        public cls_ForeignCurrencyInfo ForeignCurrency_Object
        {
            // Compares PriceValues.FC_Code with each currency Code after ToLower, so "eur" matches
            // "EUR", and returns the first match. With no match it falls back to the first list
            // entry, or null for an empty list. A null Currency_List makes the loop run over
            // nothing but makes FirstOrDefault throw. A null FC_Code with a non-empty list also
            // throws. In both cases the catch prints the message and the getter returns null.
            get
            {
                try
                {
                    foreach (cls_ForeignCurrencyInfo item in ObjectsOBERON.Currency_List ?? Enumerable.Empty<cls_ForeignCurrencyInfo>())
                    {
                        if (this.PriceValues.FC_Code.ToLower() == item.Code.ToLower())
                            return item;
                    }

                    return ObjectsOBERON.Currency_List.FirstOrDefault();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }

                return null;
            }
        }

        #endregion Reference

        [Obsolete]
        public string StockName { get; set; }
        public string Notice { get; set; }
        public string Number { get; set; }
        public string NumberExternal { get; set; }
        public string PersonRegistered { get; set; }

        public string Branch_Name { get; set; }
        public string UserLastUpdate { get; set; }
        public string UserAdd { get; set; }

        /// <summary>
        /// Prepares the caller's engine for one stock card. It refreshes PriceSettings, reads
        /// outgoing document prices from the card at the card's VAT rate and the settings' price
        /// level and markup, clears the engine, applies document-level price level, discount,
        /// markup and without-VAT settings, and then loads the base price as a received-order
        /// movement. Null engine or card returns a failure before anything is changed.
        /// </summary>
        public ZalvonoException PriceEngineSet(ref PriceEngine urf_PriceEngine, StockCard u_StockCard, decimal u_Amount = 1)
        {
            ZalvonoException myEx = ZalvonoException.GetDefault();
            DocumentBasePrice myDocumentBasePrice = null;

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

                // Refreshed on every call before the stock card is queried, so the price level and
                // markup read just below reflect the current business partner and configuration.
                this.PriceSettings.SetPriceSettings(
                    this.ObjectsOBERON._AppConfiguration,
                    this.Document_BusinessPartner,
                    null);

                // This read must follow SetPriceSettings because it consumes PriceLevel_Type and
                // Markup from the refreshed settings.
                myDocumentBasePrice = u_StockCard.Prices_DocumentOutcomingGet(
                    u_StockCard.StockCardPriceInfo.VATRate,
                    this.PriceSettings.PriceLevel_Type,
                    this.PriceSettings.Markup);

                urf_PriceEngine.PricesClear();

                urf_PriceEngine.SetDocumentSettings(
                        Convert.ToByte(this.PriceSettings.PriceLevel_Type),
                        this.PriceSettings.Discount,
                        this.PriceSettings.Markup,
                        this.PriceSettings.ItemWithoutVAT);

                myDocumentBasePrice.ToPriceEngine(
                    ref urf_PriceEngine,
                    true,
                    Shared.Stock.MovementDocument_Type.enm_MovementTypes.ReceivedOrder);

                // Result becomes true only after every step has run. Any exception is turned into
                // a failed result carrying its message instead of propagating.
                myEx.Result = true;

                return myEx;
            }
            catch (Exception ex)
            {
                myEx = ZalvonoException.Get(string.Format("Chyba pri tvorbe PriceEngine. {0}", ex.Message));
                return myEx;
            }
            finally
            {
                if (myDocumentBasePrice != null) myDocumentBasePrice = null;
            }
        }

        /// <summary>
        /// Sets how the engine outputs prices for one document item. It chooses a unit description
        /// and, for foreign-currency items, builds currency info, then passes the item's VAT input
        /// mode, VAT rate, unit, currency, exchange rate and unit amount to SetOutputMode. The
        /// engine's own result object is returned, and a failure there ends the method early.
        /// </summary>
        public ZalvonoException PriceEngineSetOutputMode(ref PriceEngine urf_PriceEngine,
                                                             DocumentItem u_DocumentItem)
        {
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

                DocumentItemUnitInfo myDocumentItemUnitInfo = null;

                // An item in an alternative unit passes a clone of its UnitOther. Otherwise the
                // item's base unit name is looked up in the application unit list through
                // z_ConvertUnitTo_DocumentItemUnitInfo.
                if (u_DocumentItem.IsUnitOther)
                    myDocumentItemUnitInfo = u_DocumentItem.UnitOther.Clone();
                else
                {
                    this.z_ConvertUnitTo_DocumentItemUnitInfo(u_DocumentItem.Unit,
                                                              this.ObjectsOBERON.Unit_List,
                                                              ref myDocumentItemUnitInfo);

                    // Covers a null unit list, where the helper leaves the info null, and a name
                    // not found, where Name stays unset. The thrown message is caught and printed
                    // at once, and a fallback unit named after the item itself is used so the call
                    // still reaches SetOutputMode.
                    if (myDocumentItemUnitInfo == null || string.IsNullOrWhiteSpace(myDocumentItemUnitInfo.Name))
                    {
                        try { ZalvonoException.Throw("Pred nastavením ceny je potrebné nastaviť MJ."); } catch (Exception ex) { Console.WriteLine(ex.Message); }
                        myDocumentItemUnitInfo = new DocumentItemUnitInfo() { Name = u_DocumentItem.Name };
                    }
                }

                cls_ForeignCurrencyInfo myCurrencyInfo = null;

                // Currency info is built from the item's own FC fields, not from Currency_List.
                // Non-foreign items pass null currency info to the engine.
                if (u_DocumentItem.IsForeignCurrency)
                {
                    myCurrencyInfo = new cls_ForeignCurrencyInfo();

                    myCurrencyInfo.Name = u_DocumentItem.FC_CurrencyCode;
                    myCurrencyInfo.Code = u_DocumentItem.FC_CurrencyCode;
                    myCurrencyInfo.Amount = u_DocumentItem.FC_ExchangeAmount;
                    myCurrencyInfo.InverseExchangeRate = u_DocumentItem.FC_IsInverseExchangeRate;

                    // A decimal-place value of -1 is replaced by 2 rounding places. Any other
                    // value, for example 3, is used as it is.
                    if (u_DocumentItem._DecimalPlace_Price_VAT_FC == -1) myCurrencyInfo.Rounding_DecimalPlace = 2;
                    else myCurrencyInfo.Rounding_DecimalPlace = u_DocumentItem._DecimalPlace_Price_VAT_FC;

                    myCurrencyInfo.Code = u_DocumentItem.FC_CurrencyCode;
                }

                myEx = urf_PriceEngine.SetOutputMode(
                         u_DocumentItem._Price_UserInput_VATMode,
                         u_DocumentItem.VAT_Rate,
                         myDocumentItemUnitInfo,
                         myCurrencyInfo,
                         u_DocumentItem.FC_ExchangeRate,
                         u_DocumentItem.Amount_Unit);

                if (!myEx.Result)
                {
                    return myEx;
                }
            }
            catch (Exception ex)
            {
                // Unlike the other failure paths, the catch does not return here; it falls through
                // to the shared return below.
                myEx = ZalvonoException.Get("SetPriceEngineOutputMode error:  " + ex.Message);
            }

            return myEx;
        }

        /// <summary>
        /// Runs the work on a thread-pool task and awaits it. A line with zero unit amount is
        /// rejected first. A line whose ItemValues.RecordGUID already exists replaces that entry in
        /// place. Otherwise the line is merged into a matching unsent line, or appended when none
        /// matches, and totals are recalculated on all three paths.
        /// </summary>
        public async Task<ZalvonoException> AddItem_Async(OrderReceivedItem u_OrderReceivedItem)
        {
            ZalvonoException myEx = ZalvonoException.GetDefault();

            myEx = await Task.Run(delegate
            {
                ZalvonoException myEx = ZalvonoException.GetDefault();

                try
                {
                    myEx = u_OrderReceivedItem.Validation_NonZeroAmount();
                    if (!myEx.Result) return myEx;

                    // With no match FirstOrDefault yields null, and IndexOf(null) gives -1 unless
                    // the list itself holds a null entry.
                    int myIndex = this.Items.IndexOf(this.Items.Where(OrderReceivedItem => OrderReceivedItem.ItemValues.RecordGUID == u_OrderReceivedItem.ItemValues.RecordGUID).FirstOrDefault());

                    if (myIndex >= 0)
                    {
                        this.Items[myIndex] = u_OrderReceivedItem;
                    }
                    else
                    {
                        // A line matches only if it is NotSent and has the same name, number,
                        // unit, alternative unit name, variant and unit-with-VAT price rounded to
                        // 2 places, so 1.234 and 1.23 match. With existing 3 pieces verified 1 and
                        // an incoming 2 pieces verified 0, the existing line becomes 5 pieces
                        // verified 1, and the incoming object is not stored.
                        int myIndex_UpdateAmount = this.Items.IndexOf(this.Items.Where(OrderReceivedItem => OrderReceivedItem.ItemValues.Name == u_OrderReceivedItem.ItemValues.Name &&
                                                                                                                OrderReceivedItem.ItemValues.Number == u_OrderReceivedItem.ItemValues.Number &&
                                                                                                                Math.Round(OrderReceivedItem.ItemValues.Price_WithVAT_Unit, 2) == Math.Round(u_OrderReceivedItem.ItemValues.Price_WithVAT_Unit, 2) &&
                                                                                                                OrderReceivedItem.ItemValues.Unit == u_OrderReceivedItem.ItemValues.Unit &&
                                                                                                                OrderReceivedItem.ItemValues.UnitOther.Name == u_OrderReceivedItem.ItemValues.UnitOther.Name &&
                                                                                                                OrderReceivedItem.ItemValues.VariantName == u_OrderReceivedItem.ItemValues.VariantName &&
                                                                                                                OrderReceivedItem.SynchroState == OrderReceivedItem.enm_SynchroState.NotSent).FirstOrDefault());


                        if (myIndex_UpdateAmount >= 0)
                        {
                            //+++ navysenie mnozstv na existujucej polozke 
                            bool tmpAutocalculate = this.Items[myIndex_UpdateAmount].ItemValues._AutoCalculate;
                            // _AutoCalculate is forced to true only for the amount change and then
                            // restored to its previous value.
                            this.Items[myIndex_UpdateAmount].ItemValues._AutoCalculate = true;
                            this.Items[myIndex_UpdateAmount].ItemValues.Amount_Unit += u_OrderReceivedItem.ItemValues.Amount_Unit;
                            this.Items[myIndex_UpdateAmount].AmountVerified += u_OrderReceivedItem.AmountVerified;
                            this.Items[myIndex_UpdateAmount].ItemValues._AutoCalculate = tmpAutocalculate;
                        }
                        else
                        {
                            this.Items.Add(u_OrderReceivedItem);
                        }
                    }

                    // Reached after a replace, merge or append. A zero-amount line returned
                    // earlier and leaves totals untouched.
                    this.Recalculate_ItemValues();

                    myEx.Result = true;

                    return myEx;
                }
                catch (Exception ex)
                {
                    myEx = ZalvonoException.Get(string.Format("Chyba pri pridaní položky do výdajky. {0}", ex.Message));
                    return myEx;
                }
            });

            return myEx;
        }

        /// <summary>
        /// Removal goes by reference, because List.Remove uses Equals, which OrderReceivedItem does
        /// not override. A clone with equal values is therefore not removed. An item not in the
        /// list still triggers a recalculation and returns success.
        /// </summary>
        public ZalvonoException DeleteItem(OrderReceivedItem u_Item)
        {
            ZalvonoException myEx = ZalvonoException.GetDefault();

            try
            {
                if (u_Item == null)
                {
                    return ZalvonoException.Get(string.Format("Chyba pri vymazaní položky z prijatej objednávky. Objekt položky je prázdny."));
                }

                this.Items.Remove(u_Item);

                this.Recalculate_ItemValues();

                myEx.Result = true;
            }
            catch (Exception ex)
            {
                return ZalvonoException.Get(string.Format("Chyba pri vymazaní položky z objednávky prijatej. {0}", ex.Message));
            }

            return myEx;
        }

        /// <summary>
        /// Removes only the first line whose RecordGUID matches. The break right after Remove ends
        /// the foreach before the changed list is enumerated again. An unknown GUID still triggers
        /// a recalculation and returns success.
        /// </summary>
        public ZalvonoException DeleteItem(string u_ItemGUID)
        {
            ZalvonoException myEx = ZalvonoException.GetDefault();

            try
            {
                if (string.IsNullOrEmpty(u_ItemGUID))
                {
                    return ZalvonoException.Get(string.Format("Chyba pri vymazaní položky z prijatej objednávky. GUID položky je prázdny."));
                }

                foreach (OrderReceivedItem orderReceivedItem in this.Items ?? Enumerable.Empty<OrderReceivedItem>())
                {
                    if (orderReceivedItem.ItemValues.RecordGUID == u_ItemGUID)
                    {
                        this.Items.Remove(orderReceivedItem);
                        break;
                    }
                }

                this.Recalculate_ItemValues();

                myEx.Result = true;
            }
            catch (Exception ex)
            {
                return ZalvonoException.Get(string.Format("Chyba pri vymazaní položky z prijatej objednávky. {0}", ex.Message));
            }

            return myEx;
        }

        /// <summary>
        /// Builds a new list of each line's DocumentItem and passes it to PriceValues.Set_Items. An
        /// exception before that call, such as a null Items list, leaves PriceValues untouched and
        /// is only printed.
        /// </summary>
        public void Recalculate_ItemValues()
        {
            try
            {
                List<DocumentItem> myItems = new List<DocumentItem>();

                foreach (OrderReceivedItem item in this.Items)
                {
                    myItems.Add(item.ItemValues);
                }

                this.PriceValues.Set_Items(myItems);
            }
            catch (Exception ex) { Console.WriteLine(ex.Message); }
        }

        /// <summary>
        /// Sets the unit amount of the line with this GUID through Amount_SET in the given unit.
        /// This method does not call Recalculate_ItemValues itself. An unknown GUID returns a
        /// failure with code 1.
        /// </summary>
        public ZalvonoException UpdateItemAmount(string RecordGUID, string Unit, decimal Amount)
        {
            ZalvonoException myEx = ZalvonoException.GetDefault();

            try
            {
                int myIndex = this.Items.IndexOf(this.Items.Where(OrderReceivedItem => OrderReceivedItem.ItemValues.RecordGUID == RecordGUID).FirstOrDefault());
                if (myIndex == -1)
                {
                    myEx = ZalvonoException.Get("Chyba pri nastavení množstva položke prijatej objednávky.", 1);
                    return myEx;
                }

                this.Items[myIndex].ItemValues.Amount_SET(Amount, Unit, true);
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
        /// Finds the line by GUID and delegates to AmountVerifySet, which converts the amount from
        /// UnitName and either replaces AmountVerified or, with u_Increment, adds to it. A missing
        /// GUID returns a failure with code 1.
        /// </summary>
        public ZalvonoException UpdateItemAmountVerify(string RecordGUID, decimal AmountVerified, string UnitName, bool u_Increment = false)
        {
            ZalvonoException myEx = ZalvonoException.GetDefault();
            try
            {
                int myIndex = this.Items.IndexOf(this.Items.Where(OrderReceivedItem => OrderReceivedItem.ItemValues.RecordGUID == RecordGUID).FirstOrDefault());
                if (myIndex == -1)
                {
                    myEx = ZalvonoException.Get("Chyba pri nastavení množstva pre overenie na položke prijatej objednávky. Položka sa nenašla v zozname existujúcih záznamov.", 1);
                    return myEx;
                }

                myEx = this.Items[myIndex].AmountVerifySet(AmountVerified, UnitName, u_Increment);
                if (!myEx.Result) return myEx;


                myEx.Result = true;
            }
            catch (Exception ex)
            {
                myEx = ZalvonoException.Get("Chyba pri nastavení množstva pre overenie na položke prijatej objednávky. " + ex.Message, 1);
                return myEx;
            }

            return myEx;
        }

        /// <summary>
        /// Searches only lines whose SynchroState is not NotSent. Each line is tested by
        /// Features.FindStockDocumentItem with the search value and method, and each match is
        /// wrapped in a new StockDocumentItem holding the same StockCard and ItemValues references.
        /// The out list is created before the try, so callers receive a list even on failure.
        /// </summary>
        public ZalvonoException FindItem(string u_Value,
                                     StockCard.enm_FindMethod u_FindMethod,
                                     out List<StockDocumentItem> out_StockDocumentItemList)
        {
            ZalvonoException myEx = ZalvonoException.GetDefault();
            out_StockDocumentItemList = new List<Stock.StockDocumentItems.StockDocumentItem>();

            try
            {
                foreach (OrderReceivedItem orderReceivedItem in this.Items ?? Enumerable.Empty<OrderReceivedItem>())
                {

                    if (orderReceivedItem.SynchroState == OrderReceivedItem.enm_SynchroState.NotSent) continue;

                    StockDocumentItem myItem = new StockDocumentItem();

                    myEx = Stock.StockDocumentItems.Features.FindStockDocumentItem(
                                            u_Value,
                                            u_FindMethod,
                                            orderReceivedItem.StockCard,
                                            orderReceivedItem.ItemValues);

                    // A non-matching line leaves myEx failed. The overall result is decided
                    // afterwards by the count of matches, not by the last test.
                    if (!myEx.Result) continue;


                    myItem.StockCard = orderReceivedItem.StockCard;
                    myItem.ItemValues = orderReceivedItem.ItemValues;

                    out_StockDocumentItemList.Add(myItem);
                }

                if (out_StockDocumentItemList.Count == 0)
                {
                    // Error code 9170 marks "no line found for this value" and is distinct from
                    // the code-less exception result below.
                    return myEx = ZalvonoException.Get("Režim overenia množstva: skladová položka sa podľa hodnoty '" + u_Value + "' v objednávke nenašla.", 9170);
                }
                else
                {
                    myEx.Result = true;
                }
            }
            catch (Exception ex)
            {
                myEx = ZalvonoException.Get(string.Format("Režim overenia množstva: chyba pri hľadaní položky. OrderReceived - FindItem {0}", ex.Message));
                return myEx;
            }

            return myEx;
        }

        /// <summary>
        /// Looks the unit name up ignoring case. On a match it copies the name and
        /// OnlyIntegerAmount and sets both coefficients to 0. A null list returns before the info
        /// is created, so the ref stays null. A missing name leaves a new info whose Name was not
        /// set here. Exceptions, such as a null u_UnitName with a non-empty list, are printed.
        /// </summary>
        private void z_ConvertUnitTo_DocumentItemUnitInfo(
                                  string u_UnitName,
                                  List<Unit> u_UnitList,
                                  ref DocumentItemUnitInfo urf_DocumentItemUnitInfo)
        {
            try
            {
                if (u_UnitList == null) return;
                if (urf_DocumentItemUnitInfo == null) urf_DocumentItemUnitInfo = new DocumentItemUnitInfo();

                foreach (Unit unit in u_UnitList ?? Enumerable.Empty<Unit>())
                {
                    if (unit.Name.ToLower() == u_UnitName.ToLower())
                    {
                        urf_DocumentItemUnitInfo.Name = unit.Name;
                        urf_DocumentItemUnitInfo.Coeficient = 0;
                        urf_DocumentItemUnitInfo.PriceCoeficient = 0;
                        urf_DocumentItemUnitInfo.OnlyIntegerAmount = unit.OnlyIntegerAmount;
                        break;
                    }
                }
            }
            catch (Exception ex) { Console.WriteLine(ex.ToString()); }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag makes every call after the first return immediately.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
                return;
            if (disposing) { }
            this.disposed = true;
        }
    }
}
