namespace dravodor.edicom.wsgecfdi {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1067.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://cfdi.example/wsgecfdi/")]
    public class respuestaTimbrar {
        
        private long errorCodigoField;
        
        private string errorDescripcionField;
        
        private byte[] cfdiField;
        
        /// <remarks/>
        public long ErrorCodigo {
            get {
                return this.errorCodigoField;
            }
            set {
                this.errorCodigoField = value;
            }
        }
        
        /// <remarks/>
        public string ErrorDescripcion {
            get {
                return this.errorDescripcionField;
            }
            set {
                this.errorDescripcionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] cfdi {
            get {
                return this.cfdiField;
            }
            set {
                this.cfdiField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1067.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://cfdi.example/wsgecfdi/")]
    public class respuestaCancelacion {
        
        private long errorCodigoField;
        
        private string errorDescripcionField;
        
        private string ackField;
        
        private string textField;
        
        private string[] uuidField;
        
        /// <remarks/>
        public long ErrorCodigo {
            get {
                return this.errorCodigoField;
            }
            set {
                this.errorCodigoField = value;
            }
        }
        
        /// <remarks/>
        public string ErrorDescripcion {
            get {
                return this.errorDescripcionField;
            }
            set {
                this.errorDescripcionField = value;
            }
        }
        
        /// <remarks/>
        public string ack {
            get {
                return this.ackField;
            }
            set {
                this.ackField = value;
            }
        }
        
        /// <remarks/>
        public string text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
        
        /// <remarks/>
        public string[] uuid {
            get {
                return this.uuidField;
            }
            set {
                this.uuidField = value;
            }
        }
    }
}
