// Stands in for the OBERON Cash Register Service (the maker's server): the 38 operations of its SOAP contract
// (part 008's OBERONCashRegisterService.IOBERONCashRegisterService), doing the work in memory on the seed data.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using OBERONCashRegisterService;

namespace OBERONServer
{
    /// <summary>
    /// The contract as the server hosts it: the name, namespace, operations, parameter names and (default) actions
    /// of the generated IOBERONCashRegisterService, so the generated client's XML is what arrives. GetHotelAccounts
    /// (unwrapped argument instead of the message classes) and UploadApplicationLog (byte[] instead of Stream) are
    /// the server-side copies that put the same XML on the wire. Parameter names are the wire's (the contract's).
    /// A session starts with LoginUserEx; its id comes back in the HTTP header "userData"; a call without a valid
    /// one gets errNumber 2, which the app answers by connecting again.
    /// The stand-in holds no licence for GARVETRA; the contract has no licence operation or field to answer.
    /// </summary>
    [ServiceContract(Name = "IOBERONCashRegisterService", Namespace = "http://tempuri.org/")]
    public class OBERONService
    {
        #region ' Errors '

        /// <summary>
        /// errNumber values of the service (as the app's WebServiceClientOBERON.enm_WebServiceErrors reads them).
        /// </summary>
        public enum enm_WebServiceErrors
        {
            AuthentificationFailed = 1,
            AuthentificationNotFound = 2,
            NotFound = 10,
            WriteDataIsExists = 23,
            WriteDataExternalGUIDIsExists = 25,
            DeleteData = 31,
            InputValueIsEmpty = 41,
            VATRate = 91,
            OtherError = 99,
        }

        private class cls_ServiceException : Exception
        {
            public readonly enm_WebServiceErrors ErrNumber;

            public cls_ServiceException(enm_WebServiceErrors u_ErrNumber, string u_Message) : base(u_Message)
            {
                ErrNumber = u_ErrNumber;
            }
        }

        #endregion

        #region ' State '

        private const string CONST_Format_SOAP = "yyyy-MM-ddTHH:mm:ss.fff";

        private readonly object prp_Lock = new object();
        private readonly OBERONServerSeed prp_Seed;
        private readonly IHttpContextAccessor prp_HttpContext;
        private readonly ILogger prp_Logger;
        private readonly Dictionary<string, string> prp_Salts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, string> prp_Sessions = new Dictionary<string, string>();  // session id -> user
        private readonly List<BillOpen> prp_BillsOpen = new List<BillOpen>();
        private long prp_LastIDNumBillOpen;
        private long prp_LastIDNumBillOpenItem;
        private long prp_LastReceiptNumber;
        private long prp_LastTransactionNumber;
        private DateTime prp_StockCardsLastUpdate = DateTime.UtcNow;

        /// <summary>
        /// Folder where UploadApplicationLog keeps the uploaded application logs.
        /// </summary>
        public string LogDirectory { get; set; } = Path.Combine(Path.GetTempPath(), "OBERONServer", "ApplicationLogs");

        public OBERONService(OBERONServerSeed u_Seed, IHttpContextAccessor u_HttpContext, ILogger<OBERONService> u_Logger)
        {
            prp_Seed = u_Seed;
            prp_HttpContext = u_HttpContext;
            prp_Logger = u_Logger;
        }

        #endregion

        #region ' Connection and login '

        [OperationContract]
        public byte[] Ping()
        {
            return Encoding.UTF8.GetBytes(prp_HttpContext.HttpContext?.Connection.RemoteIpAddress?.ToString() ?? string.Empty);
        }

        [OperationContract]
        public VersionInfo GetVersion()
        {
            return prp_Seed.Version;
        }

        [OperationContract]
        public ResultValueOfstring GetLoginSalt(string username)
        {
            return z_Call<ResultValueOfstring>(false, ls_UserName =>
            {
                z_Require(!string.IsNullOrWhiteSpace(username), "user name");
                string lc_Salt = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
                prp_Salts[username] = lc_Salt;
                return lc_Salt;
            });
        }

        /// <summary>
        /// Hash: Password = SHA-256 (hex) of UTF-8 salt + password, the salt from GetLoginSalt(UserName);
        /// PIN: Password = the PIN, or its hash with the salt issued for UserName (the device); Everybody: a guest.
        /// </summary>
        [OperationContract]
        public ResultValueOfstring LoginUserEx(LoginDataParameters loginData)
        {
            return z_Call<ResultValueOfstring>(false, ls_UserName =>
            {
                z_Require(loginData != null, "login data");
                prp_Salts.TryGetValue(loginData.UserName ?? string.Empty, out string lc_Salt);

                OBERONServerSeed.cls_User lc_User = null;
                switch (loginData.PasswordType)
                {
                    case LoginDataParameters.enm_PasswordType.Hash:
                        lc_User = prp_Seed.Users.Find(ls_User => string.Equals(ls_User.UserName, loginData.UserName, StringComparison.OrdinalIgnoreCase)
                            && !string.IsNullOrEmpty(ls_User.Password) && z_HashMatches(lc_Salt, ls_User.Password, loginData.Password));
                        break;
                    case LoginDataParameters.enm_PasswordType.PIN:
                        lc_User = prp_Seed.Users.Find(ls_User => !string.IsNullOrEmpty(ls_User.PIN)
                            && (loginData.Password == ls_User.PIN || z_HashMatches(lc_Salt, ls_User.PIN, loginData.Password)));
                        break;
                    case LoginDataParameters.enm_PasswordType.Everybody:
                        lc_User = new OBERONServerSeed.cls_User() { Name = "Guest" };
                        break;
                }
                if (lc_User == null)
                    throw new cls_ServiceException(enm_WebServiceErrors.AuthentificationFailed, loginData.PasswordType == LoginDataParameters.enm_PasswordType.PIN
                        ? "Nesprávny osobný prístupový kód (PIN)." : "Wrong user name or password.");  // the server's wrong-PIN text, which the app's login page recognises

                string lc_SessionID = Guid.NewGuid().ToString();
                prp_Sessions[lc_SessionID] = lc_User.Name;
                prp_Logger.LogInformation("Login {0} ({1}) from {2}, data language '{3}'", lc_User.Name, loginData.PasswordType, loginData.LoginTag, loginData.DataLangCode);
                return lc_SessionID;
            });
        }

