/*
 * Holds the caller's attributes, fills the controls from them in setAtributos, and in getAtributos
 * copies them again and overwrites only the four text fields with the trimmed control values. The
 * Load handler turns the editar flag into enabled, read-only and visible states, so changing
 * editar after the form has loaded has no effect. Cerrar returns Cancel through its own
 * DialogResult and as CancelButton, while Aceptar returns OK through its click handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace UIInvoice
{
    /// <summary>
    /// Shows or edits the additional attributes of a document: payment form, conditions, method and
    /// account. With editar false it only shows them. Aceptar ends the dialog with DialogResult.OK,
    /// which is what cMain.Editar_AtributosAdicionales looks for; getAtributos then gives them back.
    /// </summary>
    public class dlgAtributosAdicionales : Form
    {
        /// <summary>
        /// Set after setAtributos and before ShowDialog; the controls are locked when the form loads.
        /// </summary>
        public bool editar = true;

        /// <summary>
        /// Base for getAtributos; until setAtributos runs it holds the type's default value, and
        /// that is what getAtributos would start from.
        /// </summary>
        private cMain.structAtributosAdicionales atributos;

        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label lblTotal;
        private ComboBox cmbFormaDePago;
        private TextBox txtCondicionesDePago;
        private TextBox txtMetodoDePago;
        private TextBox txtNumeroDeCuenta;
        private Button btnAceptar;
        private Button btnCancelar;

        private IContainer components = null;

        public dlgAtributosAdicionales()
        {
            InitializeComponent();
        }

        public void setAtributos(cMain.structAtributosAdicionales a)
        {
            this.atributos = a;
            // The combo box keeps its default editable style, so setting Text accepts a value that
            // is not one of its two items.
            cmbFormaDePago.Text = a.FormaDePago;
            txtCondicionesDePago.Text = a.CondicionesDePago;
            txtMetodoDePago.Text = a.MetodoDePago;
            txtNumeroDeCuenta.Text = a.NumeroDeCuenta;
            // Total is only shown, never edited; for example 1234.5 appears as "Total: 1,234.50",
            // with group and decimal signs from the current culture.
            lblTotal.Text = "Total: " + a.Total.ToString("#,0.00");
        }

        /// <summary>
        /// The attributes as they are in the form; Total and IsNewDoc come back as they were given.
        /// </summary>
        public cMain.structAtributosAdicionales getAtributos()
        {
            cMain.structAtributosAdicionales a = this.atributos;
            a.FormaDePago = cmbFormaDePago.Text.Trim();
            a.CondicionesDePago = txtCondicionesDePago.Text.Trim();
            a.MetodoDePago = txtMetodoDePago.Text.Trim();
            a.NumeroDeCuenta = txtNumeroDeCuenta.Text.Trim();
            return a;
        }

        private void dlgAtributosAdicionales_Load(object sender, EventArgs e)
        {
            // The text boxes become read-only rather than disabled, which keeps their text
            // selectable; ComboBox has no read-only mode, so it is disabled instead.
            cmbFormaDePago.Enabled = editar;
            txtCondicionesDePago.ReadOnly = !editar;
            txtMetodoDePago.ReadOnly = !editar;
            txtNumeroDeCuenta.ReadOnly = !editar;
            // With Aceptar hidden, the dialog can only end with Cerrar, Esc or the close box, none
            // of which gives OK.
            btnAceptar.Visible = editar;
        }

        private void btnAceptar_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal form; Aceptar has no DialogResult of its own,
            // so this line is what produces OK.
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
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.lblTotal = new Label();
            this.cmbFormaDePago = new ComboBox();
            this.txtCondicionesDePago = new TextBox();
            this.txtMetodoDePago = new TextBox();
            this.txtNumeroDeCuenta = new TextBox();
            this.btnAceptar = new Button();
            this.btnCancelar = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "Forma de pago:";
            // 
            // cmbFormaDePago
            // 
            this.cmbFormaDePago.Items.AddRange(new object[] {
                "PAGO EN UNA SOLA EXHIBICION",
                "PAGO EN PARCIALIDADES"});
            this.cmbFormaDePago.Location = new Point(140, 12);
            this.cmbFormaDePago.Name = "cmbFormaDePago";
            this.cmbFormaDePago.Size = new Size(250, 21);
            this.cmbFormaDePago.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 42);
            this.label2.Name = "label2";
            this.label2.Text = "Condiciones de pago:";
            // 
            // txtCondicionesDePago
            // 
            this.txtCondicionesDePago.Location = new Point(140, 39);
            this.txtCondicionesDePago.Name = "txtCondicionesDePago";
            this.txtCondicionesDePago.Size = new Size(250, 20);
            this.txtCondicionesDePago.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 68);
            this.label3.Name = "label3";
            this.label3.Text = "Método de pago:";
            // 
            // txtMetodoDePago
            // 
            this.txtMetodoDePago.Location = new Point(140, 65);
            this.txtMetodoDePago.Name = "txtMetodoDePago";
            this.txtMetodoDePago.Size = new Size(250, 20);
            this.txtMetodoDePago.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(12, 94);
            this.label4.Name = "label4";
            this.label4.Text = "Número de cuenta:";
            // 
            // txtNumeroDeCuenta
            // 
            this.txtNumeroDeCuenta.Location = new Point(140, 91);
            this.txtNumeroDeCuenta.Name = "txtNumeroDeCuenta";
            this.txtNumeroDeCuenta.Size = new Size(250, 20);
            this.txtNumeroDeCuenta.TabIndex = 4;
            // 
            // lblTotal
            // 
            this.lblTotal.AutoSize = true;
            this.lblTotal.Location = new Point(12, 124);
            this.lblTotal.Name = "lblTotal";
            // 
            // btnAceptar
            // 
            this.btnAceptar.Location = new Point(234, 150);
            this.btnAceptar.Name = "btnAceptar";
            this.btnAceptar.Size = new Size(75, 23);
            this.btnAceptar.TabIndex = 5;
            this.btnAceptar.Text = "&Aceptar";
            this.btnAceptar.Click += new EventHandler(this.btnAceptar_Click);
            // 
            // btnCancelar
            // 
            this.btnCancelar.DialogResult = DialogResult.Cancel;
            this.btnCancelar.Location = new Point(315, 150);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new Size(75, 23);
            this.btnCancelar.TabIndex = 6;
            this.btnCancelar.Text = "&Cerrar";
            // 
            // dlgAtributosAdicionales
            // 
            this.CancelButton = this.btnCancelar;
            this.ClientSize = new Size(402, 185);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbFormaDePago);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtCondicionesDePago);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtMetodoDePago);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtNumeroDeCuenta);
            this.Controls.Add(this.lblTotal);
            this.Controls.Add(this.btnAceptar);
            this.Controls.Add(this.btnCancelar);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgAtributosAdicionales";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Atributos adicionales";
            this.Load += new EventHandler(this.dlgAtributosAdicionales_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
