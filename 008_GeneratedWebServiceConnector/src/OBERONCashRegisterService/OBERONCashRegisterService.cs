namespace OBERONCashRegisterService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class OBERONCashRegisterServiceClient : System.ServiceModel.ClientBase<IOBERONCashRegisterService>, IOBERONCashRegisterService {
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
        
        public byte[] Ping() {
            return base.Channel.Ping();
        }
        
        public VersionInfo GetVersion() {
            return base.Channel.GetVersion();
        }
        
        public ResultValueOfstring GetLoginSalt(string username) {
            return base.Channel.GetLoginSalt(username);
        }
        
        public ResultValueOfstring LoginUserEx(LoginDataParameters loginData) {
            return base.Channel.LoginUserEx(loginData);
        }
        
        public ResultValueOfCompanyInfoVItBpPfV GetCompanyInfo() {
            return base.Channel.GetCompanyInfo();
        }
        
        public ResultValueOfCompanySettingsVItBpPfV GetCompanySettings() {
            return base.Channel.GetCompanySettings();
        }
        
        public ResultValueOfstring StockCards_Update_Specifications(StockCards_Update_SpecificationsArg StockCards_Update_SpecificationsArg) {
            return base.Channel.StockCards_Update_Specifications(StockCards_Update_SpecificationsArg);
        }
        
        public ResultValueOfstring CashRegister_Add_PrinterText(CashRegister_Add_PrinterTextArg CashRegister_Add_PrinterTextArg) {
            return base.Channel.CashRegister_Add_PrinterText(CashRegister_Add_PrinterTextArg);
        }
        
        public ResultValueOfstring CashRegister_Delete_PrinterText(CashRegister_Delete_PrinterTextArg CashRegister_Delete_PrinterTextArg) {
            return base.Channel.CashRegister_Delete_PrinterText(CashRegister_Delete_PrinterTextArg);
        }
        
        public ResultValueOfArrayOfBillOpenDefinitionVItBpPfV GetBillsOpenDefinition() {
            return base.Channel.GetBillsOpenDefinition();
        }
        
        public ResultValueOfArrayOfBillOpenVItBpPfV GetBillsOpen(bool GetItems) {
            return base.Channel.GetBillsOpen(GetItems);
        }
        
        public ResultValueOfBillOpenVItBpPfV GetBillOpen(long IDNumBillOpen) {
            return base.Channel.GetBillOpen(IDNumBillOpen);
        }
        
        public ResultValueOflong SetNewBillOpen(BillOpen BillOpen, bool PrintOrder) {
            return base.Channel.SetNewBillOpen(BillOpen, PrintOrder);
        }
        
        public ResultValueOfArrayOflonguHEDJ7Dj SetNewBillOpenItems(long IDNumBillOpen, BillOpenItem[] BillOpenItems, bool PrintOrder) {
            return base.Channel.SetNewBillOpenItems(IDNumBillOpen, BillOpenItems, PrintOrder);
        }
        
        public ResultValueOfstring SetBillOpenItem(long IDNumBillOpen, long IDNumBillOpenItem, BillOpenItem BillOpenItem) {
            return base.Channel.SetBillOpenItem(IDNumBillOpen, IDNumBillOpenItem, BillOpenItem);
        }
        
        public ResultValueOfstring DeleteBillOpen(long IDNumBillOpen) {
            return base.Channel.DeleteBillOpen(IDNumBillOpen);
        }
        
        public ResultValueOfstring DeleteBillOpenItem(long IDNumBillOpen, long IDNumBillOpenItem) {
            return base.Channel.DeleteBillOpenItem(IDNumBillOpen, IDNumBillOpenItem);
        }
        
        public ResultValueOfArrayOfLanguageVItBpPfV GetLanguages() {
            return base.Channel.GetLanguages();
        }
        
        public ResultValueOfArrayOfMenuCategoryVItBpPfV GetMenuCategories(bool GetImages) {
            return base.Channel.GetMenuCategories(GetImages);
        }
        
        public ResultValueOfArrayOfStockCardVItBpPfV GetStockCards(bool GetSmallImages) {
            return base.Channel.GetStockCards(GetSmallImages);
        }
        
        public ResultValueOfstring GetStockCardsLastUpdate(string StockName) {
            return base.Channel.GetStockCardsLastUpdate(StockName);
        }
        
        public ResultValueOfStockCardDetailVItBpPfV GetStockCardDetail(GetStockCardDetailArg Arg) {
            return base.Channel.GetStockCardDetail(Arg);
        }
        
        public ResultValueOfstring PrintOrder(long IDNumBillOpen) {
            return base.Channel.PrintOrder(IDNumBillOpen);
        }
        
        public ResultValueOfstring SetBillOpenItemsMerge(long IDNumBillOpen) {
            return base.Channel.SetBillOpenItemsMerge(IDNumBillOpen);
        }
        
        public ResultValueOfstring SetBillOpenItemMove(long IDNumBillOpenSource, long IDNumBillOpenItemSource, long IDNumBillOpenDestination, decimal Amount) {
            return base.Channel.SetBillOpenItemMove(IDNumBillOpenSource, IDNumBillOpenItemSource, IDNumBillOpenDestination, Amount);
        }
        
        public ResultValueOfArrayOfOrderPrinterTextVItBpPfV GetOrderPrinterTexts() {
            return base.Channel.GetOrderPrinterTexts();
        }
        
        public ResultValueOfArrayOfPaymentTypeVItBpPfV GetPaymentTypes() {
            return base.Channel.GetPaymentTypes();
        }
        
        public ResultValueOfArrayOfDeliveryShippingRateVItBpPfV GetDeliveryShippingRates() {
            return base.Channel.GetDeliveryShippingRates();
        }
        
        public ResultValueOfint GetDeliveryTime(GetDeliveryTimeArg GetDeliveryTimeArg) {
            return base.Channel.GetDeliveryTime(GetDeliveryTimeArg);
        }
        
        public ResultValueOfstring SetBillOpenCompute(BillComputeArg BillComputeArg) {
            return base.Channel.SetBillOpenCompute(BillComputeArg);
        }
        
        public ResultValueOfstring SetBillOpenDiscount(long IDNumBillOpen, decimal DiscountPercento) {
            return base.Channel.SetBillOpenDiscount(IDNumBillOpen, DiscountPercento);
        }
        
        public ResultValueOfstring SetBillOpenItemDiscount(long IDNumBillOpen, long IDNumBillOpenItem, decimal DiscountPercento) {
            return base.Channel.SetBillOpenItemDiscount(IDNumBillOpen, IDNumBillOpenItem, DiscountPercento);
        }
        
        public ResultValueOfstring SetBillOpenDoBankTerminal(BillOpenDoBankTerminalArg BillOpenDoBankTerminalArg) {
            return base.Channel.SetBillOpenDoBankTerminal(BillOpenDoBankTerminalArg);
        }
        
        public ResultValueOfstring SetBillOpenPayment(BillOpenPaymentArg BillOpenPaymentArg) {
            return base.Channel.SetBillOpenPayment(BillOpenPaymentArg);
        }
        
        public ResultValueOfstring SetBillOpenState(BillOpenStateArg BillOpenStateArg) {
            return base.Channel.SetBillOpenState(BillOpenStateArg);
        }
        
        public GetHotelAccountsResponse GetHotelAccounts(GetHotelAccountsRequest GetHotelAccountsArg) {
            return base.Channel.GetHotelAccounts(GetHotelAccountsArg);
        }
        
        public ResultValueOfFoodMenuInfoVItBpPfV GetFoodMenuInfo(string u_FoodMenuName) {
            return base.Channel.GetFoodMenuInfo(u_FoodMenuName);
        }
        
        public ResultValueOfstring UploadApplicationLog(System.IO.Stream logFileData) {
            return base.Channel.UploadApplicationLog(logFileData);
        }
        
        public virtual System.Threading.Tasks.Task OpenAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndOpen));
        }
        
        public virtual System.Threading.Tasks.Task CloseAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginClose(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndClose));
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
                return new System.ServiceModel.EndpointAddress("http://192.168.16.7:21011/data");
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        private static System.ServiceModel.Channels.Binding GetDefaultBinding() {
            return OBERONCashRegisterServiceClient.GetBindingForEndpoint(EndpointConfiguration.BasicHttpBinding_IOBERONCashRegisterService);
        }
        
        private static System.ServiceModel.EndpointAddress GetDefaultEndpointAddress() {
            return OBERONCashRegisterServiceClient.GetEndpointAddress(EndpointConfiguration.BasicHttpBinding_IOBERONCashRegisterService);
        }
        
        public enum EndpointConfiguration {
            
            BasicHttpBinding_IOBERONCashRegisterService,
        }
        
        private class OBERONServiceClientChannel : System.ServiceModel.ClientBase<IOBERONCashRegisterService>.ChannelBase<IOBERONCashRegisterService>, IOBERONCashRegisterService {
            public OBERONServiceClientChannel(OBERONCashRegisterServiceClient client) : 
                    base(client) {
            }
            private object Invoke(object[] args, [System.Runtime.CompilerServices.CallerMemberName] string methodName = null) {
                return EndInvoke(methodName, args, BeginInvoke(methodName, args, null, null));
            }
            
            public byte[] Ping() {
                return (byte[])(this.Invoke(new object[0]));
            }
            
            public ResultValueOfstring GetLoginSalt(string username) {
                return (ResultValueOfstring)(this.Invoke(new object[] {
                            username}));
            }
            
            public VersionInfo GetVersion() {
                return (VersionInfo)(this.Invoke(new object[0]));
            }
            
            public ResultValueOfstring LoginUserEx(LoginDataParameters loginData) {
                return (ResultValueOfstring)(this.Invoke(new object[] {
                            loginData}));
            }
            
            public ResultValueOfCompanyInfoVItBpPfV GetCompanyInfo() {
                return (ResultValueOfCompanyInfoVItBpPfV)(this.Invoke(new object[0]));
            }
            
            public ResultValueOfCompanySettingsVItBpPfV GetCompanySettings() {
                return (ResultValueOfCompanySettingsVItBpPfV)(this.Invoke(new object[0]));
            }
            
            public ResultValueOfArrayOfBillOpenDefinitionVItBpPfV GetBillsOpenDefinition() {
                return (ResultValueOfArrayOfBillOpenDefinitionVItBpPfV)(this.Invoke(new object[0]));
            }
            
            public ResultValueOfArrayOfBillOpenVItBpPfV GetBillsOpen(bool GetItems) {
                return (ResultValueOfArrayOfBillOpenVItBpPfV)(this.Invoke(new object[] {
                            GetItems}));
            }
            
            public ResultValueOfBillOpenVItBpPfV GetBillOpen(long IDNumBillOpen) {
                return (ResultValueOfBillOpenVItBpPfV)(this.Invoke(new object[] {
                            IDNumBillOpen}));
            }
            
            public ResultValueOflong SetNewBillOpen(BillOpen BillOpen, bool PrintOrder) {
                return (ResultValueOflong)(this.Invoke(new object[] {
                            BillOpen,
                            PrintOrder}));
            }
            
            public ResultValueOfArrayOflonguHEDJ7Dj SetNewBillOpenItems(long IDNumBillOpen, BillOpenItem[] BillOpenItems, bool PrintOrder) {
                return (ResultValueOfArrayOflonguHEDJ7Dj)(this.Invoke(new object[] {
                            IDNumBillOpen,
                            BillOpenItems,
                            PrintOrder}));
            }
            
            public ResultValueOfstring SetBillOpenItem(long IDNumBillOpen, long IDNumBillOpenItem, BillOpenItem BillOpenItem) {
                return (ResultValueOfstring)(this.Invoke(new object[] {
                            IDNumBillOpen,
                            IDNumBillOpenItem,
                            BillOpenItem}));
            }
            
            public ResultValueOfstring StockCards_Update_Specifications(StockCards_Update_SpecificationsArg StockCards_Update_SpecificationsArg) {
                return (ResultValueOfstring)(this.Invoke(new object[] {
                            StockCards_Update_SpecificationsArg}));
            }
            
            public ResultValueOfstring CashRegister_Add_PrinterText(CashRegister_Add_PrinterTextArg CashRegister_Add_PrinterTextArg) {
                return (ResultValueOfstring)(this.Invoke(new object[] {
                            CashRegister_Add_PrinterTextArg}));
            }
            
            public ResultValueOfstring CashRegister_Delete_PrinterText(CashRegister_Delete_PrinterTextArg CashRegister_Delete_PrinterTextArg) {
                return (ResultValueOfstring)(this.Invoke(new object[] {
                            CashRegister_Delete_PrinterTextArg}));
            }
            
            public ResultValueOfstring DeleteBillOpen(long IDNumBillOpen) {
                return (ResultValueOfstring)(this.Invoke(new object[] {
                            IDNumBillOpen}));
            }
            
            public ResultValueOfstring DeleteBillOpenItem(long IDNumBillOpen, long IDNumBillOpenItem) {
                return (ResultValueOfstring)(this.Invoke(new object[] {
                            IDNumBillOpen,
                            IDNumBillOpenItem}));
            }
            
            public ResultValueOfArrayOfLanguageVItBpPfV GetLanguages() {
                return (ResultValueOfArrayOfLanguageVItBpPfV)(this.Invoke(new object[0]));
            }
            
            public ResultValueOfArrayOfMenuCategoryVItBpPfV GetMenuCategories(bool GetImages) {
                return (ResultValueOfArrayOfMenuCategoryVItBpPfV)(this.Invoke(new object[] {
                            GetImages}));
            }
            
            public ResultValueOfArrayOfStockCardVItBpPfV GetStockCards(bool GetSmallImages) {
                return (ResultValueOfArrayOfStockCardVItBpPfV)(this.Invoke(new object[] {
                            GetSmallImages}));
            }
            
            public ResultValueOfstring GetStockCardsLastUpdate(string StockName) {
                return (ResultValueOfstring)(this.Invoke(new object[] {
                            StockName}));
            }
            
            public ResultValueOfStockCardDetailVItBpPfV GetStockCardDetail(GetStockCardDetailArg Arg) {
                return (ResultValueOfStockCardDetailVItBpPfV)(this.Invoke(new object[] {
                            Arg}));
            }
            
            public ResultValueOfstring PrintOrder(long IDNumBillOpen) {
                return (ResultValueOfstring)(this.Invoke(new object[] {
                            IDNumBillOpen}));
            }
            
            public ResultValueOfstring SetBillOpenItemsMerge(long IDNumBillOpen) {
                return (ResultValueOfstring)(this.Invoke(new object[] {
                            IDNumBillOpen}));
            }
            
            public ResultValueOfstring SetBillOpenItemMove(long IDNumBillOpenSource, long IDNumBillOpenItemSource, long IDNumBillOpenDestination, decimal Amount) {
                return (ResultValueOfstring)(this.Invoke(new object[] {
                            IDNumBillOpenSource,
                            IDNumBillOpenItemSource,
                            IDNumBillOpenDestination,
                            Amount}));
            }
            
            public ResultValueOfArrayOfOrderPrinterTextVItBpPfV GetOrderPrinterTexts() {
                return (ResultValueOfArrayOfOrderPrinterTextVItBpPfV)(this.Invoke(new object[0]));
            }
            
            public ResultValueOfArrayOfPaymentTypeVItBpPfV GetPaymentTypes() {
                return (ResultValueOfArrayOfPaymentTypeVItBpPfV)(this.Invoke(new object[0]));
            }
            
            public ResultValueOfArrayOfDeliveryShippingRateVItBpPfV GetDeliveryShippingRates() {
                return (ResultValueOfArrayOfDeliveryShippingRateVItBpPfV)(this.Invoke(new object[0]));
            }
            
            public ResultValueOfint GetDeliveryTime(GetDeliveryTimeArg GetDeliveryTimeArg) {
                return (ResultValueOfint)(this.Invoke(new object[] {
                            GetDeliveryTimeArg}));
            }
            
            public ResultValueOfstring SetBillOpenCompute(BillComputeArg BillComputeArg) {
                return (ResultValueOfstring)(this.Invoke(new object[] {
                            BillComputeArg}));
            }
            
            public ResultValueOfstring SetBillOpenDiscount(long IDNumBillOpen, decimal DiscountPercento) {
                return (ResultValueOfstring)(this.Invoke(new object[] {
                            IDNumBillOpen,
                            DiscountPercento}));
            }
            
            public ResultValueOfstring SetBillOpenItemDiscount(long IDNumBillOpen, long IDNumBillOpenItem, decimal DiscountPercento) {
                return (ResultValueOfstring)(this.Invoke(new object[] {
                            IDNumBillOpen,
                            IDNumBillOpenItem,
                            DiscountPercento}));
            }
            
            public ResultValueOfstring SetBillOpenDoBankTerminal(BillOpenDoBankTerminalArg BillOpenDoBankTerminalArg) {
                return (ResultValueOfstring)(this.Invoke(new object[] {
                            BillOpenDoBankTerminalArg}));
            }
            
            public ResultValueOfstring SetBillOpenPayment(BillOpenPaymentArg BillOpenPaymentArg) {
                return (ResultValueOfstring)(this.Invoke(new object[] {
                            BillOpenPaymentArg}));
            }
            
            public ResultValueOfstring SetBillOpenState(BillOpenStateArg BillOpenStateArg) {
                return (ResultValueOfstring)(this.Invoke(new object[] {
                            BillOpenStateArg}));
            }
            
            public GetHotelAccountsResponse GetHotelAccounts(GetHotelAccountsRequest GetHotelAccountsArg) {
                return (GetHotelAccountsResponse)(this.Invoke(new object[] {
                            GetHotelAccountsArg}));
            }
            
            public ResultValueOfFoodMenuInfoVItBpPfV GetFoodMenuInfo(string u_FoodMenuName) {
                return (ResultValueOfFoodMenuInfoVItBpPfV)(this.Invoke(new object[] {
                            u_FoodMenuName}));
            }
            
            public ResultValueOfstring UploadApplicationLog(System.IO.Stream logFileData) {
                return (ResultValueOfstring)(this.Invoke(new object[] {
                            logFileData}));
            }
        }
    }
}
namespace OBERONCashRegisterService {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CashRegisterOBERON_Settings.enm_CashRegisterCustomerTips", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Devices.FiscalModule")]
    public enum CashRegisterOBERON_Settingsenm_CashRegisterCustomerTips {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Rounding50Cents = 2,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Rounding1Eur = 5,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TipsLow = 10,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TipsMedium = 15,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TipsLarge = 20,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TipsVIP = 25,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FiscalBillPaymentTypes.enm_BillRegisterType", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Devices.FiscalModule")]
    public enum FiscalBillPaymentTypesenm_BillRegisterType {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FiscalBill_Cash = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FiscalBill_Stationery = 4,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FiscalBill_CreditCard = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FiscalBill_NonCash = 5,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        No_FiscalBill = 2,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HotelAccount = 3,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AppConfiguration_User.cls_WebServicesOBERONCashRegister.enm_CashRegisterWebServic" +
        "eMode", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.ApplicationEnvironment.AppConfigurationOb" +
        "jects")]
    [System.Flags()]
    public enum AppConfiguration_Usercls_WebServicesOBERONCashRegisterenm_CashRegisterWebServiceMode {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MobileWaiter = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Menu_ReadOnly = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Menu_WithOrders = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Menu_FoodDelivery = 32,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CashRegisterOBERON_Settings.enm_eMenu_FoodDelivery_VerificationMode", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Devices.FiscalModule")]
    public enum CashRegisterOBERON_Settingsenm_eMenu_FoodDelivery_VerificationMode : byte {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VerifyFirst = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VerifyAlways = 2,
    }
}
