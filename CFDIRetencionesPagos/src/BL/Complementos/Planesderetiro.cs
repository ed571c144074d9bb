namespace CFDIRetencionesPagos.BL.Complementos
{
    /// <summary>
    /// Complemento de planes de retiro (planesderetiro:Planesderetiro); "Anioo" y "Exedente" son
    /// los nombres del SAT.
    /// </summary>
    public class Planesderetiro : Complemento
    {
        public Planesderetiro()
        {
            Id = "Planesderetiro";
            Prefix = "planesderetiro";
        }

        /// <summary>SI / NO.</summary>
        public string SistemaFinanc { get { return Atributo.Texto(this, "SistemaFinanc"); } set { Atributo.Texto(this, "SistemaFinanc", value); } }
        public decimal MontTotAportAnioInmAnterior { get { return Atributo.Importe(this, "MontTotAportAnioInmAnterior"); } set { Atributo.Importe(this, "MontTotAportAnioInmAnterior", value); } }
        /// <summary>
        /// The string key must stay spelled as written. Correcting it would write a different
        /// attribute.
        /// </summary>
        public decimal MontIntRealesDevengAniooInmAnt { get { return Atributo.Importe(this, "MontIntRealesDevengAniooInmAnt"); } set { Atributo.Importe(this, "MontIntRealesDevengAniooInmAnt", value); } }
        /// <summary>SI / NO.</summary>
        public string HuboRetirosAnioInmAntPer { get { return Atributo.Texto(this, "HuboRetirosAnioInmAntPer"); } set { Atributo.Texto(this, "HuboRetirosAnioInmAntPer", value); } }
        /// <summary>
        /// Similar names, different attributes: the "...AnioInmAntPer" keys and the "...AnioInmAnt"
        /// keys are set independently.
        /// </summary>
        public decimal MontTotRetiradoAnioInmAntPer { get { return Atributo.Importe(this, "MontTotRetiradoAnioInmAntPer"); } set { Atributo.Importe(this, "MontTotRetiradoAnioInmAntPer", value); } }
        public decimal MontTotExentRetiradoAnioInmAnt { get { return Atributo.Importe(this, "MontTotExentRetiradoAnioInmAnt"); } set { Atributo.Importe(this, "MontTotExentRetiradoAnioInmAnt", value); } }
        public decimal MontTotExedenteAnioInmAnt { get { return Atributo.Importe(this, "MontTotExedenteAnioInmAnt"); } set { Atributo.Importe(this, "MontTotExedenteAnioInmAnt", value); } }
        /// <summary>SI / NO.</summary>
        public string HuboRetirosAnioInmAnt { get { return Atributo.Texto(this, "HuboRetirosAnioInmAnt"); } set { Atributo.Texto(this, "HuboRetirosAnioInmAnt", value); } }
        /// <summary>
        /// Pairs with HuboRetirosAnioInmAnt, not with HuboRetirosAnioInmAntPer.
        /// </summary>
        public decimal MontTotRetiradoAnioInmAnt { get { return Atributo.Importe(this, "MontTotRetiradoAnioInmAnt"); } set { Atributo.Importe(this, "MontTotRetiradoAnioInmAnt", value); } }
    }
}
