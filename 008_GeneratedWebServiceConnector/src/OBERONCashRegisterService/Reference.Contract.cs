#pragma warning disable 1591

namespace OBERONCashRegisterService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="OBERONCashRegisterService.IOBERONCashRegisterService")]
    public interface IOBERONCashRegisterService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/Ping", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/PingResponse")]
        byte[] Ping();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetVersion", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetVersionResponse")]
        VersionInfo GetVersion();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetLoginSalt", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetLoginSaltResponse")]
        ResultValueOfstring GetLoginSalt(string username);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/LoginUserEx", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/LoginUserExResponse")]
        ResultValueOfstring LoginUserEx(LoginDataParameters loginData);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetCompanySettings", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetCompanySettingsResponse")]
        ResultValueOfCompanySettingsVItBpPfV GetCompanySettings();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetCompanyInfo", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetCompanyInfoResponse")]
        ResultValueOfCompanyInfoVItBpPfV GetCompanyInfo();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetBillsOpenDefinition", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetBillsOpenDefinitionResponse")]
        ResultValueOfArrayOfBillOpenDefinitionVItBpPfV GetBillsOpenDefinition();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetBillsOpen", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetBillsOpenResponse")]
        ResultValueOfArrayOfBillOpenVItBpPfV GetBillsOpen(bool GetItems);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetBillOpen", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetBillOpenResponse")]
        ResultValueOfBillOpenVItBpPfV GetBillOpen(long IDNumBillOpen);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetNewBillOpen", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetNewBillOpenResponse")]
        ResultValueOflong SetNewBillOpen(BillOpen BillOpen, bool PrintOrder);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetNewBillOpenItems", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetNewBillOpenItemsResponse")]
        ResultValueOfArrayOflonguHEDJ7Dj SetNewBillOpenItems(long IDNumBillOpen, BillOpenItem[] BillOpenItems, bool PrintOrder);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItem", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItemResponse")]
        ResultValueOfstring SetBillOpenItem(long IDNumBillOpen, long IDNumBillOpenItem, BillOpenItem BillOpenItem);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/DeleteBillOpen", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/DeleteBillOpenResponse")]
        ResultValueOfstring DeleteBillOpen(long IDNumBillOpen);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/DeleteBillOpenItem", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/DeleteBillOpenItemResponse")]
        ResultValueOfstring DeleteBillOpenItem(long IDNumBillOpen, long IDNumBillOpenItem);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetLanguages", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetLanguagesResponse")]
        ResultValueOfArrayOfLanguageVItBpPfV GetLanguages();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetMenuCategories", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetMenuCategoriesResponse")]
        ResultValueOfArrayOfMenuCategoryVItBpPfV GetMenuCategories(bool GetImages);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetStockCards", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetStockCardsResponse")]
        ResultValueOfArrayOfStockCardVItBpPfV GetStockCards(bool GetSmallImages);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetStockCardsLastUpdate", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetStockCardsLastUpdateResponse")]
        ResultValueOfstring GetStockCardsLastUpdate(string StockName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetStockCardDetail", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetStockCardDetailResponse")]
        ResultValueOfStockCardDetailVItBpPfV GetStockCardDetail(GetStockCardDetailArg Arg);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/StockCards_Update_Specifications", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/StockCards_Update_SpecificationsResponse" +
            "")]
        ResultValueOfstring StockCards_Update_Specifications(StockCards_Update_SpecificationsArg StockCards_Update_SpecificationsArg);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/CashRegister_Add_PrinterText", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/CashRegister_Add_PrinterTextResponse")]
        ResultValueOfstring CashRegister_Add_PrinterText(CashRegister_Add_PrinterTextArg CashRegister_Add_PrinterTextArg);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/CashRegister_Delete_PrinterText", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/CashRegister_Delete_PrinterTextResponse" +
            "")]
        ResultValueOfstring CashRegister_Delete_PrinterText(CashRegister_Delete_PrinterTextArg CashRegister_Delete_PrinterTextArg);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/PrintOrder", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/PrintOrderResponse")]
        ResultValueOfstring PrintOrder(long IDNumBillOpen);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItemsMerge", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItemsMergeResponse")]
        ResultValueOfstring SetBillOpenItemsMerge(long IDNumBillOpen);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItemMove", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItemMoveResponse")]
        ResultValueOfstring SetBillOpenItemMove(long IDNumBillOpenSource, long IDNumBillOpenItemSource, long IDNumBillOpenDestination, decimal Amount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetOrderPrinterTexts", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetOrderPrinterTextsResponse")]
        ResultValueOfArrayOfOrderPrinterTextVItBpPfV GetOrderPrinterTexts();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetPaymentTypes", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetPaymentTypesResponse")]
        ResultValueOfArrayOfPaymentTypeVItBpPfV GetPaymentTypes();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetDeliveryShippingRates", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetDeliveryShippingRatesResponse")]
        ResultValueOfArrayOfDeliveryShippingRateVItBpPfV GetDeliveryShippingRates();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetDeliveryTime", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetDeliveryTimeResponse")]
        ResultValueOfint GetDeliveryTime(GetDeliveryTimeArg GetDeliveryTimeArg);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenCompute", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenComputeResponse")]
        ResultValueOfstring SetBillOpenCompute(BillComputeArg BillComputeArg);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenDiscount", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenDiscountResponse")]
        ResultValueOfstring SetBillOpenDiscount(long IDNumBillOpen, decimal DiscountPercento);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItemDiscount", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItemDiscountResponse")]
        ResultValueOfstring SetBillOpenItemDiscount(long IDNumBillOpen, long IDNumBillOpenItem, decimal DiscountPercento);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenDoBankTerminal", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenDoBankTerminalResponse")]
        ResultValueOfstring SetBillOpenDoBankTerminal(BillOpenDoBankTerminalArg BillOpenDoBankTerminalArg);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenPayment", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenPaymentResponse")]
        ResultValueOfstring SetBillOpenPayment(BillOpenPaymentArg BillOpenPaymentArg);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenState", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenStateResponse")]
        ResultValueOfstring SetBillOpenState(BillOpenStateArg BillOpenStateArg);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetHotelAccounts", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetHotelAccountsResponse")]
        GetHotelAccountsResponse GetHotelAccounts(GetHotelAccountsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetFoodMenuInfo", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetFoodMenuInfoResponse")]
        ResultValueOfFoodMenuInfoVItBpPfV GetFoodMenuInfo(string u_FoodMenuName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/UploadApplicationLog", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/UploadApplicationLogResponse")]
        ResultValueOfstring UploadApplicationLog(System.IO.Stream logFileData);
    }
}

