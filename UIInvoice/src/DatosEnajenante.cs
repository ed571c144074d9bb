using System.Windows.Forms;

namespace UIInvoice
{
    /// <summary>The seller, or the sellers with flagEnajenantes, of a notary operation (see DatosPersona).</summary>
    public class DatosEnajenante : DatosPersona
    {
        public DatosEnajenante()
        {
            this.Text = "Datos del enajenante";
        }

        public bool flagEnajenantes { get { return chkVarios.Checked; } }
        public string nombres { get { return txtNombre.Text.Trim(); } }
        public string RFC { get { return txtRFC.Text.Trim(); } }
        public string CURP { get { return txtCURP.Text.Trim(); } }
        public DataGridView enajenantes { get { return dgvPersonas; } }
    }
}
