using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Xamarin.Forms;

using Solletia.Basic;
using Solletia.Basic.Exceptions;
using Solletia.OBERON.Stock;
using Solletia.OBERON.Shared;

using GARVETRA.AppEngine;
using GARVETRA.AppEngine.Communication;
using GARVETRA.Resources.Language;

namespace GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses
{
    /// <summary>
    /// Features Bills (Open).
    /// </summary>
    public partial class BillFeatures : IDisposable
    {
        #region ### Common

        /// <summary>Trieda.</summary>
        private const String CONST_ClassName = "BillFeatures";

        /// <summary>Object AppEngine.</summary>
        private AppEngine prp_AppEngine;
        /// <summary>Object AppEngine.</summary>
        public AppEngine AppEngine { get { return this.prp_AppEngine; } }

        /// <summary>Aktívny účet.</summary>
        private cls_BillOpen prp_BillOpen;
        /// <summary>Aktívny účet.</summary>
        public cls_BillOpen BillOpen { get { return this.prp_BillOpen; } }

        /// <summary>Vybraná položka aktívneho účtu.</summary>
        private cls_BillOpenItem prp_BillOpenItemSelected;
        /// <summary>Vybraná položka aktívneho účtu.</summary>
        public cls_BillOpenItem BillOpenItemSelected { get { return this.prp_BillOpenItemSelected; } set { this.prp_BillOpenItemSelected = value; } }

        /// <summary>Posledná položka aktívneho účtu.</summary>
        public cls_BillOpenItem BillLastItem
        {
            get
            {
                // Returns null when there is no bill, no item list or an empty list; otherwise it
                // returns the item at Count - 1. That is not always the most recently added line,
                // because BillItemAdd can move a new line forward by category and can append a
                // linked item after it.
                if (this.BillOpen == null || this.BillOpen.Items == null || this.BillOpen.Items.Count == 0) { return null; }
                return this.BillOpen.Items[this.BillOpen.Items.Count - 1];
            }
        }


        /// <summary>
        /// Konštruktor.
        /// </summary>
        /// <param name="u_AppEngine">Object AppEngine.</param>
        public BillFeatures(AppEngine u_AppEngine)
        {
            try
            {
                // The engine is stored first because both the catch block below and the new
                // cls_BillOpen reach it through this.AppEngine.
                prp_AppEngine = u_AppEngine;
                // Starts with an empty new bill (u_NewBillOpen true), so BillOpen is set and its
                // IDNum is 0 before any load. Later methods lock on this field before replacing
                // it, and a lock on a null reference throws, so the field needs a value from here
                // on.
                this.prp_BillOpen = new cls_BillOpen(this.AppEngine, u_NewBillOpen: true);
            }
            catch (Exception ex)
            {
                // A failure here is only logged; the caller still gets the object, and BillOpen
                // stays null if the exception came before the assignment.
                this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 1, String.Format("{0} - Constructor error: {1}.", CONST_ClassName, ex.Message));
            }
        }


