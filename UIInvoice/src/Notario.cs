/*
 * Collects the data of a notarial property sale and saves it to the database in one OleDb
 * transaction. The buyer, seller and property dialogs fill the public fields and the optional
 * person grids. btnGuardar_Click inserts buyers, sellers, the address and the amounts, tagging
 * every row with one fresh GUID. It then reads the new keys back by that GUID and writes the link
 * rows before committing. The caller must set connection to an open OleDbConnection before saving.
 * The instrument number is checked on each key press, when the box loses focus, and again on save.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using System.Data.OleDb;
using System.Xml;
using geCFD;
using System.Security.Cryptography;
using EDOInvoice;
using CFDFunctions;

namespace UIInvoice
{
    public partial class Notario : Form
    {
        /// <summary>
        /// Counts the rows btnNuevoConcepto_Click has put in dtgProducto. That handler only adds a
        /// row while this is 0, so the count stays at 0 or 1. btnQuitarFila_Click removes the row
        /// at index contRows - 1.
        /// </summary>
        int contRows = 0;

        /// <summary>
        /// Holds the key of the DatosOperacion row written by the last committed save. The save
        /// reads it back by the GUID of that save.
        /// </summary>
        public long datosOperacionPK;
        /// <summary>
        /// These fields, from tipoInmuebleN through referencias, hold the property data copied from
        /// the Inmueble dialog. The save writes them to DOperacion, turning the integers into text.
        /// </summary>
        public string tipoInmuebleN;
        public string tipoInmuebleS;
        public string calle;
        public int numExt;
        public int numInt;
        public string colonia;
        public int ciudad;
        public string ciudadS;
        public int estado;
        public string estadoS;
        public int pais;
        public string paisS;
        public string codigoPostal;
        public string referencias;

        /// <summary>
        /// Filled by int.TryParse on txtInstNotarial during the save, and then stored as
        /// NumeroInstrumentoNotarial.
        /// </summary>
        public int numInstrumentoNotarial;
        public DateTime fechaNotarial;

        public double montoOperacion;
        public double subTotal;
        /// <summary>
        /// Holds the rate copied from Inmueble. The save stores IVA * precio / 100 as the tax
        /// amount.
        /// </summary>
        public double IVA;

        /// <summary>
        /// precio is the amount before tax, and precioCImpuesto is the total with tax, both from
        /// Inmueble. The save stores them as SubTotal and MontoOperacion.
        /// </summary>
        public double precio = 0;
        public double precioCImpuesto;
        /// <summary>
        /// Holds a single buyer, used when adquirientes is null. An empty surname or CURP is stored
        /// as one space.
        /// </summary>
        public string nombreAdquiriente;
        public string apePatAdquiriente;
        public string apeMatAdquiriente;
        public string RFCAdquiriente;
        public string CURPAdquiriente;
        public double porcentajeAdquiriente;

        /// <summary>
        /// Holds a single seller, used when enajenantes is null. Only an empty maternal surname is
        /// replaced with one space.
        /// </summary>
        public string nombreEnajenante;
        public string apePatEnajenante;
        public string apeMatEnajenante;

        public string RFCEnajenante;
        public string CURPEnajenante;

        public double porcentajeEnajenante;



        /// <summary>
        /// The dialog instances created by the Agregar buttons are kept here so the Editar buttons
        /// can show the same instance again.
        /// </summary>
        DatosAdquiriente adquiriente;
        DatosEnajenante enajenante;
        bool loading = false;
        /// <summary>
        /// Set by either Agregar button and cleared by a committed save. The Editar buttons act
        /// only while it is true.
        /// </summary>
        bool flagEdit = false;



        /// <summary>
        /// Created in btnNuevoConcepto_Click to hand the connection to the Inmueble dialog through
        /// getcMain.
        /// </summary>
        cMain UInterface;
        cMain Divisa;
        public cMain cM = null;
        public OleDbConnection connection;
        /// <summary>
        /// Hold the grids of several sellers or buyers returned by the dialogs. When a grid is
        /// null, the save inserts one person from the single-person fields instead.
        /// </summary>
        private DataGridView enajenantes;
        private DataGridView adquirientes;
        private XmlDocument ele;
        private String stXml;
        public Notario()
        {
            InitializeComponent();

            this.adquiriente = null;
            this.enajenante = null;
        }

        private void dtgProducto_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
           
        }

        private void Notario_Load(object sender, EventArgs e)
        {
            Divisa = new cMain();
        }

        private void lblAdquiriente_Click(object sender, EventArgs e)
        {

        }

       

        private void btnCancelar_Click(object sender, EventArgs e)
        {
            // Closes the form without touching the database.
            this.Dispose();
        }

        /// <summary>
        /// Opens a new buyer dialog modally. It then keeps either the single buyer it returned or
        /// its grid of buyers.
        /// </summary>
        private void btnAgregarAdquiriente_Click(object sender, EventArgs e)
        {
            this.flagEdit = true;
            adquiriente = new DatosAdquiriente();
            adquiriente.ShowDialog(this);
            // When flagAdquirientes is false, the dialog returned one person in its own fields
            // rather than a grid.
            if (!adquiriente.flagAdquirientes)
            {

                nombreAdquiriente = adquiriente.nombre;
                apePatAdquiriente = string.IsNullOrEmpty(adquiriente.apePat) ? " " : adquiriente.apePat;
                apeMatAdquiriente = string.IsNullOrEmpty(adquiriente.apeMat) ? " " : adquiriente.apeMat;
                RFCAdquiriente = adquiriente.rfc;
                CURPAdquiriente = string.IsNullOrEmpty(adquiriente.curp) ? " " : adquiriente.curp;
                // The box shows the raw names from the dialog, while the fields above use the
                // space-padded values.
                this.txtAdquiriente.Text = adquiriente.nombre + " " + adquiriente.apePat + " " + adquiriente.apeMat;
            }
            else if (adquiriente.flagAdquirientes == true)
            {
                // Each row adds its first three cells and ": " to the text already in the box. For
                // example, the rows Ana Ruiz Paz and Luis Gil Sol give "Ana Ruiz Paz: Luis Gil
                // Sol: ".
                foreach (DataGridViewRow row in adquiriente.adquirientes.Rows)
                {
                    this.txtAdquiriente.Text = this.txtAdquiriente.Text + row.Cells[0].Value + " " + row.Cells[1].Value + " " + row.Cells[2].Value + ": ";
                    this.adquirientes = adquiriente.adquirientes;
                }

            }
        }

        private void btnEditarEnajenante_Click(object sender, EventArgs e)
        {
            // Editing works only after an Add in this session. A successful save clears flagEdit,
            // so after a save these buttons do nothing.
            if (this.flagEdit && enajenante != null)
            {
                // Shows the dialog instance kept from btnAgregarEnajenante_Click again.
                enajenante.ShowDialog(this);
                if (enajenante.DialogResult == DialogResult.OK)
                {
                    // The edited seller replaces what the save inserts, as Agregar sets it.
                    nombreEnajenante = enajenante.nombres;
                    apePatEnajenante = enajenante.apePat;
                    apeMatEnajenante = string.IsNullOrEmpty(enajenante.apeMat) ? " " : enajenante.apeMat;
                    RFCEnajenante = enajenante.RFC;
                    CURPEnajenante = enajenante.CURP;
                    // Setting this to null when the dialog holds no list makes the save use the
                    // single-seller fields.
                    enajenantes = enajenante.flagEnajenantes ? enajenante.enajenantes : null;
                    this.txtEnajenante.Text = enajenante.nombres + " " + enajenante.apePat + " " + enajenante.apeMat;
                }
            }
        }

        private void btnEditarAdquiriente_Click(object sender, EventArgs e)
        {
            if (this.flagEdit && adquiriente != null)
            {
                // Shows the instance kept from btnAgregarAdquiriente_Click. The fields are read
                // again only if the dialog closed with OK.
                adquiriente.ShowDialog();
                if (adquiriente.DialogResult == DialogResult.OK)
                {
                    if (adquiriente != null)
                    {
                        // The edited buyer replaces what the save inserts, as Agregar sets it.
                        nombreAdquiriente = adquiriente.nombre;
                        apePatAdquiriente = string.IsNullOrEmpty(adquiriente.apePat) ? " " : adquiriente.apePat;
                        apeMatAdquiriente = string.IsNullOrEmpty(adquiriente.apeMat) ? " " : adquiriente.apeMat;
                        RFCAdquiriente = adquiriente.rfc;
                        CURPAdquiriente = string.IsNullOrEmpty(adquiriente.curp) ? " " : adquiriente.curp;
                        // Setting this to null when the dialog holds no list sends the save down
                        // the single-buyer branch.
                        this.adquirientes = adquiriente.flagAdquirientes ? adquiriente.adquirientes : null;
                        this.txtAdquiriente.Text = adquiriente.nombre + " " + adquiriente.apePat + " " + adquiriente.apeMat;
                    }
                }
            }
        }


        private void dtgProducto_CellContentClick_1(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void btnQuitarFila_Click(object sender, EventArgs e)
        {
            // Does nothing when no property row exists.
            if (contRows > 0) {
                // Removes the only property row, so contRows returns to 0 and
                // btnNuevoConcepto_Click can add a new one.
                this.dtgProducto.Rows.RemoveAt(contRows - 1);
                contRows--;
                this.lblSubtotal.Text = "-";
                this.lblImpuesto1.Text = "-";
                this.lblTotal.Text = "-";

                // Clears the address fields. ciudadS, referencias, precio and IVA keep their old
                // values until the next property is added.
                this.tipoInmuebleN = "";
                this.calle = string.Empty;
                this.numExt = 0;
                this.numInt = 0;
                this.colonia = string.Empty;
                this.ciudad = 0;
                this.estado = 0;
                this.pais = 0;
                this.codigoPostal = string.Empty;
            }
        }

        /// <summary>
        /// Works like btnAgregarAdquiriente_Click, but for sellers. A single seller also gets
        /// porcentajeEnajenante set to 0.
        /// </summary>
        private void btnAgregarEnajenante_Click(object sender, EventArgs e)
        {
            this.flagEdit = true;
            enajenante = new DatosEnajenante();
            enajenante.ShowDialog(this);
            if (!enajenante.flagEnajenantes)
            {
                nombreEnajenante = enajenante.nombres;
                apePatEnajenante = enajenante.apePat;
                apeMatEnajenante = string.IsNullOrEmpty(enajenante.apeMat) ? " " : enajenante.apeMat;
                RFCEnajenante = enajenante.RFC;
                CURPEnajenante = enajenante.CURP;
                porcentajeEnajenante = 0.0;
                this.txtEnajenante.Text = enajenante.nombres + " " + enajenante.apePat + " " + enajenante.apeMat;
            }
            else if (enajenante.flagEnajenantes == true)
            {
                // Appends each row as "first second third: " to the box and keeps the dialog's
                // grid for the save.
                foreach (DataGridViewRow row in enajenante.enajenantes.Rows)
                {
                    this.txtEnajenante.Text = this.txtEnajenante.Text + row.Cells[0].Value + " " + row.Cells[1].Value + " " + row.Cells[2].Value + ": ";
                    enajenantes = enajenante.enajenantes;
                }
            }
        }

        private void btnGuardar_Click(object sender, EventArgs e)
        {
            // These variables hold the key of a single person, or the tables of keys when several
            // were inserted from a grid.
            object PKEnajenante = null, PKAdquiriente = null;
            bool Benajenantes = false;
            bool Badquirientes = false;
            DataTable dtEnajenantes = null;
            DataTable dtAdquirientes = null;

            // The empty check runs first, so an empty box gets its own message before the parse.
            if (string.IsNullOrEmpty(txtInstNotarial.Text))
            {
                MessageBox.Show("El número de instrumento notarial es requerido.");
                txtInstNotarial.Focus();
                return;
            }
            // The KeyPress filter does not cover pasted text, so text that is not a number gets the
            // message of the Leave check. MaxLength of 6 keeps a number to at most 999999.
            if (!int.TryParse(this.txtInstNotarial.Text.Trim(), out this.numInstrumentoNotarial))
            {
                MessageBox.Show("El instrumento notarial requerido por el SAT es [1-999999]");
                txtInstNotarial.Focus();
                return;
            }
            // RowCount is 0 until a property has been added through btnNuevoConcepto_Click.
            if (this.dtgProducto.RowCount <= 0 || string.IsNullOrEmpty(txtAdquiriente.Text) || string.IsNullOrEmpty(txtEnajenante.Text))
            {
                MessageBox.Show("Falta rellenar datos.");
                return;
            }
            // BeginTransaction is called outside the try block. An exception from it, such as a
            // closed connection, is not caught here.
            OleDbCommand cmd = connection.CreateCommand();
            OleDbTransaction tran = null;
            // The GUID is formatted as 32 uppercase hex digits without hyphens. Every row this
            // save inserts carries it, and the save later uses it to find those rows' keys.
            string guid = Guid.NewGuid().ToString().ToUpper().Replace("-", "");

            tran = connection.BeginTransaction();

            /**********   Guardar en la base   ***********/
            try
            {
                cmd.Connection = this.connection;
                cmd.Transaction = tran;
                //--------------
                cmd.Connection = this.connection;
                cmd.Transaction = tran;
                //--------------
                int filasAdquirientes = 0;
                int filasEnajenantes = 0;
                if (this.adquirientes == null)
                {
                    // OleDb matches the "?" parameters by position, so the list is cleared and
                    // refilled in column order before each command.
                    cmd.Parameters.Clear();
                    cmd.CommandText = "INSERT INTO DatosAdquiriente(Nombre, ApellidoPaterno, ApellidoMaterno, RFC, CURP, Sys_GUID) VALUES(?, ?, ?, ?, ?, ?)";
                    AddParameter(cmd, this.nombreAdquiriente);
                    AddParameter(cmd, this.apePatAdquiriente);
                    AddParameter(cmd, this.apeMatAdquiriente);
                    AddParameter(cmd, this.RFCAdquiriente);
                    AddParameter(cmd, this.CURPAdquiriente);
                    AddParameter(cmd, guid);
                cmd.ExecuteNonQuery();
                }

                else
                {
                    foreach (DataGridViewRow row in this.adquirientes.Rows)
                    {
                        cmd.Parameters.Clear();
                        cmd.CommandText = "INSERT INTO DatosAdquiriente(Nombre, ApellidoPaterno, ApellidoMaterno, RFC, CURP, Porcentaje, Sys_GUID) VALUES(?, ?, ?, ?, ?, ?, ?)";
                        // The grid cells map by index 0 to 5 onto Nombre, ApellidoPaterno,
                        // ApellidoMaterno, RFC, CURP and Porcentaje.
                        AddParameter(cmd, row.Cells[0].Value);
                        AddParameter(cmd, row.Cells[1].Value);
                        AddParameter(cmd, row.Cells[2].Value);
                        AddParameter(cmd, row.Cells[3].Value);
                        AddParameter(cmd, row.Cells[4].Value);
                        AddParameter(cmd, row.Cells[5].Value);
                        AddParameter(cmd, guid);
                        cmd.ExecuteNonQuery();
                        // This count decides below whether keys are read as a table or as a single
                        // scalar.
                        filasAdquirientes++;
                    }
                }

                cmd.Parameters.Clear();
                
                if (this.enajenantes == null)
                {
                    cmd.CommandText = "INSERT INTO DatosEnajenante(Nombre, ApellidoPaterno, ApellidoMaterno, RFC, CURP, Sys_GUID) VALUES(?, ?, ?, ?, ?, ?)";
                    AddParameter(cmd, this.nombreEnajenante);
                    AddParameter(cmd, this.apePatEnajenante);
                    AddParameter(cmd, this.apeMatEnajenante);
                    AddParameter(cmd, this.RFCEnajenante);
                    AddParameter(cmd, this.CURPEnajenante);
                    AddParameter(cmd, guid);

                cmd.ExecuteNonQuery();
                }

                else
                {
                    foreach (DataGridViewRow row in this.enajenantes.Rows)
                    {
                        cmd.Parameters.Clear();
                        cmd.CommandText = "INSERT INTO DatosEnajenante(Nombre, ApellidoPaterno, ApellidoMaterno, RFC, CURP, Porcentaje, Sys_GUID) VALUES(?, ?, ?, ?, ?, ?, ?)";
                        AddParameter(cmd, row.Cells[0].Value);
                        AddParameter(cmd, row.Cells[1].Value);
                        AddParameter(cmd, row.Cells[2].Value);
                        AddParameter(cmd, row.Cells[3].Value);
                        AddParameter(cmd, row.Cells[4].Value);
                        AddParameter(cmd, row.Cells[5].Value);
                        AddParameter(cmd, guid);
                        cmd.ExecuteNonQuery();
                        filasEnajenantes++;
                    }
                }
                cmd.Parameters.Clear();
                // The address row is linked to the operation later by the UPDATE of FK_Operacion.
                cmd.CommandText = "INSERT INTO DOperacion(TipoInmueble, Calle, NoExterior, NoInterior, Colonia, Localidad,  Referencia,  Municipio,  Estado, Pais, CodigoPostal, sys_GUID) VALUES(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
                AddParameter(cmd, this.tipoInmuebleN);
                AddParameter(cmd, this.calle);
                AddParameter(cmd, this.numExt.ToString());
                AddParameter(cmd, this.numInt.ToString());
                AddParameter(cmd, this.colonia);
                AddParameter(cmd, this.ciudadS);
                AddParameter(cmd, this.referencias);
                // ciudadS fills both Localidad and Municipio. The numeric ciudad is not stored.
                AddParameter(cmd, this.ciudadS);
                AddParameter(cmd, this.estado.ToString());
                AddParameter(cmd, this.pais.ToString());
                AddParameter(cmd, this.codigoPostal);
                AddParameter(cmd, guid);
                cmd.ExecuteNonQuery();
                cmd.Parameters.Clear();

                cmd.CommandText = "INSERT INTO DatosOperacion(NumeroInstrumentoNotarial, FechaInstNotarial, SubTotal, IVA, MontoOperacion, sys_GUID) VALUES(?, ?, ?, ?, ?, ?)";
                AddParameter(cmd, this.numInstrumentoNotarial);
                // The date is sent as text in year-month-day form, for example "2023-04-09" for 9
                // April 2023.
                AddParameter(cmd, dtpFecha.Value.ToString("yyyy-MM-dd"));
                AddParameter(cmd, this.precio);
                // The tax amount is the rate as a percentage of precio. For example, IVA 16 and
                // precio 1000 store 160.
                AddParameter(cmd, this.IVA * this.precio / 100);
                AddParameter(cmd, this.precioCImpuesto);
                AddParameter(cmd, guid);
                cmd.ExecuteNonQuery();
                cmd.Parameters.Clear();

            List<int> pksAdquirientes = new List<int>();
            List<int> pksEnajenantes = new List<int>();

            // filasAdquirientes counts the grid rows inserted for buyers. When it is zero, exactly one buyer
            // came from the single-person fields, and ExecuteScalar is enough to read its key.
            if (filasAdquirientes > 0)
            {
                // OpenDataTable returns null on any exception. That case rolls back and returns
                // without closing the form.
                dtAdquirientes = OpenDataTable("SELECT Sys_PK FROM DatosAdquiriente WHERE sys_GUID=\"" + guid + "\"", tran.Connection, tran);
                if (dtAdquirientes == null)
                {
                    MessageBox.Show("Hubo un error al cargar los SYS_PK");
                    tran.Rollback();
                    return;
                }
                foreach (DataRow row in dtAdquirientes.Rows)
                {
                    // All buyers of this save share the GUID, so this collects one key per
                    // inserted row.
                    pksAdquirientes.Add(Convert.ToInt32(row["Sys_pk"]));
                }
            }
            else
            {
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "SELECT Sys_PK FROM DatosAdquiriente WHERE sys_GUID=\"" + guid + "\"";
                // ExecuteScalar returns the first column of the first row, which is the key of the
                // single buyer inserted above.
                PKAdquiriente = cmd.ExecuteScalar();
                if (PKAdquiriente == null && Convert.IsDBNull(PKAdquiriente))
                {
                    MessageBox.Show("Ocurrió un error inesperado.");
                    tran.Rollback();
                }
            }

            // filasEnajenantes follows the same rule as filasAdquirientes, but for sellers.
            if (filasEnajenantes > 0)
            {
                dtEnajenantes = OpenDataTable("SELECT Sys_PK FROM DatosEnajenante WHERE sys_GUID=\"" + guid + "\"", tran.Connection, tran);
                if (dtEnajenantes == null)
                {
                    MessageBox.Show("Hubo un error al cargar los SYS_PK");
                    tran.Rollback();
                    return;
                }
                foreach (DataRow row in dtEnajenantes.Rows)
                {
                    pksEnajenantes.Add(Convert.ToInt32(row["Sys_PK"]));
                }
            }
            else
            {
                cmd.CommandText = "SELECT Sys_PK FROM DatosEnajenante WHERE sys_GUID='" + guid + "'";
                PKEnajenante = cmd.ExecuteScalar();
                if (PKEnajenante == null && Convert.IsDBNull(PKEnajenante))
                {
                    MessageBox.Show("Ocurrió un error inesperado.");
                    tran.Rollback();
                }
            }



                // Reads the keys of the address row and the operation row by the same GUID.
                cmd.CommandText = "SELECT Sys_PK FROM DOperacion WHERE sys_GUID='" + guid + "'";
                object sysDInmueble = cmd.ExecuteScalar();
                if (sysDInmueble == null && Convert.IsDBNull(sysDInmueble))
                {
                    MessageBox.Show("Ocurrió un error inesperado.");
                    tran.Rollback();
                }

                cmd.CommandText = "SELECT Sys_PK FROM DatosOperacion WHERE sys_GUID='" + guid + "'";
                object sysDOperacion = cmd.ExecuteScalar();
                if (sysDOperacion == null && Convert.IsDBNull(sysDOperacion))
                {
                    MessageBox.Show("Ocurrió un error inesperado.");
                    tran.Rollback();
                }
                this.datosOperacionPK = Convert.ToInt64(sysDOperacion);

                if (filasAdquirientes > 0)
                {
                    foreach(int element in pksAdquirientes)
                    {
                        // The keys are written into the SQL text as 64-bit integers, one link row
                        // per buyer.
                        cmd.CommandText = "INSERT INTO OperacionAdquirientes(FK_Operacion, FK_Adquiriente) VALUES (" + Convert.ToInt64(sysDOperacion) + ", " + Convert.ToInt64(element) + ")";
                        cmd.ExecuteNonQuery();
                    }
                }
                else
                {
                    cmd.CommandText = "INSERT INTO OperacionAdquirientes(FK_Operacion, FK_Adquiriente) VALUES (" + Convert.ToInt64(sysDOperacion) + ", " + Convert.ToInt64(PKAdquiriente) + ")";
                    cmd.ExecuteNonQuery();
                }

                if(filasEnajenantes > 0)
                {
                    foreach (int element in pksEnajenantes)
                    {
                        cmd.CommandText = "INSERT INTO OperacionEnajenante(FK_Operacion, FK_Enajenante) VALUES(" + Convert.ToInt64(sysDOperacion) + ", " + Convert.ToInt64(element) + ")";
                        cmd.ExecuteNonQuery();
                    }
                }
                else
                {
                    cmd.CommandText = "INSERT INTO OperacionEnajenante(FK_Operacion, FK_Enajenante) VALUES(" + Convert.ToInt64(sysDOperacion) + ", " + Convert.ToInt64(PKEnajenante) + ")";
                    cmd.ExecuteNonQuery();
                }

            // Points the address row at its operation, so both are joined by key as well as by
            // GUID.
            cmd.CommandText = "UPDATE DOperacion SET " + " FK_Operacion=" + Convert.ToInt64(sysDOperacion) + " WHERE " + " sys_GUID='" + guid + "'";
                cmd.ExecuteNonQuery();

                // Reads the operation key again inside the transaction, just before the commit.
                cmd.CommandText = "SELECT Sys_PK FROM DatosOperacion WHERE Sys_GUID = '" + guid + "';";
                this.datosOperacionPK = Convert.ToInt64(cmd.ExecuteScalar());

                // Only here do the inserted rows, link rows and update become permanent together.
                tran.Commit();

            }
            catch (Exception ex)
            {
                // Any exception during the inserts or lookups undoes the whole save.
                MessageBox.Show("E:" + ex);
                tran.Rollback();
                // Nothing was saved: the form stays open, to save again or to cancel.
                return;
            }
            // Only a committed save reaches this point; the form reports OK and disposes itself.
            this.flagEdit = false;
            // The caller gets OK only after a committed save. It can then read datosOperacionPK.
            this.DialogResult = DialogResult.OK;
            this.Dispose();
        }

        /// <summary>
        /// Returns the Base64 text cProccess.doBase64FromFile produces for the file, or null when
        /// that call gives null.
        /// </summary>
        private string To64(string filName)
        {
            string stdata;
            cProccess cp;

            cp = new cProccess();

            stdata = cp.doBase64FromFile(filName);
            if (stdata!=null) 
            {
                return stdata;

            }
            else return null;
        }

        /// <summary>
        /// Hashes the string with MD5 and returns the 16 bytes as 32 lowercase hex characters.
        /// </summary>
        private string toMD5(string stdata)
        {

            MD5CryptoServiceProvider cmd5;
            Byte[] barrData;
            cmd5 = new MD5CryptoServiceProvider();
            // Encoding.Default uses the system's ANSI code page, so text outside ASCII can hash
            // differently on machines with different settings.
            barrData = cmd5.ComputeHash(Encoding.Default.GetBytes(stdata));

            string st = "";

            for (int i = 0; i < barrData.Length; i++)
            {
                // The "x2" format makes each byte two digits. For example, byte 10 becomes "0a",
                // not "a".
                st += barrData[i].ToString("x2"); // formato hexadecimal
            }

            return st;

        }

        /// <summary>
        /// Opens the Inmueble dialog only while no property row exists, so the grid holds at most
        /// one property.
        /// </summary>
        private void btnNuevoConcepto_Click(object sender, EventArgs e)
        {

            if (contRows == 0)
            {
                UInterface = new cMain();
                Inmueble f = new Inmueble();
                // Inmueble gets the same connection this form saves with.
                UInterface.connection = this.connection;
                f.cM = UInterface.getcMain();
                f.connection = this.connection;
                f.ShowDialog(this);
                if (f.DialogResult == DialogResult.OK)
                {
                    // The grid row shows the type, rate, total and references. The labels show the
                    // price, rate and total.
                    this.dtgProducto.Rows.Insert(contRows, new object[] { f.tipoInMuebleS.ToString(), f.iva.ToString(), f.total.ToString(), f.referencias.ToString() });
                    contRows++;
                    this.lblSubtotal.Text = f.precio.ToString();
                    this.lblImpuesto1.Text = f.iva.ToString();
                    this.lblTotal.Text = f.total.ToString();

                    this.tipoInmuebleN = f.tipoInmuebleN;
                    this.calle = f.calle;
                    this.numExt = f.numeroExterior;
                    this.numInt = f.numeroInterior;
                    this.colonia = f.colonia;
                    this.ciudad = f.ciudad;
                    this.ciudadS = f.ciudadS;
                    this.estado = f.estado;
                    this.estadoS = f.estadoS;
                    this.pais = f.pais;
                    this.paisS = f.paisS;
                    this.codigoPostal = f.codigoPostal;
                    this.referencias = f.referencias;

                    // These amounts are what the save writes to DatosOperacion.
                    this.precio = f.precio;
                    this.precioCImpuesto = f.total;
                    this.tipoInmuebleS = f.tipoInMuebleS;
                    this.IVA = f.iva;
                    this.referencias = f.referencias;
                        
                        
                }
            }
        }

        /// <summary>
        /// Adds the next positional parameter, replacing null with an empty string so every "?" has
        /// a value.
        /// </summary>
        private void AddParameter(OleDbCommand cmd, object value)
        {
            cmd.Parameters.AddWithValue("?", value ?? string.Empty);
        }

        /// <summary>
        /// Fills a DataTable from the query, using the form's own connection and, when given, the
        /// open transaction. It returns null instead of throwing.
        /// </summary>
        DataTable OpenDataTable(string SQLQuery, OleDbConnection Connection, OleDbTransaction Transaction = null)
        {
            try
            {
                OleDbDataAdapter adapter = new OleDbDataAdapter();
                OleDbCommand cmd = new OleDbCommand(SQLQuery, this.connection);
                // Commands on a connection with a pending OleDb transaction must be enlisted in
                // it, or they fail.
                if (Transaction != null) cmd.Transaction = Transaction;
                adapter.SelectCommand = cmd;
                DataTable dt = new DataTable();
                adapter.Fill(dt);
                return dt;
            }
            catch (Exception)
            {
                // The caller treats null as a lookup failure and rolls back.
                return null;
            }
        }

        private void Notario_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Accepts the digits 0 to 9 and character 8, which is Backspace. For example, '7' passes
        /// and '-' does not.
        /// </summary>
        public Boolean isCaracterValido(char c)
        {
            if ((c >= '0' && c <= '9') || c == 8)// 0 --9
            {
                return true; 
            }
            return false;

        }

        private void txtInstNotarial_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!isCaracterValido(e.KeyChar))
            {
                // Marking the key handled keeps the character out of the box.
                e.Handled = true;
            }
        }

        private void txtInstNotarial_Leave(object sender, EventArgs e)
        {
            // A lone "0" gets its own message before the general pattern check.
            if (txtInstNotarial.Text.Trim().Equals("0"))
            {
                MessageBox.Show("El instrumento notarial no debe de ser [0]  requerido por el SAT [1-999999]");
                txtInstNotarial.Focus();
                return;
            }
            // The pattern allows 1 to 6 digits with no leading zero, so "999999" passes while
            // "012" and an empty box fail. Focus() sends the user back, but the text is kept.
            Regex regexIns = new Regex("^[1-9][0-9]{0,5}$");
            if (!regexIns.IsMatch(txtInstNotarial.Text.Trim()))
            {
                MessageBox.Show("El instrumento notarial requerido por el SAT es [1-999999]");
                txtInstNotarial.Focus();
                return;
            }
        }

    }
}
