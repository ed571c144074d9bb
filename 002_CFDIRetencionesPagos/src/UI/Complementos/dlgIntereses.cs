using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using CFDIRetencionesPagos.BL.Complementos;

namespace CFDIRetencionesPagos.UI.Complementos
{
    public partial class dlgIntereses : Form
    {
        public long PKComplemento { get; private set; }
        public long PKConstancia { get; private set; }
        public Intereses Complemento { get; private set; }
        public cMain ObjMain { get; private set; }
        public string GUIDComplemento { get; private set; }

        public dlgIntereses(cMain ObjMain, long PKConstancia = 0)
        {
            InitializeComponent();
            PKComplemento = 0;
            this.PKConstancia = PKConstancia;
            this.ObjMain = ObjMain;
            cargarDatos();
        }

        private void MontIntNominal_KeyPress(object sender, KeyPressEventArgs e)
        {
            ObjMain.soloDecimales(sender, e);
        }

        private void btnAceptar_Click(object sender, EventArgs e)
        {
            if (!Validar())
                return;
            if (!guardarDatos())
                return;
            Close();
        }

        public void cargarDatos()
        {
            try
            {
                if (PKConstancia > 0)
                {
                    DataTable dt = ObjMain.getDataTable("SELECT Sys_PK, Sys_GUID, SistFinanciero, RetiroAORESRetInt, OperFinancDerivad, MontIntNominal, MontIntReal, Perdida FROM ut_crpc_Intereses WHERE FK_Constancia_Complemento = " + PKConstancia + ";");
                    if (dt.Rows.Count >= 1)
                    {
                        Complemento = new Intereses();
                        PKComplemento = Convert.ToInt64(dt.Rows[0]["Sys_PK"]);
                        Complemento.GUID = dt.Rows[0]["Sys_GUID"].ToString();
                        GUIDComplemento = dt.Rows[0]["Sys_GUID"].ToString();
                        Complemento.SistFinanciero = dt.Rows[0]["SistFinanciero"].ToString();
                        Complemento.RetiroAORESRetInt = dt.Rows[0]["RetiroAORESRetInt"].ToString();
                        Complemento.OperFinancDerivad = dt.Rows[0]["OperFinancDerivad"].ToString();
                        Complemento.MontIntNominal = Convert.ToDecimal(dt.Rows[0]["MontIntNominal"]);
                        Complemento.MontIntReal = Convert.ToDecimal(dt.Rows[0]["MontIntReal"]);
                        Complemento.Perdida = Convert.ToDecimal(dt.Rows[0]["Perdida"]);

                        // Las marcas se guardan como "SI"/"NO".
                        SistFinanciero.Checked = Complemento.SistFinanciero == "SI";
                        RetiroAORESRetInt.Checked = Complemento.RetiroAORESRetInt == "SI";
                        OperFinancDerivad.Checked = Complemento.OperFinancDerivad == "SI";
                        MontIntNominal.Text = Complemento.MontIntNominal.ToString();
                        MontIntReal.Text = Complemento.MontIntReal.ToString();
                        Perdida.Text = Complemento.Perdida.ToString();
                    }
                }
                else
                {
                    Complemento = new Intereses();
                }
            }
            catch (Exception x)
            {
                MessageBox.Show(this, x.Message, "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private bool guardarDatos()
        {
            ObjMain.Trans = ObjMain.Conexion.BeginTransaction();
            OleDbCommand Comando = ObjMain.Conexion.CreateCommand();
            Comando.Transaction = ObjMain.Trans;
            Comando.CommandType = CommandType.Text;
            Comando.CommandTimeout = 360;
            string DateNow = DateTime.Now.ToString("#yyyy/MM/dd HH:mm:ss#");

            try
            {
                Dictionary<string, object> Campos = new Dictionary<string, object>();
                Campos.Add("SistFinanciero", SistFinanciero.Checked ? "SI" : "NO");
                Campos.Add("RetiroAORESRetInt", RetiroAORESRetInt.Checked ? "SI" : "NO");
                Campos.Add("OperFinancDerivad", OperFinancDerivad.Checked ? "SI" : "NO");
                Campos.Add("MontIntNominal", Convert.ToDecimal(MontIntNominal.Text));
                Campos.Add("MontIntReal", Convert.ToDecimal(MontIntReal.Text));
                Campos.Add("Perdida", Convert.ToDecimal(Perdida.Text));

                // Las columnas y los parámetros salen de Campos en el mismo orden, como lo pide el
                // enlace posicional de OleDb.
                string sCampos = "", sValores = "";
                if (PKComplemento == 0)
                {
                    GUIDComplemento = Guid.NewGuid().ToString().ToUpper().Replace("-", "");
                    foreach (KeyValuePair<string, object> Campo in Campos)
                    {
                        sCampos += ", " + Campo.Key;
                        sValores += ", @" + Campo.Key;
                        Comando.Parameters.Add(ObjMain.createParameter(Campo.Key, Campo.Value, Campo.Value is decimal ? OleDbType.Currency : OleDbType.VarChar, Comando));
                    }
                    Comando.CommandText = string.Format("INSERT INTO ut_crpc_Intereses (Sys_TimeStamp, Sys_GUID, Sys_DTCreated, Sys_DTExported{3}, FK_Constancia_Complemento) VALUES ({0}, '{2}', {0}, {0}{4}, {1});", DateNow, PKConstancia, GUIDComplemento, sCampos, sValores);
                }
                else
                {
                    // Solo se escriben las columnas cuyo valor guardado difiere del capturado.
                    foreach (KeyValuePair<string, object> Campo in Campos)
                    {
                        if (Equals((object)ObjMain.getValue("ut_crpc_Intereses", PKComplemento, Campo.Key), Campo.Value))
                            continue;
                        sCampos += ", " + Campo.Key + " = @" + Campo.Key;
                        Comando.Parameters.Add(ObjMain.createParameter(Campo.Key, Campo.Value, Campo.Value is decimal ? OleDbType.Currency : OleDbType.VarChar, Comando));
                    }
                    if (sCampos == "")
                        return true;
                    Comando.CommandText = "UPDATE ut_crpc_Intereses SET Sys_TimeStamp = " + DateNow + sCampos + " WHERE Sys_PK = " + PKComplemento + ";";
                }

                if (Comando.ExecuteNonQuery() != 1)
                    throw new Exception("Error al guardar los datos del complemento.");
                if (PKComplemento <= 0)
                    PKComplemento = ObjMain.getValue("ut_crpc_Intereses", GUIDComplemento, "Sys_PK");

                ObjMain.Trans.Commit();
                return true;
            }
            catch (Exception x)
            {
                if (ObjMain.Trans != null)
                    ObjMain.Trans.Rollback();
                MessageBox.Show(this, x.Message, "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                Comando.Dispose();
                ObjMain.Trans.Dispose();
                ObjMain.Trans = null;
            }
        }

        private bool Validar()
        {
            if (string.IsNullOrEmpty(MontIntNominal.Text) || string.IsNullOrEmpty(MontIntReal.Text) || string.IsNullOrEmpty(Perdida.Text))
            {
                MessageBox.Show(this, "Debe capturar los valores de los campos obligatorios.", "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
    }
}
