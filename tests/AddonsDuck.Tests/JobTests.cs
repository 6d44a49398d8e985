using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AddonsDuck.Tests
{
    /// <summary>
    /// One test a job of the form, each through its own handlers against the addons service stand-in.
    /// </summary>
    public class JobTests
    {
        static readonly string[] firstClassicPage =
        {
            "Auctioneer Duck", "Bag Sorter", "Boss Timers", "Chat Tabs", "Damage Meter", "Mini Map Buttons", "Frost Helper",
            "Pet Trainer", "Quest Log Plus", "Loot Filter", "Raid Marks", "Whisper Box", "Cast Bar", "Party Frames",
            "World Map Coords", "Aspect Bar", "Bank Viewer", "Threat Meter",
        };

        [Fact]
        public void StartShowsTheSettingsTheGameCategoryTreeAndTheClassicAddons()
        {
            using (var duck = new DuckSession())
            {
                Assert.Equal("小鸭子呀          by示例用户@示例服务器", duck.Form.Text);
                Assert.Equal(duck.GameFolder, duck.Field<ToolStripStatusLabel>("txt_wowpath").Text);
                var root = Assert.Single(duck.Field<TreeView>("treeViewCategory").Nodes.Cast<TreeNode>());
                Assert.Equal("Addons", root.Text);
                Assert.Equal(
                    new[] { "Auction & Economy", "Bags & Inventory", "Boss Encounters", "Chat & Communication", "Combat", "Unit Frames", "Map & Minimap", "Class" },
                    root.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(new[] { "Mage", "Hunter" }, root.Nodes["1008"].Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal("wow_classic", duck.Field<ToolStripComboBox>("cbb_gameVersionFlavor").SelectedItem);
                Assert.Equal(firstClassicPage, duck.Names);
                Assert.Empty(duck.Messages);
            }
        }
    }
}
