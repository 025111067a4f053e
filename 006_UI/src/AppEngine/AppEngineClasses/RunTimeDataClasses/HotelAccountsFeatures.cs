/*
 * Keeps an in-memory list of hotel accounts read from the cash-register web service, optionally
 * narrowed to one key card number. LoadData does the whole load on a background thread: it waits
 * for AppEngine's communication check, calls the service, builds a new list aside and then copies
 * it into Items under a lock. GetHotelAccounts skips the communication check, awaits only the
 * service call and refills Items directly. Both convert each service record through
 * cls_HotelAccounts.From and report the outcome as a ZalvonoException whose Result flag is true on
 * success. Dispose empties and drops the list, so loading belongs before it.
 */
using Solletia.Basic.Exceptions;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
namespace GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses
{
    public class HotelAccountsFeatures : IDisposable
    {
        private const string CONST_ClassName = "HotelAccountsFeatures";
        #region "Properties"
        AppEngine prp_AppEngine;
        public AppEngine AppEngine
        {
            get { return prp_AppEngine; }
        }
        /// <summary>
        /// Both loaders replace the contents of this collection rather than the reference, so UI
        /// bindings attached to Items stay attached across reloads.
        /// </summary>
        private ObservableCollection<cls_HotelAccounts> prp_Items;
        public ObservableCollection<cls_HotelAccounts> Items
        {
            get { return prp_Items; }
        }

        #endregion "Properties"

        #region "Constructors & Destructors"
        public HotelAccountsFeatures(AppEngine u_AppEngine)
        {
            try
            {
                prp_AppEngine = u_AppEngine;
                prp_Items = new ObservableCollection<cls_HotelAccounts>();

            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, TraceEventType.Error, 1, string.Format("{0} - Constructor error: {1}.", CONST_ClassName, ex.Message));
            }
        }

