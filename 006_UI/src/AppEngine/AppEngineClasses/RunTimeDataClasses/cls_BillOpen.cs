/*
 * Holds one open bill for the cash-register UI, and converts it to and from the web-service bill
 * type. FromWsBillOpen fills the inherited fields and rebuilds the item collection from a service
 * object, and ToWsBillOpen copies them back before sending. CalculatePrices sums the items into
 * TotalPrice and TotalPriceSplit, then raises change notifications so the bound Show_ properties
 * re-evaluate. An item with IDNum 0 counts as not yet sent; the send, register and reordering
 * logic all depend on that. Most members catch their own exceptions and either log through
 * AppEngine.TrackError or return an empty or default value.
 */
using Solletia.Basic;
using Solletia.Basic.Exceptions;
using GARVETRA.Resources.Language;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Drawing;
using Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen;


namespace GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses
{
    /// <summary>
    /// The inherited base fields carry the bill data. This subclass adds the item collection, the
    /// split total, the registration result and the pick-up flag. Clone copies all four, but
    /// ToWsBillOpen sends only the items.
    /// </summary>
    public sealed class cls_BillOpen : BillOpen
    {

        #region Constants
        /// <summary>
        /// Prefix for TrackError messages from the constructor, the conversions,
        /// SetBillOpenDefinition, SetAddress, CalculatePrices and RefreshUI; the count and search
        /// methods use the literal "BillOpen - " instead.
        /// </summary>
        private const string CONST_ClassName = "BillOpen";
        #endregion

        #region PrivateVariables
        /// <summary>
        /// Set once in the constructor and reused for configuration, runtime data and error logging
        /// throughout the class.
        /// </summary>
        private AppEngine prp_AppEngine = null;
        /// <summary>
        /// Becomes null when FromWsBillOpen receives a service bill without items. The Get methods,
        /// CalculatePrices, TestMoveItem, Clone and ToWsBillOpen test for null before using it.
        /// </summary>
        private ObservableCollection<cls_BillOpenItem> prp_Items = null;
        /// <summary>
        /// Sum of the split portions of all items; only CalculatePrices recomputes it from the
        /// items.
        /// </summary>
        private decimal prp_TotalPriceSplit = 0M;
        /// <summary>
        /// Stays null until a registration result is assigned, and IsRegistered treats null as not
        /// registered.
        /// </summary>
        private ZalvonoException prp_IsRegisteredResult = null;
        /// <summary>
        /// Only stored and notified here; Clone carries it over, but neither conversion method
        /// reads or writes it.
        /// </summary>
        private bool prp_Delivery_IsPickUp = false;
        #endregion

