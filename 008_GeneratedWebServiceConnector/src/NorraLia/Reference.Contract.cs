namespace NorraLia {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="NorraLia.IOBERONCashRegisterService")]
    public interface IOBERONCashRegisterService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/Ping", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/PingResponse")]
        PingResponse Ping(PingRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/Ping", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/PingResponse")]
        System.Threading.Tasks.Task<PingResponse> PingAsync(PingRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetVersion", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetVersionResponse")]
        GetVersionResponse GetVersion(GetVersionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetVersion", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetVersionResponse")]
        System.Threading.Tasks.Task<GetVersionResponse> GetVersionAsync(GetVersionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetDateTime", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetDateTimeResponse")]
        GetDateTimeResponse GetDateTime(GetDateTimeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetDateTime", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetDateTimeResponse")]
        System.Threading.Tasks.Task<GetDateTimeResponse> GetDateTimeAsync(GetDateTimeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetCompanyInfo", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetCompanyInfoResponse")]
        GetCompanyInfoResponse GetCompanyInfo(GetCompanyInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetCompanyInfo", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetCompanyInfoResponse")]
        System.Threading.Tasks.Task<GetCompanyInfoResponse> GetCompanyInfoAsync(GetCompanyInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetCompanySettings", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetCompanySettingsResponse")]
        GetCompanySettingsResponse GetCompanySettings(GetCompanySettingsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetCompanySettings", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetCompanySettingsResponse")]
        System.Threading.Tasks.Task<GetCompanySettingsResponse> GetCompanySettingsAsync(GetCompanySettingsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetBillOpen", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetBillOpenResponse")]
        GetBillOpenResponse GetBillOpen(GetBillOpenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetBillOpen", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetBillOpenResponse")]
        System.Threading.Tasks.Task<GetBillOpenResponse> GetBillOpenAsync(GetBillOpenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetBillsOpen", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetBillsOpenResponse")]
        GetBillsOpenResponse GetBillsOpen(GetBillsOpenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetBillsOpen", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetBillsOpenResponse")]
        System.Threading.Tasks.Task<GetBillsOpenResponse> GetBillsOpenAsync(GetBillsOpenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetBillsOpenDefinition", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetBillsOpenDefinitionResponse")]
        GetBillsOpenDefinitionResponse GetBillsOpenDefinition(GetBillsOpenDefinitionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetBillsOpenDefinition", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetBillsOpenDefinitionResponse")]
        System.Threading.Tasks.Task<GetBillsOpenDefinitionResponse> GetBillsOpenDefinitionAsync(GetBillsOpenDefinitionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetNewBillOpen", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetNewBillOpenResponse")]
        SetNewBillOpenResponse SetNewBillOpen(SetNewBillOpenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetNewBillOpen", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetNewBillOpenResponse")]
        System.Threading.Tasks.Task<SetNewBillOpenResponse> SetNewBillOpenAsync(SetNewBillOpenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetNewBillOpenItems", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetNewBillOpenItemsResponse")]
        SetNewBillOpenItemsResponse SetNewBillOpenItems(SetNewBillOpenItemsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetNewBillOpenItems", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetNewBillOpenItemsResponse")]
        System.Threading.Tasks.Task<SetNewBillOpenItemsResponse> SetNewBillOpenItemsAsync(SetNewBillOpenItemsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItem", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItemResponse")]
        SetBillOpenItemResponse SetBillOpenItem(SetBillOpenItemRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItem", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItemResponse")]
        System.Threading.Tasks.Task<SetBillOpenItemResponse> SetBillOpenItemAsync(SetBillOpenItemRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/DeleteBillOpen", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/DeleteBillOpenResponse")]
        DeleteBillOpenResponse DeleteBillOpen(DeleteBillOpenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/DeleteBillOpen", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/DeleteBillOpenResponse")]
        System.Threading.Tasks.Task<DeleteBillOpenResponse> DeleteBillOpenAsync(DeleteBillOpenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/DeleteBillOpenItem", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/DeleteBillOpenItemResponse")]
        DeleteBillOpenItemResponse DeleteBillOpenItem(DeleteBillOpenItemRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/DeleteBillOpenItem", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/DeleteBillOpenItemResponse")]
        System.Threading.Tasks.Task<DeleteBillOpenItemResponse> DeleteBillOpenItemAsync(DeleteBillOpenItemRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenDiscount", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenDiscountResponse")]
        SetBillOpenDiscountResponse SetBillOpenDiscount(SetBillOpenDiscountRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenDiscount", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenDiscountResponse")]
        System.Threading.Tasks.Task<SetBillOpenDiscountResponse> SetBillOpenDiscountAsync(SetBillOpenDiscountRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItemDiscount", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItemDiscountResponse")]
        SetBillOpenItemDiscountResponse SetBillOpenItemDiscount(SetBillOpenItemDiscountRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItemDiscount", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItemDiscountResponse")]
        System.Threading.Tasks.Task<SetBillOpenItemDiscountResponse> SetBillOpenItemDiscountAsync(SetBillOpenItemDiscountRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenState", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenStateResponse")]
        SetBillOpenStateResponse SetBillOpenState(SetBillOpenStateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenState", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenStateResponse")]
        System.Threading.Tasks.Task<SetBillOpenStateResponse> SetBillOpenStateAsync(SetBillOpenStateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItemsMerge", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItemsMergeResponse")]
        SetBillOpenItemsMergeResponse SetBillOpenItemsMerge(SetBillOpenItemsMergeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItemsMerge", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItemsMergeResponse")]
        System.Threading.Tasks.Task<SetBillOpenItemsMergeResponse> SetBillOpenItemsMergeAsync(SetBillOpenItemsMergeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItemMove", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItemMoveResponse")]
        SetBillOpenItemMoveResponse SetBillOpenItemMove(SetBillOpenItemMoveRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItemMove", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItemMoveResponse")]
        System.Threading.Tasks.Task<SetBillOpenItemMoveResponse> SetBillOpenItemMoveAsync(SetBillOpenItemMoveRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenCompute", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenComputeResponse")]
        SetBillOpenComputeResponse SetBillOpenCompute(SetBillOpenComputeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenCompute", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenComputeResponse")]
        System.Threading.Tasks.Task<SetBillOpenComputeResponse> SetBillOpenComputeAsync(SetBillOpenComputeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenDoBankTerminal", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenDoBankTerminalResponse")]
        SetBillOpenDoBankTerminalResponse SetBillOpenDoBankTerminal(SetBillOpenDoBankTerminalRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenDoBankTerminal", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenDoBankTerminalResponse")]
        System.Threading.Tasks.Task<SetBillOpenDoBankTerminalResponse> SetBillOpenDoBankTerminalAsync(SetBillOpenDoBankTerminalRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenPayment", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenPaymentResponse")]
        SetBillOpenPaymentResponse SetBillOpenPayment(SetBillOpenPaymentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenPayment", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenPaymentResponse")]
        System.Threading.Tasks.Task<SetBillOpenPaymentResponse> SetBillOpenPaymentAsync(SetBillOpenPaymentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/PrintOrder", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/PrintOrderResponse")]
        PrintOrderResponse PrintOrder(PrintOrderRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/PrintOrder", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/PrintOrderResponse")]
        System.Threading.Tasks.Task<PrintOrderResponse> PrintOrderAsync(PrintOrderRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetOrders", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetOrdersResponse")]
        GetOrdersResponse GetOrders(GetOrdersRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetOrders", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetOrdersResponse")]
        System.Threading.Tasks.Task<GetOrdersResponse> GetOrdersAsync(GetOrdersRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetOrderVisibleIndex", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetOrderVisibleIndexResponse")]
        SetOrderVisibleIndexResponse SetOrderVisibleIndex(SetOrderVisibleIndexRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetOrderVisibleIndex", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetOrderVisibleIndexResponse")]
        System.Threading.Tasks.Task<SetOrderVisibleIndexResponse> SetOrderVisibleIndexAsync(SetOrderVisibleIndexRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetOrderItemDateTimeTakeOut", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetOrderItemDateTimeTakeOutResponse")]
        SetOrderItemDateTimeTakeOutResponse SetOrderItemDateTimeTakeOut(SetOrderItemDateTimeTakeOutRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetOrderItemDateTimeTakeOut", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetOrderItemDateTimeTakeOutResponse")]
        System.Threading.Tasks.Task<SetOrderItemDateTimeTakeOutResponse> SetOrderItemDateTimeTakeOutAsync(SetOrderItemDateTimeTakeOutRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetOrderItemDateTimeDelivery", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetOrderItemDateTimeDeliveryResponse")]
        SetOrderItemDateTimeDeliveryResponse SetOrderItemDateTimeDelivery(SetOrderItemDateTimeDeliveryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetOrderItemDateTimeDelivery", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetOrderItemDateTimeDeliveryResponse")]
        System.Threading.Tasks.Task<SetOrderItemDateTimeDeliveryResponse> SetOrderItemDateTimeDeliveryAsync(SetOrderItemDateTimeDeliveryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetOrderItemExternalSystemData", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetOrderItemExternalSystemDataResponse")]
        SetOrderItemExternalSystemDataResponse SetOrderItemExternalSystemData(SetOrderItemExternalSystemDataRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetOrderItemExternalSystemData", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetOrderItemExternalSystemDataResponse")]
        System.Threading.Tasks.Task<SetOrderItemExternalSystemDataResponse> SetOrderItemExternalSystemDataAsync(SetOrderItemExternalSystemDataRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetStockCards", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetStockCardsResponse")]
        GetStockCardsResponse GetStockCards(GetStockCardsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetStockCards", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetStockCardsResponse")]
        System.Threading.Tasks.Task<GetStockCardsResponse> GetStockCardsAsync(GetStockCardsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/StockCards_Update_Specifications", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/StockCards_Update_SpecificationsResponse")]
        StockCards_Update_SpecificationsResponse StockCards_Update_Specifications(StockCards_Update_SpecificationsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/StockCards_Update_Specifications", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/StockCards_Update_SpecificationsResponse")]
        System.Threading.Tasks.Task<StockCards_Update_SpecificationsResponse> StockCards_Update_SpecificationsAsync(StockCards_Update_SpecificationsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/CashRegister_Add_PrinterText", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/CashRegister_Add_PrinterTextResponse")]
        CashRegister_Add_PrinterTextResponse CashRegister_Add_PrinterText(CashRegister_Add_PrinterTextRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/CashRegister_Add_PrinterText", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/CashRegister_Add_PrinterTextResponse")]
        System.Threading.Tasks.Task<CashRegister_Add_PrinterTextResponse> CashRegister_Add_PrinterTextAsync(CashRegister_Add_PrinterTextRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/CashRegister_Delete_PrinterText", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/CashRegister_Delete_PrinterTextResponse")]
        CashRegister_Delete_PrinterTextResponse CashRegister_Delete_PrinterText(CashRegister_Delete_PrinterTextRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/CashRegister_Delete_PrinterText", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/CashRegister_Delete_PrinterTextResponse")]
        System.Threading.Tasks.Task<CashRegister_Delete_PrinterTextResponse> CashRegister_Delete_PrinterTextAsync(CashRegister_Delete_PrinterTextRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetStockCardDetail", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetStockCardDetailResponse")]
        GetStockCardDetailResponse GetStockCardDetail(GetStockCardDetailRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetStockCardDetail", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetStockCardDetailResponse")]
        System.Threading.Tasks.Task<GetStockCardDetailResponse> GetStockCardDetailAsync(GetStockCardDetailRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetStockCardsLastUpdate", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetStockCardsLastUpdateResponse")]
        GetStockCardsLastUpdateResponse GetStockCardsLastUpdate(GetStockCardsLastUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetStockCardsLastUpdate", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetStockCardsLastUpdateResponse")]
        System.Threading.Tasks.Task<GetStockCardsLastUpdateResponse> GetStockCardsLastUpdateAsync(GetStockCardsLastUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetLanguages", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetLanguagesResponse")]
        GetLanguagesResponse GetLanguages(GetLanguagesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetLanguages", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetLanguagesResponse")]
        System.Threading.Tasks.Task<GetLanguagesResponse> GetLanguagesAsync(GetLanguagesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetMenuCategories", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetMenuCategoriesResponse")]
        GetMenuCategoriesResponse GetMenuCategories(GetMenuCategoriesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetMenuCategories", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetMenuCategoriesResponse")]
        System.Threading.Tasks.Task<GetMenuCategoriesResponse> GetMenuCategoriesAsync(GetMenuCategoriesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetOrderPrinterTexts", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetOrderPrinterTextsResponse")]
        GetOrderPrinterTextsResponse GetOrderPrinterTexts(GetOrderPrinterTextsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetOrderPrinterTexts", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetOrderPrinterTextsResponse")]
        System.Threading.Tasks.Task<GetOrderPrinterTextsResponse> GetOrderPrinterTextsAsync(GetOrderPrinterTextsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetPaymentTypes", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetPaymentTypesResponse")]
        GetPaymentTypesResponse GetPaymentTypes(GetPaymentTypesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetPaymentTypes", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetPaymentTypesResponse")]
        System.Threading.Tasks.Task<GetPaymentTypesResponse> GetPaymentTypesAsync(GetPaymentTypesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetDeliveryShippingRates", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetDeliveryShippingRatesResponse")]
        GetDeliveryShippingRatesResponse GetDeliveryShippingRates(GetDeliveryShippingRatesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetDeliveryShippingRates", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetDeliveryShippingRatesResponse")]
        System.Threading.Tasks.Task<GetDeliveryShippingRatesResponse> GetDeliveryShippingRatesAsync(GetDeliveryShippingRatesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetDeliveryTime", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetDeliveryTimeResponse")]
        GetDeliveryTimeResponse GetDeliveryTime(GetDeliveryTimeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetDeliveryTime", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetDeliveryTimeResponse")]
        System.Threading.Tasks.Task<GetDeliveryTimeResponse> GetDeliveryTimeAsync(GetDeliveryTimeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetFoodMenuInfo", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetFoodMenuInfoResponse")]
        GetFoodMenuInfoResponse GetFoodMenuInfo(GetFoodMenuInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetFoodMenuInfo", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetFoodMenuInfoResponse")]
        System.Threading.Tasks.Task<GetFoodMenuInfoResponse> GetFoodMenuInfoAsync(GetFoodMenuInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetHotelAccounts", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetHotelAccountsResponse")]
        GetHotelAccountsResponse GetHotelAccounts(GetHotelAccountsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetHotelAccounts", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetHotelAccountsResponse")]
        System.Threading.Tasks.Task<GetHotelAccountsResponse> GetHotelAccountsAsync(GetHotelAccountsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetCashRegisterWeb", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetCashRegisterWebResponse")]
        GetCashRegisterWebResponse GetCashRegisterWeb(GetCashRegisterWebRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetCashRegisterWeb", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetCashRegisterWebResponse")]
        System.Threading.Tasks.Task<GetCashRegisterWebResponse> GetCashRegisterWebAsync(GetCashRegisterWebRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetCashRegisterWebResourceFile", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetCashRegisterWebResourceFileResponse")]
        GetCashRegisterWebResourceFileResponse GetCashRegisterWebResourceFile(GetCashRegisterWebResourceFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetCashRegisterWebResourceFile", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetCashRegisterWebResourceFileResponse")]
        System.Threading.Tasks.Task<GetCashRegisterWebResourceFileResponse> GetCashRegisterWebResourceFileAsync(GetCashRegisterWebResourceFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetCashRegisterWebTemplateFile", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetCashRegisterWebTemplateFileResponse")]
        GetCashRegisterWebTemplateFileResponse GetCashRegisterWebTemplateFile(GetCashRegisterWebTemplateFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetCashRegisterWebTemplateFile", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetCashRegisterWebTemplateFileResponse")]
        System.Threading.Tasks.Task<GetCashRegisterWebTemplateFileResponse> GetCashRegisterWebTemplateFileAsync(GetCashRegisterWebTemplateFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/ShowKitchenDisplay", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/ShowKitchenDisplayResponse")]
        ShowKitchenDisplayResponse ShowKitchenDisplay(ShowKitchenDisplayRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/ShowKitchenDisplay", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/ShowKitchenDisplayResponse")]
        System.Threading.Tasks.Task<ShowKitchenDisplayResponse> ShowKitchenDisplayAsync(ShowKitchenDisplayRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetLoginSalt", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetLoginSaltResponse")]
        GetLoginSaltResponse GetLoginSalt(GetLoginSaltRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetLoginSalt", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetLoginSaltResponse")]
        System.Threading.Tasks.Task<GetLoginSaltResponse> GetLoginSaltAsync(GetLoginSaltRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/LoginUser", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/LoginUserResponse")]
        LoginUserResponse LoginUser(LoginUserRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/LoginUser", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/LoginUserResponse")]
        System.Threading.Tasks.Task<LoginUserResponse> LoginUserAsync(LoginUserRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/LoginUserEx", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/LoginUserExResponse")]
        LoginUserExResponse LoginUserEx(LoginUserExRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/LoginUserEx", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/LoginUserExResponse")]
        System.Threading.Tasks.Task<LoginUserExResponse> LoginUserExAsync(LoginUserExRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/IsLogin", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/IsLoginResponse")]
        IsLoginResponse IsLogin(IsLoginRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/IsLogin", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/IsLoginResponse")]
        System.Threading.Tasks.Task<IsLoginResponse> IsLoginAsync(IsLoginRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetUsersLoggedOnWebService", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetUsersLoggedOnWebServiceResponse")]
        GetUsersLoggedOnWebServiceResponse GetUsersLoggedOnWebService(GetUsersLoggedOnWebServiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetUsersLoggedOnWebService", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetUsersLoggedOnWebServiceResponse")]
        System.Threading.Tasks.Task<GetUsersLoggedOnWebServiceResponse> GetUsersLoggedOnWebServiceAsync(GetUsersLoggedOnWebServiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/Logout", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/LogoutResponse")]
        LogoutResponse Logout(LogoutRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/Logout", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/LogoutResponse")]
        System.Threading.Tasks.Task<LogoutResponse> LogoutAsync(LogoutRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetUsers", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetUsersResponse")]
        GetUsersResponse GetUsers(GetUsersRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetUsers", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetUsersResponse")]
        System.Threading.Tasks.Task<GetUsersResponse> GetUsersAsync(GetUsersRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/UploadApplicationLog", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/UploadApplicationLogResponse")]
        UploadApplicationLogResponse UploadApplicationLog(UploadApplicationLogRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/UploadApplicationLog", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/UploadApplicationLogResponse")]
        System.Threading.Tasks.Task<UploadApplicationLogResponse> UploadApplicationLogAsync(UploadApplicationLogRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetLicence", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetLicenceResponse")]
        GetLicenceResponse GetLicence(GetLicenceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetLicence", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetLicenceResponse")]
        System.Threading.Tasks.Task<GetLicenceResponse> GetLicenceAsync(GetLicenceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetLicences", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetLicencesResponse")]
        GetLicencesResponse GetLicences(GetLicencesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetLicences", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetLicencesResponse")]
        System.Threading.Tasks.Task<GetLicencesResponse> GetLicencesAsync(GetLicencesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetLicence", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetLicenceResponse")]
        SetLicenceResponse SetLicence(SetLicenceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetLicence", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetLicenceResponse")]
        System.Threading.Tasks.Task<SetLicenceResponse> SetLicenceAsync(SetLicenceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/DeleteLicence", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/DeleteLicenceResponse")]
        DeleteLicenceResponse DeleteLicence(DeleteLicenceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/DeleteLicence", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/DeleteLicenceResponse")]
        System.Threading.Tasks.Task<DeleteLicenceResponse> DeleteLicenceAsync(DeleteLicenceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/Ping_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/PingResponse_preflight_")]
        System.ServiceModel.Channels.Message Ping_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/Ping_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/PingResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> Ping_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetVersion_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetVersionResponse_preflight_")]
        System.ServiceModel.Channels.Message GetVersion_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetVersion_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetVersionResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetVersion_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetDateTime_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetDateTimeResponse_preflight_")]
        System.ServiceModel.Channels.Message GetDateTime_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetDateTime_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetDateTimeResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetDateTime_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetCompanyInfo_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetCompanyInfoResponse_preflight_")]
        System.ServiceModel.Channels.Message GetCompanyInfo_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetCompanyInfo_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetCompanyInfoResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetCompanyInfo_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetCompanySettings_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetCompanySettingsResponse_preflight_")]
        System.ServiceModel.Channels.Message GetCompanySettings_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetCompanySettings_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetCompanySettingsResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetCompanySettings_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetBillOpen_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetBillOpenResponse_preflight_")]
        System.ServiceModel.Channels.Message GetBillOpen_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetBillOpen_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetBillOpenResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetBillOpen_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetBillsOpen_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetBillsOpenResponse_preflight_")]
        System.ServiceModel.Channels.Message GetBillsOpen_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetBillsOpen_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetBillsOpenResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetBillsOpen_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetBillsOpenDefinition_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetBillsOpenDefinitionResponse_preflight_")]
        System.ServiceModel.Channels.Message GetBillsOpenDefinition_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetBillsOpenDefinition_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetBillsOpenDefinitionResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetBillsOpenDefinition_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetNewBillOpen_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetNewBillOpenResponse_preflight_")]
        System.ServiceModel.Channels.Message SetNewBillOpen_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetNewBillOpen_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetNewBillOpenResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> SetNewBillOpen_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetNewBillOpenItems_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetNewBillOpenItemsResponse_preflight_")]
        System.ServiceModel.Channels.Message SetNewBillOpenItems_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetNewBillOpenItems_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetNewBillOpenItemsResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> SetNewBillOpenItems_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItem_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItemResponse_preflight_")]
        System.ServiceModel.Channels.Message SetBillOpenItem_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItem_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItemResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> SetBillOpenItem_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/DeleteBillOpen_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/DeleteBillOpenResponse_preflight_")]
        System.ServiceModel.Channels.Message DeleteBillOpen_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/DeleteBillOpen_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/DeleteBillOpenResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> DeleteBillOpen_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/DeleteBillOpenItem_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/DeleteBillOpenItemResponse_preflight_")]
        System.ServiceModel.Channels.Message DeleteBillOpenItem_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/DeleteBillOpenItem_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/DeleteBillOpenItemResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> DeleteBillOpenItem_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenDiscount_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenDiscountResponse_preflight_")]
        System.ServiceModel.Channels.Message SetBillOpenDiscount_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenDiscount_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenDiscountResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> SetBillOpenDiscount_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItemDiscount_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItemDiscountResponse_preflight_")]
        System.ServiceModel.Channels.Message SetBillOpenItemDiscount_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItemDiscount_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItemDiscountResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> SetBillOpenItemDiscount_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenState_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenStateResponse_preflight_")]
        System.ServiceModel.Channels.Message SetBillOpenState_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenState_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenStateResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> SetBillOpenState_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItemsMerge_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItemsMergeResponse_preflight_")]
        System.ServiceModel.Channels.Message SetBillOpenItemsMerge_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItemsMerge_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItemsMergeResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> SetBillOpenItemsMerge_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItemMove_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItemMoveResponse_preflight_")]
        System.ServiceModel.Channels.Message SetBillOpenItemMove_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItemMove_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenItemMoveResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> SetBillOpenItemMove_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenCompute_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenComputeResponse_preflight_")]
        System.ServiceModel.Channels.Message SetBillOpenCompute_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenCompute_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenComputeResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> SetBillOpenCompute_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenDoBankTerminal_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenDoBankTerminalResponse_preflight_")]
        System.ServiceModel.Channels.Message SetBillOpenDoBankTerminal_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenDoBankTerminal_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenDoBankTerminalResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> SetBillOpenDoBankTerminal_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenPayment_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenPaymentResponse_preflight_")]
        System.ServiceModel.Channels.Message SetBillOpenPayment_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenPayment_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetBillOpenPaymentResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> SetBillOpenPayment_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/PrintOrder_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/PrintOrderResponse_preflight_")]
        System.ServiceModel.Channels.Message PrintOrder_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/PrintOrder_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/PrintOrderResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> PrintOrder_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetOrders_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetOrdersResponse_preflight_")]
        System.ServiceModel.Channels.Message GetOrders_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetOrders_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetOrdersResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetOrders_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetOrderVisibleIndex_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetOrderVisibleIndexResponse_preflight_")]
        System.ServiceModel.Channels.Message SetOrderVisibleIndex_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetOrderVisibleIndex_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetOrderVisibleIndexResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> SetOrderVisibleIndex_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetOrderItemDateTimeTakeOut_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetOrderItemDateTimeTakeOutResponse_preflight_")]
        System.ServiceModel.Channels.Message SetOrderItemDateTimeTakeOut_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetOrderItemDateTimeTakeOut_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetOrderItemDateTimeTakeOutResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> SetOrderItemDateTimeTakeOut_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetOrderItemDateTimeDelivery_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetOrderItemDateTimeDeliveryResponse_preflight_")]
        System.ServiceModel.Channels.Message SetOrderItemDateTimeDelivery_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetOrderItemDateTimeDelivery_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetOrderItemDateTimeDeliveryResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> SetOrderItemDateTimeDelivery_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetOrderItemExternalSystemData_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetOrderItemExternalSystemDataResponse_preflight_")]
        System.ServiceModel.Channels.Message SetOrderItemExternalSystemData_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetOrderItemExternalSystemData_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetOrderItemExternalSystemDataResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> SetOrderItemExternalSystemData_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetStockCards_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetStockCardsResponse_preflight_")]
        System.ServiceModel.Channels.Message GetStockCards_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetStockCards_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetStockCardsResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetStockCards_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/StockCards_Update_Specifications_preflight_" +
            "", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/StockCards_Update_SpecificationsResponse_preflight_")]
        System.ServiceModel.Channels.Message StockCards_Update_Specifications_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/StockCards_Update_Specifications_preflight_" +
            "", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/StockCards_Update_SpecificationsResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> StockCards_Update_Specifications_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/CashRegister_Add_PrinterText_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/CashRegister_Add_PrinterTextResponse_preflight_")]
        System.ServiceModel.Channels.Message CashRegister_Add_PrinterText_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/CashRegister_Add_PrinterText_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/CashRegister_Add_PrinterTextResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> CashRegister_Add_PrinterText_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/CashRegister_Delete_PrinterText_preflight_" +
            "", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/CashRegister_Delete_PrinterTextResponse_preflight_")]
        System.ServiceModel.Channels.Message CashRegister_Delete_PrinterText_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/CashRegister_Delete_PrinterText_preflight_" +
            "", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/CashRegister_Delete_PrinterTextResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> CashRegister_Delete_PrinterText_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetStockCardDetail_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetStockCardDetailResponse_preflight_")]
        System.ServiceModel.Channels.Message GetStockCardDetail_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetStockCardDetail_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetStockCardDetailResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetStockCardDetail_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetStockCardsLastUpdate_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetStockCardsLastUpdateResponse_preflight_")]
        System.ServiceModel.Channels.Message GetStockCardsLastUpdate_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetStockCardsLastUpdate_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetStockCardsLastUpdateResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetStockCardsLastUpdate_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetLanguages_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetLanguagesResponse_preflight_")]
        System.ServiceModel.Channels.Message GetLanguages_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetLanguages_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetLanguagesResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetLanguages_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetMenuCategories_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetMenuCategoriesResponse_preflight_")]
        System.ServiceModel.Channels.Message GetMenuCategories_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetMenuCategories_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetMenuCategoriesResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetMenuCategories_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetOrderPrinterTexts_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetOrderPrinterTextsResponse_preflight_")]
        System.ServiceModel.Channels.Message GetOrderPrinterTexts_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetOrderPrinterTexts_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetOrderPrinterTextsResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetOrderPrinterTexts_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetPaymentTypes_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetPaymentTypesResponse_preflight_")]
        System.ServiceModel.Channels.Message GetPaymentTypes_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetPaymentTypes_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetPaymentTypesResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetPaymentTypes_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetDeliveryShippingRates_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetDeliveryShippingRatesResponse_preflight_")]
        System.ServiceModel.Channels.Message GetDeliveryShippingRates_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetDeliveryShippingRates_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetDeliveryShippingRatesResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetDeliveryShippingRates_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetDeliveryTime_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetDeliveryTimeResponse_preflight_")]
        System.ServiceModel.Channels.Message GetDeliveryTime_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetDeliveryTime_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetDeliveryTimeResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetDeliveryTime_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetFoodMenuInfo_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetFoodMenuInfoResponse_preflight_")]
        System.ServiceModel.Channels.Message GetFoodMenuInfo_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetFoodMenuInfo_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetFoodMenuInfoResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetFoodMenuInfo_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetHotelAccounts_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetHotelAccountsResponse_preflight_")]
        System.ServiceModel.Channels.Message GetHotelAccounts_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetHotelAccounts_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetHotelAccountsResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetHotelAccounts_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetCashRegisterWeb_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetCashRegisterWebResponse_preflight_")]
        System.ServiceModel.Channels.Message GetCashRegisterWeb_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetCashRegisterWeb_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetCashRegisterWebResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetCashRegisterWeb_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetCashRegisterWebTemplateFile_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetCashRegisterWebTemplateFileResponse_preflight_")]
        System.ServiceModel.Channels.Message GetCashRegisterWebTemplateFile_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetCashRegisterWebTemplateFile_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetCashRegisterWebTemplateFileResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetCashRegisterWebTemplateFile_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/ShowKitchenDisplay_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/ShowKitchenDisplayResponse_preflight_")]
        System.ServiceModel.Channels.Message ShowKitchenDisplay_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/ShowKitchenDisplay_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/ShowKitchenDisplayResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> ShowKitchenDisplay_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetLoginSalt_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetLoginSaltResponse_preflight_")]
        System.ServiceModel.Channels.Message GetLoginSalt_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetLoginSalt_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetLoginSaltResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetLoginSalt_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/LoginUser_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/LoginUserResponse_preflight_")]
        System.ServiceModel.Channels.Message LoginUser_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/LoginUser_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/LoginUserResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> LoginUser_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/LoginUserEx_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/LoginUserExResponse_preflight_")]
        System.ServiceModel.Channels.Message LoginUserEx_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/LoginUserEx_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/LoginUserExResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> LoginUserEx_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/IsLogin_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/IsLoginResponse_preflight_")]
        System.ServiceModel.Channels.Message IsLogin_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/IsLogin_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/IsLoginResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> IsLogin_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetUsersLoggedOnWebService_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetUsersLoggedOnWebServiceResponse_preflight_")]
        System.ServiceModel.Channels.Message GetUsersLoggedOnWebService_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetUsersLoggedOnWebService_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetUsersLoggedOnWebServiceResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetUsersLoggedOnWebService_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/Logout_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/LogoutResponse_preflight_")]
        System.ServiceModel.Channels.Message Logout_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/Logout_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/LogoutResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> Logout_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetUsers_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetUsersResponse_preflight_")]
        System.ServiceModel.Channels.Message GetUsers_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetUsers_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetUsersResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetUsers_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/UploadApplicationLog_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/UploadApplicationLogResponse_preflight_")]
        System.ServiceModel.Channels.Message UploadApplicationLog_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/UploadApplicationLog_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/UploadApplicationLogResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> UploadApplicationLog_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetLicence_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetLicenceResponse_preflight_")]
        System.ServiceModel.Channels.Message GetLicence_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetLicence_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetLicenceResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetLicence_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetLicences_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetLicencesResponse_preflight_")]
        System.ServiceModel.Channels.Message GetLicences_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/GetLicences_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/GetLicencesResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetLicences_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetLicence_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetLicenceResponse_preflight_")]
        System.ServiceModel.Channels.Message SetLicence_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/SetLicence_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/SetLicenceResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> SetLicence_preflight_Async(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/DeleteLicence_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/DeleteLicenceResponse_preflight_")]
        System.ServiceModel.Channels.Message DeleteLicence_preflight_(System.ServiceModel.Channels.Message request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOBERONCashRegisterService/DeleteLicence_preflight_", ReplyAction="http://tempuri.org/IOBERONCashRegisterService/DeleteLicenceResponse_preflight_")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> DeleteLicence_preflight_Async(System.ServiceModel.Channels.Message request);
    }
}
