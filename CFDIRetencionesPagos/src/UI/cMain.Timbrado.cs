using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Configuration;
using System.Data.OleDb;
using System.Net.Mail;
using System.Windows.Forms;
using CFDIRetencionesPagos.BL;
using RetencionesTimbrado;

namespace CFDIRetencionesPagos.UI
{
    /// <summary>
    /// Sellado, timbrado, cancelación, representación impresa, envío por correo y exportación de las
    /// constancias de retenciones. La cuenta del servicio de timbrado y el servidor de correo se
    /// leen de los appSettings del programa principal (RetencionesUsuario, RetencionesPassword,
    /// RetencionesSucursal, SMTPServidor, SMTPPuerto, SMTPRemitente).
    /// </summary>
    public partial class cMain
    {
        /// <summary>Llave con la que HiddenKey oculta las contraseñas guardadas en ut_CFDInfo.uf_Clave.</summary>
        public string LlaveOculta = "";
        /// <summary>
        /// Carpeta local de los XSLT (&lt;recursos&gt;\CFDI\xslt; por omisión la carpeta FactuDesk junto al
        /// programa); el XSLT que se nombra por su URL del SAT se lee de aquí por su nombre.
        /// </summary>
        public string RutaXSLT = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FactuDesk", "CFDI", "xslt");
        /// <summary>Última carpeta elegida para exportar constancias.</summary>
        public string CarpetaExportacion = "";

        private const string XSLTRetenciones = "http://www.sat.gob.mx/esquemas/retencionpago/1/retenciones.xslt";

        /// <summary>
        /// Cadena original del XML con el XSLT indicado; un XSLT nombrado por URL se toma de RutaXSLT.
        /// </summary>
        public string crearCadenaOriginal(string XMLPath, string XSLT)
        {
            geCFD.cProccess proccess = new geCFD.cProccess();
            string cadena = proccess.createOriginalString(XMLPath, rutaXSLT(XSLT));
            LastError = proccess.lastError;
            return cadena;
        }

