using System;
using System.Windows.Forms;

namespace CFDViewer
{
    static class Program
    {
        /// <summary>
        /// Abre el visor; los archivos XML que se le pasen como argumentos se abren al iniciar.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            frmMain form = new frmMain();
            foreach (string file in args)
                form.abrirArchivo(file);
            Application.Run(form);
        }
    }
}
