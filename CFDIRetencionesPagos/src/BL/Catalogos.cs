/*
 * Builds in-memory DataTables of fixed fiscal catalogues for pick lists: months, years, retention
 * keys, tax types, countries, taxpayer types, dividend types, company types and federal entities.
 * Most of them go through Catalogo, which turns each "key|description" string into a row. Months,
 * years and company types build their columns directly. Nothing is cached.
 */
using System;
using System.Data;

namespace CFDIRetencionesPagos.BL
{
    /// <summary>
    /// Catálogos del SAT para las constancias de retenciones y pagos 1.0 y sus complementos. Cada
    /// llamada devuelve una tabla nueva, de modo que dos listas nunca comparten la misma.
    /// </summary>
    public static class Catalogos
    {
        /// <summary>
        /// Twelve rows with an integer Clave. Loop index i=0 gives Clave 1 for Enero, and i=11
        /// gives 12 for Diciembre.
        /// </summary>
        public static DataTable Meses()
        {
            DataTable dt = new DataTable("Meses");
            dt.Columns.Add("Clave", typeof(int));
            dt.Columns.Add("Mes", typeof(string));
            string[] Nombres = { "Enero", "Febrero", "Marzo", "Abril", "Mayo", "Junio", "Julio", "Agosto", "Septiembre", "Octubre", "Noviembre", "Diciembre" };
            for (int i = 0; i < Nombres.Length; i++)
                dt.Rows.Add(i + 1, Nombres[i]);
            return dt;
        }

        /// <summary>
        /// Los ejercicios que admite la constancia, desde 2004 hasta el año en curso.
        /// </summary>
        public static DataTable Anios()
        {
            DataTable dt = new DataTable("Anios");
            dt.Columns.Add("Anio", typeof(int));
            // The upper bound comes from the local clock, so the list gains a row each new year.
            // Rows run in ascending order.
            for (int Anio = 2004; Anio <= DateTime.Now.Year; Anio++)
                dt.Rows.Add(Anio);
            return dt;
        }

        /// <summary>
        /// c_Retenciones: clave de la retención o información de pago.
        /// </summary>
        public static DataTable Retenciones()
        {
            // Keys are text, so leading zeros such as "01" are kept. The table and its second
            // column are both named Retenciones.
            return Catalogo("Retenciones",
                "01|Servicios profesionales", "02|Regalías por derechos de autor", "03|Autotransporte terrestre de carga",
                "04|Servicios prestados por comisionistas", "05|Arrendamiento", "06|Enajenación de acciones",
                "07|Enajenación de bienes objeto de la LIEPS, a través de mediadores, agentes, representantes, corredores, consignatarios o distribuidores",
                "08|Enajenación de bienes inmuebles consignada en escritura pública", "09|Enajenación de otros bienes, no consignada en escritura pública",
                "10|Adquisición de desperdicios industriales", "11|Adquisición de bienes consignada en escritura pública",
                "12|Adquisición de otros bienes, no consignada en escritura pública", "13|Otros retiros de AFORE",
                "14|Dividendos o utilidades distribuidas", "15|Remanente distribuible", "16|Intereses", "17|Arrendamiento en fideicomiso",
                "18|Pagos realizados a favor de residentes en el extranjero", "19|Enajenación de acciones u operaciones en bolsa de valores",
                "20|Obtención de premios", "21|Fideicomisos que no realizan actividades empresariales", "22|Planes personales de retiro",
                "23|Intereses reales deducibles por créditos hipotecarios", "24|Operaciones financieras derivadas de capital",
                "25|Otro tipo de retenciones");
        }

        /// <summary>
        /// c_TipoImpuesto.
        /// </summary>
        public static DataTable TipoImpuesto()
        {
            // Three rows, with the description column named TipoImpuesto.
            return Catalogo("TipoImpuesto", "01|ISR", "02|IVA", "03|IEPS");
        }

