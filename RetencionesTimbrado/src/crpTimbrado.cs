using System;
using System.Linq;
using System.Xml;
using System.IO;
// Inluir el adaptador
using RetencionesTimbrado.Retenciones;

namespace RetencionesTimbrado
{
    /// <summary>
    ///  Clase para el timbrado y generación de retenciones
    /// </summary>
    public class crpTimbrado
    {
        private int _ErrCode;
        /// <summary>
        /// Código de error
        /// </summary>
        public int ErrCode
        {
            get { return _ErrCode; }
            private set { _ErrCode = value; }
        }

        private string _ErrDesctiption;
        /// <summary>
        /// Mensaje descriptivo de error
        /// </summary>
        public string ErrDesctiption
        {
            get { return _ErrDesctiption; }
            set { _ErrDesctiption = value; }
        }
        private string _UsrTimbres;
        /// <summary>
        /// Usuario para el timbrado
        /// </summary>
        private string UsrTimbres
        {
            get { return _UsrTimbres; }
            set { _UsrTimbres = value; }
        }
        private string _PwdTimbres;
        /// <summary>
        /// Contraseña para el timbrado
        /// </summary>
        private string PwdTimbres
        {
            get { return _PwdTimbres; }
            set { _PwdTimbres = value; }
        }
        private string _SucTimbres;
        /// <summary>
        /// Sucursal a la que se le hará el cargo del servicio
        /// </summary>
        private string SucTimbres
        {
            get { return _SucTimbres; }
            set { _SucTimbres = value; }
        }
        /// <summary>
        /// Establece los valores necesarios para el timbrado
        /// </summary>
        /// <param name="UsrTimbres">Usuario para el timbrado</param>
        /// <param name="PwdTimbres">Contraseña para el timbrado</param>
        /// <param name="SucTimbres">Sucursal a la que se le hará el cargo del servicio</param>
        public void EstablecerCredenciales(string UsrTimbres, string PwdTimbres, string SucTimbres)
        {
            if (String.IsNullOrEmpty(UsrTimbres) || String.IsNullOrEmpty(PwdTimbres))
                throw new Exception("Error al establecer las credenciales, el usuario y la contraseña son obligatorios.");
                
            this.UsrTimbres = UsrTimbres;
            this.PwdTimbres = PwdTimbres;
            this.SucTimbres = SucTimbres;
        }
        #region Timbrar
        /// <summary>
        /// Permite la generación del timbre de una retención.
        /// </summary>
        /// <param name="XMLContent">XML de la retención. El layout debe ser igual al del SAT considerando los namespaces de la página de ixvarel.net (tutorial)</param>
        /// <param name="CertifiedXMLPath">Ruta en donde se guardará el XML timbrado por ixvarel.net</param>
        /// <param name="TipoRetencion">1: Otorgamiento del servicio, 2: Acreditamiento en un sistema electrónico</param>
        /// <param name="Version">Versión del layout: 1.0, 2.0</param>
        /// <param name="GUIDRegistro">Identificador único del registro en la tabla de timbres...: Recomendación GUID</param>
        /// <returns>En caso de haber un error en el timbrado retorna FALSE</returns>
        public bool timbrarRetenciones(string XMLContent, string CertifiedXMLPath, int TipoRetencion, string Version, string GUIDRegistro)
        {
            srvRetenciones webService = new srvRetenciones();                       
            Respuesta resp = null;

            // Any failure from the web service, file I/O or XML parsing ends in the catch below,
            // so callers see only false with ErrCode 99 and the exception message; the method
            // never throws.
            try
            {
                resp = webService.Timbrar(XMLContent, UsrTimbres, PwdTimbres, SucTimbres, GUIDRegistro);
                //Valida error
                if (resp.Error)
                {
                    // Error code -99 is treated as "already stamped": instead of failing, the
                    // stamped document is fetched again with an id built from the emitter RFC, the
                    // record GUID and the receiver RFC, so a repeated call with the same
                    // GUIDRegistro still saves the certified XML.
                    if(resp.ErrorCode == -99)
                    {
                        // getIdCFDI returns null when the XML lacks an Emisor or both Nacional and
                        // Extranjero nodes; the recovery call is then made with a null id and its
                        // error is what gets reported.
                        resp = webService.RecuperarCFDI(UsrTimbres, PwdTimbres, getIdCFDI(XMLContent, GUIDRegistro));
                        if (resp.Error)
                        {
                            ErrCode = resp.ErrorCode;
                            ErrDesctiption = resp.ErrorDescription;
                            return false;
                        }
                    }
                    else
                    {
                        ErrCode = resp.ErrorCode;
                        ErrDesctiption = resp.ErrorDescription;
                        return false;
                    }
                }
                
                // The result is not used; getIDRetenciones returns null instead of throwing on a
                // malformed response, so this line never stops the XML from being saved.
                string idRetenciones = getIDRetenciones(resp.ResultDocumentContent);

                //Guarda el XML
                File.WriteAllText(CertifiedXMLPath, resp.ResultDocumentContent);


                return true;
            }
            catch (Exception ex)
            {
                // Code 99 groups every local failure (file access, XML parsing, communication), so
                // it cannot be told apart from a service code of the same value.
                ErrCode = 99;
                ErrDesctiption = ex.Message;
                return false;
            }
            finally
            {
                // The proxy is disposed on every path, including the early returns on service
                // errors.
                webService.Dispose();
                resp = null;
            }
        }

