using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CFDIRetencionesPagos.BL;

namespace CFDIRetencionesPagos.UI
{
    public partial class dlgRetenciones : Form
    {
        /// <summary>
        /// Valor de BlockDocumentos.Documento de las series que numeran las constancias (las facturas
        /// usan 1, las notas de crédito 2 y los recibos 3).
        /// </summary>
        private const int DocumentoConstancia = 4;

        public string LastError { get; private set; }

        /// <summary>
        /// GUID de 32 dígitos de la constancia: uno nuevo para una constancia nueva y su Sys_GUID para
        /// una guardada. Es también el GUID de registro con el que se timbra.
        /// </summary>
        public string GUIDConstancia { get; private set; }

        private string CFDFilePath = "";

        /// <summary>
        /// PKConstancia 0 abre una constancia nueva; otro valor carga la constancia guardada.
        /// </summary>
        public dlgRetenciones(cMain MainObject, Form MainForm, int PKConstancia)
        {
            InitializeComponent();

            if (MainForm != null)
                this.Icon = MainForm.Icon;

            this.mainObject = MainObject;
            loadSilent(PKConstancia);
            detalleRetenciones.CellValueChanged += detalleRetenciones_CellValueChanged;
            detalleRetenciones.EditingControlShowing += detalleRetenciones_EditingControlShowing;
        }

        /// <summary>
        /// La celda combo de Mono guarda el texto mostrado (ISR, IVA...) en lugar del valor: se cambia
        /// por su Clave del catálogo de impuestos.
        /// </summary>
        private void detalleRetenciones_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex != Impuesto.Index)
                return;

