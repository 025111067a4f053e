/*
 * Holds the application's runtime data for one AppEngine: settings, version and company info, and
 * feature objects for languages, menus, payments, delivery, bills, waiter tables, stock cards,
 * hotel accounts and the payment terminal. Clear disposes every feature object and builds fresh
 * ones, and the constructor calls it so a new instance starts populated. LoadBillsOpen and
 * LoadStockCards reload data in a fixed order, and a shared IsBusy flag with a polling wait guards
 * the checked bill reload against overlap. Listeners learn of changes through the DataChanges
 * event, and Dispose releases the features and drops the engine reference.
 */
using Solletia.Basic.Exceptions;
using Solletia.Basic.Timers;
using GARVETRA.AppEngine.AppConfiguration;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;
using System;
using System.Diagnostics;
using System.Text;

namespace GARVETRA.AppEngine
{
   public class RunTimeData : IDisposable
   {
      #region ' Properties '

      /// <summary>
      /// Owning engine; every feature object is constructed with it, and Dispose sets it to null.
      /// </summary>
      private AppEngine prp_AppEngine;

        public AppEngine AppEngine => prp_AppEngine;

      private bool disposedValue;
      /// <summary>
      /// Set by LoadBillsOpen while a checked reload runs and cleared in its finally block;
      /// z_CheckIsBusy waits on it.
      /// </summary>
      private bool prp_IsBusy;
        public bool IsBusy => prp_IsBusy;

      private AppEngine.cls_QRCodeData prp_QRCodeData;
      public AppEngine.cls_QRCodeData QRCodeData { get => prp_QRCodeData; set => prp_QRCodeData = value; }

      private WebServiceSettings prp_WebServiceSettings;
      public WebServiceSettings WebServiceSettings { get => prp_WebServiceSettings; set => prp_WebServiceSettings = value; }

      /// <summary>
      /// Unlike the other fields, Clear keeps an existing instance here and creates one only when
      /// the field is null. z_Dispose does not touch it either.
      /// </summary>
      private ServiceVersionInfo prp_ServiceVersionInfo;
      public ServiceVersionInfo ServiceVersionInfo { get => prp_ServiceVersionInfo; set => prp_ServiceVersionInfo = value; }

      private cls_CompanyInfo prp_CompanyInfo;
      public cls_CompanyInfo CompanyInfo { get => prp_CompanyInfo; set => prp_CompanyInfo = value; }

      private LanguagesFeatures prp_LanguagesFeatures;
      public LanguagesFeatures LanguagesFeatures { get => prp_LanguagesFeatures; set => prp_LanguagesFeatures = value; }

      private FoodMenuFeatures prp_FoodMenuFeatures;
      public FoodMenuFeatures FoodMenuFeatures { get => prp_FoodMenuFeatures; set => prp_FoodMenuFeatures = value; }

      private WaiterTablesFeatures prp_WaiterTablesFeatures;
      public WaiterTablesFeatures WaiterTablesFeatures { get => prp_WaiterTablesFeatures; set => prp_WaiterTablesFeatures = value; }

      private PaymentTypesFeatures prp_PaymentTypesFeatures;
      public PaymentTypesFeatures PaymentTypesFeatures { get => prp_PaymentTypesFeatures; set => prp_PaymentTypesFeatures = value; }

      private DeliveryRatesFeatures prp_DeliveryRatesFeatures;
      /// <summary>
      /// DeliveryRatesFeatures and DeliveryTimeFeatures have no public setter; only Clear replaces
      /// them.
      /// </summary>
      public DeliveryRatesFeatures DeliveryRatesFeatures => prp_DeliveryRatesFeatures;

      private DeliveryTimeFeatures prp_DeliveryTimeFeatures;
      public DeliveryTimeFeatures DeliveryTimeFeatures => prp_DeliveryTimeFeatures;

      private OrderPrinterTextsFeatures prp_OrderPrinterTextsFeatures;
      public OrderPrinterTextsFeatures OrderPrinterTextsFeatures { get => prp_OrderPrinterTextsFeatures; set => prp_OrderPrinterTextsFeatures = value; }

