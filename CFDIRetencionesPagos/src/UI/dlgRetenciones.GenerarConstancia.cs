/*
 * Saves the dialog through guardarDatos and, when Timbrar is true, builds a Retenciones constancia
 * from the form controls and from database rows tied to the selected series and receptor. It then
 * seals it to a file, has it stamped, reads the TimbreFiscalDigital node out of the stamped XML
 * and records it in ut_ConstanciaRP and ut_crpc_TimbreFiscalDigital inside one transaction. The
 * state it works with lives on the dialog and on mainObject: Sys_PK, PKReceptor, GUIDConstancia,
 * CFDFilePath, LastError, and the connection and its Trans. Every failure becomes an exception
 * that the catch shows in a message box, and the method returns false.
 */
using System;
using System.Windows.Forms;
using CFDIRetencionesPagos.BL;
using System.Xml;
using System.IO;
using System.Xml.XPath;

namespace CFDIRetencionesPagos.UI
{
	public partial class dlgRetenciones : Form
	{
        /// <summary>
        /// With Timbrar false, only guardarDatos runs and its result decides the return value.
        /// Stamping needs a selected series, a PKReceptor, and a Sys_PK that names the constancia
        /// row to update.
        /// </summary>
        private bool generarConstancia(bool Timbrar = false)
        {
            // Sealed file not yet stamped: the only file a failure may delete.
            string sinTimbre = "";
            try
            {
                // A failed save is rethrown with LastError so that the catch shows it; sinTimbre
                // is still empty here, so no file is deleted.
                if (!guardarDatos()) throw new Exception(LastError);

                if (Timbrar)
                {
                    // A false result stops the run before any certificate data is read or any file
                    // is written.
                    if (!capturaComplemento(false)) throw new Exception("No se capturaron datos complementarios de caracter obligatorio. Imposible continuar.");

                    // The four lookups read the certificate path, key path, key password and
                    // certificate number from the ut_CFDInfo row linked to the selected
                    // BlockDocumentos row; IIF turns NULL into an empty string so that the check
                    // below catches it.
                    string certfile = mainObject.getValue("SELECT IIF(ISNULL(ut_CFDInfo.uf_Certificado), '', ut_CFDInfo.uf_Certificado) AS uf_Certificado FROM ut_CFDInfo INNER JOIN BlockDocumentos ON ut_CFDInfo.Sys_PK = BlockDocumentos.uf_CFDI_Info WHERE BlockDocumentos.Sys_PK = " + Convert.ToInt32(lstSeries.SelectedValue) + ";");
                    string keyfile = mainObject.getValue("SELECT IIF(ISNULL(ut_CFDInfo.uf_Llaveprivada), '', ut_CFDInfo.uf_Llaveprivada) AS uf_Llaveprivada FROM ut_CFDInfo INNER JOIN BlockDocumentos ON ut_CFDInfo.Sys_PK = BlockDocumentos.uf_CFDI_Info WHERE BlockDocumentos.Sys_PK = " + Convert.ToInt32(lstSeries.SelectedValue) + ";");
                    string keyClav = mainObject.getValue("SELECT IIF(ISNULL(ut_CFDInfo.uf_Clave), '', ut_CFDInfo.uf_Clave) AS uf_Clave FROM ut_CFDInfo INNER JOIN BlockDocumentos ON ut_CFDInfo.Sys_PK = BlockDocumentos.uf_CFDI_Info WHERE BlockDocumentos.Sys_PK = " + Convert.ToInt32(lstSeries.SelectedValue) + ";");
                    string nocertificado = mainObject.getValue("SELECT IIF(ISNULL(ut_CFDInfo.uf_noCertificado), '', ut_CFDInfo.uf_noCertificado) AS uf_noCertificado FROM ut_CFDInfo INNER JOIN BlockDocumentos ON ut_CFDInfo.Sys_PK = BlockDocumentos.uf_CFDI_Info WHERE BlockDocumentos.Sys_PK = " + Convert.ToInt32(lstSeries.SelectedValue) + ";");

                    string receptorrfc = "";
                    // serie is used twice: as the folio prefix and in the @serie token of the file
                    // name.
                    string serie = mainObject.getValue("SELECT Serie FROM BlockDocumentos WHERE Sys_PK = " + Convert.ToInt32(lstSeries.SelectedValue) + ";");

                    // All four values must be non-empty, otherwise nothing is sealed.
                    if (string.IsNullOrEmpty(certfile) || string.IsNullOrEmpty(keyfile) || string.IsNullOrEmpty(keyClav) || string.IsNullOrEmpty(nocertificado))
                        throw new Exception("Error: No se encontró la información de los certificados de tipo CSD necesaria para la generación de constancias de retenciones y pagos, esto puede deberse a que el sistema no cuenta con la configuración de los certificados, o a que la serie seleccionada para la certificación de la constancia no esta relacionada a ningun certificado valido. Verifique la configuración en el menú Herramientas > Configuración > Facturación con CFD/CFDI > General.");

                    //Setup de la constancia
                    Retenciones _RP = new Retenciones();
                    // For example, serie "A" and folio "15" give FolioInt "A15".
                    _RP.FolioInt = (serie + folioInterno.Text);
                    _RP.NumCert = nocertificado;
                    _RP.Cert = mainObject.doBase64FromFile(certfile);
                    _RP.FechaExp = fechaEmision.Value;
                    _RP.CveRetenc = lstTipoRetencion.SelectedValue.ToString();
                    // Only key "25" takes the free-text description; with any other key DescRetenc
                    // is left unset.
                    if (lstTipoRetencion.SelectedValue.ToString() == "25") _RP.DescRetenc = txtOtroTipo.Text;
                    // Emisor data comes from the Emisor row with the highest Sys_PK, and
                    // NombreFiscal falls back to NombreComercial when it is NULL.
                    _RP.Emisor.RFCEmisor = Convert.ToString(mainObject.getValue("SELECT TOP 1 RFC FROM Emisor ORDER BY Sys_PK DESC;"));
                    _RP.Emisor.NomDenRazSocE = Convert.ToString(mainObject.getValue("SELECT TOP 1 IIF(ISNULL(NombreFiscal), NombreComercial, NombreFiscal) AS Emisor FROM Emisor ORDER BY Sys_PK DESC;"));
                    _RP.Emisor.CURPE = Convert.ToString(mainObject.getValue("SELECT TOP 1 IIF(ISNULL(CURP), '', CURP) AS CURP FROM Emisor ORDER BY Sys_PK DESC;"));

                    // For a foreign receptor the Cliente RFC column goes into NumRegIdTrib, and
                    // the file name gets the fixed receptorrfc value set below instead of the
                    // client's RFC.
                    if (extranjero.Checked)
                    {
                        _RP.Receptor.Nacionalidad = "Extranjero";
                        Extranjero ext = new Extranjero();
                        receptorrfc = "XEXX010101000";
                        ext.NumRegIdTrib = Convert.ToString(mainObject.getValue("SELECT IIF(ISNULL(RFC), '', RFC) AS RFC FROM Cliente WHERE Sys_PK = " + PKReceptor + ";"));
                        ext.NomDenRazSocR = Convert.ToString(mainObject.getValue("SELECT IIF(ISNULL(NombreFiscal), NombreComercial, NombreFiscal) AS Receptor FROM Cliente WHERE Sys_PK = " + PKReceptor + ";"));

                        _RP.Receptor.AgregarReceptor(ext);
                    }
                    else
                    {
                        _RP.Receptor.Nacionalidad = "Nacional";
                        Nacional nac = new Nacional();
                        // For a national receptor the client's own RFC fills both the node and
                        // receptorrfc for the file name.
                        nac.RFCRecep = Convert.ToString(mainObject.getValue("SELECT IIF(ISNULL(RFC), '', RFC) AS RFC FROM Cliente WHERE Sys_PK = " + PKReceptor + ";"));
                        nac.NomDenRazSocR = Convert.ToString(mainObject.getValue("SELECT IIF(ISNULL(NombreFiscal), NombreComercial, NombreFiscal) AS Receptor FROM Cliente WHERE Sys_PK = " + PKReceptor + ";"));
                        nac.CURPR = Convert.ToString(mainObject.getValue("SELECT IIF(ISNULL(CURP), '', CURP) AS CURP FROM Cliente WHERE Sys_PK = " + PKReceptor + ";"));
                        receptorrfc = nac.RFCRecep;

                        _RP.Receptor.AgregarReceptor(nac);
                    }

                    // The period values come straight from SelectedValue, so each combo must have
                    // a selection that converts to an integer.
                    _RP.Periodo.MesIni = Convert.ToInt32(periodoMesInicial.SelectedValue);
                    _RP.Periodo.MesFin = Convert.ToInt32(periodoMesFinal.SelectedValue);
                    _RP.Periodo.Ejerc = Convert.ToInt32(periodoEjercicioFiscal.SelectedValue);

                    // An empty box counts as 0; text that is not a number makes Convert.ToDecimal
                    // throw, and the catch reports it before any file exists.
                    _RP.Totales.montoTotRet = Convert.ToDecimal((string.IsNullOrEmpty(montoTotRet.Text) ? "0" : montoTotRet.Text));
                    _RP.Totales.montoTotOperacion = Convert.ToDecimal((string.IsNullOrEmpty(montoTotOperacion.Text) ? "0" : montoTotOperacion.Text));
                    _RP.Totales.montoTotGrav = Convert.ToDecimal((string.IsNullOrEmpty(montoTotGrav.Text) ? "0" : montoTotGrav.Text));
                    _RP.Totales.montoTotExent = Convert.ToDecimal((string.IsNullOrEmpty(montoTotExent.Text) ? "0" : montoTotExent.Text));

                    foreach (DataGridViewRow row in detalleRetenciones.Rows)
                    {
                        // IsNewRow skips the grid's blank entry row; a null Impuesto or
                        // TipoPagoRet cell becomes an empty string.
                        if (!row.IsNewRow)
                        {
                            ImpRetenidos cRow = new ImpRetenidos();

                            cRow.Impuesto = (row.Cells["Impuesto"].Value == null ? "" : row.Cells["Impuesto"].Value.ToString());
                            cRow.TipoPagoRet = (row.Cells["TipoPagoRet"].Value == null ? "" : row.Cells["TipoPagoRet"].Value.ToString());
                            // An empty or null montoRet or BaseRet cell counts as zero.
                            cRow.montoRet = Convert.ToDecimal((row.Cells["montoRet"].Value == null || string.IsNullOrEmpty(row.Cells["montoRet"].Value.ToString()) ? "0" : row.Cells["montoRet"].Value.ToString()));
                            cRow.BaseRet = Convert.ToDecimal((row.Cells["BaseRet"].Value == null || string.IsNullOrEmpty(row.Cells["BaseRet"].Value.ToString()) ? "0" : row.Cells["BaseRet"].Value.ToString()));

                            _RP.Totales.AgregarImpuestoRetenido(cRow);
                        }
                    }

                    // A null complement means no complement node is added, and HasComplemento is
                    // written as 0 below.
                    Complemento Comp = obtenerComplemento();
                    if (Comp != null)
                    {
                        _RP.AgregarComplemento(Comp, true);
                    }

                    CFDFilePath = mainObject.CFDFolder + mainObject.CFDNamePattern.Replace("@receptorrfc", receptorrfc).Replace("@folio", folioInterno.Text).Replace("@serie", serie);

                    //Primero se crea un fichero nuevo y se sella
                    sinTimbre = CFDFilePath;
                    // sinTimbre is set before sealing, so a failure in sealing or stamping deletes
                    // the sealed file.
                    mainObject.sellarRetenciones(_RP, keyfile, keyClav, true, CFDFilePath);

                    string nombreFichero = "";
                    // The stamped file path comes back in nombreFichero, and every later step
                    // reads from it rather than from CFDFilePath.
                    if (!mainObject.timbrarRetenciones(CFDFilePath, _RP, keyfile, keyClav, GUIDConstancia, out nombreFichero)) throw new Exception(mainObject.LastError);
                    // Once stamped the file is the issued certificate and is kept whatever fails next.
                    sinTimbre = "";

                    //Ahora se extraen datos del comprobante timbrado y se guardan en la tabla de timbres fiscales
                    XmlDocument xmlR = new XmlDocument();

                    xmlR.Load(nombreFichero);;

                    // If the node or any of the five attributes is missing, an exception is
                    // raised; it is reported, but the stamped file stays.
                    XmlElement timbre = _RP.getElement(xmlR.DocumentElement, "TimbreFiscalDigital", true);

                    string UUID = timbre.Attributes["UUID"].Value;
                    string FechaTimbrado = timbre.Attributes["FechaTimbrado"].Value;
                    string Selloc = timbre.Attributes["selloCFD"].Value;
                    string noCertificado = timbre.Attributes["noCertificadoSAT"].Value;
                    string Sellosat = timbre.Attributes["selloSAT"].Value;
                    // The cadena original is built from the stamped file with the SAT retenciones
                    // XSLT.
                    string cadOrig = mainObject.crearCadenaOriginal(nombreFichero, "http://www.sat.gob.mx/esquemas/retencionpago/1/retenciones.xslt");

                    // Every text value has its single quotes doubled; -1 and 0 are written as the
                    // true and false flags.
                    string actQuery = "UPDATE ut_ConstanciaRP SET NumCert = '" + (_RP.NumCert ?? "").Replace("'", "''") + "', HasTFD = -1, HasCFD = -1,  HasComplemento = " + (Comp == null ? "0" : "-1") + ", CadenaOriginal = '" + (cadOrig ?? "").Replace("'", "''") + "', CFDPath = '" + (nombreFichero ?? "").Replace("'", "''") + "' WHERE Sys_PK = " + Sys_PK + ";";
                    // One timestamp fills Sys_TimeStamp, Sys_DTCreated and Sys_DTExported inside #
                    // date delimiters. Sys_GUID is a fresh GUID, upper-cased, with its hyphens
                    // removed (32 characters). FK_Constancia_Complemento points to Sys_PK.
                    string tfdQuery = string.Format("INSERT INTO ut_crpc_TimbreFiscalDigital (Sys_TimeStamp, Sys_GUID, Sys_DTCreated, Sys_DTExported, UUID, FechaTimbrado, selloCFD, noCertificadoSAT, selloSAT, CadenaOriginal, FK_Constancia_Complemento) VALUES (#{0}#, '{1}', #{0}#, #{0}#, '{2}', #{3}#, '{4}', '{5}', '{6}', '{7}', {8});",
                                                                      DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"), //{0}
                                                                      Guid.NewGuid().ToString().ToUpper().Replace("-", ""), //{1}
                                                                      (UUID ?? "").Replace("'", "''"), //{2}
                                                                      Convert.ToDateTime(FechaTimbrado).ToString("yyyy/MM/dd HH:mm:ss"), //{3}
                                                                      (Selloc ?? "").Replace("'", "''"), //{4}
                                                                      (noCertificado ?? "").Replace("'", "''"), //{5}
                                                                      (Sellosat ?? "").Replace("'", "''"), //{6}
                                                                      (cadOrig ?? "").Replace("'", "''"), //{7}
                                                                      Sys_PK);//{8}
                    // Both writes share one transaction, and each must affect exactly one row;
                    // otherwise it is rolled back and the error carries LastError.
                    mainObject.Trans = mainObject.Conexion.BeginTransaction();
                    if (mainObject.executeCommand(actQuery) != 1)
                    {
                        mainObject.Trans.Rollback();
                        throw new Exception("Error al actualizar los datos: " + mainObject.LastError);
                    }
                    if (mainObject.executeCommand(tfdQuery) != 1)
                    {
                        mainObject.Trans.Rollback();
                        throw new Exception("Error al actualizar los datos: " + mainObject.LastError);
                    }

                    // Trans is set back to null after the commit; the catch does the same on any
                    // failure.
                    mainObject.Trans.Commit();
                    mainObject.Trans = null;
                }

                // Reached both after a plain save and after a completed stamp.
                return true;
            }
            catch (Exception ex)
            {
                // Deletes only a sealed file that was not stamped, so a failed run leaves no
                // unstamped file behind and never deletes a stamped one.
                mainObject.Trans = null;
                if (File.Exists(sinTimbre)) File.Delete(sinTimbre);
                // The message box is owned by this dialog, and the caller only sees false.
                MessageBox.Show(this, ex.Message, "FactuDesk 2014", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
	}
}
