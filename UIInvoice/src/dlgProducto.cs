/*
 * A modal form for creating or editing one product record through a Producto object on the
 * caller's OleDb connection. The caller sets connection and the format fields, then calls addNew
 * or Edit, then ShowDialog. While the user types a price, a label beside it previews the rounded
 * value. Aceptar validates the fields and writes them with producto.update, storing the resulting
 * key in PKProducto. Both buttons close the dialog by setting DialogResult.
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
    /// New or edit a product: code, description, unit, price and IVA rate (Impuesto1, in percent).
    /// The price is saved with numDec decimals and shown beside in FormatoCurrency; a new product starts
    /// with the rate ImpIVA. After ShowDialog, ButtonOk tells a save from a cancel and
    /// PKProducto holds the product's Sys_PK.
    /// </summary>
    public class dlgProducto : Form
    {
        public OleDbConnection connection;
        public double ImpIVA = 16;
        public string FormatoCodigo = "000000";
        public int numDec = 6;
        public string FormatoCurrency = "$ #,#.00";
        public bool ButtonOk = false;
        public Int64 PKProducto = 0;

        private Producto producto = new Producto();

        private TextBox txtCodigo;
        private TextBox txtDescripcion;
        private TextBox txtUnidad;
        private TextBox txtPrecio;
        private TextBox txtIVA;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label lblPrecio;
        private Button btnAceptar;
        private Button btnCancelar;

        private IContainer components = null;

        public dlgProducto()
        {
            InitializeComponent();
        }

        /// <summary>A new product, with the next code proposed in FormatoCodigo.</summary>
        public void addNew()
        {
            // The connection must be assigned before addNew, because producto and the MAX query
            // below both use it.
            producto.connection = connection;
            producto.addNew();
            // The proposed code is built from the highest Sys_PK, not from existing Codigo values.
            // For example, a maximum of 41 gives "000042". An empty table returns DBNull, which is
            // treated as 0 and gives "000001".
            object max = new OleDbCommand("SELECT MAX(Sys_PK) FROM Producto", connection).ExecuteScalar();
            txtCodigo.Text = ((max == null || max is DBNull ? 0 : Convert.ToInt64(max)) + 1).ToString(FormatoCodigo);
            txtIVA.Text = ImpIVA.ToString();
        }

        public bool Edit(Int64 pk)
        {
            producto.connection = connection;
            // On a failed load the text boxes and PKProducto are left untouched, so the caller
            // should not show the dialog.
            if (!producto.loadBySys_PK(pk))
                return false;
            txtCodigo.Text = producto.Codigo;
            txtDescripcion.Text = producto.Descripcion;
            txtUnidad.Text = producto.Unidad;
            txtPrecio.Text = producto.Precio.ToString();
            txtIVA.Text = producto.Impuesto1.ToString();
            PKProducto = pk;
            return true;
        }

        /// <summary>The number in a text that may carry the currency sign and group separators; -1 if none.</summary>
        private static double numero(string texto)
        {
            double d;
            // Only the "$" sign is stripped; group and decimal separators are left to TryParse
            // under the current culture. Any negative result, whether typed or the -1 for
            // unparsable text, is treated as invalid by callers.
            return double.TryParse(texto.Replace("$", "").Trim(), out d) ? d : -1;
        }

        private void txtPrecio_TextChanged(object sender, EventArgs e)
        {
            double precio = numero(txtPrecio.Text);
            // With numDec 6, the text "12.3456789" rounds to 12.345679 and the label shows "$
            // 12.35". Invalid text clears the label.
            lblPrecio.Text = precio < 0 ? "" : Math.Round(precio, numDec).ToString(FormatoCurrency);
        }

        /// <summary>The description, a price and a rate of zero or more are required.</summary>
        private bool save()
        {
            double precio = numero(txtPrecio.Text);
            double iva = numero(txtIVA.Text);
            // When this returns false, btnAceptar_Click leaves DialogResult unset, so the dialog
            // stays open for correction.
            if (txtDescripcion.Text.Trim() == "" || precio < 0 || iva < 0)
            {
                MessageBox.Show("Escriba la descripción, el precio y el % de IVA del producto.", "Producto", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            string codigo = txtCodigo.Text.Trim();
            long n;
            // A purely numeric code is padded to FormatoCodigo, so "42" becomes "000042". Any
            // other code is kept as typed.
            if (long.TryParse(codigo, out n)) codigo = n.ToString(FormatoCodigo);

            producto.Codigo = codigo;
            producto.Descripcion = txtDescripcion.Text.Trim();
            producto.Unidad = txtUnidad.Text.Trim();
            // The stored price is rounded the same way as the label preview.
            producto.Precio = Math.Round(precio, numDec);
            producto.Impuesto1 = iva;
            if (!producto.update())
            {
                MessageBox.Show("Error al guardar. " + producto.lastError, "Producto", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // After update, the key is read back from producto, so a new product also reports its
            // Sys_PK.
            PKProducto = producto.sys_PK;
            return true;
        }

        private void btnAceptar_Click(object sender, EventArgs e)
        {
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
            this.txtDescripcion = new TextBox();
            this.label3 = new Label();
            this.txtUnidad = new TextBox();
            this.label4 = new Label();
            this.txtPrecio = new TextBox();
            this.lblPrecio = new Label();
            this.label5 = new Label();
            this.txtIVA = new TextBox();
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
            this.txtCodigo.Location = new Point(100, 12);
            this.txtCodigo.MaxLength = 50;
            this.txtCodigo.Name = "txtCodigo";
            this.txtCodigo.Size = new Size(120, 20);
            this.txtCodigo.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 41);
            this.label2.Name = "label2";
            this.label2.Text = "Descripción:";
            // 
            // txtDescripcion
            // 
            this.txtDescripcion.Location = new Point(100, 38);
            this.txtDescripcion.MaxLength = 255;
            this.txtDescripcion.Name = "txtDescripcion";
            this.txtDescripcion.Size = new Size(330, 20);
            this.txtDescripcion.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 67);
            this.label3.Name = "label3";
            this.label3.Text = "Unidad:";
            // 
            // txtUnidad
            // 
            this.txtUnidad.Location = new Point(100, 64);
            this.txtUnidad.MaxLength = 50;
            this.txtUnidad.Name = "txtUnidad";
            this.txtUnidad.Size = new Size(120, 20);
            this.txtUnidad.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(12, 93);
            this.label4.Name = "label4";
            this.label4.Text = "Precio:";
            // 
            // txtPrecio
            // 
            this.txtPrecio.Location = new Point(100, 90);
            this.txtPrecio.Name = "txtPrecio";
            this.txtPrecio.Size = new Size(120, 20);
            this.txtPrecio.TabIndex = 4;
            this.txtPrecio.TextAlign = HorizontalAlignment.Right;
            this.txtPrecio.TextChanged += new EventHandler(this.txtPrecio_TextChanged);
            // 
            // lblPrecio
            // 
            this.lblPrecio.AutoSize = true;
            this.lblPrecio.Location = new Point(230, 93);
            this.lblPrecio.Name = "lblPrecio";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(12, 119);
            this.label5.Name = "label5";
            this.label5.Text = "% IVA:";
            // 
            // txtIVA
            // 
            this.txtIVA.Location = new Point(100, 116);
            this.txtIVA.Name = "txtIVA";
            this.txtIVA.Size = new Size(60, 20);
            this.txtIVA.TabIndex = 5;
            this.txtIVA.TextAlign = HorizontalAlignment.Right;
            // 
            // btnAceptar
            // 
            this.btnAceptar.Location = new Point(274, 150);
            this.btnAceptar.Name = "btnAceptar";
            this.btnAceptar.Size = new Size(75, 23);
            this.btnAceptar.TabIndex = 6;
            this.btnAceptar.Text = "&Aceptar";
            this.btnAceptar.Click += new EventHandler(this.btnAceptar_Click);
            // 
            // btnCancelar
            // 
            this.btnCancelar.DialogResult = DialogResult.Cancel;
            this.btnCancelar.Location = new Point(355, 150);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new Size(75, 23);
            this.btnCancelar.TabIndex = 7;
            this.btnCancelar.Text = "&Cancelar";
            this.btnCancelar.Click += new EventHandler(this.btnCancelar_Click);
            // 
            // dlgProducto
            // 
            this.CancelButton = this.btnCancelar;
            this.ClientSize = new Size(444, 185);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtCodigo);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtDescripcion);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtUnidad);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtPrecio);
            this.Controls.Add(this.lblPrecio);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtIVA);
            this.Controls.Add(this.btnAceptar);
            this.Controls.Add(this.btnCancelar);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgProducto";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Producto";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