        [OperationContract]
        public ResultValueOfstring UploadApplicationLog(byte[] logFileData)
        {
            return z_Call<ResultValueOfstring>(true, ls_UserName =>
            {
                z_Require(logFileData != null && logFileData.Length > 0, "log file data");
                Directory.CreateDirectory(LogDirectory);
                string lc_FileName = string.Format("{0:yyyyMMdd_HHmmss_fff}_{1}.log", DateTime.Now, string.Concat(ls_UserName.Where(char.IsLetterOrDigit)));
                File.WriteAllBytes(Path.Combine(LogDirectory, lc_FileName), logFileData);
                return lc_FileName;
            });
        }

        #endregion

        #region ' Company, languages, menu and stock cards '

        [OperationContract]
        public ResultValueOfCompanySettingsVItBpPfV GetCompanySettings()
        {
            return z_Call<ResultValueOfCompanySettingsVItBpPfV>(false, ls_UserName => prp_Seed.CompanySettings);
        }

        [OperationContract]
        public ResultValueOfCompanyInfoVItBpPfV GetCompanyInfo()
        {
            return z_Call<ResultValueOfCompanyInfoVItBpPfV>(false, ls_UserName => prp_Seed.CompanyInfo);
        }

        [OperationContract]
        public ResultValueOfArrayOfLanguageVItBpPfV GetLanguages()
        {
            return z_Call<ResultValueOfArrayOfLanguageVItBpPfV>(true, ls_UserName => prp_Seed.Languages);
        }

        [OperationContract]
        public ResultValueOfArrayOfMenuCategoryVItBpPfV GetMenuCategories(bool GetImages)
        {
            return z_Call<ResultValueOfArrayOfMenuCategoryVItBpPfV>(true, ls_UserName =>
            {
                MenuCategory[] lc_Categories = z_Copy(prp_Seed.MenuCategories);
                if (!GetImages)
                {
                    foreach (MenuCategory ls_Category in lc_Categories) ls_Category.Image = null;
                }
                return lc_Categories;
            });
        }

        [OperationContract]
        public ResultValueOfArrayOfStockCardVItBpPfV GetStockCards(bool GetSmallImages)
        {
            return z_Call<ResultValueOfArrayOfStockCardVItBpPfV>(true, ls_UserName =>
            {
                StockCard[] lc_Cards = z_Copy(prp_Seed.StockCards.ToArray());
                if (!GetSmallImages)
                {
                    foreach (StockCard ls_Card in lc_Cards) ls_Card.ImageSmall = null;
                }
                return lc_Cards;
            });
        }

        /// <summary>
        /// Time (UTC, as SOAP) of the last change of the stock cards or the order printer texts.
        /// </summary>
        [OperationContract]
        public ResultValueOfstring GetStockCardsLastUpdate(string StockName)
        {
            return z_Call<ResultValueOfstring>(true, ls_UserName => prp_StockCardsLastUpdate.ToString(CONST_Format_SOAP, CultureInfo.InvariantCulture));
        }

        [OperationContract]
        public ResultValueOfStockCardDetailVItBpPfV GetStockCardDetail(GetStockCardDetailArg Arg)
        {
            return z_Call<ResultValueOfStockCardDetailVItBpPfV>(true, ls_UserName =>
            {
                z_Require(Arg != null, "stock card");
                StockCard lc_Card = z_FindStockCard(Arg.StockCardIDNum, 0);
                return prp_Seed.StockCardDetails.Find(ls_Detail => ls_Detail.StockCardIDNum == lc_Card.IDNum)
                    ?? new StockCardDetail() { StockCardIDNum = lc_Card.IDNum, Description = lc_Card.TextAdditional };
            });
        }

        [OperationContract]
        public ResultValueOfstring StockCards_Update_Specifications(StockCards_Update_SpecificationsArg StockCards_Update_SpecificationsArg)
        {
            return z_Call<ResultValueOfstring>(true, ls_UserName =>
            {
                z_Require(StockCards_Update_SpecificationsArg != null, "stock card");
                StockCard lc_Card = z_FindStockCard(StockCards_Update_SpecificationsArg.StockCardIDNum, StockCards_Update_SpecificationsArg.StockIDNum);
                lc_Card.eMenuSpecifications = StockCards_Update_SpecificationsArg.Specifications ?? new string[0];
                prp_StockCardsLastUpdate = DateTime.UtcNow;
                return null;
            });
        }

