namespace NorraLia {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Xml.Schema;
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VersionInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashReg" +
        "ister")]
    public class VersionInfo {
        
        private string InterfaceDateChangeField;
        
        private string InterfaceVersionField;
        
        private string OBERONVersionField;
        
        private string OBERONVersionDateField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InterfaceDateChange {
            get {
                return this.InterfaceDateChangeField;
            }
            set {
                this.InterfaceDateChangeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InterfaceVersion {
            get {
                return this.InterfaceVersionField;
            }
            set {
                this.InterfaceVersionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OBERONVersion {
            get {
                return this.OBERONVersionField;
            }
            set {
                this.OBERONVersionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OBERONVersionDate {
            get {
                return this.OBERONVersionDateField;
            }
            set {
                this.OBERONVersionDateField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ResultValueOfstring", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashReg" +
        "ister")]
    public class ResultValueOfstring {
        
        private string dataField;
        
        private string descriptionField;
        
        private int errNumberField;
        
        private bool resultField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int errNumber {
            get {
                return this.errNumberField;
            }
            set {
                this.errNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ResultValueOfCompanyInfoVItBpPfV", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashReg" +
        "ister")]
    public class ResultValueOfCompanyInfoVItBpPfV {
        
        private NorraLia.CompanyInfo dataField;
        
        private string descriptionField;
        
        private int errNumberField;
        
        private bool resultField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public NorraLia.CompanyInfo data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int errNumber {
            get {
                return this.errNumberField;
            }
            set {
                this.errNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CompanyInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashReg" +
        "ister")]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Address_City {
            get {
                return this.Address_CityField;
            }
            set {
                this.Address_CityField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Address_Country {
            get {
                return this.Address_CountryField;
            }
            set {
                this.Address_CountryField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Address_PostalCode {
            get {
                return this.Address_PostalCodeField;
            }
            set {
                this.Address_PostalCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Address_Street {
            get {
                return this.Address_StreetField;
            }
            set {
                this.Address_StreetField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Branch_Name {
            get {
                return this.Branch_NameField;
            }
            set {
                this.Branch_NameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Contact_Person {
            get {
                return this.Contact_PersonField;
            }
            set {
                this.Contact_PersonField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Email {
            get {
                return this.EmailField;
            }
            set {
                this.EmailField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GPS_Coordinates {
            get {
                return this.GPS_CoordinatesField;
            }
            set {
                this.GPS_CoordinatesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IdentificationNumber {
            get {
                return this.IdentificationNumberField;
            }
            set {
                this.IdentificationNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IdentificationNumber_TAX {
            get {
                return this.IdentificationNumber_TAXField;
            }
            set {
                this.IdentificationNumber_TAXField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IdentificationNumber_VAT {
            get {
                return this.IdentificationNumber_VATField;
            }
            set {
                this.IdentificationNumber_VATField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public byte[] LogoImage {
            get {
                return this.LogoImageField;
            }
            set {
                this.LogoImageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PhoneNumber {
            get {
                return this.PhoneNumberField;
            }
            set {
                this.PhoneNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WebPage {
            get {
                return this.WebPageField;
            }
            set {
                this.WebPageField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ResultValueOfCompanySettingsVItBpPfV", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashReg" +
        "ister")]
    public class ResultValueOfCompanySettingsVItBpPfV {
        
        private NorraLia.CompanySettings dataField;
        
        private string descriptionField;
        
        private int errNumberField;
        
        private bool resultField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public NorraLia.CompanySettings data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int errNumber {
            get {
                return this.errNumberField;
            }
            set {
                this.errNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CompanySettings", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashReg" +
        "ister")]
    public class CompanySettings {
        
        private NorraLia.AccountingPeriod AccountingPeriodField;
        
        private NorraLia.CashRegisterOBERON_Settingsenm_CashRegisterCustomerTips CashRegisterCustomerTipsField;
        
        private byte CashRegisterPriceLevelField;
        
        private NorraLia.AppConfiguration_Usercls_WebServicesOBERONCashRegisterenm_CashRegisterWebServiceMode CashRegisterWebServiceModeField;
        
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
        
        private NorraLia.CashRegisterOBERON_Settingsenm_eMenu_FoodDelivery_VerificationMode eMenu_FoodDelivery_VerificationModeField;
        
        private string eMenu_NameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public NorraLia.AccountingPeriod AccountingPeriod {
            get {
                return this.AccountingPeriodField;
            }
            set {
                this.AccountingPeriodField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public NorraLia.CashRegisterOBERON_Settingsenm_CashRegisterCustomerTips CashRegisterCustomerTips {
            get {
                return this.CashRegisterCustomerTipsField;
            }
            set {
                this.CashRegisterCustomerTipsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte CashRegisterPriceLevel {
            get {
                return this.CashRegisterPriceLevelField;
            }
            set {
                this.CashRegisterPriceLevelField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public NorraLia.AppConfiguration_Usercls_WebServicesOBERONCashRegisterenm_CashRegisterWebServiceMode CashRegisterWebServiceMode {
            get {
                return this.CashRegisterWebServiceModeField;
            }
            set {
                this.CashRegisterWebServiceModeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Currency {
            get {
                return this.CurrencyField;
            }
            set {
                this.CurrencyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte VATRateLower {
            get {
                return this.VATRateLowerField;
            }
            set {
                this.VATRateLowerField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte VATRateUpper {
            get {
                return this.VATRateUpperField;
            }
            set {
                this.VATRateUpperField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string eMenu_CustomerTipCode {
            get {
                return this.eMenu_CustomerTipCodeField;
            }
            set {
                this.eMenu_CustomerTipCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool eMenu_FoodDelivery_IsTodayOpen {
            get {
                return this.eMenu_FoodDelivery_IsTodayOpenField;
            }
            set {
                this.eMenu_FoodDelivery_IsTodayOpenField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string eMenu_FoodDelivery_OpenHours_From {
            get {
                return this.eMenu_FoodDelivery_OpenHours_FromField;
            }
            set {
                this.eMenu_FoodDelivery_OpenHours_FromField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string eMenu_FoodDelivery_OpenHours_To {
            get {
                return this.eMenu_FoodDelivery_OpenHours_ToField;
            }
            set {
                this.eMenu_FoodDelivery_OpenHours_ToField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string eMenu_FoodDelivery_OrderFrom {
            get {
                return this.eMenu_FoodDelivery_OrderFromField;
            }
            set {
                this.eMenu_FoodDelivery_OrderFromField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string eMenu_FoodDelivery_ShippingCode {
            get {
                return this.eMenu_FoodDelivery_ShippingCodeField;
            }
            set {
                this.eMenu_FoodDelivery_ShippingCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int eMenu_FoodDelivery_TimeMin {
            get {
                return this.eMenu_FoodDelivery_TimeMinField;
            }
            set {
                this.eMenu_FoodDelivery_TimeMinField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public NorraLia.CashRegisterOBERON_Settingsenm_eMenu_FoodDelivery_VerificationMode eMenu_FoodDelivery_VerificationMode {
            get {
                return this.eMenu_FoodDelivery_VerificationModeField;
            }
            set {
                this.eMenu_FoodDelivery_VerificationModeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string eMenu_Name {
            get {
                return this.eMenu_NameField;
            }
            set {
                this.eMenu_NameField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AccountingPeriod", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashReg" +
        "ister")]
    public class AccountingPeriod {
        
        private string DateBeginField;
        
        private string DateEndField;
        
        private string NameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DateBegin {
            get {
                return this.DateBeginField;
            }
            set {
                this.DateBeginField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DateEnd {
            get {
                return this.DateEndField;
            }
            set {
                this.DateEndField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ResultValueOfBillOpenVItBpPfV", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashReg" +
        "ister")]
    public class ResultValueOfBillOpenVItBpPfV {
        
        private NorraLia.BillOpen dataField;
        
        private string descriptionField;
        
        private int errNumberField;
        
        private bool resultField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public NorraLia.BillOpen data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int errNumber {
            get {
                return this.errNumberField;
            }
            set {
                this.errNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BillOpen", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashReg" +
        "ister")]
    public class BillOpen {
        
        private NorraLia.BillOpen.enm_BillOpenType BillOpenTypeField;
        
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
        
        private NorraLia.BillOpen.enm_DeviceTrustFlag DeviceTrustFlagField;
        
        private string ExternalGUIDField;
        
        private long IDNumField;
        
        private long IDNumBillOpenDefinitionField;
        
        private bool IsNewBillOpenField;
        
        private bool IsUserCallServiceField;
        
        private NorraLia.BillOpen.enm_IsUserRequiredPayment IsUserRequiredPaymentField;
        
        private NorraLia.BillOpenItem[] ItemsField;
        
        private string NameField;
        
        private string NoticeField;
        
        private int NumberField;
        
        private string PaymentInfo_TextField;
        
        private string PaymentInfo_TransactionIDField;
        
        private NorraLia.BillOpen.enm_PaymentInfo_TransactionState PaymentInfo_TransactionStateField;
        
        private decimal PriceMaking_DiscountField;
        
        private sbyte PriceMaking_PriceLevelField;
        
        private string SalesPointField;
        
        private string SubBillNameField;
        
        private decimal TipsPreparationField;
        
        private decimal TipsServiceField;
        
        private decimal TotalPriceField;
        
        private string UserAddField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public NorraLia.BillOpen.enm_BillOpenType BillOpenType {
            get {
                return this.BillOpenTypeField;
            }
            set {
                this.BillOpenTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BusinessPartner_Branch {
            get {
                return this.BusinessPartner_BranchField;
            }
            set {
                this.BusinessPartner_BranchField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BusinessPartner_City {
            get {
                return this.BusinessPartner_CityField;
            }
            set {
                this.BusinessPartner_CityField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BusinessPartner_Country {
            get {
                return this.BusinessPartner_CountryField;
            }
            set {
                this.BusinessPartner_CountryField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BusinessPartner_Email {
            get {
                return this.BusinessPartner_EmailField;
            }
            set {
                this.BusinessPartner_EmailField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long BusinessPartner_IDNum {
            get {
                return this.BusinessPartner_IDNumField;
            }
            set {
                this.BusinessPartner_IDNumField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BusinessPartner_IN {
            get {
                return this.BusinessPartner_INField;
            }
            set {
                this.BusinessPartner_INField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BusinessPartner_Name {
            get {
                return this.BusinessPartner_NameField;
            }
            set {
                this.BusinessPartner_NameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BusinessPartner_Phone {
            get {
                return this.BusinessPartner_PhoneField;
            }
            set {
                this.BusinessPartner_PhoneField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BusinessPartner_PostalCode {
            get {
                return this.BusinessPartner_PostalCodeField;
            }
            set {
                this.BusinessPartner_PostalCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BusinessPartner_Street {
            get {
                return this.BusinessPartner_StreetField;
            }
            set {
                this.BusinessPartner_StreetField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BusinessPartner_TAX {
            get {
                return this.BusinessPartner_TAXField;
            }
            set {
                this.BusinessPartner_TAXField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BusinessPartner_VAT {
            get {
                return this.BusinessPartner_VATField;
            }
            set {
                this.BusinessPartner_VATField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DateTime {
            get {
                return this.DateTimeField;
            }
            set {
                this.DateTimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DateTime_Delivery {
            get {
                return this.DateTime_DeliveryField;
            }
            set {
                this.DateTime_DeliveryField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DateTime_LastUpdate {
            get {
                return this.DateTime_LastUpdateField;
            }
            set {
                this.DateTime_LastUpdateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public NorraLia.BillOpen.enm_DeviceTrustFlag DeviceTrustFlag {
            get {
                return this.DeviceTrustFlagField;
            }
            set {
                this.DeviceTrustFlagField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExternalGUID {
            get {
                return this.ExternalGUIDField;
            }
            set {
                this.ExternalGUIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long IDNum {
            get {
                return this.IDNumField;
            }
            set {
                this.IDNumField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long IDNumBillOpenDefinition {
            get {
                return this.IDNumBillOpenDefinitionField;
            }
            set {
                this.IDNumBillOpenDefinitionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsNewBillOpen {
            get {
                return this.IsNewBillOpenField;
            }
            set {
                this.IsNewBillOpenField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsUserCallService {
            get {
                return this.IsUserCallServiceField;
            }
            set {
                this.IsUserCallServiceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public NorraLia.BillOpen.enm_IsUserRequiredPayment IsUserRequiredPayment {
            get {
                return this.IsUserRequiredPaymentField;
            }
            set {
                this.IsUserRequiredPaymentField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public NorraLia.BillOpenItem[] Items {
            get {
                return this.ItemsField;
            }
            set {
                this.ItemsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Notice {
            get {
                return this.NoticeField;
            }
            set {
                this.NoticeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Number {
            get {
                return this.NumberField;
            }
            set {
                this.NumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string PaymentInfo_Text {
            get {
                return this.PaymentInfo_TextField;
            }
            set {
                this.PaymentInfo_TextField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string PaymentInfo_TransactionID {
            get {
                return this.PaymentInfo_TransactionIDField;
            }
            set {
                this.PaymentInfo_TransactionIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public NorraLia.BillOpen.enm_PaymentInfo_TransactionState PaymentInfo_TransactionState {
            get {
                return this.PaymentInfo_TransactionStateField;
            }
            set {
                this.PaymentInfo_TransactionStateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PriceMaking_Discount {
            get {
                return this.PriceMaking_DiscountField;
            }
            set {
                this.PriceMaking_DiscountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public sbyte PriceMaking_PriceLevel {
            get {
                return this.PriceMaking_PriceLevelField;
            }
            set {
                this.PriceMaking_PriceLevelField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SalesPoint {
            get {
                return this.SalesPointField;
            }
            set {
                this.SalesPointField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SubBillName {
            get {
                return this.SubBillNameField;
            }
            set {
                this.SubBillNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TipsPreparation {
            get {
                return this.TipsPreparationField;
            }
            set {
                this.TipsPreparationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TipsService {
            get {
                return this.TipsServiceField;
            }
            set {
                this.TipsServiceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TotalPrice {
            get {
                return this.TotalPriceField;
            }
            set {
                this.TotalPriceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserAdd {
            get {
                return this.UserAddField;
            }
            set {
                this.UserAddField = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
        [System.Runtime.Serialization.DataContractAttribute(Name="BillOpen.enm_BillOpenType", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashReg" +
            "ister")]
        public enum enm_BillOpenType : byte {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CashRegisterDefault = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            BillOpen = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Delivery = 2,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
        [System.Runtime.Serialization.DataContractAttribute(Name="BillOpen.enm_DeviceTrustFlag", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashReg" +
            "ister")]
        public enum enm_DeviceTrustFlag : byte {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Default = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Trusted = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Blocked = 2,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
        [System.Runtime.Serialization.DataContractAttribute(Name="BillOpen.enm_IsUserRequiredPayment", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashReg" +
            "ister")]
        public enum enm_IsUserRequiredPayment : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            None = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Cash = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CreditCard = 2,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            StationeryAndCash = 4,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Other = 32,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            HotelAccount = 64,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            NoFiscalBill = 128,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
        [System.Runtime.Serialization.DataContractAttribute(Name="BillOpen.enm_PaymentInfo_TransactionState", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashReg" +
            "ister")]
        public enum enm_PaymentInfo_TransactionState : byte {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            None = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            InProgress = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Successful = 3,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Rejected = 11,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Storno = 12,
        }
    }
}
