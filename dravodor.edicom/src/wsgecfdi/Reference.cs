namespace dravodor.edicom.wsgecfdi {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="svCFDISoapBinding", Namespace="https://cfdi.example/wsgecfdi/")]
    public partial class svCFDI : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public svCFDI() {
            string urlSetting = global::System.Configuration.ConfigurationManager.AppSettings["dravodor_edicom_wsgecfdi_svCFDI"];
            if ((urlSetting != null)) {
                this.Url = urlSetting;
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://cfdi.example/wsgecfdi/obtenerCFDI", RequestNamespace="https://cfdi.example/wsgecfdi/", ResponseNamespace="https://cfdi.example/wsgecfdi/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public respuestaTimbrar obtenerCFDI([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] comprimido, string nic, string password, string referencia, string idSucursal) {
            object[] results = this.Invoke("obtenerCFDI", new object[] {
                        comprimido,
                        nic,
                        password,
                        referencia,
                        idSucursal});
            return ((respuestaTimbrar)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://cfdi.example/wsgecfdi/recuperarCFDI", RequestNamespace="https://cfdi.example/wsgecfdi/", ResponseNamespace="https://cfdi.example/wsgecfdi/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public respuestaTimbrar recuperarCFDI(string nic, string password, string referencia) {
            object[] results = this.Invoke("recuperarCFDI", new object[] {
                        nic,
                        password,
                        referencia});
            return ((respuestaTimbrar)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://cfdi.example/wsgecfdi/cancelarCFDI", RequestNamespace="https://cfdi.example/wsgecfdi/", ResponseNamespace="https://cfdi.example/wsgecfdi/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public respuestaCancelacion cancelarCFDI(string nic, string password, string rfcEmisor, string[] uuid_idCFDi, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] pfx, string pwdLlavePrivada) {
            object[] results = this.Invoke("cancelarCFDI", new object[] {
                        nic,
                        password,
                        rfcEmisor,
                        uuid_idCFDi,
                        pfx,
                        pwdLlavePrivada});
            return ((respuestaCancelacion)(results[0]));
        }
    }
    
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
