/*
 * Edits the foreign-payment complement stored in ut_crpc_PagosExtranjeros for one certificate key,
 * through a fixed dialog. The constructor binds the catalog combos in LoadInfo, then cargarDatos
 * reads the first matching row into Complemento and copies it into the controls. On Aceptar,
 * Validar checks the text boxes and guardarDatos either inserts a new row when PKComplemento is 0
 * or updates only the changed columns, all inside a transaction kept in ObjMain.Trans. ObjMain
 * supplies the connection, queries, parameters and single-value lookups, and the Aceptar button
 * closes the dialog only after a successful save.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using System.Data.OleDb;
namespace CFDIRetencionesPagos.UI.Complementos{
/// <summary>
/// Complemento mirrors the loaded row for display only. guardarDatos reads every value from the
/// controls, so changes made to Complemento after loading are not saved.
/// </summary>
public class dlgPagosExtranjeros: System.Windows.Forms.Form{private System.Windows.Forms.CheckBox EsBenefEfectDelCobro;
private System.Windows.Forms.GroupBox groupBox1;
private System.Windows.Forms.Label label2;
private System.Windows.Forms.TextBox DescripcionConcepto;
private System.Windows.Forms.Label label1;
private System.Windows.Forms.ComboBox ConceptoPago;
private System.Windows.Forms.ComboBox PaisDeResidParaEfecFisc;
private System.Windows.Forms.Label label3;
private System.Windows.Forms.GroupBox groupBox2;
private System.Windows.Forms.TextBox NomDenRazSocB;
private System.Windows.Forms.TextBox CURP;
private System.Windows.Forms.TextBox RFC;
private System.Windows.Forms.Label label5;
private System.Windows.Forms.TextBox DescripcionConceptoR;
private System.Windows.Forms.Label label4;
private System.Windows.Forms.ComboBox ConceptoPagoR;
private System.Windows.Forms.Button btnAceptar;
private System.Windows.Forms.Label label7;
private System.Windows.Forms.Label label6;
/// <summary>
/// PKComplemento is 0 until a row exists. A value above 0 means saving will update that row.
/// </summary>
private System.Windows.Forms.Label label8;private long _PKComplemento;
public long PKComplemento{get{
return _PKComplemento;
}private set{
_PKComplemento = value;
}
}
/// <summary>
/// Certificate key given to the constructor and joined unquoted into the SELECT and INSERT text.
/// With 0, cargarDatos skips the lookup, while an INSERT still writes 0 into
/// FK_Constancia_Complemento.
/// </summary>
private long _PKConstancia;
public long PKConstancia{get{
return _PKConstancia;
}private set{
_PKConstancia = value;
}
}
/// <summary>
/// Set from the first row found, or to an empty instance when PKConstancia is 0. When PKConstancia
/// is above 0 but no row matches, it stays null and the controls keep their default values.
/// </summary>
private CFDIRetencionesPagos.BL.Complementos.Pagosaextranjeros _Complemento;
public CFDIRetencionesPagos.BL.Complementos.Pagosaextranjeros Complemento{get{
return _Complemento;
}private set{
_Complemento = value;
}
}
/// <summary>
/// Shared main object. guardarDatos stores its open transaction in ObjMain.Trans for the length of
/// the save and clears it in its finally block.
/// </summary>
private UI.cMain _ObjMain;
public UI.cMain ObjMain{get{
return _ObjMain;
}private set{
_ObjMain = value;
}
}
/// <summary>
/// Read from Sys_GUID on load, or created on the first INSERT. After that INSERT it is the key used
/// to find the new row's Sys_PK.
/// </summary>
private string _GUIDComplemento;
public string GUIDComplemento{get{
return _GUIDComplemento;
}private set{
_GUIDComplemento = value;
}
}
/// <summary>
/// InitializeComponent never assigns components, so Dispose only reaches base.Dispose. The
/// constructor's PKConstancia defaults to 0, which makes the dialog start from an empty complement.
/// </summary>
private System.ComponentModel.IContainer components = null;public dlgPagosExtranjeros(UI.cMain ObjMain, long PKConstancia = 0){
InitializeComponent();
this.PKConstancia = PKConstancia;
this.PKComplemento = 0L;
this.ObjMain = ObjMain;
// LoadInfo must run before cargarDatos, because setting SelectedValue on a combo has no effect
// until its DataSource and ValueMember are set.
LoadInfo();
cargarDatos();
}
/// <summary>
/// Wired to the Aceptar button in InitializeComponent. ControlBox is off, so the title bar offers
/// no close button and this handler's Close is the exit the form itself shows.
/// </summary>
private void btnAceptar_Click(System.Object sender, System.EventArgs e){
// If validation or the save fails, the dialog stays open and keeps what the user typed.
if (!Validar()) {return ;
}
if (!guardarDatos()) {return ;
}
this.Close();
}
/// <summary>
/// Public, so it can be called again to reload. Any exception, including a failed query, is shown
/// in a message box, and the controls keep whatever was already set.
/// </summary>
public void cargarDatos(){
try{
// With no certificate key, an empty complement is created and PKComplemento stays 0, so the next
// save takes the INSERT path.
if (PKConstancia > 0L) {string query = ("SELECT Sys_PK, Sys_GUID, EsBenefEfectDelCobro, nobenef_PaisDeResidParaEfecFisc, nobener_ConceptoPago, nobenef_DescripcionConcepto, benef_RFC, benef_CURP, benef_NomDenRazSocB, benef_ConceptoPago, benef_DescripcionConcepto FROM ut_crpc_PagosExtranjeros WHERE FK_Constancia_Complemento = " + this.PKConstancia + ";");
DataTable results = this.ObjMain.getDataTable(query);
// Only the first matching row is read, even if more rows exist for the certificate.
if (results.Rows.Count >= 1) {Complemento = new BL.Complementos.Pagosaextranjeros();
// Taking PKComplemento from this row makes the next save an UPDATE of it.
this.PKComplemento = System.Convert.ToInt64(results.Rows[0]["Sys_PK"]);
Complemento.GUID = results.Rows[0]["Sys_GUID"].ToString();
this.GUIDComplemento = results.Rows[0]["Sys_GUID"].ToString();
Complemento.EsBenefEfectDelCobro = results.Rows[0]["EsBenefEfectDelCobro"].ToString();
Complemento.Beneficiario.RFC = results.Rows[0]["benef_RFC"].ToString();
Complemento.Beneficiario.CURP = results.Rows[0]["benef_CURP"].ToString();
Complemento.Beneficiario.NomDenRazSocB = results.Rows[0]["benef_NomDenRazSocB"].ToString();
Complemento.Beneficiario.ConceptoPago = results.Rows[0]["benef_ConceptoPago"].ToString();
Complemento.Beneficiario.DescripcionConcepto = results.Rows[0]["benef_DescripcionConcepto"].ToString();
Complemento.NoBeneficiario.PaisDeResidParaEfecFisc = results.Rows[0]["nobenef_PaisDeResidParaEfecFisc"].ToString();
Complemento.NoBeneficiario.ConceptoPago = results.Rows[0]["nobener_ConceptoPago"].ToString();
Complemento.NoBeneficiario.DescripcionConcepto = results.Rows[0]["nobenef_DescripcionConcepto"].ToString();
}if (this.Complemento != null) {this.EsBenefEfectDelCobro.Checked = this.Complemento.EsBenefEfectDelCobro.ToLower() == "si";
this.RFC.Text = this.Complemento.Beneficiario.RFC;
this.CURP.Text = this.Complemento.Beneficiario.CURP;
this.NomDenRazSocB.Text = this.Complemento.Beneficiario.NomDenRazSocB;
this.ConceptoPagoR.SelectedValue = this.Complemento.Beneficiario.ConceptoPago;
this.DescripcionConceptoR.Text = this.Complemento.Beneficiario.DescripcionConcepto;
this.PaisDeResidParaEfecFisc.SelectedValue = this.Complemento.NoBeneficiario.PaisDeResidParaEfecFisc;
this.ConceptoPago.SelectedValue = this.Complemento.NoBeneficiario.ConceptoPago;
this.DescripcionConcepto.Text = this.Complemento.NoBeneficiario.DescripcionConcepto;
}
} else {Complemento = new BL.Complementos.Pagosaextranjeros();
}
}catch (System.Exception exp) {MessageBox.Show(this, exp.Message, "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
}
}
/// <summary>
/// Returns true after a commit or when nothing changed, and false after rolling back and showing
/// the error. It begins a transaction on ObjMain.Conexion first, so that connection must already be
/// open.
/// </summary>
private bool guardarDatos(){
// Every statement of a save, including the key lookup after an insert, runs on this one
// transaction so that a failure rolls them all back together.
this.ObjMain.Trans = this.ObjMain.Conexion.BeginTransaction();
OleDbCommand dbCommand = this.ObjMain.Conexion.CreateCommand();
dbCommand.Transaction = this.ObjMain.Trans;
dbCommand.CommandType = CommandType.Text;
// The timeout is in seconds, so each statement may run for up to six minutes.
dbCommand.CommandTimeout = 360;
// This produces a literal such as #yyyy/MM/dd HH:mm:ss# with the current local time. It is pasted
// directly into the SQL text, not passed as a parameter.
string ahora = System.DateTime.Now.ToString("#yyyy/MM/dd HH:mm:ss#");
string query;
try{
// This gives 32 uppercase hex characters with no dashes. The same value is later used to look up
// the new row's Sys_PK.
if (this.PKComplemento == 0L) {this.GUIDComplemento = System.Guid.NewGuid().ToString().ToUpper().Replace("-", "");
// {0} is the #...# date literal used for all three timestamp columns, {1} is the certificate key
// and {2} is the GUID quoted as text. The parameters added below must follow the same order as the
// @ placeholders in the VALUES list.
query = System.String.Format("INSERT INTO ut_crpc_PagosExtranjeros (Sys_TimeStamp, Sys_GUID, Sys_DTCreated, Sys_DTExported, EsBenefEfectDelCobro, nobenef_PaisDeResidParaEfecFisc, nobener_ConceptoPago, nobenef_DescripcionConcepto, benef_RFC, benef_CURP, benef_NomDenRazSocB, benef_ConceptoPago, benef_DescripcionConcepto, FK_Constancia_Complemento) VALUES ({0}, '{2}', {0}, {0}, @EsBenefEfectDelCobro, @nobenef_PaisDeResidParaEfecFisc, @nobener_ConceptoPago, @nobenef_DescripcionConcepto, @benef_RFC, @benef_CURP, @benef_NomDenRazSocB, @benef_ConceptoPago, @benef_DescripcionConcepto, {1});", ahora, this.PKConstancia, this.GUIDComplemento);
dbCommand.CommandText = (query);
// The check box is stored as the text "SI" or "NO", the same form cargarDatos reads back.
dbCommand.Parameters.Add(this.ObjMain.createParameter("EsBenefEfectDelCobro", (this.EsBenefEfectDelCobro.Checked ? "SI" : "NO"), OleDbType.VarChar, dbCommand));
// SelectedValue is the catalog's Clave for the chosen item, because LoadInfo sets ValueMember to
// that column.
dbCommand.Parameters.Add(this.ObjMain.createParameter("nobenef_PaisDeResidParaEfecFisc", this.PaisDeResidParaEfecFisc.SelectedValue.ToString(), OleDbType.VarChar, dbCommand));
dbCommand.Parameters.Add(this.ObjMain.createParameter("nobener_ConceptoPago", this.ConceptoPago.SelectedValue.ToString(), OleDbType.VarChar, dbCommand));
dbCommand.Parameters.Add(this.ObjMain.createParameter("nobenef_DescripcionConcepto", this.DescripcionConcepto.Text, OleDbType.VarChar, dbCommand));
dbCommand.Parameters.Add(this.ObjMain.createParameter("benef_RFC", this.RFC.Text, OleDbType.VarChar, dbCommand));
dbCommand.Parameters.Add(this.ObjMain.createParameter("benef_CURP", this.CURP.Text, OleDbType.VarChar, dbCommand));
dbCommand.Parameters.Add(this.ObjMain.createParameter("benef_NomDenRazSocB", this.NomDenRazSocB.Text, OleDbType.VarChar, dbCommand));
dbCommand.Parameters.Add(this.ObjMain.createParameter("benef_ConceptoPago", this.ConceptoPagoR.SelectedValue.ToString(), OleDbType.VarChar, dbCommand));
dbCommand.Parameters.Add(this.ObjMain.createParameter("benef_DescripcionConcepto", this.DescripcionConceptoR.Text, OleDbType.VarChar, dbCommand));
} else {query = "UPDATE ut_crpc_PagosExtranjeros SET Sys_TimeStamp = " + System.DateTime.Now.ToString("#yyyy/MM/dd HH:mm:ss#") + "{0} WHERE Sys_PK = " + this.PKComplemento + ";";
// Maps column name to new value. Each column is added at most once, so no key collides.
Dictionary<string,string> items = new Dictionary<string,string>();
// Each control is compared, trimmed, with the stored column, so only columns whose value changed
// are written. A difference in surrounding spaces alone is not treated as a change.
if ((this.EsBenefEfectDelCobro.Checked ? "SI" : "NO") != this.ObjMain.getValue("ut_crpc_PagosExtranjeros", this.PKComplemento, "EsBenefEfectDelCobro").ToString().Trim()) {items.Add("EsBenefEfectDelCobro", (this.EsBenefEfectDelCobro.Checked ? "SI" : "NO"));
}
if (this.PaisDeResidParaEfecFisc.SelectedValue.ToString().Trim() != this.ObjMain.getValue("ut_crpc_PagosExtranjeros", this.PKComplemento, "nobenef_PaisDeResidParaEfecFisc").ToString().Trim()) {items.Add("nobenef_PaisDeResidParaEfecFisc", this.PaisDeResidParaEfecFisc.SelectedValue.ToString());
}
if (this.ConceptoPago.SelectedValue.ToString().Trim() != this.ObjMain.getValue("ut_crpc_PagosExtranjeros", this.PKComplemento, "nobener_ConceptoPago").ToString().Trim()) {items.Add("nobener_ConceptoPago", this.ConceptoPago.SelectedValue.ToString());
}
if (this.DescripcionConcepto.Text.Trim() != this.ObjMain.getValue("ut_crpc_PagosExtranjeros", this.PKComplemento, "nobenef_DescripcionConcepto").ToString().Trim()) {items.Add("nobenef_DescripcionConcepto", this.DescripcionConcepto.Text);
}
if (this.RFC.Text.Trim() != this.ObjMain.getValue("ut_crpc_PagosExtranjeros", this.PKComplemento, "benef_RFC").ToString().Trim()) {items.Add("benef_RFC", this.RFC.Text);
}
if (this.CURP.Text.Trim() != this.ObjMain.getValue("ut_crpc_PagosExtranjeros", this.PKComplemento, "benef_CURP").ToString().Trim()) {items.Add("benef_CURP", this.CURP.Text);
}
if (this.NomDenRazSocB.Text.Trim() != this.ObjMain.getValue("ut_crpc_PagosExtranjeros", this.PKComplemento, "benef_NomDenRazSocB").ToString().Trim()) {items.Add("benef_NomDenRazSocB", this.NomDenRazSocB.Text);
}
if (this.ConceptoPagoR.SelectedValue.ToString().Trim() != this.ObjMain.getValue("ut_crpc_PagosExtranjeros", this.PKComplemento, "benef_ConceptoPago").ToString().Trim()) {items.Add("benef_ConceptoPago", this.ConceptoPagoR.SelectedValue.ToString());
}
if (this.DescripcionConceptoR.Text.Trim() != this.ObjMain.getValue("ut_crpc_PagosExtranjeros", this.PKComplemento, "benef_DescripcionConcepto").ToString().Trim()) {items.Add("benef_DescripcionConcepto", this.DescripcionConceptoR.Text);
}
// When nothing differs from the stored row, the method returns true without running the command or
// committing. The finally block still disposes the transaction.
if (items.Count == 0) {return true;
}
// Each entry adds a leading comma, so the list follows the timestamp assignment directly.
string fields = "";
// OleDb binds parameters by position, not by name, so each parameter is added in the same loop and
// order as its placeholder in the SET list.
foreach (KeyValuePair<string,string> kvp  in items) {fields += ", " + kvp.Key + " = @" + kvp.Key;
dbCommand.Parameters.Add(this.ObjMain.createParameter(kvp.Key, kvp.Value, OleDbType.VarChar, dbCommand));
}
// Only {0} is replaced here. The values stay in the parameters and never enter the format string.
dbCommand.CommandText = System.String.Format(query, fields);
}
// Both the INSERT and the keyed UPDATE must touch exactly one row. Any other count rolls the whole
// save back.
if (dbCommand.ExecuteNonQuery() != 1) {throw new System.Exception("Error al guardar los datos del complemento.");
}
// The new key is read back by GUID inside the same transaction, before the commit, so later saves
// from this dialog run an UPDATE instead of a second INSERT.
if (PKComplemento <= 0L) {this.PKComplemento = this.ObjMain.getValue("ut_crpc_PagosExtranjeros", this.GUIDComplemento, "Sys_PK");
}
// The commit runs only after the row-count check and, for an insert, the Sys_PK lookup have both
// succeeded.
this.ObjMain.Trans.Commit();
return true;
}catch (System.Exception exp) {if (this.ObjMain.Trans != null) {this.ObjMain.Trans.Rollback();
}
MessageBox.Show(this, exp.Message, "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
// In btnAceptar_Click, false keeps the dialog open so the user can correct the data and try again.
return false;
}finally {dbCommand.Dispose();
dbCommand = null;
// This runs on every exit path, including the early return when nothing changed, and leaves
// ObjMain.Trans null for the next caller.
this.ObjMain.Trans.Dispose();
this.ObjMain.Trans = null;
}
}
/// <summary>
/// Shows one generic message without naming the empty field, and returns false so no save is
/// attempted.
/// </summary>
private bool Validar(){
// Only the text boxes are checked here. The combo boxes are drop-down lists, so they hold a
// catalog value once their list is loaded. A value made only of spaces passes this check.
if (string.IsNullOrEmpty(DescripcionConcepto.Text) || string.IsNullOrEmpty(RFC.Text) || string.IsNullOrEmpty(CURP.Text) || string.IsNullOrEmpty(NomDenRazSocB.Text) || string.IsNullOrEmpty(DescripcionConceptoR.Text)) {MessageBox.Show(this, "Debe capturar los valores de los campos obligatorios.", "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
return false;
}else {return true;
}
}
/// <summary>
/// Attached to Load in InitializeComponent but empty. Catalogs and data are loaded in the
/// constructor instead.
/// </summary>
private void dlgPagosExtranjeros_Load(System.Object sender, System.EventArgs e){
}
/// <summary>
/// ValueMember and DisplayMember are set before DataSource, so the binding uses Clave from the
/// start. Each catalog list must expose Clave, plus Pais or Tipo, the members named here.
/// </summary>
private void LoadInfo(){
PaisDeResidParaEfecFisc.ValueMember = "Clave";
PaisDeResidParaEfecFisc.DisplayMember = "Pais";
PaisDeResidParaEfecFisc.DataSource = BL.Catalogos.Paises();
ConceptoPago.ValueMember = "Clave";
ConceptoPago.DisplayMember = "Tipo";
ConceptoPago.DataSource = BL.Catalogos.TipoContribuyenteSujetoARetencion();
// The catalog is fetched again for the second combo. Binding one list object to two combos would
// make them share a single current selection.
ConceptoPagoR.ValueMember = "Clave";
ConceptoPagoR.DisplayMember = "Tipo";
ConceptoPagoR.DataSource = BL.Catalogos.TipoContribuyenteSujetoARetencion();
}
/// <summary>
/// Disposes designer components when present. The child controls are disposed by base.Dispose.
/// </summary>
protected override void Dispose(bool disposing){
if (disposing && components != null) {components.Dispose();
}
base.Dispose(disposing);
}
/// <summary>
/// Builds the layout: a check box above two group boxes, one for the foreign resident and one for
/// the representative in Mexico, then Aceptar. RFC, CURP and name are limited to 13, 18 and 255
/// characters, and the three combos are drop-down lists. The form is a fixed dialog centered on its
/// parent with no control box.
/// </summary>
private void InitializeComponent(){
this.EsBenefEfectDelCobro = new System.Windows.Forms.CheckBox();
this.groupBox1 = new System.Windows.Forms.GroupBox();
this.label3 = new System.Windows.Forms.Label();
this.label2 = new System.Windows.Forms.Label();
this.DescripcionConcepto = new System.Windows.Forms.TextBox();
this.label1 = new System.Windows.Forms.Label();
this.ConceptoPago = new System.Windows.Forms.ComboBox();
this.PaisDeResidParaEfecFisc = new System.Windows.Forms.ComboBox();
this.groupBox2 = new System.Windows.Forms.GroupBox();
this.label8 = new System.Windows.Forms.Label();
this.label7 = new System.Windows.Forms.Label();
this.label6 = new System.Windows.Forms.Label();
this.label5 = new System.Windows.Forms.Label();
this.DescripcionConceptoR = new System.Windows.Forms.TextBox();
this.label4 = new System.Windows.Forms.Label();
this.ConceptoPagoR = new System.Windows.Forms.ComboBox();
this.NomDenRazSocB = new System.Windows.Forms.TextBox();
this.CURP = new System.Windows.Forms.TextBox();
this.RFC = new System.Windows.Forms.TextBox();
this.btnAceptar = new System.Windows.Forms.Button();
this.groupBox1.SuspendLayout();
this.groupBox2.SuspendLayout();
this.SuspendLayout();
this.EsBenefEfectDelCobro.AutoSize = true;
this.EsBenefEfectDelCobro.Location = new System.Drawing.Point(12, 12);
this.EsBenefEfectDelCobro.Name = "EsBenefEfectDelCobro";
this.EsBenefEfectDelCobro.Size = new System.Drawing.Size(296, 17);
this.EsBenefEfectDelCobro.TabIndex = 0;
this.EsBenefEfectDelCobro.Text = "El beneficiario del cobro es la misma persona que retiene.";
this.EsBenefEfectDelCobro.UseVisualStyleBackColor = true;
this.groupBox1.Controls.Add(this.label3);
this.groupBox1.Controls.Add(this.label2);
this.groupBox1.Controls.Add(this.DescripcionConcepto);
this.groupBox1.Controls.Add(this.label1);
this.groupBox1.Controls.Add(this.ConceptoPago);
this.groupBox1.Controls.Add(this.PaisDeResidParaEfecFisc);
this.groupBox1.Location = new System.Drawing.Point(12, 45);
this.groupBox1.Name = "groupBox1";
this.groupBox1.Size = new System.Drawing.Size(521, 156);
this.groupBox1.TabIndex = 1;
this.groupBox1.TabStop = false;
this.groupBox1.Text = "Residente extranjero";
this.label3.AutoSize = true;
this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
this.label3.Location = new System.Drawing.Point(232, 29);
this.label3.Name = "label3";
this.label3.Size = new System.Drawing.Size(114, 13);
this.label3.TabIndex = 5;
this.label3.Text = "Concepto del pago";
this.label2.AutoSize = true;
this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
this.label2.Location = new System.Drawing.Point(6, 84);
this.label2.Name = "label2";
this.label2.Size = new System.Drawing.Size(152, 13);
this.label2.TabIndex = 4;
this.label2.Text = "Descripción del concepto";
this.DescripcionConcepto.Location = new System.Drawing.Point(6, 100);
this.DescripcionConcepto.Multiline = true;
this.DescripcionConcepto.Name = "DescripcionConcepto";
this.DescripcionConcepto.Size = new System.Drawing.Size(509, 50);
this.DescripcionConcepto.TabIndex = 3;
this.label1.AutoSize = true;
this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
this.label1.Location = new System.Drawing.Point(6, 29);
this.label1.Name = "label1";
this.label1.Size = new System.Drawing.Size(115, 13);
this.label1.TabIndex = 2;
this.label1.Text = "Pais de residencia.";
this.ConceptoPago.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
this.ConceptoPago.DropDownWidth = 300;
this.ConceptoPago.FormattingEnabled = true;
this.ConceptoPago.Location = new System.Drawing.Point(235, 45);
this.ConceptoPago.Name = "ConceptoPago";
this.ConceptoPago.Size = new System.Drawing.Size(280, 21);
this.ConceptoPago.TabIndex = 1;
this.PaisDeResidParaEfecFisc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
this.PaisDeResidParaEfecFisc.DropDownWidth = 300;
this.PaisDeResidParaEfecFisc.FormattingEnabled = true;
this.PaisDeResidParaEfecFisc.Location = new System.Drawing.Point(6, 45);
this.PaisDeResidParaEfecFisc.Name = "PaisDeResidParaEfecFisc";
this.PaisDeResidParaEfecFisc.Size = new System.Drawing.Size(223, 21);
this.PaisDeResidParaEfecFisc.TabIndex = 0;
this.groupBox2.Controls.Add(this.label8);
this.groupBox2.Controls.Add(this.label7);
this.groupBox2.Controls.Add(this.label6);
this.groupBox2.Controls.Add(this.label5);
this.groupBox2.Controls.Add(this.DescripcionConceptoR);
this.groupBox2.Controls.Add(this.label4);
this.groupBox2.Controls.Add(this.ConceptoPagoR);
this.groupBox2.Controls.Add(this.NomDenRazSocB);
this.groupBox2.Controls.Add(this.CURP);
this.groupBox2.Controls.Add(this.RFC);
this.groupBox2.Location = new System.Drawing.Point(12, 207);
this.groupBox2.Name = "groupBox2";
this.groupBox2.Size = new System.Drawing.Size(521, 213);
this.groupBox2.TabIndex = 2;
this.groupBox2.TabStop = false;
this.groupBox2.Text = "Representante para efectos fiscales en México";
this.label8.AutoSize = true;
this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
this.label8.Location = new System.Drawing.Point(268, 31);
this.label8.Name = "label8";
this.label8.Size = new System.Drawing.Size(228, 13);
this.label8.TabIndex = 12;
this.label8.Text = "Nombre, Denominación o Razón Social";
this.label7.AutoSize = true;
this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
this.label7.Location = new System.Drawing.Point(127, 31);
this.label7.Name = "label7";
this.label7.Size = new System.Drawing.Size(41, 13);
this.label7.TabIndex = 11;
this.label7.Text = "CURP";
this.label6.AutoSize = true;
this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
this.label6.Location = new System.Drawing.Point(6, 31);
this.label6.Name = "label6";
this.label6.Size = new System.Drawing.Size(31, 13);
this.label6.TabIndex = 10;
this.label6.Text = "RFC";
this.label5.AutoSize = true;
this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
this.label5.Location = new System.Drawing.Point(6, 135);
this.label5.Name = "label5";
this.label5.Size = new System.Drawing.Size(152, 13);
this.label5.TabIndex = 9;
this.label5.Text = "Descripción del concepto";
this.DescripcionConceptoR.Location = new System.Drawing.Point(6, 151);
this.DescripcionConceptoR.Multiline = true;
this.DescripcionConceptoR.Name = "DescripcionConceptoR";
this.DescripcionConceptoR.Size = new System.Drawing.Size(509, 50);
this.DescripcionConceptoR.TabIndex = 8;
this.label4.AutoSize = true;
this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
this.label4.Location = new System.Drawing.Point(6, 83);
this.label4.Name = "label4";
this.label4.Size = new System.Drawing.Size(114, 13);
this.label4.TabIndex = 7;
this.label4.Text = "Concepto del pago";
this.ConceptoPagoR.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
this.ConceptoPagoR.DropDownWidth = 300;
this.ConceptoPagoR.FormattingEnabled = true;
this.ConceptoPagoR.Location = new System.Drawing.Point(9, 99);
this.ConceptoPagoR.Name = "ConceptoPagoR";
this.ConceptoPagoR.Size = new System.Drawing.Size(280, 21);
this.ConceptoPagoR.TabIndex = 6;
this.NomDenRazSocB.Location = new System.Drawing.Point(248, 47);
this.NomDenRazSocB.MaxLength = 255;
this.NomDenRazSocB.Name = "NomDenRazSocB";
this.NomDenRazSocB.Size = new System.Drawing.Size(267, 20);
this.NomDenRazSocB.TabIndex = 2;
this.CURP.Location = new System.Drawing.Point(127, 47);
this.CURP.MaxLength = 18;
this.CURP.Name = "CURP";
this.CURP.Size = new System.Drawing.Size(115, 20);
this.CURP.TabIndex = 1;
this.RFC.Location = new System.Drawing.Point(6, 47);
this.RFC.MaxLength = 13;
this.RFC.Name = "RFC";
this.RFC.Size = new System.Drawing.Size(115, 20);
this.RFC.TabIndex = 0;
this.btnAceptar.Location = new System.Drawing.Point(432, 426);
this.btnAceptar.Name = "btnAceptar";
this.btnAceptar.Size = new System.Drawing.Size(101, 39);
this.btnAceptar.TabIndex = 3;
this.btnAceptar.Text = "Aceptar";
this.btnAceptar.UseVisualStyleBackColor = true;
this.btnAceptar.Click += new System.EventHandler(this.btnAceptar_Click);
this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
this.BackColor = System.Drawing.Color.White;
this.ClientSize = new System.Drawing.Size(545, 477);
this.ControlBox = false;
this.Controls.Add(this.btnAceptar);
this.Controls.Add(this.groupBox2);
this.Controls.Add(this.groupBox1);
this.Controls.Add(this.EsBenefEfectDelCobro);
this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
this.Name = "dlgPagosExtranjeros";
this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
this.Text = "Pagos a extranjeros (Obligatorio)";
this.Load += new System.EventHandler(this.dlgPagosExtranjeros_Load);
this.groupBox1.ResumeLayout(false);
this.groupBox1.PerformLayout();
this.groupBox2.ResumeLayout(false);
this.groupBox2.PerformLayout();
this.ResumeLayout(false);
this.PerformLayout();
}
}
}
