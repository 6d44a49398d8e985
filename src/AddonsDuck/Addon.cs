using System.Collections.Generic;

namespace AddonsDuck
{
    /// <summary>
    /// An addon as the addons service returns it.
    /// </summary>
    public class Addon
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
        /// Gets or sets the summary.
        /// </summary>
        public string summary { get; set; }

        /// <summary>
        /// Gets or sets the download count.
        /// </summary>
        public decimal downloadCount { get; set; }

        /// <summary>
        /// Gets or sets the attachments.
        /// </summary>
        public List<Attachment> attachments { get; set; }

        /// <summary>
        /// Gets or sets the latest files.
        /// </summary>
        public List<LatestFile> latestFiles { get; set; }
    }

    /// <summary>
    /// An attachment (picture) of an addon.
    /// </summary>
    public class Attachment
    {
        /// <summary>
        /// Gets or sets a value indicating whether this is the addon's default attachment.
        /// </summary>
        public bool isDefault { get; set; }

        /// <summary>
        /// Gets or sets the thumbnail url.
        /// </summary>
        public string thumbnailUrl { get; set; }
    }

    /// <summary>
    /// A file of an addon.
    /// </summary>
    public class LatestFile
    {
        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        public string displayName { get; set; }

        /// <summary>
        /// Gets or sets the file name.
        /// </summary>
        public string fileName { get; set; }

        /// <summary>
        /// Gets or sets the file date.
        /// </summary>
        public string fileDate { get; set; }

        /// <summary>
        /// Gets or sets the file length.
        /// </summary>
        public long fileLength { get; set; }

        /// <summary>
        /// Gets or sets the release type (1 release, 2 beta, 3 alpha).
        /// </summary>
        public int releaseType { get; set; }

        /// <summary>
        /// Gets or sets the download url.
        /// </summary>
        public string downloadUrl { get; set; }

        /// <summary>
        /// Gets or sets the game versions.
        /// </summary>
        public List<string> gameVersion { get; set; }

        /// <summary>
        /// Gets or sets the game version flavor.
        /// </summary>
        public string gameVersionFlavor { get; set; }

        /// <summary>
        /// Gets or sets the modules.
        /// </summary>
        public List<Module> modules { get; set; }
    }

    /// <summary>
    /// A module (AddOns folder) of a file.
    /// </summary>
    public class Module
    {
        /// <summary>
        /// Gets or sets the folder name.
        /// </summary>
        public string foldername { get; set; }
    }
}
