namespace NorraLia {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class OBERONCashRegisterServiceClient : System.ServiceModel.ClientBase<NorraLia.IOBERONCashRegisterService>, NorraLia.IOBERONCashRegisterService {
        
        public OBERONCashRegisterServiceClient() : 
                base(OBERONCashRegisterServiceClient.GetDefaultBinding(), OBERONCashRegisterServiceClient.GetDefaultEndpointAddress()) {
            this.Endpoint.Name = EndpointConfiguration.BasicHttpBinding_IOBERONCashRegisterService.ToString();
        }
        
        public OBERONCashRegisterServiceClient(EndpointConfiguration endpointConfiguration) : 
                base(OBERONCashRegisterServiceClient.GetBindingForEndpoint(endpointConfiguration), OBERONCashRegisterServiceClient.GetEndpointAddress(endpointConfiguration)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public OBERONCashRegisterServiceClient(EndpointConfiguration endpointConfiguration, string remoteAddress) : 
                base(OBERONCashRegisterServiceClient.GetBindingForEndpoint(endpointConfiguration), new System.ServiceModel.EndpointAddress(remoteAddress)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public OBERONCashRegisterServiceClient(EndpointConfiguration endpointConfiguration, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(OBERONCashRegisterServiceClient.GetBindingForEndpoint(endpointConfiguration), remoteAddress) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public OBERONCashRegisterServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public NorraLia.PingResponse Ping(NorraLia.PingRequest request) {
            return base.Channel.Ping(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.PingResponse> PingAsync(NorraLia.PingRequest request) {
            return base.Channel.PingAsync(request);
        }
        
        public NorraLia.GetVersionResponse GetVersion(NorraLia.GetVersionRequest request) {
            return base.Channel.GetVersion(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.GetVersionResponse> GetVersionAsync(NorraLia.GetVersionRequest request) {
            return base.Channel.GetVersionAsync(request);
        }
        
        public NorraLia.GetDateTimeResponse GetDateTime(NorraLia.GetDateTimeRequest request) {
            return base.Channel.GetDateTime(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.GetDateTimeResponse> GetDateTimeAsync(NorraLia.GetDateTimeRequest request) {
            return base.Channel.GetDateTimeAsync(request);
        }
        
        public NorraLia.GetCompanyInfoResponse GetCompanyInfo(NorraLia.GetCompanyInfoRequest request) {
            return base.Channel.GetCompanyInfo(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.GetCompanyInfoResponse> GetCompanyInfoAsync(NorraLia.GetCompanyInfoRequest request) {
            return base.Channel.GetCompanyInfoAsync(request);
        }
        
        public NorraLia.GetCompanySettingsResponse GetCompanySettings(NorraLia.GetCompanySettingsRequest request) {
            return base.Channel.GetCompanySettings(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.GetCompanySettingsResponse> GetCompanySettingsAsync(NorraLia.GetCompanySettingsRequest request) {
            return base.Channel.GetCompanySettingsAsync(request);
        }
        
        public NorraLia.GetBillOpenResponse GetBillOpen(NorraLia.GetBillOpenRequest request) {
            return base.Channel.GetBillOpen(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.GetBillOpenResponse> GetBillOpenAsync(NorraLia.GetBillOpenRequest request) {
            return base.Channel.GetBillOpenAsync(request);
        }
        
        public NorraLia.GetBillsOpenResponse GetBillsOpen(NorraLia.GetBillsOpenRequest request) {
            return base.Channel.GetBillsOpen(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.GetBillsOpenResponse> GetBillsOpenAsync(NorraLia.GetBillsOpenRequest request) {
            return base.Channel.GetBillsOpenAsync(request);
        }
        
        public NorraLia.GetBillsOpenDefinitionResponse GetBillsOpenDefinition(NorraLia.GetBillsOpenDefinitionRequest request) {
            return base.Channel.GetBillsOpenDefinition(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.GetBillsOpenDefinitionResponse> GetBillsOpenDefinitionAsync(NorraLia.GetBillsOpenDefinitionRequest request) {
            return base.Channel.GetBillsOpenDefinitionAsync(request);
        }
        
        public NorraLia.SetNewBillOpenResponse SetNewBillOpen(NorraLia.SetNewBillOpenRequest request) {
            return base.Channel.SetNewBillOpen(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.SetNewBillOpenResponse> SetNewBillOpenAsync(NorraLia.SetNewBillOpenRequest request) {
            return base.Channel.SetNewBillOpenAsync(request);
        }
        
        public NorraLia.SetNewBillOpenItemsResponse SetNewBillOpenItems(NorraLia.SetNewBillOpenItemsRequest request) {
            return base.Channel.SetNewBillOpenItems(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.SetNewBillOpenItemsResponse> SetNewBillOpenItemsAsync(NorraLia.SetNewBillOpenItemsRequest request) {
            return base.Channel.SetNewBillOpenItemsAsync(request);
        }
        
        public NorraLia.SetBillOpenItemResponse SetBillOpenItem(NorraLia.SetBillOpenItemRequest request) {
            return base.Channel.SetBillOpenItem(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.SetBillOpenItemResponse> SetBillOpenItemAsync(NorraLia.SetBillOpenItemRequest request) {
            return base.Channel.SetBillOpenItemAsync(request);
        }
        
        public NorraLia.DeleteBillOpenResponse DeleteBillOpen(NorraLia.DeleteBillOpenRequest request) {
            return base.Channel.DeleteBillOpen(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.DeleteBillOpenResponse> DeleteBillOpenAsync(NorraLia.DeleteBillOpenRequest request) {
            return base.Channel.DeleteBillOpenAsync(request);
        }
        
        public NorraLia.DeleteBillOpenItemResponse DeleteBillOpenItem(NorraLia.DeleteBillOpenItemRequest request) {
            return base.Channel.DeleteBillOpenItem(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.DeleteBillOpenItemResponse> DeleteBillOpenItemAsync(NorraLia.DeleteBillOpenItemRequest request) {
            return base.Channel.DeleteBillOpenItemAsync(request);
        }
        
        public NorraLia.SetBillOpenDiscountResponse SetBillOpenDiscount(NorraLia.SetBillOpenDiscountRequest request) {
            return base.Channel.SetBillOpenDiscount(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.SetBillOpenDiscountResponse> SetBillOpenDiscountAsync(NorraLia.SetBillOpenDiscountRequest request) {
            return base.Channel.SetBillOpenDiscountAsync(request);
        }
        
        public NorraLia.SetBillOpenItemDiscountResponse SetBillOpenItemDiscount(NorraLia.SetBillOpenItemDiscountRequest request) {
            return base.Channel.SetBillOpenItemDiscount(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.SetBillOpenItemDiscountResponse> SetBillOpenItemDiscountAsync(NorraLia.SetBillOpenItemDiscountRequest request) {
            return base.Channel.SetBillOpenItemDiscountAsync(request);
        }
        
        public NorraLia.SetBillOpenStateResponse SetBillOpenState(NorraLia.SetBillOpenStateRequest request) {
            return base.Channel.SetBillOpenState(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.SetBillOpenStateResponse> SetBillOpenStateAsync(NorraLia.SetBillOpenStateRequest request) {
            return base.Channel.SetBillOpenStateAsync(request);
        }
        
        public NorraLia.SetBillOpenItemsMergeResponse SetBillOpenItemsMerge(NorraLia.SetBillOpenItemsMergeRequest request) {
            return base.Channel.SetBillOpenItemsMerge(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.SetBillOpenItemsMergeResponse> SetBillOpenItemsMergeAsync(NorraLia.SetBillOpenItemsMergeRequest request) {
            return base.Channel.SetBillOpenItemsMergeAsync(request);
        }
        
        public NorraLia.SetBillOpenItemMoveResponse SetBillOpenItemMove(NorraLia.SetBillOpenItemMoveRequest request) {
            return base.Channel.SetBillOpenItemMove(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.SetBillOpenItemMoveResponse> SetBillOpenItemMoveAsync(NorraLia.SetBillOpenItemMoveRequest request) {
            return base.Channel.SetBillOpenItemMoveAsync(request);
        }
        
        public NorraLia.SetBillOpenComputeResponse SetBillOpenCompute(NorraLia.SetBillOpenComputeRequest request) {
            return base.Channel.SetBillOpenCompute(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.SetBillOpenComputeResponse> SetBillOpenComputeAsync(NorraLia.SetBillOpenComputeRequest request) {
            return base.Channel.SetBillOpenComputeAsync(request);
        }
        
        public NorraLia.SetBillOpenDoBankTerminalResponse SetBillOpenDoBankTerminal(NorraLia.SetBillOpenDoBankTerminalRequest request) {
            return base.Channel.SetBillOpenDoBankTerminal(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.SetBillOpenDoBankTerminalResponse> SetBillOpenDoBankTerminalAsync(NorraLia.SetBillOpenDoBankTerminalRequest request) {
            return base.Channel.SetBillOpenDoBankTerminalAsync(request);
        }
        
        public NorraLia.SetBillOpenPaymentResponse SetBillOpenPayment(NorraLia.SetBillOpenPaymentRequest request) {
            return base.Channel.SetBillOpenPayment(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.SetBillOpenPaymentResponse> SetBillOpenPaymentAsync(NorraLia.SetBillOpenPaymentRequest request) {
            return base.Channel.SetBillOpenPaymentAsync(request);
        }
        
        public NorraLia.PrintOrderResponse PrintOrder(NorraLia.PrintOrderRequest request) {
            return base.Channel.PrintOrder(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.PrintOrderResponse> PrintOrderAsync(NorraLia.PrintOrderRequest request) {
            return base.Channel.PrintOrderAsync(request);
        }
        
        public NorraLia.GetOrdersResponse GetOrders(NorraLia.GetOrdersRequest request) {
            return base.Channel.GetOrders(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.GetOrdersResponse> GetOrdersAsync(NorraLia.GetOrdersRequest request) {
            return base.Channel.GetOrdersAsync(request);
        }
        
        public NorraLia.SetOrderVisibleIndexResponse SetOrderVisibleIndex(NorraLia.SetOrderVisibleIndexRequest request) {
            return base.Channel.SetOrderVisibleIndex(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.SetOrderVisibleIndexResponse> SetOrderVisibleIndexAsync(NorraLia.SetOrderVisibleIndexRequest request) {
            return base.Channel.SetOrderVisibleIndexAsync(request);
        }
        
        public NorraLia.SetOrderItemDateTimeTakeOutResponse SetOrderItemDateTimeTakeOut(NorraLia.SetOrderItemDateTimeTakeOutRequest request) {
            return base.Channel.SetOrderItemDateTimeTakeOut(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.SetOrderItemDateTimeTakeOutResponse> SetOrderItemDateTimeTakeOutAsync(NorraLia.SetOrderItemDateTimeTakeOutRequest request) {
            return base.Channel.SetOrderItemDateTimeTakeOutAsync(request);
        }
        
        public NorraLia.SetOrderItemDateTimeDeliveryResponse SetOrderItemDateTimeDelivery(NorraLia.SetOrderItemDateTimeDeliveryRequest request) {
            return base.Channel.SetOrderItemDateTimeDelivery(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.SetOrderItemDateTimeDeliveryResponse> SetOrderItemDateTimeDeliveryAsync(NorraLia.SetOrderItemDateTimeDeliveryRequest request) {
            return base.Channel.SetOrderItemDateTimeDeliveryAsync(request);
        }
        
        public NorraLia.SetOrderItemExternalSystemDataResponse SetOrderItemExternalSystemData(NorraLia.SetOrderItemExternalSystemDataRequest request) {
            return base.Channel.SetOrderItemExternalSystemData(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.SetOrderItemExternalSystemDataResponse> SetOrderItemExternalSystemDataAsync(NorraLia.SetOrderItemExternalSystemDataRequest request) {
            return base.Channel.SetOrderItemExternalSystemDataAsync(request);
        }
        
        public NorraLia.GetStockCardsResponse GetStockCards(NorraLia.GetStockCardsRequest request) {
            return base.Channel.GetStockCards(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.GetStockCardsResponse> GetStockCardsAsync(NorraLia.GetStockCardsRequest request) {
            return base.Channel.GetStockCardsAsync(request);
        }
        
        public NorraLia.StockCards_Update_SpecificationsResponse StockCards_Update_Specifications(NorraLia.StockCards_Update_SpecificationsRequest request) {
            return base.Channel.StockCards_Update_Specifications(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.StockCards_Update_SpecificationsResponse> StockCards_Update_SpecificationsAsync(NorraLia.StockCards_Update_SpecificationsRequest request) {
            return base.Channel.StockCards_Update_SpecificationsAsync(request);
        }
        
        public NorraLia.CashRegister_Add_PrinterTextResponse CashRegister_Add_PrinterText(NorraLia.CashRegister_Add_PrinterTextRequest request) {
            return base.Channel.CashRegister_Add_PrinterText(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.CashRegister_Add_PrinterTextResponse> CashRegister_Add_PrinterTextAsync(NorraLia.CashRegister_Add_PrinterTextRequest request) {
            return base.Channel.CashRegister_Add_PrinterTextAsync(request);
        }
        
        public NorraLia.CashRegister_Delete_PrinterTextResponse CashRegister_Delete_PrinterText(NorraLia.CashRegister_Delete_PrinterTextRequest request) {
            return base.Channel.CashRegister_Delete_PrinterText(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.CashRegister_Delete_PrinterTextResponse> CashRegister_Delete_PrinterTextAsync(NorraLia.CashRegister_Delete_PrinterTextRequest request) {
            return base.Channel.CashRegister_Delete_PrinterTextAsync(request);
        }
        
        public NorraLia.GetStockCardDetailResponse GetStockCardDetail(NorraLia.GetStockCardDetailRequest request) {
            return base.Channel.GetStockCardDetail(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.GetStockCardDetailResponse> GetStockCardDetailAsync(NorraLia.GetStockCardDetailRequest request) {
            return base.Channel.GetStockCardDetailAsync(request);
        }
        
        public NorraLia.GetStockCardsLastUpdateResponse GetStockCardsLastUpdate(NorraLia.GetStockCardsLastUpdateRequest request) {
            return base.Channel.GetStockCardsLastUpdate(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.GetStockCardsLastUpdateResponse> GetStockCardsLastUpdateAsync(NorraLia.GetStockCardsLastUpdateRequest request) {
            return base.Channel.GetStockCardsLastUpdateAsync(request);
        }
        
        public NorraLia.GetLanguagesResponse GetLanguages(NorraLia.GetLanguagesRequest request) {
            return base.Channel.GetLanguages(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.GetLanguagesResponse> GetLanguagesAsync(NorraLia.GetLanguagesRequest request) {
            return base.Channel.GetLanguagesAsync(request);
        }
        
        public NorraLia.GetMenuCategoriesResponse GetMenuCategories(NorraLia.GetMenuCategoriesRequest request) {
            return base.Channel.GetMenuCategories(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.GetMenuCategoriesResponse> GetMenuCategoriesAsync(NorraLia.GetMenuCategoriesRequest request) {
            return base.Channel.GetMenuCategoriesAsync(request);
        }
        
        public NorraLia.GetOrderPrinterTextsResponse GetOrderPrinterTexts(NorraLia.GetOrderPrinterTextsRequest request) {
            return base.Channel.GetOrderPrinterTexts(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.GetOrderPrinterTextsResponse> GetOrderPrinterTextsAsync(NorraLia.GetOrderPrinterTextsRequest request) {
            return base.Channel.GetOrderPrinterTextsAsync(request);
        }
        
        public NorraLia.GetPaymentTypesResponse GetPaymentTypes(NorraLia.GetPaymentTypesRequest request) {
            return base.Channel.GetPaymentTypes(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.GetPaymentTypesResponse> GetPaymentTypesAsync(NorraLia.GetPaymentTypesRequest request) {
            return base.Channel.GetPaymentTypesAsync(request);
        }
        
        public NorraLia.GetDeliveryShippingRatesResponse GetDeliveryShippingRates(NorraLia.GetDeliveryShippingRatesRequest request) {
            return base.Channel.GetDeliveryShippingRates(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.GetDeliveryShippingRatesResponse> GetDeliveryShippingRatesAsync(NorraLia.GetDeliveryShippingRatesRequest request) {
            return base.Channel.GetDeliveryShippingRatesAsync(request);
        }
        
        public NorraLia.GetDeliveryTimeResponse GetDeliveryTime(NorraLia.GetDeliveryTimeRequest request) {
            return base.Channel.GetDeliveryTime(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.GetDeliveryTimeResponse> GetDeliveryTimeAsync(NorraLia.GetDeliveryTimeRequest request) {
            return base.Channel.GetDeliveryTimeAsync(request);
        }
        
        public NorraLia.GetFoodMenuInfoResponse GetFoodMenuInfo(NorraLia.GetFoodMenuInfoRequest request) {
            return base.Channel.GetFoodMenuInfo(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.GetFoodMenuInfoResponse> GetFoodMenuInfoAsync(NorraLia.GetFoodMenuInfoRequest request) {
            return base.Channel.GetFoodMenuInfoAsync(request);
        }
        
        public NorraLia.GetHotelAccountsResponse GetHotelAccounts(NorraLia.GetHotelAccountsRequest request) {
            return base.Channel.GetHotelAccounts(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.GetHotelAccountsResponse> GetHotelAccountsAsync(NorraLia.GetHotelAccountsRequest request) {
            return base.Channel.GetHotelAccountsAsync(request);
        }
        
        public NorraLia.GetCashRegisterWebResponse GetCashRegisterWeb(NorraLia.GetCashRegisterWebRequest request) {
            return base.Channel.GetCashRegisterWeb(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.GetCashRegisterWebResponse> GetCashRegisterWebAsync(NorraLia.GetCashRegisterWebRequest request) {
            return base.Channel.GetCashRegisterWebAsync(request);
        }
        
        public NorraLia.GetCashRegisterWebResourceFileResponse GetCashRegisterWebResourceFile(NorraLia.GetCashRegisterWebResourceFileRequest request) {
            return base.Channel.GetCashRegisterWebResourceFile(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.GetCashRegisterWebResourceFileResponse> GetCashRegisterWebResourceFileAsync(NorraLia.GetCashRegisterWebResourceFileRequest request) {
            return base.Channel.GetCashRegisterWebResourceFileAsync(request);
        }
        
        public NorraLia.GetCashRegisterWebTemplateFileResponse GetCashRegisterWebTemplateFile(NorraLia.GetCashRegisterWebTemplateFileRequest request) {
            return base.Channel.GetCashRegisterWebTemplateFile(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.GetCashRegisterWebTemplateFileResponse> GetCashRegisterWebTemplateFileAsync(NorraLia.GetCashRegisterWebTemplateFileRequest request) {
            return base.Channel.GetCashRegisterWebTemplateFileAsync(request);
        }
        
        public NorraLia.ShowKitchenDisplayResponse ShowKitchenDisplay(NorraLia.ShowKitchenDisplayRequest request) {
            return base.Channel.ShowKitchenDisplay(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.ShowKitchenDisplayResponse> ShowKitchenDisplayAsync(NorraLia.ShowKitchenDisplayRequest request) {
            return base.Channel.ShowKitchenDisplayAsync(request);
        }
        
        public NorraLia.GetLoginSaltResponse GetLoginSalt(NorraLia.GetLoginSaltRequest request) {
            return base.Channel.GetLoginSalt(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.GetLoginSaltResponse> GetLoginSaltAsync(NorraLia.GetLoginSaltRequest request) {
            return base.Channel.GetLoginSaltAsync(request);
        }
        
        public NorraLia.LoginUserResponse LoginUser(NorraLia.LoginUserRequest request) {
            return base.Channel.LoginUser(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.LoginUserResponse> LoginUserAsync(NorraLia.LoginUserRequest request) {
            return base.Channel.LoginUserAsync(request);
        }
        
        public NorraLia.LoginUserExResponse LoginUserEx(NorraLia.LoginUserExRequest request) {
            return base.Channel.LoginUserEx(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.LoginUserExResponse> LoginUserExAsync(NorraLia.LoginUserExRequest request) {
            return base.Channel.LoginUserExAsync(request);
        }
        
        public NorraLia.IsLoginResponse IsLogin(NorraLia.IsLoginRequest request) {
            return base.Channel.IsLogin(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.IsLoginResponse> IsLoginAsync(NorraLia.IsLoginRequest request) {
            return base.Channel.IsLoginAsync(request);
        }
        
        public NorraLia.GetUsersLoggedOnWebServiceResponse GetUsersLoggedOnWebService(NorraLia.GetUsersLoggedOnWebServiceRequest request) {
            return base.Channel.GetUsersLoggedOnWebService(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.GetUsersLoggedOnWebServiceResponse> GetUsersLoggedOnWebServiceAsync(NorraLia.GetUsersLoggedOnWebServiceRequest request) {
            return base.Channel.GetUsersLoggedOnWebServiceAsync(request);
        }
        
        public NorraLia.LogoutResponse Logout(NorraLia.LogoutRequest request) {
            return base.Channel.Logout(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.LogoutResponse> LogoutAsync(NorraLia.LogoutRequest request) {
            return base.Channel.LogoutAsync(request);
        }
        
        public NorraLia.GetUsersResponse GetUsers(NorraLia.GetUsersRequest request) {
            return base.Channel.GetUsers(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.GetUsersResponse> GetUsersAsync(NorraLia.GetUsersRequest request) {
            return base.Channel.GetUsersAsync(request);
        }
        
        public NorraLia.UploadApplicationLogResponse UploadApplicationLog(NorraLia.UploadApplicationLogRequest request) {
            return base.Channel.UploadApplicationLog(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.UploadApplicationLogResponse> UploadApplicationLogAsync(NorraLia.UploadApplicationLogRequest request) {
            return base.Channel.UploadApplicationLogAsync(request);
        }
        
        public NorraLia.GetLicenceResponse GetLicence(NorraLia.GetLicenceRequest request) {
            return base.Channel.GetLicence(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.GetLicenceResponse> GetLicenceAsync(NorraLia.GetLicenceRequest request) {
            return base.Channel.GetLicenceAsync(request);
        }
        
        public NorraLia.GetLicencesResponse GetLicences(NorraLia.GetLicencesRequest request) {
            return base.Channel.GetLicences(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.GetLicencesResponse> GetLicencesAsync(NorraLia.GetLicencesRequest request) {
            return base.Channel.GetLicencesAsync(request);
        }
        
        public NorraLia.SetLicenceResponse SetLicence(NorraLia.SetLicenceRequest request) {
            return base.Channel.SetLicence(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.SetLicenceResponse> SetLicenceAsync(NorraLia.SetLicenceRequest request) {
            return base.Channel.SetLicenceAsync(request);
        }
        
        public NorraLia.DeleteLicenceResponse DeleteLicence(NorraLia.DeleteLicenceRequest request) {
            return base.Channel.DeleteLicence(request);
        }
        
        public System.Threading.Tasks.Task<NorraLia.DeleteLicenceResponse> DeleteLicenceAsync(NorraLia.DeleteLicenceRequest request) {
            return base.Channel.DeleteLicenceAsync(request);
        }
        
        public System.ServiceModel.Channels.Message Ping_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.Ping_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> Ping_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.Ping_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message GetVersion_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetVersion_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetVersion_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetVersion_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message GetDateTime_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetDateTime_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetDateTime_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetDateTime_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message GetCompanyInfo_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetCompanyInfo_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetCompanyInfo_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetCompanyInfo_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message GetCompanySettings_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetCompanySettings_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetCompanySettings_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetCompanySettings_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message GetBillOpen_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetBillOpen_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetBillOpen_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetBillOpen_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message GetBillsOpen_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetBillsOpen_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetBillsOpen_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetBillsOpen_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message GetBillsOpenDefinition_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetBillsOpenDefinition_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetBillsOpenDefinition_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetBillsOpenDefinition_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message SetNewBillOpen_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.SetNewBillOpen_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> SetNewBillOpen_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.SetNewBillOpen_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message SetNewBillOpenItems_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.SetNewBillOpenItems_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> SetNewBillOpenItems_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.SetNewBillOpenItems_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message SetBillOpenItem_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.SetBillOpenItem_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> SetBillOpenItem_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.SetBillOpenItem_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message DeleteBillOpen_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.DeleteBillOpen_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> DeleteBillOpen_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.DeleteBillOpen_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message DeleteBillOpenItem_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.DeleteBillOpenItem_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> DeleteBillOpenItem_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.DeleteBillOpenItem_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message SetBillOpenDiscount_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.SetBillOpenDiscount_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> SetBillOpenDiscount_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.SetBillOpenDiscount_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message SetBillOpenItemDiscount_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.SetBillOpenItemDiscount_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> SetBillOpenItemDiscount_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.SetBillOpenItemDiscount_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message SetBillOpenState_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.SetBillOpenState_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> SetBillOpenState_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.SetBillOpenState_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message SetBillOpenItemsMerge_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.SetBillOpenItemsMerge_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> SetBillOpenItemsMerge_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.SetBillOpenItemsMerge_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message SetBillOpenItemMove_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.SetBillOpenItemMove_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> SetBillOpenItemMove_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.SetBillOpenItemMove_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message SetBillOpenCompute_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.SetBillOpenCompute_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> SetBillOpenCompute_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.SetBillOpenCompute_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message SetBillOpenDoBankTerminal_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.SetBillOpenDoBankTerminal_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> SetBillOpenDoBankTerminal_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.SetBillOpenDoBankTerminal_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message SetBillOpenPayment_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.SetBillOpenPayment_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> SetBillOpenPayment_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.SetBillOpenPayment_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message PrintOrder_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.PrintOrder_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> PrintOrder_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.PrintOrder_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message GetOrders_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetOrders_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetOrders_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetOrders_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message SetOrderVisibleIndex_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.SetOrderVisibleIndex_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> SetOrderVisibleIndex_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.SetOrderVisibleIndex_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message SetOrderItemDateTimeTakeOut_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.SetOrderItemDateTimeTakeOut_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> SetOrderItemDateTimeTakeOut_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.SetOrderItemDateTimeTakeOut_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message SetOrderItemDateTimeDelivery_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.SetOrderItemDateTimeDelivery_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> SetOrderItemDateTimeDelivery_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.SetOrderItemDateTimeDelivery_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message SetOrderItemExternalSystemData_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.SetOrderItemExternalSystemData_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> SetOrderItemExternalSystemData_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.SetOrderItemExternalSystemData_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message GetStockCards_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetStockCards_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetStockCards_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetStockCards_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message StockCards_Update_Specifications_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.StockCards_Update_Specifications_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> StockCards_Update_Specifications_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.StockCards_Update_Specifications_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message CashRegister_Add_PrinterText_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.CashRegister_Add_PrinterText_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> CashRegister_Add_PrinterText_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.CashRegister_Add_PrinterText_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message CashRegister_Delete_PrinterText_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.CashRegister_Delete_PrinterText_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> CashRegister_Delete_PrinterText_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.CashRegister_Delete_PrinterText_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message GetStockCardDetail_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetStockCardDetail_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetStockCardDetail_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetStockCardDetail_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message GetStockCardsLastUpdate_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetStockCardsLastUpdate_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetStockCardsLastUpdate_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetStockCardsLastUpdate_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message GetLanguages_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetLanguages_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetLanguages_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetLanguages_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message GetMenuCategories_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetMenuCategories_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetMenuCategories_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetMenuCategories_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message GetOrderPrinterTexts_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetOrderPrinterTexts_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetOrderPrinterTexts_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetOrderPrinterTexts_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message GetPaymentTypes_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetPaymentTypes_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetPaymentTypes_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetPaymentTypes_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message GetDeliveryShippingRates_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetDeliveryShippingRates_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetDeliveryShippingRates_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetDeliveryShippingRates_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message GetDeliveryTime_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetDeliveryTime_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetDeliveryTime_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetDeliveryTime_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message GetFoodMenuInfo_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetFoodMenuInfo_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetFoodMenuInfo_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetFoodMenuInfo_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message GetHotelAccounts_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetHotelAccounts_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetHotelAccounts_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetHotelAccounts_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message GetCashRegisterWeb_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetCashRegisterWeb_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetCashRegisterWeb_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetCashRegisterWeb_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message GetCashRegisterWebTemplateFile_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetCashRegisterWebTemplateFile_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetCashRegisterWebTemplateFile_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetCashRegisterWebTemplateFile_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message ShowKitchenDisplay_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.ShowKitchenDisplay_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> ShowKitchenDisplay_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.ShowKitchenDisplay_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message GetLoginSalt_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetLoginSalt_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetLoginSalt_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetLoginSalt_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message LoginUser_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.LoginUser_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> LoginUser_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.LoginUser_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message LoginUserEx_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.LoginUserEx_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> LoginUserEx_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.LoginUserEx_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message IsLogin_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.IsLogin_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> IsLogin_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.IsLogin_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message GetUsersLoggedOnWebService_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetUsersLoggedOnWebService_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetUsersLoggedOnWebService_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetUsersLoggedOnWebService_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message Logout_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.Logout_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> Logout_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.Logout_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message GetUsers_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetUsers_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetUsers_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetUsers_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message UploadApplicationLog_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.UploadApplicationLog_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> UploadApplicationLog_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.UploadApplicationLog_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message GetLicence_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetLicence_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetLicence_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetLicence_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message GetLicences_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetLicences_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> GetLicences_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.GetLicences_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message SetLicence_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.SetLicence_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> SetLicence_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.SetLicence_preflight_Async(request);
        }
        
        public System.ServiceModel.Channels.Message DeleteLicence_preflight_(System.ServiceModel.Channels.Message request) {
            return base.Channel.DeleteLicence_preflight_(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> DeleteLicence_preflight_Async(System.ServiceModel.Channels.Message request) {
            return base.Channel.DeleteLicence_preflight_Async(request);
        }
        
        public virtual System.Threading.Tasks.Task OpenAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndOpen));
        }
        
        public virtual System.Threading.Tasks.Task CloseAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginClose(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndClose));
        }
        
        public enum EndpointConfiguration {
            
            BasicHttpBinding_IOBERONCashRegisterService,
        }
        
        private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.BasicHttpBinding_IOBERONCashRegisterService)) {
                System.ServiceModel.BasicHttpBinding result = new System.ServiceModel.BasicHttpBinding();
                result.MaxBufferSize = int.MaxValue;
                result.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
                result.MaxReceivedMessageSize = 2147483647;
                result.AllowCookies = true;
                return result;
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        private static System.ServiceModel.EndpointAddress GetEndpointAddress(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.BasicHttpBinding_IOBERONCashRegisterService)) {
                return new System.ServiceModel.EndpointAddress("http://192.168.16.236:21001/data");
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        private static System.ServiceModel.Channels.Binding GetDefaultBinding() {
            return OBERONCashRegisterServiceClient.GetBindingForEndpoint(EndpointConfiguration.BasicHttpBinding_IOBERONCashRegisterService);
        }
        
        private static System.ServiceModel.EndpointAddress GetDefaultEndpointAddress() {
            return OBERONCashRegisterServiceClient.GetEndpointAddress(EndpointConfiguration.BasicHttpBinding_IOBERONCashRegisterService);
        }
    }
}
