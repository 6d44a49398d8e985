using System.Collections.Generic;

namespace AddonsDuck
{
    /// <summary>
    /// A row of the addons grid.
    /// </summary>
    public class AddonDisplay
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        public string displayName { get; set; }

        /// <summary>
        /// Gets or sets the summary.
        /// </summary>
        public string summary { get; set; }

        /// <summary>
        /// Gets or sets the download count.
        /// </summary>
        public string downloadCount { get; set; }

        /// <summary>
        /// Gets or sets the game version.
        /// </summary>
        public string gameVersion { get; set; }

        /// <summary>
        /// Gets or sets the game version flavor.
        /// </summary>
        public string gameVersionFlavor { get; set; }

        /// <summary>
        /// Gets or sets the download url.
        /// </summary>
        public string downloadUrl { get; set; }

        /// <summary>
        /// Gets or sets the modules.
        /// </summary>
        public List<Module> modules { get; set; }

        /// <summary>
        /// Gets or sets the file date.
        /// </summary>
        public string fileDate { get; set; }

        /// <summary>
        /// Gets or sets the file name.
        /// </summary>
        public string fileName { get; set; }

        /// <summary>
        /// Gets or sets the file length.
        /// </summary>
        public string fileLength { get; set; }

        /// <summary>
        /// Gets or sets the icon url.
        /// </summary>
        public string iconurl { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the addon is installed.
        /// </summary>
        public bool islocal { get; set; }
    }
}
