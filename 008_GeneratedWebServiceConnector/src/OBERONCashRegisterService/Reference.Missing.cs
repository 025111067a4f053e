// Contract types of the OBERON Cash Register Service that the interface and the app use and no generated file holds,
// written by hand in the form of the generated ones beside them (members from the app's use).
namespace OBERONCashRegisterService {
    /// <summary>
    /// Argument object for a login call, written and read by the data contract serializer. The Name
    /// and Namespace given in the attribute, not the CLR class name, are what both ends match, so
    /// neither string may change. DebuggerStepThrough makes the debugger step over these accessors
    /// instead of into them.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Runtime.Serialization.DataContractAttribute(Name="LoginDataParameters", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class LoginDataParameters {
        
        /// <summary>
        /// The backing fields carry no attributes; the serializer reaches them only through the
        /// properties marked DataMember. With no Order given, members are written in alphabetical
        /// order, which is also the order they are declared in here.
        /// </summary>
        private string ApplicationNameField;
        
        private string ApplicationVersionField;
        
        private string DataLangCodeField;
        
        private string LoginTagField;
        
        private string PasswordField;
        
        /// <summary>
        /// This enum field holds Hash by default because Hash is declared as 0, so a new
        /// LoginDataParameters whose PasswordType is never set sends Hash.
        /// </summary>
        private OBERONCashRegisterService.LoginDataParameters.enm_PasswordType PasswordTypeField;
        
        private string UserNameField;
        
