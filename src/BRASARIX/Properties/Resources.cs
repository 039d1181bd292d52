using System.Drawing;
using System.Resources;

namespace BRASARIX.Properties
{
    /// <summary>
    /// The images of Resources.resx.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The base name must match the embedded resource name, or the first GetObject throws.
        /// </summary>
        private static readonly ResourceManager resourceManager = new ResourceManager("BRASARIX.Properties.Resources", typeof(Resources).Assembly);

        internal static Bitmap login
        {
            // A name absent from the resources gives null, so the property gives a null Bitmap.
            get { return (Bitmap)resourceManager.GetObject("login"); }
        }

        internal static Bitmap opt_ofislogin
        {
            get { return (Bitmap)resourceManager.GetObject("opt_ofislogin"); }
        }
    }
}
