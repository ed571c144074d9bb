using System;
using EDAS.eMSAccess;

namespace EDOInvoice
{
    /// <summary>
    /// A sale document: Documento 1 invoice, 2 credit note, 3 receipt; Status 0 draft, 1 paid,
    /// 2 pending, 99 cancelled. Its other columns (XMLMetodoPago, TipoCambio, IDivisa ...) are
    /// read through field(name).
    /// </summary>
    public class Comprobante : eEntity
    {
        public Comprobante() : base("Comprobante") { }

        public int Documento { get { return Get<int>(); } set { Set(value); } }
        public long Block { get { return Get<long>(); } set { Set(value); } }
        public long Folio { get { return Get<long>(); } set { Set(value); } }
        public DateTime FechaHora { get { return Get<DateTime>(); } set { Set(value); } }
        public long Cliente { get { return Get<long>(); } set { Set(value); } }
        public double Subtotal { get { return Get<double>(); } set { Set(value); } }
        public double Descuentos { get { return Get<double>(); } set { Set(value); } }
        public double Impuesto1 { get { return Get<double>(); } set { Set(value); } }
        public double Impuesto2 { get { return Get<double>(); } set { Set(value); } }
        public double IEPS { get { return Get<double>(); } set { Set(value); } }
        public double ISH { get { return Get<double>(); } set { Set(value); } }
        public double RetencionISR { get { return Get<double>(); } set { Set(value); } }
        public double RetencionIVA { get { return Get<double>(); } set { Set(value); } }
        public int Status { get { return Get<int>(); } set { Set(value); } }
    }

    /// <summary>A line of a sale document; Impuesto1 is the IVA amount of the line.</summary>
    public class DComprobante : eEntity
    {
        public DComprobante() : base("DComprobante") { }

        public long FKComprobante { get { return Get<long>(); } set { Set(value); } }
        public long IProducto { get { return Get<long>(); } set { Set(value); } }
        public double Cantidad { get { return Get<double>(); } set { Set(value); } }
        public string Unidad { get { return Get<string>(); } set { Set(value); } }
        public double Precio { get { return Get<double>(); } set { Set(value); } }
        public double Impuesto1 { get { return Get<double>(); } set { Set(value); } }
        public double RetencionISR { get { return Get<double>(); } set { Set(value); } }
        public double RetencionIVA { get { return Get<double>(); } set { Set(value); } }
        public string Notas { get { return Get<string>(); } set { Set(value); } }
    }

    /// <summary>
    /// A numbering block of a document type: its series and last folio. A block with
    /// uf_CFDI_Info (a ut_CFDInfo key) above zero issues CFDI.
    /// </summary>
    public class BlockDocumentos : eEntity
    {
        public BlockDocumentos() : base("BlockDocumentos") { }

        public long Documento { get { return Get<long>(); } set { Set(value); } }
        public string Serie { get { return Get<string>(); } set { Set(value); } }
        public long FUltimo { get { return Get<long>(); } set { Set(value); } }
        public long uf_CFDFolio { get { return Get<long>(); } set { Set(value); } }
        public long uf_CFDI_Info { get { return Get<long>(); } set { Set(value); } }
    }

    /// <summary>A range of folios approved for printed documents with CBB, by block (uf_BlockDoc).</summary>
    public class ut_FoliosCBB : eEntity
    {
        public ut_FoliosCBB() : base("ut_FoliosCBB") { }
    }
}
