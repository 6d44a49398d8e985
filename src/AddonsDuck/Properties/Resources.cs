using System.Drawing;
using System.Resources;

namespace AddonsDuck.Properties
{
    /// <summary>
    /// The program's resources, from Resources.resx.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The resource manager
        /// </summary>
        private static ResourceManager resourceManager;

        /// <summary>
        /// Gets the resource manager.
        /// </summary>
        internal static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("AddonsDuck.Properties.Resources", typeof(Resources).Assembly));

        /// <summary>
        /// Gets the default addon icon.
        /// </summary>
        internal static Bitmap wow => (Bitmap)ResourceManager.GetObject("wow");
    }
}
