namespace OBERONCashRegisterService {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="StockCards_Update_SpecificationsArg", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class StockCards_Update_SpecificationsArg {
        
        private string[] specificationsField;
        
        private long stockCardIDNumField;
        
        private long stockIDNumField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] Specifications {
            get {
                return this.specificationsField;
            }
            set {
                this.specificationsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long StockCardIDNum {
            get {
                return this.stockCardIDNumField;
            }
            set {
                this.stockCardIDNumField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long StockIDNum {
            get {
                return this.stockIDNumField;
            }
            set {
                this.stockIDNumField = value;
            }
        }
    }
}
