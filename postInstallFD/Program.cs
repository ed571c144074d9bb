using System;
using System.Linq;
using System.Windows.Forms;

namespace postInstallFD
{
    static class Program
    {
        /// <summary>
        /// Lays out the FactuDesk data folder and upgrades each company. The argument /noupdate
        /// leaves the company databases and templates as they are.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            frmMain form = new frmMain();
            form.arg_update = !args.Any(a => a.Equals("/noupdate", StringComparison.OrdinalIgnoreCase));
            Application.Run(form);
        }
    }
}
