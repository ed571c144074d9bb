/*
 * Files come in through abrirArchivo, called from Main for each command-line argument before
 * Application.Run or from the Abrir dialog for each chosen file. Each parsed cCFD is kept in its
 * list item's Tag, and btnDetalles_Click (also fired by double-clicking the list) hands the
 * selected one to dlgDetalles together with this form.
 */
using System;
using System.IO;
using System.Windows.Forms;
using geCFD;

namespace CFDViewer
{
    /// <summary>
    /// Ventana principal del visor: abre archivos XML de CFD/CFDI, los lista y muestra los
    /// detalles del elegido en dlgDetalles.
    /// </summary>
    public class frmMain : Form
    {
        /// <summary>
        /// Field initializers run before the constructor, so InitializeComponent already sees this
        /// value for the title; showMsg reads it on every call.
        /// </summary>
        public string applicationName = "Visor de CFD";
        /// <summary>
        /// These formats apply only as each item is added; for example, a folio of 42 shows as
        /// 000042 under folioFormat.
        /// </summary>
        public string currencyFormat = "$ #,##0.00";
        public string dateFormat = "dd/MM/yyyy";
        public string folioFormat = "000000";

        private ListView lvwCFD;
        private Button btnAbrir;
        private Button btnDetalles;

        public frmMain()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            lvwCFD = new ListView();
            btnAbrir = new Button();
            btnDetalles = new Button();
            SuspendLayout();

            lvwCFD.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lvwCFD.Location = new System.Drawing.Point(12, 12);
            lvwCFD.Size = new System.Drawing.Size(660, 300);
            lvwCFD.View = View.Details;
            lvwCFD.FullRowSelect = true;
            lvwCFD.MultiSelect = false;
            lvwCFD.HideSelection = false;
            lvwCFD.Columns.Add("Archivo", 150);
            lvwCFD.Columns.Add("Emisor", 150);
            lvwCFD.Columns.Add("Receptor", 150);
            lvwCFD.Columns.Add("Fecha", 70);
            lvwCFD.Columns.Add("Folio", 50);
            lvwCFD.Columns.Add("Total", 80);
            lvwCFD.DoubleClick += new EventHandler(btnDetalles_Click);

            btnAbrir.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnAbrir.Location = new System.Drawing.Point(12, 322);
            btnAbrir.Size = new System.Drawing.Size(120, 27);
            btnAbrir.Text = "&Abrir...";
            btnAbrir.Click += new EventHandler(btnAbrir_Click);

            btnDetalles.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnDetalles.Location = new System.Drawing.Point(140, 322);
            btnDetalles.Size = new System.Drawing.Size(120, 27);
            btnDetalles.Text = "&Detalles";
            btnDetalles.Click += new EventHandler(btnDetalles_Click);

            ClientSize = new System.Drawing.Size(684, 361);
            Controls.Add(lvwCFD);
            Controls.Add(btnAbrir);
            Controls.Add(btnDetalles);
            Text = applicationName;
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
        }

        public void showMsg(string msg, MessageBoxIcon icon = MessageBoxIcon.Exclamation)
        {
            MessageBox.Show(msg, applicationName, MessageBoxButtons.OK, icon);
        }

        private void btnAbrir_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "Comprobantes (*.xml)|*.xml|Todos los archivos (*.*)|*.*";
                dlg.Multiselect = true;
                // Cancelling adds nothing; every chosen file is then opened in dialog order.
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                foreach (string file in dlg.FileNames)
                    abrirArchivo(file);
            }
        }

        /// <summary>
        /// Carga el CFD del archivo y lo agrega a la lista, ya seleccionado. Si el archivo no es un
        /// CFD se avisa y no se agrega.
        /// </summary>
        public bool abrirArchivo(string file)
        {
            cCFD cfd = new cCFD();
            // A failed load leaves the list unchanged; Main ignores the returned false.
            if (!cfd.loadByXMLFile(file))
            {
                showMsg("No se pudo abrir " + Path.GetFileName(file) + ".\n" + cfd.lastError);
                return false;
            }
            ListViewItem item = lvwCFD.Items.Add(Path.GetFileName(file));
            item.SubItems.Add(cfd.Emisor.nombre);
            item.SubItems.Add(cfd.Receptor.nombre);
            item.SubItems.Add(cfd.fecha.ToString(dateFormat));
            item.SubItems.Add(cfd.folio.ToString(folioFormat));
            item.SubItems.Add(cfd.total.ToString(currencyFormat));
            item.Tag = cfd;
            // Clearing first leaves only the newest item selected, so after several files the last
            // one loaded is selected.
            lvwCFD.SelectedItems.Clear();
            item.Selected = true;
            return true;
        }

        private void btnDetalles_Click(object sender, EventArgs e)
        {
            // With MultiSelect off, index 0 below is the only selected item.
            if (lvwCFD.SelectedItems.Count == 0)
            {
                showMsg("Seleccione un comprobante.", MessageBoxIcon.Asterisk);
                return;
            }
            using (dlgDetalles dlg = new dlgDetalles())
            {
                dlg.parent = this;
                dlg.cfd = (cCFD)lvwCFD.SelectedItems[0].Tag;
                dlg.ShowDialog(this);
            }
        }
    }
}
