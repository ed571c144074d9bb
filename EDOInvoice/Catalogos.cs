/*
 * Declares typed entities over catalog tables. Each class passes its table name to eEntity and
 * exposes some columns as properties. The getters and setters store values in the entity's shared
 * dictionary through Get and Set, keyed by the property name, so the names must match the columns
 * for read and update to fill and save them. Columns with no property can still be reached through
 * field and addField.
 */
using EDAS.eMSAccess;

namespace EDOInvoice
{
    /// <summary>A country.</summary>
    public class Pais : eEntity
    {
        public Pais() : base("Pais") { }

        /// <summary>
        /// The property name is the column name; a NULL column reads as null.
        /// </summary>
        public string Nombre { get { return Get<string>(); } set { Set(value); } }
    }

    /// <summary>A state or province of a country (table EdoProv).</summary>
    public class Estado : eEntity
    {
        /// <summary>
        /// The table name differs from the class name, and only this argument ties the class to its
        /// table.
        /// </summary>
        public Estado() : base("EdoProv") { }

        public string Nombre { get { return Get<string>(); } set { Set(value); } }
    }

    /// <summary>A city of a state.</summary>
    public class Ciudad : eEntity
    {
        public Ciudad() : base("Ciudad") { }

        public string Nombre { get { return Get<string>(); } set { Set(value); } }
    }

    /// <summary>An address (of a customer or of the emitter).</summary>
    public class Domicilio : eEntity
    {
        public Domicilio() : base("Domicilio") { }

        public string DirCalle { get { return Get<string>(); } set { Set(value); } }
        public string DirNoExt { get { return Get<string>(); } set { Set(value); } }
        public string DirNoInt { get { return Get<string>(); } set { Set(value); } }
        public string Colonia { get { return Get<string>(); } set { Set(value); } }
        public string CPostal { get { return Get<string>(); } set { Set(value); } }
        public string Notas { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// Get&lt;long&gt; returns 0 for NULL, so an empty value can't be told from a key of 0.
        /// </summary>
        public long ICiudad { get { return Get<long>(); } set { Set(value); } }
    }

    /// <summary>A customer; Domicilio1 is its fiscal address.</summary>
    public class Cliente : eEntity
    {
        public Cliente() : base("Cliente") { }

        public string NombreFiscal { get { return Get<string>(); } set { Set(value); } }
        public string NombreComercial { get { return Get<string>(); } set { Set(value); } }
        public string RFC { get { return Get<string>(); } set { Set(value); } }
        public string CURP { get { return Get<string>(); } set { Set(value); } }
        public long Domicilio1 { get { return Get<long>(); } set { Set(value); } }
    }

    /// <summary>A product; Impuesto1 is its IVA rate in percent.</summary>
    public class Producto : eEntity
    {
        public Producto() : base("Producto") { }

        public string Codigo { get { return Get<string>(); } set { Set(value); } }
        public string Descripcion { get { return Get<string>(); } set { Set(value); } }
        public string Unidad { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// A column read as another numeric type is converted to double with the invariant culture.
        /// </summary>
        public double Precio { get { return Get<double>(); } set { Set(value); } }
        /// <summary>
        /// A percentage, so 16 means 16 percent.
        /// </summary>
        public double Impuesto1 { get { return Get<double>(); } set { Set(value); } }
    }

    /// <summary>The emitter (the company itself) and its two addresses.</summary>
    public class Emisor : eEntity
    {
        public Emisor() : base("Emisor") { }

        public string RFC { get { return Get<string>(); } set { Set(value); } }
        public string NombreFiscal { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// A non-zero numeric column reads as true through Convert.ChangeType.
        /// </summary>
        public bool DFiscalComoDExpedicion { get { return Get<bool>(); } set { Set(value); } }
    }
}
