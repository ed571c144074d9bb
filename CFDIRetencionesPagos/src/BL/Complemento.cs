namespace CFDIRetencionesPagos.BL
{
    /// <summary>
    /// Base de los complementos de la constancia (BL.Complementos). Cada complemento fija su Id (nodo
    /// raíz) y su Prefix; de este último salen su namespace y su XSD en el sitio del SAT, que
    /// Retenciones.AgregarComplemento declara en la raíz.
    /// </summary>
    public class Complemento : Element
    {
        /// <summary>
        /// Sys_GUID del registro del complemento en su tabla; no es un atributo del XML.
        /// </summary>
        public string GUID { get; set; }

        public Complemento()
        {
            Attributes["Version"] = "1.0";
        }

        public string Namespace
        {
            get { return Retenciones.Namespace + "/" + Prefix; }
        }

        public string Esquema
        {
            get { return Namespace + "/" + Prefix + ".xsd"; }
        }
    }
}
