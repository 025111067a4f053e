/*
 * Declares the contract that a cash-register web service client must meet. Subclasses supply the
 * connection state (initialized flag, address, SSL flag) and implement every service call. The
 * base class builds the endpoint URL from that state, keeps the owning AppEngine and runs the
 * standard Dispose sequence. Every operation returns a ZalvonoException as its outcome and hands
 * fetched data back through ref parameters. The nested bill-register classes collect payment data
 * on the app side and convert it to the service's BillComputeArg before it is sent.
 */
using Solletia.Basic.Exceptions;
using OBERONCashRegisterService;
using System;
using System.Collections.Generic;
using System.IO;

namespace GARVETRA.AppEngine.Communication
{
   public abstract class WebServiceClientBase : IDisposable
   {
      public abstract bool IsInitialize { get; }
      public abstract string IPAddress { get; }
      public abstract bool IsSSL { get; }
      public string URLAddress => IsSSL ? $"https://{IPAddress}/data" : $"http://{IPAddress}/data";

      #region ' Metódy pre typy objektov v Ws '

      /// <summary>
      /// App-side argument for registering a bill: the open bill and hotel account identifiers plus
      /// the payment split. ToWsBillComputeArg turns it into the service type.
      /// </summary>
      public class cls_BillRegisterArg
      {
         public long IDNumBillOpen;
         public long IDNumHotelAccount;

         public List<cls_BillRegisterPaymentTypeItem> PaymentTypes;

         /// <summary>
         /// Copies both identifiers, maps each payment item one to one in list order, and fills the
         /// three IgnoreSendToFiscalDevice fields with empty strings. Any exception is swallowed
         /// and null is returned, so callers must check for null before sending. A null
         /// PaymentTypes list, for instance, makes the foreach throw and ends in null.
         /// </summary>
         public BillComputeArg ToWsBillComputeArg()
         {
            try
            {
               BillComputeArg ls_BillComputeArg = new BillComputeArg();

               // Základné údaje.
               ls_BillComputeArg.IDNumBillOpen = this.IDNumBillOpen;
               ls_BillComputeArg.IDNumHotelAccount = this.IDNumHotelAccount;

               // Parametre platieb
               List<BillComputePaymentTypeItem> ls_BillComputePaymentTypeItems = new List<BillComputePaymentTypeItem>();
               foreach (cls_BillRegisterPaymentTypeItem ls_cls_BillRegisterPaymentTypeItem in this.PaymentTypes)
               {
                  var ls_BillComputePaymentTypeItem = new BillComputePaymentTypeItem();
                  ls_BillComputePaymentTypeItem.PaymentType = ls_cls_BillRegisterPaymentTypeItem.PaymentType;
                  // The source field Price_Payment lands in the differently named
                  // Price_PaymentType, while the penny amount keeps its name.
                  ls_BillComputePaymentTypeItem.Price_PaymentType = ls_cls_BillRegisterPaymentTypeItem.Price_Payment;
                  ls_BillComputePaymentTypeItem.Price_PaymentType_Penny = ls_cls_BillRegisterPaymentTypeItem.Price_PaymentType_Penny;
                  ls_BillComputePaymentTypeItems.Add(ls_BillComputePaymentTypeItem);
               } // foreach
               // An empty PaymentTypes list gives an empty array, not null.
               ls_BillComputeArg.PaymentTypes = ls_BillComputePaymentTypeItems.ToArray();
               ls_BillComputeArg.IgnoreSendToFiscalDevice_BillJournalTXTData = String.Empty;
               ls_BillComputeArg.IgnoreSendToFiscalDevice_BillNumber = String.Empty;
               ls_BillComputeArg.IgnoreSendToFiscalDevice_FSNumber = String.Empty;
               return ls_BillComputeArg;
            }
            catch (Exception)
            {
               return null;
            } // try
         } // public BillComputeArg ToWsBillComputeArg()
      } // public class cls_BillRegisterArg

      /// <summary>
      /// One payment line: the payment type code with its amount and penny amount, copied field for
      /// field into a BillComputePaymentTypeItem.
      /// </summary>
      public class cls_BillRegisterPaymentTypeItem
      {
         public string PaymentType;
         public decimal Price_Payment;
         public decimal Price_PaymentType_Penny;
      } // public class cls_BillRegisterPaymentTypeItem

      #endregion

      #region ' Zdielané konštanty '

      /// <summary>
      /// Slovak message texts for a service that is not initialized and for one that did not return
      /// the requested data.
      /// </summary>
      private const string CONST_MSGBOX_ServiceNotInitialize = "WebService nie je inicializovaný.";
      private const string CONST_MSGBOX_ServiceNotReturnData = "WebService nevrátil požadované údaje.";

      #endregion

      #region ' Zdieľané premenné '

      /// <summary>
      /// Owning engine, set once by the constructor. Subclasses read it directly; outside code
      /// reads it through _AppEngine, which has no setter.
      /// </summary>
      protected AppEngine lc_AppEngine;
      public AppEngine _AppEngine => this.lc_AppEngine;

      #endregion

      #region ' Constructors '

      public WebServiceClientBase(AppEngine appEngine)
      {
         this.lc_AppEngine = appEngine;
      } // public WebServiceClientBase

      #endregion

      #region ' Zdieľené metódy '

      /// <summary>
      /// Each operation below reports success or failure through the returned ZalvonoException.
      /// Operations that fetch data write it into the variable passed by ref, so callers supply
      /// that variable and should read it only after checking the result.
      /// </summary>
      public abstract ZalvonoException Initialize(string u_OBERONCenter_IPAddress, bool u_IsSSL);

