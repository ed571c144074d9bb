/*
 * Lists the numbering blocks in BlockDocumentos for one document type chosen from a combo: 1
 * Factura, 2 Nota de crédito or 3 Recibo. Changing the type reloads the list through cargar. Each
 * list item keeps its Sys_PK in Tag, and editing and deleting read the key from there. Adding and
 * editing go through dlgBlocks, and the list is refreshed after a save. Deleting is refused when
 * cM.blockEnUso reports the block in use.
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
    /// The numbering blocks of each document type. Agregar and Modificar open dlgBlocks; a block
    /// that cM.blockEnUso reports in use opens read-only there and cannot be deleted here.
    /// </summary>
    public class frmBlockDocumentos : Form
    {
        /// <summary>Must be set before the form shows; its connection is the one used.</summary>
        public cMain cM;

        private Label label1;
        private ComboBox cmbDocumento;
        private ListView lvwBlocks;
        private ColumnHeader clmSerie;
        private ColumnHeader clmFolio;
        private ColumnHeader clmTipo;
        private Button btnAgregar;
        private Button btnModificar;
        private Button btnEliminar;
        private Button btnCerrar;

        private IContainer components = null;

        public frmBlockDocumentos()
        {
            InitializeComponent();
        }

        private void frmBlockDocumentos_Load(object sender, EventArgs e)
        {
            // Setting SelectedIndex raises SelectedIndexChanged, which runs cargar, so the first
            // type's blocks appear without an explicit call.
            cmbDocumento.SelectedIndex = 0;
        }

        private long documento()
        {
            return Convert.ToInt64(((cFieldValue)cmbDocumento.SelectedItem).key);
        }

        /// <summary>The blocks of the chosen document type; Tag is the Sys_PK.</summary>
        private void cargar(object sender, EventArgs e)
        {
            // The last column is 'CFDI' when uf_CFDI_Info > 0, otherwise 'CFD' when uf_CFDFolio >
            // 0, otherwise empty. The OleDb "?" parameter is bound by position, not by name.
            OleDbCommand cmd = new OleDbCommand("SELECT Sys_PK, Serie, FUltimo, IIF(uf_CFDI_Info > 0, 'CFDI', IIF(uf_CFDFolio > 0, 'CFD', '')) FROM BlockDocumentos WHERE Documento=? ORDER BY Serie", cM.connection);
            cmd.Parameters.AddWithValue("?", documento());
            // The list is cleared first, so every reload replaces the previous rows instead of
            // appending.
            lvwBlocks.Items.Clear();
            using (OleDbDataReader rs = cmd.ExecuteReader())
            {
                while (rs.Read())
                {
                    // Columns are read by ordinal: 0 is Sys_PK, 1 is Serie, 2 is FUltimo and 3 is
                    // the computed type.
                    ListViewItem item = lvwBlocks.Items.Add(Convert.ToString(rs.GetValue(1)));
                    item.SubItems.Add(Convert.ToString(rs.GetValue(2)));
                    item.SubItems.Add(Convert.ToString(rs.GetValue(3)));
                    item.Tag = rs.GetValue(0);
                }
            }
        }

        private long seleccionado()
        {
            // MultiSelect is false, so index 0 is the only possible selection. A return of 0 tells
            // callers there is nothing to act on.
            if (lvwBlocks.SelectedItems.Count == 0)
            {
                cM.showMsg("Seleccione un block.", MessageBoxIcon.Asterisk);
                return 0;
            }
            return Convert.ToInt64(lvwBlocks.SelectedItems[0].Tag);
        }

        /// <summary>
        /// dlgBlocks ends with Hide(), which under Mono leaves this form disabled, so it is enabled
        /// again; the list is reloaded when the block was saved.
        /// </summary>
        private void mostrar(dlgBlocks dlg)
        {
            dlg.ShowDialog(this);
            this.Enabled = true;
            if (dlg.buttonOK) cargar(null, null);
            // The dialog was only hidden when it closed, so it is disposed here.
            dlg.Dispose();
        }

        private void btnAgregar_Click(object sender, EventArgs e)
        {
            dlgBlocks dlg = new dlgBlocks();
            dlg.cM = cM;
            dlg.addNew(documento());
            mostrar(dlg);
        }

        private void btnModificar_Click(object sender, EventArgs e)
        {
            long pk = seleccionado();
            if (pk == 0) return;
            dlgBlocks dlg = new dlgBlocks();
            dlg.cM = cM;
            // A block that fails to load is disposed without ever being shown.
            if (dlg.load(pk))
                mostrar(dlg);
            else
                dlg.Dispose();
        }

        private void btnEliminar_Click(object sender, EventArgs e)
        {
            long pk = seleccionado();
            if (pk == 0) return;
            // The in-use check runs before the confirmation, so the user is never asked about a
            // block that cannot be removed.
            if (cM.blockEnUso(pk))
            {
                cM.showMsg("El block está en uso y no se puede eliminar.", MessageBoxIcon.Warning);
                return;
            }
            if (MessageBox.Show("Desea eliminar el block seleccionado?", "Eliminar", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            BlockDocumentos block = new BlockDocumentos();
            block.connection = cM.connection;
            if (!block.delete(pk))
                cM.showMsg("Error al eliminar. " + block.lastError, MessageBoxIcon.Warning);
            // The list is reloaded even when the delete fails.
            cargar(null, null);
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
            this.cmbDocumento = new ComboBox();
            this.lvwBlocks = new ListView();
            this.clmSerie = new ColumnHeader();
            this.clmFolio = new ColumnHeader();
            this.clmTipo = new ColumnHeader();
            this.btnAgregar = new Button();
            this.btnModificar = new Button();
            this.btnEliminar = new Button();
            this.btnCerrar = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "Documento:";
            // 
            // cmbDocumento
            // 
            this.cmbDocumento.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbDocumento.Items.AddRange(new object[] {
                new cFieldValue(1, "Factura"),
                new cFieldValue(2, "Nota de crédito"),
                new cFieldValue(3, "Recibo")});
            this.cmbDocumento.Location = new Point(90, 12);
            this.cmbDocumento.Name = "cmbDocumento";
            this.cmbDocumento.Size = new Size(200, 21);
            this.cmbDocumento.TabIndex = 1;
            this.cmbDocumento.SelectedIndexChanged += new EventHandler(this.cargar);
            // 
            // lvwBlocks
            // 
            this.lvwBlocks.Columns.AddRange(new ColumnHeader[] {
                this.clmSerie,
                this.clmFolio,
                this.clmTipo});
            this.lvwBlocks.FullRowSelect = true;
            this.lvwBlocks.HideSelection = false;
            this.lvwBlocks.Location = new Point(12, 42);
            this.lvwBlocks.MultiSelect = false;
            this.lvwBlocks.Name = "lvwBlocks";
            this.lvwBlocks.Size = new Size(360, 200);
            this.lvwBlocks.TabIndex = 2;
            this.lvwBlocks.View = View.Details;
            this.lvwBlocks.DoubleClick += new EventHandler(this.btnModificar_Click);
            // 
            // clmSerie
            // 
            this.clmSerie.Text = "Serie";
            this.clmSerie.Width = 120;
            // 
            // clmFolio
            // 
            this.clmFolio.Text = "Folio último";
            this.clmFolio.TextAlign = HorizontalAlignment.Right;
            this.clmFolio.Width = 120;
            // 
            // clmTipo
            // 
            this.clmTipo.Text = "Tipo";
            this.clmTipo.Width = 100;
            // 
            // btnAgregar
            // 
            this.btnAgregar.Location = new Point(12, 250);
            this.btnAgregar.Name = "btnAgregar";
            this.btnAgregar.Size = new Size(75, 23);
            this.btnAgregar.TabIndex = 3;
            this.btnAgregar.Text = "&Agregar";
            this.btnAgregar.Click += new EventHandler(this.btnAgregar_Click);
            // 
            // btnModificar
            // 
            this.btnModificar.Location = new Point(93, 250);
            this.btnModificar.Name = "btnModificar";
            this.btnModificar.Size = new Size(75, 23);
            this.btnModificar.TabIndex = 4;
            this.btnModificar.Text = "&Modificar";
            this.btnModificar.Click += new EventHandler(this.btnModificar_Click);
            // 
            // btnEliminar
            // 
            this.btnEliminar.Location = new Point(174, 250);
            this.btnEliminar.Name = "btnEliminar";
            this.btnEliminar.Size = new Size(75, 23);
            this.btnEliminar.TabIndex = 5;
            this.btnEliminar.Text = "&Eliminar";
            this.btnEliminar.Click += new EventHandler(this.btnEliminar_Click);
            // 
            // btnCerrar
            // 
            this.btnCerrar.DialogResult = DialogResult.Cancel;
            this.btnCerrar.Location = new Point(297, 250);
            this.btnCerrar.Name = "btnCerrar";
            this.btnCerrar.Size = new Size(75, 23);
            this.btnCerrar.TabIndex = 6;
            this.btnCerrar.Text = "&Cerrar";
            // 
            // frmBlockDocumentos
            // 
            this.CancelButton = this.btnCerrar;
            this.ClientSize = new Size(384, 285);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbDocumento);
            this.Controls.Add(this.lvwBlocks);
            this.Controls.Add(this.btnAgregar);
            this.Controls.Add(this.btnModificar);
            this.Controls.Add(this.btnEliminar);
            this.Controls.Add(this.btnCerrar);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBlockDocumentos";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Blocks de documentos";
            this.Load += new EventHandler(this.frmBlockDocumentos_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
