using System;
using EDAS.eMSAccess;

namespace EDOInvoice
{
    /// <summary>
    /// The electronic document of a sale (uf_IVenta): its original string and seal, and once
    /// stamped the SAT data (UUID in uf_FolioSAT) and the CBB image. uf_Tipo 3 is a CFDI.
    /// </summary>
    public class ut_CFD : eEntity
    {
        public ut_CFD() : base("ut_CFD") { }

        public long uf_IVenta { get { return Get<long>(); } set { Set(value); } }
        public int uf_Tipo { get { return Get<int>(); } set { Set(value); } }
        public long uf_CFDI_Info { get { return Get<long>(); } set { Set(value); } }
        public string uf_CadenaOriginal { get { return Get<string>(); } set { Set(value); } }
        public string uf_SelloDigital { get { return Get<string>(); } set { Set(value); } }
        public string uf_FolioSAT { get { return Get<string>(); } set { Set(value); } }
        public string uf_NoCertificadoSAT { get { return Get<string>(); } set { Set(value); } }
        public DateTime uf_FechaHoraCerSAT { get { return Get<DateTime>(); } set { Set(value); } }
        public string uf_SelloDigitalSAT { get { return Get<string>(); } set { Set(value); } }
        public string uf_CadenaOriginalSAT { get { return Get<string>(); } set { Set(value); } }
        public byte[] uf_CBB { get { return Get<byte[]>(); } set { Set(value); } }
        public int uf_CanceladoSAT { get { return Get<int>(); } set { Set(value); } }
    }

    /// <summary>A digital seal certificate: the paths of its files and its hidden password.</summary>
    public class ut_CFDInfo : eEntity
    {
        public ut_CFDInfo() : base("ut_CFDInfo") { }

        public string uf_PFX { get { return Get<string>(); } set { Set(value); } }
        public string uf_Clave { get { return Get<string>(); } set { Set(value); } }
    }
}