        [OperationContract]
        public ResultValueOfArrayOfOrderPrinterTextVItBpPfV GetOrderPrinterTexts()
        {
            return z_Call<ResultValueOfArrayOfOrderPrinterTextVItBpPfV>(true, ls_UserName => prp_Seed.OrderPrinterTexts.OrderBy(ls_Text => ls_Text.SortOrder).ToArray());
        }

        [OperationContract]
        public ResultValueOfstring CashRegister_Add_PrinterText(CashRegister_Add_PrinterTextArg CashRegister_Add_PrinterTextArg)
        {
            return z_Call<ResultValueOfstring>(true, ls_UserName =>
            {
                string lc_Text = CashRegister_Add_PrinterTextArg?.Specification?.Trim();
                z_Require(!string.IsNullOrEmpty(lc_Text), "text");
                if (prp_Seed.OrderPrinterTexts.Exists(ls_Text => string.Equals(ls_Text.Text, lc_Text, StringComparison.OrdinalIgnoreCase)))
                    throw new cls_ServiceException(enm_WebServiceErrors.WriteDataIsExists, "The order printer text already exists.");

                long lc_SortOrder = prp_Seed.OrderPrinterTexts.Count == 0 ? 100 : prp_Seed.OrderPrinterTexts.Max(ls_Text => ls_Text.SortOrder) + 100;
                prp_Seed.OrderPrinterTexts.Add(new OrderPrinterText() { Text = lc_Text, SortOrder = lc_SortOrder });
                prp_StockCardsLastUpdate = DateTime.UtcNow;
                return null;
            });
        }

        [OperationContract]
        public ResultValueOfstring CashRegister_Delete_PrinterText(CashRegister_Delete_PrinterTextArg CashRegister_Delete_PrinterTextArg)
        {
            return z_Call<ResultValueOfstring>(true, ls_UserName =>
            {
                string lc_Text = CashRegister_Delete_PrinterTextArg?.Specification?.Trim();
                if (prp_Seed.OrderPrinterTexts.RemoveAll(ls_Text => string.Equals(ls_Text.Text, lc_Text, StringComparison.OrdinalIgnoreCase)) == 0)
                    throw new cls_ServiceException(enm_WebServiceErrors.NotFound, "The order printer text was not found.");
                prp_StockCardsLastUpdate = DateTime.UtcNow;
                return null;
            });
        }

        [OperationContract]
        public ResultValueOfArrayOfPaymentTypeVItBpPfV GetPaymentTypes()
        {
            return z_Call<ResultValueOfArrayOfPaymentTypeVItBpPfV>(true, ls_UserName => prp_Seed.PaymentTypes.OrderBy(ls_Type => ls_Type.SortOrder).ToArray());
        }

        [OperationContract]
        public ResultValueOfArrayOfDeliveryShippingRateVItBpPfV GetDeliveryShippingRates()
        {
            return z_Call<ResultValueOfArrayOfDeliveryShippingRateVItBpPfV>(true, ls_UserName => prp_Seed.DeliveryShippingRates.OrderBy(ls_Rate => ls_Rate.SortOrder).ToArray());
        }

        /// <summary>
        /// Delivery time in minutes: the company's minimum plus 5 minutes for each delivery order before this one.
        /// </summary>
        [OperationContract]
        public ResultValueOfint GetDeliveryTime(GetDeliveryTimeArg GetDeliveryTimeArg)
        {
            return z_Call<ResultValueOfint>(true, ls_UserName =>
            {
                long lc_IDNumBillOpen = GetDeliveryTimeArg?.BillOpenIDNum ?? 0;
                int lc_Waiting = prp_BillsOpen.Count(ls_Bill => ls_Bill.BillOpenType == BillOpen.enm_BillOpenType.Delivery && (lc_IDNumBillOpen == 0 || ls_Bill.IDNum < lc_IDNumBillOpen));
                return prp_Seed.CompanySettings.eMenu_FoodDelivery_TimeMin + 5 * lc_Waiting;
            });
        }

        [OperationContract]
        public ResultValueOfArrayOfHotelAccountVItBpPfV GetHotelAccounts(GetHotelAccountsArg HotelAccountsArg)
        {
            return z_Call<ResultValueOfArrayOfHotelAccountVItBpPfV>(true, ls_UserName => prp_Seed.HotelAccounts
                .Where(ls_Account => string.IsNullOrEmpty(HotelAccountsArg?.KeyCardNumber) || string.Equals(ls_Account.KeyCardNumber, HotelAccountsArg.KeyCardNumber, StringComparison.OrdinalIgnoreCase))
                .Select(ls_Account => ls_Account.Account).ToArray());
        }

