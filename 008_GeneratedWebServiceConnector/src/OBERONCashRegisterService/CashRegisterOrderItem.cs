namespace OBERONCashRegisterService {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CashRegisterOrderItem", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class CashRegisterOrderItem {
        
        private decimal amountField;

        private string billOpen_NameField;
        
        private int billOpen_NumberField;
        
        private string billOpen_SubBillNameField;
        
        private string cashRegisterCodeField;
        
        private bool courseSeparatorAfterField;
        
        private string dateTimeDeliveryField;
        
        private string dateTimeOrderField;
        
        private string dateTimeTakeOutField;
        
        private long iDNumStockField;
        
        private long iDNumStockCardField;
        
        private long iDNum_BillItemField;
        
        private enm_ItemType itemTypeField;
        
        private string menuCategoryField;
        
        private string nameField;
        
        private string noticeField;
        
        private string numberField;
        
        private byte preparation_PrinterField;
        
        private byte preparation_PrinterCopyField;
        
        private decimal priceWithVATField;
        
        private decimal priceWithVATUnitField;
        
        private string unitField;
        
        private string userAddField;
        
        private byte vatRateField;
        
        private int visibleIndexField;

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
        public string BillOpen_Name {
            get {
                return this.billOpen_NameField;
            }
            set {
                this.billOpen_NameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int BillOpen_Number {
            get {
                return this.billOpen_NumberField;
            }
            set {
                this.billOpen_NumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BillOpen_SubBillName {
            get {
                return this.billOpen_SubBillNameField;
            }
            set {
                this.billOpen_SubBillNameField = value;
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
        public long IDNum_BillItem {
            get {
                return this.iDNum_BillItemField;
            }
            set {
                this.iDNum_BillItemField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public enm_ItemType ItemType {
            get {
                return this.itemTypeField;
            }
            set {
                this.itemTypeField = value;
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
        public byte Preparation_Printer {
            get {
                return this.preparation_PrinterField;
            }
            set {
                this.preparation_PrinterField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte Preparation_PrinterCopy {
            get {
                return this.preparation_PrinterCopyField;
            }
            set {
                this.preparation_PrinterCopyField = value;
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int VisibleIndex {
            get {
                return this.visibleIndexField;
            }
            set {
                this.visibleIndexField = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
        [System.Runtime.Serialization.DataContractAttribute(Name="CashRegisterOrderItem.enm_ItemType", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
        public enum enm_ItemType {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Order,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Annulment,
        }
    }
}