        bool disposedValue;
        /// <summary>
        /// Runs its body once, since disposedValue blocks repeat calls. An exception while clearing
        /// is swallowed, so the object is still marked disposed. After this, Items returns null.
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
                catch (Exception)
                {
                }
                disposedValue = true;
            }
        }
        public void Dispose()
        {
            // Do not change this code. Put clean-up code in 'Dispose(bool disposing)' method
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
        #endregion "Constructors & Destructors"

        #region "Public functions"
        /// <summary>
        /// Returns a task that runs the entire load on a thread-pool thread, so the caller may
        /// await it or block on it. The task's result is one of these: the failed
        /// communication-check result, the failed service result, an error with number 0 built from
        /// a caught exception, or the service result with Result set to true.
        /// </summary>
        public Task<ZalvonoException> LoadData(bool u_CheckIsBusy, string u_ChipCardSerialNumber = "")
        {
            return Task.Run(() => //BackGround thread
            {
                ZalvonoException tmp_Res = null;
                tmp_Res = ZalvonoException.GetDefault();

                try
                {
                    Task<ZalvonoException> tmp_Task = this.AppEngine.CheckCommunication(u_CheckIsBusy);
                    // Blocking on Wait happens inside the pool thread, not on the caller's thread.
                    // A failed check is returned unchanged, and nothing is fetched.
                    tmp_Task.Wait();

                    if (!tmp_Task.Result.Result)
                    {
                        return tmp_Task.Result;
                    }

                    OBERONCashRegisterService.ResultValueOfArrayOfHotelAccountVItBpPfV tmp_Ws_HotelAccounts = null;

                    OBERONCashRegisterService.GetHotelAccountsArg tmp_GetHotelAccountsArg = null;
                    // With no card number the argument stays null; with one, the request carries
                    // it as KeyCardNumber.
                    if (!string.IsNullOrEmpty(u_ChipCardSerialNumber))
                    {
                        tmp_GetHotelAccountsArg = new OBERONCashRegisterService.GetHotelAccountsArg();
                        tmp_GetHotelAccountsArg.KeyCardNumber = u_ChipCardSerialNumber;
                    }

                    tmp_Res = this.AppEngine.WebServiceClient.GetHotelAccounts(tmp_GetHotelAccountsArg, ref tmp_Ws_HotelAccounts);

                    if (!tmp_Res.Result)
                    {
                        // Error number 2 from the service call triggers a second communication
                        // check with the extra true flag. That task is not waited for, so the
                        // failure result is returned at once.
                        if (tmp_Res.ErrNumber == 2)
                        {
                            //Nastavenie nedostupnosti webservice
                            this.AppEngine.CheckCommunication(u_CheckIsBusy, true);
                        }
                        return tmp_Res;
                    }

                    // The new list is built before the lock is taken, so Items is cleared and
                    // refilled only after every record has converted, and the lock covers just the
                    // copy. A null data array counts as empty and leaves Items empty.
                    ObservableCollection<cls_HotelAccounts> tmp_HotelAccounts = new ObservableCollection<cls_HotelAccounts>();
                    foreach (OBERONCashRegisterService.HotelAccount tmp_Item in tmp_Ws_HotelAccounts.data ?? Enumerable.Empty<OBERONCashRegisterService.HotelAccount>())
                    {
                        cls_HotelAccounts tmp_Item_HotelAccounts = new cls_HotelAccounts();
                        tmp_Item_HotelAccounts.From(this.AppEngine, tmp_Item);
                        tmp_HotelAccounts.Add(tmp_Item_HotelAccounts);
                    }
                    lock (prp_Items)
                    {
                        this.prp_Items.Clear();
                        foreach (cls_HotelAccounts tmp_NewItem in tmp_HotelAccounts)
                        {
                            this.prp_Items.Add(tmp_NewItem);
                        }
                    }

                    tmp_Res.Result = true;
                    return tmp_Res;
                }
                catch (Exception ex)
                {
                    // Any exception is logged with event id 2 and turned into an error result with
                    // number 0, and the previous Items contents stay as they were. This includes a
                    // null service result object, which throws when its data is read.
                    this.AppEngine.TrackError(ex, TraceEventType.Error, 2, string.Format("HotelAccountsFeatures - LoadData error: {0}.", ex.Message));
                    tmp_Res = ZalvonoException.Get(ex.Message, 0);
                }

                return tmp_Res;
            });
        }

        /// <summary>
        /// Async variant without the communication check. Only the service call runs on a pool
        /// thread, and the captured local receives the ref output inside the lambda, where it is
        /// read after the await. A failed call returns the service result as is, without the
        /// error-2 unavailability check that LoadData performs.
        /// </summary>
        public async Task<ZalvonoException> GetHotelAccounts(string u_ChipCardSerialNumber = "")
        {
            ZalvonoException tmp_Res = ZalvonoException.GetDefault();

            try
            {
                OBERONCashRegisterService.ResultValueOfArrayOfHotelAccountVItBpPfV tmp_Ws_HotelAccounts = null;

                OBERONCashRegisterService.GetHotelAccountsArg tmp_GetHotelAccountsArg = null;
                if (!string.IsNullOrEmpty(u_ChipCardSerialNumber))
                {
                    tmp_GetHotelAccountsArg = new OBERONCashRegisterService.GetHotelAccountsArg();
                    tmp_GetHotelAccountsArg.KeyCardNumber = u_ChipCardSerialNumber;
                }

                tmp_Res = await Task.Run(() => //BackRround thread
                {
                    return this.AppEngine.WebServiceClient.GetHotelAccounts(tmp_GetHotelAccountsArg, ref tmp_Ws_HotelAccounts);
                });

                if (!tmp_Res.Result)
                {
                    return tmp_Res;
                }

                // Items is cleared before the records convert, so while the loop runs the list
                // holds a partial set, unlike LoadData, which copies a finished list.
                lock (Items)
                {
                    Items.Clear();
                    foreach (OBERONCashRegisterService.HotelAccount tmp_Item in tmp_Ws_HotelAccounts.data ?? Enumerable.Empty<OBERONCashRegisterService.HotelAccount>())
                    {
                        cls_HotelAccounts tmp_Item_HotelAccounts = new cls_HotelAccounts();
                        tmp_Item_HotelAccounts.From(this.AppEngine, tmp_Item);
                        this.Items.Add(tmp_Item_HotelAccounts);
                    }
                }
                tmp_Res.Result = true;
                return tmp_Res;
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, TraceEventType.Error, 2, string.Format("HotelAccountsFeatures - LoadData error: {0}.", ex.Message));
                tmp_Res = ZalvonoException.Get(ex.Message, 0);
            }
            return tmp_Res;
        }
        #endregion "Public functions"

        #region "Subordinate Classes"
        /// <summary>
        /// Flat view model of one service account; From copies the service fields into it.
        /// </summary>
        public class cls_HotelAccounts
        {
            public string AccountNumber { get; set; }

            public string DateTimeEvidence { get; set; }

            public long IDNum { get; set; }

            public string Name { get; set; }

            public string Notice { get; set; }

            public decimal PriceToPay { get; set; }

            public decimal PriceTotal { get; set; }

            public string RoomName { get; set; }

            /// <summary>
            /// Cena jednej pol. s menou
            /// </summary>
            public string Show_PriceToPay_WithCurrency
            {
                get
                {
                    try
                    {
                        // Rounds to two decimals and then formats in one of two ways. From 1000
                        // upward it prints a whole number with a space before the last three
                        // digits; below that it prints two decimals, with the separator following
                        // the current culture. Example: 1234.56 gives "1 235", 999.999 rounds to
                        // 1000.00 and gives "1 000", and 12.5 gives "12.50".
                        decimal tmp_Price = this.PriceToPay;
                        tmp_Price = Math.Round(tmp_Price, 2);

                        if (tmp_Price >= 1000)
                        {
                            return string.Format("{0}", tmp_Price.ToString("0 000"));
                        }
                        else
                        {
                            return string.Format("{0}", tmp_Price.ToString("0.00"));
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                        return string.Empty;
                    }
                }
            }

            /// <summary>
            /// Copies each service field onto this object. An exception, for example from a null
            /// service record, is logged through the engine's Logger with event id 1, and fields
            /// copied before the failure keep their values.
            /// </summary>
            public void From(AppEngine u_AppEngine, OBERONCashRegisterService.HotelAccount u_Ws_HotelAccount)
            {
                try
                {
                    this.IDNum = u_Ws_HotelAccount.IDNum;
                    this.AccountNumber = u_Ws_HotelAccount.AccountNumber;
                    this.Name = u_Ws_HotelAccount.Name;
                    this.Notice = u_Ws_HotelAccount.Notice;
                    this.PriceToPay = u_Ws_HotelAccount.Price_ToPay;
                    this.PriceTotal = u_Ws_HotelAccount.Price_Total;
                    this.RoomName = u_Ws_HotelAccount.Room_Name;
                    this.DateTimeEvidence = u_Ws_HotelAccount.DateTime_Evidence;
                }
                catch (Exception ex)
                {
                    u_AppEngine.Logger.TraceEvent(TraceEventType.Error, 1, string.Format("{0} - ConvertData error: {1}.", CONST_ClassName, ex.Message));
                }
            }
        }
        #endregion "Subordinate Classes"
    }
}
