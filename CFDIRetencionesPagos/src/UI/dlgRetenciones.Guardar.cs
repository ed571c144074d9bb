/*
 * Saves the retention certificate shown in the dialog. The header goes to ut_ConstanciaRP and its
 * grid lines go to ut_DConstanciaRP, all inside one transaction on the shared mainObject
 * connection. For an existing key it builds an UPDATE that sets only the columns whose form value
 * differs from what mainObject.getValue returns, then deletes the old detail rows and inserts the
 * grid rows again. For a new key it inserts the header, finds the new key by its GUID, inserts the
 * details and writes the folio into the selected series row of BlockDocumentos. One command object
 * is reused for the statements, with its parameters cleared between them.
 */
#region Referencias
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Collections.Generic;
#endregion
namespace CFDIRetencionesPagos.UI
{
    public partial class dlgRetenciones : Form
    {
        #region Procesos
        /// <summary>
        /// Returns true once every statement has succeeded and the transaction has committed.
        /// Returns false when Validar rejects the form, which happens before any transaction is
        /// opened, or when an exception caused a rollback.
        /// </summary>
        private bool guardarDatos()
        {
            if (!this.Validar()) return false;
            // mainObject.Trans is shared state; it must be null or finished before this point, and
            // the finally block disposes and clears it.
            mainObject.Trans = mainObject.Conexion.BeginTransaction();
            System.Data.OleDb.OleDbCommand cmdInsert = mainObject.Conexion.CreateCommand();
            cmdInsert.CommandType = CommandType.Text;
            cmdInsert.CommandTimeout = 360;
            cmdInsert.Transaction = mainObject.Trans;
            // _actualizaBlock stays true only on the insert path, so it also means "new record":
            // it drives both the BlockDocumentos update and the reset of Sys_PK on failure.
            bool _actualizaBlock = true;
            try
            {
                if (Sys_PK > 0)
                {
                    _actualizaBlock = false;
                    bool _actualizarFecha = false;
                    // Maps each changed column to its placeholder. The SET clause must list the
                    // placeholders in the same order as the AddWithValue calls below, because
                    // OleDb binds parameters by position, not by name.
                    Dictionary<string, string> _campos = new Dictionary<string, string>();
                    // Comparisons are done as text: a PKReceptor of 15 against a returned 15 gives
                    // "15" == "15", so the column is left out of the UPDATE.
                    if (PKReceptor.ToString() !=
                        mainObject.getValue("ut_ConstanciaRP", Sys_PK, "Receptor").ToString()) { _campos.Add("Receptor", "@Receptor"); cmdInsert.Parameters.AddWithValue("Receptor", PKReceptor); }
                    // bool.ToString gives "True" or "False", so this column only counts as
                    // unchanged when the returned value's ToString yields the same text.
                    if (extranjero.Checked.ToString() !=
                        mainObject.getValue("ut_ConstanciaRP", Sys_PK, "ReceptorExtrajnero").ToString()) { _campos.Add("ReceptorExtrajnero", "@ReceptorExtrajnero"); cmdInsert.Parameters.AddWithValue("ReceptorExtrajnero", extranjero.Checked); }
                    if (lstTipoRetencion.SelectedValue.ToString() !=
                        mainObject.getValue("ut_ConstanciaRP", Sys_PK, "CveRetencion").ToString()) { _campos.Add("CveRetencion", "@CveRetencion"); cmdInsert.Parameters.AddWithValue("CveRetencion", lstTipoRetencion.SelectedValue.ToString()); }
                    if (txtOtroTipo.Text.Trim() !=
                        mainObject.getValue("ut_ConstanciaRP", Sys_PK, "DescRetencion").ToString()) { _campos.Add("DescRetencion", "@DescRetencion"); cmdInsert.Parameters.AddWithValue("DescRetencion", txtOtroTipo.Text.Trim()); }
                    // Amounts are compared as trimmed text, so "100.00" in the box against a
                    // returned value whose ToString is "100" counts as changed and the column is
                    // rewritten.
                    if (montoTotOperacion.Text.Trim() !=
                        mainObject.getValue("ut_ConstanciaRP", Sys_PK, "montoTotOperacion").ToString()) { _campos.Add("montoTotOperacion", "@montoTotOperacion"); cmdInsert.Parameters.AddWithValue("montoTotOperacion", montoTotOperacion.Text.Trim()); }
                    if (montoTotGrav.Text.Trim() !=
                        mainObject.getValue("ut_ConstanciaRP", Sys_PK, "montoTotGravado").ToString()) { _campos.Add("montoTotGravado", "@montoTotGravado"); cmdInsert.Parameters.AddWithValue("montoTotGravado", montoTotGrav.Text.Trim()); }
                    if (montoTotExent.Text.Trim() !=
                        mainObject.getValue("ut_ConstanciaRP", Sys_PK, "montoTotExent").ToString()) { _campos.Add("montoTotExent", "@montoTotExent"); cmdInsert.Parameters.AddWithValue("montoTotExent", montoTotExent.Text.Trim()); }
                    if (montoTotRet.Text.Trim() !=
                        mainObject.getValue("ut_ConstanciaRP", Sys_PK, "montoTotRet").ToString()) { _campos.Add("montoTotRet", "@montoTotRet"); cmdInsert.Parameters.AddWithValue("montoTotRet", montoTotRet.Text); }
                    if (periodoMesInicial.SelectedValue.ToString() !=
                        mainObject.getValue("ut_ConstanciaRP", Sys_PK, "MesIni").ToString()) { _campos.Add("MesIni", "@MesIni"); cmdInsert.Parameters.AddWithValue("MesIni", periodoMesInicial.SelectedValue.ToString()); }
                    if (periodoMesFinal.SelectedValue.ToString() !=
                        mainObject.getValue("ut_ConstanciaRP", Sys_PK, "MesFin").ToString()) { _campos.Add("MesFin", "@MesFin"); cmdInsert.Parameters.AddWithValue("MesFin", periodoMesFinal.SelectedValue.ToString()); }
                    if (periodoEjercicioFiscal.SelectedValue.ToString() !=
                        mainObject.getValue("ut_ConstanciaRP", Sys_PK, "Ejercicio").ToString()) { _campos.Add("Ejercicio", "@Ejercicio"); cmdInsert.Parameters.AddWithValue("Ejercicio", periodoEjercicioFiscal.SelectedValue.ToString()); }
                    // The emission date is compared at day precision, so a difference in time of
                    // day alone does not trigger a rewrite; when it does change it is written as a
                    // literal, not a parameter.
                    if (Convert.ToDateTime(mainObject.getValue("ut_ConstanciaRP", Sys_PK, "FechaEmision"))
                            .ToString("yyyy/MM/dd") != fechaEmision.Value.ToString("yyyy/MM/dd")) _actualizarFecha = true;
                    // Sys_TimeStamp is always set, so an UPDATE runs even when no field changed;
                    // {0} marks where the changed assignments are spliced in.
                    string _cmdText = "";
                    if (_actualizarFecha)
                        _cmdText = "UPDATE ut_ConstanciaRP SET Sys_TimeStamp=#" + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") +
                                   "#, FechaEmision=#" + fechaEmision.Value.ToString("yyyy/MM/dd") + "# {0} WHERE Sys_PK = " + Sys_PK+";";
                    else
                        _cmdText = "UPDATE ut_ConstanciaRP SET Sys_TimeStamp=#" + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") +
                                   "# {0} WHERE Sys_PK = " + Sys_PK + ";";
                    // Example: changed Receptor and MesIni give "Receptor=@Receptor,
                    // MesIni=@MesIni, ". Trimming the last two characters and prefixing ", "
                    // appends them after the fixed assignments. With no changes _formula stays
                    // empty and {0} vanishes.
                    string _formula = "";
                    foreach (KeyValuePair<string, string> campo in _campos)
                    {
                        _formula += campo.Key + "=" + campo.Value + ", ";
                    }
                    if (_formula.Length > 0) _formula = ", " + _formula.Substring(0, _formula.Length - 2);
                    _cmdText = string.Format(_cmdText, _formula);
                    cmdInsert.CommandText = _cmdText;
                }
                else
                {
                    // DateTime.Now.Date is midnight, so creation, timestamp and export columns all
                    // get today at 00:00:00, wrapped in # as a date literal.
                    string fechaCreacion = "#" + DateTime.Now.Date.ToString("yyyy/MM/dd HH:mm:ss") + "#";
                    string fechaEmisionConstancia = "#" + fechaEmision.Value.ToString("yyyy/MM/dd") + "#";
                    cmdInsert.CommandText = "INSERT INTO ut_ConstanciaRP (Sys_TimeStamp, Sys_GUID, Sys_DTCreated, Sys_DTExported, Block, Folio, FechaEmision, Receptor, ReceptorExtrajnero, CveRetencion, DescRetencion, montoTotOperacion, montoTotGravado, montoTotExent, montoTotRet, MesIni, MesFin, Ejercicio) VALUES (" +
                                             fechaCreacion +
                                             ", @Sys_GUID, " + fechaCreacion + ", " + fechaCreacion +
                                             ", @Block, @Folio, " + fechaEmisionConstancia + ", @Receptor, @ReceptorExtrajnero, @CveRetencion, @DescRetencion, @montoTotOperacion, @montoTotGravado, @montoTotExent, @montoTotRet, @MesIni, @MesFin, @Ejercicio);";
                    // Parameters are added in the exact order of the placeholders in VALUES, since
                    // binding is positional.
                    cmdInsert.Parameters.AddWithValue("Sys_GUID", GUIDConstancia);
                    cmdInsert.Parameters.AddWithValue("Block", lstSeries.SelectedValue);
                    cmdInsert.Parameters.AddWithValue("Folio", folioInterno.Text);
                    cmdInsert.Parameters.AddWithValue("Receptor", PKReceptor);
                    cmdInsert.Parameters.AddWithValue("ReceptorExtrajnero", extranjero.Checked);
                    cmdInsert.Parameters.AddWithValue("CveRetencion", lstTipoRetencion.SelectedValue);
                    cmdInsert.Parameters.AddWithValue("DescRetencion", txtOtroTipo.Text);
                    cmdInsert.Parameters.AddWithValue("montoTotOperacion", montoTotOperacion.Text);
                    cmdInsert.Parameters.AddWithValue("montoTotGravado", montoTotGrav.Text);
                    cmdInsert.Parameters.AddWithValue("montoTotExent", montoTotExent.Text);
                    cmdInsert.Parameters.AddWithValue("montoTotRet", montoTotRet.Text);
                    cmdInsert.Parameters.AddWithValue("MesIni", periodoMesInicial.SelectedValue);
                    cmdInsert.Parameters.AddWithValue("MesFin", periodoMesFinal.SelectedValue);
                    cmdInsert.Parameters.AddWithValue("Ejercicio", periodoEjercicioFiscal.SelectedValue);
                }
                // Any count other than exactly one affected row is treated as failure; an UPDATE
                // whose Sys_PK matches no row therefore throws and rolls back.
                if (cmdInsert.ExecuteNonQuery() != 1) throw new Exception("Error al almacenar los datos de la constancia.");
                // A new record's key is recovered by looking up its GUID, so GUIDConstancia must
                // be set and unique before saving. An existing record loses its old details so the
                // grid becomes the complete list.
                if (Sys_PK == 0)Sys_PK = Convert.ToInt64(mainObject.getValue("SELECT Sys_PK FROM ut_ConstanciaRP WHERE Sys_GUID = '" + GUIDConstancia + "';"));
                else
                    mainObject.executeCommand("DELETE FROM ut_DConstanciaRP WHERE Fk_ConstanciaRP_Detalle = " + Sys_PK + ";");
                // Each grid row except the blank entry row becomes one detail record.
                foreach (DataGridViewRow row in detalleRetenciones.Rows)
                {
                    if (!row.IsNewRow) {
                        string fechaCreacion = "#" + DateTime.Now.Date.ToString("yyyy/MM/dd HH:mm:ss") + "#";
                        // Clearing drops the previous statement's parameters; left in place, they
                        // would bind by position to the new placeholders.
                        cmdInsert.Parameters.Clear();
                        cmdInsert.CommandText = "INSERT INTO ut_DConstanciaRP (Sys_TimeStamp, Sys_GUID, Sys_DTCreated, Sys_DTExported, BaseRet, Impuesto, montoRet, TipoPagoRet, FK_ConstanciaRP_Detalle) VALUES (" +
                                                fechaCreacion +
                                                ", @Sys_GUID, " + fechaCreacion + ", " + fechaCreacion +
                                                ", @BaseRet, @Impuesto, @montoRet, @TipoPagoRet, @FK_ConstanciaRP_Detalle);";
                        // Each detail gets its own GUID: 32 uppercase hex digits with the hyphens
                        // removed.
                        cmdInsert.Parameters.Add(mainObject.createParameter("Sys_GUID",
                            Guid.NewGuid().ToString().ToUpper().Replace("-", ""), OleDbType.VarChar, cmdInsert));
                        // Empty BaseRet and Impuesto cells are stored as database nulls rather
                        // than passing a null reference.
                        cmdInsert.Parameters.Add(mainObject.createParameter("BaseRet", row.Cells["BaseRet"].Value == null ? DBNull.Value : row.Cells["BaseRet"].Value,
                            OleDbType.Currency, cmdInsert));
                        cmdInsert.Parameters.Add(mainObject.createParameter("Impuesto", row.Cells["Impuesto"].Value == null ? DBNull.Value : row.Cells["Impuesto"].Value,
                            OleDbType.VarChar, cmdInsert));
                        cmdInsert.Parameters.Add(mainObject.createParameter("montoRet", row.Cells["montoRet"].Value,
                            OleDbType.Currency, cmdInsert));
                        cmdInsert.Parameters.Add(mainObject.createParameter("TipoPagoRet", row.Cells["TipoPagoRet"].Value,
                            OleDbType.VarChar, cmdInsert));
                        // Sys_PK here is the key resolved above, whether just looked up for a new
                        // record or the existing one.
                        cmdInsert.Parameters.Add(mainObject.createParameter("FK_ConstanciaRP_Detalle", Sys_PK,
                            OleDbType.BigInt, cmdInsert));
                        if (cmdInsert.ExecuteNonQuery() != 1)
                            throw new Exception("Error al almacenar los detalles de la constancia");
                    }
                }
                // Only a newly inserted certificate writes its folio to the series, so editing an
                // existing one does not move the series counter.
                if (_actualizaBlock)
                {
                    cmdInsert.Parameters.Clear();
                    cmdInsert.CommandText = "UPDATE BlockDocumentos SET FUltimo = @FUltimo WHERE Sys_PK = @Sys_PK;";
                    // FUltimo takes the folio text of this certificate; the target row is the
                    // series selected in lstSeries, and it must match exactly one row.
                    cmdInsert.Parameters.AddWithValue("FUltimo", folioInterno.Text);
                    cmdInsert.Parameters.AddWithValue("Sys_PK", lstSeries.SelectedValue);
                    if (cmdInsert.ExecuteNonQuery() != 1)
                        throw new Exception("Error al actualizar el Block de documentos.");
                }
                mainObject.Trans.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rollback undoes the header, the detail lines and the series update together. The
                // message is kept in LastError for the caller. A failed first save forgets the
                // rolled-back key, so the next save inserts again.
                mainObject.Trans.Rollback();
                if (_actualizaBlock) Sys_PK = 0;
                LastError = ex.Message;
                return false;
            }
            finally
            {
                // The transaction is cleared on every path, so the next save can begin a new one
                // on the shared connection.
                cmdInsert.Dispose();
                mainObject.Trans.Dispose();
                cmdInsert = null;
                mainObject.Trans = null;
            }
        }
        #endregion
    }
}
