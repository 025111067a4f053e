namespace OBERONCashRegisterService {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Runtime.Serialization.DataContractAttribute(Name="StockCardDetail", Namespace="http://schemas.datacontract.org/2004/07/Zalvono.OBERON.Services.OBERONCashRegister")]
    public class StockCardDetail {

        private string allergensField;

        private string descriptionField;

        private byte[][] imagesField;

        private string nutritionField;

        private long stockCardIDNumField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Allergens {
            get {
                return this.allergensField;
            }
            set {
                this.allergensField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[][] Images {
            get {
                return this.imagesField;
            }
            set {
                this.imagesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Nutrition {
            get {
                return this.nutritionField;
            }
            set {
                this.nutritionField = value;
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
    }
}
