/*
 * Holds the list of payment types fetched from the cash register web service and lets callers find
 * them by bill register type. LoadData raises the application loading event for payment types and
 * then runs the engine's communication check. It fetches the array through the web service client,
 * converts each element with cls_PaymentType.From, and refills the shared Items collection in
 * place under a lock. GetPaymentType and GetPaymentTypes read Items afterwards and return the
 * first match or all matches. Dispose clears Items and sets it to null.
 */
using Solletia.Basic.Exceptions;
using OBERONCashRegisterService;
using System;
using System.Collections.ObjectModel;

namespace GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses
{
    /// <summary>
    /// Trida: cls_PaymentTypes
    /// </summary>
    public class PaymentTypesFeatures : IDisposable
    {
        /// <summary>
        /// Trieda, nazov
        /// </summary>
        private const string CONST_ClassName = "PaymentTypesFeatures";

        /// <summary>
        /// A payment type as the app uses it, copied from the web service record. From does not
        /// fill FontChar.
        /// </summary>
        public class cls_PaymentType
        {
            public string Name { get; set; }
            public string FontChar { get; set; }

            /// <summary>
            /// From casts the incoming number straight to this enum, so each member's value, not
            /// its position, decides the match. For example, 1 is FiscalBill_CreditCard even though
            /// it is listed third.
            /// </summary>
            public enum enm_BillRegisterType
            {
                FiscalBill_Cash = 0,
                FiscalBill_Stationery = 4,
                FiscalBill_CreditCard = 1,
                FiscalBill_NonCash = 5,
                NoFiscalBill = 2,
                HotelAccount = 3,
            }

            public enm_BillRegisterType BillRegisterType;
            public string CurrencyInfoCode;
            public long SortOrder;
            public long IDNum;
            public byte Print_Copies;
            public bool ShowForm_CashReturn;

            public void From(AppEngine u_AppEngine, PaymentType u_ws_PaymentType)
            {
                try
                {
                    try
                    {
                        // If this conversion throws, the type falls back to FiscalBill_Cash and
                        // the remaining fields are still copied.
                        BillRegisterType = (enm_BillRegisterType)u_ws_PaymentType.BillRegisterType;
                    }
                    catch (Exception ex)
                    {
                        BillRegisterType = enm_BillRegisterType.FiscalBill_Cash;
                    }

                    CurrencyInfoCode = u_ws_PaymentType.CurrencyInfo_Code;
                    SortOrder = u_ws_PaymentType.SortOrder;
                    IDNum = u_ws_PaymentType.IDNum;
                    Name = u_ws_PaymentType.Name;
                    Print_Copies = u_ws_PaymentType.Print_Copies;
                    ShowForm_CashReturn = u_ws_PaymentType.ShowForm_CashReturn;
                }
                catch (Exception ex)
                {
                    // Any other error is only logged, the fields keep their earlier values, and
                    // LoadData still adds the item.
                    u_AppEngine.Logger.TraceEvent(System.Diagnostics.TraceEventType.Error, 1, $"{CONST_ClassName} - ConvertData error: {ex.Message}.");
                }
            }
        }

        /// <summary>
        /// Property: AppEngine
        /// </summary>
        private AppEngine prp_AppEngine;
        public AppEngine AppEngine => prp_AppEngine;

        /// <summary>
        /// Property: Items
        /// </summary>
        private ObservableCollection<cls_PaymentType> prp_Items;
        public ObservableCollection<cls_PaymentType> Items => prp_Items;

        /// <summary>
        /// Kostruktor
        /// </summary>
        /// <param name="u_AppEngine"></param>
        public PaymentTypesFeatures(AppEngine u_AppEngine)
        {
            try
            {
                prp_AppEngine = u_AppEngine;
                prp_Items = new ObservableCollection<cls_PaymentType>();
            }
            catch (Exception ex)
            {
                AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 1, $"{CONST_ClassName} - Constructor error: {ex.Message}.", true, null);
            }
        }