      public abstract ZalvonoException Ping(ref string urf_IPAddress);
      public abstract ZalvonoException GetVersion(ref VersionInfo urf_VersionInfo);
      public abstract ZalvonoException GetLoginSalt(string u_UserName, ref string urf_SALT_Value);
      public abstract ZalvonoException LoginToWebservice(string u_DeviceIdentifier, string u_UserName, string u_PasswordHash);
      public abstract ZalvonoException LoginWithPIN(string u_DeviceIdentifier, string u_PINWithHash);
      public abstract ZalvonoException LoginForEveryone(string u_DeviceIdentifier);
      public abstract ZalvonoException GetCompanySettings(ref CompanySettings urf_CompanySettings);
      public abstract ZalvonoException GetCompanyInfo(ref CompanyInfo urf_CompanyInfo);

      public abstract ZalvonoException GetLanguages(ref Language[] urf_Languages);

      /// <summary>
      /// Save error to application to log file and upload to server.
      /// </summary>
      /// <param name="logFileData">Log file data.</param>
      /// <returns>Result.</returns>
      public abstract ZalvonoException UploadApplicationLog(Stream logFileData);

      public abstract ZalvonoException GetBillOpen(long u_IDNum, ref BillOpen urf_BillOpen);
      public abstract ZalvonoException GetBillsOpen(ref BillOpen[] urf_BillOpens);
      public abstract ZalvonoException GetBillsOpenDefinition(ref BillOpenDefinition[] urf_BillOpensDefinition);
      public abstract ZalvonoException SetNewBillOpen(BillOpen u_BillOpen, bool u_PrintOrder);
      public abstract ZalvonoException SetNewBillOpenItems(long u_IDNumBillOpen, BillOpenItem[] u_BillOpenItems, bool u_PrintOrder);
      public abstract ZalvonoException SetBillOpenItem(long u_IDNumBillOpen, long u_IDNumBillOpenItem, BillOpenItem u_BillOpenItem);
      public abstract ZalvonoException DeleteBillOpen(long u_IDNumBillOpen);
      public abstract ZalvonoException DeleteBillOpenItem(long u_IDNumBillOpen, long u_IDNumBillOpenItem);
      public abstract ZalvonoException PrintOrder(long u_IDNumBillOpen);
      public abstract ZalvonoException SetBillOpenItemsMerge(long u_IDNumBillOpen);
      public abstract ZalvonoException SetBillOpenItemMove(long IDNumBillOpenSource, long IDNumBillOpenItemSource, long IDNumBillOpenDestination, decimal Amount);
      public abstract ZalvonoException SetBillOpenDoBankTerminal(BillOpenDoBankTerminalArg u_BillOpenDoBankTerminal);
      public abstract ZalvonoException SetBillOpenDiscount(long IDNumBillOpen, decimal DiscountPercento);
      public abstract ZalvonoException SetBillOpenItemDiscount(long IDNumBillOpen, long IDNumBillOpenItem, decimal DiscountPercento);
      public abstract ZalvonoException SetBillOpenPayment(BillOpenPaymentArg u_SetBillOpenPayment);
      public abstract ZalvonoException SetBillOpenState(BillOpenStateArg u_SetBillOpenState);

      /// <summary>
      /// Bill Register.
      /// </summary>
      public abstract ZalvonoException BillRegister(cls_BillRegisterArg u_BillRegisterArg);
      public abstract ZalvonoException GetMenuCategories(bool u_GetSmallImages, ref MenuCategory[] urf_MenuCategory);
      public abstract ZalvonoException GetStockCards(bool u_GetSmallImages, ref StockCard[] urf_StockCard);
      public abstract ZalvonoException GetStockCardsLastUpdate(ref DateTime urf_DateTimeLastUpdate);
      public abstract ZalvonoException GetStockCardDetail(long u_StockCardIDNum, ref StockCardDetail urf_StockCardDetail);
      public abstract ZalvonoException StockCards_Update_Specifications(StockCards_Update_SpecificationsArg u_StockCards_Update_SpecificationsArg);


      public abstract ZalvonoException CashRegister_Add_PrinterText(CashRegister_Add_PrinterTextArg u_CashRegister_Add_PrinterTextArg);

      public abstract ZalvonoException CashRegister_Delete_PrinterText(CashRegister_Delete_PrinterTextArg u_CashRegister_Delete_PrinterTextArg);
      public abstract ZalvonoException GetOrderPrinterTexts(ref OrderPrinterText[] urf_OrderPrinterTexts);

      public abstract ZalvonoException GetPaymentTypes(ref PaymentType[] urf_Ws_PaymentTypes);

      public abstract ZalvonoException GetDeliveryShippingRates(ref DeliveryShippingRate[] urf_Ws_DeliveryShippingRates);

      public abstract ZalvonoException GetDeliveryTime(ref int urf_DeliveryTimeMinutes);

      public abstract ZalvonoException GetHotelAccounts(GetHotelAccountsArg GetHotelAccountsArg, ref ResultValueOfArrayOfHotelAccountVItBpPfV urf_Ws_ResultValueOfArrayOfHotelAccountVItBpPfV);
      public abstract ZalvonoException GetFoodMenuInfo(string u_FoodMenuName, ref FoodMenuInfo urf_Ws_FoodMenuInfo);
      #endregion

      #region ' Dispose/Finalize '

      /// <summary>
      /// Subclasses release their service resources here; the public Dispose always passes true.
      /// </summary>
      protected abstract void Dispose(bool disposing);
      /// <summary>
      /// Calls the overridable cleanup with disposing set to true, then tells the garbage collector
      /// not to run a finalizer for this object.
      /// </summary>
      public void Dispose()
      {
         // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method.
         Dispose(disposing: true);
         GC.SuppressFinalize(this);
      } // public void Dispose()     

      #endregion
   } // public abstract class WebServiceClientBase 
}