        /// <summary>
        /// DataMember without a Name takes the property name as the member name in the message, so
        /// renaming ApplicationName, or any property below, changes the contract. The setters store
        /// whatever they get, null included, with no check.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ApplicationName {
            get {
                return this.ApplicationNameField;
            }
            set {
                this.ApplicationNameField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ApplicationVersion {
            get {
                return this.ApplicationVersionField;
            }
            set {
                this.ApplicationVersionField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DataLangCode {
            get {
                return this.DataLangCodeField;
            }
            set {
                this.DataLangCodeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string LoginTag {
            get {
                return this.LoginTagField;
            }
            set {
                this.LoginTagField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Password {
            get {
                return this.PasswordField;
            }
            set {
                this.PasswordField = value;
            }
        }
        
        /// <summary>
        /// The enum property goes through the serializer's enum handling, which writes a member
        /// name rather than a number.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public OBERONCashRegisterService.LoginDataParameters.enm_PasswordType PasswordType {
            get {
                return this.PasswordTypeField;
            }
            set {
                this.PasswordTypeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string UserName {
            get {
                return this.UserNameField;
            }
            set {
                this.UserNameField = value;
            }
        }
        
        /// <summary>
        /// The contract name of the nested enum keeps the outer class name, a dot and the enum
        /// name, and must match the name the other end uses for it.
        /// </summary>
        [global::System.Runtime.Serialization.DataContractAttribute(Name="LoginDataParameters.enm_PasswordType", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
        public enum enm_PasswordType : int {
            
            /// <summary>
            /// EnumMember without a Value writes the member name, not the number. For example,
            /// PasswordType = PIN goes out as the text PIN, so renaming a member breaks the
            /// exchange, while the numbers matter only to casts in C#.
            /// </summary>
            [global::System.Runtime.Serialization.EnumMemberAttribute()]
            Hash = 0,
            
            [global::System.Runtime.Serialization.EnumMemberAttribute()]
            PIN = 1,
            
            /// <summary>
            /// A cast such as (enm_PasswordType)3 compiles but names no member, and the data
            /// contract serializer refuses to write such a value.
            /// </summary>
            [global::System.Runtime.Serialization.EnumMemberAttribute()]
            Everybody = 2,
        }
    }
}

namespace OBERONCashRegisterService {
    /// <summary>
    /// Reply wrapper for a list of shipping rates: data holds the rates, and result, errNumber and
    /// description report the outcome. The same four lowercase members recur in every ResultValueOf
    /// class in this file. The Name string must stay character for character as given, because the
    /// serializer matches it exactly.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ResultValueOfArrayOfDeliveryShippingRateVItBpPfV", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class ResultValueOfArrayOfDeliveryShippingRateVItBpPfV {
        
        /// <summary>
        /// The serializer does not run constructors, so a reply that leaves out data keeps this
        /// array null rather than empty.
        /// </summary>
        private OBERONCashRegisterService.DeliveryShippingRate[] dataField;
        
        private string descriptionField;
        
        /// <summary>
        /// errNumber defaults to 0 and result to false, so a reply without a result member reads as
        /// a failure, and one without errNumber reads as error number 0.
        /// </summary>
        private int errNumberField;
        
        private bool resultField;
        
        /// <summary>
        /// The member names in the message are the lowercase property names data, description,
        /// errNumber and result. Giving the properties capitalised names would change what the
        /// serializer looks for, and those members would no longer be read.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public OBERONCashRegisterService.DeliveryShippingRate[] data {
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
    /// <summary>
    /// One shipping rate as exchanged with the service: eight members read and written through the
    /// properties, and a nested enum for the kind of rate. No setter checks or converts its value.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DeliveryShippingRate", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class DeliveryShippingRate {
        
        /// <summary>
        /// Defaults to DeliveryRate, which is declared as 0, when a reply leaves the member out.
        /// </summary>
        private OBERONCashRegisterService.DeliveryShippingRate.enm_DeliveryRateType DeliveryRateTypeField;
        
        /// <summary>
        /// The amounts here are decimal, so the serializer writes and reads them as exact decimal
        /// values. For example, 3.90 arrives as 3.90 with no binary floating-point rounding.
        /// </summary>
        private decimal DeliveryPriceFreeFromField;
        
        private long IDNumField;
        
        private decimal MinimalOrderPriceField;
        
        private string NameField;
        
        private string NoticeField;
        
        private decimal PriceWithWATField;
        
        /// <summary>
        /// SortOrder is a long, so ordering by it compares numbers: 10 comes after 9, where a text
        /// comparison would put it first.
        /// </summary>
        private long SortOrderField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public OBERONCashRegisterService.DeliveryShippingRate.enm_DeliveryRateType DeliveryRateType {
            get {
                return this.DeliveryRateTypeField;
            }
            set {
                this.DeliveryRateTypeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal DeliveryPriceFreeFrom {
            get {
                return this.DeliveryPriceFreeFromField;
            }
            set {
                this.DeliveryPriceFreeFromField = value;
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
        public decimal MinimalOrderPrice {
            get {
                return this.MinimalOrderPriceField;
            }
            set {
                this.MinimalOrderPriceField = value;
            }
        }
        
        /// <summary>
        /// Name and Notice are strings that stay null when a reply omits them.
        /// </summary>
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
        
        /// <summary>
        /// PriceWithWAT is the member name exactly as the serializer matches it, so renaming the
        /// property would leave the price at 0 on every read.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PriceWithWAT {
            get {
                return this.PriceWithWATField;
            }
            set {
                this.PriceWithWATField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long SortOrder {
            get {
                return this.SortOrderField;
            }
            set {
                this.SortOrderField = value;
            }
        }
        
        /// <summary>
        /// The rate kind travels by name, DeliveryRate or PickUp. As with the login enum, renaming
        /// a member changes the text sent and expected.
        /// </summary>
        [global::System.Runtime.Serialization.DataContractAttribute(Name="DeliveryShippingRate.enm_DeliveryRateType", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
        public enum enm_DeliveryRateType : int {
            
            [global::System.Runtime.Serialization.EnumMemberAttribute()]
            DeliveryRate = 0,
            
            [global::System.Runtime.Serialization.EnumMemberAttribute()]
            PickUp = 1,
        }
    }
}

namespace OBERONCashRegisterService {
    /// <summary>
    /// Argument object with one member. BillOpenIDNum stays 0 unless the caller sets it, and 0 is
    /// then the value the service receives.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetDeliveryTimeArg", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class GetDeliveryTimeArg {
        
        private long BillOpenIDNumField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long BillOpenIDNum {
            get {
                return this.BillOpenIDNumField;
            }
            set {
                this.BillOpenIDNumField = value;
            }
        }
    }
}

namespace OBERONCashRegisterService {
    /// <summary>
    /// Reply wrapper whose data is a plain int. Data alone cannot tell a sent 0 from a missing
    /// member, because both read as 0, so result and errNumber carry the outcome.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ResultValueOfint", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class ResultValueOfint {
        
        private int dataField;
        
        private string descriptionField;
        
        private int errNumberField;
        
        private bool resultField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int data {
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
    /// <summary>
    /// Payment type record of fourteen members, mostly flags and numbers. Each is stored exactly as
    /// received, and renaming any property changes its member name in the message.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PaymentType", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class PaymentType {
        
        private OBERONCashRegisterService.FiscalBillPaymentTypesenm_BillRegisterType BillRegisterTypeField;
        
        /// <summary>
        /// CurrencyInfo_Code is a string and stays null when a reply leaves it out.
        /// </summary>
        private string CurrencyInfo_CodeField;
        
        private long IDNumField;
        
        private int MeansOfPaymentNumberField;
        
        private string NameField;
        
        /// <summary>
        /// Payment_Invoice and the Print_ and ShowForm_ flags are bool, so each reads as false when
        /// a reply omits it.
        /// </summary>
        private bool Payment_InvoiceField;
        
        private bool Print_Bill_ForeignCurrencyField;
        
        private bool Print_Bill_OrderNumberField;
        
        private bool Print_BusinessPartnerField;
        
        /// <summary>
        /// Print_Copies is a byte, so it holds 0 to 255. A value such as 300 in a reply makes
        /// deserialization fail instead of being clipped to 255.
        /// </summary>
        private byte Print_CopiesField;
        
        private bool Print_ItemNameReplaceField;
        
        private bool Print_LoyaltySystemBalancePointsField;
        
        private bool ShowForm_CashReturnField;
        
        /// <summary>
        /// As in the shipping rate, SortOrder is a long, so ordering by it is numeric.
        /// </summary>
        private long SortOrderField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public OBERONCashRegisterService.FiscalBillPaymentTypesenm_BillRegisterType BillRegisterType {
            get {
                return this.BillRegisterTypeField;
            }
            set {
                this.BillRegisterTypeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CurrencyInfo_Code {
            get {
                return this.CurrencyInfo_CodeField;
            }
            set {
                this.CurrencyInfo_CodeField = value;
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
        public int MeansOfPaymentNumber {
            get {
                return this.MeansOfPaymentNumberField;
            }
            set {
                this.MeansOfPaymentNumberField = value;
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
        public bool Payment_Invoice {
            get {
                return this.Payment_InvoiceField;
            }
            set {
                this.Payment_InvoiceField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool Print_Bill_ForeignCurrency {
            get {
                return this.Print_Bill_ForeignCurrencyField;
            }
            set {
                this.Print_Bill_ForeignCurrencyField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool Print_Bill_OrderNumber {
            get {
                return this.Print_Bill_OrderNumberField;
            }
            set {
                this.Print_Bill_OrderNumberField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool Print_BusinessPartner {
            get {
                return this.Print_BusinessPartnerField;
            }
            set {
                this.Print_BusinessPartnerField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte Print_Copies {
            get {
                return this.Print_CopiesField;
            }
            set {
                this.Print_CopiesField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool Print_ItemNameReplace {
            get {
                return this.Print_ItemNameReplaceField;
            }
            set {
                this.Print_ItemNameReplaceField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool Print_LoyaltySystemBalancePoints {
            get {
                return this.Print_LoyaltySystemBalancePointsField;
            }
            set {
                this.Print_LoyaltySystemBalancePointsField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool ShowForm_CashReturn {
            get {
                return this.ShowForm_CashReturnField;
            }
            set {
                this.ShowForm_CashReturnField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long SortOrder {
            get {
                return this.SortOrderField;
            }
            set {
                this.SortOrderField = value;
            }
        }
    }
}

namespace OBERONCashRegisterService {
    /// <summary>
    /// Argument object with two members. Until the caller sets them, GetItems is false and
    /// KeyCardNumber is null, and the serializer sends those defaults as they are.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetHotelAccountsArg", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class GetHotelAccountsArg {
        
        private bool GetItemsField;
        
        private string KeyCardNumberField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool GetItems {
            get {
                return this.GetItemsField;
            }
            set {
                this.GetItemsField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string KeyCardNumber {
            get {
                return this.KeyCardNumberField;
            }
            set {
                this.KeyCardNumberField = value;
            }
        }
    }
}

namespace OBERONCashRegisterService {
    /// <summary>
    /// Same four-member reply shape, here around an array of hotel accounts. Data is null, not
    /// empty, when the reply leaves it out, and result is false when result is missing.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ResultValueOfArrayOfHotelAccountVItBpPfV", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class ResultValueOfArrayOfHotelAccountVItBpPfV {
        
        private OBERONCashRegisterService.HotelAccount[] dataField;
        
        private string descriptionField;
        
        private int errNumberField;
        
        private bool resultField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public OBERONCashRegisterService.HotelAccount[] data {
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
    [System.Runtime.Serialization.DataContractAttribute(Name="HotelAccount", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class HotelAccount {
        
        private string AccountNumberField;
        
        /// <summary>
        /// DateTime_Evidence is a string, so no date parsing happens during deserialization. The
        /// text the service sends is kept unchanged, and any conversion falls to the code that
        /// reads it.
        /// </summary>
        private string DateTime_EvidenceField;
        
        private long IDNumField;
        
        private string NameField;
        
        private string NoticeField;
        
        /// <summary>
        /// Price_ToPay and Price_Total are separate decimal members; nothing here derives one from
        /// the other or checks that they agree.
        /// </summary>
        private decimal Price_ToPayField;
        
        private decimal Price_TotalField;
        
        private string Room_NameField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string AccountNumber {
            get {
                return this.AccountNumberField;
            }
            set {
                this.AccountNumberField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DateTime_Evidence {
            get {
                return this.DateTime_EvidenceField;
            }
            set {
                this.DateTime_EvidenceField = value;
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
        public decimal Price_ToPay {
            get {
                return this.Price_ToPayField;
            }
            set {
                this.Price_ToPayField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal Price_Total {
            get {
                return this.Price_TotalField;
            }
            set {
                this.Price_TotalField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Room_Name {
            get {
                return this.Room_NameField;
            }
            set {
                this.Room_NameField = value;
            }
        }
    }
}

namespace OBERONCashRegisterService {
    /// <summary>
    /// Reply wrapper whose data is one FoodMenuInfo object, not an array. It is null when the reply
    /// leaves it out.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ResultValueOfFoodMenuInfoVItBpPfV", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class ResultValueOfFoodMenuInfoVItBpPfV {
        
        private OBERONCashRegisterService.FoodMenuInfo dataField;
        
        private string descriptionField;
        
        private int errNumberField;
        
        private bool resultField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public OBERONCashRegisterService.FoodMenuInfo data {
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
    /// <summary>
    /// Menu information held as six string members, each passed through unchanged; none is trimmed,
    /// checked or given a default beyond null.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Runtime.Serialization.DataContractAttribute(Name="FoodMenuInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class FoodMenuInfo {
        
        private string AlergensField;
        
        private string NameField;
        
        private string OpenHoursField;
        
        /// <summary>
        /// The property names TextBootom and Alergens are also the member names the serializer
        /// matches. Changing either spelling would stop that member from being read or written.
        /// </summary>
        private string TextBootomField;
        
        private string TextTopField;
        
        private string WelcomeTextField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Alergens {
            get {
                return this.AlergensField;
            }
            set {
                this.AlergensField = value;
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
        public string OpenHours {
            get {
                return this.OpenHoursField;
            }
            set {
                this.OpenHoursField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string TextBootom {
            get {
                return this.TextBootomField;
            }
            set {
                this.TextBootomField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string TextTop {
            get {
                return this.TextTopField;
            }
            set {
                this.TextTopField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string WelcomeText {
            get {
                return this.WelcomeTextField;
            }
            set {
                this.WelcomeTextField = value;
            }
        }
    }
}

namespace OBERONCashRegisterService {
    public partial class BillOpenItem {
        
        // copy of the item (all its members are values or strings), used by the demo client when it merges and moves items
        public OBERONCashRegisterService.BillOpenItem Clone() {
            // MemberwiseClone makes a new object of the same runtime type without running a
            // constructor and copies each field as it is. Value and string fields then change
            // independently in each copy. The partial keyword joins this method to the other
            // declaration of BillOpenItem in this namespace.
            return ((OBERONCashRegisterService.BillOpenItem)(this.MemberwiseClone()));
        }
    }
}
