/*
 * Reads the local taxes stored for one voucher and splits them by the sign of Importe into
 * retentions and transfers, each with a running total. load clears both lists and totals, then
 * reads the rows in Sys_PK order through connection, which must be set beforehand.
 * add_and_sum_Traslado keeps the transfer list and its total in step, so transfers added outside
 * load still count toward TotaldeTraslados.
 */
#pragma warning disable 1591

namespace CFDFunctions
{
    using System;
    using System.Collections.Generic;
    using System.Data.OleDb;

    /// <summary>
    /// One withheld local tax. Importe holds a positive amount because load negates the stored
    /// negative value.
    /// </summary>
    public class cRetencionLocal
    {
        public string ImpLocRetenido = "";
        public double TasadeRetencion = 0.0;
        public double Importe = 0.0;
    }

    public class cTrasladoLocal
    {
        public string ImpLocTrasladado = "";
        public double TasadeTraslado = 0.0;
        public double Importe = 0.0;
    }

    /// <summary>
    /// Otros impuestos locales de un comprobante (tabla OtrosImpuestosLocales): un Importe negativo es
    /// una retención y uno positivo un traslado.
    /// </summary>
    public class cOtrosImpuestosLocales
    {
        /// <summary>
        /// Must be open before load is called; load takes it as it is.
        /// </summary>
        public OleDbConnection connection;
        public string lastErr = "";
        public List<cRetencionLocal> RetencionesLocales = new List<cRetencionLocal>();
        public List<cTrasladoLocal> TrasladosLocales = new List<cTrasladoLocal>();
        public double TotaldeRetenciones { get; set; }
        public double TotaldeTraslados { get; set; }

        /// <summary>
        /// Example: rows with Importe -5, 10 and 0 give one retention of 5 and one transfer of 10,
        /// with totals of 5 and 10. The zero row is dropped. Returns false, with the message in
        /// lastErr, on any exception.
        /// </summary>
        public bool load(long pkComprobante)
        {
            try
            {
                // Resets everything first, so a second load for another voucher replaces the
                // earlier lists and totals instead of adding to them.
                RetencionesLocales.Clear();
                TrasladosLocales.Clear();
                TotaldeRetenciones = 0;
                TotaldeTraslados = 0;
                using (OleDbCommand cmd = new OleDbCommand("SELECT Nombre, Tasa, Importe FROM OtrosImpuestosLocales WHERE FK_Comprobante=? ORDER BY Sys_PK", connection))
                {
                    // OleDb binds parameters by position to the ?, so the parameter name has no
                    // effect.
                    cmd.Parameters.AddWithValue("@pk", pkComprobante);
                    using (OleDbDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // A null Importe or Tasa makes Convert throw, which ends the load
                            // through the catch.
                            double importe = Convert.ToDouble(dr["Importe"]);
                            if (importe < 0)
                            {
                                cRetencionLocal r = new cRetencionLocal();
                                r.ImpLocRetenido = Convert.ToString(dr["Nombre"]);
                                r.TasadeRetencion = Convert.ToDouble(dr["Tasa"]);
                                r.Importe = -importe;
                                RetencionesLocales.Add(r);
                                TotaldeRetenciones += r.Importe;
                            }
                            else if (importe > 0)
                            {
                                cTrasladoLocal t = new cTrasladoLocal();
                                t.ImpLocTrasladado = Convert.ToString(dr["Nombre"]);
                                t.TasadeTraslado = Convert.ToDouble(dr["Tasa"]);
                                t.Importe = importe;
                                add_and_sum_Traslado(t);
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Rows read before the error stay in the lists and totals.
                lastErr = ex.Message;
                return false;
            }
        }

        public void add_and_sum_Traslado(cTrasladoLocal traslado)
        {
            TrasladosLocales.Add(traslado);
            TotaldeTraslados += traslado.Importe;
        }
    }
}

#pragma warning restore 1591
