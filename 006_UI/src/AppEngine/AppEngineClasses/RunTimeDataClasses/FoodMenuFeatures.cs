/*
 * Loads the menu header texts from the cash register web service and handles the user picking a
 * stock card from the menu. LoadData waits for a communication check, fetches the menu info for
 * the configured menu name, and copies it into a single FoodMenuInfo object that stays the same
 * instance across reloads. MenuItemSelected refreshes the chosen card and its linked card and
 * records the selection in StockCardsFeatures and BillFeatures. It may then move on the UI thread
 * to a page for specifications or side dishes. Errors go through AppEngine.TrackError and are
 * returned as ZalvonoException values.
 */
using System;
using Solletia.Basic.Exceptions;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses
{
    public class FoodMenuFeatures : IDisposable
    {
        private const string CONST_ClassName = "FoodMenuFeatures";
        private readonly AppEngine prp_AppEngine;

        public AppEngine AppEngine { get => prp_AppEngine; }



        /// <summary>
        /// Created once in the constructor and refilled in place by LoadData, so references to
        /// FoodMenuInfo stay valid across reloads; Dispose sets it to null.
        /// </summary>
        private cls_FoodMenuInfo prp_FoodMenuInfo;
        public cls_FoodMenuInfo FoodMenuInfo { get => prp_FoodMenuInfo; }

        public FoodMenuFeatures(AppEngine u_AppEngine)
        {
            try
            {
                prp_AppEngine = u_AppEngine;
                prp_FoodMenuInfo = new cls_FoodMenuInfo();
            }
            catch (Exception myEx)
            {
                this.AppEngine.TrackError(myEx, System.Diagnostics.TraceEventType.Error, 1, $"{CONST_ClassName} - Constructor error: {myEx.Message}.");
            }
        }

        public ZalvonoException LoadData(bool u_CheckIsBusy)
        {
            ZalvonoException myEx = ZalvonoException.GetDefault();
            try
            {
                //Check Communication
                Task<ZalvonoException> taskCheckCommunication = AppEngine.CheckCommunication(u_CheckIsBusy, false);
                taskCheckCommunication.Wait();
                if (!taskCheckCommunication.Result.Result)
                {
                    return taskCheckCommunication.Result;
                }

                //Get Data
                OBERONCashRegisterService.FoodMenuInfo eMenuInfo = null;
                // Fetches the menu named in configuration; the result arrives through the ref
                // parameter.
                myEx = AppEngine.WebServiceClient.GetFoodMenuInfo(this.AppEngine.AppConfigurationGARVETRA.eMenuName, ref eMenuInfo);
                if (!myEx.Result)
                {
                    // Error number 2 starts another communication check with the second argument
                    // true, without waiting for it.
                    if(myEx.ErrNumber == 2)
                    {
                        this.AppEngine.CheckCommunication(u_CheckIsBusy, true);
                    }
                    // In MobileWaiter mode a failed fetch is not returned. An empty service object
                    // is used instead, so the load continues and reports success.
                    if (this.AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == GARVETRA.AppEngine.AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.MobileWaiter)
                    {
                        eMenuInfo = new OBERONCashRegisterService.FoodMenuInfo();
                    }
                    else
                    {
                        return myEx;
                    }
                }

                //Convert Data
                lock (prp_FoodMenuInfo)
                {
                    // From catches and logs its own exceptions, so a partial copy does not make
                    // LoadData fail.
                    prp_FoodMenuInfo.From(this.AppEngine, eMenuInfo);
                }

                // Also set after a MobileWaiter fallback, so callers see success even though the
                // service call failed.
                myEx.Result = true;
            }
            catch (Exception myEx2)
            {
                this.AppEngine.TrackError(myEx2, System.Diagnostics.TraceEventType.Error, 2, "FoodMenuFeatures - GetFoodMenuInfo error: " + myEx2.Message + ".");
                myEx = ZalvonoException.Get(myEx2.Message);
            }
            return myEx;
        }

        /// <summary>
        /// Menu item selected
        /// </summary>
        public async Task<ZalvonoException> MenuItemSelected(cls_StockCard u_StockCard)
        {
            ZalvonoException myEx = ZalvonoException.GetDefault();
            try
            {
                //Refresh UI
                u_StockCard.RefreshUI();

                //Check main menu item for OrderLineSpecification latest only
                if (u_StockCard.NumberLinkedItem != null && u_StockCard.NumberLinkedItem != string.Empty)
                {
                    cls_StockCard sc = null;
                    this.AppEngine.RunTimeData.StockCardsFeatures.GetStockCard(StockCardsFeatures.enm_GetStockCard_ValueType.NumberLinkedItem, u_StockCard.NumberLinkedItem, ref sc);
                    if(sc != null)
                    {
                        sc.RefreshUI();
                    }
                }

                // Records the current selection; the bill's selected open item becomes whatever
                // BillLastItemAdded returns for the card's name.
                this.AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected = u_StockCard;
                this.AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected = this.AppEngine.RunTimeData.BillFeatures.BillLastItemAdded(u_StockCard.Name);

                // A required, non-empty specification list opens BillOrderTextPage. Otherwise, a
                // side-dish list whose first entry is empty ends the method with Result false. A
                // non-empty list with a non-empty first entry opens Waiter_FoodMenuSelect. If
                // specifications are required but the array is null, the Length check throws and
                // the catch leaves Result false.
                if (u_StockCard.eMenuSpecificationIsRequired && u_StockCard.eMenuSpecifications.Length > 0)
                {
                    // Short pause before navigating; the page change is queued on the UI thread
                    // and not awaited, so this method can return before it happens.
                    await Task.Delay(300);
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await AppEngine.GARVETRANavigation.GoPage(AppNavigation.enm_GARVETRA_PageNumbers.BillOrderTextPage, false);
                    });
                }
                else if(u_StockCard.eMenuSideDishCodes != null)
                {
                    if (u_StockCard.eMenuSideDishCodes.Length > 0 && u_StockCard.eMenuSideDishCodes[0] == string.Empty)
                    {
                        return myEx;
                    }
                    else if (u_StockCard.eMenuSideDishCodes.Length > 0)
                    {
                        await Task.Delay(300);
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await AppEngine.GARVETRANavigation.GoPage(AppNavigation.enm_GARVETRA_PageNumbers.Waiter_FoodMenuSelect, false);
                        });
                    }
                }

                await Task.Delay(0);


                myEx.Result = true;
            }
            catch (Exception myEx2)
            {
                this.AppEngine.TrackError(myEx2, System.Diagnostics.TraceEventType.Error, 1, $"{CONST_ClassName} - MenuItemSelected error: {myEx2.Message}.");
            }

            return myEx;
        }

        /// <summary>
        /// Plain holder for the menu header texts; its properties raise no change notifications.
        /// </summary>
        public class cls_FoodMenuInfo
        {
            public string Name { get; set; }
            public string WelcomeText { get; set; }
            public string TextTop { get; set; }
            public string TextBootom { get; set; }
            public string Alergens { get; set; }
            public string OpenHours { get; set; }

            /// <summary>
            /// A blank welcome text is replaced by the localized default, and the other fields are
            /// copied as they are. A null service object makes the first read throw, which is
            /// logged and leaves every field unchanged.
            /// </summary>
            public void From(AppEngine u_AppEngine, OBERONCashRegisterService.FoodMenuInfo u_ws_FoodMenuInfo)
            {
                try
                {
                    this.Name = u_ws_FoodMenuInfo.Name;

                    this.WelcomeText = u_ws_FoodMenuInfo.WelcomeText;
                    if (string.IsNullOrWhiteSpace(this.WelcomeText))
                    {
                        this.WelcomeText = Resources.Language.AppResources.lbl_CompanyInfo_WelcomeText;
                    }

                    this.TextTop = u_ws_FoodMenuInfo.TextTop;
                    this.TextBootom = u_ws_FoodMenuInfo.TextBootom;
                    this.Alergens = u_ws_FoodMenuInfo.Alergens;
                    this.OpenHours = u_ws_FoodMenuInfo.OpenHours;
                }
                catch (Exception myEx)
                {
                    u_AppEngine.Logger.TraceEvent(System.Diagnostics.TraceEventType.Error, 1, $"{CONST_ClassName} - ConvertData error: {myEx.Message}.");
                }
            }
        }

        #region IDisposable Support
        private bool disposedValue = false;

        /// <summary>
        /// Drops the menu info reference on the first call only; the disposing flag is not read.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                try
                {
                    if (prp_FoodMenuInfo != null)
                    {
                        prp_FoodMenuInfo = null;
                    }
                }
                catch (Exception)
                {
                }
                this.disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
