/*
 * Decides whether the retention type chosen in this dialog needs extra complement data and, if so,
 * opens the matching complement dialog for the current record (Sys_PK). The selected key is looked
 * up in ut_crp_tr_Complemento to get a table name and an obligatory flag. The table name picks one
 * dialog class. After the user closes it, a positive PKComplemento marks the record's row in
 * ut_ConstanciaRP as having a complement. Errors are turned into a false result, with the message
 * kept in LastError.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace CFDIRetencionesPagos.UI
{
    public partial class dlgRetenciones : Form
    {
        private bool capturaComplemento(bool ShowMessage = false)
        {
            // Declared dynamic, so ShowDialog, PKComplemento and Dispose are bound at runtime; a
            // dialog without one of these members throws, and the catch below turns that into a
            // false result.
            dynamic dlg = null;

            try
            {
                // Single quotes are doubled so the key stays inside the quoted SQL literal built
                // on the next two lines.
                string cveRetencion = Convert.ToString(lstTipoRetencion.SelectedValue).Replace("'", "''");
                string tablaComplemento = mainObject.getValue("SELECT TablaComplemento FROM ut_crp_tr_Complemento WHERE CveRetencion = '" + cveRetencion + "';");
                // The stored true value is -1, so multiplying by -1 gives 1 for true and 0 for
                // false. For example, -1 becomes 1, which converts to true.
                bool obligatorio = Convert.ToBoolean(mainObject.getValue("SELECT (Obligatorio * -1) AS Obligatorio FROM ut_crp_tr_Complemento WHERE CveRetencion = '" + cveRetencion + "';"));
                bool esExtranjero = extranjero.Checked;

                // Each known table name maps to exactly one complement dialog. Any other name,
                // including a type with no complement row, falls to default, leaves dlg null and
                // ends in a false return.
                switch (tablaComplemento) {
                    case "ut_crpc_PagosExtranjeros":
                        // Only the foreign-payments complement is conditional: it opens only when
                        // the type is obligatory or the foreign checkbox is ticked. Otherwise the
                        // method returns true without showing a dialog.
                        if (obligatorio||esExtranjero) {
                            if (ShowMessage) MessageBox.Show(this, "Es necesario capturar datos adicionales para la constancia seleccionada.", "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            dlg = new Complementos.dlgPagosExtranjeros(mainObject, Sys_PK);
                        }
                        else return true;
                        break;
                    case "ut_crpc_EnajenacionAcciones":
                        if (ShowMessage) MessageBox.Show(this, "Es necesario capturar datos adicionales para la constancia seleccionada.", "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        dlg = new Complementos.dlgEnajenacionAcciones(mainObject, Sys_PK);
                        break;
                    case "ut_crpc_Dividendos":
                        if (ShowMessage) MessageBox.Show(this, "Es necesario capturar datos adicionales para la constancia seleccionada.", "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        dlg = new Complementos.dlgDividendos(mainObject, Sys_PK);
                        break;
                    case "ut_crpc_Intereses":
                        if (ShowMessage) MessageBox.Show(this, "Es necesario capturar datos adicionales para la constancia seleccionada.", "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        dlg = new Complementos.dlgIntereses(mainObject, Sys_PK);
                        break;
                    case "ut_crpc_ArrendFideicom":
                        if (ShowMessage) MessageBox.Show(this, "Es necesario capturar datos adicionales para la constancia seleccionada.", "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        dlg = new Complementos.dlgArrendFideicom(mainObject, Sys_PK);
                        break;
                    case "ut_crpc_Premios":
                        if (ShowMessage) MessageBox.Show(this, "Es necesario capturar datos adicionales para la constancia seleccionada.", "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        dlg = new Complementos.dlgPremios(mainObject, Sys_PK);
                        break;
                    case "ut_crpc_FideicomNoEmp":
                        if (ShowMessage) MessageBox.Show(this, "Es necesario capturar datos adicionales para la constancia seleccionada.", "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        dlg = new Complementos.dlgFideicomNoEmp(mainObject, Sys_PK);
                        break;
                    case "ut_crpc_PlanesRetiro":
                        if (ShowMessage) MessageBox.Show(this, "Es necesario capturar datos adicionales para la constancia seleccionada.", "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        dlg = new Complementos.dlgPlanesRetiro(mainObject, Sys_PK);
                        break;
                    case "ut_crpc_InteresesHipotec":
                        if (ShowMessage) MessageBox.Show(this, "Es necesario capturar datos adicionales para la constancia seleccionada.", "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        dlg = new Complementos.dlgInteresesHipotec(mainObject, Sys_PK);
                        break;
                    case "ut_crpc_OperConDerivados":
                        if (ShowMessage) MessageBox.Show(this, "Es necesario capturar datos adicionales para la constancia seleccionada.", "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        dlg = new Complementos.dlgOperConDerivados(mainObject, Sys_PK);
                        break;
                    case "ut_crpc_SectorFinanciero":
                        if (ShowMessage) MessageBox.Show(this, "Es necesario capturar datos adicionales para la constancia seleccionada.", "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        dlg = new Complementos.dlgSectorFinanciero(mainObject, Sys_PK);
                        break;
                    default:
                        break;
                }
                // A dialog that is closed without saving leaves PKComplemento at zero or below, so
                // the record is not flagged and the method returns false.
                if (dlg != null)
                {
                    dlg.ShowDialog(this);
                    if (dlg.PKComplemento > 0)
                    {
                        // -1 is the stored true value, the same convention the Obligatorio lookup above decodes.
                        mainObject.executeCommand("UPDATE ut_ConstanciaRP SET HasComplemento = -1 WHERE Sys_PK = " + Sys_PK + ";");
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex) {
                // A failure in the lookups, the dialog or the update is reported only through
                // LastError and the false return. No message is shown here.
                LastError = ex.Message;
                return false;
            }
            finally {
                // This runs on every exit path, including the early true return and the return
                // after the update. On those paths dlg is either null or a shown dialog, so a
                // created dialog is always disposed.
                if (dlg != null) {
                    dlg.Dispose();
                }
            }
        }
    }
}
