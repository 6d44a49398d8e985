/*
 * These tests drive the real form through DuckSession against the local addons service, which
 * serves addons.json. Each test gets a fresh scratch game folder and working folder. It acts
 * through the form's controls, or calls its private handlers by reflection, and then pumps the
 * message loop until the grid shows the expected rows, since listings, icons and searches finish
 * asynchronously. Message boxes are closed by the session as they open and their texts are
 * collected, so a test can assert that none appeared or which one did.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace AddonsDuck.Tests
{
    /// <summary>
    /// What a user does with the form, each through its own handlers against the addons service stand-in.
    /// </summary>
    public class FormTests
    {
        /// <summary>
        /// The grid's names, in order, for the classic flavour's first page with no category or
        /// search filter. Several tests compare against it with SequenceEqual, so both order and
        /// count must match what the service and the form produce from addons.json.
        /// </summary>
        internal static readonly string[] FirstClassicPage =
        {
            "Auctioneer Duck", "Bag Sorter", "Boss Timers", "Chat Tabs", "Damage Meter", "Mini Map Buttons", "Frost Helper",
            "Pet Trainer", "Quest Log Plus", "Loot Filter", "Raid Marks", "Whisper Box", "Cast Bar", "Party Frames",
            "World Map Coords", "Aspect Bar", "Bank Viewer", "Threat Meter",
        };

        [Fact]
        public void StartShowsTheSettingsTheGameCategoryTreeAndTheClassicAddons()
        {
            // The session's constructor already pumped until the first listing appeared, so these
            // assertions can run at once.
            using (var duck = new DuckSession())
            {
                Assert.Equal("小鸭子呀          by示例用户@示例服务器", duck.Form.Text);
                Assert.Equal(duck.GameFolder, duck.Field<ToolStripStatusLabel>("txt_wowpath").Text);
                // Assert.Single fails unless the category tree has exactly one root node.
                var root = Assert.Single(duck.Field<TreeView>("treeViewCategory").Nodes.Cast<TreeNode>());
                Assert.Equal("Addons", root.Text);
                Assert.Equal(
                    new[] { "Auction & Economy", "Bags & Inventory", "Boss Encounters", "Chat & Communication", "Combat", "Unit Frames", "Map & Minimap", "Class" },
                    root.Nodes.Cast<TreeNode>().Select(n => n.Text));
                // Child nodes are looked up by key "1008", so this depends on the form keying
                // category nodes by their id as a string.
                Assert.Equal(new[] { "Mage", "Hunter" }, root.Nodes["1008"].Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal("wow_classic", duck.Field<ToolStripComboBox>("cbb_gameVersionFlavor").SelectedItem);
                Assert.Equal(FirstClassicPage, duck.Names);
                // Loading must open no message box, since the session records each one it closes.
                Assert.Empty(duck.Messages);
            }
        }

        [Fact]
        public void PickingACategoryListsItsAddonsAndTheRootListsThemAll()
        {
            using (var duck = new DuckSession())
            {
                var tree = duck.Field<TreeView>("treeViewCategory");
                // Setting SelectedNode raises the tree's selection handler, which reloads the
                // grid; 1005 is the Combat node's key.
                tree.SelectedNode = tree.Nodes[0].Nodes["1005"];
                DuckSession.PumpUntil(() => duck.Names.SequenceEqual(new[] { "Damage Meter", "Cast Bar", "Threat Meter" }), "the Combat addons");
                // Going back to the root must list the full first page again, not stay filtered to
                // Combat.
                tree.SelectedNode = tree.Nodes[0];
                DuckSession.PumpUntil(() => duck.Names.SequenceEqual(FirstClassicPage), "all addons");
            }
        }

        [Fact]
        public void SwitchingFlavourListsItsReleaseFilesAndAddOnsFolder()
        {
            using (var duck = new DuckSession())
            {
                var flavor = duck.Field<ToolStripComboBox>("cbb_gameVersionFlavor");
                // Paging forward before switching flavour, then paging again after switching back,
                // checks that a flavour switch leaves paging working.
                duck.Field<ToolStripButton>("btn_nextpage").PerformClick();
                DuckSession.PumpUntil(() => duck.Names.FirstOrDefault() == "Guild Roster Plus", "the second page");
                flavor.SelectedItem = "wow_retail";
                DuckSession.PumpUntil(() => duck.Names.Contains("Gold Tracker"), "the retail addons");
                Assert.DoesNotContain("Chat Tabs", duck.Names);
                Assert.Equal("9.0.2", duck.Row("Auctioneer Duck").Cells["gameVersion"].Value);
                // The service names a zip module-version-flavor.zip, so this name shows the row
                // now holds the retail file, version 8.3.0.
                Assert.Equal("AuctioneerDuck-8.3.0-wow_retail.zip", duck.Row("Auctioneer Duck").Cells["fileName"].Value);
                // The AddOns folder the form installs into follows the flavour: _retail_ here,
                // _classic_ after switching back.
                Assert.Equal(duck.AddOns("_retail_"), duck.Field<string>("addonPath"));
                flavor.SelectedItem = "wow_classic";
                DuckSession.PumpUntil(() => duck.Names.SequenceEqual(FirstClassicPage), "the classic addons");
                Assert.Equal("AuctioneerDuck-8.2.1-wow_classic.zip", duck.Row("Auctioneer Duck").Cells["fileName"].Value);
                Assert.Equal(duck.AddOns("_classic_"), duck.Field<string>("addonPath"));
                duck.Field<ToolStripButton>("btn_nextpage").PerformClick();
                DuckSession.PumpUntil(() => duck.Names.FirstOrDefault() == "Guild Roster Plus", "the second page again");
            }
        }

        [Fact]
        public void EnterInTheSearchBoxListsMatchingAddonsWithoutPaging()
        {
            using (var duck = new DuckSession())
            {
                var box = duck.Field<ToolStripTextBox>("txt_searchfilter");
                // A box narrower than this could not be typed in, so the width is checked as well
                // as the handler.
                Assert.True(box.TextBox.Width >= 100, "the search box is too narrow to type in");
                box.Text = "meter";
                // The handler is called directly with '\r', the character Enter produces, since no
                // real key event is sent.
                duck.Call("txt_searchfilter_KeyPress", box, new KeyPressEventArgs('\r'));
                DuckSession.PumpUntil(() => duck.Names.SequenceEqual(new[] { "Damage Meter", "Threat Meter" }), "the matching addons");
                // A search result is not paged, so both paging buttons must end disabled.
                Assert.False(duck.Field<ToolStripButton>("btn_previouspage").Enabled);
                Assert.False(duck.Field<ToolStripButton>("btn_nextpage").Enabled);
            }
        }

        [Fact]
        public void NextAndPreviousPageWalkThroughTheResults()
        {
            using (var duck = new DuckSession())
            {
                duck.Field<ToolStripButton>("btn_nextpage").PerformClick();
                DuckSession.PumpUntil(() => duck.Names.FirstOrDefault() == "Guild Roster Plus", "the second page");
                Assert.Equal(new[] { "Guild Roster Plus", "Dungeon Guide", "Action Bars", "Vendor Prices", "Tooltip Info", "Herb Finder" }, duck.Names);
                duck.Field<ToolStripButton>("btn_previouspage").PerformClick();
                DuckSession.PumpUntil(() => duck.Names.SequenceEqual(FirstClassicPage), "the first page");
            }
        }

        [Fact]
        public void ReloadFetchesTheFirstPageAgain()
        {
            using (var duck = new DuckSession())
            {
                duck.Field<ToolStripButton>("btn_nextpage").PerformClick();
                DuckSession.PumpUntil(() => duck.Names.FirstOrDefault() == "Guild Roster Plus", "the second page");
                // The folder is made after the form loaded, so only the reload can have seen it
                // and ticked the row.
                Directory.CreateDirectory(Path.Combine(duck.AddOns("_classic_"), "AuctioneerDuck"));
                duck.Field<ToolStripButton>("btn_reload").PerformClick();
                DuckSession.PumpUntil(() => duck.Names.SequenceEqual(FirstClassicPage), "the first page");
                Assert.True((bool)duck.Row("Auctioneer Duck").Cells["islocal"].Value);
                duck.Field<ToolStripButton>("btn_nextpage").PerformClick();
                DuckSession.PumpUntil(() => duck.Names.FirstOrDefault() == "Guild Roster Plus", "the second page again");
            }
        }

        [Fact]
        public void AddonsWhoseFoldersAreInstalledAreTicked()
        {
            using (var duck = new DuckSession(game =>
            {
                // With classic selected, the ChatTabs folder under _retail_ must not tick Chat
                // Tabs, as the expected list at the end shows.
                Directory.CreateDirectory(Path.Combine(game, "_classic_/Interface/AddOns/bagsorter"));
                Directory.CreateDirectory(Path.Combine(game, "_classic_/Interface/AddOns/BossTimers_Core"));
                Directory.CreateDirectory(Path.Combine(game, "_retail_/Interface/AddOns/ChatTabs"));
            }))
            {
                var ticked = duck.Grid.Rows.Cast<DataGridViewRow>().Where(r => (bool)r.Cells["islocal"].Value).Select(r => r.Cells["name"].Value);
                Assert.Equal(new[] { "Bag Sorter", "Boss Timers" }, ticked);
            }
        }

        [Fact]
        public void IconsAreShownSavedAndThenLoadedFromTheIconsFolder()
        {
            using (var duck = new DuckSession())
            {
                // Quest Log Plus is expected to get no thumbnail. Every other first-page addon
                // should get one 32 pixels wide, the size the service draws.
                var withIcons = FirstClassicPage.Where(name => name != "Quest Log Plus").ToList();
                DuckSession.PumpUntil(
                    () => withIcons.All(name => (duck.Row(name).Cells["icon"].Value as Image)?.Width == 32),
                    "the thumbnails");
                var id = duck.Row("Auctioneer Duck").Cells["id"].Value;
                Assert.True(File.Exists("icons/" + id));
                // One file per addon with an icon, named by addon id, in the working folder's
                // icons folder.
                Assert.Equal(withIcons.Count, Directory.GetFiles("icons").Length);
                using (var saved = new Bitmap(3, 3))
                {
                    // The icon is overwritten with a 3-pixel bitmap. If the reload then shows
                    // width 3, the form read the icon from disk rather than downloading it again.
                    saved.Save("icons/" + id);
                }

                duck.Field<ToolStripButton>("btn_reload").PerformClick();
                DuckSession.PumpUntil(() => (duck.Row("Auctioneer Duck").Cells["icon"].Value as Image)?.Width == 3, "the saved icon");

                // The second page shown and left before its icons arrive: they are saved under their own addons.
                var firstPage = duck.Field<string>("jsonAddons");
                // The form's search is called by reflection and returns a Task<string>. Pumping
                // until it completes lets any continuations posted to the form's thread run.
                var secondPage = (Task<string>)duck.Call("AddonSearch", 0, 20, "wow_classic", 20, "");
                DuckSession.PumpUntil(() => secondPage.IsCompleted, "the second page");
                // The second page is shown and then replaced at once by the first, so its icons
                // arrive after their rows are gone.
                duck.Call("FilterAddons", secondPage.Result);
                duck.Call("showAddons");
                duck.Call("FilterAddons", firstPage);
                duck.Call("showAddons");
                // Six more files means every second-page icon was still saved.
                DuckSession.PumpUntil(() => Directory.GetFiles("icons").Length == withIcons.Count + 6, "the second page's icons");
                // The first page's 3-pixel icon survives, so no late icon was written under the
                // wrong addon.
                Assert.Equal(3, ((Image)duck.Row("Auctioneer Duck").Cells["icon"].Value).Width);
            }
        }

        [Fact]
        public void DownloadSavesTheZipAndUnzipsItIntoTheAddOnsFolder()
        {
            using (var duck = new DuckSession())
            {
                // first from a service that closes the connection halfway through the zip, then again from the real one
                var url = (string)duck.Row("Auctioneer Duck").Cells["downloadUrl"].Value;
                // The real zip is fetched first, so the cut-off server can announce its full
                // length while sending only part of it.
                var zip = new WebClient().DownloadData(url);
                var cut = new TcpListener(IPAddress.Loopback, 0);
                cut.Start();
                Task.Run(() =>
                {
                    using (var client = cut.AcceptTcpClient())
                    {
                        var stream = client.GetStream();
                        // The request is read and discarded before any reply, so the client has
                        // finished sending.
                        stream.Read(new byte[4096], 0, 4096);
                        var head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + zip.Length + "\r\n\r\n");
                        stream.Write(head, 0, head.Length);
                        // Only half the announced bytes are written, then the using block closes
                        // the connection.
                        stream.Write(zip, 0, zip.Length / 2);
                    }
                });
                duck.Row("Auctioneer Duck").Cells["downloadUrl"].Value = "http://127.0.0.1:" + ((IPEndPoint)cut.LocalEndpoint).Port + "/cut.zip";
                // A short body must make the download throw.
                Assert.ThrowsAny<Exception>(() => duck.Download("Auctioneer Duck"));
                cut.Stop();
                duck.Row("Auctioneer Duck").Cells["downloadUrl"].Value = url;
                duck.Download("Auctioneer Duck");
                // The zip is saved under addons in the working folder, with the name the service
                // gave it.
                Assert.True(File.Exists("addons/AuctioneerDuck-8.2.1-wow_classic.zip"));
                var toc = File.ReadAllText(Path.Combine(duck.AddOns("_classic_"), "AuctioneerDuck/AuctioneerDuck.toc"));
                // The service builds this from the classic version 1.13.6:
                // ((0*100+1)*100+13)*100+6 = 11306.
                Assert.Contains("## Interface: 11306", toc);
                // The second module's folder exists too, so every module in the zip was unpacked,
                // not just the first.
                Assert.True(Directory.Exists(Path.Combine(duck.AddOns("_classic_"), "AuctioneerDuck_Scan")));
                Assert.EndsWith("解压完成。", duck.Field<ToolStripStatusLabel>("tls_lable").Text);
            }
        }

        [Fact]
        public void ChoosingTheGameFolderSavesAndShowsIt()
        {
            using (var duck = new DuckSession())
            {
                var other = duck.GameFolder + "-ptr";
                Directory.CreateDirectory(other);
                // The chosen folder gets the same launcher file the session's constructor puts in
                // the game folder. Without it the form rejects the folder, as the last step shows.
                File.WriteAllText(Path.Combine(other, "World of Warcraft Launcher.exe"), "");
                duck.ChooseGameFolder(other);
                Assert.Equal(other, duck.Field<ToolStripStatusLabel>("txt_wowpath").Text);
                var settings = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings;
                Assert.Equal(other, settings["wowPath"].Value);
                // The saved AddOns path is the chosen folder joined to the classic subpath with
                // forward slashes.
                Assert.Equal(other + "/_classic_/Interface/AddOns", settings["addonPath"].Value);
                Assert.Empty(duck.Messages);

                // The working folder holds no launcher file, so choosing it must raise exactly one
                // message and change nothing else asserted here.
                duck.ChooseGameFolder(Environment.CurrentDirectory);
                Assert.Equal(new[] { "   这不是一个wow目录   " }, duck.Messages);
            }
        }
    }
}
