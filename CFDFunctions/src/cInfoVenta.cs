/*
 * Loads one sales voucher by its key, then its customer, the customer's fiscal address, and every
 * line item. It stops at the first failure and leaves the reason in lastError. The customer and
 * address keys are read from the records just loaded, through cInfoEmisor.clave.
 */
#pragma warning disable 1591

namespace CFDFunctions
{
    using System;
    using System.Collections;
    using System.Data.OleDb;
    using EDOInvoice;

    /// <summary>
    /// Un comprobante de venta con sus partidas (DComprobante), su cliente y el domicilio fiscal del
    /// cliente con su ciudad, estado y país.
    /// </summary>
    public class cInfoVenta
    {
        public Comprobante Comprobante;
        /// <summary>
        /// Holds DComprobante objects in Sys_PK order.
        /// </summary>
        public ArrayList arrDComprobante = new ArrayList();
        public Cliente Cliente;
        /// <summary>
        /// Null when the customer has no address key or the address is not found. The city, state
        /// and country fields are then empty records, not null.
        /// </summary>
        public Domicilio CliDomicilioFiscal;
        public Ciudad CliCiudadFiscal;
        public Estado CliEstadoFiscal;
        public Pais CliPaisFiscal;
        public string lastError = "";

        public bool loadInfo(OleDbConnection cnn, long pkVenta)
        {
            try
            {
                Comprobante = new Comprobante();
                Comprobante.connection = cnn;
                if (!Comprobante.loadBySys_PK(pkVenta))
                {
                    lastError = Comprobante.lastError;
                    return false;
                }
                Cliente = new Cliente();
                Cliente.connection = cnn;
                if (!Cliente.loadBySys_PK(cInfoEmisor.clave(Comprobante, "Cliente")))
                {
                    lastError = "No se pudo cargar el cliente del comprobante. " + Cliente.lastError;
                    return false;
                }
                // A missing address is not treated as a failure, so loading continues.
                CliDomicilioFiscal = cInfoEmisor.cargarDomicilio(cnn, cInfoEmisor.clave(Cliente, "Domicilio1"), out CliCiudadFiscal, out CliEstadoFiscal, out CliPaisFiscal);

                arrDComprobante.Clear();
                // The keys are collected first so that the reader is closed before each line runs
                // its own load on the same connection.
                ArrayList partidas = new ArrayList();
                using (OleDbCommand cmd = new OleDbCommand("SELECT Sys_PK FROM DComprobante WHERE FKComprobante=? ORDER BY Sys_PK", cnn))
                {
                    cmd.Parameters.AddWithValue("@pk", pkVenta);
                    using (OleDbDataReader dr = cmd.ExecuteReader())
                        while (dr.Read()) partidas.Add(Convert.ToInt64(dr[0]));
                }
                foreach (long pk in partidas)
                {
                    DComprobante partida = new DComprobante();
                    partida.connection = cnn;
                    // If a load fails here, the lines already added stay in arrDComprobante.
                    if (!partida.loadBySys_PK(pk))
                    {
                        lastError = partida.lastError;
                        return false;
                    }
                    arrDComprobante.Add(partida);
                }
                return true;
            }
            catch (Exception ex)
            {
                lastError = ex.Message;
                return false;
            }
        }
    }
}

#pragma warning restore 1591
