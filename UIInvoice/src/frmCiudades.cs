/*
 * Maintains a three-level catalog of countries, states and cities in three side-by-side columns,
 * each with a list, a name box and add, modify and delete buttons. Every control's Tag holds its
 * level (0 to 2), so one handler of each kind serves all columns, and the static arrays are
 * indexed by that level. Selecting an item copies its name to the box and reloads the level below,
 * which empties the levels further down. Saving reloads the level and reselects the saved row, so
 * the chain runs again. cM supplies the connection, the messages and the in-use checks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using EDAS.eMSAccess;
using EDOInvoice;

namespace UIInvoice
{
    /// <summary>
    /// The catalog of countries, their states and the states' cities, one list per level. A name
    /// typed under a list is added to it or replaces the selected one; a country, state or city
    /// that cM reports in use (paisEnUso, estadoEnUso, ciudadEnUso) is not deleted.
    /// </summary>
    public class frmCiudades : Form
    {
        /// <summary>Must be set before the form shows; its connection is the one used.</summary>
        public cMain cM;

        /// <summary>
        /// Per-level titles, used for the column labels, the control names and the "select a
        /// record" message.
        /// </summary>
        private static readonly string[] titulos = { "Países", "Estados", "Ciudades" };
        /// <summary>
        /// Level 0 takes no parameter; levels 1 and 2 take the key of the item selected one level
        /// up as their single ? parameter.
        /// </summary>
        private static readonly string[] consultas = {
            "SELECT Sys_PK, Nombre FROM Pais ORDER BY Nombre",
            "SELECT Sys_PK, Nombre FROM EdoProv WHERE IPais=? ORDER BY Nombre",
            "SELECT Sys_PK, Nombre FROM Ciudad WHERE Estado=? ORDER BY Nombre" };
        /// <summary>The column of each level that holds the key of the level above.</summary>
        private static readonly string[] padres = { null, "IPais", "Estado" };

        /// <summary>
        /// Both arrays are indexed by level and are filled in InitializeComponent.
        /// </summary>
        private ListBox[] listas = new ListBox[3];
        private TextBox[] nombres = new TextBox[3];
        private Button btnCerrar;

        private IContainer components = null;

        public frmCiudades()
        {
            InitializeComponent();
        }

        private void frmCiudades_Load(object sender, EventArgs e)
        {
            cargar(0);
        }

        /// <summary>Fills a level with the rows under the item selected in the level above, and empties the levels below.</summary>
        private void cargar(int nivel)
        {
            // Clearing from nivel through 2 ensures a lower list never shows rows of a parent that
            // is no longer selected.
            for (int i = nivel; i < 3; i++) listas[i].Items.Clear();
            if (nivel == 0)
                cFieldValue.llenar(listas[0].Items, cM.connection, consultas[0]);
            else if (listas[nivel - 1].SelectedItem != null)
                cFieldValue.llenar(listas[nivel].Items, cM.connection, consultas[nivel], ((cFieldValue)listas[nivel - 1].SelectedItem).key);
        }

        private void lista_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Tag was boxed as an int in InitializeComponent, so the unboxing cast holds for every
            // list.
            int nivel = (int)((Control)sender).Tag;
            if (listas[nivel].SelectedItem != null) nombres[nivel].Text = listas[nivel].SelectedItem.ToString();
            // Runs even when the selection is empty; cargar then only clears the lists below.
            if (nivel < 2) cargar(nivel + 1);
        }

        private eEntity entidad(int nivel)
        {
            // The cast to eEntity gives the nested conditional one result type. Level 0 gives
            // Pais, 1 gives Estado and 2 gives Ciudad.
            eEntity e = nivel == 0 ? new Pais() : nivel == 1 ? (eEntity)new Estado() : new Ciudad();
            e.connection = cM.connection;
            return e;
        }

        private long seleccionado(int nivel)
        {
            if (listas[nivel].SelectedItem == null)
            {
                cM.showMsg("Seleccione un registro de " + titulos[nivel] + ".", MessageBoxIcon.Asterisk);
                // Callers treat 0 as "nothing selected" and stop.
                return 0;
            }
            return Convert.ToInt64(((cFieldValue)listas[nivel].SelectedItem).key);
        }

        /// <summary>
        /// Saves the typed name as a new row (pk 0) or over the row pk, under the item selected in
        /// the level above, then reloads the level and selects the row.
        /// </summary>
        private void guardar(int nivel, long pk)
        {
            string nombre = nombres[nivel].Text.Trim();
            if (nombre == "")
            {
                cM.showMsg("Escriba el nombre.", MessageBoxIcon.Asterisk);
                return;
            }
            eEntity e = entidad(nivel);
            if (pk == 0)
            {
                // A new state or city needs a selected parent; without one, seleccionado has
                // already shown its message.
                if (nivel > 0 && seleccionado(nivel - 1) == 0) return;
                e.addNew();
                // For example, a new state at level 1 gets IPais set to the selected country's
                // key. A modified row keeps its parent, because this runs only for new rows.
                if (nivel > 0) e.addField(padres[nivel], OleDbType.Integer, 0, seleccionado(nivel - 1), false);
            }
            else if (!e.loadBySys_PK(pk))
            {
                cM.showMsg("Error al cargar. " + e.lastError, MessageBoxIcon.Warning);
                return;
            }
            // The name is set after addNew or the load, so it applies both to new rows and to
            // existing ones.
            e.addField("Nombre", OleDbType.VarWChar, 100, nombre, false);
            if (!e.update())
            {
                cM.showMsg("Error al guardar. " + e.lastError, MessageBoxIcon.Warning);
                return;
            }
            // Reselecting the saved row fires lista_SelectedIndexChanged, which refills the name
            // box and loads the row's children.
            cargar(nivel);
            listas[nivel].SelectedIndex = cFieldValue.indice(listas[nivel].Items, e.sys_PK);
        }

        private void btnAgregar_Click(object sender, EventArgs e)
        {
            guardar((int)((Control)sender).Tag, 0);
        }

        private void btnModificar_Click(object sender, EventArgs e)
        {
            int nivel = (int)((Control)sender).Tag;
            long pk = seleccionado(nivel);
            // A pk of 0 means no selection, so guardar never treats a modify as an add.
            if (pk != 0) guardar(nivel, pk);
        }

        private void btnEliminar_Click(object sender, EventArgs e)
        {
            int nivel = (int)((Control)sender).Tag;
            long pk = seleccionado(nivel);
            if (pk == 0) return;
            // A country, state or city that cM reports in use is rejected before the user is asked
            // to confirm.
            bool enUso = nivel == 0 ? cM.paisEnUso(pk) : nivel == 1 ? cM.estadoEnUso(pk) : cM.ciudadEnUso(pk);
            if (enUso)
            {
                cM.showMsg("El registro está en uso y no se puede eliminar.", MessageBoxIcon.Warning);
                return;
            }
            if (MessageBox.Show("Desea eliminar el registro seleccionado?", "Eliminar", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            eEntity ent = entidad(nivel);
            if (!ent.delete(pk))
                cM.showMsg("Error al eliminar. " + ent.lastError, MessageBoxIcon.Warning);
            // Reloads even after a failed delete, so the list reflects the database.
            cargar(nivel);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>One column per level: title, list, name box and its three buttons (Tag = level).</summary>
        private void InitializeComponent()
        {
            string[] acciones = { "Agregar", "Modificar", "Eliminar" };
            EventHandler[] clics = { this.btnAgregar_Click, this.btnModificar_Click, this.btnEliminar_Click };
            this.SuspendLayout();
            for (int i = 0; i < 3; i++)
            {
                int x = 12 + i * 222;
                Label label = new Label();
                label.AutoSize = true;
                label.Location = new Point(x, 12);
                label.Text = titulos[i];
                this.listas[i] = new ListBox();
                this.listas[i].Location = new Point(x, 30);
                this.listas[i].Name = "lst" + titulos[i];
                this.listas[i].Size = new Size(210, 250);
                this.listas[i].Tag = i;
                this.listas[i].SelectedIndexChanged += new EventHandler(this.lista_SelectedIndexChanged);
                this.nombres[i] = new TextBox();
                this.nombres[i].Location = new Point(x, 286);
                this.nombres[i].MaxLength = 100;
                this.nombres[i].Name = "txt" + titulos[i];
                this.nombres[i].Size = new Size(210, 20);
                this.Controls.Add(label);
                this.Controls.Add(this.listas[i]);
                this.Controls.Add(this.nombres[i]);
                for (int j = 0; j < 3; j++)
                {
                    Button b = new Button();
                    b.Location = new Point(x + j * 72, 312);
                    b.Name = "btn" + acciones[j] + i;
                    b.Size = new Size(66, 23);
                    b.Tag = i;
                    b.Text = acciones[j];
                    b.Click += clics[j];
                    this.Controls.Add(b);
                }
            }
            this.btnCerrar = new Button();
            this.btnCerrar.DialogResult = DialogResult.Cancel;
            this.btnCerrar.Location = new Point(591, 350);
            this.btnCerrar.Name = "btnCerrar";
            this.btnCerrar.Size = new Size(75, 23);
            this.btnCerrar.Text = "&Cerrar";
            this.Controls.Add(this.btnCerrar);
            this.CancelButton = this.btnCerrar;
            this.ClientSize = new Size(678, 385);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCiudades";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Países, estados y ciudades";
            this.Load += new EventHandler(this.frmCiudades_Load);
            this.ResumeLayout(false);
        }
    }
}
