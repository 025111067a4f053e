namespace OBERONCashRegisterService {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Language", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class Language {
        
        private string langCodeField;
        
        private string nameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LangCode {
            get {
                return this.langCodeField;
            }
            set {
                this.langCodeField = value;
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
    }
}
