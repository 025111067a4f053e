namespace OBERONCashRegisterService {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetStockCardDetailArg", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class GetStockCardDetailArg {
        
        private long stockCardIDNumField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long StockCardIDNum {
            get {
                return this.stockCardIDNumField;
            }
            set {
                this.stockCardIDNumField = value;
            }
        }
    }
}