        [OperationContract]
        public ResultValueOfFoodMenuInfoVItBpPfV GetFoodMenuInfo(string u_FoodMenuName)
        {
            return z_Call<ResultValueOfFoodMenuInfoVItBpPfV>(true, ls_UserName =>
            {
                if (prp_Seed.FoodMenuInfo == null || (!string.IsNullOrEmpty(u_FoodMenuName) && !string.Equals(u_FoodMenuName, prp_Seed.FoodMenuInfo.Name, StringComparison.OrdinalIgnoreCase)))
                    throw new cls_ServiceException(enm_WebServiceErrors.NotFound, "The food menu was not found.");
                return prp_Seed.FoodMenuInfo;
            });
        }

        #endregion

        #region ' Open bills '

        [OperationContract]
        public ResultValueOfArrayOfBillOpenDefinitionVItBpPfV GetBillsOpenDefinition()
        {
            return z_Call<ResultValueOfArrayOfBillOpenDefinitionVItBpPfV>(true, ls_UserName => prp_Seed.BillOpenDefinitions);
        }

        [OperationContract]
        public ResultValueOfArrayOfBillOpenVItBpPfV GetBillsOpen(bool GetItems)
        {
            return z_Call<ResultValueOfArrayOfBillOpenVItBpPfV>(true, ls_UserName =>
            {
                BillOpen[] lc_Bills = z_Copy(prp_BillsOpen.ToArray());
                if (!GetItems)
                {
                    foreach (BillOpen ls_Bill in lc_Bills) ls_Bill.Items = null;
                }
                return lc_Bills;
            });
        }

        [OperationContract]
        public ResultValueOfBillOpenVItBpPfV GetBillOpen(long IDNumBillOpen)
        {
            return z_Call<ResultValueOfBillOpenVItBpPfV>(true, ls_UserName => z_Copy(z_FindBill(IDNumBillOpen)));
        }

        /// <summary>
        /// Opens a bill (on a table of GetBillsOpenDefinition, or without one) with its items; data = its IDNum.
        /// </summary>
        [OperationContract]
        public ResultValueOflong SetNewBillOpen(BillOpen BillOpen, bool PrintOrder)
        {
            return z_Call<ResultValueOflong>(true, ls_UserName =>
            {
                z_Require(BillOpen != null, "bill");
                if (!string.IsNullOrEmpty(BillOpen.ExternalGUID) && prp_BillsOpen.Exists(ls_Bill => ls_Bill.ExternalGUID == BillOpen.ExternalGUID))
                    throw new cls_ServiceException(enm_WebServiceErrors.WriteDataExternalGUIDIsExists, "The bill has already been written.");

                if (BillOpen.IDNumBillOpenDefinition != 0)
                {
                    BillOpenDefinition lc_Table = Array.Find(prp_Seed.BillOpenDefinitions, ls_Table => ls_Table.IDNum == BillOpen.IDNumBillOpenDefinition)
                        ?? throw new cls_ServiceException(enm_WebServiceErrors.NotFound, "The table was not found.");
                    if (BillOpen.Number == 0) BillOpen.Number = lc_Table.Number;
                    if (string.IsNullOrEmpty(BillOpen.Name)) BillOpen.Name = lc_Table.Name;
                }

                BillOpenItem[] lc_Items = BillOpen.Items ?? new BillOpenItem[0];
                BillOpen.Items = new BillOpenItem[0];
                BillOpen.DateTime = z_DateTimeOrNow(BillOpen.DateTime);
                if (string.IsNullOrEmpty(BillOpen.UserAdd)) BillOpen.UserAdd = ls_UserName;
                z_AddItems(BillOpen, lc_Items, ls_UserName);

                BillOpen.IDNum = ++prp_LastIDNumBillOpen;
                prp_BillsOpen.Add(BillOpen);
                if (PrintOrder) z_PrintOrder(BillOpen);
                return BillOpen.IDNum;
            });
        }

        /// <summary>
        /// Adds items to an open bill; data = their new IDNums in the order sent.
        /// </summary>
        [OperationContract]
        public ResultValueOfArrayOflonguHEDJ7Dj SetNewBillOpenItems(long IDNumBillOpen, BillOpenItem[] BillOpenItems, bool PrintOrder)
        {
            return z_Call<ResultValueOfArrayOflonguHEDJ7Dj>(true, ls_UserName =>
            {
                z_Require(BillOpenItems != null && BillOpenItems.Length > 0, "items");
                BillOpen lc_Bill = z_FindBill(IDNumBillOpen);
                z_AddItems(lc_Bill, BillOpenItems, ls_UserName);
                if (PrintOrder) z_PrintOrder(lc_Bill);
                return BillOpenItems.Select(ls_Item => ls_Item.IDNum).ToArray();
            });
        }

        /// <summary>
        /// Writes one item: IDNumBillOpenItem 0 adds it, else it replaces that item's values; data = the item's IDNum.
        /// </summary>
        [OperationContract]
        public ResultValueOfstring SetBillOpenItem(long IDNumBillOpen, long IDNumBillOpenItem, BillOpenItem BillOpenItem)
        {
            return z_Call<ResultValueOfstring>(true, ls_UserName =>
            {
                z_Require(BillOpenItem != null, "item");
                BillOpen lc_Bill = z_FindBill(IDNumBillOpen);
                if (IDNumBillOpenItem == 0)
                {
                    z_AddItems(lc_Bill, new BillOpenItem[] { BillOpenItem }, ls_UserName);
                }
                else
                {
                    int lc_Index = Array.IndexOf(lc_Bill.Items, z_FindItem(lc_Bill, IDNumBillOpenItem));
                    z_CheckItem(BillOpenItem);
                    BillOpenItem.IDNum = IDNumBillOpenItem;
                    BillOpenItem.DateTime = z_DateTimeOrNow(BillOpenItem.DateTime);
                    z_Price(BillOpenItem);
                    lc_Bill.Items[lc_Index] = BillOpenItem;
                    z_Changed(lc_Bill);
                }
                return BillOpenItem.IDNum.ToString(CultureInfo.InvariantCulture);
            });
        }

