namespace CFDIRetencionesPagos.BL.Complementos
{
    /// <summary>
    /// Complemento del sector financiero (sectorfinanciero:SectorFinanciero).
    /// </summary>
    public class SectorFinanciero : Complemento
    {
        /// <summary>
        /// All three attributes are text. IdFideicom keeps any leading zeros because it is never
        /// converted to a number.
        /// </summary>
        public SectorFinanciero()
        {
            Id = "SectorFinanciero";
            Prefix = "sectorfinanciero";
        }

        public string IdFideicom { get { return Atributo.Texto(this, "IdFideicom"); } set { Atributo.Texto(this, "IdFideicom", value); } }
        public string NomFideicom { get { return Atributo.Texto(this, "NomFideicom"); } set { Atributo.Texto(this, "NomFideicom", value); } }
        public string DescripFideicom { get { return Atributo.Texto(this, "DescripFideicom"); } set { Atributo.Texto(this, "DescripFideicom", value); } }
    }
}