        #endregion
        #region Cancelar retenciones
        /// <summary>
        /// Cancela un CFDI previamente generado
        /// </summary>
        /// <param name="UUID">(String) El UUID a cancelar</param>
        /// <param name="IdCFD">(String) Id del registro de un CFDI (opcional con soporte a discontinuarse)</param>
        /// <param name="RFCEmisor">(String) El RFC del emisor que generó el UUID</param>
        /// <param name="strFecha">(String) En caso de cancelación exitosa la fecha en que se realizó la cancelación será colocada en esta variable: yyyy-mm-ddTHH:mm:ss</param>
        /// <param name="CertPath">(String) Ruta del certificado del emisor</param>
        /// <param name="KeyPath">(String) Ruta de la llave del emisor</param>
        /// <param name="KeyPassword">(String) Contraseña de la llave del emisor</param>
        /// <returns>Valor boleano, en caso de haber un error al solicitar la cancelación del XML retorna FALSE</returns>
        public bool cancelarRetenciones(string UUID, string IdCFD, string RFCEmisor, out string strFecha, string CertPath, string KeyPath, string KeyPassword)
        {
            // strFecha is set to empty first because an out parameter must be assigned on every
            // path, including the error ones.
            strFecha = "";
            Respuesta Resp = null;
            srvRetenciones webService = new srvRetenciones();
            try
            {
                //Convertir el certificado en base 64
                string CertificateContent = Convert.ToBase64String(File.ReadAllBytes(CertPath));
                // The certificate and key files are sent as base64 of their raw bytes; a missing
                // or unreadable file throws and ends in the catch with code 99.
                string KeyContent = Convert.ToBase64String(File.ReadAllBytes(KeyPath));

                //Realizar llamada al método del WS
                Resp = webService.Cancelar(UUID, IdCFD, RFCEmisor, UsrTimbres, PwdTimbres, SucTimbres, CertificateContent, KeyContent, KeyPassword);
                if (Resp.Error)
                {
                    ErrCode = Resp.ErrorCode;
                    ErrDesctiption = Resp.ErrorDescription;
                    return false;
                }
                else
                {
                    // On success the service's ResultDocumentContent carries the cancellation
                    // date, not a document.
                    strFecha = Resp.ResultDocumentContent;
                }

                return true;
            }
            catch (Exception ex)
            {
                ErrCode = 99;
                ErrDesctiption = ex.Message;
                return false;
            }
            finally
            {
                webService.Dispose();
                Resp = null;
            }
        }
        #endregion
        #region GenerarRI (Generar Representación Impresa)
        /// <summary>
        /// Permite generar la representación impresa en formato PDF de un CFDI
        /// </summary>
        /// <param name="XMLCertifiedPath">Path donde se guardará la RI</param>
        /// <param name="Nacional">True, nacional; False, Extranjero</param>
        /// <param name="TemplateName">Nombre de la plantilla. Debe estar en la carpeta Templates de ixvarel y tener permisos de lectura para el usuario CFDiSrvGen</param>
        /// <returns>En caso de haber un error al generar la RI retorna un valor falso (False)</returns>
        public bool generarRepresentacionImpresa(string XMLCertifiedPath, bool Nacional = true,string TemplateName = "Default")
        {
            srvRetenciones srv = new srvRetenciones();
            Respuesta resp = null;
            XmlDocument xd = new XmlDocument();
            try
            {
                xd.LoadXml(File.ReadAllText(XMLCertifiedPath));

                //Asignar la descripción de la retención
                XmlAttribute xDesc;
                // The printable template needs DescRetenc: it is added when absent, and when
                // present it is rewritten from CveRetenc, keeping the existing text only as the
                // suffix of the "Otros" case (key 25).
                if (xd.DocumentElement.Attributes["DescRetenc"] == null)
                {
                    xDesc = xd.CreateAttribute("DescRetenc");
                    // getDescription returns null for an unknown key; CveRetenc itself must exist
                    // or this line throws and the method returns false.
                    xDesc.Value = getDescription(xd.DocumentElement.Attributes["CveRetenc"].Value, "");
                    xd.DocumentElement.Attributes.Append(xDesc);
                }
                else
                {
                    xd.DocumentElement.Attributes["DescRetenc"].Value = getDescription(xd.DocumentElement.Attributes["CveRetenc"].Value, xd.DocumentElement.Attributes["DescRetenc"].Value);
                }

                //Crear elementos extras para la generación de RI rápida
                // The added nodes are created in the root's namespace, so they come out as
                // retenciones:AditionalInfoNode under the root's declared prefix.
                XmlElement AIP = xd.CreateElement("AditionalInfoNode", xd.DocumentElement.NamespaceURI);
                AIP.Prefix = "retenciones";
                //Atributos de AditionalInfoNode
                XmlAttribute MesInic = xd.CreateAttribute("MesInicial");
                XmlAttribute MesFina = xd.CreateAttribute("MesFinal");
                XmlElement periodo = getXMLElement(xd.DocumentElement,"periodo");
                // MesIni and MesFin must be present on the Periodo node; values outside "1" to
                // "12" give an empty month name rather than an error.
                MesInic.Value = getMonthName(periodo.Attributes["MesIni"].Value);
                MesFina.Value = getMonthName(periodo.Attributes["MesFin"].Value);
                AIP.Attributes.Append(MesInic);
                AIP.Attributes.Append(MesFina);
                //Crear atributos de de AIP
                XmlElement pTotales = getXMLElement(xd.DocumentElement, "Totales");
                // Each child of Totales must be an element (a comment or text node would fail the
                // cast) and must carry TipoPagoRet and montoRet; BaseRet defaults to "0" and
                // Impuesto to an empty tax name.
                foreach (XmlElement cTot in pTotales.ChildNodes)
                {
                    XmlAttribute TipoPago = xd.CreateAttribute("TipoPago");
                    XmlAttribute BasePago = xd.CreateAttribute("BasePago");
                    XmlAttribute TipoImpu = xd.CreateAttribute("TipoImpu");
                    XmlAttribute ImporRet = xd.CreateAttribute("ImporRet");

                    TipoPago.Value = cTot.Attributes["TipoPagoRet"].Value;
                    BasePago.Value = cTot.Attributes["BaseRet"] == null? "0":cTot.Attributes["BaseRet"].Value;
                    TipoImpu.Value = cTot.Attributes["Impuesto"] == null ? "" : getImpuesto(cTot.Attributes["Impuesto"].Value);
                    ImporRet.Value = cTot.Attributes["montoRet"].Value;

                    XmlElement AIPDetail = xd.CreateElement("AditionalInfoDetail", xd.DocumentElement.NamespaceURI);
                    AIPDetail.Prefix = "retenciones";
                    AIPDetail.Attributes.Append(TipoPago);
                    AIPDetail.Attributes.Append(BasePago);
                    AIPDetail.Attributes.Append(TipoImpu);
                    AIPDetail.Attributes.Append(ImporRet);

                    AIP.AppendChild(AIPDetail);
                }

                //Buscar el elemento del TFD y declarar el namespace de TFD y agregarlo al elemento RAIZ para el PDF
                XmlElement TFD = getXMLElement(xd.DocumentElement, "timbrefiscaldigital");

                // The tfd prefix is declared on the root because the generator reads the whole
                // document from the root, and the prefix would otherwise be declared only on the
                // stamp node.
                XmlAttribute NSTFD = xd.CreateAttribute("xmlns:tfd");
                NSTFD.Value = TFD.NamespaceURI;
                // If the root has no xmlns:retenciones attribute the reference is null and the
                // declaration is added at the start of the attribute list.
                xd.DocumentElement.Attributes.InsertAfter(NSTFD, xd.DocumentElement.Attributes["xmlns:retenciones"]);
                //Esquemas del TFD
                try
                {
                    // The stamp's schema location is appended to the root's list; the empty catch
                    // lets rendering continue when either attribute is missing.
                    XmlAttribute schemaLocation = xd.DocumentElement.Attributes["xsi:schemaLocation"];
                    schemaLocation.Value = schemaLocation.Value + " " + TFD.Attributes["xsi:schemaLocation"].Value;
                }
                catch (Exception)
                {
                }

                // The extra node is appended only after all lookups, so getXMLElement searches
                // never reach the added nodes.
                xd.DocumentElement.AppendChild(AIP);
                
                
                resp = srv.GenerarRI(xd.InnerXml, Nacional, TemplateName);
                if (resp.Error)
                {
                    //En caso de error Descargar la RI manualmente con el XMLComplete...o contactar soporte certificación
                    ErrCode = resp.ErrorCode;
                    ErrDesctiption = resp.ErrorDescription;
                    return false;
                }
                //Guardar el PDF en la ruta seleccionada
                Byte[] arrPDF = Convert.FromBase64String(resp.ResultDocumentContent);
                File.WriteAllBytes(Path.ChangeExtension(XMLCertifiedPath, "pdf"), arrPDF);

                return true;
            }
            catch (Exception ex)
            {

                ErrCode = 99;
                ErrDesctiption = ex.Message;
                return false;

            }
            finally
            {
                srv.Dispose();
                resp = null;
                xd = null;
            }
        }