        /// <summary>
        /// Deletes an open bill; only a bill with a zero total can be deleted.
        /// </summary>
        [OperationContract]
        public ResultValueOfstring DeleteBillOpen(long IDNumBillOpen)
        {
            return z_Call<ResultValueOfstring>(true, ls_UserName =>
            {
                BillOpen lc_Bill = z_FindBill(IDNumBillOpen);
                if (lc_Bill.TotalPrice != 0)
                    throw new cls_ServiceException(enm_WebServiceErrors.DeleteData, "Only a bill with a zero total can be deleted.");
                prp_BillsOpen.Remove(lc_Bill);
                return null;
            });
        }

        [OperationContract]
        public ResultValueOfstring DeleteBillOpenItem(long IDNumBillOpen, long IDNumBillOpenItem)
        {
            return z_Call<ResultValueOfstring>(true, ls_UserName =>
            {
                BillOpen lc_Bill = z_FindBill(IDNumBillOpen);
                BillOpenItem lc_Item = z_FindItem(lc_Bill, IDNumBillOpenItem);
                lc_Bill.Items = lc_Bill.Items.Where(ls_Item => ls_Item != lc_Item).ToArray();
                z_Changed(lc_Bill);
                return null;
            });
        }

        /// <summary>
        /// Sends the bill's unsent items (PrinterOrderFlag below 0) to their order printers; they are then sent (above 0).
        /// </summary>
        [OperationContract]
        public ResultValueOfstring PrintOrder(long IDNumBillOpen)
        {
            return z_Call<ResultValueOfstring>(true, ls_UserName => z_PrintOrder(z_FindBill(IDNumBillOpen)).ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Joins the items of one stock card with the same unit price, discount, order note and sent state.
        /// </summary>
        [OperationContract]
        public ResultValueOfstring SetBillOpenItemsMerge(long IDNumBillOpen)
        {
            return z_Call<ResultValueOfstring>(true, ls_UserName =>
            {
                BillOpen lc_Bill = z_FindBill(IDNumBillOpen);
                List<BillOpenItem> lc_Merged = new List<BillOpenItem>();
                foreach (BillOpenItem ls_Item in lc_Bill.Items)
                {
                    BillOpenItem lc_Same = lc_Merged.Find(ls_Merged => ls_Merged.IDNumStockCard == ls_Item.IDNumStockCard && ls_Merged.CashRegisterCode == ls_Item.CashRegisterCode
                        && ls_Merged.PriceWithVATUnit == ls_Item.PriceWithVATUnit && ls_Merged.DiscountPercent == ls_Item.DiscountPercent
                        && ls_Merged.PrinterOrderNotice == ls_Item.PrinterOrderNotice && Math.Sign(ls_Merged.PrinterOrderFlag) == Math.Sign(ls_Item.PrinterOrderFlag));
                    if (lc_Same == null)
                    {
                        lc_Merged.Add(ls_Item);
                    }
                    else
                    {
                        lc_Same.Amount += ls_Item.Amount;
                        z_Price(lc_Same);
                    }
                }
                lc_Bill.Items = lc_Merged.ToArray();
                z_Changed(lc_Bill);
                return null;
            });
        }

        /// <summary>
        /// Moves an amount of an item to another open bill (the whole item, or a split part as a new item).
        /// </summary>
        [OperationContract]
        public ResultValueOfstring SetBillOpenItemMove(long IDNumBillOpenSource, long IDNumBillOpenItemSource, long IDNumBillOpenDestination, decimal Amount)
        {
            return z_Call<ResultValueOfstring>(true, ls_UserName =>
            {
                BillOpen lc_Source = z_FindBill(IDNumBillOpenSource);
                BillOpen lc_Destination = z_FindBill(IDNumBillOpenDestination);
                BillOpenItem lc_Item = z_FindItem(lc_Source, IDNumBillOpenItemSource);
                if (Amount <= 0 || Amount > lc_Item.Amount)
                    throw new cls_ServiceException(enm_WebServiceErrors.OtherError, "Wrong amount to move.");

                BillOpenItem lc_Moved = lc_Item;
                if (Amount == lc_Item.Amount)
                {
                    lc_Source.Items = lc_Source.Items.Where(ls_Item => ls_Item != lc_Item).ToArray();
                }
                else
                {
                    lc_Moved = lc_Item.Clone();
                    lc_Moved.IDNum = ++prp_LastIDNumBillOpenItem;
                    lc_Moved.ExternalGUID = Guid.NewGuid().ToString();
                    lc_Moved.Amount = Amount;
                    lc_Item.Amount -= Amount;
                    z_Price(lc_Item);
                    z_Price(lc_Moved);
                }
                lc_Destination.Items = lc_Destination.Items.Append(lc_Moved).ToArray();
                z_Changed(lc_Source);
                z_Changed(lc_Destination);
                return lc_Moved.IDNum.ToString(CultureInfo.InvariantCulture);
            });
        }

        [OperationContract]
        public ResultValueOfstring SetBillOpenDiscount(long IDNumBillOpen, decimal DiscountPercento)
        {
            return z_Call<ResultValueOfstring>(true, ls_UserName =>
            {
                BillOpen lc_Bill = z_FindBill(IDNumBillOpen);
                z_CheckDiscount(DiscountPercento);
                lc_Bill.PriceMaking_Discount = DiscountPercento;
                foreach (BillOpenItem ls_Item in lc_Bill.Items)
                {
                    ls_Item.DiscountPercent = DiscountPercento;
                    z_Price(ls_Item);
                }
                z_Changed(lc_Bill);
                return null;
            });
        }

        [OperationContract]
        public ResultValueOfstring SetBillOpenItemDiscount(long IDNumBillOpen, long IDNumBillOpenItem, decimal DiscountPercento)
        {
            return z_Call<ResultValueOfstring>(true, ls_UserName =>
            {
                BillOpen lc_Bill = z_FindBill(IDNumBillOpen);
                BillOpenItem lc_Item = z_FindItem(lc_Bill, IDNumBillOpenItem);
                z_CheckDiscount(DiscountPercento);
                lc_Item.DiscountPercent = DiscountPercento;
                z_Price(lc_Item);
                z_Changed(lc_Bill);
                return null;
            });
        }

        /// <summary>
        /// The guest's requests on the bill: call the service, payment wanted (and how), tips.
        /// </summary>
        [OperationContract]
        public ResultValueOfstring SetBillOpenState(BillOpenStateArg BillOpenStateArg)
        {
            return z_Call<ResultValueOfstring>(true, ls_UserName =>
            {
                z_Require(BillOpenStateArg != null, "bill state");
                BillOpen lc_Bill = z_FindBill(BillOpenStateArg.IDNumBillOpen);
                lc_Bill.IsUserCallService = BillOpenStateArg.UserCallService;
                lc_Bill.IsUserRequiredPayment = BillOpenStateArg.UserRequiredPayment;
                lc_Bill.TipsPreparation = BillOpenStateArg.TipsPreparation;
                lc_Bill.TipsService = BillOpenStateArg.TipsService;
                z_Changed(lc_Bill);
                return null;
            });
        }

        /// <summary>
        /// A card payment made elsewhere (the app's own terminal): its transaction is recorded on the bill.
        /// </summary>
        [OperationContract]
        public ResultValueOfstring SetBillOpenPayment(BillOpenPaymentArg BillOpenPaymentArg)
        {
            return z_Call<ResultValueOfstring>(true, ls_UserName =>
            {
                z_Require(BillOpenPaymentArg != null, "payment");
                BillOpen lc_Bill = z_FindBill(BillOpenPaymentArg.IDNumBillOpen);
                lc_Bill.PaymentInfo_TransactionID = BillOpenPaymentArg.TransactionID;
                lc_Bill.PaymentInfo_TransactionState = (BillOpen.enm_PaymentInfo_TransactionState)(byte)BillOpenPaymentArg.TransactionState;
                lc_Bill.PaymentInfo_Text = BillOpenPaymentArg.TransactionInfoText;
                z_Changed(lc_Bill);
                return null;
            });
        }

        /// <summary>
        /// A card payment on the cash register's own bank terminal: the transaction is recorded and approved.
        /// </summary>
        [OperationContract]
        public ResultValueOfstring SetBillOpenDoBankTerminal(BillOpenDoBankTerminalArg BillOpenDoBankTerminalArg)
        {
            return z_Call<ResultValueOfstring>(true, ls_UserName =>
            {
                z_Require(BillOpenDoBankTerminalArg != null && BillOpenDoBankTerminalArg.TransactionPrice > 0, "amount");
                BillOpen lc_Bill = z_FindBill(BillOpenDoBankTerminalArg.IDNumBillOpen);
                lc_Bill.PaymentInfo_TransactionID = string.Format(CultureInfo.InvariantCulture, "T{0:000000}", ++prp_LastTransactionNumber);
                lc_Bill.PaymentInfo_TransactionState = BillOpen.enm_PaymentInfo_TransactionState.Successful;
                lc_Bill.PaymentInfo_Text = string.Format(CultureInfo.InvariantCulture, "{0}: {1:0.00} {2} approved", BillOpenDoBankTerminalArg.PaymentTypeName,
                    BillOpenDoBankTerminalArg.TransactionPrice + BillOpenDoBankTerminalArg.TransactionPriceTips, prp_Seed.CompanySettings.Currency);
                z_Changed(lc_Bill);
                return lc_Bill.PaymentInfo_TransactionID;
            });
        }

        /// <summary>
        /// Registers the bill: its total from its items, paid by the payments (known payment types, covering the
        /// total) or charged to a hotel account; the bill is closed; data = the receipt number.
        /// </summary>
        [OperationContract]
        public ResultValueOfstring SetBillOpenCompute(BillComputeArg BillComputeArg)
        {
            return z_Call<ResultValueOfstring>(true, ls_UserName =>
            {
                z_Require(BillComputeArg != null, "bill");
                BillOpen lc_Bill = z_FindBill(BillComputeArg.IDNumBillOpen);
                z_Require(lc_Bill.Items.Length > 0, "bill items");
                z_Changed(lc_Bill);

                if (BillComputeArg.IDNumHotelAccount != 0)
                {
                    HotelAccount lc_Account = prp_Seed.HotelAccounts.Select(ls_Account => ls_Account.Account).FirstOrDefault(ls_Account => ls_Account.IDNum == BillComputeArg.IDNumHotelAccount)
                        ?? throw new cls_ServiceException(enm_WebServiceErrors.NotFound, "The hotel account was not found.");
                    lc_Account.Price_Total += lc_Bill.TotalPrice;
                    lc_Account.Price_ToPay += lc_Bill.TotalPrice;
                }
                else
                {
                    decimal lc_Paid = 0;
                    foreach (BillComputePaymentTypeItem ls_Payment in BillComputeArg.PaymentTypes ?? new BillComputePaymentTypeItem[0])
                    {
                        if (!Array.Exists(prp_Seed.PaymentTypes, ls_Type => string.Equals(ls_Type.Name, ls_Payment.PaymentType, StringComparison.OrdinalIgnoreCase)))
                            throw new cls_ServiceException(enm_WebServiceErrors.NotFound, string.Format("The payment type '{0}' was not found.", ls_Payment.PaymentType));
                        lc_Paid += ls_Payment.Price_PaymentType;
                    }
                    if (lc_Paid < lc_Bill.TotalPrice)
                        throw new cls_ServiceException(enm_WebServiceErrors.OtherError, string.Format(CultureInfo.InvariantCulture, "The payments ({0:0.00}) do not cover the bill total ({1:0.00}).", lc_Paid, lc_Bill.TotalPrice));
                }

                string lc_ReceiptNumber = string.Format(CultureInfo.InvariantCulture, "{0:yyyy}/{1:000000}", DateTime.Now, ++prp_LastReceiptNumber);
                prp_BillsOpen.Remove(lc_Bill);
                prp_Logger.LogInformation("Receipt {0}: bill {1} ({2}), {3:0.00} {4}", lc_ReceiptNumber, lc_Bill.IDNum, lc_Bill.Name, lc_Bill.TotalPrice, prp_Seed.CompanySettings.Currency);
                return lc_ReceiptNumber;
            });
        }

        #endregion

        #region ' Private '

        /// <summary>
        /// Runs one operation under the lock (given the logged-in user's name when it needs a login) and fills its
        /// ResultValueOf… (data, description, errNumber, result).
        /// </summary>
        private T z_Call<T>(bool u_NeedLogin, Func<string, object> u_Work) where T : new()
        {
            T lc_Result = new T();
            try
            {
                object lc_Data;
                lock (prp_Lock)
                {
                    lc_Data = u_Work(u_NeedLogin ? z_GetLoggedInUser() : null);
                }
                z_SetMember(lc_Result, "data", lc_Data);
                z_SetMember(lc_Result, "result", true);
            }
            catch (cls_ServiceException ex)
            {
                z_SetMember(lc_Result, "errNumber", (int)ex.ErrNumber);
                z_SetMember(lc_Result, "description", ex.Message);
            }
            catch (Exception ex)
            {
                prp_Logger.LogError(ex, "{0}: {1}", typeof(T).Name, ex.Message);
                z_SetMember(lc_Result, "errNumber", (int)enm_WebServiceErrors.OtherError);
                z_SetMember(lc_Result, "description", ex.Message);
            }
            return lc_Result;
        }

        private static void z_SetMember(object u_Result, string u_Name, object u_Value)
        {
            u_Result.GetType().GetProperty(u_Name).SetValue(u_Result, u_Value);
        }

        private string z_GetLoggedInUser()
        {
            string lc_SessionID = prp_HttpContext.HttpContext?.Request.Headers["userData"].ToString();
            if (string.IsNullOrEmpty(lc_SessionID) || !prp_Sessions.TryGetValue(lc_SessionID, out string lc_UserName))
                throw new cls_ServiceException(enm_WebServiceErrors.AuthentificationNotFound, "The user is not logged in.");
            return lc_UserName;
        }

        private static void z_Require(bool u_IsGiven, string u_What)
        {
            if (!u_IsGiven)
                throw new cls_ServiceException(enm_WebServiceErrors.InputValueIsEmpty, string.Format("The {0} is not given.", u_What));
        }

        private static bool z_HashMatches(string u_Salt, string u_Secret, string u_Hash)
        {
            if (u_Salt == null || u_Hash == null) return false;
            return string.Equals(Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(u_Salt + u_Secret))), u_Hash, StringComparison.OrdinalIgnoreCase);
        }