        /// <summary>
        /// c_Pais: país de residencia para efectos fiscales.
        /// </summary>
        public static DataTable Paises()
        {
            // Keys are two-letter country codes, and the rows stay in the order given.
            return Catalogo("Pais",
                "DE|Alemania", "AR|Argentina", "AU|Australia", "AT|Austria", "BE|Bélgica", "BZ|Belice", "BO|Bolivia", "BR|Brasil", "CA|Canadá",
                "CL|Chile", "CN|China", "CO|Colombia", "KR|Corea del Sur", "CR|Costa Rica", "CU|Cuba", "DK|Dinamarca",
                "EC|Ecuador", "SV|El Salvador", "AE|Emiratos Árabes Unidos", "ES|España", "US|Estados Unidos de América",
                "FI|Finlandia", "FR|Francia", "GR|Grecia", "GT|Guatemala", "HN|Honduras", "HK|Hong Kong",
                "IN|India", "IE|Irlanda", "IL|Israel", "IT|Italia", "JM|Jamaica", "JP|Japón", "LU|Luxemburgo", "MX|México",
                "NI|Nicaragua", "NO|Noruega", "NZ|Nueva Zelanda", "NL|Países Bajos", "PA|Panamá", "PY|Paraguay", "PE|Perú",
                "PL|Polonia", "PT|Portugal", "PR|Puerto Rico", "GB|Reino Unido", "CZ|República Checa", "DO|República Dominicana",
                "RU|Rusia", "SG|Singapur", "ZA|Sudáfrica", "SE|Suecia", "CH|Suiza", "TW|Taiwán", "TR|Turquía", "UY|Uruguay",
                "VE|Venezuela");
        }

        /// <summary>
        /// c_TipoContribuyenteSujetoRetencion: tipo de contribuyente (concepto del pago a extranjeros).
        /// </summary>
        public static DataTable TipoContribuyenteSujetoARetencion()
        {
            // Unlike the other catalogues, these keys have no leading zero. The table and its
            // description column are named Tipo, the same names TipoDividendoUtilidadDistribuida
            // uses, so the two tables can't be told apart by name.
            return Catalogo("Tipo",
                "1|Artistas, deportistas y espectáculos públicos", "2|Otras personas físicas", "3|Persona moral", "4|Fideicomiso",
                "5|Asociación en participación", "6|Organizaciones internacionales o de gobierno", "7|Organizaciones exentas",
                "8|Agentes pagadores", "9|Otros");
        }

        /// <summary>
        /// c_TipoDividendoOUtilidadDistribuida.
        /// </summary>
        public static DataTable TipoDividendoUtilidadDistribuida()
        {
            // Also named Tipo, with two-digit text keys.
            return Catalogo("Tipo",
                "01|Proviene de CUFIN", "02|No proviene de CUFIN", "03|Reembolso o reducción de capital",
                "04|Liquidación de la persona moral", "05|CUFINRE", "06|Proviene de CUFIN al 31 de diciembre 2013");
        }

        /// <summary>
        /// Tipo de sociedad que distribuye el dividendo: la descripción es el valor que pide el SAT.
        /// </summary>
        public static DataTable TipoSociedades()
        {
            // Has a single Tipo column and no Clave, so the description itself is the selected
            // value.
            DataTable dt = new DataTable("TipoSociedades");
            dt.Columns.Add("Tipo", typeof(string));
            dt.Rows.Add("Sociedad Nacional");
            dt.Rows.Add("Sociedad Extranjera");
            return dt;
        }

        /// <summary>
        /// c_EntidadesFederativas.
        /// </summary>
        public static DataTable EntidadesFederativas()
        {
            // Two-digit text keys in the order given, with the description column named Entidad.
            return Catalogo("Entidad",
                "01|Aguascalientes", "02|Baja California", "03|Baja California Sur", "04|Campeche", "05|Coahuila", "06|Colima",
                "07|Chiapas", "08|Chihuahua", "09|Ciudad de México", "10|Durango", "11|Guanajuato", "12|Guerrero", "13|Hidalgo",
                "14|Jalisco", "15|México", "16|Michoacán", "17|Morelos", "18|Nayarit", "19|Nuevo León", "20|Oaxaca", "21|Puebla",
                "22|Querétaro", "23|Quintana Roo", "24|San Luis Potosí", "25|Sinaloa", "26|Sonora", "27|Tabasco", "28|Tamaulipas",
                "29|Tlaxcala", "30|Veracruz", "31|Yucatán", "32|Zacatecas");
        }

        /// <summary>
        /// Tabla de dos columnas de texto, Clave y la descripción, de filas "clave|descripción".
        /// </summary>
        private static DataTable Catalogo(string Descripcion, params string[] Filas)
        {
            // Descripcion names both the table and its second column.
            DataTable dt = new DataTable(Descripcion);
            dt.Columns.Add("Clave", typeof(string));
            dt.Columns.Add(Descripcion, typeof(string));
            // Split gives an array that Rows.Add takes as the column values, so "01|ISR" becomes
            // Clave "01" and description "ISR". A string with more than one '|' gives more values
            // than there are columns, and Rows.Add throws. A string with none leaves the
            // description as DBNull.
            foreach (string Fila in Filas)
                dt.Rows.Add(Fila.Split('|'));
            return dt;
        }
    }
}
