namespace OBERONCashRegisterService {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SetOrderVisibleIndexArg", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class SetOrderVisibleIndexArg {
        
        private enm_OrderVisibleIndexMovementMethod movementMethodField;
        
        private string orderNumberField;
        
        private byte[] printerNumbersField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public enm_OrderVisibleIndexMovementMethod MovementMethod {
            get {
                return this.movementMethodField;
            }
            set {
                this.movementMethodField = value;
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
        public byte[] PrinterNumbers {
            get {
                return this.printerNumbersField;
            }
            set {
                this.printerNumbersField = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
        [System.Runtime.Serialization.DataContractAttribute(Name="SetOrderVisibleIndexArg.enm_OrderVisibleIndexMovementMethod", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
        public enum enm_OrderVisibleIndexMovementMethod : byte {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            First,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Previous,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Next,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Last,
        }
    }
}
