using System.Drawing;
using System.Windows.Forms;

namespace CFDIRetencionesPagos.UI
{
    /// <summary>
    /// Aviso de espera sin bordes que se muestra sin modo mientras corre un proceso largo; msg lleva
    /// el texto.
    /// </summary>
    public class dlgWait : Form
    {
        public Label msg;

        public dlgWait()
        {
            this.msg = new Label();
            this.msg.Dock = DockStyle.Fill;
            this.msg.TextAlign = ContentAlignment.MiddleCenter;
            this.msg.Text = "Espere un momento por favor.";
            this.BackColor = Color.White;
            this.ClientSize = new Size(320, 90);
            this.Controls.Add(this.msg);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "FactuDesk";
        }
    }
}
