namespace OBERONCashRegisterService {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="StockCard", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class StockCard {

        private decimal amountField;

        private string barcodeField;

        private string cashRegisterCodeField;

        private string cashRegisterCode_LinkedItemField;

        private long iDNumField;

        private long iDNum_StockField;

        private byte[] imageSmallField;

        private string imageSmallTypeField;

        private string itemColorField;

        private string locationField;

        private string menuCategoryField;

        private string nameField;

        private string numberField;

        private string numberLinkedItemField;

        private decimal priceWithVAT1Field;

        private decimal priceWithVAT2Field;

        private decimal priceWithVAT3Field;

        private decimal priceWithVAT4Field;

        private byte printerOrderField;

        private byte printerOrderCopyField;

        private string textAdditionalField;

        private bool unavailableField;

        private string unitField;

        private byte vATRateField;

        private string eMenuAmountTextField;

        private string[] eMenuSideDishCodesField;

        private bool eMenuSpecificationIsRequiredField;

        private string[] eMenuSpecificationsField;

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
        public string Barcode {
            get {
                return this.barcodeField;
            }
            set {
                this.barcodeField = value;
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
        public string CashRegisterCode_LinkedItem {
            get {
                return this.cashRegisterCode_LinkedItemField;
            }
            set {
                this.cashRegisterCode_LinkedItemField = value;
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
        public long IDNum_Stock {
            get {
                return this.iDNum_StockField;
            }
            set {
                this.iDNum_StockField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] ImageSmall {
            get {
                return this.imageSmallField;
            }
            set {
                this.imageSmallField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ImageSmallType {
            get {
                return this.imageSmallTypeField;
            }
            set {
                this.imageSmallTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemColor {
            get {
                return this.itemColorField;
            }
            set {
                this.itemColorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Location {
            get {
                return this.locationField;
            }
            set {
                this.locationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MenuCategory {
            get {
                return this.menuCategoryField;
            }
            set {
                this.menuCategoryField = value;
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
        public string NumberLinkedItem {
            get {
                return this.numberLinkedItemField;
            }
            set {
                this.numberLinkedItemField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PriceWithVAT1 {
            get {
                return this.priceWithVAT1Field;
            }
            set {
                this.priceWithVAT1Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PriceWithVAT2 {
            get {
                return this.priceWithVAT2Field;
            }
            set {
                this.priceWithVAT2Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PriceWithVAT3 {
            get {
                return this.priceWithVAT3Field;
            }
            set {
                this.priceWithVAT3Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PriceWithVAT4 {
            get {
                return this.priceWithVAT4Field;
            }
            set {
                this.priceWithVAT4Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte PrinterOrder {
            get {
                return this.printerOrderField;
            }
            set {
                this.printerOrderField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte PrinterOrderCopy {
            get {
                return this.printerOrderCopyField;
            }
            set {
                this.printerOrderCopyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TextAdditional {
            get {
                return this.textAdditionalField;
            }
            set {
                this.textAdditionalField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Unavailable {
            get {
                return this.unavailableField;
            }
            set {
                this.unavailableField = value;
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
        public byte VATRate {
            get {
                return this.vATRateField;
            }
            set {
                this.vATRateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string eMenuAmountText {
            get {
                return this.eMenuAmountTextField;
            }
            set {
                this.eMenuAmountTextField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string[] eMenuSideDishCodes {
            get {
                return this.eMenuSideDishCodesField;
            }
            set {
                this.eMenuSideDishCodesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool eMenuSpecificationIsRequired {
            get {
                return this.eMenuSpecificationIsRequiredField;
            }
            set {
                this.eMenuSpecificationIsRequiredField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string[] eMenuSpecifications {
            get {
                return this.eMenuSpecificationsField;
            }
            set {
                this.eMenuSpecificationsField = value;
            }
        }
    }
}
