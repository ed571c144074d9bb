/*
 * Lists, adds, edits and deletes currencies in the Divisa table through the open connection the
 * caller assigns. The list is read again on Load and after every statement. The selected row's
 * Sys_PK travels in its item Tag to the update and delete statements. Each statement is sent with
 * positional parameters, and a failure is shown to the user instead of being thrown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;

namespace UIInvoice
{
    /// <summary>
    /// The catalog of currencies (table Divisa): the code, which is the CFDI's Moneda, and the
    /// name. The code and name typed below the list are added as a new currency or replace the
    /// selected one.
    /// </summary>
    public class frmDivisas : Form
    {
        /// <summary>
        /// Must be set, and opened, before the form shows, because Load runs cargar against it
        /// directly.
        /// </summary>
        public OleDbConnection connection;

        private ListView lvwDivisas;
        private ColumnHeader clmCodigo;
        private ColumnHeader clmNombre;
        private Label label1;
        private Label label2;
        private TextBox txtCodigo;
        private TextBox txtNombre;
        private Button btnAgregar;
        private Button btnModificar;
        private Button btnEliminar;
        private Button btnCerrar;

        private IContainer components = null;

        public frmDivisas()
        {
            InitializeComponent();
        }

        /// <summary>Tag is the Sys_PK.</summary>
        private void cargar(object sender, EventArgs e)
        {
            lvwDivisas.Items.Clear();
            // Column 1 becomes the item text and column 2 the subitem; the raw Sys_PK is kept in
            // Tag and converted only in seleccionado.
            using (OleDbDataReader rs = new OleDbCommand("SELECT Sys_PK, Codigo, Nombre FROM Divisa ORDER BY Codigo", connection).ExecuteReader())
            {
                while (rs.Read())
                {
                    ListViewItem item = lvwDivisas.Items.Add(Convert.ToString(rs.GetValue(1)));
                    item.SubItems.Add(Convert.ToString(rs.GetValue(2)));
                    item.Tag = rs.GetValue(0);
                }
            }
        }

        private void lvwDivisas_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The event also fires when a selection is removed; the boxes then keep their last
            // values.
            if (lvwDivisas.SelectedItems.Count == 0) return;
            txtCodigo.Text = lvwDivisas.SelectedItems[0].Text;
            txtNombre.Text = lvwDivisas.SelectedItems[0].SubItems[1].Text;
        }

        private long seleccionado()
        {
            if (lvwDivisas.SelectedItems.Count == 0)
            {
                MessageBox.Show("Seleccione una divisa.", "Divisas", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return 0;
            }
            return Convert.ToInt64(lvwDivisas.SelectedItems[0].Tag);
        }

        /// <summary>Runs one statement with its values as parameters, then reloads the list.</summary>
        private void ejecutar(string sql, params object[] valores)
        {
            OleDbCommand cmd = new OleDbCommand(sql, connection);
            // OleDb binds parameters by position, not by name, so the order of valores must match
            // the order of the ? marks. For the UPDATE, that order is code, name, pk.
            foreach (object v in valores) cmd.Parameters.AddWithValue("?", v);
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error al guardar. " + ex.Message, "Divisas", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // Reloads even after a failed statement, so the list always shows what the table
            // holds.
            cargar(null, null);
        }

        private bool valido()
        {
            // Both fields are required. The code box converts input to upper case and allows 10
            // characters.
            if (txtCodigo.Text.Trim() == "" || txtNombre.Text.Trim() == "")
            {
                MessageBox.Show("Escriba el código y el nombre de la divisa.", "Divisas", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }

        private void btnAgregar_Click(object sender, EventArgs e)
        {
            if (valido())
                ejecutar("INSERT INTO Divisa (Codigo, Nombre) VALUES (?, ?)", txtCodigo.Text.Trim(), txtNombre.Text.Trim());
        }

        private void btnModificar_Click(object sender, EventArgs e)
        {
            long pk = seleccionado();
            // The selection is checked first, so with nothing selected the empty-field message
            // never appears.
            if (pk != 0 && valido())
                ejecutar("UPDATE Divisa SET Codigo=?, Nombre=? WHERE Sys_PK=?", txtCodigo.Text.Trim(), txtNombre.Text.Trim(), pk);
        }

        private void btnEliminar_Click(object sender, EventArgs e)
        {
            long pk = seleccionado();
            // The confirmation is asked only when a currency is selected, because && stops at pk
            // == 0.
            if (pk != 0 && MessageBox.Show("Desea eliminar la divisa seleccionada?", "Eliminar", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                ejecutar("DELETE FROM Divisa WHERE Sys_PK=?", pk);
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
            this.lvwDivisas = new ListView();
            this.clmCodigo = new ColumnHeader();
            this.clmNombre = new ColumnHeader();
            this.label1 = new Label();
            this.txtCodigo = new TextBox();
            this.label2 = new Label();
            this.txtNombre = new TextBox();
            this.btnAgregar = new Button();
            this.btnModificar = new Button();
            this.btnEliminar = new Button();
            this.btnCerrar = new Button();
            this.SuspendLayout();
            // 
            // lvwDivisas
            // 
            this.lvwDivisas.Columns.AddRange(new ColumnHeader[] {
                this.clmCodigo,
                this.clmNombre});
            this.lvwDivisas.FullRowSelect = true;
            this.lvwDivisas.HideSelection = false;
            this.lvwDivisas.Location = new Point(12, 12);
            this.lvwDivisas.MultiSelect = false;
            this.lvwDivisas.Name = "lvwDivisas";
            this.lvwDivisas.Size = new Size(360, 200);
            this.lvwDivisas.TabIndex = 1;
            this.lvwDivisas.View = View.Details;
            this.lvwDivisas.SelectedIndexChanged += new EventHandler(this.lvwDivisas_SelectedIndexChanged);
            // 
            // clmCodigo
            // 
            this.clmCodigo.Text = "Código";
            this.clmCodigo.Width = 80;
            // 
            // clmNombre
            // 
            this.clmNombre.Text = "Nombre";
            this.clmNombre.Width = 260;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 223);
            this.label1.Name = "label1";
            this.label1.Text = "Código:";
            // 
            // txtCodigo
            // 
            this.txtCodigo.CharacterCasing = CharacterCasing.Upper;
            this.txtCodigo.Location = new Point(70, 220);
            this.txtCodigo.MaxLength = 10;
            this.txtCodigo.Name = "txtCodigo";
            this.txtCodigo.Size = new Size(60, 20);
            this.txtCodigo.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(140, 223);
            this.label2.Name = "label2";
            this.label2.Text = "Nombre:";
            // 
            // txtNombre
            // 
            this.txtNombre.Location = new Point(200, 220);
            this.txtNombre.MaxLength = 100;
            this.txtNombre.Name = "txtNombre";
            this.txtNombre.Size = new Size(172, 20);
            this.txtNombre.TabIndex = 3;
            // 
            // btnAgregar
            // 
            this.btnAgregar.Location = new Point(12, 250);
            this.btnAgregar.Name = "btnAgregar";
            this.btnAgregar.Size = new Size(75, 23);
            this.btnAgregar.TabIndex = 4;
            this.btnAgregar.Text = "&Agregar";
            this.btnAgregar.Click += new EventHandler(this.btnAgregar_Click);
            // 
            // btnModificar
            // 
            this.btnModificar.Location = new Point(93, 250);
            this.btnModificar.Name = "btnModificar";
            this.btnModificar.Size = new Size(75, 23);
            this.btnModificar.TabIndex = 5;
            this.btnModificar.Text = "&Modificar";
            this.btnModificar.Click += new EventHandler(this.btnModificar_Click);
            // 
            // btnEliminar
            // 
            this.btnEliminar.Location = new Point(174, 250);
            this.btnEliminar.Name = "btnEliminar";
            this.btnEliminar.Size = new Size(75, 23);
            this.btnEliminar.TabIndex = 6;
            this.btnEliminar.Text = "&Eliminar";
            this.btnEliminar.Click += new EventHandler(this.btnEliminar_Click);
            // 
            // btnCerrar
            // 
            this.btnCerrar.DialogResult = DialogResult.Cancel;
            this.btnCerrar.Location = new Point(297, 250);
            this.btnCerrar.Name = "btnCerrar";
            this.btnCerrar.Size = new Size(75, 23);
            this.btnCerrar.TabIndex = 7;
            this.btnCerrar.Text = "&Cerrar";
            // 
            // frmDivisas
            // 
            this.CancelButton = this.btnCerrar;
            this.ClientSize = new Size(384, 285);
            this.Controls.Add(this.lvwDivisas);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtCodigo);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtNombre);
            this.Controls.Add(this.btnAgregar);
            this.Controls.Add(this.btnModificar);
            this.Controls.Add(this.btnEliminar);
            this.Controls.Add(this.btnCerrar);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDivisas";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Divisas";
            this.Load += new EventHandler(this.cargar);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