        /// <summary>
        /// Funkcia: LoadData
        /// </summary>
        /// <param name="u_CheckIsBusy">Bool, "true" overi zaneprazdnenost automatu obsluhy platby kartou (kvoli F - vysunutiu karty z citacky)</param>
        /// <returns></returns>
        public ZalvonoException LoadData(bool u_CheckIsBusy)
        {
            ZalvonoException result = null;
            result = ZalvonoException.GetDefault();
            try
            {
                try
                {
                    // Failures of the loading notification are swallowed so they cannot stop the
                    // load.
                    AppEngine.OnAplicationLoading(new AppEngine.cls_AplicationLoadingEventArgs(AppEngine.cls_AplicationLoadingEventArgs.enm_AplicationLoading.LoadPaymentTypes));
                }
                catch (Exception ex)
                {
                }

                var l_CheckCommunicationResult = AppEngine.CheckCommunication(u_CheckIsBusy, false);
                // Blocks until the communication check ends. A failed check is returned without
                // calling the web service.
                l_CheckCommunicationResult.Wait();
                if (!l_CheckCommunicationResult.Result.Result)
                    return l_CheckCommunicationResult.Result;
                PaymentType[] l_ws_PaymentType = null;
                result = AppEngine.WebServiceClient.GetPaymentTypes(ref l_ws_PaymentType);
                if (!result.Result)
                {
                    // Error number 2 starts a second check with the second argument true, without
                    // awaiting it, and the original error is returned.
                    if (result.ErrNumber == 2)
                        AppEngine.CheckCommunication(u_CheckIsBusy, true);
                    return result;
                }
                // Items are converted into a separate list first, so an exception during
                // conversion, such as a null array, leaves Items as it was.
                ObservableCollection<cls_PaymentType> l_Items = new ObservableCollection<cls_PaymentType>();
                foreach (PaymentType l_ws_Item in l_ws_PaymentType)
                {
                    cls_PaymentType l_Item = new cls_PaymentType();
                    l_Item.From(AppEngine, l_ws_Item);
                    l_Items.Add(l_Item);
                }
                // Items is refilled in place, so bound views keep the same collection and see a
                // reset followed by one add per payment type.
                lock (prp_Items)
                {
                    prp_Items.Clear();
                    foreach (cls_PaymentType l_NewItem in l_Items)
                        prp_Items.Add(l_NewItem);
                }
                result.Result = true;
                return result;
            }
            catch (Exception ex)
            {
                AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, $"{CONST_ClassName} - LoadData error: {ex.Message}.", true, null);
                result = ZalvonoException.Get(ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Returns the first item in Items order with the given register type. It returns null when
        /// none matches or when the search throws, for example after Dispose has set Items to null.
        /// </summary>
        public cls_PaymentType GetPaymentType(cls_PaymentType.enm_BillRegisterType u_enm_BillRegisterType)
        {
            try
            { 
                foreach (cls_PaymentType l_Item in this.Items)
                {
                    if (l_Item.BillRegisterType == u_enm_BillRegisterType)
                        return l_Item;
                }
                return null;
            }
            catch (Exception ex)
            {
                AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 1, $"{CONST_ClassName} - LoadData error: {ex.Message}.", true, null);
                return null;
            }
        }

        /// <summary>
        /// Returns a new collection of every matching item, in Items order. No match gives an empty
        /// collection, while an exception gives null, so callers must handle both cases.
        /// </summary>
        public ObservableCollection<cls_PaymentType> GetPaymentTypes(cls_PaymentType.enm_BillRegisterType u_enm_BillRegisterType)
        {
            try
            {
                ObservableCollection<cls_PaymentType> l_PaymentTypes = new ObservableCollection<cls_PaymentType>();

                foreach (cls_PaymentType l_Item in this.Items)
                {
                    if (l_Item.BillRegisterType == u_enm_BillRegisterType)
                        l_PaymentTypes.Add(l_Item);
                }
                return l_PaymentTypes;
            }
            catch (Exception ex)
            {
                AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 1, $"{CONST_ClassName} - GetPaymentTypes error: {ex.Message}.", true, null);
                return null;
            }
        }

        #region IDisposable Support
        private bool disposedValue;

        /// <summary>
        /// After disposal Items is null and lookups return null. A second call does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                try
                {
                    if (prp_Items != null)
                    {
                        prp_Items.Clear();
                        prp_Items = null;
                    }
                }
                catch (Exception e1)
                {
                }
                disposedValue = true;
            }
        }

        // Tento kód pridáva tréningová spoločnosť Microsoft, aby sa správne implementoval vzor na odstránenie.
        public void Dispose()
        {
            // Nemeňte tento kód. Vložte vyčistiaci kód do metódy Dispose(bool disposing) vyššie.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
