namespace CFDIRetencionesPagos.BL.Complementos
{
    /// <summary>
    /// Complemento de operaciones con derivados (operacionesconderivados:Operacionesconderivados).
    /// </summary>
    public class Operacionesconderivados : Complemento
    {
        public Operacionesconderivados()
        {
            Id = "Operacionesconderivados";
            Prefix = "operacionesconderivados";
        }

        /// <summary>
        /// Two independent amounts. Neither is derived from the other here.
        /// </summary>
        public decimal MontGanAcum { get { return Atributo.Importe(this, "MontGanAcum"); } set { Atributo.Importe(this, "MontGanAcum", value); } }
        public decimal MontPerdDed { get { return Atributo.Importe(this, "MontPerdDed"); } set { Atributo.Importe(this, "MontPerdDed", value); } }
    }
}
