/*
 * Lists retention and payment certificates in a grid, filtered by the emission month and year
 * picked in two toolbar combo boxes, and runs actions on the selected row. Each action reads the
 * primary key of the selected row through getPKSelected and then hands it to the shared
 * mainObject, which runs queries and performs stamping, cancellation, mail and export. Actions
 * that can change data reopen the grid through loadConstancias with the current month and year, so
 * the list stays in step with the filter. On load, the catalogs are bound first, then the filter
 * defaults to the current month and year, and then the grid is filled.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CFDIRetencionesPagos.UI
{
    public partial class brwCFDIRetYPagos : Form
    {
        /// <summary>
        /// Shared service object given by the caller; every query, command and document operation
        /// in this form goes through it, so it must be set before Load runs.
        /// </summary>
        cMain mainObject;

        /// <summary>
        /// MainForm is optional and only lends its icon; MainObject is kept for all later actions.
        /// </summary>
        public brwCFDIRetYPagos(cMain MainObject, Form MainForm = null)
        {
            InitializeComponent();

            if(MainForm != null)
                this.Icon = MainForm.Icon;

            this.mainObject = MainObject;
        }

        private void nuevaConstancia_Click(object sender, EventArgs e)
        {
            try
            {
                // A key of 0 opens the dialog for a new certificate; modificarConstancia passes an
                // existing key instead.
                dlgRetenciones f = new dlgRetenciones(this.mainObject, this, 0);
                f.ShowDialog(this);
                f.Dispose();

                // The reload runs after the modal dialog closes, so a certificate saved there
                // appears right away if it falls within the selected month and year.
                this.loadConstancias(Convert.ToInt32(this.lstMes.ComboBox.SelectedValue), Convert.ToInt32(this.lstAnio.ComboBox.SelectedValue));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Month and Year of 0 mean no filter on that part of the emission date. For example, Month
        /// = 3 and Year = 0 turns the {0} placeholder into " AND
        /// MONTH(ut_ConstanciaRP.FechaEmision) = 3" and leaves the year open.
        /// </summary>
        private void loadConstancias(int Month = 0, int Year = 0)
        {
            try
            {
                // The LEFT JOIN keeps certificates without a stamp record, whose Cancelado and
                // FechaCancelacion come back null; the INNER JOINs drop any certificate lacking a
                // matching block or client. Receptor falls back to NombreFiscal when
                // NombreComercial is null. Only rows with Sys_Deleted = 0 are read, which hides
                // those marked by eliminarConstancia.
                String sSQL = @"SELECT ut_ConstanciaRP.Sys_PK, (BlockDocumentos.Serie) AS Serie, ut_ConstanciaRP.Folio, IIF(ISNULL(Cliente.NombreComercial), Cliente.NombreFiscal, Cliente.NombreComercial) AS Receptor, (Cliente.RFC) AS ReceptorRFC, (Cliente.CURP) AS ReceptorCURP, ut_ConstanciaRP.FechaEmision, ut_ConstanciaRP.NumCert, ut_ConstanciaRP.CveRetencion, ut_ConstanciaRP.DescRetencion, ut_ConstanciaRP.MesIni, ut_ConstanciaRP.MesFin, ut_ConstanciaRP.Ejercicio, ut_ConstanciaRP.montoTotOperacion, ut_ConstanciaRP.montoTotGravado, ut_ConstanciaRP.montoTotExent, ut_ConstanciaRP.montoTotRet, ut_ConstanciaRP.HasTFD, ut_ConstanciaRP.HasCFD, ut_ConstanciaRP.CFDPath, TFD.Cancelado, TFD.FechaCancelacion FROM (((ut_ConstanciaRP LEFT JOIN ut_crpc_TimbreFiscalDigital AS TFD ON ut_ConstanciaRP.Sys_PK = TFD.FK_Constancia_Complemento) INNER JOIN BlockDocumentos ON ut_ConstanciaRP.Block = BlockDocumentos.Sys_PK) INNER JOIN Cliente ON ut_ConstanciaRP.Receptor = Cliente.Sys_PK) WHERE ut_ConstanciaRP.Sys_Deleted = 0 {0};";

                String sFilter = "";

                if (Month > 0) sFilter += " AND MONTH(ut_ConstanciaRP.FechaEmision) = " + Month;
                if (Year > 0) sFilter += " AND YEAR(ut_ConstanciaRP.FechaEmision) = " + Year;

                sSQL = String.Format(sSQL, sFilter);

                DataTable dt = mainObject.getDataTable(sSQL);

                // The count is taken before the loop because each RemoveAt(0) shrinks Rows; the
                // grid ends up empty either way.
                int RowCount = this.dgvRetyPagos.Rows.Count;

                for(int i=0; i<RowCount; i++)
                {
                    this.dgvRetyPagos.Rows.RemoveAt(0);
                }
                

                // Cells are filled one by one instead of binding the DataTable, which lets the
                // month columns show names from getMonth instead of numbers.
                foreach(DataRow r in dt.Rows)
                {
                    int nrow = this.dgvRetyPagos.Rows.Add();

                    this.dgvRetyPagos.Rows[nrow].Cells["Sys_PK"].Value = r["Sys_PK"];
                    this.dgvRetyPagos.Rows[nrow].Cells["Serie"].Value = r["Serie"];
                    this.dgvRetyPagos.Rows[nrow].Cells["Folio"].Value = r["Folio"];
                    this.dgvRetyPagos.Rows[nrow].Cells["Receptor"].Value = r["Receptor"];
                    this.dgvRetyPagos.Rows[nrow].Cells["ReceptorRFC"].Value = r["ReceptorRFC"];
                    this.dgvRetyPagos.Rows[nrow].Cells["ReceptorCURP"].Value = r["ReceptorCURP"];
                    this.dgvRetyPagos.Rows[nrow].Cells["FechaEmision"].Value = r["FechaEmision"];
                    this.dgvRetyPagos.Rows[nrow].Cells["NumCert"].Value = r["NumCert"];

                    ((DataGridViewComboBoxCell)this.dgvRetyPagos.Rows[nrow].Cells["CveRetencion"]).Value = r["CveRetencion"];

                    this.dgvRetyPagos.Rows[nrow].Cells["DescRetencion"].Value = r["DescRetencion"];
                    this.dgvRetyPagos.Rows[nrow].Cells["MesIni"].Value = this.getMonth(r["MesIni"]);
                    this.dgvRetyPagos.Rows[nrow].Cells["MesFin"].Value = this.getMonth(r["MesFin"]);
                    this.dgvRetyPagos.Rows[nrow].Cells["Ejercicio"].Value = r["Ejercicio"];
                    this.dgvRetyPagos.Rows[nrow].Cells["montoTotOperacion"].Value = r["montoTotOperacion"];
                    this.dgvRetyPagos.Rows[nrow].Cells["montoTotGravado"].Value = r["montoTotGravado"];
                    this.dgvRetyPagos.Rows[nrow].Cells["montoTotExent"].Value = r["montoTotExent"];
                    this.dgvRetyPagos.Rows[nrow].Cells["montoTotRet"].Value = r["montoTotRet"];
                    this.dgvRetyPagos.Rows[nrow].Cells["HasTFD"].Value = r["HasTFD"];
                    this.dgvRetyPagos.Rows[nrow].Cells["HasCFD"].Value = r["HasCFD"];
                    this.dgvRetyPagos.Rows[nrow].Cells["CFDPath"].Value = r["CFDPath"];
                    // Cancelado and FechaCancelacion are set through the column index rather than
                    // by name.
                    this.dgvRetyPagos.Rows[nrow].Cells[this.Cancelado.Index].Value = r["Cancelado"];
                    this.dgvRetyPagos.Rows[nrow].Cells[this.FechaCancelacion.Index].Value = r["FechaCancelacion"];
                }


            }
            catch (Exception ex)
            {
                // Any failure in the query or the filling is reported here, and the grid keeps
                // whatever rows were already added.
                MessageBox.Show(this, "Error: " + ex.Message, "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Turns a month number into its Spanish name, for example 9 gives "Septiembre"; a null or
        /// DBNull value gives "Invalid Value".
        /// </summary>
        private string getMonth(object Month)
        {
            if (Month == null || Month == DBNull.Value)
                return "Invalid Value";

            switch (Convert.ToInt32(Month))
            {
                case 1:
                    return "Enero";
                case 2:
                    return "Febrero";
                case 3:
                    return "Marzo";
                case 4:
                    return "Abril";
                case 5:
                    return "Mayo";
                case 6:
                    return "Junio";
                case 7:
                    return "Julio";
                case 8:
                    return "Agosto";
                case 9:
                    return "Septiembre";
                case 10:
                    return "Octubre";
                case 11:
                    return "Noviembre";
                case 12:
                    return "Diciembre";
            }

            return "Enero";
        }

        /// <summary>
        /// Binds both filter boxes to their catalogs, so SelectedValue yields the month key and the
        /// year, and then selects the current month and year.
        /// </summary>
        private void loadData()
        {
            try
            {
                this.lstMes.ComboBox.DisplayMember = "Mes";
                this.lstMes.ComboBox.ValueMember = "Clave";
                this.lstMes.ComboBox.DataSource = CFDIRetencionesPagos.BL.Catalogos.Meses();

                this.lstAnio.ComboBox.DisplayMember = "Anio";
                this.lstAnio.ComboBox.ValueMember = "Anio";
                this.lstAnio.ComboBox.DataSource = CFDIRetencionesPagos.BL.Catalogos.Anios();

                // Changing these selections can raise SelectedIndexChanged, which the designer
                // routes to lstAnio_DropDownClosed and a grid reload.
                this.lstMes.ComboBox.SelectedValue = DateTime.Now.Month;
                this.lstAnio.ComboBox.SelectedValue = DateTime.Now.Year;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Error: " + ex.Message, "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The retention catalog is bound before any rows are added, so the CveRetencion combo
        /// cells can show text for the codes set in loadConstancias.
        /// </summary>
        private void brwCFDIRetYPagos_Load(object sender, EventArgs e)
        {
            try
            {
                this.CveRetencion.ValueMember = "Clave";
                this.CveRetencion.DisplayMember = "Retenciones";
                this.CveRetencion.DataSource = CFDIRetencionesPagos.BL.Catalogos.Retenciones();

                this.loadData();
                // The explicit load uses the month and year just chosen in loadData.
                this.loadConstancias(Convert.ToInt32(this.lstMes.ComboBox.SelectedValue), Convert.ToInt32(this.lstAnio.ComboBox.SelectedValue));
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Error: " + ex.Message, "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void modificarConstancia_Click(object sender, EventArgs e)
        {
            // getPKSelected returns 0 after telling the user when no row is selected, so the check
            // below is the only guard needed.
            int nPK = this.getPKSelected();

            if(nPK > 0)
            {
                dlgRetenciones f = new dlgRetenciones(this.mainObject, this, nPK);
                f.ShowDialog(this);
                f.Dispose();

                this.loadConstancias(Convert.ToInt32(this.lstMes.ComboBox.SelectedValue), Convert.ToInt32(this.lstAnio.ComboBox.SelectedValue));
            }
        }

        private void eliminarConstancia_Click(object sender, EventArgs e)
        {
            int nPK = this.getPKSelected();

            if(nPK > 0)
            {
                // Builds a "Serie - Folio" label for the confirmation message from the first
                // selected row.
                String Doc = this.dgvRetyPagos.SelectedRows[0].Cells[this.Serie.Index].Value.ToString() + " - " + this.dgvRetyPagos.SelectedRows[0].Cells[this.Folio.Index].Value.ToString();

                if(MessageBox.Show(this, "¿Desea eliminar la constancia \"" + Doc + "\"? Este proceso no podrá ser revertido.", "FactuDesk", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    // The row is only marked deleted, by setting Sys_Deleted to -1 and stamping
                    // Sys_TimeStamp, with the date written between # signs as a date literal in
                    // the query text. Since loadConstancias reads only Sys_Deleted = 0, the next
                    // reload drops it from the grid.
                    this.mainObject.executeCommand("UPDATE ut_ConstanciaRP SET Sys_TimeStamp = #" + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "#, Sys_Deleted = -1 WHERE Sys_PK = " + nPK + ";");

                    this.loadConstancias(Convert.ToInt32(this.lstMes.ComboBox.SelectedValue), Convert.ToInt32(this.lstAnio.ComboBox.SelectedValue));
                }
            }
        }

        private void enviarCorreo_Click(object sender, EventArgs e)
        {
            int nPK = this.getPKSelected();

            if(nPK > 0)
            {
                // mainObject reports success as a bool and leaves the reason for a failure in
                // LastError.
                if (!this.mainObject.enviarCorreo(nPK))
                    MessageBox.Show(this, "Error: " + this.mainObject.LastError, "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                    MessageBox.Show(this, "Correo enviado de manera correcta.", "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void exportarConstancia_Click(object sender, EventArgs e)
        {
            int nPK = this.getPKSelected();

            if(nPK > 0)
            {
                // Same bool and LastError pattern as the mail action, for writing out the XML and
                // the printed PDF.
                if(!this.mainObject.exportarConstancia(nPK))
                    MessageBox.Show(this, "Error: " + this.mainObject.LastError, "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                    MessageBox.Show(this, "Archivos exportados de manera correcta.", "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void generarCFDIdeConstancia_Click(object sender, EventArgs e)
        {
            int nPK = this.getPKSelected();

            if (nPK > 0)
            {
                // getHasCFD reads the HasCFD flag of the selected row as last loaded into the
                // grid, not from the database.
                if (this.getHasCFD())
                {
                    MessageBox.Show(this, "Imposible continuar la constancia ya cuenta con un CFD Generado.", "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
        }

        /// <summary>
        /// Reads the HasCFD check box of the first selected row; with no selection it returns
        /// false.
        /// </summary>
        private bool getHasCFD()
        {
            if (this.dgvRetyPagos.SelectedRows.Count > 0)
                return Convert.ToBoolean(this.dgvRetyPagos[this.HasCFD.Index, this.dgvRetyPagos.SelectedRows[0].Index].Value);

            return false;
        }

        private void timbrarConstancia_Click(object sender, EventArgs e)
        {
            int nPK = this.getPKSelected();

            if (nPK > 0)
            {
                // The grid's HasTFD flag blocks stamping a second time.
                if (this.getHasTFD())
                {
                    MessageBox.Show(this, "Imposible continuar la constancia ya se encuentra timbrada.", "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    // The wait dialog is shown modelessly so the call below can run on this
                    // thread; it is disposed as soon as timbrarRetenciones returns, on success or
                    // failure.
                    dlgWait frm = new dlgWait();
                    frm.msg.Text = "Timbrando la constancia seleccionada.\r\n\nEspere un momento por favor.";
                    frm.Show(this);
                    bool isOK = this.mainObject.timbrarRetenciones(nPK);

                    frm.Dispose();

                    if (!isOK)
                        MessageBox.Show(this, "Error: " + this.mainObject.LastError, "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else
                    {
                        MessageBox.Show(this, "La constancia fue timbrada de manera correcta.", "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // The grid reloads with the selected month and year, as the other actions do.
                        this.loadConstancias(Convert.ToInt32(this.lstMes.ComboBox.SelectedValue), Convert.ToInt32(this.lstAnio.ComboBox.SelectedValue));
                    }
                }
            }
        }

        /// <summary>
        /// Reads the HasTFD check box of the first selected row; with no selection it returns
        /// false.
        /// </summary>
        private bool getHasTFD()
        {
            if (this.dgvRetyPagos.SelectedRows.Count > 0)
                return Convert.ToBoolean(this.dgvRetyPagos[this.HasTFD.Index, this.dgvRetyPagos.SelectedRows[0].Index].Value);

            return false;
        }

        private void cancelarConstancia_Click(object sender, EventArgs e)
        {
            int nPK = this.getPKSelected();

            if (nPK > 0)
            {
                // Cancellation is done entirely by mainObject, and its outcome is shown from the
                // bool result and LastError.
                if (!this.mainObject.cancelarRetenciones(nPK))
                    MessageBox.Show(this, "Error al cancelar constancia: " + this.mainObject.LastError, "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                    MessageBox.Show(this, "La constancia ha sido cancelada correctamente.", "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Besides the year box's DropDownClosed, the designer also routes SelectedIndexChanged of
        /// both combo boxes here. The year must be set for any reload; a missing month gives 0,
        /// which drops the month filter.
        /// </summary>
        private void lstAnio_DropDownClosed(object sender, EventArgs e)
        {
            if (this.lstAnio.ComboBox.SelectedValue != null)
            {
                int nMes = 0;
                int nAnio = Convert.ToInt32(this.lstAnio.ComboBox.SelectedValue);

                if (this.lstMes.ComboBox.SelectedValue != null)
                    nMes = Convert.ToInt32(this.lstMes.ComboBox.SelectedValue);

                this.loadConstancias(nMes, nAnio);
            }
        }

        /// <summary>
        /// Mirror of the year handler: a month is required, and a missing year becomes 0, meaning
        /// any year.
        /// </summary>
        private void lstMes_DropDownClosed(object sender, EventArgs e)
        {
            if (this.lstMes.ComboBox.SelectedValue != null)
            {
                int nMes = Convert.ToInt32(this.lstMes.ComboBox.SelectedValue);
                int nAnio = 0;

                if (this.lstAnio.ComboBox.SelectedValue != null)
                    nAnio = Convert.ToInt32(this.lstAnio.ComboBox.SelectedValue);

                this.loadConstancias(nMes, nAnio);
            }
        }

        /// <summary>
        /// Unlike the drop-down handlers, this reloads even when neither box has a value, in which
        /// case both filters are 0 and all undeleted certificates are listed.
        /// </summary>
        private void actualizarGrid_Click(object sender, EventArgs e)
        {
            int nMes = 0;
            int nAnio = 0;

            if (this.lstAnio.ComboBox.SelectedValue != null)
                nAnio = Convert.ToInt32(this.lstAnio.ComboBox.SelectedValue);

            if (this.lstMes.ComboBox.SelectedValue != null)
                nMes = Convert.ToInt32(this.lstMes.ComboBox.SelectedValue);

            this.loadConstancias(nMes, nAnio);
        }

        /// <summary>
        /// Reads Sys_PK from the hidden column of the first selected row. The grid uses full-row
        /// selection with MultiSelect off, so there is at most one selected row.
        /// </summary>
        private int getPKSelected()
        {
            if (this.dgvRetyPagos.SelectedRows.Count <= 0)
            {
                MessageBox.Show(this, "Debe seleccionar un elemento de la lista.", "FactuDesk - CFDI de retenciones y pagos.", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return 0;
            }
            else
            {
                return Convert.ToInt32(this.dgvRetyPagos.SelectedRows[0].Cells["Sys_PK"].Value);
            }
        }

        private void dgvRetyPagos_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only clicks on the "Abrir CFD" button column are handled; the header row arrives
            // with RowIndex -1 and is ignored.
            if(e.ColumnIndex == this.openCFD.Index)
            {
                if (e.RowIndex < 0)
                    return;

                if (Convert.ToBoolean(this.dgvRetyPagos[this.HasCFD.Index, e.RowIndex].Value))
                {
                    // A null key becomes 0, and a row with key 0 is skipped.
                    int nPK = this.dgvRetyPagos.Rows[e.RowIndex].Cells[this.Sys_PK.Name].Value == null ? 0 : Convert.ToInt32(this.dgvRetyPagos.Rows[e.RowIndex].Cells[this.Sys_PK.Name].Value);

                    if (nPK != 0)
                    {
                        String sXML = this.dgvRetyPagos[this.CFDPath.Index, e.RowIndex].Value.ToString();
                        // The PDF is expected next to the XML with the same name, so "a.xml" maps
                        // to "a.pdf".
                        String sPDF = System.IO.Path.ChangeExtension(sXML, "pdf");

                        if(!System.IO.File.Exists(sPDF))
                        {
                            // When the PDF is missing, mainObject is asked to build it from the
                            // XML; if that works nothing else happens in this click, and a later
                            // click finds the file and opens it.
                            if (!this.mainObject.generarRepresentacionImpresa(sXML))
                                MessageBox.Show(this, "Imposible continuar: El archivo \"" + sXML + "\" no existe.");
                        }
                        else
                            System.Diagnostics.Process.Start(sPDF);
                    }
                }
                else
                    MessageBox.Show(this, "No se ha generado un CFD para esre registro.", "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// A double click on the grid acts like the edit button, including its need for a selected
        /// row.
        /// </summary>
        private void dgvRetyPagos_DoubleClick(object sender, EventArgs e)
        {
            this.modificarConstancia_Click(sender, e);
        }

        private void restaurarConstancia_Click(object sender, EventArgs e)
        {
            
        }

        private void brwCFDIRetYPagos_Resize(object sender, EventArgs e)
        {
            
        }

    }
}
