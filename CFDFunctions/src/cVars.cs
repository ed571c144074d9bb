#pragma warning disable 1591

namespace CFDFunctions
{
    /// <summary>
    /// Nombres de las variables de configuración de la empresa (columna Nombre de la tabla
    /// Configuracion) que leen cMain.getVarStrValue y getVarBoolValue.
    /// </summary>
    public static class cVars
    {
        /// <summary>Ruta del XSLT de la cadena original del CFDI; admite cMain.resourceMacro.</summary>
        public static string varAdicXSLT_CFDI() { return "Adic.XSLT_CFDI"; }
        /// <summary>"1" cuando el CFDI se timbra al generarse.</summary>
        public static string varTimbresGeneracionAutomatica() { return "Timbres.GeneracionAutomatica"; }
        /// <summary>Agregar las notas de la partida a la descripción del concepto.</summary>
        public static string varAdicConcatenarNotas() { return "Adic.ConcatenarNotas"; }
        /// <summary>Texto que une la descripción y las notas de la partida.</summary>
        public static string varAdicCadenaUnion() { return "Adic.CadenaUnion"; }
        public static string varXMLFormatoNumeros() { return "XML.FormatoNumeros"; }
        public static string varXMLDecimalesMonto() { return "XML.DecimalesMonto"; }
        public static string varXMLDecimalesVolumen() { return "XML.DecimalesVolumen"; }
        /// <summary>Carpeta donde se guarda una copia de cada CFDI timbrado; admite cMain.resourceMacro.</summary>
        public static string varCarpetaCopiaCFDI() { return "CFDI.CarpetaCopias"; }
        /// <summary>Cuenta de la empresa con el PAC (EDICOM).</summary>
        public static string varPAC_NIC() { return "PAC.NIC"; }
        public static string varPAC_Sucursal() { return "PAC.Sucursal"; }
        public static string varPAC_Password() { return "PAC.Password"; }
    }
}

#pragma warning restore 1591