      private BillsOpenFeatures prp_BillsOpenFeatures;
      public BillsOpenFeatures BillsOpenFeatures { get => prp_BillsOpenFeatures; set => prp_BillsOpenFeatures = value; }

      private BillsOpenDefinitionFeatures prp_BillOpenDefinitionFeatures;
      public BillsOpenDefinitionFeatures BillOpenDefinitionFeatures { get => prp_BillOpenDefinitionFeatures; set => prp_BillOpenDefinitionFeatures = value; }

      private BillFeatures prp_BillFeatures;
      public BillFeatures BillFeatures { get => prp_BillFeatures; set => prp_BillFeatures = value; }

      private MenuCategoriesFeatures prp_MenuCategoriesFeatures;
      public MenuCategoriesFeatures MenuCategoriesFeatures { get => prp_MenuCategoriesFeatures; set => prp_MenuCategoriesFeatures = value; }

      private StockCardsFeatures prp_StockCardsFeatures;
      public StockCardsFeatures StockCardsFeatures { get => prp_StockCardsFeatures; set => prp_StockCardsFeatures = value; }

      private HotelAccountsFeatures prp_HotelAccountsFeatures;
      public HotelAccountsFeatures HotelAccountsFeatures { get => prp_HotelAccountsFeatures; set => prp_HotelAccountsFeatures = value; }

      /// <summary>
      /// Replaced by Clear and disposed by z_Dispose in the same way as the feature fields.
      /// </summary>
      public PaymentTerminal PaymentTerminal { get; set; }

      #endregion

      #region ' Konštanty '

      /// <summary>
      /// Class name that prefixes log messages from the constructor and GetHtmlContent.
      /// </summary>
      private const string CONST_ClassName = "RunTimeData";

      #endregion

      #region ' Udalosti '

      public delegate void DataChangesEventHandler(cls_DataChangesEventArgs DataChangesEventArgs);

      public event DataChangesEventHandler DataChanges;
      /// <summary>
      /// Raises DataChanges with the given arguments, and does nothing when there are no
      /// subscribers. An exception from a subscriber is caught and discarded. Because a multicast
      /// delegate stops at the first handler that throws, the subscribers after it are then not
      /// called.
      /// </summary>
      public virtual void OnDataChanges(cls_DataChangesEventArgs DataChangesEventArgs)
      {
         try
         {
            DataChanges?.Invoke(DataChangesEventArgs);
         }
         catch (Exception)
         {

         } // try
      }

      #endregion

      #region ' Constructor '

      /// <summary>
      /// Stores the engine before calling Clear, because Clear passes this.AppEngine to every
      /// feature constructor. In the reverse order they would all receive null.
      /// </summary>
      public RunTimeData(AppEngine u_AppEngine)
      {
         try
         {
            this.prp_AppEngine = u_AppEngine;
            this.Clear();
         }
         catch (Exception ex)
         {
            this.AppEngine.Logger.TraceEvent(TraceEventType.Error, 3, String.Format("{0} - Constructor error: {1}.", CONST_ClassName, ex.Message));
         } // try
      } // Constructor

      #endregion

      #region ' Metódy '