namespace NorraLia {
    using System.Runtime.Serialization;
    using System;
    
    
    /// <summary>
    /// Enumeration which describes the operation modes of the Mobile application.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [Flags()]
    [DataContractAttribute(Name="AppConfiguration_User.cls_WebServicesOBERONCashRegister.enm_CashRegisterWebServiceMode", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.ApplicationEnvironment.AppConfigura" +
        "tionObjects")]
    public enum AppConfiguration_Usercls_WebServicesOBERONCashRegisterenm_CashRegisterWebServiceMode : int {
        
        [EnumMemberAttribute()]
        Unknown = 0,
        
        [EnumMemberAttribute()]
        MobileWaiter = 1,
        
        [EnumMemberAttribute()]
        Menu_ReadOnly = 8,
        
        [EnumMemberAttribute()]
        Menu_WithOrders = 16,
        
        [EnumMemberAttribute()]
        Menu_FoodDelivery = 32,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [DataContractAttribute(Name="CashRegisterOBERON_Settings.enm_CashRegisterCustomerTips", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Devices.FiscalModule")]
    public enum CashRegisterOBERON_Settingsenm_CashRegisterCustomerTips : int {
        
        [EnumMemberAttribute()]
        None = 0,
        
        [EnumMemberAttribute()]
        Rounding50Cents = 2,
        
        [EnumMemberAttribute()]
        Rounding1Eur = 5,
        
        [EnumMemberAttribute()]
        TipsLow = 10,
        
        [EnumMemberAttribute()]
        TipsMedium = 15,
        
        [EnumMemberAttribute()]
        TipsLarge = 20,
        
        [EnumMemberAttribute()]
        TipsVIP = 25,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [DataContractAttribute(Name="CashRegisterOBERON_Settings.enm_eMenu_FoodDelivery_VerificationMode", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Devices.FiscalModule")]
    public enum CashRegisterOBERON_Settingsenm_eMenu_FoodDelivery_VerificationMode : byte {
        
        [EnumMemberAttribute()]
        None = 0,
        
        [EnumMemberAttribute()]
        VerifyFirst = 1,
        
        [EnumMemberAttribute()]
        VerifyAlways = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [DataContractAttribute(Name="FiscalBillPaymentTypes.enm_BillRegisterType", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Devices.FiscalModule")]
    public enum FiscalBillPaymentTypesenm_BillRegisterType : int {
        
        [EnumMemberAttribute()]
        FiscalBill_Cash = 0,
        
        [EnumMemberAttribute()]
        FiscalBill_Stationery = 4,
        
        [EnumMemberAttribute()]
        FiscalBill_CreditCard = 1,
        
        [EnumMemberAttribute()]
        FiscalBill_NonCash = 5,
        
        [EnumMemberAttribute()]
        No_FiscalBill = 2,
        
        [EnumMemberAttribute()]
        HotelAccount = 3,
    }
}

#pragma warning restore 1591