        private static T z_Copy<T>(T u_Value)
        {
            DataContractSerializer lc_Serializer = new DataContractSerializer(typeof(T));
            using (MemoryStream lc_Stream = new MemoryStream())
            {
                lc_Serializer.WriteObject(lc_Stream, u_Value);
                lc_Stream.Position = 0;
                return (T)lc_Serializer.ReadObject(lc_Stream);
            }
        }

        private static string z_DateTimeOrNow(string u_Value)
        {
            if (DateTime.TryParse(u_Value, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime lc_DateTime) && lc_DateTime.Year > 2000)
                return u_Value;
            return DateTime.Now.ToString(CONST_Format_SOAP, CultureInfo.InvariantCulture);
        }

        private StockCard z_FindStockCard(long u_IDNum, long u_IDNumStock)
        {
            return prp_Seed.StockCards.Find(ls_Card => ls_Card.IDNum == u_IDNum && (u_IDNumStock == 0 || ls_Card.IDNum_Stock == u_IDNumStock))
                ?? throw new cls_ServiceException(enm_WebServiceErrors.NotFound, "The stock card was not found.");
        }

        private BillOpen z_FindBill(long u_IDNum)
        {
            return prp_BillsOpen.Find(ls_Bill => ls_Bill.IDNum == u_IDNum)
                ?? throw new cls_ServiceException(enm_WebServiceErrors.NotFound, "The open bill was not found. It may have been registered or moved.");
        }

