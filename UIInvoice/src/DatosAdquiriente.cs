using System.Windows.Forms;

namespace UIInvoice
{
    /// <summary>The buyer, or the buyers with flagAdquirientes, of a notary operation (see DatosPersona).</summary>
    public class DatosAdquiriente : DatosPersona
    {
        public DatosAdquiriente()
        {
            this.Text = "Datos del adquiriente";
        }

        public bool flagAdquirientes { get { return chkVarios.Checked; } }
        public string nombre { get { return txtNombre.Text.Trim(); } }
        public string rfc { get { return txtRFC.Text.Trim(); } }
        public string curp { get { return txtCURP.Text.Trim(); } }
        public DataGridView adquirientes { get { return dgvPersonas; } }
    }
}
