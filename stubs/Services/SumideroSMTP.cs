// Stand-in (stubs/Services): an SMTP sink on 127.0.0.1. It takes every message that a client such
// as System.Net.Mail.SmtpClient sends and writes it, as received (MIME, attachments included), to
// one .eml file per message in its folder. It delivers nothing.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Services
{
    public static class SumideroSMTP
    {
        /// <summary>Escucha en 127.0.0.1:8525 y guarda cada mensaje en FactuDesk.Correo, en la carpeta temporal.</summary>
        public static void Iniciar()
        {
            string carpeta = Path.Combine(Path.GetTempPath(), "FactuDesk.Correo");
            Directory.CreateDirectory(carpeta);
            TcpListener escucha = new TcpListener(IPAddress.Loopback, 8525);
            escucha.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient cliente = escucha.AcceptTcpClient();
                    new Thread(() => Atender(cliente, carpeta)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        static void Atender(TcpClient cliente, string carpeta)
        {
            using (cliente)
            using (NetworkStream red = cliente.GetStream())
            using (StreamReader entrada = new StreamReader(red, Encoding.ASCII))
            using (StreamWriter salida = new StreamWriter(red, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
            {
                salida.WriteLine("220 localhost SMTP sumidero de FactuDesk");
                string linea;
                while ((linea = entrada.ReadLine()) != null)
                {
                    string orden = linea.Length < 4 ? linea.ToUpper() : linea.Substring(0, 4).ToUpper();
                    if (orden == "QUIT") { salida.WriteLine("221 Adios"); return; }
                    if (orden != "DATA") { salida.WriteLine("250 OK"); continue; }

                    salida.WriteLine("354 Termine con <CRLF>.<CRLF>");
                    StringBuilder mensaje = new StringBuilder();
                    while ((linea = entrada.ReadLine()) != null && linea != ".")
                        mensaje.Append(linea.StartsWith("..") ? linea.Substring(1) : linea).Append("\r\n");
                    File.WriteAllText(Path.Combine(carpeta, DateTime.Now.ToString("yyyyMMddHHmmssfff") + "-" + Guid.NewGuid().ToString("N") + ".eml"), mensaje.ToString());
                    salida.WriteLine("250 OK mensaje guardado");
                }
            }
        }
    }
}