      /// <summary>
      /// Reloads open-bill data in a fixed order (definitions, bills, device notifications, tables)
      /// and returns the first failing load result. With u_CheckIsBusy it first waits out a running
      /// reload and marks itself busy; without it, IsBusy is neither checked nor changed. Example:
      /// (true, true, false) waits, loads bills, generates notifications, regenerates tables and
      /// clears IsBusy.
      /// </summary>
      public ZalvonoException LoadBillsOpen(bool u_CheckIsBusy, bool u_LoadBillOpen, bool u_LoadBillOpenDefinition, bool u_AlwaysRefreshUI = false)
      {
         ZalvonoException ls_ZalvonoException = null;
         ls_ZalvonoException = ZalvonoException.GetDefault();
         try
         {
            if (u_CheckIsBusy)
            {
               ls_ZalvonoException = z_CheckIsBusy();
               if (!ls_ZalvonoException.Result)
               {
                  return ls_ZalvonoException;
               } // if (!ls_ZalvonoException.Result)
               // Set only after the wait succeeded. The finally block clears IsBusy on every exit
               // when u_CheckIsBusy is true, including the early return after a failed wait.
               this.prp_IsBusy = true;
            } // if (CheckIsBusy)

            // Definitions load before the bills, and both finish before GenerateTables runs.
            if (u_LoadBillOpenDefinition)
            {
               ls_ZalvonoException = this.BillOpenDefinitionFeatures.LoadData(u_CheckIsBusy);
               if (!ls_ZalvonoException.Result)
               {
                  return ls_ZalvonoException;
               } // if (!ls_ZalvonoException.Result)
            } // if (LoadBillOpenDefinition)

            if (u_LoadBillOpen)
            {
               // Bills are loaded with false for the busy check, while definitions receive the
               // caller's flag.
               ls_ZalvonoException = this.BillsOpenFeatures.LoadData(false);
               if (!ls_ZalvonoException.Result)
               {
                  return ls_ZalvonoException;
               } // if (!ls_ZalvonoException.Result)

               ls_ZalvonoException = this.BillsOpenFeatures.NotificationGenerateInDevice();
            } // if (LoadBillOpen)

            // Tables are regenerated whenever either kind of bill data was requested, and
            // u_AlwaysRefreshUI is passed through. The non-short-circuit | on two bools gives the
            // same truth value as ||.
            if (u_LoadBillOpen | u_LoadBillOpenDefinition)
            {
               this.WaiterTablesFeatures.GenerateTables(u_AlwaysRefreshUI);
            } // if (LoadBillOpen|LoadBillOpenDefinition)

            // Reaching this line means every checked step succeeded, so the returned result is
            // marked successful.
            ls_ZalvonoException.Result = true;
         }
         catch (Exception ex)
         {
            // Any exception is logged and turned into a result carrying its message, so it is
            // never thrown to the caller.
            this.AppEngine.Logger.TraceEvent(TraceEventType.Error, 2, "RunTimeData - LoadBillsOpen error: " + ex.Message + ".");
            ls_ZalvonoException = ZalvonoException.Get(ex.Message);
         }
         finally
         {
            if (u_CheckIsBusy)
            {
               this.prp_IsBusy = false;
            } // if (u_CheckIsBusy)
         } // try
         return ls_ZalvonoException;
      } // public ZalvonoException LoadBillsOpen(bool u_CheckIsBusy, bool LoadBillOpen, bool LoadBillOpenDefinition)

      /// <summary>
      /// Loads menu categories before stock cards and stops at the first failed load. After stock
      /// cards load, unused categories are removed and each remaining category refreshes its stock
      /// cards. Unlike LoadBillsOpen, it never touches IsBusy and only forwards u_CheckIsBusy to
      /// the feature loaders; categories are always loaded with true as the second argument.
      /// </summary>
      public ZalvonoException LoadStockCards(bool u_CheckIsBusy, bool u_LoadStockCards, bool u_LoadStockCardsImages, bool u_LoadMenuCategories)
      {
         ZalvonoException ls_ZalvonoException = ZalvonoException.GetDefault();
         try
         {
            if (u_LoadMenuCategories)
            {
               ls_ZalvonoException = this.MenuCategoriesFeatures.LoadData(u_CheckIsBusy, true);
               if (!ls_ZalvonoException.Result)
               {
                  return ls_ZalvonoException;
               } // if (!ls_ZalvonoException.Result)
            } // if (LoadMenuCategories)

            if (u_LoadStockCards)
            {
               ls_ZalvonoException = this.StockCardsFeatures.LoadData(u_CheckIsBusy, u_LoadStockCardsImages);
               if (!ls_ZalvonoException.Result)
               {
                  return ls_ZalvonoException;
               } // if (!ls_ZalvonoException.Result)
               this.MenuCategoriesFeatures.RemoveUnusedCategories();
               // Iterates the categories reached through AppEngine.RunTimeData. A failed refresh
               // is only logged and the loop continues, so one category cannot fail the whole
               // load.
               foreach (cls_MenuCategory ls_MenuCategory in this.AppEngine.RunTimeData.MenuCategoriesFeatures.Items)
               {
                  ls_ZalvonoException = ls_MenuCategory.RefreshStockCards();
                  if (!ls_ZalvonoException.Result)
                  {
                     this.AppEngine.Logger.TraceEvent(TraceEventType.Error, 2, "RunTimeData - RefreshStockCards error: " + ls_ZalvonoException.Message + ".");
                  } // if (!ls_ZalvonoException.Result)
               } // foreach
            } // if (LoadStockCards)
            // Also replaces any failed refresh result left in the variable by the last loop pass.
            ls_ZalvonoException.Result = true;
         }
         catch (Exception ex)
         {
            this.AppEngine.Logger.TraceEvent(TraceEventType.Error, 2, "RunTimeData - LoadStockCards error: " + ex.Message + ".");
            ls_ZalvonoException = ZalvonoException.Get(ex.Message);
         } // try
         return ls_ZalvonoException;
      } // public ZalvonoException LoadStockCards(bool u_CheckIsBusy, bool u_LoadStockCards, bool u_LoadStockCardsImages, bool u_LoadMenuCategories)

