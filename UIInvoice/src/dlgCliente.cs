/*
 * Edits one Cliente row and its Domicilio row through two entity objects that share the caller's
 * connection. prepare binds both entities to that connection and fills the city list; addNew and
 * Edit both run it, so the connection field must be set before either is called. Edit copies the
 * loaded fields into the controls, and save validates them, copies them back and writes both rows
 * in one transaction. Aceptar closes the dialog only after a successful save.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using EDOInvoice;

namespace UIInvoice
{
    /// <summary>
    /// New or edit a customer and its fiscal address (Cliente.Domicilio1). The caller sets the
    /// connection and calls addNew or Edit before ShowDialog; after ShowDialog, ButtonOk tells
    /// a save from a cancel and PKCliente holds the customer's Sys_PK.
    /// </summary>
    public class dlgCliente : Form
    {
        public OleDbConnection connection;
        /// <summary>
        /// Custom numeric format where each 0 pads with zeros: 42 becomes 000042, and a number with
        /// more than six digits keeps all of them.
        /// </summary>
        public string FormatoCodigo = "000000";
        public bool ButtonOk = false;
        /// <summary>
        /// Set by Edit and by a successful save; after addNew it stays 0 until the save succeeds.
        /// </summary>
        public Int64 PKCliente = 0;

        private Cliente cliente = new Cliente();
        private Domicilio domicilio = new Domicilio();

        private TextBox txtCodigo;
        private TextBox txtNombreFiscal;
        private TextBox txtNombreComercial;
        private TextBox txtRFC;
        private TextBox txtCURP;
        private TextBox txtEMail;
        private TextBox txtCalle;
        private TextBox txtNoExt;
        private TextBox txtNoInt;
        private TextBox txtColonia;
        private TextBox txtLocalidad;
        private TextBox txtCP;
        private ComboBox cmbCiudad;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private Label label9;
        private Label label10;
        private Label label11;
        private Label label12;
        private Label label13;
        private Button btnAceptar;
        private Button btnCancelar;

        private IContainer components = null;

        public dlgCliente()
        {
            InitializeComponent();
        }

        private void prepare()
        {
            cliente.connection = connection;
            domicilio.connection = connection;
            // The items are cFieldValue objects whose key is the city's Sys_PK, which save casts
            // back.
            cFieldValue.llenar(cmbCiudad.Items, connection, "SELECT Sys_PK, Nombre FROM Ciudad ORDER BY Nombre");
            // With no cities, nothing is selected and save leaves the address's ICiudad unchanged.
            if (cmbCiudad.Items.Count > 0) cmbCiudad.SelectedIndex = 0;
        }

        /// <summary>A new customer, with the next code proposed in FormatoCodigo.</summary>
        public void addNew()
        {
            prepare();
            cliente.addNew();
            domicilio.addNew();
            // The proposal is the highest Sys_PK plus one, not the highest code; an empty table
            // gives NULL, read as 0, so the first code is 000001. The code is only put in the text
            // box and is not reserved.
            object max = new OleDbCommand("SELECT MAX(Sys_PK) FROM Cliente", connection).ExecuteScalar();
            txtCodigo.Text = ((max == null || max is DBNull ? 0 : Convert.ToInt64(max)) + 1).ToString(FormatoCodigo);
        }

        /// <summary>
        /// Loads the customer; false if it is not found. A customer whose address does not load gets
        /// a new one on save.
        /// </summary>
        public bool Edit(Int64 pk)
        {
            prepare();
            if (!cliente.loadBySys_PK(pk))
                return false;
            // An address that does not load is replaced by a new one, so the save inserts it and
            // links the customer to its new key.
            if (!domicilio.loadBySys_PK(cliente.Domicilio1))
                domicilio.addNew();

            // Codigo, eMail and Localidad are read by field name through texto; a field the row
            // lacks shows as empty.
            txtCodigo.Text = texto(cliente, "Codigo");
            txtNombreFiscal.Text = cliente.NombreFiscal;
            txtNombreComercial.Text = cliente.NombreComercial;
            txtRFC.Text = cliente.RFC;
            txtCURP.Text = cliente.CURP;
            txtEMail.Text = texto(cliente, "eMail");
            txtCalle.Text = domicilio.DirCalle;
            txtNoExt.Text = domicilio.DirNoExt;
            txtNoInt.Text = domicilio.DirNoInt;
            txtColonia.Text = domicilio.Colonia;
            txtLocalidad.Text = texto(domicilio, "Localidad");
            txtCP.Text = domicilio.CPostal;
            // When the stored city is not in the list, the first city chosen by prepare stays
            // selected, and saving would store that city.
            int i = cFieldValue.indice(cmbCiudad.Items, domicilio.ICiudad);
            if (i >= 0) cmbCiudad.SelectedIndex = i;
            PKCliente = pk;
            return true;
        }

        private static string texto(EDAS.eMSAccess.eEntity e, string campo)
        {
            // Convert.ToString turns a null or DBNull value into an empty string as well.
            return e.field(campo) == null ? "" : Convert.ToString(e.field(campo).value);
        }

        /// <summary>
        /// The fiscal name and the RFC are required. The address is saved first, so the customer
        /// gets its key, both in one transaction. A numeric code is written in FormatoCodigo.
        /// </summary>
        private bool save()
        {
            if (txtNombreFiscal.Text.Trim() == "" || txtRFC.Text.Trim() == "")
            {
                MessageBox.Show("Escriba el nombre fiscal y el RFC del cliente.", "Cliente", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            string codigo = txtCodigo.Text.Trim();
            long n;
            // Only a code that parses as an integer is reformatted: 42 becomes 000042, while A-42
            // is kept as typed.
            if (long.TryParse(codigo, out n)) codigo = n.ToString(FormatoCodigo);

            domicilio.DirCalle = txtCalle.Text.Trim();
            domicilio.DirNoExt = txtNoExt.Text.Trim();
            domicilio.DirNoInt = txtNoInt.Text.Trim();
            domicilio.Colonia = txtColonia.Text.Trim();
            domicilio.addField("Localidad", OleDbType.VarWChar, 255, txtLocalidad.Text.Trim(), false);
            domicilio.CPostal = txtCP.Text.Trim();
            // The key comes from the selected cFieldValue; with nothing selected the address keeps
            // its previous city.
            if (cmbCiudad.SelectedItem != null) domicilio.ICiudad = Convert.ToInt64(((cFieldValue)cmbCiudad.SelectedItem).key);

            cliente.addField("Codigo", OleDbType.VarWChar, 20, codigo, false);
            cliente.NombreFiscal = txtNombreFiscal.Text.Trim();
            cliente.NombreComercial = txtNombreComercial.Text.Trim();
            cliente.RFC = txtRFC.Text.Trim();
            cliente.CURP = txtCURP.Text.Trim();
            cliente.addField("eMail", OleDbType.VarWChar, 100, txtEMail.Text.Trim(), false);

            // Both entities get the transaction so their updates commit or roll back together; a
            // failed customer update also undoes the address write.
            OleDbTransaction tran = connection.BeginTransaction();
            cliente.transaction = tran;
            domicilio.transaction = tran;
            bool ok = domicilio.update();
            if (ok)
            {
                // Must follow the address update, because a new address has its Sys_PK only once
                // it is written.
                cliente.Domicilio1 = domicilio.sys_PK;
                ok = cliente.update();
            }
            if (ok) tran.Commit(); else tran.Rollback();
            // Cleared so later updates through these entities do not use the finished transaction.
            cliente.transaction = null;
            domicilio.transaction = null;
            if (!ok)
            {
                // Both lastError texts are joined, since either update may have been the one that
                // failed.
                MessageBox.Show("Error al guardar. " + cliente.lastError + domicilio.lastError, "Cliente", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // Read after the update, so a newly inserted customer also reports its key.
            PKCliente = cliente.sys_PK;
            return true;
        }

        private void btnAceptar_Click(object sender, EventArgs e)
        {
            // A failed save keeps the dialog open for another try; save has already shown its own
            // message.
            if (save() == false)
                return;
            this.ButtonOk = true;
            // The dialog ends through DialogResult: under Mono, one that ends with Hide() leaves
            // its owner disabled.
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancelar_Click(object sender, EventArgs e)
        {
            this.ButtonOk = false;
            // The Esc key clicks the CancelButton, so it also passes through this handler and
            // clears ButtonOk.
            this.DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.txtCodigo = new TextBox();
            this.label2 = new Label();
            this.txtNombreFiscal = new TextBox();
            this.label3 = new Label();
            this.txtNombreComercial = new TextBox();
            this.label4 = new Label();
            this.txtRFC = new TextBox();
            this.label5 = new Label();
            this.txtCURP = new TextBox();
            this.label6 = new Label();
            this.txtEMail = new TextBox();
            this.label7 = new Label();
            this.txtCalle = new TextBox();
            this.label8 = new Label();
            this.txtNoExt = new TextBox();
            this.label9 = new Label();
            this.txtNoInt = new TextBox();
            this.label10 = new Label();
            this.txtColonia = new TextBox();
            this.label11 = new Label();
            this.txtLocalidad = new TextBox();
            this.label12 = new Label();
            this.txtCP = new TextBox();
            this.label13 = new Label();
            this.cmbCiudad = new ComboBox();
            this.btnAceptar = new Button();
            this.btnCancelar = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "Código:";
            // 
            // txtCodigo
            // 
            this.txtCodigo.Location = new Point(130, 12);
            this.txtCodigo.MaxLength = 20;
            this.txtCodigo.Name = "txtCodigo";
            this.txtCodigo.Size = new Size(100, 20);
            this.txtCodigo.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 41);
            this.label2.Name = "label2";
            this.label2.Text = "Nombre fiscal:";
            // 
            // txtNombreFiscal
            // 
            this.txtNombreFiscal.Location = new Point(130, 38);
            this.txtNombreFiscal.MaxLength = 255;
            this.txtNombreFiscal.Name = "txtNombreFiscal";
            this.txtNombreFiscal.Size = new Size(330, 20);
            this.txtNombreFiscal.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 67);
            this.label3.Name = "label3";
            this.label3.Text = "Nombre comercial:";
            // 
            // txtNombreComercial
            // 
            this.txtNombreComercial.Location = new Point(130, 64);
            this.txtNombreComercial.MaxLength = 255;
            this.txtNombreComercial.Name = "txtNombreComercial";
            this.txtNombreComercial.Size = new Size(330, 20);
            this.txtNombreComercial.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(12, 93);
            this.label4.Name = "label4";
            this.label4.Text = "RFC:";
            // 
            // txtRFC
            // 
            this.txtRFC.CharacterCasing = CharacterCasing.Upper;
            this.txtRFC.Location = new Point(130, 90);
            this.txtRFC.MaxLength = 13;
            this.txtRFC.Name = "txtRFC";
            this.txtRFC.Size = new Size(130, 20);
            this.txtRFC.TabIndex = 4;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(12, 119);
            this.label5.Name = "label5";
            this.label5.Text = "CURP:";
            // 
            // txtCURP
            // 
            this.txtCURP.CharacterCasing = CharacterCasing.Upper;
            this.txtCURP.Location = new Point(130, 116);
            this.txtCURP.MaxLength = 18;
            this.txtCURP.Name = "txtCURP";
            this.txtCURP.Size = new Size(160, 20);
            this.txtCURP.TabIndex = 5;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(12, 145);
            this.label6.Name = "label6";
            this.label6.Text = "Correo electrónico:";
            // 
            // txtEMail
            // 
            this.txtEMail.Location = new Point(130, 142);
            this.txtEMail.MaxLength = 100;
            this.txtEMail.Name = "txtEMail";
            this.txtEMail.Size = new Size(330, 20);
            this.txtEMail.TabIndex = 6;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(12, 181);
            this.label7.Name = "label7";
            this.label7.Text = "Calle:";
            // 
            // txtCalle
            // 
            this.txtCalle.Location = new Point(130, 178);
            this.txtCalle.MaxLength = 100;
            this.txtCalle.Name = "txtCalle";
            this.txtCalle.Size = new Size(330, 20);
            this.txtCalle.TabIndex = 7;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(12, 207);
            this.label8.Name = "label8";
            this.label8.Text = "No. exterior:";
            // 
            // txtNoExt
            // 
            this.txtNoExt.Location = new Point(130, 204);
            this.txtNoExt.MaxLength = 20;
            this.txtNoExt.Name = "txtNoExt";
            this.txtNoExt.Size = new Size(80, 20);
            this.txtNoExt.TabIndex = 8;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new Point(260, 207);
            this.label9.Name = "label9";
            this.label9.Text = "No. interior:";
            // 
            // txtNoInt
            // 
            this.txtNoInt.Location = new Point(380, 204);
            this.txtNoInt.MaxLength = 20;
            this.txtNoInt.Name = "txtNoInt";
            this.txtNoInt.Size = new Size(80, 20);
            this.txtNoInt.TabIndex = 9;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new Point(12, 233);
            this.label10.Name = "label10";
            this.label10.Text = "Colonia:";
            // 
            // txtColonia
            // 
            this.txtColonia.Location = new Point(130, 230);
            this.txtColonia.MaxLength = 100;
            this.txtColonia.Name = "txtColonia";
            this.txtColonia.Size = new Size(330, 20);
            this.txtColonia.TabIndex = 10;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new Point(12, 259);
            this.label11.Name = "label11";
            this.label11.Text = "Localidad:";
            // 
            // txtLocalidad
            // 
            this.txtLocalidad.Location = new Point(130, 256);
            this.txtLocalidad.MaxLength = 255;
            this.txtLocalidad.Name = "txtLocalidad";
            this.txtLocalidad.Size = new Size(330, 20);
            this.txtLocalidad.TabIndex = 11;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new Point(12, 285);
            this.label12.Name = "label12";
            this.label12.Text = "Código postal:";
            // 
            // txtCP
            // 
            this.txtCP.Location = new Point(130, 282);
            this.txtCP.MaxLength = 10;
            this.txtCP.Name = "txtCP";
            this.txtCP.Size = new Size(80, 20);
            this.txtCP.TabIndex = 12;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new Point(12, 312);
            this.label13.Name = "label13";
            this.label13.Text = "Ciudad:";
            // 
            // cmbCiudad
            // 
            this.cmbCiudad.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbCiudad.Location = new Point(130, 309);
            this.cmbCiudad.Name = "cmbCiudad";
            this.cmbCiudad.Size = new Size(330, 21);
            this.cmbCiudad.TabIndex = 13;
            // 
            // btnAceptar
            // 
            this.btnAceptar.Location = new Point(304, 345);
            this.btnAceptar.Name = "btnAceptar";
            this.btnAceptar.Size = new Size(75, 23);
            this.btnAceptar.TabIndex = 14;
            this.btnAceptar.Text = "&Aceptar";
            this.btnAceptar.Click += new EventHandler(this.btnAceptar_Click);
            // 
            // btnCancelar
            // 
            this.btnCancelar.DialogResult = DialogResult.Cancel;
            this.btnCancelar.Location = new Point(385, 345);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new Size(75, 23);
            this.btnCancelar.TabIndex = 15;
            this.btnCancelar.Text = "&Cancelar";
            this.btnCancelar.Click += new EventHandler(this.btnCancelar_Click);
            // 
            // dlgCliente
            // 
            this.CancelButton = this.btnCancelar;
            this.ClientSize = new Size(474, 380);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtCodigo);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtNombreFiscal);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtNombreComercial);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtRFC);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtCURP);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtEMail);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.txtCalle);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.txtNoExt);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.txtNoInt);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.txtColonia);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.txtLocalidad);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.txtCP);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.cmbCiudad);
            this.Controls.Add(this.btnAceptar);
            this.Controls.Add(this.btnCancelar);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgCliente";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Cliente";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
