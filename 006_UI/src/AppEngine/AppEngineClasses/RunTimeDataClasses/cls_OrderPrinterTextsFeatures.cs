/*
 * Keeps an in-memory list of order printer texts fetched from the cash register web service.
 * LoadData first runs the engine's communication check and stops with that result if the check
 * fails. It then asks the web service client for the text array and converts each element through
 * cls_OrderPrinterText.From. Only after that does it swap the converted items into the shared
 * Items collection, under a lock. Items is created once in the constructor and refilled in place
 * on every load, so anything bound to it keeps the same instance; Dispose clears it and sets it to
 * null.
 */
using Solletia.Basic.Exceptions;
using OBERONCashRegisterService;
using System;

namespace GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses
{
    /// <summary>
    /// Texty pre tlac objednavok
    /// </summary>
    public class OrderPrinterTextsFeatures : IDisposable
    {
        /// <summary>
        /// Trieda, nazov
        /// </summary>
        private const string CONST_ClassName = "OrderPrinterTextsFeatures";

        /// <summary>
        /// One order printer text as the app uses it, copied field by field from the web service
        /// record.
        /// </summary>
        public class cls_OrderPrinterText
        {
            public long SortOrder { get; set; }
            public string Text { get; set; }

            /// <summary>
            /// Copies the sort order and text. If reading the source throws, for example on a null
            /// record, the error is only logged and the fields keep what they held, so LoadData
            /// still adds the half-filled item.
            /// </summary>
            public void From(AppEngine u_AppEngine, OrderPrinterText u_ws_BillOpenDefinition)
            {
                try
                {
                    SortOrder = u_ws_BillOpenDefinition.SortOrder;
                    Text = u_ws_BillOpenDefinition.Text;
                }
                catch (Exception ex)
                {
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
        private System.Collections.ObjectModel.ObservableCollection<cls_OrderPrinterText> prp_Items;
        public System.Collections.ObjectModel.ObservableCollection<cls_OrderPrinterText> Items => prp_Items;

        /// <summary>
        /// Kostruktor
        /// </summary>
        /// <param name="u_AppEngine"></param>
        public OrderPrinterTextsFeatures(AppEngine u_AppEngine)
        {
            try
            {
                prp_AppEngine = u_AppEngine;
                prp_Items = new System.Collections.ObjectModel.ObservableCollection<cls_OrderPrinterText>();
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
                var l_CheckCommunicationResult = AppEngine.CheckCommunication(u_CheckIsBusy, false);
                // Blocks the calling thread until the asynchronous communication check ends. The
                // inner Result flag of its outcome decides whether the web service is called at
                // all.
                l_CheckCommunicationResult.Wait();
                if (!l_CheckCommunicationResult.Result.Result)
                    return l_CheckCommunicationResult.Result;
                OrderPrinterText[] l_ws_OrderPrinterText = null;
                result = AppEngine.WebServiceClient.GetOrderPrinterTexts(ref l_ws_OrderPrinterText);
                if (!result.Result)
                {
                    // Error number 2 starts a second communication check with the second argument
                    // set to true. That call is not awaited, and the original error is returned
                    // either way.
                    if (result.ErrNumber == 2)
                        AppEngine.CheckCommunication(u_CheckIsBusy, true);
                    return result;
                }
                // Conversion goes into a separate list first, so an exception here leaves the
                // shared Items untouched. A null array after a successful call makes the loop
                // throw; the catch below then returns an error result.
                System.Collections.ObjectModel.ObservableCollection<cls_OrderPrinterText> l_Items = new System.Collections.ObjectModel.ObservableCollection<cls_OrderPrinterText>();
                foreach (OrderPrinterText l_ws_Item in l_ws_OrderPrinterText)
                {
                    cls_OrderPrinterText l_Item = new cls_OrderPrinterText();
                    l_Item.From(AppEngine, l_ws_Item);
                    l_Items.Add(l_Item);
                }
                // Items is cleared and refilled rather than replaced, so listeners on this
                // collection instance see a reset followed by one add per text. The lock only
                // excludes other code that locks this same collection.
                lock (prp_Items)
                {
                    prp_Items.Clear();
                    foreach (cls_OrderPrinterText l_Item in l_Items)
                        prp_Items.Add(l_Item);
                }
                result.Result = true;
                return result;
            }
            catch (Exception ex)
            {
                // Errors are not rethrown. They are tracked and returned as a new result built
                // from the exception message.
                AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, $"{CONST_ClassName} - LoadData error: {ex.Message}.", true, null);
                result = ZalvonoException.Get(ex.Message);
            }
            return result;
        }

        #region IDisposable Support
        private bool disposedValue;

        /// <summary>
        /// After disposal Items returns null. Exceptions while clearing are swallowed and
        /// disposedValue still becomes true, so a second call does nothing.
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
