namespace AddonsDuck
{
    /// <summary>
    /// A category of the addons service.
    /// </summary>
    public class Category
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
        /// Gets or sets the game id.
        /// </summary>
        public int gameId { get; set; }

        /// <summary>
        /// Gets or sets the parent category id, null for the game's root.
        /// </summary>
        public int? parentGameCategoryId { get; set; }
    }
}