        private static BillOpenItem z_FindItem(BillOpen u_Bill, long u_IDNum)
        {
            return Array.Find(u_Bill.Items, ls_Item => ls_Item.IDNum == u_IDNum)
                ?? throw new cls_ServiceException(enm_WebServiceErrors.NotFound, "The item of the open bill was not found.");
        }

        private void z_CheckItem(BillOpenItem u_Item)
        {
            if (u_Item.VatRate != 0 && u_Item.VatRate != prp_Seed.CompanySettings.VATRateLower && u_Item.VatRate != prp_Seed.CompanySettings.VATRateUpper)
                throw new cls_ServiceException(enm_WebServiceErrors.VATRate, string.Format("Wrong VAT rate {0} % of {1}.", u_Item.VatRate, u_Item.Name));
        }

        private static void z_CheckDiscount(decimal u_DiscountPercent)
        {
            if (u_DiscountPercent < 0 || u_DiscountPercent > 100)
                throw new cls_ServiceException(enm_WebServiceErrors.OtherError, "Wrong discount.");
        }

        /// <summary>
        /// Prices of an item from its unit price, amount and discount (rounded to cents like the price engine).
        /// </summary>
        private static void z_Price(BillOpenItem u_Item)
        {
            u_Item.PriceWithVATWithoutDiscount = Math.Round(u_Item.PriceWithVATUnit * u_Item.Amount, 2, MidpointRounding.AwayFromZero);
            u_Item.PriceWithVAT = u_Item.PriceWithVATWithoutDiscount - Math.Round(u_Item.PriceWithVATWithoutDiscount / 100 * u_Item.DiscountPercent, 2, MidpointRounding.AwayFromZero);
        }