        /// <summary>
        /// Posledná pridaná položka podľa zadaného názvu položky.
        /// Ak sa nenájde položka, vráti NULL.
        /// </summary>
        /// <param name="u_ItemName"></param>
        /// <returns></returns>
        public cls_BillOpenItem BillLastItemAdded(String u_ItemName)
        {
            try
            {
                // A missing bill or item list returns null without logging anything.
                if (this.BillOpen == null || this.BillOpen.Items == null) { return null; }
                if (this.BillOpen.Items.Count == 0) { return null; }

                // Takes the first item in list order whose name equals u_ItemName exactly, that is
                // still editable, and whose printer notice equals String.Empty. A null notice does
                // not equal String.Empty, so items with a null notice are not matched.
                var tmp_Item = this.BillOpen.Items.Where((BillOpenItem) => BillOpenItem.ItemValues.Name == u_ItemName && BillOpenItem.CanEdit == true && BillOpenItem.PrinterOrderNotice == String.Empty).FirstOrDefault();

                int tmp_Index = this.BillOpen.Items.IndexOf(tmp_Item);

                return this.BillOpen.Items[tmp_Index];
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, "BillFeatures - BillLastItemAdded error: " + ex.Message + ".");
                return null;
            }
        }


        /// <summary>
        /// Nie je možné vytvoriť nový účet, aktívny účet musí byť uzatvorený (bola vytvorená platba a položky sú vydané).
        /// </summary>
        /// <returns></returns>
        public ZalvonoException BillAllowActiveChange()
        {
            ZalvonoException tmp_Err = null;
            // Starts from the default result. The early exits below set Result true on it, so a
            // missing bill or a bill without a name never blocks the change.
            tmp_Err = ZalvonoException.GetDefault();

            try
            {
                // Ak nie je žiadny aktívny účet ...
                if (this.BillOpen == null) { tmp_Err.Result = true; return tmp_Err; }
                // A bill without a name is treated like no bill at all, so only a named bill can
                // block switching to another one.
                if (String.IsNullOrEmpty(this.BillOpen.Name) == true) { tmp_Err.Result = true; return tmp_Err; }


                int tmp_ItemsNeedSend = 0;
                // Counts the items still waiting to be sent to the service; any count above zero
                // blocks the change.
                tmp_ItemsNeedSend = this.BillOpen.GetCountItemsNeedToSend();

                if (tmp_ItemsNeedSend > 0)
                {
                    // The localized message is a format filled with the bill name and the unsent
                    // count, for example a bill name and 2. Result stays false, and BillNew,
                    // BillDeliveryNew and BillLoad stop on it before touching the active bill.
                    tmp_Err = ZalvonoException.Get(String.Format(AppResources.lbl_WaiterTables_UnsendItems, this.BillOpen.Name, tmp_ItemsNeedSend));
                    return tmp_Err;
                }


                // Reached only for a named bill with nothing left to send.
                tmp_Err.Result = true;
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, "BillFeatures - BillAllowChange error: " + ex.Message + ".");

                // An exception becomes a failed result carrying its message, so callers stop
                // instead of replacing the bill.
                tmp_Err = ZalvonoException.Get(ex.Message);
            }

            return tmp_Err;
        }

        /// <summary>
        /// Nový aktívny účet.
        /// </summary>
        /// <returns></returns>
        public ZalvonoException BillNew(long u_BillOpenDefinition_IDNum, String u_SubBillName = null)
        {
            ZalvonoException tmp_Err = null;
            tmp_Err = ZalvonoException.GetDefault();

            try
            {
                // Account must be closed (payments types not covered).
                tmp_Err = this.BillAllowActiveChange();
                // Stops before anything is created while the current bill still has unsent items.
                if (tmp_Err.Result == false) { return tmp_Err; }


                // New aktívny účet .................................
                cls_BillOpen tmp_BillOpen = new cls_BillOpen(this.AppEngine, u_NewBillOpen: true);
                // A non-zero definition ID means a table was chosen. Zero means an order without a
                // table, and then u_SubBillName is not used.
                if (u_BillOpenDefinition_IDNum != 0)
                {
                    // Zadaný stôl ...
                    tmp_BillOpen.SetBillOpenDefinition(u_BillOpenDefinition_IDNum, u_SubBillName);
                    // SetBillOpenDefinition fills the bill from the table definition. A blank Name
                    // afterwards is reported as table not found, and the active bill is left as it
                    // was because the swap comes later.
                    if (String.IsNullOrWhiteSpace(tmp_BillOpen.Name) == true)
                    {
                        tmp_Err = ZalvonoException.Get("Stôl nebol nájdený.");
                        return tmp_Err;
                    }
                }
                else
                {
                    // Žiadny stôl ...
                    if (this.AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_FoodDelivery) { tmp_BillOpen.Name = AppResources.lbl_BillFeatures_Delivery; }
                    else { tmp_BillOpen.Name = "Objednávka"; }
                    // Without a table, the name depends on the service mode and the sub-bill name
                    // is this device's name.
                    tmp_BillOpen.SubBillName = this.AppEngine.ThisDevice.DeviceName;
                }


                // Nový aktívny účet ...
                lock (this.prp_BillOpen) { this.prp_BillOpen = tmp_BillOpen; }


                // Send BillOpen to WebServices (not print order).
                tmp_Err = this.BillSend(true, false);

                // The new bill is sent at once. Because BillSend skips the call only when IDNum is
                // already non-zero, the bill is created on the service even with no items. Only
                // error number 23 stops here; any other send failure falls through, and the new
                // bill stays active.
                if (tmp_Err.Result == false && tmp_Err.ErrNumber == 23) { return tmp_Err; }


                // Event ...
                try
                {
                    // ActiveBillOpenSelected tells listeners that a different bill is now active.
                    // Handler exceptions are swallowed so they cannot undo the switch or the list
                    // reload that follows.
                    this.AppEngine.RunTimeData.OnDataChanges(new RunTimeData.cls_DataChangesEventArgs(RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenSelected));
                }
                catch (Exception) { }


                // Zoznam otvorených účtov ...
                tmp_Err = this.AppEngine.RunTimeData.LoadBillsOpen(u_CheckIsBusy: true, u_LoadBillOpen: true, u_LoadBillOpenDefinition: true);
                // Result is forced to true after the open bills list is reloaded, so a failed
                // LoadBillsOpen, or a send failure other than 23, is not reported to the caller.
                tmp_Err.Result = true;
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, "BillFeatures - BillNew error: " + ex.Message + ".");

                // On an exception the bill may already have been swapped in; only the message is
                // returned.
                tmp_Err = ZalvonoException.Get(ex.Message);
            }

            return tmp_Err;
        }

        /// <summary>
        /// Nový aktívny účet - rozvoz jedla.
        /// </summary>
        /// <returns></returns>
        public ZalvonoException BillDeliveryNew()
        {
            ZalvonoException tmp_Err = null;
            tmp_Err = ZalvonoException.GetDefault();

            try
            {
                // Account must be closed (payments types not covered).
                tmp_Err = this.BillAllowActiveChange();
                // Same guard as BillNew: unsent items on the current bill stop the switch.
                if (tmp_Err.Result == false) { return tmp_Err; }


                // New aktívny účet .................................
                cls_BillOpen tmp_BillOpen = new cls_BillOpen(this.AppEngine, u_NewBillOpen: true);
                // Both branches set the device name as sub-bill name and differ only in the fixed
                // Name. BillNew takes the delivery name from a localized resource, while this
                // method uses a literal text.
                if (this.AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_FoodDelivery)
                {
                    tmp_BillOpen.Name = "Donáška";
                    tmp_BillOpen.SubBillName = this.AppEngine.ThisDevice.DeviceName;
                }
                else
                {
                    tmp_BillOpen.Name = "Objednávka";
                    tmp_BillOpen.SubBillName = this.AppEngine.ThisDevice.DeviceName;
                }


                // Nový aktívny účet ...
                lock (this.prp_BillOpen) { this.prp_BillOpen = tmp_BillOpen; }


                // Event ...
                try
                {
                    this.AppEngine.RunTimeData.OnDataChanges(new RunTimeData.cls_DataChangesEventArgs(RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenSelected));
                }
                catch (Exception) { }


                // Unlike BillNew, the new bill is neither sent nor added to the reloaded list
                // here. It stays local with IDNum 0 until BillSend creates it on the service.
                tmp_Err.Result = true;
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, "BillFeatures - New BillDelivery error: " + ex.Message + ".");

                tmp_Err = ZalvonoException.Get(ex.Message);
            }

            return tmp_Err;
        }

        /// <summary>
        /// Načítanie (load) otvoreného účtu.
        /// </summary>
        public async Task<ZalvonoException> BillLoad(Boolean u_CheckIsBusy, long u_IDNum, Boolean u_IgnoreValidation)
        {
            // The whole body runs in a thread-pool task, so the synchronous Wait calls inside
            // block a pool thread rather than the caller. ConfigureAwait(false) lets the await
            // resume on any thread.
            return await Task<ZalvonoException>.Run(() =>
            {
                // ==== ASYNCHRONNY BLOK ====


                // Async variables  
                ZalvonoException tmp_Err = null;
                tmp_Err = ZalvonoException.GetDefault();


                try
                {
                    // Account must be closed (payments types not covered).
                    if (u_IgnoreValidation == false)
                    {
                        // u_IgnoreValidation true skips the unsent-items guard. BillSend,
                        // BillSplitAndSend, BillMoveToOtherTable and BillMerge pass true because
                        // they reload right after their own service calls.
                        tmp_Err = this.BillAllowActiveChange();
                        if (tmp_Err.Result == false) { return tmp_Err; }
                    }


                    // ... reset own driver
                    Task<ZalvonoException> tmp_CheckComm = this.AppEngine.CheckCommunication(u_CheckIsBusy, u_ShowAnyMessage: false);
                    // Waits synchronously for the connection check; a failed check is returned
                    // unchanged.
                    tmp_CheckComm.Wait();
                    if (tmp_CheckComm.Result.Result == false) { return tmp_CheckComm.Result; }


                    OBERONCashRegisterService.BillOpen tmp_BillOpen = null;
                    // GetBillOpen fills tmp_BillOpen through its ref parameter, and the value is
                    // used only after Result is true.
                    tmp_Err = this.AppEngine.WebServiceClient.GetBillOpen(u_IDNum, ref tmp_BillOpen);
                    if (tmp_Err.Result == false)
                    {
                        // Error 2 starts another connection check with messages shown, without
                        // waiting for it. Error 10 empties the active bill through BillClear. Any
                        // other error returns and leaves the current bill in place.
                        if (tmp_Err.ErrNumber == 2) { this.AppEngine.CheckCommunication(u_CheckIsBusy, true); }
                        else if (tmp_Err.ErrNumber == 10) { this.BillClear(); }
                        return tmp_Err;
                    }


                    // u_NewBillOpen false builds a bill for loaded data.
                    cls_BillOpen tmp_CashRegisterBillOpen = new cls_BillOpen(this.AppEngine, u_NewBillOpen: false);
                    // The service data is copied in before the swap below, so the active field
                    // only ever points to a filled bill.
                    tmp_CashRegisterBillOpen.FromWsBillOpen(tmp_BillOpen);

                    // Nový aktívny účet ...
                    lock (this.prp_BillOpen) { this.prp_BillOpen = tmp_CashRegisterBillOpen; }


                    // Event ...
                    try
                    {
                        // The same selection event as BillNew, so views rebuild for the loaded
                        // bill.
                        this.AppEngine.RunTimeData.OnDataChanges(new RunTimeData.cls_DataChangesEventArgs(RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenSelected));
                    }
                    catch (Exception) { }


                    // Ak je true, znamena naberanie noveho uctu ... aj tak overim aj iny stav ...
                    if (this.AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.MobileWaiter && this.BillOpen.IsNewBillOpen == true | this.BillOpen.IsUserCallService)
                    {
                        // informuje personal o budúcom uctovaní...
                        this.CustomerSetCallService(false);


                        // vynullujem zoznam notifikacie ...
                        this.AppEngine.RunTimeData.BillsOpenFeatures.NotificationRemoveFromGeneratedList(this.BillOpen.IDNum);
                    }


                    // Ok.
                    tmp_Err.Result = true;
                }
                catch (Exception ex)
                {
                    // Errors in the async body are logged and returned as a failed result instead
                    // of faulting the task, so callers that Wait on it read Result rather than
                    // catching.
                    this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, "BillFeatures - Load BillOpen error: " + ex.Message + ".");

                    tmp_Err = ZalvonoException.Get(ex.Message);
                }


                // Ok.
                return tmp_Err;


                // ==== /ASYNCHRONNY BLOK ====
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Odoslanie účtu.
        /// </summary>
        /// <returns></returns>
        public ZalvonoException BillSend(Boolean u_CheckIsBusy, Boolean u_PrintOrder)
        {
            ZalvonoException tmp_Err = null;
            tmp_Err = ZalvonoException.GetDefault();

            try
            {
                // ? eMenu ..........................................
                if (this.AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_ReadOnly)
                {
                    // A read-only menu can never send a bill.
                    tmp_Err = ZalvonoException.Get(AppResources.msgbox_FeatureNotAllowed);
                    return tmp_Err;
                }


                // Zistím či su nejaké položky ...
                int tmp_ItemsNeedSend = 0;
                // The count of unsent items decides below whether a service call is needed at all.
                tmp_ItemsNeedSend = this.BillOpen.GetCountItemsNeedToSend();


                // Nie je nič ku odoslaniu a uz je aktivny ucet!!!
                if (this.BillOpen.IDNum != 0 && tmp_ItemsNeedSend == 0)
                {
                    // An existing bill (IDNum non-zero) with nothing unsent returns success
                    // without contacting the service. A new bill (IDNum 0) goes on even with zero
                    // items, so it still gets created.
                    tmp_Err.Result = true;
                    return tmp_Err;
                }


                // Check WS communicatuon ...
                Task<ZalvonoException> tmp_CheckComm = this.AppEngine.CheckCommunication(u_CheckIsBusy, u_ShowAnyMessage: false);
                // The communication check is awaited synchronously through Wait; its failure is
                // returned unchanged.
                tmp_CheckComm.Wait();
                if (tmp_CheckComm.Result.Result == false) { return tmp_CheckComm.Result; }


                // Send to WebServices ...
                long tmp_BillOpenIDNum = 0;
                // Taken before branching because this is the ID the reload at Finish uses. The
                // new-bill branch overwrites it with the ID the service returns.
                tmp_BillOpenIDNum = this.BillOpen.IDNum;

                // IDNum 0 means the bill does not exist on the service yet, so it is created with
                // all its items in one call.
                if (tmp_BillOpenIDNum == 0)
                {
                    // Nový účet ...

                    // New BillOpen ...
                    OBERONCashRegisterService.BillOpen tmp_WsNewBillOpen = null;
                    tmp_WsNewBillOpen = new OBERONCashRegisterService.BillOpen();

                    // ToWsBillOpen converts the local bill and its items into the service type. A
                    // conversion failure aborts before any call.
                    tmp_Err = this.BillOpen.ToWsBillOpen(ref tmp_WsNewBillOpen);
                    if (tmp_Err.Result == false) { return tmp_Err; }

                    // Odoslanie ...
                    tmp_Err = this.AppEngine.WebServiceClient.SetNewBillOpen(tmp_WsNewBillOpen, u_PrintOrder);

                    if (tmp_Err.Result == false)
                    {
                        // Error 2 starts a connection check with messages. Error 25 jumps to
                        // Finish with Result still false, so the bill is reloaded but the caller
                        // still sees the error. Any other error returns without reloading.
                        if (tmp_Err.ErrNumber == 2) { this.AppEngine.CheckCommunication(false, true); }
                        if (tmp_Err.ErrNumber == 25) { goto Finish; }

                        return tmp_Err;
                    }


                    // Vrátené Výsledkom --> IDNum nového uctu ...
                    if (Numerics.IsNumeric(tmp_Err.ExceptionData) == true) { tmp_BillOpenIDNum = System.Convert.ToInt64(tmp_Err.ExceptionData); }

                    // The service returns the new ID as text in ExceptionData. If that text is not
                    // numeric, tmp_BillOpenIDNum keeps its old value 0 and that is what gets
                    // stored.
                    this.BillOpen.IDNum = tmp_BillOpenIDNum;

                    if (this.AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_FoodDelivery)
                    {
                        // In food-delivery mode the last order's ID, send time, delivery time and
                        // total price are copied into the user settings.
                        this.AppEngine.AppConfigurationGARVETRA.UserSettings.CustomerDeliveryData.LastOrderIDNum = this.BillOpen.IDNum;
                        this.AppEngine.AppConfigurationGARVETRA.UserSettings.CustomerDeliveryData.LastOrderDateTimeSend = this.BillOpen.DateTime;
                        this.AppEngine.AppConfigurationGARVETRA.UserSettings.CustomerDeliveryData.LastOrderDateTimeDelivery = this.BillOpen.DateTime_Delivery;
                        this.AppEngine.AppConfigurationGARVETRA.UserSettings.CustomerDeliveryData.LastOrderPriceWithVAT = this.BillOpen.TotalPrice;
                        // Save persists the delivery values just set.
                        this.AppEngine.AppConfigurationGARVETRA.UserSettings.CustomerDeliveryData.Save();
                    }
                }
                else
                {
                    // Existujúci účet ...

                    List<OBERONCashRegisterService.BillOpenItem> tmp_NewItems = new List<OBERONCashRegisterService.BillOpenItem>();
                    // For an existing bill, only items without an IDNum are collected, so items
                    // already on the service are not sent again.
                    foreach (cls_BillOpenItem tmp_BillOpenItem in this.BillOpen.Items)
                    {
                        // Zatial sa nepreberá Parent - udaj je niekde vo vnútri (Object).

                        if (tmp_BillOpenItem.IDNum == 0)
                        {
                            OBERONCashRegisterService.BillOpenItem tmp_Item = new OBERONCashRegisterService.BillOpenItem();
                            // ToWsItem fills the pre-created service item through its ref
                            // parameter.
                            tmp_BillOpenItem.ToWsItem(ref tmp_Item);
                            tmp_NewItems.Add(tmp_Item);
                        }
                    }

                    // Bez položiek ???
                    if (tmp_NewItems.Count == 0)
                    {
                        // No new items counts as success, and no reload follows.
                        tmp_Err.Result = true;
                        return tmp_Err;
                    }

                    // Only the new items go to the service, addressed by the bill's ID;
                    // u_PrintOrder is passed through.
                    tmp_Err = this.AppEngine.WebServiceClient.SetNewBillOpenItems(this.BillOpen.IDNum, tmp_NewItems.ToArray(), u_PrintOrder);

                    if (tmp_Err.Result == false)
                    {
                        if (tmp_Err.ErrNumber == 2) { this.AppEngine.CheckCommunication(u_CheckIsBusy, true); }
                        // Same handling as for a new bill: error 25 still leads to the reload,
                        // other errors return at once.
                        if (tmp_Err.ErrNumber == 25) { goto Finish; }

                        return tmp_Err;
                    }
                }




                // .............

                tmp_Err.Result = true;

                // Both the success path and error 25 end here. The bill is reloaded by ID with
                // validation skipped, so the unsent-items guard in BillLoad cannot refuse the
                // reload.
                Finish:

                // Refresh data ...
                {
                    Task<ZalvonoException> tmp_BillLoad = this.BillLoad(u_CheckIsBusy, tmp_BillOpenIDNum, u_IgnoreValidation: true);
                    tmp_BillLoad.Wait();
                    // A failed reload does not change the returned result, which reflects only the
                    // send.
                    if (tmp_BillLoad.Result.Result == false)
                    {
                        // chybu neevidujem ......
                    }

                    // RefreshUI runs on whatever bill is now active: the reloaded one if loading
                    // worked, otherwise the previous instance.
                    this.BillOpen.RefreshUI();
                }
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, "BillFeatures - Send BillOpen error: " + ex.Message + ".");

                tmp_Err = ZalvonoException.Get(ex.Message);
            }

            return tmp_Err;
        }


        /// <summary>
        /// Uloží údaje o platbách bankovou kartou.
        /// </summary>
        /// <param name="u_CheckIsBusy"></param>
        /// <param name="u_PaymentCash"></param>
        /// <param name="u_PaymentCreditCard"></param>
        /// <param name="u_BillOpen"></param>
        public async Task<ZalvonoException> SetBillOpenDoBankTerminalAsync(Boolean u_CheckIsBusy, decimal u_PaymentCash, decimal u_PaymentCreditCard, cls_BillOpen u_BillOpen)
        {
            ZalvonoException tmp_Err = null;
            tmp_Err = ZalvonoException.GetDefault();

            try
            {
                // MobileWaiter CashRegisterMode..
                if (this.AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode != AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.MobileWaiter)
                {
                    tmp_Err = ZalvonoException.Get(AppResources.msgbox_FeatureNotAllowed);
                    return tmp_Err;
                }


                // These guards read u_BillOpen: it must not be registered yet, must have items,
                // and must have nothing unsent.
                if (u_BillOpen.IsRegistered == true)
                {
                    tmp_Err = ZalvonoException.Get(AppResources.msg_BilRegisterErr_HasRegistered);
                    return tmp_Err;
                }

                if (u_BillOpen.Items.Count == 0)
                {
                    tmp_Err = ZalvonoException.Get(AppResources.msg_BilRegisterErr_NoItems);
                    return tmp_Err;
                }

                if (u_BillOpen.GetCountItemsNeedToSend() != 0)
                {
                    tmp_Err = ZalvonoException.Get(AppResources.msg_Bill_NoSendedBillItems);
                    return tmp_Err;
                }


                // Check communication
                tmp_Err = await this.AppEngine.CheckCommunication(u_CheckIsBusy, u_ShowAnyMessage: false);
                // Unlike most methods here, the connection check is awaited instead of waited on.
                if (tmp_Err.Result == false) { return tmp_Err; }



                // Nastavím spôsob platby bankou ..................................
                OBERONCashRegisterService.BillOpenDoBankTerminalArg tmp_BillOpenDoBankTerminal = new OBERONCashRegisterService.BillOpenDoBankTerminalArg();
                tmp_BillOpenDoBankTerminal.IDNumBillOpen = u_BillOpen.IDNum;
                // The card amount becomes the transaction price. The cash amount is not sent; it
                // only decides the tips below.
                tmp_BillOpenDoBankTerminal.TransactionPrice = u_PaymentCreditCard;

                var tmp_PaymentType = this.AppEngine.RunTimeData.PaymentTypesFeatures.GetPaymentType(PaymentTypesFeatures.cls_PaymentType.enm_BillRegisterType.FiscalBill_CreditCard);

                // When no credit-card payment type is configured, a fixed fallback name is used.
                if (tmp_PaymentType == null)
                {
                    tmp_BillOpenDoBankTerminal.PaymentTypeName = "Platobná karta";
                }
                else
                {
                    tmp_BillOpenDoBankTerminal.PaymentTypeName = tmp_PaymentType.Name;
                }

                // Tips are read from the active BillOpen, not from u_BillOpen. If cash is more
                // than the combined tips, the tips count as paid in cash and the card carries
                // none; otherwise the whole tip goes on the card. Example: preparation 0.50 and
                // service 1.00 make 1.50; cash 2.00 gives card tips 0, while cash of 1.50 or less
                // gives card tips 1.50.
                if (u_PaymentCash > this.BillOpen.TipsPreparation + this.BillOpen.TipsService)
                {
                    tmp_BillOpenDoBankTerminal.TransactionPriceTips = 0.0M;
                }
                else
                {
                    tmp_BillOpenDoBankTerminal.TransactionPrice = u_PaymentCreditCard;
                    tmp_BillOpenDoBankTerminal.TransactionPriceTips = this.BillOpen.TipsPreparation + this.BillOpen.TipsService;
                }


                // With the in-app payment terminal, the active bill's transaction state is checked
                // first. Approved or in progress returns success without starting another payment;
                // BillRefreshAsync is where an in-progress payment gets verified.
                if (this.AppEngine.AppConfigurationGARVETRA.UserSettings.Waiter_PaymentTerminal == true)
                {
                    if (this.BillOpen.PaymentInfo_TransactionState == Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen.BillOpen.enm_PaymentInfo_TransactionState.Approved)
                    {
                        // Už bolo overené.
                        tmp_Err.Result = true;
                        return tmp_Err;
                    }
                    else if (this.BillOpen.PaymentInfo_TransactionState == Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen.BillOpen.enm_PaymentInfo_TransactionState.TransactionInProgress)
                    {
                        // Už inicializované - len overím.
                        tmp_Err.Result = true;
                        return tmp_Err;
                    }

                    // Mobile app ako terminal ...
                    tmp_Err = await this.AppEngine.RunTimeData.PaymentTerminal.PaymentRegisterAsync(tmp_BillOpenDoBankTerminal, this.BillOpen);
                    // A failed registration on the in-app terminal is returned as is.
                    if (tmp_Err.Result == false) { return tmp_Err; }
                }
                else
                {
                    // CashRegister ...
                    tmp_Err = this.AppEngine.WebServiceClient.SetBillOpenDoBankTerminal(tmp_BillOpenDoBankTerminal);
                    // Without the in-app terminal, the cash register service is asked to start its
                    // own bank terminal. Error 2 triggers an awaited connection check that shows
                    // messages.
                    if (tmp_Err.Result == false)
                    {
                        if (tmp_Err.ErrNumber == 2) { await this.AppEngine.CheckCommunication(u_CheckIsBusy, u_ShowAnyMessage: true); }
                        return tmp_Err;
                    }
                }


                // Ok.
                tmp_Err.Result = true;
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, "BillFeatures - SetBillOpenDoBankTerminal error: " + ex.Message + ".");

                tmp_Err = ZalvonoException.Get(ex.Message);
            }

            return tmp_Err;
        }


        /// <summary>
        /// Fiskálny účet bol vystavený.
        /// </summary>
        /// <returns></returns>
        public ZalvonoException BillRegister(Boolean u_CheckIsBusy, Communication.WebServiceClientBase.cls_BillRegisterArg u_BillRegisterArg)
        {
            ZalvonoException tmp_Err = null;
            tmp_Err = ZalvonoException.GetDefault();

            try
            {
                // MobileWaiter CashRegisterMode..
                if (this.AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode != AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.MobileWaiter)
                {
                    tmp_Err = ZalvonoException.Get(AppResources.msgbox_FeatureNotAllowed);
                    return tmp_Err;
                }

                // These guards read the bill through AppEngine.RunTimeData.BillFeatures: it must
                // not be registered, must have items, and must have nothing unsent.
                if (this.AppEngine.RunTimeData.BillFeatures.BillOpen.IsRegistered == true)
                {
                    tmp_Err = ZalvonoException.Get(AppResources.msg_BilRegisterErr_HasRegistered);
                    return tmp_Err;
                }

                if (this.AppEngine.RunTimeData.BillFeatures.BillOpen.Items.Count == 0)
                {
                    tmp_Err = ZalvonoException.Get(AppResources.msg_BilRegisterErr_NoItems);
                    return tmp_Err;
                }

                if (this.AppEngine.RunTimeData.BillFeatures.BillOpen.GetCountItemsNeedToSend() != 0)
                {
                    tmp_Err = ZalvonoException.Get(AppResources.msg_Bill_NoSendedBillItems);
                    return tmp_Err;
                }


                // Check WS communicatuon ...
                Task<ZalvonoException> tmp_CheckComm = this.AppEngine.CheckCommunication(u_CheckIsBusy, u_ShowAnyMessage: false);
                tmp_CheckComm.Wait();
                // The communication check runs synchronously through Wait; a failure returns
                // before registering.
                if (tmp_CheckComm.Result.Result == false) { return tmp_CheckComm.Result; }


                // Nastavím ...
                tmp_Err = this.AppEngine.WebServiceClient.BillRegister(u_BillRegisterArg);
                // The raw result is stored on the bill whether it succeeded or failed.
                this.BillOpen.IsRegisteredResult = tmp_Err;
                // On success the active bill is replaced with an empty one through BillClear; on
                // failure it stays active.
                if (tmp_Err.Result == false)
                {
                    if (tmp_Err.ErrNumber == 2) { this.AppEngine.CheckCommunication(u_CheckIsBusy, true); }
                    return tmp_Err;
                }




                // Clear BillWS ...
                this.BillClear();


                // Ok.
                tmp_Err.Result = true;
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, "BillFeatures - BillRegister error: " + ex.Message + ".");

                tmp_Err = ZalvonoException.Get(ex.Message);
            }

            return tmp_Err;
        }



        /// <summary>
        /// Odoslanie rozdelenej objednavky (Rozdelenie účtu).
        /// </summary>
        /// <param name="u_CheckIsBusy"></param>
        /// <returns></returns>
        public ZalvonoException BillSplitAndSend(Boolean u_CheckIsBusy)
        {
            ZalvonoException tmp_Err = null;
            tmp_Err = ZalvonoException.GetDefault();

            try
            {
                // ? eMenu ..........................................
                if (this.AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_ReadOnly)
                {
                    tmp_Err = ZalvonoException.Get(AppResources.msgbox_FeatureNotAllowed);
                    return tmp_Err;
                }


                // Ak sa nahodou účet nedal odoslať ...
                if (this.BillOpen.GetCountItemsNeedToSend() != 0)
                {
                    // All items must be sent first, because the move call below identifies each
                    // item by its service IDNum, and unsent items still have 0.
                    tmp_Err = ZalvonoException.Get(AppResources.msg_Bill_NoSendedBillItems);
                    return tmp_Err;
                }


                // Ak sa nenachádzajú nejaké vybrané položky na presun
                if (this.BillOpen.GetCountItemsForSplit() == 0)
                {
                    // At least one item needs a non-zero AmountSplit, which the
                    // BillItemAmountSplit methods set.
                    tmp_Err = ZalvonoException.Get(AppResources.msg_BillSendSplitErr_NoSelectedItems);
                    return tmp_Err;
                }


                // Check WS communicatuon ...
                Task<ZalvonoException> tmp_CheckComm = this.AppEngine.CheckCommunication(u_CheckIsBusy, u_ShowAnyMessage: false);
                tmp_CheckComm.Wait();
                // The connection check is waited on synchronously; a failure returns before the
                // new bill is created.
                if (tmp_CheckComm.Result.Result == false) { return tmp_CheckComm.Result; }


                // Nový model účtu s nastavenými údajmi z prepínača, kasa pohľad z budde 0 ...
                cls_BillOpen tmp_BillOpen = new cls_BillOpen(this.AppEngine, u_NewBillOpen: true);
                // The new bill takes the table definition and name of the active one.
                tmp_BillOpen.IDNumBillOpenDefinition = this.AppEngine.RunTimeData.BillFeatures.BillOpen.IDNumBillOpenDefinition;
                tmp_BillOpen.Name = this.AppEngine.RunTimeData.BillFeatures.BillOpen.Name;
                // GetNewSubNameInTable supplies a sub-bill name for the same table, which tells
                // the two bills apart.
                tmp_BillOpen.SubBillName = this.AppEngine.RunTimeData.WaiterTablesFeatures.GetNewSubNameInTable(tmp_BillOpen.IDNumBillOpenDefinition);


                // Nový účet ......
                // New BillOpen ...
                long tmp_BillOpenIDNum = 0;
                OBERONCashRegisterService.BillOpen tmp_WsBillOpen = null;
                tmp_WsBillOpen = new OBERONCashRegisterService.BillOpen();

                // The new, still empty bill is converted for the service; a conversion failure
                // returns before any call.
                tmp_Err = tmp_BillOpen.ToWsBillOpen(ref tmp_WsBillOpen);
                if (tmp_Err.Result == false) { return tmp_Err; }

                // Odoslanie ...
                tmp_Err = this.AppEngine.WebServiceClient.SetNewBillOpen(tmp_WsBillOpen, false);

                if (tmp_Err.Result == false)
                {
                    if (tmp_Err.ErrNumber == 2) { this.AppEngine.CheckCommunication(u_CheckIsBusy, true); }
                    // Error 25 does not abort. The new bill then keeps IDNum 0, no items are
                    // moved, and the refresh below reloads the old bill. Other errors return at
                    // once.
                    if (tmp_Err.ErrNumber != 25) { return tmp_Err; }
                }
                else
                {
                    // Vrátené Výsledkom --> IDNum nového uctu ...
                    if (Numerics.IsNumeric(tmp_Err.ExceptionData) == true) { tmp_BillOpenIDNum = System.Convert.ToInt64(tmp_Err.ExceptionData); }


                    // Musím sa refreshnúť pretože som vytvoril novú účet.
                    tmp_BillOpen.IDNum = tmp_BillOpenIDNum;



                    // Presuniem vybrané položky do nového účtu .............
                    int tmp_Move = 0;

                    foreach (cls_BillOpenItem tmp_BillOpenItem in this.BillOpen.Items)
                    {
                        // Only items with a non-zero AmountSplit move, each by exactly that
                        // amount; for example, AmountSplit 1 on a line of 3 moves 1 unit.
                        if (tmp_BillOpenItem.AmountSplit != 0)
                        {
                            // The move names source bill, item and target bill by their service
                            // IDs.
                            tmp_Err = this.AppEngine.WebServiceClient.SetBillOpenItemMove(this.BillOpen.IDNum, tmp_BillOpenItem.IDNum, tmp_BillOpen.IDNum, tmp_BillOpenItem.AmountSplit);

                            if (tmp_Err.Result == false)
                            {
                                if (tmp_Move != 0)
                                {
                                    // After at least one successful move, the error is wrapped in
                                    // a message naming the new bill and the number of items
                                    // already moved, because the split is then partly done. The
                                    // original error is passed in as the inner one.
                                    tmp_Err = ZalvonoException.Get(String.Format("Nový účet '{0}' bol vytvorený, boli do neho zapísané položky (celkom {1}), avšak došlo k chybe.", tmp_BillOpen.Show_Name, tmp_Move), tmp_Err);
                                }

                                // Prices of the active bill are recalculated locally before
                                // returning, since some split amounts may already be cleared.
                                this.AppEngine.RunTimeData.BillFeatures.BillOpen.CalculatePrices();

                                if (tmp_Err.ErrNumber == 2) { this.AppEngine.CheckCommunication(u_CheckIsBusy, true); }
                                return tmp_Err;
                            }


                            // The split marker is reset only after a successful move, so on
                            // failure the items not yet moved keep their split amounts.
                            tmp_BillOpenItem.AmountSplit = 0;

                            tmp_Move += 1;
                        }
                    }


                    // Ok.
                    tmp_Err.Result = true;
                }


                // Refresh data ...
                {
                    Task<ZalvonoException> tmp_BillLoad = null;
                    // If the new bill got an ID it becomes the active bill; otherwise the old one
                    // is reloaded.
                    if (tmp_BillOpen.IDNum == 0)
                    {
                        // Stará .....
                        tmp_BillLoad = this.BillLoad(u_CheckIsBusy, this.BillOpen.IDNum, u_IgnoreValidation: true);
                    }
                    else
                    {
                        // Nová ....
                        tmp_BillLoad = this.BillLoad(u_CheckIsBusy, tmp_BillOpen.IDNum, u_IgnoreValidation: true);
                    }

                    tmp_BillLoad.Wait();
                    // A failed reload does not change the returned result.
                    if (tmp_BillLoad.Result.Result == false)
                    {
                        // chybu neevidujem ......
                    }

                    // Refreshes the display of whichever bill the reload left active.
                    this.BillOpen.RefreshUI();
                }
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, "BillFeatures - Send BillSplit error: " + ex.Message + ".");

                tmp_Err = ZalvonoException.Get(ex.Message);
            }

            return tmp_Err;
        }


        /// <summary>
        /// Načítanie (refresh) otvoreného účtu.
        /// </summary>
        public ZalvonoException BillRefresh(Boolean u_CheckIsBusy)
        {
            ZalvonoException tmp_Err = ZalvonoException.GetDefault();

            try
            {
                // Task.Run moves the async body to the thread pool, and GetAwaiter().GetResult()
                // blocks until it ends, so its awaits do not need the blocked calling thread.
                // Exceptions come out unwrapped rather than as AggregateException.
                tmp_Err = Task.Run(async () => { return await this.BillRefreshAsync(u_CheckIsBusy); }).GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                // Ok.
                tmp_Err = ZalvonoException.Get("Nepodarila sa aktualizovať otvorený účet.", ex);
            }


            // Ok.
            return tmp_Err;
        }


        /// <summary>
        /// Načítanie (refresh) otvoreného účtu.
        /// </summary>
        public async Task<ZalvonoException> BillRefreshAsync(Boolean u_CheckIsBusy)
        {
            ZalvonoException tmp_Err = null;
            tmp_Err = ZalvonoException.GetDefault();

            try
            {
                // Nie je ledy ziadny aktívny účet ...
                if (BillOpen.IDNum == 0)
                {
                    // A bill never sent (IDNum 0) has nothing to refresh and counts as success.
                    tmp_Err = ZalvonoException.GetOK();
                    return tmp_Err;
                }


                // Refresh data ......

                // ... reset own driver
                tmp_Err = await this.AppEngine.CheckCommunication(u_CheckIsBusy, u_ShowAnyMessage: false);
                // A failed connection check ends the refresh with that result.
                if (tmp_Err.Result == false) { return tmp_Err; }


                // Ak je platobná brána v móde aplikácia ...
                if (this.AppEngine.AppConfigurationGARVETRA.UserSettings.Waiter_PaymentTerminal == true && AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.MobileWaiter && BillOpen != null && BillOpen.PaymentInfo_TransactionState == Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen.BillOpen.enm_PaymentInfo_TransactionState.TransactionInProgress)
                {
                    // This function is set BillOpen ... PaymentInfo_TransactionState (tatto funkcia nastavi BillOpen ... atribut - jeho stavovu premennu) 
                    tmp_Err = await this.AppEngine.RunTimeData.PaymentTerminal.PaymentVerifyAsync(BillOpen.PaymentInfo_TransactionID);
                    // In-app terminal, waiter mode and a payment in progress: PaymentVerifyAsync
                    // updates the bill's transaction state first, and if it fails the refresh
                    // stops.
                    if (tmp_Err.Result == false) { return tmp_Err; }
                }

                // ... a nacitam nove data ...

                OBERONCashRegisterService.BillOpen tmp_BillOpen = null;
                // Reads the current state of the same bill from the service by its ID.
                tmp_Err = this.AppEngine.WebServiceClient.GetBillOpen(BillOpen.IDNum, ref tmp_BillOpen);
                if (tmp_Err.Result == false)
                {
                    if (tmp_Err.ErrNumber == 2) { await this.AppEngine.CheckCommunication(u_CheckIsBusy, true); }
                    // Error 10: in food-delivery mode the bill is kept but marked registered with
                    // an OK result; in other modes it is cleared. Either way listeners get
                    // ActiveBillOpenChangeValues, and the error is still returned.
                    if (tmp_Err.ErrNumber == 10)
                    {
                        if (this.AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_FoodDelivery)
                        {
                            BillOpen.IsRegisteredResult = ZalvonoException.GetOK();
                        }
                        else { this.BillClear(); }

                        try
                        {
                            this.AppEngine.RunTimeData.OnDataChanges(new RunTimeData.cls_DataChangesEventArgs(RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenChangeValues));
                        }
                        catch (Exception) { }
                    }

                    return tmp_Err;
                }


                cls_BillOpen tmp_CashRegisterBillOpen = new cls_BillOpen(this.AppEngine, u_NewBillOpen: false);
                tmp_CashRegisterBillOpen.FromWsBillOpen(tmp_BillOpen);
                // The loaded copy replaces the active bill only when DateTime_LastUpdate differs.
                // Equal timestamps return OK with a no-change text and keep the current instance;
                // when they differ, the new instance holds only what the service returned.
                if (tmp_CashRegisterBillOpen.DateTime_LastUpdate == this.BillOpen.DateTime_LastUpdate)
                {
                    tmp_Err = ZalvonoException.GetOK("Bez zmeny.");
                    return tmp_Err;
                }


                // Nový aktívny účet ...
                lock (this.prp_BillOpen) { this.prp_BillOpen = tmp_CashRegisterBillOpen; }


                // Event ...
                try
                {
                    // ActiveBillOpenChangeValues rather than a selection event, since the same
                    // bill stays active with new values.
                    this.AppEngine.RunTimeData.OnDataChanges(new RunTimeData.cls_DataChangesEventArgs(RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenChangeValues));
                }
                catch (Exception) { }



                // Ok.
                tmp_Err.Result = true;

            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, "BillFeatures - Load BillOpen error: " + ex.Message + ".");

                tmp_Err = ZalvonoException.Get(ex.Message);
            }


            // Ok.
            return tmp_Err;
        }


        /// <summary>
        /// Ostrániť otvorený účet.
        /// </summary>
        public ZalvonoException BillDelete(Boolean u_CheckIsBusy, cls_BillOpen u_BillOpen)
        {
            ZalvonoException tmp_Err = null;
            tmp_Err = ZalvonoException.GetDefault();

            try
            {
                // Nebol zadaný účet ??? (ani IDNum) ....
                if (u_BillOpen == null)
                {
                    // A null bill is refused before any lookup.
                    tmp_Err = ZalvonoException.Get("Chybný (nezadaný) účet pre vymazanie.");
                    return tmp_Err;
                }


                // Su v uctoch polozky? Nemoze sa odstranit ucet s polozkami.  
                foreach (cls_BillOpen tmp_LocalBillOpen in this.AppEngine.RunTimeData.BillsOpenFeatures.BillsOpen)
                {
                    // The local open bills list is searched by IDNum. A matching bill with items
                    // blocks deletion; if no local bill matches, deletion goes ahead without this
                    // check.
                    if (tmp_LocalBillOpen.IDNum != u_BillOpen.IDNum) { continue; }

                    if (tmp_LocalBillOpen.Items != null && tmp_LocalBillOpen.Items.Count > 0)
                    {
                        tmp_Err = ZalvonoException.Get("Otvorený účet nie je možné vymazať, pretože obsahuje položky.");
                        return tmp_Err;
                    }

                    // Only the first match is checked.
                    break;
                }


                // Check WS communicatuon ...
                Task<ZalvonoException> tmp_CheckComm = this.AppEngine.CheckCommunication(u_CheckIsBusy, u_ShowAnyMessage: false);
                tmp_CheckComm.Wait();
                // The connection check is waited on synchronously; a failure returns before
                // deleting.
                if (tmp_CheckComm.Result.Result == false) { return tmp_CheckComm.Result; }


                // Vymazanie účtu ...
                tmp_Err = this.AppEngine.WebServiceClient.DeleteBillOpen(u_BillOpen.IDNum);
                if (tmp_Err.Result == false)
                {
                    // Error 2 starts a connection check with messages, not waited on; the error is
                    // returned.
                    if (tmp_Err.ErrNumber == 2) { this.AppEngine.CheckCommunication(u_CheckIsBusy, true); }
                    return tmp_Err;
                }


                // Ak bol vymazáný účet ktorý je práve aktívny ... reset aktivnog uctu... 
                if (this.AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum == u_BillOpen.IDNum)
                {
                    // Only when the deleted bill is the active one is it replaced with an empty
                    // new bill and ActiveBillOpenSelected raised. Deleting any other bill leaves
                    // the active one alone.
                    cls_BillOpen tmp_BillOpen = new cls_BillOpen(this.AppEngine, u_NewBillOpen: true);

                    // Nový aktívny účet ...
                    lock (this.prp_BillOpen) { this.prp_BillOpen = tmp_BillOpen; }


                    // Event ...
                    try
                    {
                        this.AppEngine.RunTimeData.OnDataChanges(new RunTimeData.cls_DataChangesEventArgs(RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenSelected));
                    }
                    catch (Exception) { }
                }


                // Ok.
                tmp_Err.Result = true;

                // Zoznam otvorených účtov ...
                ZalvonoException tmp_Err2 = null;
                tmp_Err2 = ZalvonoException.GetDefault();
                // The list reload's result goes into tmp_Err2 and is not merged into the returned
                // value, which already has Result true.
                tmp_Err2 = this.AppEngine.RunTimeData.LoadBillsOpen(u_CheckIsBusy, u_LoadBillOpen: true, u_LoadBillOpenDefinition: false);
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, "BillFeatures - DeleteBillOpen error: " + ex.Message + ".");

                tmp_Err = ZalvonoException.Get(ex.Message);
            }


            return tmp_Err;
        }


        /// <summary>
        /// Presunúť otvorený účet.
        /// </summary>
        public ZalvonoException BillMoveToOtherTable(Boolean u_CheckIsBusy, long u_BillOpenDefinition_IDNum)
        {
            ZalvonoException tmp_Err = null;
            tmp_Err = ZalvonoException.GetDefault();

            try
            {
                // MobileWaiter CashRegisterMode..
                if (this.AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode != AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.MobileWaiter)
                {
                    // Moving a bill to another table is allowed only in waiter mode.
                    tmp_Err = ZalvonoException.Get(AppResources.msgbox_FeatureNotAllowed);
                    return tmp_Err;
                }


                // Ak sa nahodou účet nedal odoslať ...
                if (this.BillOpen.GetCountItemsNeedToSend() != 0)
                {
                    // Items are moved by service ID, so unsent items must go first.
                    tmp_Err = ZalvonoException.Get(AppResources.msg_Bill_NoSendedBillItems);
                    return tmp_Err;
                }


                // Účet bez položiek ....
                if (this.BillOpen.Items.Count == 0)
                {
                    // A bill without items has nothing to move and is refused.
                    tmp_Err = ZalvonoException.Get(AppResources.msg_Bill_NotItems);
                    return tmp_Err;
                }


                // Check WS communicatuon ...
                Task<ZalvonoException> tmp_CheckComm = this.AppEngine.CheckCommunication(u_CheckIsBusy, u_ShowAnyMessage: false);
                tmp_CheckComm.Wait();
                // The connection check is waited on synchronously before the target bill is
                // created.
                if (tmp_CheckComm.Result.Result == false) { return tmp_CheckComm.Result; }


                // Vytvorenie novej Bill a odoslanie na WebServices ..............
                // Nový model účtu s nastavenými údajmi z prepínača, kasa pohľad z budde 0 ...
                cls_BillOpen tmp_BillOpen = new cls_BillOpen(this.AppEngine, u_NewBillOpen: true);
                // The target bill takes its table and name from the chosen definition; no sub-bill
                // name is passed.
                tmp_BillOpen.SetBillOpenDefinition(u_BillOpenDefinition_IDNum, null);


                // ... vytvorenie ...
                long tmp_BillOpenIDNum = 0;
                OBERONCashRegisterService.BillOpen tmp_WsBillOpen = null;
                tmp_WsBillOpen = new OBERONCashRegisterService.BillOpen();

                tmp_Err = tmp_BillOpen.ToWsBillOpen(ref tmp_WsBillOpen);
                // The new bill is converted and created on the service before any item moves,
                // because the moves need its ID.
                if (tmp_Err.Result == false) { return tmp_Err; }

                // Odoslanie ...
                tmp_Err = this.AppEngine.WebServiceClient.SetNewBillOpen(tmp_WsBillOpen, false);

                if (tmp_Err.Result == false)
                {
                    if (tmp_Err.ErrNumber == 2) { this.AppEngine.CheckCommunication(u_CheckIsBusy, true); }
                    // A failure to create the target bill returns before anything has moved.
                    return tmp_Err;
                }


                // Vrátené Výsledkom --> IDNum nového uctu ...
                if (Numerics.IsNumeric(tmp_Err.ExceptionData) == true) { tmp_BillOpenIDNum = System.Convert.ToInt64(tmp_Err.ExceptionData); }


                // Musím sa refreshnúť pretože som vytvoril novú účet ......
                tmp_BillOpen.IDNum = tmp_BillOpenIDNum;



                // Presuniem položky a následne odstránim pôvodný účet ...
                int tmp_Move = 0;

                foreach (cls_BillOpenItem tmp_BillOpenItem in this.BillOpen.Items)
                {
                    // Each item moves with its full Amount_Unit, identified by its service IDNum.
                    tmp_Err = this.AppEngine.WebServiceClient.SetBillOpenItemMove(this.BillOpen.IDNum, tmp_BillOpenItem.IDNum, tmp_BillOpen.IDNum, tmp_BillOpenItem.ItemValues.Amount_Unit);

                    if (tmp_Err.Result == false)
                    {
                        if (tmp_Move != 0)
                        {
                            // After at least one moved item, the error names the new bill and the
                            // count already moved.
                            tmp_Err = ZalvonoException.Get(String.Format("Nový účet '{0}' bol vytvorený, boli do neho zapísané položky (celkom {1}), avšak došlo k chybe.", tmp_BillOpen.Show_Name, tmp_Move), tmp_Err);
                        }

                        // The source bill's prices are recalculated locally before returning.
                        this.AppEngine.RunTimeData.BillFeatures.BillOpen.CalculatePrices();

                        if (tmp_Err.ErrNumber == 2) { this.AppEngine.CheckCommunication(u_CheckIsBusy, true); }
                        return tmp_Err;
                    }


                    // Counts successful moves for the messages above and below.
                    tmp_Move += 1;
                }



                // Vymazanie starého účtu ...
                tmp_Err = this.BillDelete(u_CheckIsBusy, this.BillOpen);
                // The old bill is deleted through BillDelete. Because it is still the active bill
                // at this point, BillDelete also swaps in an empty bill.
                if (tmp_Err.Result == false)
                {
                    // The delete error is wrapped with the new bill's name and the move count,
                    // since the items already sit on the new bill.
                    tmp_Err = ZalvonoException.Get(String.Format("Nový účet '{0}' bol vytvorený, boli do neho zapísané položky (celkom {1}), avšak došlo k chybe pri odstraňovaní pôvodného.", tmp_BillOpen.Show_Name, tmp_Move), tmp_Err);
                    return tmp_Err;
                }


                // Refresh data ...
                {
                    // Loads the new bill as active, skipping the unsent-items guard.
                    Task<ZalvonoException> tmp_BillLoad = this.BillLoad(u_CheckIsBusy, tmp_BillOpen.IDNum, u_IgnoreValidation: true);
                    tmp_BillLoad.Wait();
                    if (tmp_BillLoad.Result.Result == false)
                    {
                        // A failed load becomes a wrapped error naming the new bill and the move
                        // count, while the move itself has already happened.
                        tmp_Err = ZalvonoException.Get(String.Format("Nový účet '{0}' bol vytvorený, boli do neho zapísané položky (celkom {1}), avšak došlo k chybe pri jeho načítaní.", tmp_BillOpen.Show_Name, tmp_Move), tmp_BillLoad.Result);
                    }

                    // If loading failed, BillOpen is still the empty bill BillDelete left, and
                    // RefreshUI runs on that.
                    this.BillOpen.RefreshUI();
                }
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, "BillFeatures - Send BillMoveToOtherTable error: " + ex.Message + ".");

                tmp_Err = ZalvonoException.Get(ex.Message);
            }

            return tmp_Err;
        }



        /// <summary>
        /// Presunie aktívny účet s položkami na iný účet. Po pokonaní WS funkcie je nový účet !!!
        /// </summary>
        /// <param name="u_CheckIsBusy"></param>
        /// <param name="u_BillOpen_IDNum"></param>
        /// <returns></returns>
        public ZalvonoException BillMerge(Boolean u_CheckIsBusy, long u_BillOpen_IDNum)
        {
            ZalvonoException tmp_Err = null;
            tmp_Err = ZalvonoException.GetDefault();

            try
            {
                // MobileWaiter CashRegisterMode..
                if (this.AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode != AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.MobileWaiter)
                {
                    // Merging is allowed only in waiter mode.
                    tmp_Err = ZalvonoException.Get(AppResources.msgbox_FeatureNotAllowed);
                    return tmp_Err;
                }


                // Ak sa nahodou účet nedal odoslať ...
                if (this.BillOpen.GetCountItemsNeedToSend() != 0)
                {
                    tmp_Err = ZalvonoException.Get(AppResources.msg_Bill_NoSendedBillItems);
                    return tmp_Err;
                }


                // Účet bez položiek ....
                if (this.BillOpen.Items.Count == 0)
                {
                    // A bill without items has nothing to merge.
                    tmp_Err = ZalvonoException.Get(AppResources.msg_Bill_NotItems);
                    return tmp_Err;
                }


                // Cielovy ucet nemoze byt rovnaky ako zdrojovy ...
                if (this.BillOpen.IDNum == u_BillOpen_IDNum)
                {
                    // Equal source and target IDs are refused before any service call.
                    tmp_Err = ZalvonoException.Get("Zdrojový a cieľový účet nemôžu byť rovnaký.");
                    return tmp_Err;
                }


                // Check WS communicatuon ...
                Task<ZalvonoException> tmp_CheckComm = this.AppEngine.CheckCommunication(u_CheckIsBusy, u_ShowAnyMessage: true);
                // Here the connection check shows its messages, unlike the other operations in
                // this class.
                tmp_CheckComm.Wait();
                if (tmp_CheckComm.Result.Result == false) { return tmp_CheckComm.Result; }


                // Overenie existencie cieľového účtu  ...
                OBERONCashRegisterService.BillOpen tmp_BillOpen = null;
                tmp_BillOpen = new OBERONCashRegisterService.BillOpen();
                // The target is fetched only to prove that it exists; the returned data is not
                // used.
                tmp_Err = this.AppEngine.WebServiceClient.GetBillOpen(u_BillOpen_IDNum, ref tmp_BillOpen);
                if (tmp_Err.Result == false)
                {
                    if (tmp_Err.ErrNumber == 2) { this.AppEngine.CheckCommunication(u_CheckIsBusy, true); }
                    return tmp_Err;
                }


                // Presuniem položky a následne odstránim pôvodný účet ...
                int tmp_Move = 0;
                foreach (cls_BillOpenItem tmp_BillOpenItem in this.BillOpen.Items)
                {
                    // Each item moves with its full Amount_Unit straight into the existing target
                    // bill.
                    tmp_Err = this.AppEngine.WebServiceClient.SetBillOpenItemMove(this.BillOpen.IDNum, tmp_BillOpenItem.IDNum, u_BillOpen_IDNum, tmp_BillOpenItem.ItemValues.Amount_Unit);

                    if (tmp_Err.Result == false)
                    {
                        if (tmp_Move != 0)
                        {
                            // A partial merge is reported with the number of items already moved.
                            tmp_Err = ZalvonoException.Get(String.Format("Do cieľového účtu boli zapísané položky (celkom {0}), avšak došlo k chybe.", tmp_Move), tmp_Err);
                        }

                        this.AppEngine.RunTimeData.BillFeatures.BillOpen.CalculatePrices();

                        if (tmp_Err.ErrNumber == 2) { this.AppEngine.CheckCommunication(u_CheckIsBusy, true); }
                        return tmp_Err;
                    }


                    tmp_Move += 1;
                }


                // Vymazanie starého účtu ...
                tmp_Err = this.BillDelete(u_CheckIsBusy, this.BillOpen);
                if (tmp_Err.Result == false)
                {
                    // Delete failure after moving is wrapped with the move count.
                    tmp_Err = ZalvonoException.Get(String.Format("Do nového účtu boli položky presunuté (celkom {0}), avšak došlo k chybe pri odstraňovaní pôvodného.", tmp_Move), tmp_Err);
                    return tmp_Err;
                }


                // Refresh data ...
                {
                    // The target bill becomes active through the reload, skipping the unsent-items
                    // guard.
                    Task<ZalvonoException> tmp_BillLoad = this.BillLoad(u_CheckIsBusy, u_BillOpen_IDNum, u_IgnoreValidation: true);
                    tmp_BillLoad.Wait();
                    if (tmp_BillLoad.Result.Result == false)
                    {
                        // A failed load replaces the result with the load error.
                        tmp_Err = tmp_BillLoad.Result;
                    }

                    this.BillOpen.RefreshUI();
                }
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, "BillFeatures - Send BillMerge error: " + ex.Message + ".");

                tmp_Err = ZalvonoException.Get(ex.Message);
            }

            return tmp_Err;
        }


        /// <summary>
        /// Tlač objednávky.
        /// </summary>
        /// <returns></returns>
        public ZalvonoException PrintOrder(Boolean u_CheckIsBusy)
        {
            ZalvonoException tmp_Err = null;
            tmp_Err = ZalvonoException.GetDefault();

            try
            {
                // Ak sa nachádzajú neodoslané položky ...
                int tmp_ItemCountNeedSend = 0;
                tmp_ItemCountNeedSend = this.BillOpen.GetCountItemsNeedToSend();
                if (tmp_ItemCountNeedSend > 0)
                {
                    // Unsent items must be sent first; the message names the bill and the count.
                    tmp_Err = ZalvonoException.Get(String.Format(AppResources.lbl_WaiterTables_UnsendItems, this.BillOpen.Name, tmp_ItemCountNeedSend));
                    return tmp_Err;
                }

                // Ak sa nenachádzajú nevytlačené položky ...
                int tmp_ItemCount = 0;
                // Counts items not yet printed.
                tmp_ItemCount = this.BillOpen.GetCountItemsNotOrderBook();
                if (tmp_ItemCount == 0)
                {
                    // Zero unprinted items refuses the print with a message naming the bill.
                    tmp_Err = ZalvonoException.Get(String.Format(AppResources.lbl_Waiter_BillItemPrinted, this.BillOpen.Name));
                    return tmp_Err;
                }


                // Check WS communicatuon ...
                Task<ZalvonoException> tmp_CheckComm = this.AppEngine.CheckCommunication(u_CheckIsBusy, u_ShowAnyMessage: false);
                tmp_CheckComm.Wait();
                if (tmp_CheckComm.Result.Result == false) { return tmp_CheckComm.Result; }



                // Only the bill ID is passed to the print call.
                tmp_Err = this.AppEngine.WebServiceClient.PrintOrder(this.BillOpen.IDNum);
                if (tmp_Err.Result == false)
                {
                    if (tmp_Err.ErrNumber == 2) { this.AppEngine.CheckCommunication(u_CheckIsBusy, true); }
                    return tmp_Err;
                }

                tmp_Err.Result = true;
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, "BillFeatures - PrintOrder error: " + ex.Message + ".");

                tmp_Err = ZalvonoException.Get(ex.Message);
            }

            return tmp_Err;
        }

        /// <summary>
        /// Prázdny (initial) account.
        /// </summary>
        /// <returns></returns>
        public ZalvonoException BillClear()
        {
            ZalvonoException tmp_Err = null;
            tmp_Err = ZalvonoException.GetDefault();

            try
            {
                // New aktívny účet ...
                cls_BillOpen tmp_BillOpen = new cls_BillOpen(this.AppEngine, u_NewBillOpen: true);
                // The lock is taken on the old instance, then the field is pointed at the new
                // empty bill.
                lock (this.prp_BillOpen) { this.prp_BillOpen = tmp_BillOpen; }


                // Reset.
                if (this.prp_BillOpenItemSelected != null)
                {
                    // A selected item is replaced with a new empty cls_BillOpenItem rather than
                    // null, and only when one was selected; a null selection stays null.
                    lock (this.prp_BillOpenItemSelected) { this.prp_BillOpenItemSelected = new cls_BillOpenItem(this.AppEngine); }
                }


                // Event ...
                try
                {
                    // Listeners get ActiveBillOpenSelected, as when a different bill is chosen.
                    this.AppEngine.RunTimeData.OnDataChanges(new RunTimeData.cls_DataChangesEventArgs(RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenSelected));
                }
                catch (Exception) { }


                // Ok.
                tmp_Err.Result = true;
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, "BillFeatures - BillClear error: " + ex.Message + ".");

                tmp_Err = ZalvonoException.Get(ex.Message);
            }

            return tmp_Err;
        }



        /// <summary>
        /// Nastaví callService pre personál na aktívnom účte.
        /// </summary>
        /// <param name="u_CustomerCallService"></param>
        /// <returns></returns>
        public ZalvonoException CustomerSetCallService(Boolean u_CustomerCallService)
        {
            ZalvonoException tmp_Err = null;
            tmp_Err = ZalvonoException.GetDefault();


            try
            {
                // Nie je aktívny účet .......
                if (String.IsNullOrWhiteSpace(this.BillOpen.Name) == true)
                {
                    // A bill without a name counts as no active bill.
                    tmp_Err = ZalvonoException.Get(AppResources.msg_BillOpen_AnyActiveBill);
                    return tmp_Err;
                }



                // Call Service ........

                // Check WS communicatuon ...
                Task<ZalvonoException> tmp_CheckComm = this.AppEngine.CheckCommunication();
                // Uses CheckCommunication's default arguments.
                tmp_CheckComm.Wait();
                if (tmp_CheckComm.Result.Result == false) { return tmp_CheckComm.Result; }


                OBERONCashRegisterService.BillOpenStateArg tmp_BillOpenState = new OBERONCashRegisterService.BillOpenStateArg();
                tmp_BillOpenState.IDNumBillOpen = this.BillOpen.IDNum;
                tmp_BillOpenState.UserCallService = u_CustomerCallService;
                // The current payment request and tips are copied from the bill, because the state
                // call carries all of them together with the call-service flag. The enum is cast
                // between the library type and the service type by its underlying value.
                tmp_BillOpenState.UserRequiredPayment = (OBERONCashRegisterService.BillOpen.enm_IsUserRequiredPayment)this.BillOpen.IsUserRequiredPayment;
                tmp_BillOpenState.TipsService = this.BillOpen.TipsService;
                tmp_BillOpenState.TipsPreparation = this.BillOpen.TipsPreparation;


                tmp_Err = this.AppEngine.WebServiceClient.SetBillOpenState(tmp_BillOpenState);
                if (tmp_Err.Result == false)
                {
                    // Error 2 starts a connection check with messages, not waited on.
                    if (tmp_Err.ErrNumber == 2) { this.AppEngine.CheckCommunication(true, true); }
                    return tmp_Err;
                }

                // Ok.
                tmp_Err.Result = true;


            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, $"{CONST_ClassName} - CustomerSetCallService error: {ex.Message}.");

                tmp_Err = ZalvonoException.Get(ex.Message);
            }


            // Ok.
            return tmp_Err;
        }


        /// <summary>
        /// Začiatok bankovej operácie ...
        /// </summary>
        /// <param name="u_PaymentMethod"></param>
        /// <param name="u_TipService"></param>
        /// <param name="u_Preparation"></param>
        /// <returns></returns>
        public ZalvonoException CustomerSetPaymentTypeAndTips(Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen.BillOpen.enm_IsUserRequiredPayment u_PaymentMethod, decimal u_TipService, decimal u_Preparation)
        {
            ZalvonoException tmp_Err = null;
            tmp_Err = ZalvonoException.GetDefault();

            try
            {
                // Check WS communicatuon ...
                Task<ZalvonoException> tmp_CheckComm = this.AppEngine.CheckCommunication();
                tmp_CheckComm.Wait();
                // The connection check is waited on synchronously before the state call.
                if (tmp_CheckComm.Result.Result == false) { return tmp_CheckComm.Result; }


                OBERONCashRegisterService.BillOpenStateArg tmp_BillOpenState = new OBERONCashRegisterService.BillOpenStateArg();
                tmp_BillOpenState.IDNumBillOpen = this.BillOpen.IDNum;
                // Sending a payment choice also clears the call-service flag.
                tmp_BillOpenState.UserCallService = false;
                // Payment choice and both tip parts come from the arguments, not from the bill.
                tmp_BillOpenState.UserRequiredPayment = (OBERONCashRegisterService.BillOpen.enm_IsUserRequiredPayment)u_PaymentMethod;
                tmp_BillOpenState.TipsService = u_TipService;
                tmp_BillOpenState.TipsPreparation = u_Preparation;

                tmp_Err = this.AppEngine.WebServiceClient.SetBillOpenState(tmp_BillOpenState);
                if (tmp_Err.Result == false)
                {
                    if (tmp_Err.ErrNumber == 2) { this.AppEngine.CheckCommunication(true, true); }
                    return tmp_Err;
                }

                // Ok.
                tmp_Err.Result = true;
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, $"{CONST_ClassName} - CustomerSetPaymentTypeAndTips error: {ex.Message}.");

                tmp_Err = ZalvonoException.Get(ex.Message);
            }


            // Ok.
            return tmp_Err;
        }

        #endregion



        /// <summary>
        /// Uloženie prijatej (uhradenej platby).
        /// </summary>
        /// <param name="u_BillOpenPayment">Object payment.</param>
        public ZalvonoException SetPayment(cls_BillOpenPayment u_BillOpenPayment)
        {
            ZalvonoException tmp_Err = null;
            tmp_Err = ZalvonoException.GetDefault();


            try
            {
                // A bill without a name counts as no active bill.
                if (String.IsNullOrWhiteSpace(this.BillOpen.Name) == true)
                {
                    tmp_Err = ZalvonoException.Get(AppResources.msg_BillOpen_AnyActiveBill);
                    return tmp_Err;
                }



                // .............

                // Check WS communicatuon ...
                Task<ZalvonoException> tmp_CheckComm = this.AppEngine.CheckCommunication();
                tmp_CheckComm.Wait();
                if (tmp_CheckComm.Result.Result == false) { return tmp_CheckComm.Result; }


                OBERONCashRegisterService.BillOpenPaymentArg tmp_BillOpenPayment = new OBERONCashRegisterService.BillOpenPaymentArg();
                tmp_BillOpenPayment.IDNumBillOpen = this.BillOpen.IDNum;
                tmp_BillOpenPayment.TerminalID = u_BillOpenPayment.TerminalID;
                tmp_BillOpenPayment.TransactionID = u_BillOpenPayment.TransactionID;
                // The transaction time is converted to the service's SOAP date format.
                tmp_BillOpenPayment.TransactionDateTime = DateAndTime.Convert_DateTime_ToSOAP(u_BillOpenPayment.TransactionDateTime);
                tmp_BillOpenPayment.TransactionPrice = u_BillOpenPayment.TransactionPrice;
                tmp_BillOpenPayment.TransactionPriceTips = u_BillOpenPayment.TransactionPriceTips;
                tmp_BillOpenPayment.TransactionInfoText = u_BillOpenPayment.TransactionInfoText;
                // The state is cast through byte to the service enum, so both enums must share the
                // same numeric values.
                tmp_BillOpenPayment.TransactionState = (OBERONCashRegisterService.BillOpenPaymentArg.enm_TransactionState)(byte)u_BillOpenPayment.TransactionState;


                // Only the bill ID ties the payment to the active bill; the rest comes from
                // u_BillOpenPayment.
                tmp_Err = this.AppEngine.WebServiceClient.SetBillOpenPayment(tmp_BillOpenPayment);
                if (tmp_Err.Result == false)
                {
                    if (tmp_Err.ErrNumber == 2) { this.AppEngine.CheckCommunication(true, true); }
                    return tmp_Err;
                }


                // Ok.
                tmp_Err.Result = true;
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, $"{CONST_ClassName} - SetBillOpenPayment error: {ex.Message}.");

                tmp_Err = ZalvonoException.Get(ex.Message);
            }


            // Ok.
            return tmp_Err;
        }



        /// <summary>
        /// Nastaviť zľavu na celý účet.
        /// </summary>
        /// <param name="u_DiscountPercento"></param>
        public ZalvonoException SetDiscount(decimal u_DiscountPercento)
        {
            ZalvonoException tmp_Err = null;
            tmp_Err = ZalvonoException.GetDefault();


            try
            {
                // %
                if (u_DiscountPercento < 0)
                {
                    // Only negative values are rejected here; no upper limit is checked.
                    tmp_Err = ZalvonoException.Get("Zľava nemôže byť záporná.");
                    return tmp_Err;
                }


                if (String.IsNullOrWhiteSpace(this.BillOpen.Name) == true)
                {
                    tmp_Err = ZalvonoException.Get(AppResources.msg_BillOpen_AnyActiveBill);
                    return tmp_Err;
                }


                // Unsent items block the discount, since the refresh afterwards can replace the
                // bill with the service copy.
                if (this.AppEngine.RunTimeData.BillFeatures.BillOpen.GetCountItemsNeedToSend() != 0)
                {
                    tmp_Err = ZalvonoException.Get(AppResources.msg_Bill_NoSendedBillItems);
                    return tmp_Err;
                }


                // .............

                // Check WS communicatuon ...
                Task<ZalvonoException> tmp_CheckComm = this.AppEngine.CheckCommunication();
                tmp_CheckComm.Wait();
                if (tmp_CheckComm.Result.Result == false) { return tmp_CheckComm.Result; }


                // The discount is applied on the service by bill ID.
                tmp_Err = this.AppEngine.WebServiceClient.SetBillOpenDiscount(this.BillOpen.IDNum, u_DiscountPercento);

                if (tmp_Err.Result == false)
                {
                    if (tmp_Err.ErrNumber == 2) { this.AppEngine.CheckCommunication(true, true); }
                    return tmp_Err;
                }


                // Refresh ...
                tmp_Err = this.BillRefresh(false);
                // BillRefresh(false) fetches the recalculated bill. A refresh failure becomes the
                // result even though the discount has already been applied.
                if (tmp_Err.Result == false) { return tmp_Err; }


                // Ok.
                tmp_Err.Result = true;
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, "BillFeatures - SetDiscount error: " + ex.Message + ".");

                tmp_Err = ZalvonoException.Get(ex.Message);
            }


            // Ok.
            return tmp_Err;
        }


        /// <summary>
        /// Nastaviť zľavu z položky.
        /// </summary>
        /// <param name="u_DiscountPercento"></param>
        public ZalvonoException SetItemDiscount(long IDNumBillOpenItem, decimal u_DiscountPercento)
        {
            ZalvonoException tmp_Err = null;
            tmp_Err = ZalvonoException.GetDefault();


            try
            {
                // %
                if (u_DiscountPercento < 0)
                {
                    tmp_Err = ZalvonoException.Get("Zľava nemôže byť záporná.");
                    return tmp_Err;
                }


                if (IDNumBillOpenItem == 0)
                {
                    // An item ID of 0 is an unsent item, which has no service record to discount.
                    tmp_Err = ZalvonoException.Get("Zľavu je možné uplatniť len na už odoslanú položku.");
                    return tmp_Err;
                }


                if (String.IsNullOrWhiteSpace(this.BillOpen.Name) == true)
                {
                    tmp_Err = ZalvonoException.Get(AppResources.msg_BillOpen_AnyActiveBill);
                    return tmp_Err;
                }


                // .............

                // Check WS communicatuon ...
                Task<ZalvonoException> tmp_CheckComm = this.AppEngine.CheckCommunication();
                tmp_CheckComm.Wait();
                if (tmp_CheckComm.Result.Result == false) { return tmp_CheckComm.Result; }


                // Addressed by bill ID and item ID.
                tmp_Err = this.AppEngine.WebServiceClient.SetBillOpenItemDiscount(this.BillOpen.IDNum, IDNumBillOpenItem, u_DiscountPercento);

                if (tmp_Err.Result == false)
                {
                    if (tmp_Err.ErrNumber == 2) { this.AppEngine.CheckCommunication(true, true); }
                    return tmp_Err;
                }


                // Refresh BillOpen ...
                tmp_Err = this.BillRefresh(false);
                // Pulls the recalculated bill. A failure is returned even though the discount has
                // already been applied.
                if (tmp_Err.Result == false) { return tmp_Err; }


                // Ok.
                tmp_Err.Result = true;
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, "BillFeatures - SetItemDiscount error: " + ex.Message + ".");

                tmp_Err = ZalvonoException.Get(ex.Message);
            }


            // Ok.
            return tmp_Err;
        }




        /// <summary>
        /// Pridať položku.
        /// </summary>
        /// <param name="u_StockCard"></param>
        /// <returns></returns>
        public ZalvonoException BillItemAdd(cls_StockCard u_StockCard, decimal u_Amount, Boolean u_SideDish = false)
        {
            ZalvonoException tmp_Err = null;
            tmp_Err = ZalvonoException.GetDefault();

            try
            {
                // Each guard here calls ZalvonoException.Throw; whatever it raises is caught at
                // the end, logged and returned as a failed result.
                if (u_StockCard == null) { ZalvonoException.Throw("Parameter 'u_StockCard' nie je zadaný."); }


                // ? eMenu ..........................................
                if (this.AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_ReadOnly) { ZalvonoException.Throw(AppResources.msg_BillSendErr_eMenuReadOnly); }


                // ? rozvoz ............................. ....
                if (this.AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_FoodDelivery && this.BillOpen.IDNum != 0)
                {
                    // Food delivery allows edits only before the order is sent, while IDNum is 0.
                    ZalvonoException.Throw(AppResources.msg_BillSendErr_FoodDelivery_Sended);
                }


                // ? Čašník a nieje dostupná skladová karta ....
                if (this.AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode != AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.MobileWaiter && u_StockCard.Unavailable == true)
                {
                    // An unavailable stock card blocks only modes other than waiter; the waiter
                    // may still add it.
                    ZalvonoException.Throw(String.Format(AppResources.msg_BillItemAdd_StockCardUnavailable, u_StockCard.Name));
                }


                if (String.IsNullOrWhiteSpace(u_StockCard.Name) == true)
                {
                    ZalvonoException.Throw("Chybný objekt skladovej karty (názov nie je zadaný).");
                }


                // These checks read the bill through AppEngine.RunTimeData.BillFeatures.BillOpen,
                // while the edits below use this.BillOpen.
                if (this.AppEngine.RunTimeData.BillFeatures.BillOpen == null)
                {
                    ZalvonoException.Throw("V tejto chvíli nie je aktívny žiadny účet.");
                }


                if (this.AppEngine.RunTimeData.BillFeatures.BillOpen.Items == null)
                {
                    ZalvonoException.Throw("Aktívny účet nemá inicializovaný zoznam položiek.");
                }


                if (String.IsNullOrWhiteSpace(this.AppEngine.RunTimeData.BillFeatures.BillOpen.Name) == true)
                {
                    ZalvonoException.Throw("V tejto chvíli nie je aktívny žiadny účet (nie je zadaný názov účtu).");
                }

                // Transaction State - InProgress | Approved
                if (this.AppEngine.RunTimeData.BillFeatures.BillOpen.PaymentInfo_TransactionState == Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen.BillOpen.enm_PaymentInfo_TransactionState.Approved || this.AppEngine.RunTimeData.BillFeatures.BillOpen.PaymentInfo_TransactionState == Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen.BillOpen.enm_PaymentInfo_TransactionState.TransactionInProgress)
                {
                    // A bill with an approved or in-progress card payment is frozen for item
                    // changes; the same check guards delete and amount edits.
                    ZalvonoException.Throw(AppResources.msg_BillItem_NotEditHasPayment);
                }




                // Neni zapnuta direktivita na separovanie produktov, pridam do zoznamu ...
                bool tmp_IsMerge = false;
                cls_BillOpenItem tmp_BillOpenItem = null;
                // Waiter mode with Waiter_MergeItems off always adds a new line; any other
                // combination may merge into an existing line.
                if (this.prp_AppEngine.AppConfigurationGARVETRA.UserSettings.Waiter_MergeItems == false && this.AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.MobileWaiter)
                {
                    // Pridaj produkt ...
                    tmp_BillOpenItem = new cls_BillOpenItem(this.AppEngine);
                    tmp_BillOpenItem.FromStockCard(u_StockCard, u_Amount);
                    // A new line is built from the stock card with u_Amount and appended;
                    // u_SideDish is not applied in this branch.
                    this.BillOpen.Items.Add(tmp_BillOpenItem);

                    if (String.IsNullOrEmpty(u_StockCard.NumberLinkedItem) == false)
                    {
                        // A card with NumberLinkedItem pulls in its linked card as a separate line
                        // with the same amount. The helper's result is not checked.
                        z_AddLinkedItem(u_StockCard.NumberLinkedItem, u_Amount);
                    }
                }
                else
                {
                    // Alebo nie je zapnuta direktivita alebo je off ....

                    // Existujúca polozka od odkonca (odkonka nd treba robit posuny indexov) ...
                    for (int i = this.BillOpen.Items.Count - 1; i >= 0; i--)
                    {
                        // .....
                        if (this.BillOpen.Items[i].CourseSeparatorAfter == true || this.BillOpen.Items[i].SideDishSeparator == true)
                        {
                            // Walking back from the end, a course or side-dish separator ends the
                            // search, so lines before a separator never merge. Example: [card 5,
                            // card 7 with CourseSeparatorAfter]; adding card 5 stops at card 7 and
                            // appends a new line.
                            break;
                        }


                        // Ak sa nasla nestlaciter, nema poznamku ...
                        if (this.BillOpen.Items[i].ItemValues.IDNum_StockCard == u_StockCard.IDNum && this.BillOpen.Items[i].CanEdit == true && String.IsNullOrEmpty(this.BillOpen.Items[i].PrinterOrderNotice))
                        {
                            // Merges into the latest editable line for the same stock card that
                            // has no printer notice.
                            tmp_IsMerge = true;

                            // BillItemAmountIncrease also adjusts the line's linked item and
                            // raises the change event, so no new line and no linked line is added.
                            // A failure there is returned as is.
                            tmp_Err = this.BillItemAmountIncrease(this.BillOpen.Items[i], u_Amount);
                            if (tmp_Err.Result == false) { return tmp_Err; }
                            // Only one line is merged.
                            break;
                        }
                    }


                    // Pridaj produkt ...
                    if (tmp_IsMerge == false)
                    {
                        tmp_BillOpenItem = new cls_BillOpenItem(this.AppEngine);
                        tmp_BillOpenItem.FromStockCard(u_StockCard, u_Amount);

                        // u_SideDish marks a newly created line in this branch as a separator, so
                        // later merges stop at it.
                        if (u_SideDish == true) { tmp_BillOpenItem.SideDishSeparator = true; }

                        this.BillOpen.Items.Add(tmp_BillOpenItem);

                        if (String.IsNullOrEmpty(u_StockCard.NumberLinkedItem) == false)
                        {
                            // The linked item is added after the main item, with the same amount.
                            z_AddLinkedItem(u_StockCard.NumberLinkedItem, u_Amount);
                        }
                    }
                }


                // Ak nie je ponocná, presunem podla kategorie ...
                try
                {
                    // Sorting runs only when a new line was made. A merged line (tmp_IsMerge true,
                    // tmp_BillOpenItem null) keeps its place.
                    if (this.BillOpen.Items.Count >= 2 && (tmp_IsMerge == false || tmp_BillOpenItem != null))
                    {
                        for (int i = 0; ; i++)
                        {
                            // The loop stops before the last index; with the new item appended
                            // last, it is never compared with itself.
                            if (i >= this.BillOpen.Items.Count - 1) { break; }

                            if (this.BillOpen.Items[i].CanEdit ==true && this.BillOpen.Items[i].PriorityCategory < tmp_BillOpenItem.PriorityCategory)
                            {
                                // The new line moves in front of the first editable item with a
                                // lower PriorityCategory. Example: priorities [3, 1] plus a new 2
                                // at the end: index 0 holds 3, not lower; index 1 holds 1, lower,
                                // so the new item moves to index 1, giving [3, 2, 1].
                                this.BillOpen.Items.Move(this.BillOpen.Items.IndexOf(tmp_BillOpenItem), i);
                                break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A sorting failure is only logged; the item stays added.
                    this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, "BillFeatures - BillItemAdd sorting error: " + ex.Message + ".");
                }


                // Ok.
                this.BillOpen.CalculatePrices();


                // Not send ...
                u_StockCard.Show_ActiveBillAmountNotSend = this.AppEngine.RunTimeData.BillFeatures.BillOpen.ActiveBillAmountNotSend_Get(u_StockCard.IDNum);

                try
                {
                    // Handler failures are swallowed so that the item add still reports success.
                    this.AppEngine.RunTimeData.OnDataChanges(new RunTimeData.cls_DataChangesEventArgs(RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenChangeValues));
                }
                catch (Exception) { }
                tmp_Err.Result = true;
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, "BillFeatures - BillItemAdd error: " + ex.Message + ".");

                tmp_Err = ZalvonoException.Get(ex.Message);
            }

            return tmp_Err;
        }

        /// <summary>
        /// Pridať položku.
        /// </summary>
        /// <param name="u_BillOpenItem"></param>
        /// <returns></returns>
        public ZalvonoException BillItemAdd(cls_BillOpenItem u_BillOpenItem, decimal u_Amount)
        {
            ZalvonoException tmp_Err = null;
            tmp_Err = ZalvonoException.GetDefault();

            try
            {
                // Same guard pattern as the stock-card overload: ZalvonoException.Throw, caught
                // and returned at the end.
                if (u_BillOpenItem == null) { ZalvonoException.Throw("Parameter 'u_BillOpenItem' nie je zadaný."); }


                // ? eMenu ..........................................
                if (this.AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_ReadOnly) { ZalvonoException.Throw(AppResources.msg_BillSendErr_eMenuReadOnly); }


                // ? rozvoz ............................. ....
                if (this.AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_FoodDelivery && this.BillOpen.IDNum != 0)
                {
                    ZalvonoException.Throw(AppResources.msg_BillSendErr_FoodDelivery_Sended);
                }


                if (this.AppEngine.RunTimeData.BillFeatures.BillOpen == null)
                {
                    ZalvonoException.Throw("V tejto chvíli nie je aktívny žiadny účet.");
                }


                if (this.AppEngine.RunTimeData.BillFeatures.BillOpen.Items == null)
                {
                    ZalvonoException.Throw("Aktívny účet nemá inicializovaný zoznam položiek.");
                }


                if (String.IsNullOrWhiteSpace(this.AppEngine.RunTimeData.BillFeatures.BillOpen.Name) == true)
                {
                    ZalvonoException.Throw("V tejto chvíli nie je aktívny žiadny účet (nie je zadaný názov účtu).");
                }

                // Transaction State - InProgress | Approved
                if (this.AppEngine.RunTimeData.BillFeatures.BillOpen.PaymentInfo_TransactionState == Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen.BillOpen.enm_PaymentInfo_TransactionState.Approved || this.AppEngine.RunTimeData.BillFeatures.BillOpen.PaymentInfo_TransactionState == Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen.BillOpen.enm_PaymentInfo_TransactionState.TransactionInProgress)
                {
                    ZalvonoException.Throw(AppResources.msg_BillItem_NotEditHasPayment);
                }


                // Pridaj produkt ...
                cls_BillOpenItem tmp_BillOpenItem = new cls_BillOpenItem(this.AppEngine);
                // FromBillOpenItem copies u_BillOpenItem with u_Amount into a new line. No merge
                // is tried and no stock-card availability is checked.
                tmp_BillOpenItem.FromBillOpenItem(u_BillOpenItem, u_Amount);
                this.BillOpen.Items.Add(tmp_BillOpenItem);

                if (String.IsNullOrEmpty(u_BillOpenItem.NumberLinkedItem) == false)
                {
                    // The linked number is read from the source item, and the linked line gets the
                    // same amount.
                    z_AddLinkedItem(u_BillOpenItem.NumberLinkedItem, u_Amount);
                }


                // Ak nie je ponocná, presunem podla kategorie ...
                try
                {
                    if (this.BillOpen.Items.Count >= 2)
                    {
                        for (int i = 0; ; i++)
                        {
                            if (i >= this.BillOpen.Items.Count - 1) { break; }

                            // Compares against u_BillOpenItem.PriorityCategory while moving the
                            // copy, tmp_BillOpenItem.
                            if (this.BillOpen.Items[i].CanEdit == true && this.BillOpen.Items[i].PriorityCategory < u_BillOpenItem.PriorityCategory)
                            {
                                this.BillOpen.Items.Move(this.BillOpen.Items.IndexOf(tmp_BillOpenItem), i);
                                break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Sorting failure is logged only; the copy stays in the bill.
                    this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, "BillFeatures - BillItemAdd sorting error: " + ex.Message + ".");
                }


                // Ok.
                this.BillOpen.CalculatePrices();


                // Not send ...
                this.AppEngine.RunTimeData.MenuCategoriesFeatures.UpdateStockCardUnsendAmount(u_BillOpenItem.Show_Name);

                try
                {
                    this.AppEngine.RunTimeData.OnDataChanges(new RunTimeData.cls_DataChangesEventArgs(RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenChangeValues));
                }
                catch (Exception) { }
                // Success is reported after prices, the menu's not-sent amount and the event are
                // updated.
                tmp_Err.Result = true;
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, "BillFeatures - BillItemAdd error: " + ex.Message + ".");

                tmp_Err = ZalvonoException.Get(ex.Message);
            }

            return tmp_Err;
        }


        /// <summary>
        /// Ostrániť položku.
        /// </summary>
        /// <param name="u_BillOpenItem"></param>
        /// <returns></returns>
        public ZalvonoException BillItemDelete(Boolean u_CheckIsBusy, cls_BillOpenItem u_BillOpenItem)
        {
            ZalvonoException tmp_Err = null;
            tmp_Err = ZalvonoException.GetDefault();

            try
            {
                // A null item is refused through the throw-and-catch pattern.
                if (u_BillOpenItem == null) { ZalvonoException.Throw("Parameter 'u_BillOpenItem' nie je zadaný."); }

                // Transaction State - InProgress | Approved
                if (this.AppEngine.RunTimeData.BillFeatures.BillOpen.PaymentInfo_TransactionState == Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen.BillOpen.enm_PaymentInfo_TransactionState.Approved || this.AppEngine.RunTimeData.BillFeatures.BillOpen.PaymentInfo_TransactionState == Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen.BillOpen.enm_PaymentInfo_TransactionState.TransactionInProgress)
                {
                    // No deletion while a card payment is approved or in progress.
                    ZalvonoException.Throw(AppResources.msg_BillItem_NotEditHasPayment);
                }


                // ? eMenu ..........................................
                if (this.AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_ReadOnly) { ZalvonoException.Throw(AppResources.msg_BillSendErr_eMenuReadOnly); }


                // Ak je StockCard už odoslaný, odoslať info o odstránení na WS ...
                if (u_BillOpenItem.IDNum != 0)
                {
                    // ? Len čašník.
                    if (this.AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode != AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.MobileWaiter)
                    {
                        // Deleting an item already sent is allowed only in waiter mode; other
                        // modes may remove only unsent lines.
                        ZalvonoException.Throw(AppResources.msg_BillItemDelete_Customer_Stop);
                    }


                    // Check WS communicatuon ...
                    Task<ZalvonoException> tmp_CheckComm = AppEngine.CheckCommunication(u_CheckIsBusy, u_ShowAnyMessage: false);
                    tmp_CheckComm.Wait();
                    // The connection check is needed only for sent items; unsent ones are removed
                    // locally.
                    if (tmp_CheckComm.Result.Result == false) { return tmp_CheckComm.Result; }


                    // ..........
                    tmp_Err = this.AppEngine.WebServiceClient.DeleteBillOpenItem(this.BillOpen.IDNum, u_BillOpenItem.IDNum);
                    if (tmp_Err.Result == false)
                    {
                        // A failed service delete returns before the local list is touched.
                        if (tmp_Err.ErrNumber == 2) { this.AppEngine.CheckCommunication(u_CheckIsBusy, true); }
                        return tmp_Err;
                    }
                }


                // Lokálne ...
                string tmp_NumberLinkedItem = u_BillOpenItem.NumberLinkedItem;
                // The linked number and CanEdit are read now, because the removal itself happens
                // later on the UI thread.
                bool tmp_CanEdit = u_BillOpenItem.CanEdit;
                // Device.BeginInvokeOnMainThread queues the work and returns at once, so the event
                // and Result true below can come before the item leaves the list.
                Device.BeginInvokeOnMainThread(() => {
                    // The Contains check makes a second delete of the same item do nothing
                    // locally.
                    if (this.BillOpen.Items.Contains(u_BillOpenItem)==true)
                    {
                        this.BillOpen.Items.Remove(u_BillOpenItem);
                    }

                    // Ak je to cez tablet a bol key asociatoný s inou položkou, musí sa obidve odstránia ... ak je nie edit ako predtým, nestane sa z nič ....
                    if (String.IsNullOrWhiteSpace(tmp_NumberLinkedItem) == false)
                    {
                        // Get BillOpenItem ...
                        int tmp_Index = this.BillOpen.Items.IndexOf(this.BillOpen.Items.Where((BillOpenItem) => BillOpenItem.ItemValues.Number == u_BillOpenItem.NumberLinkedItem && BillOpenItem.CanEdit == tmp_CanEdit && BillOpenItem.ItemValues.Amount_Unit == u_BillOpenItem.ItemValues.Amount_Unit).FirstOrDefault());

                        // The partner line has Number equal to the linked number, the same CanEdit
                        // state and the same Amount_Unit. With no match, IndexOf receives null and
                        // returns -1, and nothing more is removed.
                        if (tmp_Index != -1)
                        {
                            var tmp_ItemClosed = this.BillOpen.Items.ElementAt(tmp_Index);
                            if (tmp_ItemClosed != null)
                            {
                                // The partner is deleted through this method again with
                                // u_CheckIsBusy false, so a sent partner is also deleted on the
                                // service, and its own removal is queued in turn.
                                this.BillItemDelete(false, tmp_ItemClosed);
                            }
                        }

                    }

                    // Intermetal values ...
                    this.BillOpen.CalculatePrices();


                    // Not send ...
                    if (u_BillOpenItem.CanEdit)
                    {
                        // Only unsent lines change the menu's not-sent amount.
                        this.AppEngine.RunTimeData.MenuCategoriesFeatures.UpdateStockCardUnsendAmount(u_BillOpenItem.Show_Name);
                    }
                    // Refresh runs inside the queued work, after removal and price recalculation.
                    this.AppEngine.RunTimeData.BillFeatures.BillOpen.RefreshUI();
                });

                try
                {
                    this.AppEngine.RunTimeData.OnDataChanges(new RunTimeData.cls_DataChangesEventArgs(RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenChangeValues));
                }
                catch (Exception) { }
                tmp_Err.Result = true;
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, "BillFeatures - BillItemDelete error: " + ex.Message + ".");

                tmp_Err = ZalvonoException.Get(ex.Message);
                return tmp_Err;
            }

            return tmp_Err;
        }



        /// <summary>
        /// Zvýšiť množstvo položky.
        /// </summary>
        /// <param name="u_BillOpenItem"></param>
        /// <returns></returns>
        public ZalvonoException BillItemAmountIncrease(cls_BillOpenItem u_BillOpenItem, decimal u_Amount = 1)
        {
            ZalvonoException tmp_Err = null;
            tmp_Err = ZalvonoException.GetDefault();

            try
            {
                // Null item, read-only menu, a sent item (IDNum non-zero) and a running payment
                // all end through the throw-and-catch pattern.
                if (u_BillOpenItem == null) { ZalvonoException.Throw("Parameter 'u_BillOpenItem' nie je zadaný."); }

                // ? eMenu ..........................................
                if (this.AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_ReadOnly) { ZalvonoException.Throw(AppResources.msg_BillSendErr_eMenuReadOnly); }


                // Ak je StockCard už odoslaný, nedá sa upraviť ...
                if (u_BillOpenItem.IDNum != 0) { ZalvonoException.Throw(String.Format("Položka '{0}' už bola odoslaná (objednaná), množstvo nie je možné upraviť.", u_BillOpenItem)); }


                // Transaction State - InProgress | Approved
                if (this.AppEngine.RunTimeData.BillFeatures.BillOpen.PaymentInfo_TransactionState == Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen.BillOpen.enm_PaymentInfo_TransactionState.Approved || this.AppEngine.RunTimeData.BillFeatures.BillOpen.PaymentInfo_TransactionState == Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen.BillOpen.enm_PaymentInfo_TransactionState.TransactionInProgress)
                {
                    // No amount changes while a card payment is approved or in progress.
                    ZalvonoException.Throw(AppResources.msg_BillItem_NotEditHasPayment);
                }

                // _AutoCalculate is set before Amount_Unit changes and, unlike in
                // BillItemAmountSet, is not switched back off.
                u_BillOpenItem.ItemValues._AutoCalculate = true;

                if (u_BillOpenItem.ItemValues.Amount_Unit + u_Amount == 0)
                {
                    // Zero is skipped: a sum of 0 sets 1 instead. Example: -1 plus 1 gives 1, not
                    // 0; 2 plus 1 gives 3.
                    u_BillOpenItem.ItemValues.Amount_Unit = 1;
                }
                else
                {
                    u_BillOpenItem.ItemValues.Amount_Unit += u_Amount;
                }

                if (u_BillOpenItem.NumberLinkedItem != null && u_BillOpenItem.NumberLinkedItem != string.Empty)
                {
                    // The linked partner is the first editable line whose Number equals
                    // NumberLinkedItem.
                    int tmp_Index = this.BillOpen.Items.IndexOf(this.BillOpen.Items.Where((BillOpenItem) => BillOpenItem.ItemValues.Number == u_BillOpenItem.NumberLinkedItem && BillOpenItem.CanEdit == true).FirstOrDefault());
                    if (tmp_Index != -1)
                    {
                        // The partner gets the same change under the same zero rule.
                        if (this.BillOpen.Items[tmp_Index].ItemValues.Amount_Unit + u_Amount == 0)
                        {
                            this.BillOpen.Items[tmp_Index].ItemValues.Amount_Unit = 1;
                        }
                        else
                        {
                            this.BillOpen.Items[tmp_Index].ItemValues.Amount_Unit += u_Amount;
                        }
                    }
                }

                // Intermetal values ...
                this.BillOpen.CalculatePrices();


                // Not send ...
                this.AppEngine.RunTimeData.MenuCategoriesFeatures.UpdateStockCardUnsendAmount(u_BillOpenItem.Show_Name);

                try
                {
                    this.AppEngine.RunTimeData.OnDataChanges(new RunTimeData.cls_DataChangesEventArgs(RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenChangeValues));
                }
                catch (Exception ex)
                {
                    // A failing event handler is logged and its error replaces tmp_Err, but Result
                    // is set true just below, so the call still reports success.
                    this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, "BillFeatures - BillItemAmountIncrease error: " + ex.Message + ".");

                    tmp_Err = ZalvonoException.Get(ex.Message);
                }


                // Ok.
                tmp_Err.Result = true;
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, "BillFeatures - BillItemAmountIncrease error: " + ex.Message + ".");

                tmp_Err = ZalvonoException.Get(ex.Message);
            }


            // Ok.
            return tmp_Err;
        }


        /// <summary>
        /// Znížiť množstvo položky.
        /// </summary>
        /// <param name="u_BillOpenItem"></param>
        public ZalvonoException BillItemAmountDecrease(cls_BillOpenItem u_BillOpenItem)
        {
            ZalvonoException tmp_Err = null;
            tmp_Err = ZalvonoException.GetDefault();

            try
            {
                if (u_BillOpenItem == null) { ZalvonoException.Throw("Parameter 'u_BillOpenItem' nie je zadaný."); }


                // ? eMenu ..........................................
                if (this.AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_ReadOnly) { ZalvonoException.Throw(AppResources.msg_BillSendErr_eMenuReadOnly); }


                // Ak je StockCard už odoslaný, nedá sa upraviť ...
                if (u_BillOpenItem.IDNum != 0) { ZalvonoException.Throw(String.Format("Položka '{0}' už bola odoslaná (objednaná), množstvo nie je možné upraviť.", u_BillOpenItem)); }


                // Záporné množstvo je povolené len čašníkovi.
                if (u_BillOpenItem.ItemValues.Amount_Unit <= 1 && this.AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode != AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.MobileWaiter)
                {
                    // Outside waiter mode an amount of 1 or less cannot go lower, so only the
                    // waiter can reach negative amounts.
                    ZalvonoException.Throw(AppResources.msg_BillItemSetAmountNegative);
                }

                // Transaction State - InProgress | Approved
                if (this.AppEngine.RunTimeData.BillFeatures.BillOpen.PaymentInfo_TransactionState == Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen.BillOpen.enm_PaymentInfo_TransactionState.Approved || this.AppEngine.RunTimeData.BillFeatures.BillOpen.PaymentInfo_TransactionState == Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen.BillOpen.enm_PaymentInfo_TransactionState.TransactionInProgress)
                {
                    // No decrease while a card payment is approved or in progress.
                    ZalvonoException.Throw(AppResources.msg_BillItem_NotEditHasPayment);
                }

                u_BillOpenItem.ItemValues._AutoCalculate = true;

                if (u_BillOpenItem.ItemValues.Amount_Unit == 1)
                {
                    // From 1 the amount jumps to -1, skipping 0; otherwise it drops by one, for
                    // example 3 to 2 or -1 to -2.
                    u_BillOpenItem.ItemValues.Amount_Unit = -1;
                }
                else
                {
                    u_BillOpenItem.ItemValues.Amount_Unit -= 1;
                }

                if (u_BillOpenItem.NumberLinkedItem != null && u_BillOpenItem.NumberLinkedItem != string.Empty)
                {
                    int tmp_Index = this.BillOpen.Items.IndexOf(this.BillOpen.Items.Where((BillOpenItem) => BillOpenItem.ItemValues.Number == u_BillOpenItem.NumberLinkedItem && BillOpenItem.CanEdit == true).FirstOrDefault());
                    if (tmp_Index != -1)
                    {
                        if (this.BillOpen.Items[tmp_Index].ItemValues.Amount_Unit == 1)
                        {
                            // The linked partner follows under the same rule.
                            this.BillOpen.Items[tmp_Index].ItemValues.Amount_Unit = -1;
                        }
                        else
                        {
                            this.BillOpen.Items[tmp_Index].ItemValues.Amount_Unit -= 1;
                        }
                    }
                }


                // Intermetal values ...
                this.BillOpen.CalculatePrices();


                // Not send ...
                this.AppEngine.RunTimeData.MenuCategoriesFeatures.UpdateStockCardUnsendAmount(u_BillOpenItem.Show_Name);

                try
                {
                    this.AppEngine.RunTimeData.OnDataChanges(new RunTimeData.cls_DataChangesEventArgs(RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenChangeValues));
                }
                catch (Exception) { }
                tmp_Err.Result = true;
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, "BillFeatures - BillItemAmountDecrease error: " + ex.Message + ".");

                tmp_Err = ZalvonoException.Get(ex.Message);
            }


            // Ok.
            return tmp_Err;
        }


        /// <summary>
        /// Nastaviť množstvo položky.
        /// </summary>
        /// <param name="u_BillOpenItem"></param>
        public ZalvonoException BillItemAmountSet(cls_BillOpenItem u_BillOpenItem, decimal u_Amount)
        {
            ZalvonoException tmp_Err = null;
            tmp_Err = ZalvonoException.GetDefault();

            try
            {
                // ? eMenu ..........................................
                if (this.AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_ReadOnly)
                {
                    // These guards return errors directly instead of throwing; only the
                    // payment-state check below uses ZalvonoException.Throw.
                    tmp_Err = ZalvonoException.Get(AppResources.msg_BillSendErr_eMenuReadOnly);
                    return tmp_Err;
                }


                if (u_BillOpenItem == null)
                {
                    tmp_Err = ZalvonoException.Get("Parameter 'u_BillOpenItem' nie je zadaný.");
                    return tmp_Err;
                }


                if (u_Amount == 0)
                {
                    // Zero is refused; negative amounts are accepted.
                    tmp_Err = ZalvonoException.Get(AppResources.msg_BillItem_SetAmount_IsZero);
                    return tmp_Err;
                }

                // Transaction State - InProgress | Approved
                if (this.AppEngine.RunTimeData.BillFeatures.BillOpen.PaymentInfo_TransactionState == Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen.BillOpen.enm_PaymentInfo_TransactionState.Approved || this.AppEngine.RunTimeData.BillFeatures.BillOpen.PaymentInfo_TransactionState == Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen.BillOpen.enm_PaymentInfo_TransactionState.TransactionInProgress)
                {
                    ZalvonoException.Throw(AppResources.msg_BillItem_NotEditHasPayment);
                }

                u_BillOpenItem.ItemValues._AutoCalculate = true;

                // The new amount is written with _AutoCalculate on.
                u_BillOpenItem.ItemValues.Amount_Unit = u_Amount;
                // Setting the amount clears any split amount.
                u_BillOpenItem.AmountSplit = 0;

                // Turned off again after the change, unlike in the increase and decrease methods.
                u_BillOpenItem.ItemValues._AutoCalculate = false;

                if (u_BillOpenItem.NumberLinkedItem != null && u_BillOpenItem.NumberLinkedItem != string.Empty)
                {
                    int tmp_Index = this.BillOpen.Items.IndexOf(this.BillOpen.Items.Where((BillOpenItem) => BillOpenItem.ItemValues.Number == u_BillOpenItem.NumberLinkedItem && BillOpenItem.CanEdit == true).FirstOrDefault());
                    if (tmp_Index != -1)
                    {
                        this.BillOpen.Items[tmp_Index].ItemValues._AutoCalculate = true;

                        // The linked partner gets the same amount and split reset, with the same
                        // _AutoCalculate on and off sequence.
                        this.BillOpen.Items[tmp_Index].ItemValues.Amount_Unit = u_Amount;
                        this.BillOpen.Items[tmp_Index].AmountSplit = 0;

                        this.BillOpen.Items[tmp_Index].ItemValues._AutoCalculate = false;
                    }
                }


                // Intermetal values ...
                this.BillOpen.CalculatePrices();


                // Not send ...
                this.AppEngine.RunTimeData.MenuCategoriesFeatures.UpdateStockCardUnsendAmount(u_BillOpenItem.Show_Name);

                try
                {
                    this.AppEngine.RunTimeData.OnDataChanges(new RunTimeData.cls_DataChangesEventArgs(RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenChangeValues));
                }
                catch (Exception) { }
                tmp_Err.Result = true;
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 1, "BillFeatures - BillItemAmountSet error: " + ex.Message + ".");

                tmp_Err = ZalvonoException.Get(ex.Message);
            }
            return tmp_Err;
        }


        /// <summary>
        /// Zvýšiť množstvo rozdelenej položky položky.
        /// </summary>
        /// <param name="u_BillOpenItem"></param>
        public ZalvonoException BillItemAmountSplitIncrease(cls_BillOpenItem u_BillOpenItem, decimal u_Amount = 1)
        {
            ZalvonoException tmp_Err = null;
            tmp_Err = ZalvonoException.GetDefault();

            try
            {
                if (u_BillOpenItem == null) { ZalvonoException.Throw("Parameter 'u_BillOpenItem' nie je zadaný."); }


                if (u_BillOpenItem.ItemValues.Amount_Unit > 0)
                {
                    // For a positive line, AmountSplit may not exceed Amount_Unit. Example: unit
                    // 3, split 3, adding 1 would give 4, so nothing changes and success is still
                    // returned.
                    if (u_BillOpenItem.AmountSplit + u_Amount > u_BillOpenItem.ItemValues.Amount_Unit)
                    {
                        tmp_Err.Result = true;
                        return tmp_Err;
                    }
                }
                else
                {
                    // For a zero or negative line the limit is below: with -2 and split -2, adding
                    // -1 gives -3, which is less than -2, so nothing changes.
                    if (u_BillOpenItem.AmountSplit + u_Amount < u_BillOpenItem.ItemValues.Amount_Unit)
                    {
                        tmp_Err.Result = true;
                        return tmp_Err;
                    }
                }

                // Only split amounts change here; the line's own amount and IDNum stay as they
                // are.
                u_BillOpenItem.AmountSplit = u_BillOpenItem.AmountSplit + u_Amount;


                // Intermetal values ...
                this.BillOpen.CalculatePrices();

                try
                {
                    this.AppEngine.RunTimeData.OnDataChanges(new RunTimeData.cls_DataChangesEventArgs(RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenChangeValues));
                }
                catch (Exception) { }


                tmp_Err.Result = true;
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, "BillFeatures - BillItemAmountIncrease error: " + ex.Message + ".");

                tmp_Err = ZalvonoException.Get(ex.Message);
            }

            return tmp_Err;
        }


        /// <summary>
        /// Znížiť množstvo rozdelenej položky.
        /// </summary>
        /// <param name="u_BillOpenItem"></param>
        public ZalvonoException BillItemAmountSplitDecrease(cls_BillOpenItem u_BillOpenItem, decimal u_Amount = 1)
        {
            ZalvonoException tmp_Err = null;
            tmp_Err = ZalvonoException.GetDefault();

            try
            {
                if (u_BillOpenItem == null) { ZalvonoException.Throw("Parameter 'u_BillOpenItem' nie je zadaný."); }


                if (u_BillOpenItem.ItemValues.Amount_Unit > 0)
                {
                    // A positive line's split cannot go below 0: split 0 minus 1 is refused
                    // without an error.
                    if (u_BillOpenItem.AmountSplit - u_Amount < 0)
                    {
                        tmp_Err.Result = true;
                        return tmp_Err;
                    }
                }
                else
                {
                    // A zero or negative line's split cannot go above 0.
                    if (u_BillOpenItem.AmountSplit - u_Amount > 0)
                    {
                        tmp_Err.Result = true;
                        return tmp_Err;
                    }
                }

                // The new split amount feeds the totals recalculated next.
                u_BillOpenItem.AmountSplit = u_BillOpenItem.AmountSplit - u_Amount;


                // Intermetal values ...
                this.BillOpen.CalculatePrices();

                try
                {
                    this.AppEngine.RunTimeData.OnDataChanges(new RunTimeData.cls_DataChangesEventArgs(RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenChangeValues));
                }
                catch (Exception) { }


                tmp_Err.Result = true;
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, "BillFeatures - BillItemAmountIncrease error: " + ex.Message + ".");

                tmp_Err = ZalvonoException.Get(ex.Message);
            }

            return tmp_Err;
        }


        /// <summary>
        /// Nastaviť množstvo rozdelenej položky.
        /// </summary>
        /// <param name="u_BillOpenItem"></param>
        public ZalvonoException BillItemAmountSplitSet(cls_BillOpenItem u_BillOpenItem, decimal u_Amount, bool u_CorrectMinMaxValue)
        {
            ZalvonoException tmp_Err = null;
            tmp_Err = ZalvonoException.GetDefault();

            try
            {
                if (u_BillOpenItem == null)
                {
                    tmp_Err = ZalvonoException.Get("Parameter 'u_BillOpenItem' nie je zadaný.");
                    return tmp_Err;
                }


                if (u_BillOpenItem.ItemValues.Amount_Unit > 0)
                {
                    // Above Amount_Unit the call either fails or clamps, depending on
                    // u_CorrectMinMaxValue: with unit 3, a request of 5 gives an error or 3.
                    if (u_Amount > u_BillOpenItem.ItemValues.Amount_Unit)
                    {
                        if (u_CorrectMinMaxValue == false)
                        {
                            tmp_Err = ZalvonoException.Get(AppResources.msg_BillItem_SetAmountSplit_IsMax);
                            return tmp_Err;
                        }
                        else
                        {
                            u_Amount = u_BillOpenItem.ItemValues.Amount_Unit;
                        }
                    }
                }
                else
                {
                    // For a negative line the limit is the negative unit amount: with unit -2, a
                    // request of -4 gives an error or -2.
                    if (u_Amount < u_BillOpenItem.ItemValues.Amount_Unit)
                    {
                        if (u_CorrectMinMaxValue == false)
                        {
                            tmp_Err = ZalvonoException.Get(AppResources.msg_BillItem_SetAmountSplit_IsMax);
                            return tmp_Err;
                        }
                        else
                        {
                            u_Amount = u_BillOpenItem.ItemValues.Amount_Unit;
                        }
                    }
                }

                // The split amount is stored only after passing or being clamped by the checks
                // above.
                u_BillOpenItem.AmountSplit = u_Amount;


                // Intermetal values ...
                this.BillOpen.CalculatePrices();


                try
                {
                    this.AppEngine.RunTimeData.OnDataChanges(new RunTimeData.cls_DataChangesEventArgs(RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenChangeValues));
                }
                catch (Exception) { }


                tmp_Err.Result = true;
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, "BillFeatures - BillItemAmountSplitSet error: " + ex.Message + ".");

                tmp_Err = ZalvonoException.Get(ex.Message);
            }
            return tmp_Err;
        }

        /// <summary>
        /// Sets or clears the course separator after an item; BillItemAdd stops its merge search at
        /// such an item. Prices are not recalculated, but listeners and the item list view are told
        /// to refresh.
        /// </summary>
        public ZalvonoException BillItemSetCourseSeparator(cls_BillOpenItem u_BillOpenItem, bool u_Value)
        {
            ZalvonoException tmp_Err = null;
            tmp_Err = ZalvonoException.GetDefault();

            try
            {
                if (u_BillOpenItem == null)
                {
                    tmp_Err = ZalvonoException.Get("Parameter 'u_BillOpenItem' nie je zadaný.");
                    return tmp_Err;
                }

                // Hodnota ...
                u_BillOpenItem.CourseSeparatorAfter = u_Value;

                try
                {
                    this.AppEngine.RunTimeData.OnDataChanges(new RunTimeData.cls_DataChangesEventArgs(RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenChangeValues));
                    // A navigation action asks the bill items list view to refresh.
                    this.AppEngine.GARVETRANavigation.OnUserAction(new AppNavigation.cls_UserActionEventArgs(AppNavigation.cls_UserActionEventArgs.enm_UserAction.BillOpenItemsRefreshListView));
                }
                catch (Exception) { }

                tmp_Err.Result = true;
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 1, "BillFeatures - BillItemSetCourseSeparator error: " + ex.Message + ".");

                tmp_Err = ZalvonoException.Get(ex.Message);
            }
            return tmp_Err;
        }

        /// <summary>
        /// Aktualizovať cenník.
        /// </summary>
        /// <param name="u_DeliveryRate"></param>
        public ZalvonoException DeliveryRateUpdate(DeliveryRatesFeatures.cls_DeliveryShippingRate u_DeliveryRate)
        {
            ZalvonoException tmp_Err = null;
            tmp_Err = ZalvonoException.GetDefault();

            try
            {
                // Empty bill with items crash ...
                if (this.BillOpen.IsEmpty)
                {
                    // An empty bill returns OK without touching any delivery line.
                    tmp_Err = ZalvonoException.GetOK();
                    return tmp_Err;
                }

                if (this.BillOpen.Items.Count == 0)
                {
                    tmp_Err = ZalvonoException.GetOK();
                    return tmp_Err;
                }


                // Odstránenie položky ...
                tmp_Err = this.DeliveryRateDelete();
                // Any existing shipping line is removed first, so the checks and the total below
                // exclude it, and a later failure leaves the bill without one.
                if (tmp_Err.Result == false) { return tmp_Err; }


                // Ak je prevzatie sa zrobi zmena v BillOpen (this.AppEngine.RunTimeData.BillFeatures.BillOpen.Delivery_IsPickUp)
                if (u_DeliveryRate == null)
                {
                    // A null rate fails after the old shipping line is already gone.
                    tmp_Err = ZalvonoException.Get("Položka cenníka dopravy nie je vybraná.");
                    return tmp_Err;
                }


                // ... Povolenie prebrania by malo uz byt trafene ...
                if (u_DeliveryRate.DeliveryShippingRateType == DeliveryRatesFeatures.cls_DeliveryShippingRate.enm_DeliveryShippingRateType.PickUp)
                {
                    // Pickup sets Delivery_IsPickUp and adds no shipping line.
                    this.AppEngine.RunTimeData.BillFeatures.BillOpen.Delivery_IsPickUp = true;
                    tmp_Err = ZalvonoException.GetOK();
                    return tmp_Err;
                }


                // Any other rate type clears the pickup flag before the price checks.
                this.AppEngine.RunTimeData.BillFeatures.BillOpen.Delivery_IsPickUp = false;


                // Is Minimal order price ...
                if (BillOpen.TotalPrice < u_DeliveryRate.MinimalOrderPrice)
                {
                    // A total below the rate's minimum fails with a message showing the minimum
                    // and the currency mark; for example, minimum 10 and total 8 fail.
                    tmp_Err = ZalvonoException.Get(String.Format(AppResources.lbl_CustomerPaymentPage_DeliveryRate_MinimalPrice, u_DeliveryRate.MinimalOrderPrice, this.AppEngine.AppConfigurationGARVETRA.AppConfigurationBase.Common.CurrencyCodeMark));

                    return tmp_Err;
                }

                // A non-zero free-from limit reached by the total gives free delivery, so no line
                // is added: with free-from 30, a total of 35 passes. Free-from 0 means no such
                // limit.
                if (u_DeliveryRate.DeliveryPriceFreeFrom != 0 && BillOpen.TotalPrice >= u_DeliveryRate.DeliveryPriceFreeFrom)
                {
                    tmp_Err = ZalvonoException.GetOK();
                    return tmp_Err;
                }


                // Nová položka dopravy ...
                if (u_DeliveryRate.PriceWithWAT != 0)
                {
                    // A zero price adds nothing. Otherwise one line of 1 piece, named after the
                    // rate, gets the configured shipping code as both Number and CashRegister_Code
                    // and is priced with VAT included; that code is how DeliveryRateDelete finds
                    // it again.
                    cls_BillOpenItem tmp_Item = new cls_BillOpenItem(this.AppEngine);

                    tmp_Item.ItemValues.Number = this.AppEngine.AppConfigurationGARVETRA.DeliverySettings.ShippingCode;
                    tmp_Item.ItemValues.CashRegister_Code = this.AppEngine.AppConfigurationGARVETRA.DeliverySettings.ShippingCode;
                    tmp_Item.ItemValues.Name = u_DeliveryRate.Name;
                    tmp_Item.ItemValues.Amount_Unit = 1;
                    tmp_Item.ItemValues.Unit = "ks";
                    tmp_Item.ItemValues.PriceSET(u_DeliveryRate.PriceWithWAT, "ks", Solletia.OBERON.Shared.Common.Document.DocumentItem.enm_Price_UserInput_VATMode.WithVAT, true);

                    // The shipping line is appended without sorting.
                    this.BillOpen.Items.Add(tmp_Item);


                    // Intermetal values ...
                    this.BillOpen.CalculatePrices();
                }


                // Event ...
                try
                {
                    this.AppEngine.RunTimeData.OnDataChanges(new RunTimeData.cls_DataChangesEventArgs(RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenChangeValues));
                }
                catch (Exception) { }


                // Ok.
                tmp_Err.Result = true;
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, "BillFeatures - DeliveryRateUpdate error: " + ex.Message + ".");

                tmp_Err = ZalvonoException.Get(ex.Message);
            }

            return tmp_Err;
        }


        /// <summary>
        /// Vymazanie cenníka.
        /// </summary>
        public ZalvonoException DeliveryRateDelete()
        {
            ZalvonoException tmp_Err = null;
            tmp_Err = ZalvonoException.GetDefault();

            try
            {
                // Empty bill with items crash ...
                if (this.BillOpen.IsEmpty)
                {
                    tmp_Err = ZalvonoException.GetOK();
                    return tmp_Err;
                }

                if (this.BillOpen.Items.Count == 0)
                {
                    tmp_Err = ZalvonoException.GetOK();
                    return tmp_Err;
                }


                foreach (cls_BillOpenItem tmp_Item in this.BillOpen.Items)
                {
                    // Only the first item with the shipping code is removed.
                    if (tmp_Item.ItemValues.CashRegister_Code == this.AppEngine.AppConfigurationGARVETRA.DeliverySettings.ShippingCode)
                    {
                        this.BillOpen.Items.Remove(tmp_Item);
                        // The break right after Remove stops the foreach before the changed
                        // collection is read again, which its enumerator would reject.
                        break;
                    }
                }


                // Intermetal values ...
                this.BillOpen.CalculatePrices();


                // Event ...
                try
                {
                    this.AppEngine.RunTimeData.OnDataChanges(new RunTimeData.cls_DataChangesEventArgs(RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenChangeValues));
                }
                catch (Exception) { }


                // Ok.
                tmp_Err.Result = true;
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, "BillFeatures - DeliveryRateDelete error: " + ex.Message + ".");

                tmp_Err = ZalvonoException.Get(ex.Message);
            }

            return tmp_Err;
        }


        #region ### Tips

        /// <summary>
        /// Získaj dospropitné podľa t slider hodnoty.
        /// </summary>
        /// <param name="u_SliderValue"></param>
        public decimal GetTipValueFromSliderValue(int u_SliderValue)
        {
            decimal tmp_Tip = 0;

            try
            {
                // % validácia 0% - 100% ...
                if (u_SliderValue > 100) { u_SliderValue = 100; }
                // The slider value is clamped to 0–100.
                if (u_SliderValue < 0) { u_SliderValue = 0; }


                // 0 = none value ...
                if (u_SliderValue == 0) { return tmp_Tip; }


                // Maximálna suma ....
                int tmp_TipMaxValue = this.GetTipMaxValue();


                // Maximálna hodnota 100% ...
                if (u_SliderValue == 100) { return (decimal)tmp_TipMaxValue; }


                // Hodnota v rozmedzí od 0-100 ...
                double tmp_Tip_Root = 0;
                // root raised to pow equals max to the power of slider/100, so the curve runs from
                // 1 at slider 0 to max at 100, and subtracting 1 starts it at 0. With max 20:
                // slider 10 gives about 0.35, 20 about 0.82, 35 about 1.85, 50 about 3.47 and 70
                // about 7.14, before z_TipRound. Slider 100 returned max earlier, unrounded.
                tmp_Tip_Root = Math.Pow(tmp_TipMaxValue, (1d / (double)tmp_TipMaxValue));

                double tmp_Tip_Pow = 0;
                // Decimal division, then multiplication: max 20 and slider 50 give 10.
                tmp_Tip_Pow = (double)(((decimal)tmp_TipMaxValue / 100) * u_SliderValue);


                tmp_Tip = (decimal)Math.Pow(tmp_Tip_Root, tmp_Tip_Pow);
                // Subtracting 1 makes slider 0 map to a tip of 0.
                tmp_Tip = tmp_Tip - 1;

                // z_TipRound adjusts the tip so that bill total plus tip lands on a rounded
                // amount.
                tmp_Tip = this.z_TipRound(tmp_Tip);


                // Ok.
                return tmp_Tip;
            }
            catch (Exception ex)
            {
                // Errors are logged, and the tip computed so far (0 unless set) is returned.
                this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, "BillFeatures - GetTipValueFromSliderValue error: " + ex.Message + ".");

                return tmp_Tip;
            }
        }


        /// <summary>
        /// Získaj hodnotu slidru spropitného podľa hodnotu dospropitného.
        /// </summary>
        /// <param name="u_Tip"></param>
        public int GetTipSliderValue(decimal u_Tip)
        {
            int tmp_SliderValue = 0;

            try
            {
                // A zero tip maps to slider 0 without any logarithm.
                if (u_Tip == 0) { return tmp_SliderValue; }



                int tmp_TipMaxValue = this.GetTipMaxValue();


                double tmp_Tip_Root = 0;
                tmp_Tip_Root = Math.Pow(tmp_TipMaxValue, (1d / (double)tmp_TipMaxValue));


                double tmp_Tip_Pow = 0;
                // Inverse of GetTipValueFromSliderValue: log(tip + 1) / log(root) equals max ·
                // log(tip + 1) / log(max), and the scaling below reduces it to 100 · log(tip + 1)
                // / log(max).
                tmp_Tip_Pow = Math.Log((double)u_Tip + 1) / Math.Log(tmp_Tip_Root);

                // The cast truncates: with max 20, a tip of 3.47 gives 100 · ln 4.47 / ln 20 ≈
                // 49.98, so 49, not 50. No clamp to 0–100 is applied, so a tip of 20 gives 101.
                tmp_SliderValue = (int)((100d / tmp_TipMaxValue) * tmp_Tip_Pow);


                // Ok.
                return tmp_SliderValue;
            }
            catch (Exception)
            {
                // Errors return 0 without logging.
                return tmp_SliderValue;
            }
        }


        /// <summary>
        /// Vráti objekt spropitného podľa Settingov aplikácie.
        /// </summary>
        /// <returns></returns>
        public decimal GetTipValueBySettings()
        {
            decimal tmp_Tip = 0;

            try
            {
                // No tip when the total is zero or negative.
                if (this.BillOpen.TotalPrice <= 0) { return tmp_Tip; }



                switch (this.AppEngine.AppConfigurationGARVETRA.CashRegisterCustomerTips)
                {
                    case AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterCustomerTips.None:
                        // Tips are switched off in the settings.
                        return tmp_Tip;

                    case AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterCustomerTips.Rounding50Cents:
                        // Rounding50Cents starts from the slider-10 tip, which is already rounded
                        // to the bill by z_TipRound.
                        tmp_Tip = GetTipValueFromSliderValue(10);

                        // Tips of 0.5 or less are kept. Above that the tip is capped at 0.5 and
                        // recomputed as Numerics.BRound of total + 0.5 to 2 decimals, minus the
                        // total.
                        if (tmp_Tip > 0.5M)
                        {
                            tmp_Tip = 0.5M;
                            tmp_Tip = Numerics.BRound((double)(this.BillOpen.TotalPrice + tmp_Tip), 2) - this.BillOpen.TotalPrice;
                        }

                        return tmp_Tip;

                    case AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterCustomerTips.Rounding1Eur:
                        // Rounding1Eur starts from the slider-20 tip.
                        tmp_Tip = GetTipValueFromSliderValue(20);

                        // Above 1, the tip is set to 1 and recomputed as total + 1 rounded to 0
                        // decimals with RoundType Right, minus the total.
                        if (tmp_Tip > 1)
                        {
                            tmp_Tip = 1;
                            tmp_Tip = Numerics.Round(this.BillOpen.TotalPrice + tmp_Tip, 0, Numerics.enm_RoundType.Right) - this.BillOpen.TotalPrice;
                        }

                        return tmp_Tip;

                    case AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterCustomerTips.TipsLow:
                        // Fixed slider positions: low 20, medium 35, large 50, VIP 70; with max 20
                        // they give about 0.82, 1.85, 3.47 and 7.14 before rounding to the bill.
                        tmp_Tip = GetTipValueFromSliderValue(20);
                        return tmp_Tip;

                    case AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterCustomerTips.TipsMedium:
                        tmp_Tip = GetTipValueFromSliderValue(35);
                        return tmp_Tip;

                    case AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterCustomerTips.TipsLarge:
                        tmp_Tip = GetTipValueFromSliderValue(50);
                        return tmp_Tip;

                    case AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterCustomerTips.TipsVIP:
                        tmp_Tip = GetTipValueFromSliderValue(70);
                        return tmp_Tip;

                    default:
                        // Unknown settings give no tip.
                        return tmp_Tip;
                }
            }
            catch (Exception)
            {
                // Errors return 0 without logging.
                return tmp_Tip;
            }
        }


        /// <summary>
        /// Vráti Maximálnu hodnot spropitného.
        /// </summary>
        /// <returns></returns>
        public int GetTipMaxValue()
        {
            // 20 is the default for any currency not listed below.
            int tmp_MaxValue = 20;

            try
            {
                switch (this.AppEngine.AppConfigurationGARVETRA.AppConfigurationBase.Common.CurrencyCode)
                {
                    case "CZK":
                        // CZK raises the maximum to 500.
                        tmp_MaxValue = 500;
                        break;

                    case "HUF":
                        // HUF raises the maximum to 7400.
                        tmp_MaxValue = 7400;
                        break;
                }


                // Zaokrúhlenie na celé čisla (0) ...
                tmp_MaxValue = (int)Numerics.Round((decimal)tmp_MaxValue, 0, Numerics.enm_RoundType.Normal);


                // Ok.
                return tmp_MaxValue;
            }
            catch (Exception)
            {
                // On error the maximum set so far is returned, 20 unless a case already matched.
                return tmp_MaxValue;
            }
        }


        /// <summary>
        /// Nastaviť spopitné.
        /// </summary>
        /// <param name="u_TipValue"></param>
        public void SetTip(decimal u_TipValue, Boolean u_Service, Boolean u_Preparation)
        {
            try
            {
                // Bez spropitného ...
                if (u_TipValue == 0)
                {
                    // Zero clears both parts whatever the flags say.
                    this.BillOpen.TipsService = 0;
                    this.BillOpen.TipsPreparation = 0;
                    return;
                }


                // Ak niesú ziadne parametre Service, alebo Preparation ....
                if (u_Service == false && u_Preparation == false)
                {
                    // Neither flag set is treated as both.
                    u_Service = true;
                    u_Preparation = true;
                }


                if (u_Service == true && u_Preparation == true)
                {
                    // Service / Preparation ....

                    this.BillOpen.TipsPreparation = Numerics.Round(u_TipValue / 2, 2, Numerics.enm_RoundType.Normal);
                    // Preparation gets half, rounded to 2 decimals, and service gets the rest, so
                    // the two add up to u_TipValue when it has at most 2 decimals. Example: 3.40
                    // gives 1.70 and 1.70.
                    this.BillOpen.TipsService = Numerics.Round(u_TipValue - this.BillOpen.TipsPreparation, 2, Numerics.enm_RoundType.Normal);
                    return;
                }


                if (u_Service == true && u_Preparation == false)
                {
                    // Service / ....

                    this.BillOpen.TipsService = Numerics.Round(u_TipValue, 2, Numerics.enm_RoundType.Normal);
                    // With one flag only that part is set; the other keeps its earlier value.
                    return;
                }


                if (u_Service == false && u_Preparation == true)
                {
                    // ... / Preparation ....

                    this.BillOpen.TipsPreparation = Numerics.Round(u_TipValue, 2, Numerics.enm_RoundType.Normal);
                    // Preparation only, leaving the service part unchanged.
                    return;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and leave the tips as they were at that point.
                this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 1, "BillFeatures - SetTip error: " + ex.Message + ".");
            }
        }

        /// <summary>
        /// Korekcia spropítneho podľa min nominalnej hodnoty.
        /// </summary>
        /// <param name="u_Tip"></param>
        private decimal z_TipRound(decimal u_Tip)
        {
            decimal tmp_TipResult = u_Tip;

            try
            {
                if (u_Tip == 0)
                {
                    // A zero tip stays zero without looking at the bill.
                    return 0;
                }


                decimal tmp_TotalPriceWithTip = this.BillOpen.TotalPrice;
                // Rounding applies to total plus tip, not to the tip alone.
                tmp_TotalPriceWithTip = tmp_TotalPriceWithTip + u_Tip;


                // A maximum of 50 or less (the default 20) uses steps by total size; larger
                // maximums (CZK 500, HUF 7400) round to whole units.
                if (this.GetTipMaxValue() <= 50)
                {
                    if (tmp_TotalPriceWithTip <= 5)
                    {
                        // Up to 5: one decimal. Example: total 3.20 and tip 0.82 give 4.02,
                        // rounded to 4.0, so the tip becomes 0.80.
                        tmp_TotalPriceWithTip = Numerics.Round(tmp_TotalPriceWithTip, 1, Numerics.enm_RoundType.Normal);
                    }
                    else if (tmp_TotalPriceWithTip <= 20)
                    {
                        // Above 5 up to 20: Numerics.BRound to 2 decimals.
                        tmp_TotalPriceWithTip = Numerics.BRound((double)tmp_TotalPriceWithTip, 2);
                    }
                    else
                    {
                        // Above 20: whole units. Example: total 23.40 and tip 3.47 give 26.87,
                        // rounded to 27, so the tip becomes 3.60.
                        tmp_TotalPriceWithTip = Numerics.Round(tmp_TotalPriceWithTip, 0, Numerics.enm_RoundType.Normal);
                    }

                    tmp_TipResult = tmp_TotalPriceWithTip - this.BillOpen.TotalPrice;
                    // If rounding falls below the bare total, the tip becomes 0 rather than
                    // negative.
                    if (tmp_TipResult < 0) { tmp_TipResult = 0; }
                }
                else
                {
                    tmp_TotalPriceWithTip = Numerics.Round(tmp_TotalPriceWithTip, 0, Numerics.enm_RoundType.Normal);
                    tmp_TipResult = tmp_TotalPriceWithTip - this.BillOpen.TotalPrice;
                    if (tmp_TipResult < 0) { tmp_TipResult = 0; }
                }


                // Ok.
                tmp_TipResult = Numerics.Round(tmp_TipResult, 2, Numerics.enm_RoundType.Normal);
                // The tip is finally rounded to 2 decimals.
                return tmp_TipResult;
            }
            catch (Exception)
            {
                // Errors return the tip unchanged.
                return tmp_TipResult;
            }
        }

        #endregion


        /// <summary>
        /// Add linked item to otvorened bill.
        /// </summary>
        /// <param name="u_NumberLinkedItem"></param>
        /// <param name="u_Amount"></param>
        private ZalvonoException z_AddLinkedItem(String u_NumberLinkedItem, decimal u_Amount)
        {
            ZalvonoException tmp_Err = null;
            tmp_Err = ZalvonoException.GetDefault();

            try
            {
                // Stock Card ...
                cls_StockCard tmp_StockCard = null;
                tmp_Err = this.AppEngine.RunTimeData.StockCardsFeatures.GetStockCard(StockCardsFeatures.enm_GetStockCard_ValueType.NumberLinkedItem, u_NumberLinkedItem, ref tmp_StockCard);
                // The linked card is looked up by its NumberLinkedItem value. Not finding it
                // returns an error naming the number, which callers in this class ignore.
                if (tmp_Err.Result == false) { tmp_Err = ZalvonoException.Get($"Chyba pri pridaní viazanej položky na účet. Položka s číslom '{u_NumberLinkedItem}' sa nenašla."); return tmp_Err; }


                // Pridaj produkt ...
                cls_BillOpenItem tmp_BillOpenItem = new cls_BillOpenItem(this.AppEngine);
                // The linked line is built from the found card with the caller's amount.
                tmp_BillOpenItem.FromStockCard(tmp_StockCard, u_Amount);
                // Appended without merging, sorting, price recalculation or events; the callers in
                // this class recalculate prices and raise the event afterwards.
                this.BillOpen.Items.Add(tmp_BillOpenItem);


                // Ok.
                tmp_Err.Result = true;
                return tmp_Err;
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 2, "BillFeatures - z_AddLinkedItem error: " + ex.Message + ".");

                // Errors are logged and returned with the exception message.
                return tmp_Err = ZalvonoException.Get($"Chyba pri pridaní viazanej položky na účet. '{ex.Message}'");
            }
        }
    }
}
