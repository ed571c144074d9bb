namespace CFDIRetencionesPagos.BL.Complementos
{
    /// <summary>
    /// Complemento de enajenación de acciones (enajenaciondeacciones:EnajenaciondeAcciones).
    /// </summary>
    public class EnajenaciondeAcciones : Complemento
    {
        public EnajenaciondeAcciones()
        {
            Id = "EnajenaciondeAcciones";
            Prefix = "enajenaciondeacciones";
        }

        /// <summary>
        /// Stored as text, so an identifier with leading zeros keeps them.
        /// </summary>
        public string ContratoIntermediacion { get { return Atributo.Texto(this, "ContratoIntermediacion"); } set { Atributo.Texto(this, "ContratoIntermediacion", value); } }
        /// <summary>
        /// Ganancia and Perdida are separate attributes. Setting one leaves the other as it was.
        /// </summary>
        public decimal Ganancia { get { return Atributo.Importe(this, "Ganancia"); } set { Atributo.Importe(this, "Ganancia", value); } }
        public decimal Perdida { get { return Atributo.Importe(this, "Perdida"); } set { Atributo.Importe(this, "Perdida", value); } }
    }
}
