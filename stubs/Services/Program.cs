// Stand-in (stubs/Services): the outside services that FactuDesk calls and that cannot be had here, played
// by one small program. It listens on http://127.0.0.1:PORT/ only and answers SOAP 1.1 requests by path;
// each service lives in its own file and is registered in Main with one line.
// Start: mono Services.exe [PORT [XSLT folder]]  (stubs/Services/start.sh does it).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;

namespace Services
{
    /// <summary>Una operación SOAP: recibe el elemento de la petición (hijo de Body) y devuelve el XML de la respuesta.</summary>
    public delegate string ServicioSoap(XmlElement peticion);

    public static class Program
    {
        private static readonly Dictionary<string, ServicioSoap> servicios = new Dictionary<string, ServicioSoap>(StringComparer.OrdinalIgnoreCase);

        public static int Main(string[] args)
        {
            int puerto = args.Length > 0 ? int.Parse(args[0]) : 8531;
            string carpetaXslt = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "xslt");

            // Registro de los servicios: una línea por servicio (ruta -> operaciones).
            servicios["/edicom"] = new Edicom(carpetaXslt).Atender;
            servicios["/retenciones"] = new ServicioRetenciones(carpetaXslt).Atender;
            SumideroSMTP.Iniciar();

            HttpListener escucha = new HttpListener();
            escucha.Prefixes.Add("http://127.0.0.1:" + puerto + "/");
            escucha.Start();
            Console.WriteLine("Servicios en http://127.0.0.1:" + puerto + "/ : " + string.Join(", ", servicios.Keys));
            while (true)
            {
                HttpListenerContext ctx = escucha.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Responder(ctx));
            }
        }

        private static void Responder(HttpListenerContext ctx)
        {
            string cuerpo;
            int estado = 200;
            try
            {
                ServicioSoap servicio;
                if (!servicios.TryGetValue(ctx.Request.Url.AbsolutePath.TrimEnd('/'), out servicio))
                {
                    estado = 404;
                    cuerpo = "Servicio desconocido: " + ctx.Request.Url.AbsolutePath;
                }
                else
                {
                    XmlDocument peticion = new XmlDocument();
                    using (StreamReader sr = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                        peticion.LoadXml(sr.ReadToEnd());
                    XmlElement operacion = null;
                    foreach (XmlNode n in peticion.GetElementsByTagName("Body", "http://schemas.xmlsoap.org/soap/envelope/")[0].ChildNodes)
                        if (n is XmlElement) { operacion = (XmlElement)n; break; }
                    try
                    {
                        cuerpo = Sobre(servicio(operacion));
                    }
                    catch (Exception ex)
                    {
                        estado = 500;
                        cuerpo = Sobre("<soap:Fault><faultcode>soap:Server</faultcode><faultstring>" + SecurityElement.Escape(ex.Message) + "</faultstring></soap:Fault>");
                    }
                    ctx.Response.ContentType = "text/xml; charset=utf-8";
                }
            }
            catch (Exception ex)
            {
                estado = 400;
                cuerpo = ex.Message;
            }
            byte[] datos = Encoding.UTF8.GetBytes(cuerpo);
            ctx.Response.StatusCode = estado;
            ctx.Response.ContentLength64 = datos.Length;
            ctx.Response.OutputStream.Write(datos, 0, datos.Length);
            ctx.Response.Close();
        }

        private static string Sobre(string contenido)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" "
                + "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><soap:Body>"
                + contenido + "</soap:Body></soap:Envelope>";
        }

        /// <summary>Texto del parámetro de la petición (elemento hijo con ese nombre), o "".</summary>
        public static string Parametro(XmlElement peticion, string nombre)
        {
            foreach (XmlNode n in peticion.ChildNodes)
                if (n is XmlElement && n.LocalName == nombre) return n.InnerText;
            return "";
        }

        /// <summary>Textos de los elementos hijos del parámetro arreglo de la petición.</summary>
        public static List<string> ParametroArreglo(XmlElement peticion, string nombre)
        {
            List<string> valores = new List<string>();
            foreach (XmlNode n in peticion.ChildNodes)
                if (n is XmlElement && n.LocalName == nombre)
                    foreach (XmlNode v in n.ChildNodes)
                        if (v is XmlElement) valores.Add(v.InnerText);
            return valores;
        }
    }
}
