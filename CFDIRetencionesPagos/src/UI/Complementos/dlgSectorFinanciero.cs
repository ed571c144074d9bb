/*
 * Captures the trust identifier, name and purpose of the financial-sector complement for one
 * constancia and stores them in ut_crpc_SectorFinanciero. The constructor loads the constancia's
 * existing row, if there is one, into Complemento and the three text boxes. Aceptar runs Validar,
 * then guardarDatos, and closes only when both succeed. All three values are saved as text through
 * cMain.guardarComplemento. That method inserts while PKComplemento is 0 and otherwise writes only
 * the columns whose stored value differs, returning the key and GUID that later saves keep.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using CFDIRetencionesPagos.BL.Complementos;

namespace CFDIRetencionesPagos.UI.Complementos
{
    public partial class dlgSectorFinanciero : Form
    {
        /// <summary>
        /// Zero until a row is loaded or inserted. guardarDatos stores the returned key, so the
        /// next save becomes an update.
        /// </summary>
        public long PKComplemento { get; private set; }
        public long PKConstancia { get; private set; }
        public SectorFinanciero Complemento { get; private set; }
        public cMain ObjMain { get; private set; }
        /// <summary>
        /// Passed by ref to guardarComplemento, which fills it with a new GUID on insert.
        /// </summary>
        public string GUIDComplemento { get; private set; }

        public dlgSectorFinanciero(cMain ObjMain, long PKConstancia = 0)
        {
            InitializeComponent();
            PKComplemento = 0;
            this.PKConstancia = PKConstancia;
            this.ObjMain = ObjMain;
            cargarDatos();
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
                    DataTable dt = ObjMain.getDataTable("SELECT Sys_PK, Sys_GUID, IdFideicom, NomFideicom, DescripFideicom FROM ut_crpc_SectorFinanciero WHERE FK_Constancia_Complemento = ?;", PKConstancia);
                    if (dt.Rows.Count >= 1)
                    {
                        Complemento = new SectorFinanciero();
                        PKComplemento = Convert.ToInt64(dt.Rows[0]["Sys_PK"]);
                        Complemento.GUID = dt.Rows[0]["Sys_GUID"].ToString();
                        GUIDComplemento = dt.Rows[0]["Sys_GUID"].ToString();
                        Complemento.IdFideicom = dt.Rows[0]["IdFideicom"].ToString();
                        Complemento.NomFideicom = dt.Rows[0]["NomFideicom"].ToString();
                        // A NULL column comes back as DBNull, whose ToString gives an empty
                        // string, so the box shows blank.
                        Complemento.DescripFideicom = dt.Rows[0]["DescripFideicom"].ToString();

                        IdFideicom.Text = Complemento.IdFideicom;
                        NomFideicom.Text = Complemento.NomFideicom;
                        DescripFideicom.Text = Complemento.DescripFideicom;
                    }
                }
                else
                {
                    Complemento = new SectorFinanciero();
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
                // Text goes as typed, so an empty optional name is sent as an empty string rather
                // than as DBNull.
                Campos.Add("IdFideicom", IdFideicom.Text);
                Campos.Add("NomFideicom", NomFideicom.Text);
                Campos.Add("DescripFideicom", DescripFideicom.Text);

                string GUID = GUIDComplemento;
                // When the row exists and none of the three values changed, this returns the same
                // key without writing anything.
                PKComplemento = ObjMain.guardarComplemento("ut_crpc_SectorFinanciero", PKConstancia, Campos, PKComplemento, ref GUID);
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
            // El nombre del fideicomiso es opcional.
            if (string.IsNullOrEmpty(IdFideicom.Text) || string.IsNullOrEmpty(DescripFideicom.Text))
            {
                MessageBox.Show(this, "Debe capturar los valores de los campos obligatorios.", "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
    }
}
