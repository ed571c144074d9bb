namespace CFDIRetencionesPagos.BL.Complementos
{
    /// <summary>
    /// Complemento de intereses (intereses:Intereses).
    /// </summary>
    public class Intereses : Complemento
    {
        /// <summary>
        /// The three SI / NO flags are plain text. Nothing here limits them to those two values.
        /// </summary>
        public Intereses()
        {
            Id = "Intereses";
            Prefix = "intereses";
        }

        /// <summary>SI / NO.</summary>
        public string SistFinanciero { get { return Atributo.Texto(this, "SistFinanciero"); } set { Atributo.Texto(this, "SistFinanciero", value); } }
        /// <summary>SI / NO.</summary>
        public string RetiroAORESRetInt { get { return Atributo.Texto(this, "RetiroAORESRetInt"); } set { Atributo.Texto(this, "RetiroAORESRetInt", value); } }
        /// <summary>SI / NO.</summary>
        public string OperFinancDerivad { get { return Atributo.Texto(this, "OperFinancDerivad"); } set { Atributo.Texto(this, "OperFinancDerivad", value); } }
        public decimal MontIntNominal { get { return Atributo.Importe(this, "MontIntNominal"); } set { Atributo.Importe(this, "MontIntNominal", value); } }
        public decimal MontIntReal { get { return Atributo.Importe(this, "MontIntReal"); } set { Atributo.Importe(this, "MontIntReal", value); } }
        /// <summary>
        /// Same attribute name as in EnajenaciondeAcciones. It lives on a different element, so
        /// there is no clash.
        /// </summary>
        public decimal Perdida { get { return Atributo.Importe(this, "Perdida"); } set { Atributo.Importe(this, "Perdida", value); } }
    }
}
