/*
 * Collects one person in text boxes or several in a six-column grid, and the check box decides
 * which of the two is active. The constructor runs the check box handler once so the enabled
 * controls match the unchecked box. Aceptar validates only the active input and sets DialogResult
 * only on success; otherwise it shows a message and the form stays open. Subclasses read the
 * values through the protected controls, and Cancelar ends with Cancel through CancelButton.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace UIInvoice
{
    /// <summary>
    /// Captures one side of a notary operation (DatosAdquiriente, DatosEnajenante): one person in
    /// the text boxes or, with "copropiedad o sociedad conyugal" checked, several in the grid, whose
    /// cells are in the order Notario saves them (Nombre, ApellidoPaterno, ApellidoMaterno, RFC,
    /// CURP, Porcentaje). Aceptar ends with DialogResult.OK; the form is only hidden, so Notario can
    /// show it again to edit.
    /// </summary>
    public class DatosPersona : Form
    {
        protected CheckBox chkVarios;
        protected TextBox txtNombre;
        protected TextBox txtRFC;
        protected TextBox txtCURP;
        /// <summary>
        /// Cells are read by index: 0 is the name, 3 the RFC and 5 the percentage.
        /// </summary>
        protected DataGridView dgvPersonas;
        private TextBox txtApePat;
        private TextBox txtApeMat;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Button btnAgregarFila;
        private Button btnAceptar;
        private Button btnCancelar;

        private IContainer components = null;

        public DatosPersona()
        {
            InitializeComponent();
            // Puts the controls in the state that matches the initial unchecked box.
            chkVarios_CheckedChanged(null, null);
        }

        public string apePat { get { return txtApePat.Text.Trim(); } }
        public string apeMat { get { return txtApeMat.Text.Trim(); } }

        /// <summary>
        /// Disabled controls keep their text, so what was typed in one mode stays there after
        /// switching.
        /// </summary>
        private void chkVarios_CheckedChanged(object sender, EventArgs e)
        {
            bool varios = chkVarios.Checked;
            txtNombre.Enabled = !varios;
            txtApePat.Enabled = !varios;
            txtApeMat.Enabled = !varios;
            txtRFC.Enabled = !varios;
            txtCURP.Enabled = !varios;
            dgvPersonas.Enabled = varios;
            btnAgregarFila.Enabled = varios;
        }

        private void btnAgregarFila_Click(object sender, EventArgs e)
        {
            // AllowUserToAddRows is false, so this button is the only way to add a row; each new
            // row starts empty.
            dgvPersonas.Rows.Add();
        }

        /// <summary>
        /// A person needs a name and an RFC; in the grid each row also needs a numeric Porcentaje,
        /// which is stored back in the cell as a number for the DECIMAL column.
        /// </summary>
        private void btnAceptar_Click(object sender, EventArgs e)
        {
            // Commits the cell being edited so that its value is included in the checks.
            dgvPersonas.EndEdit();
            // In grid mode, an empty grid fails.
            bool ok = chkVarios.Checked ? dgvPersonas.Rows.Count > 0 : txtNombre.Text.Trim() != "" && txtRFC.Text.Trim() != "";
            if (chkVarios.Checked)
            {
                foreach (DataGridViewRow row in dgvPersonas.Rows)
                {
                    double p;
                    // Every row is checked even after one fails, so the valid rows are still
                    // converted. The text "12.5" becomes the number 12.5 in the cell, while "" or
                    // "abc" fail; parsing uses the current culture.
                    if (Convert.ToString(row.Cells[0].Value).Trim() == "" || Convert.ToString(row.Cells[3].Value).Trim() == ""
                        || !double.TryParse(Convert.ToString(row.Cells[5].Value), out p))
                        ok = false;
                    else
                        row.Cells[5].Value = p;
                }
            }
            if (!ok)
            {
                MessageBox.Show("Escriba el nombre y el RFC" + (chkVarios.Checked ? " y el porcentaje de cada persona." : "."), this.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Setting DialogResult on a form shown modally closes it.
            this.DialogResult = DialogResult.OK;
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
            this.chkVarios = new CheckBox();
            this.label1 = new Label();
            this.txtNombre = new TextBox();
            this.label2 = new Label();
            this.txtApePat = new TextBox();
            this.label3 = new Label();
            this.txtApeMat = new TextBox();
            this.label4 = new Label();
            this.txtRFC = new TextBox();
            this.label5 = new Label();
            this.txtCURP = new TextBox();
            this.dgvPersonas = new DataGridView();
            this.btnAgregarFila = new Button();
            this.btnAceptar = new Button();
            this.btnCancelar = new Button();
            ((ISupportInitialize)(this.dgvPersonas)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "Nombre:";
            // 
            // txtNombre
            // 
            this.txtNombre.Location = new Point(120, 12);
            this.txtNombre.Name = "txtNombre";
            this.txtNombre.Size = new Size(300, 20);
            this.txtNombre.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 41);
            this.label2.Name = "label2";
            this.label2.Text = "Apellido paterno:";
            // 
            // txtApePat
            // 
            this.txtApePat.Location = new Point(120, 38);
            this.txtApePat.Name = "txtApePat";
            this.txtApePat.Size = new Size(300, 20);
            this.txtApePat.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 67);
            this.label3.Name = "label3";
            this.label3.Text = "Apellido materno:";
            // 
            // txtApeMat
            // 
            this.txtApeMat.Location = new Point(120, 64);
            this.txtApeMat.Name = "txtApeMat";
            this.txtApeMat.Size = new Size(300, 20);
            this.txtApeMat.TabIndex = 3;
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
            this.txtRFC.Location = new Point(120, 90);
            this.txtRFC.MaxLength = 13;
            this.txtRFC.Name = "txtRFC";
            this.txtRFC.Size = new Size(150, 20);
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
            this.txtCURP.Location = new Point(120, 116);
            this.txtCURP.MaxLength = 18;
            this.txtCURP.Name = "txtCURP";
            this.txtCURP.Size = new Size(150, 20);
            this.txtCURP.TabIndex = 5;
            // 
            // chkVarios
            // 
            this.chkVarios.AutoSize = true;
            this.chkVarios.Location = new Point(12, 146);
            this.chkVarios.Name = "chkVarios";
            this.chkVarios.TabIndex = 6;
            this.chkVarios.Text = "Copropiedad o sociedad conyugal (varias personas)";
            this.chkVarios.CheckedChanged += new EventHandler(this.chkVarios_CheckedChanged);
            // 
            // dgvPersonas
            // 
            this.dgvPersonas.AllowUserToAddRows = false;
            this.dgvPersonas.ColumnCount = 6;
            this.dgvPersonas.Columns[0].HeaderText = "Nombre";
            this.dgvPersonas.Columns[1].HeaderText = "Apellido paterno";
            this.dgvPersonas.Columns[2].HeaderText = "Apellido materno";
            this.dgvPersonas.Columns[3].HeaderText = "RFC";
            this.dgvPersonas.Columns[4].HeaderText = "CURP";
            this.dgvPersonas.Columns[5].HeaderText = "Porcentaje";
            this.dgvPersonas.Location = new Point(12, 172);
            this.dgvPersonas.Name = "dgvPersonas";
            this.dgvPersonas.Size = new Size(640, 150);
            this.dgvPersonas.TabIndex = 7;
            // 
            // btnAgregarFila
            // 
            this.btnAgregarFila.Location = new Point(12, 330);
            this.btnAgregarFila.Name = "btnAgregarFila";
            this.btnAgregarFila.Size = new Size(100, 23);
            this.btnAgregarFila.TabIndex = 8;
            this.btnAgregarFila.Text = "Agregar &fila";
            this.btnAgregarFila.Click += new EventHandler(this.btnAgregarFila_Click);
            // 
            // btnAceptar
            // 
            this.btnAceptar.Location = new Point(496, 330);
            this.btnAceptar.Name = "btnAceptar";
            this.btnAceptar.Size = new Size(75, 23);
            this.btnAceptar.TabIndex = 9;
            this.btnAceptar.Text = "&Aceptar";
            this.btnAceptar.Click += new EventHandler(this.btnAceptar_Click);
            // 
            // btnCancelar
            // 
            this.btnCancelar.DialogResult = DialogResult.Cancel;
            this.btnCancelar.Location = new Point(577, 330);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new Size(75, 23);
            this.btnCancelar.TabIndex = 10;
            this.btnCancelar.Text = "&Cancelar";
            // 
            // DatosPersona
            // 
            this.CancelButton = this.btnCancelar;
            this.ClientSize = new Size(664, 365);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtNombre);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtApePat);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtApeMat);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtRFC);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtCURP);
            this.Controls.Add(this.chkVarios);
            this.Controls.Add(this.dgvPersonas);
            this.Controls.Add(this.btnAgregarFila);
            this.Controls.Add(this.btnAceptar);
            this.Controls.Add(this.btnCancelar);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DatosPersona";
            this.StartPosition = FormStartPosition.CenterScreen;
            ((ISupportInitialize)(this.dgvPersonas)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