      #endregion

      #region ' Metódy pre WebServices '

      /// <summary>
      /// Disposes and nulls the feature objects through z_Dispose, then creates new settings, QR
      /// data, company info and feature objects bound to the current AppEngine. Exceptions are
      /// swallowed, so a failure partway leaves null every field that z_Dispose cleared and the
      /// failing step did not reach.
      /// </summary>
      public void Clear()
      {
         try
         {
            this.z_Dispose();
            this.prp_WebServiceSettings = new WebServiceSettings();
            this.prp_QRCodeData = new AppEngine.cls_QRCodeData();
            if (this.prp_ServiceVersionInfo == null)
            {
               this.prp_ServiceVersionInfo = new ServiceVersionInfo();
            }
            this.prp_CompanyInfo = new cls_CompanyInfo();
            this.prp_LanguagesFeatures = new LanguagesFeatures(this.AppEngine);
            this.prp_FoodMenuFeatures = new FoodMenuFeatures(this.AppEngine);
            this.prp_PaymentTypesFeatures = new PaymentTypesFeatures(this.AppEngine);
            this.prp_DeliveryRatesFeatures = new DeliveryRatesFeatures(this.AppEngine);
            this.prp_DeliveryTimeFeatures = new DeliveryTimeFeatures(this.AppEngine);
            this.prp_OrderPrinterTextsFeatures = new OrderPrinterTextsFeatures(this.AppEngine);
            this.prp_BillFeatures = new BillFeatures(this.AppEngine);
            this.prp_BillsOpenFeatures = new BillsOpenFeatures(this.AppEngine);
            this.prp_WaiterTablesFeatures = new WaiterTablesFeatures(this.AppEngine);
            this.prp_BillOpenDefinitionFeatures = new BillsOpenDefinitionFeatures(this.AppEngine);
            this.prp_MenuCategoriesFeatures = new MenuCategoriesFeatures(this.AppEngine);
            this.prp_StockCardsFeatures = new StockCardsFeatures(this.AppEngine);
            this.prp_HotelAccountsFeatures = new HotelAccountsFeatures(this.AppEngine);
            this.PaymentTerminal = new GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses.PaymentTerminal(this.AppEngine);
         }
         catch (Exception)
         {
         } // try
      } // public void Clear()     

      #endregion

      #region ' Zdielané podprogramy '

      /// <summary>
      /// Wraps the text in a minimal HTML page whose colours follow the dark-mode user setting; the
      /// text is inserted verbatim. Example: "Hi" in light mode gives
      /// &lt;html&gt;&lt;style&gt;body{background: white; color:
      /// black;}&lt;/style&gt;&lt;body&gt;&lt;p1&gt; Hi &lt;/p1&gt;&lt;/body&gt;&lt;/html&gt;. On
      /// any exception it logs and returns an empty string.
      /// </summary>
      public string GetHtmlContent(string u_ShowContent)
      {
         try
         {
            StringBuilder ls_Html = new StringBuilder();
            ls_Html.Append("<html><style>");
            if (this.AppEngine.AppConfigurationGARVETRA.UserSettings.DarkMode)
            {
               ls_Html.Append("html, body{background-color: black; color: white;}");
            }
            else
            {
               ls_Html.Append("body{background: white; color: black;}");
            }
            ls_Html.Append("</style><body><p1> ");
            ls_Html.Append(u_ShowContent);
            ls_Html.Append(" </p1></body></html>");
            return ls_Html.ToString();
         }
         catch (Exception ex)
         {
            this.AppEngine.Logger.TraceEvent(TraceEventType.Error, 3, String.Format("{0} - GetHtmlContent: {1}.", CONST_ClassName, ex.Message));
            return String.Empty;
         } // try
      } // public string GetHtmlContent

