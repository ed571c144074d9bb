using System.Drawing;
using System.Resources;

namespace UIInvoice.Properties
{
    /// <summary>
    /// The images of the UIInvoice forms, read from the embedded UIInvoice.Properties.Resources.resources
    /// (Resources.resx, turned into .resources by the build).
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("UIInvoice.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static Bitmap pencil_16
        {
            get { return (Bitmap)ResourceManager.GetObject("pencil_16"); }
        }

        internal static Bitmap plus_16
        {
            get { return (Bitmap)ResourceManager.GetObject("plus_16"); }
        }
    }
}