        private static void z_Changed(BillOpen u_Bill)
        {
            u_Bill.TotalPrice = u_Bill.Items.Sum(ls_Item => ls_Item.PriceWithVAT);
            u_Bill.DateTime_LastUpdate = DateTime.Now.ToString(CONST_Format_SOAP, CultureInfo.InvariantCulture);
        }

        private void z_AddItems(BillOpen u_Bill, BillOpenItem[] u_Items, string u_UserName)
        {
            foreach (BillOpenItem ls_Item in u_Items)
            {
                if (!string.IsNullOrEmpty(ls_Item.ExternalGUID) && Array.Exists(u_Bill.Items, ls_Written => ls_Written.ExternalGUID == ls_Item.ExternalGUID))
                    throw new cls_ServiceException(enm_WebServiceErrors.WriteDataExternalGUIDIsExists, "The item has already been written.");
                z_CheckItem(ls_Item);
            }
            foreach (BillOpenItem ls_Item in u_Items)
            {
                ls_Item.IDNum = ++prp_LastIDNumBillOpenItem;
                ls_Item.DateTime = z_DateTimeOrNow(ls_Item.DateTime);
                if (string.IsNullOrEmpty(ls_Item.UserAdd)) ls_Item.UserAdd = u_UserName;
                z_Price(ls_Item);
            }
            u_Bill.Items = u_Bill.Items.Concat(u_Items).ToArray();
            z_Changed(u_Bill);
        }

        /// <summary>
        /// Order tickets of the unsent items, one per order printer (written to the log); returns how many were sent.
        /// </summary>
        private int z_PrintOrder(BillOpen u_Bill)
        {
            BillOpenItem[] lc_Unsent = u_Bill.Items.Where(ls_Item => ls_Item.PrinterOrderFlag < 0).ToArray();
            foreach (IGrouping<int, BillOpenItem> ls_Printer in lc_Unsent.GroupBy(ls_Item => -ls_Item.PrinterOrderFlag))
            {
                prp_Logger.LogInformation("Order printer {0}, {1}: {2}", ls_Printer.Key, u_Bill.Name,
                    string.Join("; ", ls_Printer.Select(ls_Item => string.Format(CultureInfo.InvariantCulture, "{0:0.###} x {1} {2}", ls_Item.Amount, ls_Item.Name, ls_Item.PrinterOrderNotice).Trim())));
                foreach (BillOpenItem ls_Item in ls_Printer) ls_Item.PrinterOrderFlag = ls_Printer.Key;
            }
            if (lc_Unsent.Length > 0) z_Changed(u_Bill);
            return lc_Unsent.Length;
        }

        #endregion
    }
}