        #region Constructors
        public cls_BillOpen(AppEngine u_AppEngine, bool u_NewBillOpen)
        {
            try
            {
                prp_AppEngine = u_AppEngine;
                prp_Items = new ObservableCollection<cls_BillOpenItem>();
                // Only a bill created fresh gets a creation time and an external identifier; Clone
                // passes false so the copied values are not overwritten.
                if (u_NewBillOpen)
                {
                    base.DateTime = DateTime.Now;
                    // In any mode other than MobileWaiter, the device phone number becomes
                    // ExternalGUID, with the device identifier as the fallback when the number is
                    // null or empty.
                    if (AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode != AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.MobileWaiter)
                    {
                        base.ExternalGUID = AppEngine.ThisDevice.PhoneNumber;
                        if (string.IsNullOrEmpty(base.ExternalGUID))
                        {
                            base.ExternalGUID = AppEngine.ThisDevice.DeviceIdentifier;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure is logged and the instance still exists, holding whatever fields were
                // assigned before the exception.
                AppEngine.TrackError(ex, TraceEventType.Error, 1, string.Format("{0} - Constructor error: {1}.", CONST_ClassName, ex.Message), true, null);
            }
        }
        #endregion

        #region PublicProperties
        public AppEngine AppEngine
        {
            get
            {
                return prp_AppEngine;
            }
        }

        public ObservableCollection<cls_BillOpenItem> Items
        {
            get
            {
                try
                {
                    return prp_Items;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    return null;
                }
            }
        }

        public decimal TotalPriceSplit
        {
            get
            {
                return prp_TotalPriceSplit;
            }
            set
            {
                // Returning early on an equal value keeps CalculatePrices from raising
                // notifications when the split total has not changed.
                if (decimal.Equals(prp_TotalPriceSplit, value))
                {
                    return;
                }
                prp_TotalPriceSplit = value;
                // Notifies the formatted text as well as the raw value, because
                // Show_PriceTotalSplit_WithCurrency is derived from this property.
                OnPropertyChanged("Show_PriceTotalSplit_WithCurrency");
                OnPropertyChanged("TotalPriceSplit");
            }
        }

        public bool IsEmpty
        {
            get
            {
                // Emptiness depends on Name alone, so a bill that has items but no name still
                // counts as empty; ActiveBillAmountNotSend_Get relies on this check.
                return string.IsNullOrEmpty(base.Name);
            }
        }

        public bool IsRegistered
        {
            get
            {
                // A null result means no registration outcome has been stored yet.
                if (IsRegisteredResult == null)
                {
                    return false;
                }
                return IsRegisteredResult.Result;
            }
        }

        public ZalvonoException IsRegisteredResult
        {
            get
            {
                return prp_IsRegisteredResult;
            }
            set
            {
                // Equals(object, object) returns true for the same reference or for two nulls, so
                // assigning the same result again raises nothing.
                if (Equals(prp_IsRegisteredResult, value))
                {
                    return;
                }
                prp_IsRegisteredResult = value;
                // Show_ButtonRegister_Color reads IsRegistered, so its binding has to be refreshed
                // whenever the result changes.
                OnPropertyChanged("IsRegistered");
                OnPropertyChanged("Show_ButtonRegister_Color");
                OnPropertyChanged("IsRegisteredResult");
            }
        }

        public bool Delivery_IsPickUp
        {
            get
            {
                return prp_Delivery_IsPickUp;
            }
            set
            {
                if (prp_Delivery_IsPickUp == value)
                {
                    return;
                }
                prp_Delivery_IsPickUp = value;
                OnPropertyChanged("Delivery_IsPickUp");
            }
        }

        /// <summary>
        /// Builds the bill title from Name and SubBillName, with an optional DEMO prefix. For
        /// example, Name "Table 4" with SubBillName "2" gives "Table 4 - 2", and in demo mode "DEMO
        /// - Table 4 - 2".
        /// </summary>
        public string Show_Name
        {
            get
            {
                try
                {
                    // With no Name, the placeholder text depends only on the web-service mode; the
                    // demo prefix is not applied here.
                    if (string.IsNullOrEmpty(base.Name))
                    {
                        if (AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.MobileWaiter)
                        {
                            return AppResources.lbl_BillOpen_EmptyName_Waiter;
                        }
                        return AppResources.lbl_BillOpen_EmptyName_Customer;
                    }
                    if (string.IsNullOrEmpty(base.SubBillName))
                    {
                        // Any DemoMode value other than the enum's default adds the DEMO prefix.
                        if (AppEngine.AppConfigurationGARVETRA.UserSettings.DemoMode != default)
                        {
                            return string.Format("{0} - {1}", "DEMO", base.Name);
                        }
                        return base.Name;
                    }
                    if (AppEngine.AppConfigurationGARVETRA.UserSettings.DemoMode != default)
                    {
                        return string.Format("{0} - {1} - {2}", "DEMO", base.Name, base.SubBillName);
                    }
                    return string.Format("{0} - {1}", base.Name, base.SubBillName);
                }
                catch (Exception)
                {
                    // Any failure, such as configuration that is not reachable, yields an empty
                    // title instead of an exception in the binding.
                    return string.Empty;
                }
            }
        }

        public string Show_PriceTotal_WithCurrency
        {
            get
            {
                try
                {
                    // Rounds to two decimals first, so the format choice below depends on the
                    // rounded value; 999.996 becomes 1000.00 and takes the thousands branch.
                    decimal price = Math.Round(base.TotalPrice, 2);
                    // The custom format "0 000" has no decimal places and inserts a literal space,
                    // so 1234.56 shows as "1 235" while 999.5 shows as "999.50".
                    if (price >= 1000M)
                    {
                        return string.Format("{0} {1}", price.ToString("0 000"), Show_CurrencyCodeMark);
                    }
                    return string.Format("{0} {1}", price.ToString("0.00"), Show_CurrencyCodeMark);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    return string.Empty;
                }
            }
        }

        public string Show_PriceTotal_WithoutCurrency
        {
            get
            {
                try
                {
                    decimal price = Math.Round(base.TotalPrice, 2);
                    if (price >= 1000M)
                    {
                        return string.Format("{0}", price.ToString("0 000"));
                    }
                    return string.Format("{0}", price.ToString("0.00"));
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    return string.Empty;
                }
            }
        }

        public string Show_PriceTotal_WithTips_WithCurrency
        {
            get
            {
                try
                {
                    // Both tip amounts are added before rounding, so 10.004 + 1.003 + 0 gives
                    // 11.007, which is shown as "11.01".
                    decimal price = base.TotalPrice;
                    price += base.TipsService;
                    price += base.TipsPreparation;
                    price = Math.Round(price, 2);
                    if (price >= 1000M)
                    {
                        return string.Format("{0} {1}", price.ToString("0 000"), Show_CurrencyCodeMark);
                    }
                    return string.Format("{0} {1}", price.ToString("0.00"), Show_CurrencyCodeMark);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    return string.Empty;
                }
            }
        }

        public string Show_PriceTotalSplit_WithCurrency
        {
            get
            {
                try
                {
                    // Uses the same rounding and thousands rule as the total, but applied to the
                    // split total from CalculatePrices.
                    decimal price = Math.Round(TotalPriceSplit, 2);
                    if (price >= 1000M)
                    {
                        return string.Format("{0} {1}", price.ToString("0 000"), Show_CurrencyCodeMark);
                    }
                    return string.Format("{0} {1}", price.ToString("0.00"), Show_CurrencyCodeMark);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    return string.Empty;
                }
            }
        }

        public string Show_CurrencyCodeMark
        {
            get
            {
                // A null or whitespace currency mark turns into an empty string, so the formatted
                // prices end with a trailing space and no symbol.
                if (string.IsNullOrWhiteSpace(AppEngine.AppConfigurationGARVETRA.AppConfigurationBase.Common.CurrencyCodeMark))
                {
                    return string.Empty;
                }
                return AppEngine.AppConfigurationGARVETRA.AppConfigurationBase.Common.CurrencyCodeMark;
            }
        }

        public bool Show_Delete
        {
            get
            {
                // Deletion is offered only when the total is exactly zero, whatever items the
                // collection holds.
                return base.TotalPrice == 0M;
            }
        }

        public string Show_CountItemsNeedToSend
        {
            get
            {
                // Zero is shown as an empty string so that a badge bound to it shows nothing.
                int count = GetCountItemsNeedToSend();
                if (count == 0)
                {
                    return string.Empty;
                }
                return count.ToString();
            }
        }

        public string Show_GetCountItemsForSplit
        {
            get
            {
                int count = GetCountItemsForSplit();
                if (count == 0)
                {
                    return string.Empty;
                }
                return count.ToString();
            }
        }

        public Color Show_ButtonSend_Color
        {
            get
            {
                try
                {
                    // The dark grey (26, 26, 26) marks the button as having nothing to send; any
                    // unsent item makes it green.
                    if (GetCountItemsNeedToSend() == 0)
                    {
                        return Color.FromArgb(26, 26, 26);
                    }
                    return Color.Green;
                }
                catch (Exception)
                {
                    return Color.Green;
                }
            }
        }

        public Color Show_ButtonSendSplit_Color
        {
            get
            {
                try
                {
                    // Green as soon as any item has a nonzero AmountSplit.
                    if (GetCountItemsForSplit() == 0)
                    {
                        return Color.FromArgb(26, 26, 26);
                    }
                    return Color.Green;
                }
                catch (Exception)
                {
                    return Color.Green;
                }
            }
        }

        public Color Show_ButtonRegister_Color
        {
            get
            {
                try
                {
                    // The button is green only when the bill is not registered, has at least one
                    // item, and has no unsent items; every other case gives dark grey.
                    if (IsRegistered)
                    {
                        return Color.FromArgb(26, 26, 26);
                    }
                    if (Items.Count == 0)
                    {
                        return Color.FromArgb(26, 26, 26);
                    }
                    if (GetCountItemsNeedToSend() != 0)
                    {
                        return Color.FromArgb(26, 26, 26);
                    }
                    return Color.Green;
                }
                catch (Exception)
                {
                    // Any exception here, including a null Items collection, leaves the register
                    // button green.
                    return Color.Green;
                }
            }
        }

        public TimeSpan LifeTime
        {
            get
            {
                // Starts from a zero TimeSpan so that a failed subtraction returns zero duration.
                TimeSpan lifeTime = default(TimeSpan);
                try
                {
                    // Time elapsed since the bill's DateTime on the local clock; a bill read from
                    // the service uses the converted service timestamp.
                    lifeTime = System.DateTime.Now - base.DateTime;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                return lifeTime;
            }
        }
        #endregion

        #region PublicMethods
        /// <summary>
        /// Overwrites the inherited fields from the service object and rebuilds Items from its item
        /// array. TotalPrice is taken as sent and is not recalculated, so callers that need UI
        /// refresh or a split total must call CalculatePrices afterwards.
        /// </summary>
        public void FromWsBillOpen(OBERONCashRegisterService.BillOpen u_ws_BillOpen)
        {
            try
            {
                base.IDNum = u_ws_BillOpen.IDNum;
                base.IDNumBillOpenDefinition = u_ws_BillOpen.IDNumBillOpenDefinition;
                base.ExternalGUID = u_ws_BillOpen.ExternalGUID;
                try
                {
                    // A cast that fails falls back to Standard, and the check below also maps the
                    // enum's default value to Standard.
                    base.BillOpenType = (enm_BillOpenType)u_ws_BillOpen.BillOpenType;
                }
                catch (Exception)
                {
                    base.BillOpenType = BillOpen.enm_BillOpenType.Standard;
                }
                if (base.BillOpenType == default)
                {
                    base.BillOpenType = BillOpen.enm_BillOpenType.Standard;
                }
                base.Number = u_ws_BillOpen.Number;
                base.Name = u_ws_BillOpen.Name;
                base.Notice = u_ws_BillOpen.Notice;
                base.TotalPrice = u_ws_BillOpen.TotalPrice;
                base.TipsService = u_ws_BillOpen.TipsService;
                base.TipsPreparation = u_ws_BillOpen.TipsPreparation;
                // All three timestamps go through the same SOAP conversion with the same flag, so
                // they share one time basis.
                base.DateTime = DateAndTime.Convert_DateTime_FromSOAP(u_ws_BillOpen.DateTime, false);
                base.DateTime_Delivery = DateAndTime.Convert_DateTime_FromSOAP(u_ws_BillOpen.DateTime_Delivery, false);
                base.DateTime_LastUpdate = DateAndTime.Convert_DateTime_FromSOAP(u_ws_BillOpen.DateTime_LastUpdate, false);
                base.BusinessPartner_IDNum = u_ws_BillOpen.BusinessPartner_IDNum;
                base.BusinessPartner_Branch = u_ws_BillOpen.BusinessPartner_Branch;
                base.BusinessPartner_City = u_ws_BillOpen.BusinessPartner_City;
                base.BusinessPartner_Country = u_ws_BillOpen.BusinessPartner_Country;
                base.BusinessPartner_IN = u_ws_BillOpen.BusinessPartner_IN;
                base.BusinessPartner_Name = u_ws_BillOpen.BusinessPartner_Name;
                base.BusinessPartner_PostalCode = u_ws_BillOpen.BusinessPartner_PostalCode;
                base.BusinessPartner_Street = u_ws_BillOpen.BusinessPartner_Street;
                base.BusinessPartner_TAX = u_ws_BillOpen.BusinessPartner_TAX;
                base.BusinessPartner_VAT = u_ws_BillOpen.BusinessPartner_VAT;
                base.BusinessPartner_Phone = u_ws_BillOpen.BusinessPartner_Phone;
                base.IsNewBillOpen = u_ws_BillOpen.IsNewBillOpen;
                base.IsUserCallService = u_ws_BillOpen.IsUserCallService;
                // If this cast fails, IsUserRequiredPayment keeps its previous value instead of
                // being reset.
                try
                {
                    base.IsUserRequiredPayment = (enm_IsUserRequiredPayment)u_ws_BillOpen.IsUserRequiredPayment;
                }
                catch (Exception)
                {
                }
                base.SalesPoint = u_ws_BillOpen.SalesPoint;
                base.SubBillName = u_ws_BillOpen.SubBillName;
                base.UserAdd = u_ws_BillOpen.UserAdd;
                base.PriceMaking_Discount = u_ws_BillOpen.PriceMaking_Discount;
                base.PriceMaking_PriceLevel = u_ws_BillOpen.PriceMaking_PriceLevel;
                try
                {
                    base.DeviceTrustFlag = (enm_DeviceTrustFlag)u_ws_BillOpen.DeviceTrustFlag;
                }
                catch (Exception)
                {
                    // A failed cast resets the trust flag to the enum default rather than keeping
                    // the old value.
                    base.DeviceTrustFlag = default;
                }
                try
                {
                    base.PaymentInfo_TransactionState = (enm_PaymentInfo_TransactionState)u_ws_BillOpen.PaymentInfo_TransactionState;
                }
                catch (Exception)
                {
                    base.PaymentInfo_TransactionState = default;
                }
                base.PaymentInfo_TransactionID = u_ws_BillOpen.PaymentInfo_TransactionID;
                base.PaymentInfo_Text = u_ws_BillOpen.PaymentInfo_Text;
                // A null item array from the service leaves the bill with no collection at all,
                // not an empty one.
                if (u_ws_BillOpen.Items == null)
                {
                    prp_Items = null;
                }
                else
                {
                    // An existing collection is cleared and refilled instead of replaced, so UI
                    // bound to the same ObservableCollection instance sees the change.
                    if (Items == null)
                    {
                        prp_Items = new ObservableCollection<cls_BillOpenItem>();
                    }
                    else
                    {
                        prp_Items.Clear();
                    }
                    // Items keep the service order; TestMoveItem and GetBillOpenItemNotSend depend
                    // on that order.
                    foreach (OBERONCashRegisterService.BillOpenItem wsItem in u_ws_BillOpen.Items)
                    {
                        cls_BillOpenItem item = new cls_BillOpenItem(AppEngine);
                        item.FromWsItem(wsItem);
                        prp_Items.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure part-way through leaves the fields assigned so far and any items added
                // so far in place.
                AppEngine.TrackError(ex, TraceEventType.Error, 1, string.Format("{0} - From ConvertData error: {1}.", CONST_ClassName, ex.Message), true, null);
            }
        }

        /// <summary>
        /// Copies the bill and its items into the caller's service object and returns a result
        /// whose Result is true only if every step ran. Tips, sales point, trust flag and payment
        /// info are not written, so the target keeps its own values for those fields.
        /// </summary>
        public ZalvonoException ToWsBillOpen(ref OBERONCashRegisterService.BillOpen urf_ws_BillOpen)
        {
            // GetDefault is taken as a not-successful result; it is set to true only after the
            // last copy step succeeds.
            ZalvonoException result = ZalvonoException.GetDefault();
            try
            {
                urf_ws_BillOpen.IDNum = base.IDNum;
                urf_ws_BillOpen.IDNumBillOpenDefinition = base.IDNumBillOpenDefinition;
                urf_ws_BillOpen.ExternalGUID = base.ExternalGUID;
                try
                {
                    // If the enum cast fails, the target's BillOpenType is left unchanged.
                    urf_ws_BillOpen.BillOpenType = (OBERONCashRegisterService.BillOpen.enm_BillOpenType)base.BillOpenType;
                }
                catch (Exception)
                {
                }
                urf_ws_BillOpen.Number = base.Number;
                urf_ws_BillOpen.Name = base.Name;
                urf_ws_BillOpen.SubBillName = base.SubBillName;
                urf_ws_BillOpen.TotalPrice = base.TotalPrice;
                urf_ws_BillOpen.Notice = base.Notice;
                urf_ws_BillOpen.DateTime = DateAndTime.Convert_DateTime_ToSOAP(base.DateTime);
                urf_ws_BillOpen.DateTime_LastUpdate = DateAndTime.Convert_DateTime_ToSOAP(base.DateTime_LastUpdate);
                urf_ws_BillOpen.DateTime_Delivery = DateAndTime.Convert_DateTime_ToSOAP(base.DateTime_Delivery);
                urf_ws_BillOpen.BusinessPartner_IDNum = base.BusinessPartner_IDNum;
                urf_ws_BillOpen.BusinessPartner_Branch = base.BusinessPartner_Branch;
                urf_ws_BillOpen.BusinessPartner_City = base.BusinessPartner_City;
                urf_ws_BillOpen.BusinessPartner_Country = base.BusinessPartner_Country;
                urf_ws_BillOpen.BusinessPartner_IN = base.BusinessPartner_IN;
                urf_ws_BillOpen.BusinessPartner_Name = base.BusinessPartner_Name;
                urf_ws_BillOpen.BusinessPartner_PostalCode = base.BusinessPartner_PostalCode;
                urf_ws_BillOpen.BusinessPartner_Street = base.BusinessPartner_Street;
                urf_ws_BillOpen.BusinessPartner_TAX = base.BusinessPartner_TAX;
                urf_ws_BillOpen.BusinessPartner_VAT = base.BusinessPartner_VAT;
                urf_ws_BillOpen.BusinessPartner_Phone = base.BusinessPartner_Phone;
                urf_ws_BillOpen.IsNewBillOpen = base.IsNewBillOpen;
                urf_ws_BillOpen.IsUserCallService = base.IsUserCallService;
                try
                {
                    urf_ws_BillOpen.IsUserRequiredPayment = (OBERONCashRegisterService.BillOpen.enm_IsUserRequiredPayment)base.IsUserRequiredPayment;
                }
                catch (Exception)
                {
                    urf_ws_BillOpen.IsUserRequiredPayment = default;
                }
                urf_ws_BillOpen.UserAdd = base.UserAdd;
                urf_ws_BillOpen.PriceMaking_Discount = base.PriceMaking_Discount;
                urf_ws_BillOpen.PriceMaking_PriceLevel = base.PriceMaking_PriceLevel;
                // Cleared first, so a bill with a null collection sends null items and not
                // whatever array the target already held.
                urf_ws_BillOpen.Items = null;
                if (Items != null)
                {
                    List<OBERONCashRegisterService.BillOpenItem> wsItems = new List<OBERONCashRegisterService.BillOpenItem>();
                    foreach (cls_BillOpenItem item in Items)
                    {
                        OBERONCashRegisterService.BillOpenItem wsItem = new OBERONCashRegisterService.BillOpenItem();
                        // Each item fills a fresh service item through ToWsItem, so the array
                        // order matches Items.
                        item.ToWsItem(ref wsItem);
                        wsItems.Add(wsItem);
                    }
                    urf_ws_BillOpen.Items = wsItems.ToArray();
                }
                result.Result = true;
            }
            catch (Exception ex)
            {
                // On failure the error is logged and the default result is returned, with the
                // target partly filled.
                AppEngine.TrackError(ex, TraceEventType.Error, 1, string.Format("{0} - To ConvertData error: {1}.", CONST_ClassName, ex.Message), true, null);
            }
            return result;
        }

        /// <summary>
        /// Takes the number and name from the runtime definition whose IDNum matches, then makes
        /// sure a sub-bill name exists. For example, with no open bills in that table and an empty
        /// u_SubBillName, the sub name becomes "1".
        /// </summary>
        public void SetBillOpenDefinition(long u_BillOpenDefinition_IDNum, string u_SubBillName)
        {
            try
            {
                // Only the first matching definition is used; if none matches, the number, name
                // and any previous SubBillName stay as they were.
                foreach (BillsOpenDefinitionFeatures.cls_BillOpenDefinition definition in AppEngine.RunTimeData.BillOpenDefinitionFeatures.Items)
                {
                    if (definition.IDNum == u_BillOpenDefinition_IDNum)
                    {
                        base.IDNumBillOpenDefinition = definition.IDNum;
                        base.Number = definition.Number;
                        base.Name = definition.Name;
                        base.SubBillName = u_SubBillName;
                        break;
                    }
                }
                if (string.IsNullOrEmpty(base.SubBillName))
                {
                    // The sub name is "1" when the table has no open bills; otherwise the table
                    // features supply a new one.
                    if (AppEngine.RunTimeData.WaiterTablesFeatures.GetCountBillsOpenInTable(u_BillOpenDefinition_IDNum) == 0)
                    {
                        base.SubBillName = 1.ToString();
                    }
                    else
                    {
                        base.SubBillName = AppEngine.RunTimeData.WaiterTablesFeatures.GetNewSubNameInTable(u_BillOpenDefinition_IDNum);
                    }
                }
            }
            catch (Exception ex)
            {
                AppEngine.TrackError(ex, TraceEventType.Error, 1, string.Format("{0} - SetBillOpenDefinition error: {1}.", CONST_ClassName, ex.Message), true, null);
            }
        }

        /// <summary>
        /// Splits a comma-separated address into street and city. A null or empty address clears
        /// both, and a single part or four or more parts store the whole untrimmed text as the
        /// street while leaving the city unchanged.
        /// </summary>
        public void SetAddress(string u_Address)
        {
            try
            {
                if (string.IsNullOrEmpty(u_Address))
                {
                    base.BusinessPartner_Street = string.Empty;
                    base.BusinessPartner_City = string.Empty;
                    return;
                }
                // The separator is the string "," and StringSplitOptions.None keeps empty entries,
                // so "Street 5," yields two parts and an empty city.
                string[] parts = u_Address.Split(",", StringSplitOptions.None);
                if (parts == null || parts.Length == 0 || parts.Length == 1)
                {
                    base.BusinessPartner_Street = u_Address;
                }
                else if (parts.Length == 2)
                {
                    base.BusinessPartner_Street = parts[0].Trim();
                    // Two parts give street and city, for example "Street 5, City" becomes street
                    // "Street 5" and city "City".
                    base.BusinessPartner_City = parts[1].Trim();
                }
                else if (parts.Length == 3)
                {
                    // With three parts the first two are joined as the street, so "Street, 5,
                    // City" becomes street "Street 5" and city "City".
                    base.BusinessPartner_Street = parts[0].Trim() + " " + parts[1].Trim();
                    base.BusinessPartner_City = parts[2].Trim();
                }
                else
                {
                    base.BusinessPartner_Street = u_Address;
                }
            }
            catch (Exception ex)
            {
                AppEngine.TrackError(ex, TraceEventType.Error, 1, string.Format("{0} - SetAddress error: {1}.", CONST_ClassName, ex.Message), true, null);
            }
        }

        /// <summary>
        /// Recomputes TotalPrice and TotalPriceSplit from the items, refreshes each item and the
        /// bill, then tells runtime data that the active bill's values changed. A null Items
        /// collection sets both totals to zero and skips all notifications.
        /// </summary>
        public void CalculatePrices()
        {
            try
            {
                if (Items == null)
                {
                    base.TotalPrice = 0M;
                    TotalPriceSplit = 0M;
                    return;
                }
                decimal totalPrice = 0M;
                decimal totalPriceSplit = 0M;
                foreach (cls_BillOpenItem item in Items)
                {
                    // The bill total sums each item's Price_WithVAT unrounded; only the displayed
                    // text is rounded later.
                    totalPrice += item.ItemValues.Price_WithVAT;
                    // Each split line is rounded on its own before summing, so an AmountSplit of 3
                    // at a unit price of 0.333 adds 0.999 rounded to 1.00.
                    totalPriceSplit += Math.Round(item.AmountSplit * item.ItemValues.Price_WithVAT_Unit, 2);
                    try
                    {
                        // A failing item refresh is logged and the loop continues, so one item's
                        // UI error does not stop the totals from being computed.
                        item.RefreshUI();
                    }
                    catch (Exception ex)
                    {
                        AppEngine.TrackError(ex, TraceEventType.Error, 1, string.Format("{0} - CalculatePrices Event RefreshUIItem error: {1}.", CONST_ClassName, ex.Message), true, null);
                    }
                }
                base.TotalPrice = totalPrice;
                // Going through the property raises the split-total notifications only when the
                // value actually changed.
                TotalPriceSplit = totalPriceSplit;
                try
                {
                    RefreshUI();
                    // Raised after RefreshUI, so listeners see the new totals; this notice is
                    // raised even when this bill object is not the active one.
                    AppEngine.RunTimeData.OnDataChanges(new RunTimeData.cls_DataChangesEventArgs(RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenChangeValues));
                }
                catch (Exception ex)
                {
                    AppEngine.TrackError(ex, TraceEventType.Error, 1, string.Format("{0} - CalculatePrices Event DataChanges error: {1}.", CONST_ClassName, ex.Message), true, null);
                }
            }
            catch (Exception ex)
            {
                AppEngine.TrackError(ex, TraceEventType.Error, 1, string.Format("{0} - CalculatePrices error: {1}.", CONST_ClassName, ex.Message), true, null);
            }
        }

        /// <summary>
        /// Raises change notifications for the derived display properties that depend on the
        /// totals, the item counts and the registration state; it is called after CalculatePrices
        /// updates the totals.
        /// </summary>
        public void RefreshUI()
        {
            try
            {
                base.OnPropertyChanged("Show_PriceTotal_WithCurrency");
                base.OnPropertyChanged("Show_PriceTotalSplit_WithCurrency");
                base.OnPropertyChanged("Show_CountItemsNeedToSend");
                base.OnPropertyChanged("Show_GetCountItemsForSplit");
                base.OnPropertyChanged("Show_ButtonSendSplit_Color");
                base.OnPropertyChanged("Show_ButtonSend_Color");
                base.OnPropertyChanged("Show_ButtonRegister_Color");
                base.OnPropertyChanged("Show_RegisterStatusIcon_TextColor");
                base.OnPropertyChanged("IsRegistered");
            }
            catch (Exception ex)
            {
                AppEngine.TrackError(ex, TraceEventType.Error, 1, string.Format("{0} - RefreshProperties error: {1}.", CONST_ClassName, ex.Message), true, null);
            }
        }

        public int GetCountItemsNeedToSend()
        {
            int count = 0;
            try
            {
                if (Items == null)
                {
                    return 0;
                }
                foreach (cls_BillOpenItem item in Items)
                {
                    // An item with IDNum 0 is counted as still needing to be sent.
                    if (item.IDNum == 0L)
                    {
                        count++;
                    }
                }
                return count;
            }
            catch (Exception ex)
            {
                AppEngine.TrackError(ex, TraceEventType.Error, 2, "BillOpen - GetCountItemsNotSended  error: " + ex.Message + ".", true, null);
            }
            return count;
        }

        public int GetCountItemsForSplit()
        {
            int count = 0;
            try
            {
                if (Items == null)
                {
                    return 0;
                }
                foreach (cls_BillOpenItem item in Items)
                {
                    // Any nonzero AmountSplit counts, including negative values.
                    if (item.AmountSplit != 0M)
                    {
                        count++;
                    }
                }
                return count;
            }
            catch (Exception ex)
            {
                AppEngine.TrackError(ex, TraceEventType.Error, 2, "BillOpen - GetCountItemsSplitNeedToSend  error: " + ex.Message + ".", true, null);
            }
            return count;
        }

        public int GetCountItemsNotOrderBook()
        {
            int count = 0;
            try
            {
                if (Items == null)
                {
                    return 0;
                }
                foreach (cls_BillOpenItem item in Items)
                {
                    // A negative PrinterOrderFlag marks the item for this count.
                    if (item.PrinterOrderFlag < 0)
                    {
                        count++;
                    }
                }
                return count;
            }
            catch (Exception ex)
            {
                AppEngine.TrackError(ex, TraceEventType.Error, 2, "BillOpen - GetCountItemsNotOrder  error: " + ex.Message + ".", true, null);
            }
            return count;
        }

        public decimal GetStockCardAmountNotSend(long u_IDNumStockCard)
        {
            decimal amount = 0M;
            try
            {
                if (Items == null)
                {
                    return 0M;
                }
                foreach (cls_BillOpenItem item in Items)
                {
                    // Adds Amount_Unit of each unsent item on the given stock card. For example,
                    // two unsent lines with amounts 1 and 2 give 3, while sent lines are ignored.
                    if (item.ItemValues.IDNum_StockCard == u_IDNumStockCard && item.IDNum == 0L)
                    {
                        amount += item.ItemValues.Amount_Unit;
                    }
                }
                return amount;
            }
            catch (Exception ex)
            {
                AppEngine.TrackError(ex, TraceEventType.Error, 2, "BillOpen - GetStockCardAmountNotSend error: " + ex.Message + ".", true, null);
            }
            return amount;
        }

        /// <summary>
        /// Works on the active bill in runtime data, not on this instance, and returns the unsent
        /// amount as text, or an empty string when that bill is empty, the amount is zero, or
        /// anything fails.
        /// </summary>
        public string ActiveBillAmountNotSend_Get(long u_IDNumStockCard)
        {
            try
            {
                if (AppEngine.RunTimeData.BillFeatures.BillOpen.IsEmpty)
                {
                    return string.Empty;
                }
                decimal amount = AppEngine.RunTimeData.BillFeatures.BillOpen.GetStockCardAmountNotSend(u_IDNumStockCard);
                if (amount == 0M)
                {
                    return string.Empty;
                }
                return amount.ToString();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Finds the unsent item for a stock card, passes it back through the ref parameter, and
        /// returns a result that is true only when one was found.
        /// </summary>
        public ZalvonoException GetBillOpenItemNotSend(long u_IDNumStockCard, ref cls_BillOpenItem urf_BillOpenItem)
        {
            ZalvonoException result = ZalvonoException.GetDefault();
            try
            {
                if (Items == null)
                {
                    // This early return happens before the ref argument is cleared, so the
                    // caller's previous reference stays in place.
                    return ZalvonoException.Get("Položky na doklade nie sú načítané.", 9215, default(ZalvonoException.enm_ExceptionTypes), null);
                }
                urf_BillOpenItem = null;
                // Scanning from the end returns the most recently added unsent item for that stock
                // card when there are several.
                for (int index = Items.Count - 1; index >= 0; index--)
                {
                    if (Items[index].ItemValues.IDNum_StockCard == u_IDNumStockCard && Items[index].IDNum == 0L)
                    {
                        urf_BillOpenItem = Items[index];
                        break;
                    }
                }
                if (urf_BillOpenItem == null)
                {
                    return ZalvonoException.Get("Položka eMenu nebola na doklade medzi neodoslanými položkami nájdená.", 9170, default(ZalvonoException.enm_ExceptionTypes), null);
                }
                result.Result = true;
            }
            catch (Exception ex)
            {
                AppEngine.TrackError(ex, TraceEventType.Error, 2, "BillOpen - GetBillOpenItemNotSend error: " + ex.Message + ".", true, null);
                // The error message is combined with the current result object, which has Result
                // still false.
                result = ZalvonoException.Get("Chyba pri vyhľadaní položky.", result, Array.Empty<object>());
            }
            return result;
        }

        /// <summary>
        /// Tells whether an item may be dragged from u_OldIndex to u_NewIndex: neither the source
        /// nor the target may lie before the first unsent item, and a negative target is always
        /// allowed. With IDNum values [5, 7, 0, 0], moving from 3 to 2 or to -1 is allowed, but
        /// moving from 1, or to 0, is not.
        /// </summary>
        public bool TestMoveItem(int u_OldIndex, int u_NewIndex)
        {
            try
            {
                if (Items == null)
                {
                    return false;
                }
                // Defaults to the last index, so when no unsent item is found among the earlier
                // ones, only the last position counts as movable. With [5, 7, 9] the boundary is
                // 2.
                int firstNotSentIndex = Items.Count - 1;
                // The scan stops before the last element, which the default above already covers.
                for (int index = 0; index < Items.Count - 1; index++)
                {
                    if (prp_Items[index].IDNum == 0L)
                    {
                        firstNotSentIndex = index;
                        break;
                    }
                }
                if (u_OldIndex < firstNotSentIndex)
                {
                    return false;
                }
                if (u_NewIndex < 0)
                {
                    return true;
                }
                if (u_NewIndex < firstNotSentIndex)
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                AppEngine.TrackError(ex, TraceEventType.Error, 2, "BillOpen - TestMoveItem error: " + ex.Message + ".", true, null);
                return false;
            }
        }

        /// <summary>
        /// Builds an independent bill with cloned items and returns it, or null if copying the
        /// fields fails.
        /// </summary>
        public cls_BillOpen Clone()
        {
            try
            {
                // Passing false skips the new-bill setup, so the copied DateTime and ExternalGUID
                // are not replaced.
                cls_BillOpen clone = new cls_BillOpen(AppEngine, false);
                clone.IDNum = base.IDNum;
                clone.BillOpenType = base.BillOpenType;
                clone.IDNumBillOpenDefinition = base.IDNumBillOpenDefinition;
                clone.ExternalGUID = base.ExternalGUID;
                clone.Name = base.Name;
                clone.TotalPrice = base.TotalPrice;
                clone.TipsService = base.TipsService;
                clone.TipsPreparation = base.TipsPreparation;
                clone.Notice = base.Notice;
                clone.Number = base.Number;
                clone.DateTime = base.DateTime;
                clone.DateTime_LastUpdate = base.DateTime_LastUpdate;
                clone.DateTime_Delivery = base.DateTime_Delivery;
                clone.BusinessPartner_IDNum = base.BusinessPartner_IDNum;
                clone.BusinessPartner_Branch = base.BusinessPartner_Branch;
                clone.BusinessPartner_City = base.BusinessPartner_City;
                clone.BusinessPartner_Country = base.BusinessPartner_Country;
                clone.BusinessPartner_IN = base.BusinessPartner_IN;
                clone.BusinessPartner_Name = base.BusinessPartner_Name;
                clone.BusinessPartner_PostalCode = base.BusinessPartner_PostalCode;
                clone.BusinessPartner_Street = base.BusinessPartner_Street;
                clone.BusinessPartner_TAX = base.BusinessPartner_TAX;
                clone.BusinessPartner_VAT = base.BusinessPartner_VAT;
                clone.BusinessPartner_Phone = base.BusinessPartner_Phone;
                clone.IsNewBillOpen = base.IsNewBillOpen;
                clone.IsUserCallService = base.IsUserCallService;
                clone.IsUserRequiredPayment = base.IsUserRequiredPayment;
                clone.SalesPoint = base.SalesPoint;
                clone.SubBillName = base.SubBillName;
                clone.UserAdd = base.UserAdd;
                clone.PriceMaking_Discount = base.PriceMaking_Discount;
                clone.PriceMaking_PriceLevel = base.PriceMaking_PriceLevel;
                clone.TotalPriceSplit = TotalPriceSplit;
                // The registration result object is shared by reference between original and
                // clone, not duplicated.
                clone.IsRegisteredResult = IsRegisteredResult;
                clone.Delivery_IsPickUp = Delivery_IsPickUp;
                clone.DeviceTrustFlag = base.DeviceTrustFlag;
                clone.PaymentInfo_TransactionState = base.PaymentInfo_TransactionState;
                clone.PaymentInfo_TransactionID = base.PaymentInfo_TransactionID;
                clone.PaymentInfo_Text = base.PaymentInfo_Text;
                try
                {
                    // When this bill has no collection, the clone keeps the empty one its
                    // constructor created.
                    if (Items != null)
                    {
                        foreach (cls_BillOpenItem item in Items)
                        {
                            clone.Items.Add(item.Clone());
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failing item clone is logged, and the clone is still returned with only
                    // the items copied before the failure.
                    AppEngine.TrackError(ex, TraceEventType.Error, 2, "BillOpen - Clone Item error: " + ex.Message + ".", true, null);
                }
                return clone;
            }
            catch (Exception ex)
            {
                AppEngine.TrackError(ex, TraceEventType.Error, 2, "BillOpen - Clone error: " + ex.Message + ".", true, null);
            }
            return null;
        }
        #endregion
    }
}
