namespace OBERONCashRegisterService {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CashRegister_Delete_PrinterTextArg", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class CashRegister_Delete_PrinterTextArg {
        
        private string specificationField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Specification {
            get {
                return this.specificationField;
            }
            set {
                this.specificationField = value;
            }
        }
    }
}
