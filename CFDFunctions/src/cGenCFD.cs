#pragma warning disable 1591

namespace CFDFunctions
{
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Generador de CFD: reúne el objeto principal, la conexión, el emisor cargado y la tasa de ISH, y
    /// las utilidades de consulta, validación y formato que usa cGenCFDI (que los toma con setObjects).
    /// </summary>
    public class cGenCFD
    {
        public cMain main;
        public OleDbConnection connection;
        public cInfoEmisor infoEmisor;
        public double pISH = 0.0;
        public string lastError = "";

        public cGenCFD()
        {
        }

        /// <summary>Toma el objeto principal y su conexión y carga el emisor.</summary>
        public bool setObjects(cMain oMain)
        {
            this.main = oMain;
            this.connection = oMain.connection;
            this.infoEmisor = new cInfoEmisor();
            if (!this.infoEmisor.loadInfo(this.connection))
            {
                lastError = this.infoEmisor.lastError;
                return false;
            }
            return true;
        }

        /// <summary>Resultado de la consulta; null si falla (mostrando el error cuando se pide).</summary>
        public DataTable openDataTable(string sql, bool mostrarError)
        {
            try
            {
                DataTable tabla = new DataTable();
                using (OleDbDataAdapter adaptador = new OleDbDataAdapter(new OleDbCommand(sql, connection)))
                    adaptador.Fill(tabla);
                return tabla;
            }
            catch (Exception ex)
            {
                lastError = ex.Message;
                if (mostrarError) main.showMsg("Error al consultar información. " + ex.Message, MessageBoxIcon.Exclamation);
                return null;
            }
        }

        /// <summary>
        /// Verdadero cuando el valor es nulo, o no es mayor que cero (mayorQueCero), o es texto vacío
        /// (noVacio); en ese caso muestra msg si no está vacío.
        /// </summary>
        public bool esInvalido(object valor, string msg, bool mayorQueCero = false, bool noVacio = false)
        {
            bool invalido = valor == null || Convert.IsDBNull(valor);
            if (!invalido && mayorQueCero)
                invalido = Convert.ToDouble(valor) <= 0;
            if (!invalido && noVacio)
                invalido = valor.ToString().Trim() == "";
            if (invalido && !string.IsNullOrEmpty(msg))
                main.showMsg(msg, MessageBoxIcon.Exclamation);
            return invalido;
        }

        /// <summary>Valor de la columna en el primer renglón, o "".</summary>
        public string stringValue(DataTable tabla, string columna)
        {
            if (tabla == null || tabla.Rows.Count == 0) return "";
            object valor = tabla.Rows[0][columna];
            return valor == null || Convert.IsDBNull(valor) ? "" : valor.ToString();
        }

        public void DeleteFile(string archivo)
        {
            try
            {
                if (File.Exists(archivo)) File.Delete(archivo);
            }
            catch (Exception)
            {
            }
        }

        public bool usarFormatoNumerosXML()
        {
            return main.getVarBoolValue(cVars.varXMLFormatoNumeros());
        }

        public int NDecsMonto()
        {
            return entero(main.getVarStrValue(cVars.varXMLDecimalesMonto()), 2);
        }

        public int NDecsVolumen()
        {
            return entero(main.getVarStrValue(cVars.varXMLDecimalesVolumen()), 2);
        }

        private int entero(string valor, int predeterminado)
        {
            int n;
            return int.TryParse(valor, out n) ? n : predeterminado;
        }

        public string sFormaDePago(cInfoVenta infoVenta)
        {
            return main.stringFieldValue(infoVenta.Comprobante, "XMLFormaPago");
        }

        public string sCondicionesDePago(cInfoVenta infoVenta)
        {
            return main.stringFieldValue(infoVenta.Comprobante, "XMLCondicionesPago");
        }

        public double roundValue(double valor)
        {
            return Math.Round(valor, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>"egreso" para una nota de crédito (Documento 2); "ingreso" para factura y recibo.</summary>
        public string sTipoComprobante(long documento)
        {
            return documento == 2 ? "egreso" : "ingreso";
        }

        /// <summary>Nombre de ciudad, estado o país para el domicilio del XML ("" si no hay).</summary>
        public string obtenerUbicacionCorrecta(string nombre)
        {
            return nombre == null ? "" : nombre.Trim();
        }
    }
}

#pragma warning restore 1591