            DataGridViewCell Celda = detalleRetenciones.Rows[e.RowIndex].Cells[e.ColumnIndex];
            foreach (DataRow Fila in ((DataTable)Impuesto.DataSource).Rows)
                if (Fila["TipoImpuesto"].Equals(Celda.Value))
                    Celda.Value = Fila["Clave"];
        }

        /// <summary>
        /// El combo de edición de Mono no busca la Clave de la celda y muestra el primer impuesto: se
        /// selecciona el de la celda.
        /// </summary>
        private void detalleRetenciones_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (detalleRetenciones.CurrentCell.ColumnIndex == Impuesto.Index && detalleRetenciones.CurrentCell.Value != null)
                ((ComboBox)e.Control).SelectedValue = detalleRetenciones.CurrentCell.Value;
        }

        private void loadDataPeriodo()
        {
            periodoMesInicial.DisplayMember = "Mes";
            periodoMesInicial.ValueMember = "Clave";
            periodoMesInicial.DataSource = Catalogos.Meses();

            periodoMesFinal.DisplayMember = "Mes";
            periodoMesFinal.ValueMember = "Clave";
            periodoMesFinal.DataSource = Catalogos.Meses();

            periodoEjercicioFiscal.DisplayMember = "Anio";
            periodoEjercicioFiscal.ValueMember = "Anio";
            periodoEjercicioFiscal.DataSource = Catalogos.Anios();

            periodoMesInicial.SelectedValue = DateTime.Now.Month;
            periodoMesFinal.SelectedValue = DateTime.Now.Month;
            periodoEjercicioFiscal.SelectedValue = DateTime.Now.Year;
        }

        private void loadSeries()
        {
            lstSeries.DisplayMember = "Serie";
            lstSeries.ValueMember = "Sys_PK";
            lstSeries.DataSource = mainObject.getDataTable("SELECT Sys_PK, Serie, FUltimo FROM BlockDocumentos WHERE Documento = ? ORDER BY Serie;", DocumentoConstancia);
        }

        /// <summary>
        /// Para una constancia nueva propone el folio siguiente al último de la serie elegida.
        /// </summary>
        private void lstSeries_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataRowView Serie = lstSeries.SelectedItem as DataRowView;
            long FUltimo;
            if (Sys_PK == 0 && Serie != null)
            {
                long.TryParse(Convert.ToString(Serie["FUltimo"]), out FUltimo);
                folioInterno.Text = (FUltimo + 1).ToString();
            }
        }

        /// <summary>
        /// Sys_PK 0 deja el formulario listo para una constancia nueva; si no, carga el encabezado,
        /// el receptor y los impuestos retenidos guardados, en lugar de los que ya tenga la rejilla.
        /// </summary>
        private void cargarConstancia()
        {
            if (Sys_PK == 0)
            {
                GUIDConstancia = Guid.NewGuid().ToString("N").ToUpper();
                return;
            }

            DataRow Constancia = mainObject.getDataTable("SELECT * FROM ut_ConstanciaRP WHERE Sys_PK = ?;", Sys_PK).Rows[0];
            GUIDConstancia = Constancia["Sys_GUID"].ToString();
            lstSeries.SelectedValue = Constancia["Block"];
            folioInterno.Text = Constancia["Folio"].ToString();
            fechaEmision.Value = Convert.ToDateTime(Constancia["FechaEmision"]);
            seleccionarReceptor(Convert.ToInt64(Constancia["Receptor"]));
            extranjero.Checked = Convert.ToBoolean(Constancia["ReceptorExtrajnero"]);
            lstTipoRetencion.SelectedValue = Constancia["CveRetencion"].ToString();
            txtOtroTipo.Text = Constancia["DescRetencion"].ToString();
            montoTotOperacion.Text = Constancia["montoTotOperacion"].ToString();
            montoTotGrav.Text = Constancia["montoTotGravado"].ToString();
            montoTotExent.Text = Constancia["montoTotExent"].ToString();
            montoTotRet.Text = Constancia["montoTotRet"].ToString();
            periodoMesInicial.SelectedValue = Convert.ToInt32(Constancia["MesIni"]);
            periodoMesFinal.SelectedValue = Convert.ToInt32(Constancia["MesFin"]);
            periodoEjercicioFiscal.SelectedValue = Convert.ToInt32(Constancia["Ejercicio"]);

            detalleRetenciones.Rows.Clear();
            foreach (DataRow Detalle in mainObject.getDataTable("SELECT BaseRet, Impuesto, montoRet, TipoPagoRet FROM ut_DConstanciaRP WHERE FK_ConstanciaRP_Detalle = ? ORDER BY Sys_PK;", Sys_PK).Rows)
                detalleRetenciones.Rows.Add(Detalle["BaseRet"], Detalle["Impuesto"], Detalle["montoRet"], Detalle["TipoPagoRet"]);
        }

        private void seleccionarReceptor(long PKCliente)
        {
            PKReceptor = PKCliente;
            txtReceptor.Text = Convert.ToString(mainObject.getValue("SELECT IIF(ISNULL(NombreFiscal), NombreComercial, NombreFiscal) AS Receptor FROM Cliente WHERE Sys_PK = ?;", PKCliente));
        }

        /// <summary>
        /// Lista de clientes para elegir el receptor (doble clic o Aceptar).
        /// </summary>
        private void btnBuscarReceptor_Click(object sender, EventArgs e)
        {
            using (Form frm = new Form())
            {
                DataGridView Clientes = new DataGridView();
                Clientes.Dock = DockStyle.Fill;
                Clientes.ReadOnly = true;
                Clientes.AllowUserToAddRows = false;
                Clientes.MultiSelect = false;
                Clientes.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                Clientes.DataSource = mainObject.getDataTable("SELECT Sys_PK, NombreFiscal, NombreComercial, RFC FROM Cliente ORDER BY NombreFiscal;");
                Clientes.DoubleClick += delegate { frm.DialogResult = DialogResult.OK; };

                Button Aceptar = new Button();
                Aceptar.Text = "Aceptar";
                Aceptar.Dock = DockStyle.Bottom;
                Aceptar.DialogResult = DialogResult.OK;

                frm.Text = "Receptor de la constancia";
                frm.ClientSize = new Size(520, 320);
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.Controls.Add(Clientes);
                frm.Controls.Add(Aceptar);

                if (frm.ShowDialog(this) == DialogResult.OK && Clientes.CurrentRow != null)
                    seleccionarReceptor(Convert.ToInt64(Clientes.CurrentRow.Cells["Sys_PK"].Value));
            }
        }

        private void montoTot_KeyPress(object sender, KeyPressEventArgs e)
        {
            mainObject.soloDecimales(sender, e);
        }

        private void btnGuardar_Click(object sender, EventArgs e)
        {
            if (generarConstancia(false))
                Close();
        }

        private void btnTimbrar_Click(object sender, EventArgs e)
        {
            if (generarConstancia(true))
                Close();
        }
    }
}