      #endregion

      #region ' Zdielané kúsky '

      /// <summary>
      /// When IsBusy is not set, it succeeds at once. Otherwise it polls the flag in a loop until
      /// it clears or Time.IsTimeOut reports that the 5000 limit since the starting
      /// Environment.TickCount has passed. A timeout returns a failure result with a busy message
      /// and code 9211. The loop does not sleep, so it keeps the calling thread occupied for the
      /// whole wait.
      /// </summary>
      private ZalvonoException z_CheckIsBusy()
      {
         ZalvonoException ls_ZalvonoException = null;
         ls_ZalvonoException = ZalvonoException.GetDefault();
         try
         {
            if (this.IsBusy)
            {
               int startTicks = Environment.TickCount;
               do
               {
                  if (Time.IsTimeOut(startTicks, 5000))
                  {
                     ls_ZalvonoException = ZalvonoException.Get("Aplikácia je zaneprázdnená, zopakujte akciu.", 9211);
                     return ls_ZalvonoException;
                  } // if 
               } while (this.IsBusy);
            } // if (this.IsBusy)
            ls_ZalvonoException.Result = true;
         }
         catch (Exception ex)
         {
            this.AppEngine.Logger.TraceEvent(TraceEventType.Error, 1, "RunTimeData - CheckIsBusy: " + ex.Message + ".");
            ls_ZalvonoException = ZalvonoException.Get("Aplikácia je zaneprázdnená. " + ex.Message, 1);
         } // try
         return ls_ZalvonoException;
      } // private ZalvonoException CheckIsBusy()

      #endregion

      #region ' Dispose IDisposable '

      /// <summary>
      /// Runs only once because of disposedValue: it releases the features through z_Dispose and
      /// drops the engine reference. The disposing flag is not consulted, and errors are swallowed
      /// while the object is still marked disposed.
      /// </summary>
      protected virtual void Dispose(bool disposing)
      {
         if (!this.disposedValue)
         {
            try
            {
               this.z_Dispose();
               this.prp_AppEngine = null;
            }
            catch (Exception)
            {
            } // try
            this.disposedValue = true;
         }
      } // protected virtual void Dispose(bool disposing)

      /// <summary>
      /// Public entry of the IDisposable pattern; suppresses finalization after the cleanup has
      /// run.
      /// </summary>
      public void Dispose()
      {
         this.Dispose(disposing: true);
         GC.SuppressFinalize(this);
      } // public void Dispose()     

