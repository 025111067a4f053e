namespace OBERONCashRegisterService {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BillOpenItem", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public partial class BillOpenItem {
        
        private decimal amountField;
        
        private string cashRegisterCodeField;
        
        private bool courseSeparatorAfterField;
        
        private string dateTimeField;
        
        private decimal discountPercentField;
        
        private string externalGUIDField;
        
        private long iDNumField;
        
        private long iDNumStockField;
        
        private long iDNumStockCardField;
        
        private string nameField;
        
        private string noticeField;
        
        private string numberField;
        
        private string numberLinkedItemField;
        
        private decimal priceWithVATField;
        
        private decimal priceWithVATUnitField;
        
        private decimal priceWithVATWithoutDiscountField;
        
        private int printerOrderFlagField;
        
        private string printerOrderNoticeField;
        
        private string unitField;
        
        private string userAddField;
        
        private byte vatRateField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal Amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CashRegisterCode {
            get {
                return this.cashRegisterCodeField;
            }
            set {
                this.cashRegisterCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool CourseSeparatorAfter {
            get {
                return this.courseSeparatorAfterField;
            }
            set {
                this.courseSeparatorAfterField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DateTime {
            get {
                return this.dateTimeField;
            }
            set {
                this.dateTimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal DiscountPercent {
            get {
                return this.discountPercentField;
            }
            set {
                this.discountPercentField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExternalGUID {
            get {
                return this.externalGUIDField;
            }
            set {
                this.externalGUIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long IDNum {
            get {
                return this.iDNumField;
            }
            set {
                this.iDNumField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long IDNumStock {
            get {
                return this.iDNumStockField;
            }
            set {
                this.iDNumStockField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long IDNumStockCard {
            get {
                return this.iDNumStockCardField;
            }
            set {
                this.iDNumStockCardField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Notice {
            get {
                return this.noticeField;
            }
            set {
                this.noticeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NumberLinkedItem {
            get {
                return this.numberLinkedItemField;
            }
            set {
                this.numberLinkedItemField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PriceWithVAT {
            get {
                return this.priceWithVATField;
            }
            set {
                this.priceWithVATField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PriceWithVATUnit {
            get {
                return this.priceWithVATUnitField;
            }
            set {
                this.priceWithVATUnitField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PriceWithVATWithoutDiscount {
            get {
                return this.priceWithVATWithoutDiscountField;
            }
            set {
                this.priceWithVATWithoutDiscountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PrinterOrderFlag {
            get {
                return this.printerOrderFlagField;
            }
            set {
                this.printerOrderFlagField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PrinterOrderNotice {
            get {
                return this.printerOrderNoticeField;
            }
            set {
                this.printerOrderNoticeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Unit {
            get {
                return this.unitField;
            }
            set {
                this.unitField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserAdd {
            get {
                return this.userAddField;
            }
            set {
                this.userAddField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte VatRate {
            get {
                return this.vatRateField;
            }
            set {
                this.vatRateField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ResultValueOfArrayOfBillOpenVItBpPfV", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class ResultValueOfArrayOfBillOpenVItBpPfV {
        
        private BillOpen[] dataField;
        
        private string descriptionField;
        
        private int errNumberField;
        
        private bool resultField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BillOpen[] data {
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
    [System.Runtime.Serialization.DataContractAttribute(Name="ResultValueOfArrayOfBillOpenDefinitionVItBpPfV", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class ResultValueOfArrayOfBillOpenDefinitionVItBpPfV {
        
        private BillOpenDefinition[] dataField;
        
        private string descriptionField;
        
        private int errNumberField;
        
        private bool resultField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BillOpenDefinition[] data {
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
    [System.Runtime.Serialization.DataContractAttribute(Name="BillOpenDefinition", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class BillOpenDefinition {
        
        private string colorField;
        
        private long iDNumField;
        
        private string imageNameField;
        
        private string nameField;
        
        private int numberField;
        
        private long sortingField;
        
        private string spaceField;
        
        private string zoneField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long IDNum {
            get {
                return this.iDNumField;
            }
            set {
                this.iDNumField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ImageName {
            get {
                return this.imageNameField;
            }
            set {
                this.imageNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long Sorting {
            get {
                return this.sortingField;
            }
            set {
                this.sortingField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Space {
            get {
                return this.spaceField;
            }
            set {
                this.spaceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Zone {
            get {
                return this.zoneField;
            }
            set {
                this.zoneField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ResultValueOflong", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class ResultValueOflong {
        
        private long dataField;
        
        private string descriptionField;
        
        private int errNumberField;
        
        private bool resultField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long data {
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
    [System.Runtime.Serialization.DataContractAttribute(Name="ResultValueOfArrayOflonguHEDJ7Dj", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class ResultValueOfArrayOflonguHEDJ7Dj {
        
        private long[] dataField;
        
        private string descriptionField;
        
        private int errNumberField;
        
        private bool resultField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long[] data {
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
    [System.Runtime.Serialization.DataContractAttribute(Name="BillOpenStateArg", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class BillOpenStateArg {
        
        private long iDNumBillOpenField;
        
        private decimal tipsPreparationField;
        
        private decimal tipsServiceField;
        
        private bool userCallServiceField;
        
        private BillOpen.enm_IsUserRequiredPayment userRequiredPaymentField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long IDNumBillOpen {
            get {
                return this.iDNumBillOpenField;
            }
            set {
                this.iDNumBillOpenField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TipsPreparation {
            get {
                return this.tipsPreparationField;
            }
            set {
                this.tipsPreparationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TipsService {
            get {
                return this.tipsServiceField;
            }
            set {
                this.tipsServiceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool UserCallService {
            get {
                return this.userCallServiceField;
            }
            set {
                this.userCallServiceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BillOpen.enm_IsUserRequiredPayment UserRequiredPayment {
            get {
                return this.userRequiredPaymentField;
            }
            set {
                this.userRequiredPaymentField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BillComputeArg", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class BillComputeArg {
        
        private long iDNumBillOpenField;
        
        private long iDNumHotelAccountField;
        
        private bool ignoreSendToFiscalDeviceField;
        
        private string ignoreSendToFiscalDevice_BillJournalTXTDataField;
        
        private string ignoreSendToFiscalDevice_BillNumberField;
        
        private string ignoreSendToFiscalDevice_FSNumberField;
        
        private BillComputePaymentTypeItem[] paymentTypesField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long IDNumBillOpen {
            get {
                return this.iDNumBillOpenField;
            }
            set {
                this.iDNumBillOpenField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long IDNumHotelAccount {
            get {
                return this.iDNumHotelAccountField;
            }
            set {
                this.iDNumHotelAccountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IgnoreSendToFiscalDevice {
            get {
                return this.ignoreSendToFiscalDeviceField;
            }
            set {
                this.ignoreSendToFiscalDeviceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IgnoreSendToFiscalDevice_BillJournalTXTData {
            get {
                return this.ignoreSendToFiscalDevice_BillJournalTXTDataField;
            }
            set {
                this.ignoreSendToFiscalDevice_BillJournalTXTDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IgnoreSendToFiscalDevice_BillNumber {
            get {
                return this.ignoreSendToFiscalDevice_BillNumberField;
            }
            set {
                this.ignoreSendToFiscalDevice_BillNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IgnoreSendToFiscalDevice_FSNumber {
            get {
                return this.ignoreSendToFiscalDevice_FSNumberField;
            }
            set {
                this.ignoreSendToFiscalDevice_FSNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BillComputePaymentTypeItem[] PaymentTypes {
            get {
                return this.paymentTypesField;
            }
            set {
                this.paymentTypesField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BillComputePaymentTypeItem", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class BillComputePaymentTypeItem {
        
        private string paymentTypeField;
        
        private decimal price_PaymentTypeField;
        
        private decimal price_PaymentType_PennyField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PaymentType {
            get {
                return this.paymentTypeField;
            }
            set {
                this.paymentTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal Price_PaymentType {
            get {
                return this.price_PaymentTypeField;
            }
            set {
                this.price_PaymentTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal Price_PaymentType_Penny {
            get {
                return this.price_PaymentType_PennyField;
            }
            set {
                this.price_PaymentType_PennyField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BillOpenDoBankTerminalArg", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class BillOpenDoBankTerminalArg {
        
        private long iDNumBillOpenField;
        
        private string paymentTypeNameField;
        
        private decimal transactionPriceField;
        
        private decimal transactionPriceTipsField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long IDNumBillOpen {
            get {
                return this.iDNumBillOpenField;
            }
            set {
                this.iDNumBillOpenField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string PaymentTypeName {
            get {
                return this.paymentTypeNameField;
            }
            set {
                this.paymentTypeNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TransactionPrice {
            get {
                return this.transactionPriceField;
            }
            set {
                this.transactionPriceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TransactionPriceTips {
            get {
                return this.transactionPriceTipsField;
            }
            set {
                this.transactionPriceTipsField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BillOpenPaymentArg", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class BillOpenPaymentArg {
        
        private long iDNumBillOpenField;
        
        private string terminalIDField;
        
        private string transactionDateTimeField;
        
        private string transactionIDField;
        
        private string transactionInfoTextField;
        
        private decimal transactionPriceField;
        
        private decimal transactionPriceTipsField;
        
        private BillOpenPaymentArg.enm_TransactionState transactionStateField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long IDNumBillOpen {
            get {
                return this.iDNumBillOpenField;
            }
            set {
                this.iDNumBillOpenField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TerminalID {
            get {
                return this.terminalIDField;
            }
            set {
                this.terminalIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TransactionDateTime {
            get {
                return this.transactionDateTimeField;
            }
            set {
                this.transactionDateTimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TransactionID {
            get {
                return this.transactionIDField;
            }
            set {
                this.transactionIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TransactionInfoText {
            get {
                return this.transactionInfoTextField;
            }
            set {
                this.transactionInfoTextField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TransactionPrice {
            get {
                return this.transactionPriceField;
            }
            set {
                this.transactionPriceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TransactionPriceTips {
            get {
                return this.transactionPriceTipsField;
            }
            set {
                this.transactionPriceTipsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BillOpenPaymentArg.enm_TransactionState TransactionState {
            get {
                return this.transactionStateField;
            }
            set {
                this.transactionStateField = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
        [System.Runtime.Serialization.DataContractAttribute(Name="BillOpenPaymentArg.enm_TransactionState", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
        public enum enm_TransactionState : byte {
            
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetOrdersArg", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class GetOrdersArg {
        
        private int historyIntervalField;
        
        private byte[] printerNumbersField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int HistoryInterval {
            get {
                return this.historyIntervalField;
            }
            set {
                this.historyIntervalField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] PrinterNumbers {
            get {
                return this.printerNumbersField;
            }
            set {
                this.printerNumbersField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ResultValueOfGetOrdersReturnValueVItBpPfV", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class ResultValueOfGetOrdersReturnValueVItBpPfV {
        
        private GetOrdersReturnValue dataField;
        
        private string descriptionField;
        
        private int errNumberField;
        
        private bool resultField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public GetOrdersReturnValue data {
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
    [System.Runtime.Serialization.DataContractAttribute(Name="GetOrdersReturnValue", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class GetOrdersReturnValue {
        
        private CashRegisterOrderSummaryItem[] orderSummaryItemsField;
        
        private CashRegisterOrder[] ordersField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CashRegisterOrderSummaryItem[] OrderSummaryItems {
            get {
                return this.orderSummaryItemsField;
            }
            set {
                this.orderSummaryItemsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CashRegisterOrder[] Orders {
            get {
                return this.ordersField;
            }
            set {
                this.ordersField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CashRegisterOrderSummaryItem", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class CashRegisterOrderSummaryItem {
        
        private decimal amountField;
        
        private string cashRegisterCodeField;
        
        private long iDNumStockField;
        
        private long iDNumStockCardField;
        
        private string nameField;
        
        private string numberField;
        
        private decimal priceWithVATField;
        
        private decimal priceWithVATUnitField;
        
        private string unitField;
        
        private byte vatRateField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal Amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CashRegisterCode {
            get {
                return this.cashRegisterCodeField;
            }
            set {
                this.cashRegisterCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long IDNumStock {
            get {
                return this.iDNumStockField;
            }
            set {
                this.iDNumStockField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long IDNumStockCard {
            get {
                return this.iDNumStockCardField;
            }
            set {
                this.iDNumStockCardField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PriceWithVAT {
            get {
                return this.priceWithVATField;
            }
            set {
                this.priceWithVATField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PriceWithVATUnit {
            get {
                return this.priceWithVATUnitField;
            }
            set {
                this.priceWithVATUnitField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Unit {
            get {
                return this.unitField;
            }
            set {
                this.unitField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte VatRate {
            get {
                return this.vatRateField;
            }
            set {
                this.vatRateField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CashRegisterOrder", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class CashRegisterOrder {
        
        private string bIllOpen_NameField;
        
        private int bIllOpen_NumberField;

        private string dateTimeDeliveryField;
        
        private string dateTimeOrderField;
        
        private string dateTimeTakeOutField;
        
        private CashRegisterOrderItem[] itemsField;
        
        private string orderNumberField;
        
        private string user_AddField;
        
        private int visibleIndexField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BillOpen_Name {
            get {
                return this.bIllOpen_NameField;
            }
            set {
                this.bIllOpen_NameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int BillOpen_Number {
            get {
                return this.bIllOpen_NumberField;
            }
            set {
                this.bIllOpen_NumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DateTimeDelivery {
            get {
                return this.dateTimeDeliveryField;
            }
            set {
                this.dateTimeDeliveryField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DateTimeOrder {
            get {
                return this.dateTimeOrderField;
            }
            set {
                this.dateTimeOrderField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DateTimeTakeOut {
            get {
                return this.dateTimeTakeOutField;
            }
            set {
                this.dateTimeTakeOutField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public CashRegisterOrderItem[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OrderNumber {
            get {
                return this.orderNumberField;
            }
            set {
                this.orderNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string User_Add {
            get {
                return this.user_AddField;
            }
            set {
                this.user_AddField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int VisibleIndex {
            get {
                return this.visibleIndexField;
            }
            set {
                this.visibleIndexField = value;
            }
        }
    }
}
