#pragma warning disable 1591

namespace CFDFunctions
{
    using System;
    using System.Collections;
    using System.Data.OleDb;
    using EDOInvoice;

    public class cInfoRegimenFiscal
    {
        public string Regimen = "";
    }

    /// <summary>
    /// El emisor de la empresa (primer registro de Emisor) con sus domicilios fiscal y de expedición,
    /// la ciudad, estado y país de cada uno, y sus regímenes fiscales (Regimenemisor).
    /// </summary>
    public class cInfoEmisor
    {
        public Emisor Emisor;
        public Domicilio DomicilioFiscal;
        public Ciudad CiudadFiscal;
        public Estado EstadoFiscal;
        public Pais PaisFiscal;
        public Domicilio DomicilioExpedicion;
        public Ciudad CiudadExpedicion;
        public Estado EstadoExpedicion;
        public Pais PaisExpedicion;
        public ArrayList RegimenesFiscales = new ArrayList();
        public string lastError = "";

        public bool loadInfo(OleDbConnection cnn)
        {
            try
            {
                Emisor = new Emisor();
                Emisor.connection = cnn;
                if (!Emisor.load("Sys_PK IN (SELECT MIN(Sys_PK) FROM Emisor)"))
                {
                    lastError = "No se pudo cargar el emisor. " + Emisor.lastError;
                    return false;
                }
                DomicilioFiscal = cargarDomicilio(cnn, clave(Emisor, "DomicilioFiscal"), out CiudadFiscal, out EstadoFiscal, out PaisFiscal);
                DomicilioExpedicion = cargarDomicilio(cnn, clave(Emisor, "DomicilioExpedicion"), out CiudadExpedicion, out EstadoExpedicion, out PaisExpedicion);

                RegimenesFiscales.Clear();
                using (OleDbCommand cmd = new OleDbCommand("SELECT regimen FROM Regimenemisor", cnn))
                using (OleDbDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        cInfoRegimenFiscal regimen = new cInfoRegimenFiscal();
                        regimen.Regimen = Convert.ToString(dr[0]);
                        RegimenesFiscales.Add(regimen);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                lastError = ex.Message;
                return false;
            }
        }

        /// <summary>Clave guardada en la columna campo del registro, o 0.</summary>
        internal static long clave(EDAS.eMSAccess.eEntity registro, string campo)
        {
            EDAS.eField f = registro.field(campo);
            if (f == null || f.value == null || Convert.IsDBNull(f.value)) return 0;
            return Convert.ToInt64(f.value);
        }

        /// <summary>
        /// El domicilio de la clave dada (null si no existe) con su ciudad, estado y país; los que no se
        /// encuentran quedan como registros vacíos.
        /// </summary>
        internal static Domicilio cargarDomicilio(OleDbConnection cnn, long pkDomicilio, out Ciudad ciudad, out Estado estado, out Pais pais)
        {
            Domicilio domicilio = new Domicilio();
            domicilio.connection = cnn;
            ciudad = new Ciudad();
            ciudad.connection = cnn;
            estado = new Estado();
            estado.connection = cnn;
            pais = new Pais();
            pais.connection = cnn;
            if (pkDomicilio <= 0 || !domicilio.loadBySys_PK(pkDomicilio))
                return null;
            if (ciudad.loadBySys_PK(clave(domicilio, "ICiudad")))
                if (estado.loadBySys_PK(clave(ciudad, "Estado")))
                    pais.loadBySys_PK(clave(estado, "IPais"));
            return domicilio;
        }
    }
}

#pragma warning restore 1591
