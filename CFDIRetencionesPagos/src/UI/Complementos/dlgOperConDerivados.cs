/*
 * Edits the two amounts of the derivatives-operations complement that belongs to one constancia
 * and stores them in ut_crpc_OperConDerivados. The constructor loads any existing row for the
 * constancia into Complemento and the text boxes. Aceptar runs Validar, then guardarDatos, and
 * closes the dialog only if both succeed. guardarDatos hands the amounts to
 * cMain.guardarComplemento, which inserts while PKComplemento is 0 and otherwise updates only the
 * changed columns. It returns the row key and GUID, which later saves reuse.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using CFDIRetencionesPagos.BL.Complementos;

namespace CFDIRetencionesPagos.UI.Complementos
{
    public partial class dlgOperConDerivados : Form
    {
        /// <summary>
        /// Zero means no row exists yet. After a save it holds the key returned by
        /// guardarComplemento, so a repeat save updates the row instead of inserting another.
        /// </summary>
        public long PKComplemento { get; private set; }
        public long PKConstancia { get; private set; }
        /// <summary>
        /// Set only by cargarDatos. It stays null when PKConstancia is positive but no row is
        /// found, and guardarDatos does not refresh it because that method reads the text boxes.
        /// </summary>
        public Operacionesconderivados Complemento { get; private set; }
        public cMain ObjMain { get; private set; }
        public string GUIDComplemento { get; private set; }

        public dlgOperConDerivados(cMain ObjMain, long PKConstancia = 0)
        {
            InitializeComponent();
            PKComplemento = 0;
            this.PKConstancia = PKConstancia;
            this.ObjMain = ObjMain;
            // Must follow InitializeComponent because cargarDatos writes into the text boxes.
            cargarDatos();
        }

        private void MontGanAcum_KeyPress(object sender, KeyPressEventArgs e)
        {
            ObjMain.soloDecimales(sender, e);
        }

        private void btnAceptar_Click(object sender, EventArgs e)
        {
            if (!Validar())
                return;
            // A failed save has already shown its error, so the dialog stays open for the user to
            // correct the values.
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
                    DataTable dt = ObjMain.getDataTable("SELECT Sys_PK, Sys_GUID, MontGanAcum, MontPerdDed FROM ut_crpc_OperConDerivados WHERE FK_Constancia_Complemento = ?;", PKConstancia);
                    // If several rows share the constancia, only the first one is used.
                    if (dt.Rows.Count >= 1)
                    {
                        Complemento = new Operacionesconderivados();
                        PKComplemento = Convert.ToInt64(dt.Rows[0]["Sys_PK"]);
                        Complemento.GUID = dt.Rows[0]["Sys_GUID"].ToString();
                        GUIDComplemento = dt.Rows[0]["Sys_GUID"].ToString();
                        Complemento.MontGanAcum = Convert.ToDecimal(dt.Rows[0]["MontGanAcum"]);
                        Complemento.MontPerdDed = Convert.ToDecimal(dt.Rows[0]["MontPerdDed"]);

                        MontGanAcum.Text = Complemento.MontGanAcum.ToString();
                        MontPerdDed.Text = Complemento.MontPerdDed.ToString();
                    }
                }
                else
                {
                    Complemento = new Operacionesconderivados();
                }
            }
            catch (Exception x)
            {
                MessageBox.Show(this, x.Message, "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private bool guardarDatos()
        {
            try
            {
                Dictionary<string, object> Campos = new Dictionary<string, object>();
                // Text such as "." passes Validar but makes Convert.ToDecimal throw; the catch
                // below then shows the message and returns false.
                Campos.Add("MontGanAcum", Convert.ToDecimal(MontGanAcum.Text));
                Campos.Add("MontPerdDed", Convert.ToDecimal(MontPerdDed.Text));

                string GUID = GUIDComplemento;
                PKComplemento = ObjMain.guardarComplemento("ut_crpc_OperConDerivados", PKConstancia, Campos, PKComplemento, ref GUID);
                GUIDComplemento = GUID;
                return true;
            }
            catch (Exception x)
            {
                MessageBox.Show(this, x.Message, "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        private bool Validar()
        {
            if (string.IsNullOrEmpty(MontGanAcum.Text) || string.IsNullOrEmpty(MontPerdDed.Text))
            {
                MessageBox.Show(this, "Debe capturar los valores de los campos obligatorios.", "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
    }
}
