using System;
using System.Windows.Forms;

namespace UIInvoice
{
    /// <summary>
    /// Edits one receipt (Documento 3), or a summary invoice or credit note (Documento 1 or 2, saved
    /// with Sys_Info "RESUMEN"), on the invoice editor. A fees or rent receipt (setTipoRecibo)
    /// withholds ISR and IVA and keeps its kind in Sys_Info; a rent receipt also carries the
    /// property tax account (NumeroCuentaPredial). Where flagBtnNotario allows it, a notary operation
    /// is captured with Notario and its key saved in Comprobante.FK_Operacion.
    /// </summary>
    public class dlgRecibo : dlgNCreditoFactura
    {
        public bool flagBtnNotario = true;
        private cMain.tipoRecibo tipo = cMain.tipoRecibo.Ninguno;
        private long pkOperacion = 0;
        private Label lblPredial = new Label();
        private TextBox txtPredial = new TextBox();
        private Button btnNotario = new Button();

        public dlgRecibo()
        {
            lblPredial.Text = "Cuenta predial:";
            lblPredial.AutoSize = true;
            lblPredial.Location = new System.Drawing.Point(240, 342);
            txtPredial.Location = new System.Drawing.Point(240, 360);
            txtPredial.Size = new System.Drawing.Size(170, 20);
            btnNotario.Text = "Operación &notarial";
            btnNotario.Location = new System.Drawing.Point(12, 367);
            btnNotario.Size = new System.Drawing.Size(206, 23);
            btnNotario.Click += new EventHandler(btnNotario_Click);
            this.Controls.AddRange(new Control[] { lblPredial, txtPredial, btnNotario });
            this.Load += new EventHandler(dlgRecibo_Load);
        }

        public double RstISR { get { return pRetISR; } set { pRetISR = value; } }
        public double RstIVA { get { return pRetIVA; } set { pRetIVA = value; } }
        public Int64 PKRecibio { get { return PKComprobante; } }

        public void setTipoRecibo(cMain.tipoRecibo tipoDeRecibo)
        {
            tipo = tipoDeRecibo;
            chkRetISR.Checked = tipo != cMain.tipoRecibo.Ninguno;
            chkRetIVA.Checked = tipo != cMain.tipoRecibo.Ninguno;
        }

        public override void addNew()
        {
            base.addNew();
            pkOperacion = 0;
            txtPredial.Text = "";
        }

        /// <summary>
        /// Loads the document with its own Documento, kind, property tax account and notary
        /// operation.
        /// </summary>
        public override bool Edit(Int64 pk)
        {
            if (!base.Edit(pk))
                return false;
            string info = uimain.stringFieldValue(comprobante, "Sys_Info").Trim().ToUpper();
            tipo = Documento != 3 ? cMain.tipoRecibo.Ninguno : info == "HONORARIOS" ? cMain.tipoRecibo.Honorarios
                : info == "ARRENDAMIENTO" ? cMain.tipoRecibo.Arrendamiento : cMain.tipoRecibo.Ninguno;
            flagBtnNotario = Documento == 3;
            txtPredial.Text = uimain.stringFieldValue(comprobante, "NumeroCuentaPredial");
            string operacion = uimain.stringFieldValue(comprobante, "FK_Operacion");
            pkOperacion = operacion == "" ? 0 : Convert.ToInt64(operacion);
            return true;
        }

        protected override string unidadPredeterminada()
        {
            return Documento == 3 && uimain != null ? uimain.UnidadPredRecibo : base.unidadPredeterminada();
        }

        private void dlgRecibo_Load(object sender, EventArgs e)
        {
            lblPredial.Visible = txtPredial.Visible = tipo == cMain.tipoRecibo.Arrendamiento;
            btnNotario.Visible = flagBtnNotario;
        }

        private void btnNotario_Click(object sender, EventArgs e)
        {
            Notario frm = new Notario();
            frm.connection = connection;
            frm.cM = uimain;
            DialogResult r = frm.ShowDialog(this);
            this.Enabled = true;    // Notario's Cancelar ends with Dispose(), which under Mono leaves this form disabled
            if (r == DialogResult.OK && frm.datosOperacionPK > 0)
                pkOperacion = frm.datosOperacionPK;
        }

        protected override void asignarCampos()
        {
            asignar("Sys_Info", Documento != 3 ? "RESUMEN" : tipo == cMain.tipoRecibo.Honorarios ? "HONORARIOS"
                : tipo == cMain.tipoRecibo.Arrendamiento ? "ARRENDAMIENTO" : "");
            asignar("NumeroCuentaPredial", txtPredial.Text.Trim());
            if (pkOperacion > 0)
                asignar("FK_Operacion", pkOperacion);
        }
    }
}
