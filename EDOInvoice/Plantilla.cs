using EDAS.eMSAccess;

namespace EDOInvoice
{
    /// <summary>A print template: its name and its file.</summary>
    public class Plantilla : eEntity
    {
        public Plantilla() : base("Plantilla") { }

        public string Nombre { get { return Get<string>(); } set { Set(value); } }
        public string Archivo { get { return Get<string>(); } set { Set(value); } }
    }

    /// <summary>One named query of a print template.</summary>
    public class DPlantilla : eEntity
    {
        public DPlantilla() : base("DPlantilla") { }

        public long IPlantilla { get { return Get<long>(); } set { Set(value); } }
        public string Nombre { get { return Get<string>(); } set { Set(value); } }
        public string SqlInfo { get { return Get<string>(); } set { Set(value); } }
    }
}
