/*
 * Builds and stamps a tax withholding certificate for one constancia record and stores the stamp
 * in the database. It first reloads the record without showing anything and checks the extra data
 * the user must enter. It then reads the certificate and key settings tied to the selected series,
 * builds a Retenciones object from form controls and database lookups, and passes it to mainObject
 * to seal and stamp. Last, it reads the TimbreFiscalDigital element from the stamped XML and
 * writes the constancia update and a new stamp row in one transaction. It reports success as true;
 * a failure inside the try leaves its message in LastError and returns false.
 */
using System;
using System.Windows.Forms;
using CFDIRetencionesPagos.BL;
using System.Xml;

namespace CFDIRetencionesPagos.UI
{
    public partial class dlgRetenciones : Form
    {
        /// <summary>
        /// Returns true only after both database writes commit; callers read LastError when it
        /// returns false.
        /// </summary>
        public bool TimbrarConstancia(Int32 PKConstancia)
        {
            // Runs before the try block, so an exception thrown here reaches the caller instead of
            // becoming a false result.
            loadSilent(PKConstancia);
            try
            {
                // Passing true asks for the required complementary data; if it is not captured,
                // the method throws and returns false.
                if (!capturaComplemento(true)) throw new Exception("No se capturaron datos complementarios de caracter obligatorio. Imposible continuar.");
                #region Obtencion de decripcion de llave privada, no. cert, cert y base64 del certificado
                #region Obtener PathDelCert
                // All four lookups join through the BlockDocumentos row of the selected series;
                // IIF/ISNULL turns a null column into an empty string, which the check below
                // treats as missing configuration.
                string PathCerDescriptado = mainObject.getValue("SELECT IIF(ISNULL(ut_CFDInfo.uf_Certificado), '', ut_CFDInfo.uf_Certificado) AS uf_Certificado FROM ut_CFDInfo INNER JOIN BlockDocumentos ON ut_CFDInfo.Sys_PK = BlockDocumentos.uf_CFDI_Info WHERE BlockDocumentos.Sys_PK = " + Convert.ToInt32(lstSeries.SelectedValue) + ";");
                #endregion
                #region Obtener path y GUID de la llave privada
                string PathLlaveEncriptada = mainObject.getValue("SELECT IIF(ISNULL(ut_CFDInfo.uf_Llaveprivada), '', ut_CFDInfo.uf_Llaveprivada) AS uf_Llaveprivada FROM ut_CFDInfo INNER JOIN BlockDocumentos ON ut_CFDInfo.Sys_PK = BlockDocumentos.uf_CFDI_Info WHERE BlockDocumentos.Sys_PK = " + Convert.ToInt32(lstSeries.SelectedValue) + ";");
                #endregion
                #region Obtener GUID de descripcion de la llave privada
                string GUIDdelaLlave = mainObject.getValue("SELECT IIF(ISNULL(ut_CFDInfo.uf_Clave), '', ut_CFDInfo.uf_Clave) AS uf_Clave FROM ut_CFDInfo INNER JOIN BlockDocumentos ON ut_CFDInfo.Sys_PK = BlockDocumentos.uf_CFDI_Info WHERE BlockDocumentos.Sys_PK = " + Convert.ToInt32(lstSeries.SelectedValue) + ";");
                #endregion
                #region Obtener numero de certificado
                string NumeroCertificadoDescriptado = mainObject.getValue("SELECT IIF(ISNULL(ut_CFDInfo.uf_noCertificado), '', ut_CFDInfo.uf_noCertificado) AS uf_noCertificado FROM ut_CFDInfo INNER JOIN BlockDocumentos ON ut_CFDInfo.Sys_PK = BlockDocumentos.uf_CFDI_Info WHERE BlockDocumentos.Sys_PK = " + Convert.ToInt32(lstSeries.SelectedValue) + ";");
                #endregion
                string RfcReceptorBase = "";
                // The series prefixes the internal folio and fills the @serie placeholder in the
                // file name.
                string serieBase = mainObject.getValue("SELECT Serie FROM BlockDocumentos WHERE Sys_PK = " + Convert.ToInt32(lstSeries.SelectedValue) + ";");

                if (string.IsNullOrEmpty(PathCerDescriptado) || string.IsNullOrEmpty(PathLlaveEncriptada) ||
                    string.IsNullOrEmpty(GUIDdelaLlave) || string.IsNullOrEmpty(NumeroCertificadoDescriptado))
                    throw new Exception("Error: No se encontró la información de los certificados de tipo CSD necesaria para la generación de constancias de retenciones y pagos, esto puede deberse a que el sistema no cuenta con la configuración de los certificados, o a que la serie seleccionada para la certificación de la constancia no esta relacionada a ningun certificado valido. Verifique la configuración en el menú Herramientas > Configuración > Facturación con CFD/CFDI > General.");
                #endregion
                #region captura de datos del formulario
                //Cargar datos del certificado
                Retenciones comprobante = new Retenciones();
                // Example: series "A" and folio text "15" give FolioInt "A15".
                comprobante.FolioInt = serieBase + folioInterno.Text;
                comprobante.NumCert = NumeroCertificadoDescriptado;
                // The certificate file is stored in the document as Base64 text.
                comprobante.Cert = mainObject.doBase64FromFile(PathCerDescriptado); ;
                comprobante.FechaExp = fechaEmision.Value;
                comprobante.CveRetenc = lstTipoRetencion.SelectedValue.ToString();
                // A free-text description is sent only when the selected withholding key is "25".
                if (lstTipoRetencion.SelectedValue.ToString() == "25")
                    comprobante.DescRetenc = txtOtroTipo.Text;
                //Obtener datos del emisor y agregar nodo Emisor
                comprobante.Emisor.RFCEmisor = Convert.ToString(mainObject.getValue("SELECT TOP 1 RFC FROM Emisor ORDER BY Sys_PK DESC;"));
                // Each issuer value comes from the Emisor row with the highest Sys_PK; a null
                // NombreFiscal falls back to NombreComercial.
                comprobante.Emisor.NomDenRazSocE = Convert.ToString(mainObject.getValue("SELECT TOP 1 IIF(ISNULL(NombreFiscal), NombreComercial, NombreFiscal) AS Emisor FROM Emisor ORDER BY Sys_PK DESC;"));
                comprobante.Emisor.CURPE = Convert.ToString(mainObject.getValue("SELECT TOP 1 IIF(ISNULL(CURP), '', CURP) AS CURP FROM Emisor ORDER BY Sys_PK DESC;"));
                //agregar nodo de receptor
                if (extranjero.Checked)   // si el cliente es extranjero
                {
                    // For a foreign receiver, the client's RFC column is sent as NumRegIdTrib, and
                    // a fixed RFC value is used only for the file name.
                    comprobante.Receptor.Nacionalidad = "Extranjero";
                    Extranjero _receptor = new Extranjero();
                    RfcReceptorBase = "XEXX010101000";
                    _receptor.NumRegIdTrib = Convert.ToString(mainObject.getValue("SELECT IIF(ISNULL(RFC), '', RFC) AS RFC FROM Cliente WHERE Sys_PK = " + PKReceptor + ";"));
                    _receptor.NomDenRazSocR = Convert.ToString(mainObject.getValue("SELECT IIF(ISNULL(NombreFiscal), NombreComercial, NombreFiscal) AS Receptor FROM Cliente WHERE Sys_PK = " + PKReceptor + ";"));
                    comprobante.Receptor.AgregarReceptor(_receptor);
                }
                else
                {
                    // For a domestic receiver, the client's own RFC is sent and also used in the
                    // file name.
                    comprobante.Receptor.Nacionalidad = "Nacional";
                    Nacional _receptor = new Nacional();
                    _receptor.RFCRecep = Convert.ToString(mainObject.getValue("SELECT IIF(ISNULL(RFC), '', RFC) AS RFC FROM Cliente WHERE Sys_PK = " + PKReceptor + ";"));
                    _receptor.NomDenRazSocR = Convert.ToString(mainObject.getValue("SELECT IIF(ISNULL(NombreFiscal), NombreComercial, NombreFiscal) AS Receptor FROM Cliente WHERE Sys_PK = " + PKReceptor + ";"));
                    _receptor.CURPR = Convert.ToString(mainObject.getValue("SELECT IIF(ISNULL(CURP), '', CURP) AS CURP FROM Cliente WHERE Sys_PK = " + PKReceptor + ";"));
                    RfcReceptorBase = _receptor.RFCRecep;
                    comprobante.Receptor.AgregarReceptor(_receptor);
                }
                //agregar nodo periodo
                comprobante.Periodo.MesIni = Convert.ToInt32(periodoMesInicial.SelectedValue);
                // Month and fiscal-year values come straight from the selected values of the
                // period combo boxes.
                comprobante.Periodo.MesFin = Convert.ToInt32(periodoMesFinal.SelectedValue);
                comprobante.Periodo.Ejerc = Convert.ToInt32(periodoEjercicioFiscal.SelectedValue);
                //agregar nodo totales
                comprobante.Totales.montoTotRet = Convert.ToDecimal(string.IsNullOrEmpty(montoTotRet.Text) ? "0" : montoTotRet.Text);
                // An empty totals text box counts as zero; non-numeric text makes
                // Convert.ToDecimal throw, and the catch turns that into false.
                comprobante.Totales.montoTotOperacion = Convert.ToDecimal(string.IsNullOrEmpty(montoTotOperacion.Text) ? "0" : montoTotOperacion.Text);
                comprobante.Totales.montoTotGrav = Convert.ToDecimal(string.IsNullOrEmpty(montoTotGrav.Text) ? "0" : montoTotGrav.Text);
                comprobante.Totales.montoTotExent = Convert.ToDecimal(string.IsNullOrEmpty(montoTotExent.Text) ? "0" : montoTotExent.Text);
                //agregar impuestos retenidos
                foreach (DataGridViewRow dr in detalleRetenciones.Rows)
                {
                    // Skips the grid's placeholder row for new input, so only rows the user
                    // entered become withheld taxes.
                    if (!dr.IsNewRow)
                    {
                        ImpRetenidos impRetenidos = new ImpRetenidos();
                        // A null cell becomes an empty string instead of throwing.
                        impRetenidos.Impuesto = dr.Cells["Impuesto"].Value == null ? "" : dr.Cells["Impuesto"].Value.ToString();
                        impRetenidos.TipoPagoRet = dr.Cells["TipoPagoRet"].Value == null? "": dr.Cells["TipoPagoRet"].Value.ToString();
                        // An empty or null montoRet or BaseRet cell counts as zero.
                        impRetenidos.montoRet = Convert.ToDecimal(dr.Cells["montoRet"].Value == null || string.IsNullOrEmpty(dr.Cells["montoRet"].Value.ToString()) ? "0" : dr.Cells["montoRet"].Value.ToString());
                        impRetenidos.BaseRet = Convert.ToDecimal(dr.Cells["BaseRet"].Value == null || string.IsNullOrEmpty(dr.Cells["BaseRet"].Value.ToString()) ? "0" : dr.Cells["BaseRet"].Value.ToString());
                        comprobante.Totales.AgregarImpuestoRetenido(impRetenidos);
                    }
                }
                //datos del complemento agregar el complemento
                Complemento complemento = obtenerComplemento();
                // The complement is optional; whether it is present also decides the
                // HasComplemento flag written later.
                if (complemento != null)
                    comprobante.AgregarComplemento(complemento, true);
                #endregion
                #region Generacion del path y nombre del archivo
                // Example: folder "C:\CFD\" with pattern "@serie-@folio" gives "C:\CFD\A-15".
                // @folio takes only the folio text, without the series.
                this.CFDFilePath = mainObject.CFDFolder + mainObject.CFDNamePattern
                    .Replace("@receptorrfc", RfcReceptorBase)
                    .Replace("@folio", folioInterno.Text)
                    .Replace("@serie", serieBase);
                #endregion
                #region sellar retenciones y timbrarlas
                // Seals the document with the encrypted key and its GUID and writes it to
                // CFDFilePath; stamping below works from that same path.
                mainObject.sellarRetenciones(comprobante, PathLlaveEncriptada, GUIDdelaLlave, true, this.CFDFilePath);
                
                string nombreFichero = "";
                // Stamping happens only after sealing. On success, nombreFichero holds the path of the
                // stamped XML file, which is loaded and stored below as CFDPath.
                if (!mainObject.timbrarRetenciones(CFDFilePath, comprobante, PathLlaveEncriptada, GUIDdelaLlave, GUIDConstancia, out nombreFichero)) throw new Exception(mainObject.LastError);

                // Loads the stamped file named by timbrarRetenciones so the stamp attributes can
                // be read.
                XmlDocument doc = new XmlDocument();
                doc.Load(nombreFichero);
                // If no element comes back or an attribute is missing, the lookups below throw
                // before any database write, and the method returns false.
                XmlElement nodo = comprobante.getElement(doc.DocumentElement, "TimbreFiscalDigital", true);
                string UUID = nodo.Attributes["UUID"].Value;
                string FechaTimbrado = nodo.Attributes["FechaTimbrado"].Value;
                string selloCFD = nodo.Attributes["selloCFD"].Value;
                string noCertificadoSAT = nodo.Attributes["noCertificadoSAT"].Value;
                string selloSAT = nodo.Attributes["selloSAT"].Value;
                // Builds the original string from the stamped file with the SAT withholdings XSLT;
                // it is stored on both the constancia and the stamp row.
                string _coadenaoriginal = mainObject.crearCadenaOriginal(nombreFichero, "http://www.sat.gob.mx/esquemas/retencionpago/1/retenciones.xslt");
                // Single quotes are doubled so the values stay valid SQL literals; -1 is the true
                // value for the HasTFD, HasCFD and HasComplemento flags.
                string sSQL2 = "UPDATE ut_ConstanciaRP SET NumCert = '" + (comprobante.NumCert ?? "").Replace("'", "''") + "', HasTFD = -1, HasCFD = -1, " +
                    " HasComplemento = " + (complemento == null ? 0 : -1) +
                    ", CadenaOriginal = '" + (_coadenaoriginal ?? "").Replace("'", "''") + "', CFDPath = '" + (nombreFichero ?? "").Replace("'", "''") + "' " +
                    "WHERE Sys_PK = " + this.Sys_PK + ";";
                // {0} is the current time, used for three columns. {1} is a new GUID in upper case
                // with its hyphens removed. FechaTimbrado is reformatted to the same date pattern,
                // and {8} links the stamp to this constancia's Sys_PK.
                string sql = string.Format("INSERT INTO ut_crpc_TimbreFiscalDigital (Sys_TimeStamp, Sys_GUID, Sys_DTCreated, Sys_DTExported, UUID, FechaTimbrado, selloCFD, noCertificadoSAT, selloSAT, CadenaOriginal, FK_Constancia_Complemento) " +
                    "VALUES (#{0}#, '{1}', #{0}#, #{0}#, '{2}', #{3}#, '{4}', '{5}', '{6}', '{7}', {8});",
                    DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"), System.Guid.NewGuid().ToString().ToUpper().Replace("-", ""),
                    UUID.Replace("'", "''"), Convert.ToDateTime(FechaTimbrado).ToString("yyyy/MM/dd HH:mm:ss"), selloCFD.Replace("'", "''"), noCertificadoSAT.Replace("'", "''"), selloSAT.Replace("'", "''"), (_coadenaoriginal ?? "").Replace("'", "''"), Sys_PK);
                // Both statements run in one transaction on mainObject's shared connection, so the
                // constancia is never marked stamped without its stamp row.
                mainObject.Trans = mainObject.Conexion.BeginTransaction();
                // Exactly one row must be updated; zero or several rows count as failure.
                if (mainObject.executeCommand(sSQL2) != 1)
                {
                    // Undoes the transaction, then throws so the catch records the message and
                    // clears Trans.
                    mainObject.Trans.Rollback();
                    throw new Exception("Error al actualizar los datos: " + mainObject.LastError);
                }
                // The insert must also report exactly one row, or the constancia update above is
                // rolled back with it.
                if (mainObject.executeCommand(sql) != 1)
                {
                    mainObject.Trans.Rollback();
                    throw new Exception("Error al actualizar los datos: " + mainObject.LastError);
                }
                // After the commit, Trans is cleared so mainObject no longer holds the finished
                // transaction.
                mainObject.Trans.Commit();
                mainObject.Trans = null;
                return true;
                #endregion
            }
            catch (Exception ex)
            {
                // Clears the shared transaction reference on every failure path. Files already
                // written by sealing and stamping are left on disk.
                mainObject.Trans = null;
                this.LastError = ex.Message;
                return false;
            }
        }
    }
}