      /// <summary>
      /// Disposes each non-null feature object and the payment terminal, then nulls its field so a
      /// second call skips it; settings and QR data are only nulled. ServiceVersionInfo and
      /// CompanyInfo are left untouched. The first exception stops the sequence and is swallowed,
      /// so the remaining objects stay undisposed.
      /// </summary>
      private void z_Dispose()
      {
         try
         {
            if (this.prp_WebServiceSettings != null)
            {
               this.prp_WebServiceSettings = null;
            }
            this.prp_QRCodeData = null;

            if (this.prp_LanguagesFeatures != null)
            {
               this.prp_LanguagesFeatures.Dispose();
               this.prp_LanguagesFeatures = null;
            } // if (this.prp_LanguagesFeatures != null)

            if (this.prp_FoodMenuFeatures != null)
            {
               this.prp_FoodMenuFeatures.Dispose();
               this.prp_FoodMenuFeatures = null;
            } // if (this.prp_FoodMenuFeatures != null)

            if (this.prp_PaymentTypesFeatures != null)
            {
               this.prp_PaymentTypesFeatures.Dispose();
               this.prp_PaymentTypesFeatures = null;
            } // if (this.prp_PaymentTypesFeatures != null)

            if (this.prp_DeliveryRatesFeatures != null)
            {
               this.prp_DeliveryRatesFeatures.Dispose();
               this.prp_DeliveryRatesFeatures = null;
            } // if (this.prp_DeliveryRatesFeatures != null)

            if (this.prp_DeliveryTimeFeatures != null)
            {
               this.prp_DeliveryTimeFeatures.Dispose();
               this.prp_DeliveryTimeFeatures = null;
            } // if (this.prp_DeliveryTimeFeatures != null)

            if (this.prp_OrderPrinterTextsFeatures != null)
            {
               this.prp_OrderPrinterTextsFeatures.Dispose();
               this.prp_OrderPrinterTextsFeatures = null;
            } // if (this.prp_OrderPrinterTextsFeatures != null)


            if (this.prp_BillsOpenFeatures != null)
            {
               this.prp_BillsOpenFeatures.Dispose();
               this.prp_BillsOpenFeatures = null;
            } // if (this.prp_BillsOpenFeatures != null)

            if (this.prp_BillOpenDefinitionFeatures != null)
            {
               this.prp_BillOpenDefinitionFeatures.Dispose();
               this.prp_BillOpenDefinitionFeatures = null;
            } // if (this.prp_BillOpenDefinitionFeatures != null)

            if (this.prp_WaiterTablesFeatures != null)
            {
               this.prp_WaiterTablesFeatures.Dispose();
               this.prp_WaiterTablesFeatures = null;
            } // if (this.prp_WaiterTablesFeatures != null)

            if (this.prp_BillFeatures != null)
            {
               this.prp_BillFeatures.Dispose();
               this.prp_BillFeatures = null;
            } // if (this.prp_BillFeatures != null)

            if (this.prp_MenuCategoriesFeatures != null)
            {
               this.prp_MenuCategoriesFeatures.Dispose();
               this.prp_MenuCategoriesFeatures = null;
            } // if (this.prp_MenuCategoriesFeatures != null)

            if (this.prp_StockCardsFeatures != null)
            {
               this.prp_StockCardsFeatures.Dispose();
               this.prp_StockCardsFeatures = null;
            } // if (this.prp_StockCardsFeatures != null)

            if (this.prp_HotelAccountsFeatures != null)
            {
               this.prp_HotelAccountsFeatures.Dispose();
               this.prp_HotelAccountsFeatures = null;
            } // if (this.prp_HotelAccountsFeatures != null)

            if (this.PaymentTerminal != null)
            {
               this.PaymentTerminal.Dispose();
               this.PaymentTerminal = null;
            } // if (this.PaymentTerminal != null)
         }
         catch (Exception)
         {
         } // try
      } // private void z_Dispose()

      #endregion

      #region ' Nested class '

      /// <summary>
      /// Event payload naming which kind of data changed; it is passed to DataChanges subscribers.
      /// </summary>
      public class cls_DataChangesEventArgs : EventArgs
      {
         /// <summary>
         /// Members carry explicit numbers, so adding or reordering members does not change the
         /// values of existing ones.
         /// </summary>
         public enum enm_DataChangeEvidence
         {
            LoadTablesZones = 1,
            LoadTables = 2,
            ActiveBillOpenSelected = 3,
            ActiveBillOpenChangeValues = 4,
            LoadMenuCategories = 5,
            LoadStockCard = 6,
            Refresh_eMenuCategories = 7,
            Refresh_eMenuCarouselView = 9,
            Refresh_WaiterTabbedPage = 10,
            Refresh_CustomerTabbedPage = 11,
            Dispose_WaiterTabbedPage = 12,
            Dispose_CustomerTabbedPage = 13
         }
         public enm_DataChangeEvidence DataChangeEvidence { get; set; }

         public cls_DataChangesEventArgs(enm_DataChangeEvidence DataChangeEvidence)
         {
            this.DataChangeEvidence = DataChangeEvidence;
         }
      }

      #endregion
   } // public class RunTimeData
}
