#pragma warning disable 1591

namespace CFDFunctions
{
    using System;
    using System.IO;
    using System.Data.OleDb;
    using System.Windows.Forms;
    using geCFD;

    /// <summary>
    /// Objeto principal de las funciones de CFD/CFDI para una empresa: la conexión a su base de datos,
    /// las variables de configuración (tabla Configuracion), el cliente del PAC, el generador de CBB y
    /// los archivos de los comprobantes. El programa principal lo crea y llama a setObjects.
    /// </summary>
    public class cMain
    {
        /// <summary>Tipo de folio con el que se emitió un comprobante.</summary>
        public enum tipoComprobante { CFD, CFDI, QRocBarras, Excepcion }

        public OleDbConnection connection;
        public cProccess proccess = new cProccess();
        public dravodor.edicom.cMain PAC_edicom = new dravodor.edicom.cMain();
        public uiCBB uiCBB = new uiCBB();
        public string applicationName = "FactuDesk";
        /// <summary>Carpeta de recursos de la aplicación (%APPDATA%\FactuDesk).</summary>
        public string rootResourcePath = "";
        /// <summary>Marca que en las rutas guardadas en Configuracion se sustituye por rootResourcePath.</summary>
        public string resourceMacro = "%RECURSOS%";
        /// <summary>Llave con la que HiddenKey oculta las contraseñas guardadas (ut_CFDInfo.uf_Clave).</summary>
        private string llaveOculta = "";

        public cMain()
        {
        }

        /// <summary>
        /// Asigna la conexión de la empresa, la carpeta de recursos y la llave de contraseñas, y da al
        /// PAC la cuenta de la empresa guardada en Configuracion.
        /// </summary>
        public void setObjects(OleDbConnection cnn, string rutaRecursos, string llave)
        {
            this.connection = cnn;
            this.rootResourcePath = rutaRecursos;
            this.llaveOculta = llave;
            this.PAC_edicom.credenciales(getVarStrValue(cVars.varPAC_NIC()), getVarStrValue(cVars.varPAC_Sucursal()), getVarStrValue(cVars.varPAC_Password()));
        }

        /// <summary>Valor de la variable de Configuracion, o null cuando no existe.</summary>
        public string getVarStrValue(string variable)
        {
            object valor = consultar("SELECT Valor FROM Configuracion WHERE Nombre=?", "Valor", null, variable);
            if (valor == null || Convert.IsDBNull(valor))
                return null;
            return valor.ToString();
        }

        public bool getVarBoolValue(string variable)
        {
            string valor = getVarStrValue(variable);
            if (valor == null) return false;
            valor = valor.Trim().ToLower();
            return valor == "1" || valor == "-1" || valor == "true" || valor == "si";
        }

        public string DecryptString(string texto)
        {
            try
            {
                return new HiddenKey.cHKey(llaveOculta).Decrypt(texto);
            }
            catch (Exception)
            {
                return "";
            }
        }

        public virtual void showMsg(string m, MessageBoxIcon icon)
        {
            MessageBox.Show(m, applicationName, MessageBoxButtons.OK, icon);
        }

        /// <summary>Primer valor de la columna en el resultado de la consulta, o null.</summary>
        public object valorCampo(string sql, string campo)
        {
            return consultar(sql, campo, null);
        }

        private object consultar(string sql, string campo, OleDbTransaction trans, params object[] valores)
        {
            using (OleDbCommand cmd = new OleDbCommand(sql, connection, trans))
            {
                for (int i = 0; i < valores.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, valores[i]);
                using (OleDbDataReader dr = cmd.ExecuteReader())
                {
                    if (!dr.Read()) return null;
                    return dr[campo];
                }
            }
        }

        public string getCFDFileName(long pkVenta)
        {
            return getCFDFileName(pkVenta, null);
        }

        /// <summary>
        /// Ruta sin extensión de los archivos del comprobante: la carpeta de su tipo de documento en la
        /// carpeta de la empresa (Factura, NCredito, Recibo) y la serie y folio.
        /// </summary>
        public string getCFDFileName(long pkVenta, OleDbTransaction trans)
        {
            using (OleDbCommand cmd = new OleDbCommand("SELECT Comprobante.Documento, Comprobante.Folio, BlockDocumentos.Serie FROM Comprobante INNER JOIN BlockDocumentos ON Comprobante.Block=BlockDocumentos.Sys_PK WHERE Comprobante.Sys_PK=?", connection, trans))
            {
                cmd.Parameters.AddWithValue("@pk", pkVenta);
                using (OleDbDataReader dr = cmd.ExecuteReader())
                {
                    if (!dr.Read()) return "";
                    string carpeta;
                    switch (Convert.ToInt32(dr["Documento"]))
                    {
                        case 2: carpeta = "NCredito"; break;
                        case 3: carpeta = "Recibo"; break;
                        default: carpeta = "Factura"; break;
                    }
                    return Path.Combine(Path.GetDirectoryName(connection.DataSource), carpeta, Convert.ToString(dr["Serie"]).Trim() + Convert.ToString(dr["Folio"]));
                }
            }
        }

