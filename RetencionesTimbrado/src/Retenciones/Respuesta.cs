namespace RetencionesTimbrado.Retenciones {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://ixvarel.net/wsgeretenciones/")]
    public class Respuesta {
        
        private bool errorField;
        
        private int errorCodeField;
        
        private string errorDescriptionField;
        
        private string resultDocumentContentField;
        
        /// <remarks/>
        public bool Error {
            get {
                return this.errorField;
            }
            set {
                this.errorField = value;
            }
        }
        
        /// <remarks/>
        public int ErrorCode {
            get {
                return this.errorCodeField;
            }
            set {
                this.errorCodeField = value;
            }
        }
        
        /// <remarks/>
        public string ErrorDescription {
            get {
                return this.errorDescriptionField;
            }
            set {
                this.errorDescriptionField = value;
            }
        }
        
        /// <remarks/>
        public string ResultDocumentContent {
            get {
                return this.resultDocumentContentField;
            }
            set {
                this.resultDocumentContentField = value;
            }
        }
    }
}
