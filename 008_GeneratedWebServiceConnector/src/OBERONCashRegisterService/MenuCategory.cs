namespace OBERONCashRegisterService {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MenuCategory", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class MenuCategory {
        
        private byte[] imageField;
        
        private string itemColorField;
        
        private int itemsPriorityField;
        
        private string nameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] Image {
            get {
                return this.imageField;
            }
            set {
                this.imageField = value;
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ItemsPriority {
            get {
                return this.itemsPriorityField;
            }
            set {
                this.itemsPriorityField = value;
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
