#pragma warning disable 1591

namespace CFDFunctions
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Globalization;
    using QRCoder;

    /// <summary>
    /// Código de barras bidimensional (CBB) de un CFDI: el QR con el RFC del emisor, el del receptor,
    /// el total y el UUID, como lo pide el SAT.
    /// </summary>
    public class uiCBB
    {
        /// <summary>Escribe la imagen del CBB (JPEG) en archivo; false si falla.</summary>
        public bool getImgCBB(string rfcEmisor, string rfcReceptor, string total, string uuid, string archivo)
        {
            try
            {
                // tt: 10 enteros y 6 decimales, con punto.
                string tt = Convert.ToDouble(total).ToString("0000000000.000000", CultureInfo.InvariantCulture);
                string datos = "?re=" + rfcEmisor + "&rr=" + rfcReceptor + "&tt=" + tt + "&id=" + uuid;
                using (QRCodeGenerator generador = new QRCodeGenerator())
                using (QRCodeData qrDatos = generador.CreateQrCode(datos, QRCodeGenerator.ECCLevel.M))
                using (QRCode qr = new QRCode(qrDatos))
                using (Bitmap imagen = qr.GetGraphic(4))
                {
                    imagen.Save(archivo, ImageFormat.Jpeg);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}

#pragma warning restore 1591