        /// <summary>Copia el CFDI timbrado a la carpeta de copias de Configuracion, cuando hay una.</summary>
        public bool GuardarCopiaComprobante(string archivo, string nombre)
        {
            try
            {
                string carpeta = getVarStrValue(cVars.varCarpetaCopiaCFDI());
                if (string.IsNullOrEmpty(carpeta)) return false;
                carpeta = carpeta.Replace(resourceMacro, rootResourcePath);
                Directory.CreateDirectory(carpeta);
                File.Copy(archivo, Path.Combine(carpeta, nombre), true);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Guarda el acuse de cancelación del SAT en el registro ut_CFD.</summary>
        public bool guardar_ack_cancelacion(string acuse, long pkCFD, OleDbTransaction trans)
        {
            return ejecutar("UPDATE ut_CFD SET uf_AcuseCancelacion=? WHERE Sys_PK=?", trans, acuse, pkCFD) > 0;
        }

        /// <summary>Marca como cancelados los CFDI de los UUID dados (separados por comas).</summary>
        public bool MarcarCFDIsCancelado(string uuids, OleDbTransaction trans)
        {
            int marcados = 0;
            foreach (string uuid in uuids.Split(','))
                marcados += ejecutar("UPDATE ut_CFD SET uf_CanceladoSAT=1 WHERE uf_FolioSAT=?", trans, uuid.Trim());
            return marcados > 0;
        }

        /// <summary>Cambia el estado del CFD del comprobante en la bitácora del informe mensual (ut_CFD.uf_Estado).</summary>
        public bool CambiarEstadoEnBitacora(long pkComprobante, int estado, OleDbTransaction trans)
        {
            try
            {
                return ejecutar("UPDATE ut_CFD SET uf_Estado=? WHERE uf_IVenta=? AND uf_Tipo<>3", trans, estado, pkComprobante) > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// CFDI cuando el block del comprobante tiene certificado para CFDI; CFD cuando el comprobante
        /// tiene un CFD en la bitácora; QRocBarras cuando su folio está en un rango de folios CBB del
        /// block; Excepcion en otro caso.
        /// </summary>
        public tipoComprobante tipoComprobanteDocumento(long pkComprobante)
        {
            object valor = consultar("SELECT BlockDocumentos.uf_CFDI_Info FROM BlockDocumentos INNER JOIN Comprobante ON BlockDocumentos.Sys_PK=Comprobante.Block WHERE Comprobante.Sys_PK=?", "uf_CFDI_Info", null, pkComprobante);
            if (valor != null && !Convert.IsDBNull(valor) && Convert.ToInt64(valor) > 0)
                return tipoComprobante.CFDI;
            if (consultar("SELECT Sys_PK FROM ut_CFD WHERE uf_Tipo<>3 AND uf_IVenta=?", "Sys_PK", null, pkComprobante) != null)
                return tipoComprobante.CFD;
            if (consultar("SELECT ut_FoliosCBB.Sys_PK FROM Comprobante INNER JOIN ut_FoliosCBB ON Comprobante.Block=ut_FoliosCBB.uf_BlockDoc WHERE Comprobante.Sys_PK=? AND Comprobante.Folio>=ut_FoliosCBB.uf_FolioInicial AND Comprobante.Folio<=ut_FoliosCBB.uf_FolioFinal", "Sys_PK", null, pkComprobante) != null)
                return tipoComprobante.QRocBarras;
            return tipoComprobante.Excepcion;
        }

        public string stringFieldValue(EDOInvoice.Comprobante Comprobante, string fieldName)
        {
            try
            {
                if (Comprobante.field(fieldName) != null)
                    if (Comprobante.field(fieldName).value != null)
                        return Comprobante.field(fieldName).value.ToString();
                return "";
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>Código de la divisa (p. ej. MXN) de la clave dada, o "".</summary>
        public string codigoDivisa(long pkDivisa)
        {
            object valor = consultar("SELECT Codigo FROM Divisa WHERE Sys_PK=?", "Codigo", null, pkDivisa);
            return valor == null || Convert.IsDBNull(valor) ? "" : valor.ToString().Trim();
        }

        /// <summary>Recibo de arrendamiento: un recibo (Documento 3) guardado con Sys_Info "ARRENDAMIENTO".</summary>
        public bool esReciboArrendamiento(EDOInvoice.Comprobante Comprobante)
        {
            return Comprobante.Documento == 3 && stringFieldValue(Comprobante, "Sys_Info").Trim().ToUpper() == "ARRENDAMIENTO";
        }

        private int ejecutar(string sql, OleDbTransaction trans, params object[] valores)
        {
            using (OleDbCommand cmd = new OleDbCommand(sql, connection, trans))
            {
                for (int i = 0; i < valores.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, valores[i]);
                return cmd.ExecuteNonQuery();
            }
        }
    }
}

#pragma warning restore 1591
