/*
 * Collects a property's type, address and price in a dialog and returns them through public fields
 * after Aceptar. cM and connection must be set before showing, because Load reads the default IVA
 * and fills the country list. Selecting a country refills the states and clears the cities, and
 * selecting a state refills the cities, so the three lists cascade through SelectedIndexChanged. A
 * total label is recalculated on every edit of the price or the IVA.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;

namespace UIInvoice
{
    /// <summary>
    /// Captures the property of a notary operation (SAT DescInmueble): its type, address and price.
    /// State and country are keys of EdoProv and Pais, the city is stored by name. iva is a rate in
    /// percent (Notario saves iva * precio / 100) and total is precio with that tax. Aceptar ends
    /// with DialogResult.OK.
    /// </summary>
    public class Inmueble : Form
    {
        /// <summary>
        /// Load reads ImpIVA from it as the default rate.
        /// </summary>
        public cMain cM;
        /// <summary>
        /// Used for the country, state and city queries.
        /// </summary>
        public OleDbConnection connection;

        /// <summary>
        /// The type code, "01" to "10", while tipoInMuebleS holds its text.
        /// </summary>
        public string tipoInmuebleN;
        public string tipoInMuebleS;
        public string calle;
        /// <summary>
        /// 0 when the box is left empty, and the same holds for numeroInterior.
        /// </summary>
        public int numeroExterior;
        public int numeroInterior;
        public string colonia;
        /// <summary>
        /// The key of the chosen item, while ciudadS holds its text; estado and pais follow the
        /// same pattern.
        /// </summary>
        public int ciudad;
        public string ciudadS;
        public int estado;
        public string estadoS;
        public int pais;
        public string paisS;
        public string codigoPostal;
        public string referencias;
        /// <summary>
        /// precio, iva and total are reliable only after Aceptar has passed validation.
        /// </summary>
        public double precio;
        public double iva;
        public double total;

        private ComboBox cmbTipo;
        private TextBox txtCalle;
        private TextBox txtNoExt;
        private TextBox txtNoInt;
        private TextBox txtColonia;
        private ComboBox cmbPais;
        private ComboBox cmbEstado;
        private ComboBox cmbCiudad;
        private TextBox txtCP;
        private TextBox txtReferencias;
        private TextBox txtPrecio;
        private TextBox txtIVA;
        private Label lblTotal;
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
        private Button btnAceptar;
        private Button btnCancelar;

        private IContainer components = null;

        public Inmueble()
        {
            InitializeComponent();
        }

        private void Inmueble_Load(object sender, EventArgs e)
        {
            // Setting the text raises TextChanged, so the total label is filled right away.
            txtIVA.Text = cM.ImpIVA.ToString();
            cFieldValue.llenar(cmbPais.Items, connection, "SELECT Sys_PK, Nombre FROM Pais ORDER BY Nombre");
            // Selecting the first country raises cmbPais_SelectedIndexChanged, which fills the
            // states and then the cities. With no countries the lists stay empty, and Aceptar then
            // fails on the city.
            if (cmbPais.Items.Count > 0) cmbPais.SelectedIndex = 0;
        }

        /// <summary>The states of the chosen country, then the cities of the chosen state.</summary>
        private void cmbPais_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected country's key is bound to the IPais placeholder.
            cFieldValue.llenar(cmbEstado.Items, connection, "SELECT Sys_PK, Nombre FROM EdoProv WHERE IPais=? ORDER BY Nombre", ((cFieldValue)cmbPais.SelectedItem).key);
            // A country with no states raises no state selection, so without this the previous
            // country's cities would remain.
            cmbCiudad.Items.Clear();
            if (cmbEstado.Items.Count > 0) cmbEstado.SelectedIndex = 0;
        }

        private void cmbEstado_SelectedIndexChanged(object sender, EventArgs e)
        {
            cFieldValue.llenar(cmbCiudad.Items, connection, "SELECT Sys_PK, Nombre FROM Ciudad WHERE Estado=? ORDER BY Nombre", ((cFieldValue)cmbEstado.SelectedItem).key);
            if (cmbCiudad.Items.Count > 0) cmbCiudad.SelectedIndex = 0;
        }

        /// <summary>
        /// Removes "$" and surrounding spaces; the default double parsing also accepts group
        /// separators, so "$1,500.00" gives 1500 in a culture that uses commas. Text that can't be
        /// parsed gives -1, which Aceptar rejects for both price and IVA.
        /// </summary>
        private static double numero(string texto)
        {
            double d;
            return double.TryParse(texto.Replace("$", "").Trim(), out d) ? d : -1;
        }

        private void importe_TextChanged(object sender, EventArgs e)
        {
            // Negative values, including the -1 from unreadable text, count as 0 for this preview
            // only. A price of 1000 with IVA 16 gives 1000 × 1.16 and shows "Total: 1,160.00".
            lblTotal.Text = "Total: " + Math.Round(Math.Max(0, numero(txtPrecio.Text)) * (1 + Math.Max(0, numero(txtIVA.Text)) / 100), 2).ToString("#,0.00");
        }

        /// <summary>
        /// Type, street, city, postal code and a price above zero are required; the house numbers
        /// may be empty (0) but must be numbers.
        /// </summary>
        private void btnAceptar_Click(object sender, EventArgs e)
        {
            // Both stay 0 when their boxes are empty.
            int noExt = 0, noInt = 0;
            precio = numero(txtPrecio.Text);
            iva = numero(txtIVA.Text);
            // int.TryParse runs only when a box has text, because || stops at the first true
            // condition.
            if (cmbTipo.SelectedItem == null || txtCalle.Text.Trim() == "" || cmbCiudad.SelectedItem == null || txtCP.Text.Trim() == ""
                || precio <= 0 || iva < 0 || (txtNoExt.Text.Trim() != "" && !int.TryParse(txtNoExt.Text, out noExt))
                || (txtNoInt.Text.Trim() != "" && !int.TryParse(txtNoInt.Text, out noInt)))
            {
                MessageBox.Show("Indique el tipo, la calle, los números, la ciudad, el código postal, el precio y el IVA del inmueble.", this.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            cFieldValue tipo = (cFieldValue)cmbTipo.SelectedItem;
            // The code string, such as "01", taken from the item.
            tipoInmuebleN = tipo.key.ToString();
            tipoInMuebleS = tipo.value.ToString();
            calle = txtCalle.Text.Trim();
            numeroExterior = noExt;
            numeroInterior = noInt;
            colonia = txtColonia.Text.Trim();
            // The key is stored as an int; ciudadS takes the display text of the selected item.
            ciudad = Convert.ToInt32(((cFieldValue)cmbCiudad.SelectedItem).key);
            ciudadS = cmbCiudad.Text;
            estado = Convert.ToInt32(((cFieldValue)cmbEstado.SelectedItem).key);
            estadoS = cmbEstado.Text;
            pais = Convert.ToInt32(((cFieldValue)cmbPais.SelectedItem).key);
            paisS = cmbPais.Text;
            codigoPostal = txtCP.Text.Trim();
            referencias = txtReferencias.Text.Trim();
            // For example, a price of 2,500,000 with IVA 16 gives 2,900,000.00, rounded to cents.
            total = Math.Round(precio * (1 + iva / 100), 2);
            // Closes the dialog when it is shown modally, and the caller then reads the fields.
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
            this.cmbTipo = new ComboBox();
            this.label2 = new Label();
            this.txtCalle = new TextBox();
            this.label3 = new Label();
            this.txtNoExt = new TextBox();
            this.label4 = new Label();
            this.txtNoInt = new TextBox();
            this.label5 = new Label();
            this.txtColonia = new TextBox();
            this.label6 = new Label();
            this.cmbPais = new ComboBox();
            this.label7 = new Label();
            this.cmbEstado = new ComboBox();
            this.label8 = new Label();
            this.cmbCiudad = new ComboBox();
            this.label9 = new Label();
            this.txtCP = new TextBox();
            this.label10 = new Label();
            this.txtReferencias = new TextBox();
            this.label11 = new Label();
            this.txtPrecio = new TextBox();
            this.label12 = new Label();
            this.txtIVA = new TextBox();
            this.lblTotal = new Label();
            this.btnAceptar = new Button();
            this.btnCancelar = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "Tipo de inmueble:";
            // 
            // cmbTipo
            // 
            this.cmbTipo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbTipo.Items.AddRange(new object[] {
                new cFieldValue("01", "Terreno"),
                new cFieldValue("02", "Terreno uso comercial"),
                new cFieldValue("03", "Construcción habitacional"),
                new cFieldValue("04", "Construcción uso comercial"),
                new cFieldValue("05", "Uso mixto"),
                new cFieldValue("06", "Departamento uso habitacional"),
                new cFieldValue("07", "Departamento uso comercial"),
                new cFieldValue("08", "Casa uso habitacional"),
                new cFieldValue("09", "Local comercial"),
                new cFieldValue("10", "Bodega comercial")});
            this.cmbTipo.Location = new Point(120, 12);
            this.cmbTipo.Name = "cmbTipo";
            this.cmbTipo.Size = new Size(300, 21);
            this.cmbTipo.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 42);
            this.label2.Name = "label2";
            this.label2.Text = "Calle:";
            // 
            // txtCalle
            // 
            this.txtCalle.Location = new Point(120, 39);
            this.txtCalle.MaxLength = 100;
            this.txtCalle.Name = "txtCalle";
            this.txtCalle.Size = new Size(300, 20);
            this.txtCalle.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 68);
            this.label3.Name = "label3";
            this.label3.Text = "No. exterior:";
            // 
            // txtNoExt
            // 
            this.txtNoExt.Location = new Point(120, 65);
            this.txtNoExt.MaxLength = 9;
            this.txtNoExt.Name = "txtNoExt";
            this.txtNoExt.Size = new Size(80, 20);
            this.txtNoExt.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(230, 68);
            this.label4.Name = "label4";
            this.label4.Text = "No. interior:";
            // 
            // txtNoInt
            // 
            this.txtNoInt.Location = new Point(340, 65);
            this.txtNoInt.MaxLength = 9;
            this.txtNoInt.Name = "txtNoInt";
            this.txtNoInt.Size = new Size(80, 20);
            this.txtNoInt.TabIndex = 4;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(12, 94);
            this.label5.Name = "label5";
            this.label5.Text = "Colonia:";
            // 
            // txtColonia
            // 
            this.txtColonia.Location = new Point(120, 91);
            this.txtColonia.MaxLength = 100;
            this.txtColonia.Name = "txtColonia";
            this.txtColonia.Size = new Size(300, 20);
            this.txtColonia.TabIndex = 5;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(12, 121);
            this.label6.Name = "label6";
            this.label6.Text = "País:";
            // 
            // cmbPais
            // 
            this.cmbPais.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbPais.Location = new Point(120, 118);
            this.cmbPais.Name = "cmbPais";
            this.cmbPais.Size = new Size(300, 21);
            this.cmbPais.TabIndex = 6;
            this.cmbPais.SelectedIndexChanged += new EventHandler(this.cmbPais_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(12, 148);
            this.label7.Name = "label7";
            this.label7.Text = "Estado:";
            // 
            // cmbEstado
            // 
            this.cmbEstado.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbEstado.Location = new Point(120, 145);
            this.cmbEstado.Name = "cmbEstado";
            this.cmbEstado.Size = new Size(300, 21);
            this.cmbEstado.TabIndex = 7;
            this.cmbEstado.SelectedIndexChanged += new EventHandler(this.cmbEstado_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(12, 175);
            this.label8.Name = "label8";
            this.label8.Text = "Municipio o ciudad:";
            // 
            // cmbCiudad
            // 
            this.cmbCiudad.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbCiudad.Location = new Point(120, 172);
            this.cmbCiudad.Name = "cmbCiudad";
            this.cmbCiudad.Size = new Size(300, 21);
            this.cmbCiudad.TabIndex = 8;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new Point(12, 202);
            this.label9.Name = "label9";
            this.label9.Text = "Código postal:";
            // 
            // txtCP
            // 
            this.txtCP.Location = new Point(120, 199);
            this.txtCP.MaxLength = 5;
            this.txtCP.Name = "txtCP";
            this.txtCP.Size = new Size(80, 20);
            this.txtCP.TabIndex = 9;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new Point(12, 228);
            this.label10.Name = "label10";
            this.label10.Text = "Referencias:";
            // 
            // txtReferencias
            // 
            this.txtReferencias.Location = new Point(120, 225);
            this.txtReferencias.MaxLength = 100;
            this.txtReferencias.Name = "txtReferencias";
            this.txtReferencias.Size = new Size(300, 20);
            this.txtReferencias.TabIndex = 10;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new Point(12, 254);
            this.label11.Name = "label11";
            this.label11.Text = "Precio:";
            // 
            // txtPrecio
            // 
            this.txtPrecio.Location = new Point(120, 251);
            this.txtPrecio.Name = "txtPrecio";
            this.txtPrecio.Size = new Size(100, 20);
            this.txtPrecio.TabIndex = 11;
            this.txtPrecio.TextAlign = HorizontalAlignment.Right;
            this.txtPrecio.TextChanged += new EventHandler(this.importe_TextChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new Point(230, 254);
            this.label12.Name = "label12";
            this.label12.Text = "% IVA:";
            // 
            // txtIVA
            // 
            this.txtIVA.Location = new Point(340, 251);
            this.txtIVA.Name = "txtIVA";
            this.txtIVA.Size = new Size(80, 20);
            this.txtIVA.TabIndex = 12;
            this.txtIVA.TextAlign = HorizontalAlignment.Right;
            this.txtIVA.TextChanged += new EventHandler(this.importe_TextChanged);
            // 
            // lblTotal
            // 
            this.lblTotal.AutoSize = true;
            this.lblTotal.Location = new Point(12, 282);
            this.lblTotal.Name = "lblTotal";
            // 
            // btnAceptar
            // 
            this.btnAceptar.Location = new Point(264, 306);
            this.btnAceptar.Name = "btnAceptar";
            this.btnAceptar.Size = new Size(75, 23);
            this.btnAceptar.TabIndex = 13;
            this.btnAceptar.Text = "&Aceptar";
            this.btnAceptar.Click += new EventHandler(this.btnAceptar_Click);
            // 
            // btnCancelar
            // 
            this.btnCancelar.DialogResult = DialogResult.Cancel;
            this.btnCancelar.Location = new Point(345, 306);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new Size(75, 23);
            this.btnCancelar.TabIndex = 14;
            this.btnCancelar.Text = "&Cancelar";
            // 
            // Inmueble
            // 
            this.CancelButton = this.btnCancelar;
            this.ClientSize = new Size(434, 341);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbTipo);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtCalle);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtNoExt);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtNoInt);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtColonia);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.cmbPais);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.cmbEstado);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.cmbCiudad);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.txtCP);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.txtReferencias);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.txtPrecio);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.txtIVA);
            this.Controls.Add(this.lblTotal);
            this.Controls.Add(this.btnAceptar);
            this.Controls.Add(this.btnCancelar);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Inmueble";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Inmueble";
            this.Load += new EventHandler(this.Inmueble_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
