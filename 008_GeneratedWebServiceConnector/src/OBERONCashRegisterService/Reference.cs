namespace OBERONCashRegisterService {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VersionInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class VersionInfo {
        
        private string InterfaceDateChangeField;
        
        private string InterfaceVersionField;
        
        private string OBERONVersionField;
        
        private string OBERONVersionDateField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string InterfaceDateChange {
            get {
                return this.InterfaceDateChangeField;
            }
            set {
                this.InterfaceDateChangeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string InterfaceVersion {
            get {
                return this.InterfaceVersionField;
            }
            set {
                this.InterfaceVersionField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string OBERONVersion {
            get {
                return this.OBERONVersionField;
            }
            set {
                this.OBERONVersionField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string OBERONVersionDate {
            get {
                return this.OBERONVersionDateField;
            }
            set {
                this.OBERONVersionDateField = value;
            }
        }
    }
}

namespace OBERONCashRegisterService {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ResultValueOfstring", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegist" +
        "er")]
    public class ResultValueOfstring {
        
        private string dataField;
        
        private string descriptionField;
        
        private int errNumberField;
        
        private bool resultField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int errNumber {
            get {
                return this.errNumberField;
            }
            set {
                this.errNumberField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
}

namespace OBERONCashRegisterService {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ResultValueOfCompanyInfoVItBpPfV", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegist" +
        "er")]
    public class ResultValueOfCompanyInfoVItBpPfV {
        
        private OBERONCashRegisterService.CompanyInfo dataField;
        
        private string descriptionField;
        
        private int errNumberField;
        
        private bool resultField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public OBERONCashRegisterService.CompanyInfo data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int errNumber {
            get {
                return this.errNumberField;
            }
            set {
                this.errNumberField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
}

namespace OBERONCashRegisterService {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CompanyInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class CompanyInfo {
        
        private string Address_CityField;
        
        private string Address_CountryField;
        
        private string Address_PostalCodeField;
        
        private string Address_StreetField;
        
        private string Branch_NameField;
        
        private string Contact_PersonField;
        
        private string EmailField;
        
        private string GPS_CoordinatesField;
        
        private string IdentificationNumberField;
        
        private string IdentificationNumber_TAXField;
        
        private string IdentificationNumber_VATField;
        
        private byte[] LogoImageField;
        
        private string NameField;
        
        private string PhoneNumberField;
        
        private string WebPageField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Address_City {
            get {
                return this.Address_CityField;
            }
            set {
                this.Address_CityField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Address_Country {
            get {
                return this.Address_CountryField;
            }
            set {
                this.Address_CountryField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Address_PostalCode {
            get {
                return this.Address_PostalCodeField;
            }
            set {
                this.Address_PostalCodeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Address_Street {
            get {
                return this.Address_StreetField;
            }
            set {
                this.Address_StreetField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Branch_Name {
            get {
                return this.Branch_NameField;
            }
            set {
                this.Branch_NameField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Contact_Person {
            get {
                return this.Contact_PersonField;
            }
            set {
                this.Contact_PersonField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Email {
            get {
                return this.EmailField;
            }
            set {
                this.EmailField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string GPS_Coordinates {
            get {
                return this.GPS_CoordinatesField;
            }
            set {
                this.GPS_CoordinatesField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string IdentificationNumber {
            get {
                return this.IdentificationNumberField;
            }
            set {
                this.IdentificationNumberField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string IdentificationNumber_TAX {
            get {
                return this.IdentificationNumber_TAXField;
            }
            set {
                this.IdentificationNumber_TAXField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string IdentificationNumber_VAT {
            get {
                return this.IdentificationNumber_VATField;
            }
            set {
                this.IdentificationNumber_VATField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public byte[] LogoImage {
            get {
                return this.LogoImageField;
            }
            set {
                this.LogoImageField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string PhoneNumber {
            get {
                return this.PhoneNumberField;
            }
            set {
                this.PhoneNumberField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string WebPage {
            get {
                return this.WebPageField;
            }
            set {
                this.WebPageField = value;
            }
        }
    }
}

namespace OBERONCashRegisterService {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ResultValueOfCompanySettingsVItBpPfV", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegist" +
        "er")]
    public class ResultValueOfCompanySettingsVItBpPfV {
        
        private OBERONCashRegisterService.CompanySettings dataField;
        
        private string descriptionField;
        
        private int errNumberField;
        
        private bool resultField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public OBERONCashRegisterService.CompanySettings data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int errNumber {
            get {
                return this.errNumberField;
            }
            set {
                this.errNumberField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
}

namespace OBERONCashRegisterService {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CompanySettings", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class CompanySettings {
        
        private OBERONCashRegisterService.AccountingPeriod AccountingPeriodField;
        
        private OBERONCashRegisterService.CashRegisterOBERON_Settingsenm_CashRegisterCustomerTips CashRegisterCustomerTipsField;
        
        private byte CashRegisterPriceLevelField;
        
        private OBERONCashRegisterService.AppConfiguration_Usercls_WebServicesOBERONCashRegisterenm_CashRegisterWebServiceMode CashRegisterWebServiceModeField;
        
        private string CurrencyField;
        
        private byte VATRateLowerField;
        
        private byte VATRateUpperField;
        
        private string eMenu_CustomerTipCodeField;
        
        private bool eMenu_FoodDelivery_IsTodayOpenField;
        
        private string eMenu_FoodDelivery_OpenHours_FromField;
        
        private string eMenu_FoodDelivery_OpenHours_ToField;
        
        private string eMenu_FoodDelivery_OrderFromField;
        
        private string eMenu_FoodDelivery_ShippingCodeField;
        
        private int eMenu_FoodDelivery_TimeMinField;
        
        private OBERONCashRegisterService.CashRegisterOBERON_Settingsenm_eMenu_FoodDelivery_VerificationMode eMenu_FoodDelivery_VerificationModeField;
        
        private string eMenu_NameField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public OBERONCashRegisterService.AccountingPeriod AccountingPeriod {
            get {
                return this.AccountingPeriodField;
            }
            set {
                this.AccountingPeriodField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public OBERONCashRegisterService.CashRegisterOBERON_Settingsenm_CashRegisterCustomerTips CashRegisterCustomerTips {
            get {
                return this.CashRegisterCustomerTipsField;
            }
            set {
                this.CashRegisterCustomerTipsField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte CashRegisterPriceLevel {
            get {
                return this.CashRegisterPriceLevelField;
            }
            set {
                this.CashRegisterPriceLevelField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public OBERONCashRegisterService.AppConfiguration_Usercls_WebServicesOBERONCashRegisterenm_CashRegisterWebServiceMode CashRegisterWebServiceMode {
            get {
                return this.CashRegisterWebServiceModeField;
            }
            set {
                this.CashRegisterWebServiceModeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Currency {
            get {
                return this.CurrencyField;
            }
            set {
                this.CurrencyField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte VATRateLower {
            get {
                return this.VATRateLowerField;
            }
            set {
                this.VATRateLowerField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte VATRateUpper {
            get {
                return this.VATRateUpperField;
            }
            set {
                this.VATRateUpperField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string eMenu_CustomerTipCode {
            get {
                return this.eMenu_CustomerTipCodeField;
            }
            set {
                this.eMenu_CustomerTipCodeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool eMenu_FoodDelivery_IsTodayOpen {
            get {
                return this.eMenu_FoodDelivery_IsTodayOpenField;
            }
            set {
                this.eMenu_FoodDelivery_IsTodayOpenField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string eMenu_FoodDelivery_OpenHours_From {
            get {
                return this.eMenu_FoodDelivery_OpenHours_FromField;
            }
            set {
                this.eMenu_FoodDelivery_OpenHours_FromField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string eMenu_FoodDelivery_OpenHours_To {
            get {
                return this.eMenu_FoodDelivery_OpenHours_ToField;
            }
            set {
                this.eMenu_FoodDelivery_OpenHours_ToField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string eMenu_FoodDelivery_OrderFrom {
            get {
                return this.eMenu_FoodDelivery_OrderFromField;
            }
            set {
                this.eMenu_FoodDelivery_OrderFromField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string eMenu_FoodDelivery_ShippingCode {
            get {
                return this.eMenu_FoodDelivery_ShippingCodeField;
            }
            set {
                this.eMenu_FoodDelivery_ShippingCodeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int eMenu_FoodDelivery_TimeMin {
            get {
                return this.eMenu_FoodDelivery_TimeMinField;
            }
            set {
                this.eMenu_FoodDelivery_TimeMinField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public OBERONCashRegisterService.CashRegisterOBERON_Settingsenm_eMenu_FoodDelivery_VerificationMode eMenu_FoodDelivery_VerificationMode {
            get {
                return this.eMenu_FoodDelivery_VerificationModeField;
            }
            set {
                this.eMenu_FoodDelivery_VerificationModeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string eMenu_Name {
            get {
                return this.eMenu_NameField;
            }
            set {
                this.eMenu_NameField = value;
            }
        }
    }
}

namespace OBERONCashRegisterService {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AccountingPeriod", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class AccountingPeriod {
        
        private string DateBeginField;
        
        private string DateEndField;
        
        private string NameField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DateBegin {
            get {
                return this.DateBeginField;
            }
            set {
                this.DateBeginField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DateEnd {
            get {
                return this.DateEndField;
            }
            set {
                this.DateEndField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }
    }
}

namespace OBERONCashRegisterService {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ResultValueOfBillOpenVItBpPfV", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegist" +
        "er")]
    public class ResultValueOfBillOpenVItBpPfV {
        
        private OBERONCashRegisterService.BillOpen dataField;
        
        private string descriptionField;
        
        private int errNumberField;
        
        private bool resultField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public OBERONCashRegisterService.BillOpen data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int errNumber {
            get {
                return this.errNumberField;
            }
            set {
                this.errNumberField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
}

namespace OBERONCashRegisterService {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BillOpen", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class BillOpen {
        
        private OBERONCashRegisterService.BillOpen.enm_BillOpenType BillOpenTypeField;
        
        private string BusinessPartner_BranchField;
        
        private string BusinessPartner_CityField;
        
        private string BusinessPartner_CountryField;
        
        private string BusinessPartner_EmailField;
        
        private long BusinessPartner_IDNumField;
        
        private string BusinessPartner_INField;
        
        private string BusinessPartner_NameField;
        
        private string BusinessPartner_PhoneField;
        
        private string BusinessPartner_PostalCodeField;
        
        private string BusinessPartner_StreetField;
        
        private string BusinessPartner_TAXField;
        
        private string BusinessPartner_VATField;
        
        private string DateTimeField;
        
        private string DateTime_DeliveryField;
        
        private string DateTime_LastUpdateField;
        
        private OBERONCashRegisterService.BillOpen.enm_DeviceTrustFlag DeviceTrustFlagField;
        
        private string ExternalGUIDField;
        
        private long IDNumField;
        
        private long IDNumBillOpenDefinitionField;
        
        private bool IsNewBillOpenField;
        
        private bool IsUserCallServiceField;
        
        private OBERONCashRegisterService.BillOpen.enm_IsUserRequiredPayment IsUserRequiredPaymentField;
        
        private OBERONCashRegisterService.BillOpenItem[] ItemsField;
        
        private string NameField;
        
        private string NoticeField;
        
        private int NumberField;
        
        private string PaymentInfo_TextField;
        
        private string PaymentInfo_TransactionIDField;
        
        private OBERONCashRegisterService.BillOpen.enm_PaymentInfo_TransactionState PaymentInfo_TransactionStateField;
        
        private decimal PriceMaking_DiscountField;
        
        private sbyte PriceMaking_PriceLevelField;
        
        private string SalesPointField;
        
        private string SubBillNameField;
        
        private decimal TipsPreparationField;
        
        private decimal TipsServiceField;
        
        private decimal TotalPriceField;
        
        private string UserAddField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public OBERONCashRegisterService.BillOpen.enm_BillOpenType BillOpenType {
            get {
                return this.BillOpenTypeField;
            }
            set {
                this.BillOpenTypeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string BusinessPartner_Branch {
            get {
                return this.BusinessPartner_BranchField;
            }
            set {
                this.BusinessPartner_BranchField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string BusinessPartner_City {
            get {
                return this.BusinessPartner_CityField;
            }
            set {
                this.BusinessPartner_CityField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string BusinessPartner_Country {
            get {
                return this.BusinessPartner_CountryField;
            }
            set {
                this.BusinessPartner_CountryField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string BusinessPartner_Email {
            get {
                return this.BusinessPartner_EmailField;
            }
            set {
                this.BusinessPartner_EmailField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long BusinessPartner_IDNum {
            get {
                return this.BusinessPartner_IDNumField;
            }
            set {
                this.BusinessPartner_IDNumField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string BusinessPartner_IN {
            get {
                return this.BusinessPartner_INField;
            }
            set {
                this.BusinessPartner_INField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string BusinessPartner_Name {
            get {
                return this.BusinessPartner_NameField;
            }
            set {
                this.BusinessPartner_NameField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string BusinessPartner_Phone {
            get {
                return this.BusinessPartner_PhoneField;
            }
            set {
                this.BusinessPartner_PhoneField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string BusinessPartner_PostalCode {
            get {
                return this.BusinessPartner_PostalCodeField;
            }
            set {
                this.BusinessPartner_PostalCodeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string BusinessPartner_Street {
            get {
                return this.BusinessPartner_StreetField;
            }
            set {
                this.BusinessPartner_StreetField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string BusinessPartner_TAX {
            get {
                return this.BusinessPartner_TAXField;
            }
            set {
                this.BusinessPartner_TAXField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string BusinessPartner_VAT {
            get {
                return this.BusinessPartner_VATField;
            }
            set {
                this.BusinessPartner_VATField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DateTime {
            get {
                return this.DateTimeField;
            }
            set {
                this.DateTimeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DateTime_Delivery {
            get {
                return this.DateTime_DeliveryField;
            }
            set {
                this.DateTime_DeliveryField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DateTime_LastUpdate {
            get {
                return this.DateTime_LastUpdateField;
            }
            set {
                this.DateTime_LastUpdateField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public OBERONCashRegisterService.BillOpen.enm_DeviceTrustFlag DeviceTrustFlag {
            get {
                return this.DeviceTrustFlagField;
            }
            set {
                this.DeviceTrustFlagField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ExternalGUID {
            get {
                return this.ExternalGUIDField;
            }
            set {
                this.ExternalGUIDField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long IDNum {
            get {
                return this.IDNumField;
            }
            set {
                this.IDNumField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long IDNumBillOpenDefinition {
            get {
                return this.IDNumBillOpenDefinitionField;
            }
            set {
                this.IDNumBillOpenDefinitionField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsNewBillOpen {
            get {
                return this.IsNewBillOpenField;
            }
            set {
                this.IsNewBillOpenField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsUserCallService {
            get {
                return this.IsUserCallServiceField;
            }
            set {
                this.IsUserCallServiceField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public OBERONCashRegisterService.BillOpen.enm_IsUserRequiredPayment IsUserRequiredPayment {
            get {
                return this.IsUserRequiredPaymentField;
            }
            set {
                this.IsUserRequiredPaymentField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public OBERONCashRegisterService.BillOpenItem[] Items {
            get {
                return this.ItemsField;
            }
            set {
                this.ItemsField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Notice {
            get {
                return this.NoticeField;
            }
            set {
                this.NoticeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Number {
            get {
                return this.NumberField;
            }
            set {
                this.NumberField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string PaymentInfo_Text {
            get {
                return this.PaymentInfo_TextField;
            }
            set {
                this.PaymentInfo_TextField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string PaymentInfo_TransactionID {
            get {
                return this.PaymentInfo_TransactionIDField;
            }
            set {
                this.PaymentInfo_TransactionIDField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public OBERONCashRegisterService.BillOpen.enm_PaymentInfo_TransactionState PaymentInfo_TransactionState {
            get {
                return this.PaymentInfo_TransactionStateField;
            }
            set {
                this.PaymentInfo_TransactionStateField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PriceMaking_Discount {
            get {
                return this.PriceMaking_DiscountField;
            }
            set {
                this.PriceMaking_DiscountField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public sbyte PriceMaking_PriceLevel {
            get {
                return this.PriceMaking_PriceLevelField;
            }
            set {
                this.PriceMaking_PriceLevelField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string SalesPoint {
            get {
                return this.SalesPointField;
            }
            set {
                this.SalesPointField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string SubBillName {
            get {
                return this.SubBillNameField;
            }
            set {
                this.SubBillNameField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TipsPreparation {
            get {
                return this.TipsPreparationField;
            }
            set {
                this.TipsPreparationField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TipsService {
            get {
                return this.TipsServiceField;
            }
            set {
                this.TipsServiceField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TotalPrice {
            get {
                return this.TotalPriceField;
            }
            set {
                this.TotalPriceField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string UserAdd {
            get {
                return this.UserAddField;
            }
            set {
                this.UserAddField = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
        [global::System.Runtime.Serialization.DataContractAttribute(Name="BillOpen.enm_BillOpenType", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Ser" +
            "vices.OBERONCashRegister")]
        public enum enm_BillOpenType : byte {
            
            [global::System.Runtime.Serialization.EnumMemberAttribute()]
            CashRegisterDefault = 0,
            
            [global::System.Runtime.Serialization.EnumMemberAttribute()]
            BillOpen = 1,
            
            [global::System.Runtime.Serialization.EnumMemberAttribute()]
            Delivery = 2,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
        [global::System.Runtime.Serialization.DataContractAttribute(Name="BillOpen.enm_DeviceTrustFlag", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.S" +
            "ervices.OBERONCashRegister")]
        public enum enm_DeviceTrustFlag : byte {
            
            [global::System.Runtime.Serialization.EnumMemberAttribute()]
            Default = 0,
            
            [global::System.Runtime.Serialization.EnumMemberAttribute()]
            Trusted = 1,
            
            [global::System.Runtime.Serialization.EnumMemberAttribute()]
            Blocked = 2,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
        [global::System.Runtime.Serialization.DataContractAttribute(Name="BillOpen.enm_IsUserRequiredPayment", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON" +
            ".Services.OBERONCashRegister")]
        public enum enm_IsUserRequiredPayment : int {
            
            [global::System.Runtime.Serialization.EnumMemberAttribute()]
            None = 0,
            
            [global::System.Runtime.Serialization.EnumMemberAttribute()]
            Cash = 1,
            
            [global::System.Runtime.Serialization.EnumMemberAttribute()]
            CreditCard = 2,
            
            [global::System.Runtime.Serialization.EnumMemberAttribute()]
            StationeryAndCash = 4,
            
            [global::System.Runtime.Serialization.EnumMemberAttribute()]
            Other = 32,
            
            [global::System.Runtime.Serialization.EnumMemberAttribute()]
            HotelAccount = 64,
            
            [global::System.Runtime.Serialization.EnumMemberAttribute()]
            NoFiscalBill = 128,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
        [global::System.Runtime.Serialization.DataContractAttribute(Name="BillOpen.enm_PaymentInfo_TransactionState", Namespace="http://schemas.datacontract.org" +
            "/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
        public enum enm_PaymentInfo_TransactionState : byte {
            
            [global::System.Runtime.Serialization.EnumMemberAttribute()]
            None = 0,
            
            [global::System.Runtime.Serialization.EnumMemberAttribute()]
            InProgress = 1,
            
            [global::System.Runtime.Serialization.EnumMemberAttribute()]
            Successful = 3,
            
            [global::System.Runtime.Serialization.EnumMemberAttribute()]
            Rejected = 11,
            
            [global::System.Runtime.Serialization.EnumMemberAttribute()]
            Storno = 12,
        }
    }
}