        #endregion

        #region privados

        /// <summary>
        /// Realiza la validación del XML para verificar si se trata de un XML de retenciones
        /// </summary>
        private bool validateXML(string XMLContent)
        {
            try
            {
                XmlDocument xd = new XmlDocument();
                xd.LoadXml(XMLContent);

                // The check depends only on the root prefix, so a document that uses the
                // retenciones namespace under another prefix is rejected.
                if (xd.DocumentElement.Prefix == "retenciones")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                ErrCode = 99; //En caso de error... por el momento el 99 abarcará todos los errores de validación del cliente
                ErrDesctiption = ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Obtiene el nodo XML de una ruta especificada
        /// </summary>
        /// <param name="MainElement">Elemento raíz a buscar</param>
        /// <param name="ElementName">Nombre que se desea obtener</param>
        /// <returns></returns>
        private XmlElement getXMLElement(XmlElement MainElement, string ElementName)
        {
            // The search is depth-first, ignores case and compares only local names, so the first
            // match in document order is returned whatever its namespace, for example "emisor"
            // finds retenciones:Emisor.
            if (MainElement.LocalName.ToLower() == ElementName.ToLower())
            {
                return MainElement;
            }
            else
            {
                // Only element children are expected; any other child node type makes the foreach
                // cast throw.
                foreach (XmlElement cxd in MainElement.ChildNodes)
                {
                    if (cxd.LocalName.ToLower() == ElementName.ToLower())
                    {
                        return cxd;
                    }
                    else
                    {
                        XmlElement Tmp = getXMLElement(cxd, ElementName);
                        if (Tmp != null)
                            return Tmp;
                    }
                }
            }
            return null;
        }
        private string getIdCFDI(string XMLContent, string RecordGUID)
        {
            XmlDocument xd = new XmlDocument();
            xd.LoadXml(XMLContent);
            XmlElement emisor = getXMLElement(xd.DocumentElement, "emisor");
            XmlElement nacional = getXMLElement(xd.DocumentElement, "nacional");
            XmlElement extranjero = getXMLElement(xd.DocumentElement, "extranjero");

            if (emisor == null || (nacional == null && extranjero == null))
                return null;

            string RFCEmisor = emisor.Attributes["RFCEmisor"].Value;
            // A foreign receiver has no RFC, so the fixed generic RFC takes its place; the id
            // takes the form RFCEmisor|GUID|RFCRecep.
            string RFCRecep = nacional == null ? "XEXX010101000" : nacional.Attributes["RFCRecep"].Value;
            return RFCEmisor + "|" + RecordGUID + "|" + RFCRecep;
        }

        /// <summary>
        /// Usado para el control de los timbres
        /// </summary>
        /// <param name="XMLContent"></param>
        /// <returns></returns>
        private string getIDRetenciones(string XMLContent)
        {
            try
            {
                XmlDocument xd = new XmlDocument();
                xd.LoadXml(XMLContent);
                string RFCEmisor = xd.DocumentElement.GetElementsByTagName("Emisor")[0].Attributes["RFCEmisor"].Value;
                string UUID = xd.DocumentElement.GetElementsByTagName("TimbreFiscalDigital")[0].Attributes["UUID"].Value;
                // GetElementsByTagName matches qualified names, so it finds nothing when the
                // document uses a prefix such as "retenciones:Emisor"; the catch then turns the
                // failed lookup into null.
                string RFCRecep = xd.DocumentElement.GetElementsByTagName("Receptor")[0].Attributes["Nacionalidad"].Value == "Extranjero" ? "XEXX010101000" : xd.DocumentElement.GetElementsByTagName("Nacional")[0].Attributes["RFCRecep"].Value;

                return RFCEmisor + "|" + UUID + "|" + RFCRecep;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Retorna la descripción de la retención
        /// </summary>
        /// <param name="CveRetencion"></param>
        /// <param name="Descripcion"></param>
        /// <returns></returns>
        private string getDescription(string CveRetencion, string Descripcion)
        {
            switch (CveRetencion)
            {
                case "01":
                    return ("Servicios profesionales");
                case "02":
                    return ("Regalías por derechos de autor");
                case "03":
                    return ("Autotransporte terrestre de carga");
                case "04":
                    return ("Servicios prestados por comisionistas");
                case "05":
                    return ("Arrendamiento");
                case "06":
                    return ("Enajenación de acciones.");
                case "07":
                    return ("Enajenación de bienes objeto de la LIEPS, a través de mediadores, agentes, representantes, corredores, consignatarios o distribuidores");
                case "08":
                    return ("Enajenación de bienes inmuebles consignada en escritura pública");
                case "09":
                    return ("Enajenación de otros bienes, no consignada en escritura pública");
                case "10":
                    return ("Adquisición de desperdicios industriales");
                case "11":
                    return ("Adquisición de bienes consignada en escritura pública");
                case "12":
                    return ("Adquisición de otros bienes, no consignada en escritura pública");
                case "13":
                    return ("Otros retiros de AFORE.");
                case "14":
                    return ("Dividendos o utilidades distribuidas.");
                case "15":
                    return ("Remanente distribuible.");
                case "16":
                    return ("Intereses.");
                case "17":
                    return ("Arrendamiento en fideicomiso.");
                case "18":
                    return ("Pagos realizados a favor de residentes en el extranjero.");
                case "19":
                    return ("Enajenación de acciones u operaciones en bolsa de valores.");
                case "20":
                    return ("Obtención de premios.");
                case "21":
                    return ("Fideicomisos que no realizan actividades empresariales.");
                case "22":
                    return ("Planes personales de retiro.");
                case "23":
                    return ("Intereses reales deducibles por créditos hipotecarios.");
                case "24":
                    return ("Operaciones Financieras Derivadas de Capital");
                case "25":
                    // Key 25 is the only one that keeps the caller's text, prefixed with "Otros:
                    // ".
                    return ("Otros: " + Descripcion);
                default:
                    return null;
            }   
        }
        private string getMonthName(string NMonth)
        {
            // Months are matched as unpadded strings, so "01" gives an empty name.
            switch(NMonth)
            {
                case "1":
                    return("Enero");
                case "2":
                    return ("Febrero");
                case "3":
                    return ("Marzo");
                case "4":
                    return ("Abril");
                case "5":
                    return ("Mayo");
                case "6":
                    return ("Junio");
                case "7":
                    return ("Julio");
                case "8":
                    return ("Agosto");
                case "9":
                    return ("Septiembre");
                case "10":
                    return ("Octubre");
                case "11":
                    return ("Noviembre");
                case "12":
                    return ("Diciembre");
                default:
                    return ("");
            }
        }
        private string getImpuesto(string CveImpuesto)
        {
            switch (CveImpuesto)
            {
                case "01":
                    return ("ISR");
                case "02":
                    return ("IVA");
                case "03":
                    return("IEPS");
                default:
                    return("");
            }
        }

        #endregion
        
    }
}
