/*
 * A product picker: it queries the Producto table over an OleDb connection, lists the matches and
 * hands back the Sys_PK of the row the user picks. On Load the preset Producto text fills the
 * search box and runs the first query. Later queries run from the Buscar button or from Enter in
 * the box. Each list item keeps its Sys_PK in Tag, which Aceptar or a double-click copies to
 * PKProducto before hiding the form. Cancelar, also reached by Escape through CancelButton, sets
 * it to 0.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;

namespace UIInvoice
{
    /// <summary>
    /// The caller sets an open connection and may preset Producto as the first search text. After
    /// the dialog hides, PKProducto holds the chosen Sys_PK, or 0 if none was chosen.
    /// </summary>
    public class dlgBuscarProducto : Form
    {
        /// <summary>
        /// Buscar runs its reader on this connection without opening it, so it must be set and open
        /// before Show, when Load runs the first search.
        /// </summary>
        public OleDbConnection connection;

        private Button btnCancelar;
        private Button btnAceptar;
        private ListView lvwProducto;
        private ColumnHeader clmCodigo;
        private ColumnHeader clmDescripcion;
        private Button btnBuscar;
        private TextBox txtBuscar;

        private ColumnHeader clmUnidad;
        private ColumnHeader clmPrecio;
        public string Producto="";
        /// <summary>
        /// Only the Aceptar, double-click and Cancelar handlers write this, so closing the form any
        /// other way leaves its last value.
        /// </summary>
        public long PKProducto = 0;

        private IContainer components = null;

        public dlgBuscarProducto()
        {
            InitializeComponent();
        }

        private void txtBuscar_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Blank text lists the whole catalogue. Otherwise it matches a substring of code or
        /// description: "tor" becomes "%tor%".
        /// </summary>
        private void Buscar(string CodDescP)
        {
            OleDbCommand cmdResultados = new OleDbCommand();


            // The blank test trims, but the LIKE pattern below uses CodDescP as given; every
            // caller here passes trimmed text.
            if (CodDescP.Trim() == "")
            {
                cmdResultados.CommandText = "SELECT Sys_PK, Codigo, Descripcion, Unidad, Precio, Impuesto1, Impuesto2 FROM Producto ";
            }
            else
            {
                cmdResultados.CommandText = "SELECT Sys_PK, Codigo, Descripcion, Unidad, Precio, Impuesto1, Impuesto2 FROM Producto WHERE Codigo LIKE ? OR Descripcion LIKE ?";
                // OleDb binds "?" by position, not by name, so this order must match the two
                // placeholders.
                cmdResultados.Parameters.AddWithValue("@codigo", "%" + CodDescP + "%");
                // Both placeholders get the same pattern, so "tor" finds a product whose code or
                // whose description contains it.
                cmdResultados.Parameters.AddWithValue("@descripcion", "%" + CodDescP + "%");
            }

            cmdResultados.CommandType = CommandType.Text;
            cmdResultados.Connection = connection;



            OleDbDataReader result = cmdResultados.ExecuteReader();
            if (result == null)
            {
                MessageBox.Show("Ocurrio un error al buscar producto", "Buscar Cliente", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // The list is cleared even when no rows match, so a search with no hits leaves it
                // empty rather than showing the previous results.
                lvwProducto.Items.Clear();

                if (result.HasRows)
                {
                    // i follows the index of the item just added. This holds only because the list
                    // was cleared above.
                    int i = 0;
                    while (result.Read())
                    {

                        // Convert.ToString turns a DBNull column into an empty string, so a
                        // missing code, unit or price shows as a blank cell.
                        lvwProducto.Items.Add(Convert.ToString(result.GetValue(1))); // codigo producto
                        lvwProducto.Items[i].SubItems.Add(Convert.ToString(result.GetValue(2))); // descripcion
                        lvwProducto.Items[i].SubItems.Add(Convert.ToString(result.GetValue(3))); // unidad
                        lvwProducto.Items[i].SubItems.Add(Convert.ToString(result.GetValue(4))); // precio
                        // The Sys_PK kept here is what Aceptar and a double-click return.
                        lvwProducto.Items[i].Tag = Convert.ToInt64(result.GetValue(0)); // pk
                        i++;

                    }

                }
                // Closed here, or the reader would stay open on the caller's shared connection.
                result.Close();
            }
        }

        private void btnBuscar_Click(object sender, EventArgs e)
        {
            // Producto ends up holding the last search text.
            Producto = txtBuscar.Text.Trim();
            Buscar(Producto);
        }

        /// <summary>
        /// Enter in the search box is an input key, so it reaches KeyPress and runs the search
        /// instead of the form's AcceptButton (Aceptar).
        /// </summary>
        private void txtBuscar_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                e.IsInputKey = true;
        }

        private void txtBuscar_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 13 is the carriage return that Enter produces; it only arrives here because
            // PreviewKeyDown marked Enter as an input key.
            if (e.KeyChar == 13)
            {
                e.Handled = true;   // no beep of the single-line box on Windows
                Producto = txtBuscar.Text.Trim();
                Buscar(Producto);
            }
        }

        private void dlgBuscarProducto_Load(object sender, EventArgs e)
        {
            txtBuscar.Text = Producto.Trim();
            // An empty preset lists all products when the dialog opens. The search takes the
            // trimmed text that the box shows, as Buscar and Enter do.
            Buscar(txtBuscar.Text);
        }

        private void btnAceptar_Click(object sender, EventArgs e)
        {
            // This guard keeps Aceptar, which is also the form's AcceptButton, from reading
            // SelectedItems[0] when nothing is selected.
            if (lvwProducto.SelectedItems.Count == 0)
            {
                MessageBox.Show("Debe seleccionar un producto", "Buscar Producto", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // MultiSelect is off, so item 0 is the only selection.
            PKProducto = Convert.ToInt64(lvwProducto.SelectedItems[0].Tag);
            // Hide instead of Close keeps the form and PKProducto readable by the caller.
            this.Hide();
        }

        private void btnCancelar_Click(object sender, EventArgs e)
        {
            // 0 tells the caller no product was chosen.
            PKProducto = 0;
            this.Hide();
        }

        private void lvwProducto_DoubleClick(object sender, EventArgs e)
        {
            // A double-click on empty space, with no row selected, lands here and gets the same
            // message as Aceptar.
            if (lvwProducto.SelectedItems.Count == 0)
            {
                MessageBox.Show("Debe seleccionar un producto", "Buscar Producto", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            PKProducto = Convert.ToInt64(lvwProducto.SelectedItems[0].Tag);
            this.Hide();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// HideSelection is false so the chosen row stays highlighted while focus is on the
        /// buttons. The tab order runs search box, Buscar, list, Aceptar, Cancelar.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancelar = new Button();
            this.btnAceptar = new Button();
            this.lvwProducto = new ListView();
            this.clmCodigo = new ColumnHeader();
            this.clmDescripcion = new ColumnHeader();
            this.clmUnidad = new ColumnHeader();
            this.clmPrecio = new ColumnHeader();
            this.btnBuscar = new Button();
            this.txtBuscar = new TextBox();
            this.SuspendLayout();
            // 
            // btnCancelar
            // 
            this.btnCancelar.DialogResult = DialogResult.Cancel;
            this.btnCancelar.Location = new Point(477, 324);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new Size(100, 23);
            this.btnCancelar.TabIndex = 9;
            this.btnCancelar.Text = "&Cancelar";
            this.btnCancelar.UseVisualStyleBackColor = true;
            this.btnCancelar.Click += new EventHandler(this.btnCancelar_Click);
            // 
            // btnAceptar
            // 
            this.btnAceptar.Location = new Point(371, 324);
            this.btnAceptar.Name = "btnAceptar";
            this.btnAceptar.Size = new Size(100, 23);
            this.btnAceptar.TabIndex = 8;
            this.btnAceptar.Text = "&Aceptar";
            this.btnAceptar.UseVisualStyleBackColor = true;
            this.btnAceptar.Click += new EventHandler(this.btnAceptar_Click);
            // 
            // lvwProducto
            // 
            this.lvwProducto.Columns.AddRange(new ColumnHeader[] {
                this.clmCodigo,
                this.clmDescripcion,
                this.clmUnidad,
                this.clmPrecio});
            this.lvwProducto.FullRowSelect = true;
            this.lvwProducto.GridLines = true;
            this.lvwProducto.HideSelection = false;
            this.lvwProducto.Location = new Point(12, 47);
            this.lvwProducto.MultiSelect = false;
            this.lvwProducto.Name = "lvwProducto";
            this.lvwProducto.Size = new Size(565, 271);
            this.lvwProducto.TabIndex = 7;
            this.lvwProducto.UseCompatibleStateImageBehavior = false;
            this.lvwProducto.View = View.Details;
            this.lvwProducto.DoubleClick += new EventHandler(this.lvwProducto_DoubleClick);
            // 
            // clmCodigo
            // 
            this.clmCodigo.Text = "Código";
            this.clmCodigo.Width = 100;
            // 
            // clmDescripcion
            // 
            this.clmDescripcion.Text = "Descripción";
            this.clmDescripcion.Width = 300;
            // 
            // clmUnidad
            // 
            this.clmUnidad.Text = "Unidad";
            this.clmUnidad.TextAlign = HorizontalAlignment.Center;
            // 
            // clmPrecio
            // 
            this.clmPrecio.Text = "Precio";
            this.clmPrecio.TextAlign = HorizontalAlignment.Right;
            this.clmPrecio.Width = 100;
            // 
            // btnBuscar
            // 
            this.btnBuscar.Location = new Point(477, 12);
            this.btnBuscar.Name = "btnBuscar";
            this.btnBuscar.Size = new Size(100, 23);
            this.btnBuscar.TabIndex = 6;
            this.btnBuscar.Text = "Buscar";
            this.btnBuscar.UseVisualStyleBackColor = true;
            this.btnBuscar.Click += new EventHandler(this.btnBuscar_Click);
            // 
            // txtBuscar
            // 
            this.txtBuscar.Location = new Point(12, 12);
            this.txtBuscar.Name = "txtBuscar";
            this.txtBuscar.Size = new Size(459, 20);
            this.txtBuscar.TabIndex = 5;
            this.txtBuscar.TextChanged += new EventHandler(this.txtBuscar_TextChanged);
            this.txtBuscar.KeyPress += new KeyPressEventHandler(this.txtBuscar_KeyPress);
            this.txtBuscar.PreviewKeyDown += new PreviewKeyDownEventHandler(this.txtBuscar_PreviewKeyDown);
            // 
            // dlgBuscarProducto
            // 
            this.AcceptButton = this.btnAceptar;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.CancelButton = this.btnCancelar;
            this.ClientSize = new Size(602, 372);
            this.Controls.Add(this.btnCancelar);
            this.Controls.Add(this.btnAceptar);
            this.Controls.Add(this.lvwProducto);
            this.Controls.Add(this.btnBuscar);
            this.Controls.Add(this.txtBuscar);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgBuscarProducto";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Buscar Producto";
            this.Load += new EventHandler(this.dlgBuscarProducto_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