        private string rutaXSLT(string XSLT)
        {
            if (XSLT.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                return Path.Combine(RutaXSLT, Path.GetFileName(XSLT));
            return XSLT;
        }

        /// <summary>
        /// Escribe la constancia en XMLPath, la sella con la llave privada (.key) y su contraseña
        /// (oculta con HiddenKey cuando ClaveOculta) y la vuelve a escribir con el Sello. Si falla no
        /// deja archivo y lanza la excepción con el error.
        /// </summary>
        public void sellarRetenciones(Retenciones Constancia, string KeyPath, string KeyPassword, bool ClaveOculta, string XMLPath)
        {
            try
            {
                if (ClaveOculta)
                    KeyPassword = new HiddenKey.cHKey(LlaveOculta).Decrypt(KeyPassword);

                escribirXML(Constancia, XMLPath);
                geCFD.cProccess proccess = new geCFD.cProccess();
                string sello = proccess.getDigitalSeal(XMLPath, rutaXSLT(XSLTRetenciones), KeyPath, KeyPassword);
                if (string.IsNullOrEmpty(sello))
                    throw new Exception(proccess.lastError);

                Constancia.Sello = sello;
                escribirXML(Constancia, XMLPath);
            }
            catch (Exception ex)
            {
                if (File.Exists(XMLPath)) File.Delete(XMLPath);
                throw new Exception("Error al sellar la constancia: " + ex.Message);
            }
        }

        private void escribirXML(Retenciones Constancia, string XMLPath)
        {
            string xml = Constancia.XML();
            if (xml == null)
                throw new Exception(Constancia.ValidateError);
            File.WriteAllText(XMLPath, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + Environment.NewLine + xml, new UTF8Encoding(false));
        }

        private crpTimbrado servicioTimbrado()
        {
            crpTimbrado crp = new crpTimbrado();
            crp.EstablecerCredenciales(ConfigurationManager.AppSettings["RetencionesUsuario"], ConfigurationManager.AppSettings["RetencionesPassword"], ConfigurationManager.AppSettings["RetencionesSucursal"]);
            return crp;
        }

        /// <summary>
        /// Timbra la constancia sellada en XMLPath con GUIDConstancia como registro; el XML timbrado
        /// reemplaza al sellado y su ruta se devuelve en CertifiedXMLPath.
        /// </summary>
        public bool timbrarRetenciones(string XMLPath, Retenciones Constancia, string KeyPath, string KeyPassword, string GUIDConstancia, out string CertifiedXMLPath)
        {
            CertifiedXMLPath = "";
            try
            {
                crpTimbrado crp = servicioTimbrado();
                if (!crp.timbrarRetenciones(File.ReadAllText(XMLPath, Encoding.UTF8), XMLPath, 1, "1.0", GUIDConstancia))
                {
                    LastError = crp.ErrDesctiption;
                    return false;
                }
                CertifiedXMLPath = XMLPath;
                return true;
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                return false;
            }
        }

        /// <summary>Sella y timbra una constancia guardada (dlgRetenciones.TimbrarConstancia).</summary>
        public bool timbrarRetenciones(int PKConstancia)
        {
            try
            {
                using (dlgRetenciones dlg = new dlgRetenciones(this, null, PKConstancia))
                {
                    if (dlg.TimbrarConstancia(PKConstancia))
                        return true;
                    LastError = dlg.LastError;
                    return false;
                }
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Cancela en el servicio el UUID de la constancia con el CSD de su serie y marca su timbre
        /// como cancelado con la fecha que devuelve el servicio.
        /// </summary>
        public bool cancelarRetenciones(int PKConstancia)
        {
            try
            {
                object uuid = getValue("SELECT UUID FROM ut_crpc_TimbreFiscalDigital WHERE FK_Constancia_Complemento = ?;", PKConstancia);
                if (uuid == null || uuid is DBNull)
                    throw new Exception("La constancia no ha sido timbrada.");

                int block = Convert.ToInt32(getValue("ut_ConstanciaRP", (long)PKConstancia, "Block"));
                string csd = "FROM ut_CFDInfo INNER JOIN BlockDocumentos ON ut_CFDInfo.Sys_PK = BlockDocumentos.uf_CFDI_Info WHERE BlockDocumentos.Sys_PK = ?;";
                string cer = Convert.ToString(getValue("SELECT ut_CFDInfo.uf_Certificado " + csd, block));
                string key = Convert.ToString(getValue("SELECT ut_CFDInfo.uf_Llaveprivada " + csd, block));
                string clave = new HiddenKey.cHKey(LlaveOculta).Decrypt(Convert.ToString(getValue("SELECT ut_CFDInfo.uf_Clave " + csd, block)));
                string rfc = Convert.ToString(getValue("SELECT TOP 1 RFC FROM Emisor ORDER BY Sys_PK DESC;"));
                string guid = Convert.ToString(getValue("ut_ConstanciaRP", (long)PKConstancia, "Sys_GUID"));

                crpTimbrado crp = servicioTimbrado();
                string fecha;
                if (!crp.cancelarRetenciones(uuid.ToString(), guid, rfc, out fecha, cer, key, clave))
                    throw new Exception(crp.ErrDesctiption);

                using (OleDbCommand cmd = crearComando("UPDATE ut_crpc_TimbreFiscalDigital SET Cancelado = -1, FechaCancelacion = ? WHERE FK_Constancia_Complemento = ?;", Convert.ToDateTime(fecha), PKConstancia))
                    cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                return false;
            }
        }

        /// <summary>PDF de la constancia timbrada junto al XML, nacional o extranjera según su receptor.</summary>
        public bool generarRepresentacionImpresa(string XMLPath)
        {
            try
            {
                XmlDocument xd = new XmlDocument();
                xd.Load(XMLPath);
                XmlElement receptor = (XmlElement)xd.GetElementsByTagName("Receptor", "http://www.sat.gob.mx/esquemas/retencionpago/1")[0];
                bool nacional = receptor == null || receptor.GetAttribute("Nacionalidad") != "Extranjero";

                crpTimbrado crp = new crpTimbrado();
                if (crp.generarRepresentacionImpresa(XMLPath, nacional))
                    return true;
                LastError = crp.ErrDesctiption;
                return false;
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                return false;
            }
        }

        /// <summary>XML timbrado de la constancia y su PDF (se genera si falta); false sin CFD.</summary>
        private bool archivosConstancia(int PKConstancia, out string XMLPath, out string PDFPath)
        {
            XMLPath = Convert.ToString(getValue("ut_ConstanciaRP", (long)PKConstancia, "CFDPath")).Replace('\\', Path.DirectorySeparatorChar);
            PDFPath = Path.ChangeExtension(XMLPath, "pdf");
            if (XMLPath == "" || !File.Exists(XMLPath))
            {
                LastError = "No se ha generado un CFD para la constancia.";
                return false;
            }
            return File.Exists(PDFPath) || generarRepresentacionImpresa(XMLPath);
        }

        /// <summary>Envía el XML y el PDF de la constancia al correo del receptor por el servidor SMTP de la configuración.</summary>
        public bool enviarCorreo(int PKConstancia)
        {
            try
            {
                string xml, pdf;
                if (!archivosConstancia(PKConstancia, out xml, out pdf))
                    return false;

                string para = Convert.ToString(getValue("SELECT Cliente.eMail FROM ut_ConstanciaRP INNER JOIN Cliente ON ut_ConstanciaRP.Receptor = Cliente.Sys_PK WHERE ut_ConstanciaRP.Sys_PK = ?;", PKConstancia));
                string de = Convert.ToString(getValue("SELECT TOP 1 eMail FROM Emisor ORDER BY Sys_PK DESC;"));
                if (de == "") de = ConfigurationManager.AppSettings["SMTPRemitente"];
                if (para == "")
                    throw new Exception("El receptor de la constancia no tiene correo electrónico.");

                using (MailMessage mensaje = new MailMessage(de, para))
                {
                    mensaje.Subject = "Constancia de retenciones " + Path.GetFileNameWithoutExtension(xml);
                    mensaje.Body = "Se anexa el CFDI de retenciones e información de pagos (XML y PDF).";
                    mensaje.Attachments.Add(new Attachment(xml));
                    mensaje.Attachments.Add(new Attachment(pdf));
                    SmtpClient smtp = new SmtpClient(ConfigurationManager.AppSettings["SMTPServidor"], Convert.ToInt32(ConfigurationManager.AppSettings["SMTPPuerto"] ?? "25"));
                    smtp.Send(mensaje);
                }
                return true;
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                return false;
            }
        }

        /// <summary>Copia el XML y el PDF de la constancia a la carpeta que elija el usuario.</summary>
        public bool exportarConstancia(int PKConstancia)
        {
            try
            {
                string xml, pdf;
                if (!archivosConstancia(PKConstancia, out xml, out pdf))
                    return false;

                using (FolderBrowserDialog dlg = new FolderBrowserDialog())
                {
                    dlg.Description = "Carpeta a la que se exportarán el XML y el PDF de la constancia.";
                    dlg.SelectedPath = CarpetaExportacion;
                    if (dlg.ShowDialog() != DialogResult.OK)
                    {
                        LastError = "No se seleccionó una carpeta.";
                        return false;
                    }
                    CarpetaExportacion = dlg.SelectedPath;
                }
                File.Copy(xml, Path.Combine(CarpetaExportacion, Path.GetFileName(xml)), true);
                File.Copy(pdf, Path.Combine(CarpetaExportacion, Path.GetFileName(pdf)), true);
                return true;
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                return false;
            }
        }
    }
}
