/*
 * Implements the main window of an addon browser. It fetches a category tree and paged addon
 * search results as JSON from a REST service, keeps one release file per addon for the selected
 * game flavor, and binds the result to the grid. Shared fields hold the current category, page
 * offset, flavor and installed-addon path; each search handler resets or advances them, then calls
 * AddonSearch, FilterAddons and showAddons in that order. Downloads go into a local addons/ cache
 * and can then be extracted into the addon path. Icons are fetched asynchronously and cached under
 * icons/.
 */
using Ionic.Zip;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace AddonsDuck
{
    /// <summary>
    /// AddonsDuck class.
    /// </summary>
    public partial class AddonsDuck : Form
    {
        #region Fields

        /// <summary>
        /// The base url
        /// </summary>
        private string baseUrl = "https://addons-ecs.forgesvc.net";

        /// <summary>
        /// The addon path
        /// </summary>
        private string addonPath = "";

        //分页
        /// <summary>
        /// The addons display
        /// </summary>
        private List<AddonDisplay> _addonsDisplay;

        /// <summary>
        /// The pagesize
        /// </summary>
        private int pagesize = 20;

        /// <summary>
        /// The index
        /// </summary>
        private int index = 0;

        /// <summary>
        /// The categoryid
        /// </summary>
        private int categoryid = 0;

        /// <summary>
        /// The game version flavor
        /// </summary>
        private string gameVersionFlavor;

        /// <summary>
        /// The json addons
        /// </summary>
        private string jsonAddons = "";

        /// <summary>
        /// The autounzip
        /// </summary>
        private string autounzip = "1";

        /// <summary>
        /// The progress
        /// </summary>
        IProgress<int> progress;

        /// <summary>
        /// The scan local addons
        /// </summary>
        private string scanlocal = "0";

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AddonsDuck"/> class.
        /// </summary>
        public AddonsDuck()
        {
            // Builds the designer controls and columns; the grid must exist before the next line
            // can configure it.
            InitializeComponent();
            // With auto-generation off, only the designer columns appear, each filled from the
            // AddonDisplay property named by its DataPropertyName. This must be set before any
            // DataSource is assigned.
            this.grid_addons.AutoGenerateColumns = false;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Adds the search.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <param name="_index">The index.</param>
        /// <param name="gameVersionFlavor">The game version flavor.</param>
        /// <param name="pagesize">The pagesize.</param>
        /// <param name="searchFilter">The search filter.</param>
        /// <returns>A Task.</returns>
        private async Task<string> AddonSearch(int categoryId, int _index, string gameVersionFlavor, int pagesize = 0,
            string searchFilter = "")
        {
            // A new client is built per call from baseUrl. AddonsDuck_Load overwrites that field
            // from config, so searches only reach the configured server after Load has run.
            var _client = new RestClient(this.baseUrl);
            _client.Timeout = -1;
            // gameId is fixed at 1, the same game id LoadCategory keeps when it filters
            // categories.
            var url = string.Format("/api/v2/addon/search?categoryId={0}&gameId=1&index={1}", categoryId, _index);
            if (!string.IsNullOrEmpty(searchFilter))
            {
                url += string.Format("&searchFilter={0}", searchFilter);
            }

            // A pagesize of 0 leaves pageSize out of the query, so the server's default page
            // length applies.
            if (pagesize != 0)
            {
                url += string.Format("&pageSize={0}", pagesize);
            }

            if (gameVersionFlavor != "")
            {
                url += string.Format("&gameVersionFlavor={0}", gameVersionFlavor);
            }

            var request = new RestRequest(url, Method.GET);
            // Moves the thin progress bar to 80 before the request. progress is only created in
            // AddonsDuck_Load, so this method must not run before Load. showAddons later reports 0
            // to reset the bar.
            progress.Report(80);
            var response = await _client.ExecuteGetAsync(request);
            // On a failed status the method returns null. Every caller checks for null or empty
            // and stops, so the grid keeps its previous page.
            if (response.IsSuccessful)
            {
                return response.Content;
            }

            return null;
        }

        /// <summary>
        /// Locals the zip.
        /// </summary>
        /// <param name="zipPath">The zip path.</param>
        /// <param name="zipname">The zipname.</param>
        /// <returns>A bool.</returns>
        private bool IsZipExist(string zipPath, string zipname)
        {
            // The name is appended without a separator, so zipPath must already end with one, as
            // the "addons/" argument does.
            return System.IO.File.Exists(zipPath + zipname);
        }

        /// <summary>
        /// Adds the filter addons.
        /// </summary>
        /// <param name="addonsJson">The addons json.</param>
        private void FilterAddons(string addonsJson)
        {
            // The list is replaced, not cleared, so the grid's DataSource can be reassigned to a
            // fresh object for each page.
            _addonsDisplay = new List<AddonDisplay>();
            var addons = JsonConvert.DeserializeObject<List<Addon>>(addonsJson);
            foreach (var addon in addons)
            {
                // Takes the first file whose releaseType is 1 and whose flavor matches the
                // selected one. Addons with no such file are dropped, so a page can show fewer
                // rows than pagesize.
                var file = addon.latestFiles
                    .FindAll(x => x.releaseType == 1)
                    .Find(x => x.gameVersionFlavor == gameVersionFlavor);
                // The gameVersion value below falls back to the flavor name when the file lists no
                // versions, and iconurl is the default attachment's thumbnail or empty. An empty
                // iconurl later tells ShowAddonIcon to keep the column's default image.
                if (file != null)
                {
                    var addonDis = new AddonDisplay()
                    {
                        id = addon.id,
                        name = addon.name,
                        displayName = file.displayName,
                        summary = addon.summary,
                        downloadCount = FormatNum(addon.downloadCount),
                        gameVersion = file.gameVersion.Count == 0 ? file.gameVersionFlavor : file.gameVersion[0],
                        gameVersionFlavor = file.gameVersionFlavor,
                        downloadUrl = file.downloadUrl,
                        modules = file.modules,
                        fileDate = DateStringFromNow(DateTime.Parse(file.fileDate)),
                        fileName = file.fileName,
                        fileLength = FormatNum(file.fileLength),
                        iconurl = addon.attachments.Count > 0
                            ? addon.attachments.Find(x => x.isDefault) != null
                                ? addon.attachments.Find(x => x.isDefault).thumbnailUrl
                                : ""
                            : "",
                    };
                    _addonsDisplay.Add(addonDis);
                }
            }
        }

        /// <summary>
        /// Shows the addons.
        /// </summary>
        private void showAddons()
        {
            // ScanLocal must run before binding, because it sets islocal on the objects the grid
            // will display. ShowAddonIcon must run after binding, because it walks the grid rows.
            ScanLocal();
            grid_addons.DataSource = _addonsDisplay;
            ShowAddonIcon();
            progress.Report(0);
        }

        /// <summary>
        /// Handles the Click event of the btnChoicewowPath control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btn_choicewowPath_Click(object sender, EventArgs e)
        {
            var folderDlg = new FolderBrowserDialog();
            folderDlg.Description = @"choice folder path...";
            if (folderDlg.ShowDialog() == DialogResult.OK)
            {
                DirectoryInfo d = new DirectoryInfo(folderDlg.SelectedPath);
                FileInfo[] Files = d.GetFiles();
                bool isWow = false;
                foreach (var file in Files)
                {
                    // Only the top-level files of the chosen folder are checked, by exact file
                    // name, for the game launcher executable.
                    if (file.Name == "World of Warcraft Launcher.exe")
                    {
                        isWow = true;
                    }
                }

                // The check only warns; the path is still stored below.
                if (!isWow)
                {
                    MessageBox.Show("   这不是一个wow目录   ");
                }

                // The addon path depends on the flavor selected at the moment of the click. A
                // flavor other than the two listed leaves addonPath unchanged.
                switch (gameVersionFlavor)
                {
                    case "wow_classic":
                        addonPath = d.FullName + "/_classic_/Interface/AddOns";
                        break;
                    case "wow_retail":
                        addonPath = d.FullName + "/_retail_/Interface/AddOns";
                        break;
                }

                //设置App.Config 
                System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                // Writes to the executable's config file. Both keys must already exist there,
                // because the Settings indexer returns null for a missing key.
                config.AppSettings.Settings["addonPath"].Value = addonPath;
                config.AppSettings.Settings["wowPath"].Value = d.FullName;
                config.Save();
                txt_wowpath.Text = d.FullName;
            }
        }

        /// <summary>
        /// Scans the local.
        /// </summary>
        private void ScanLocal()
        {
            // When the folder is missing, the method warns and returns, so every row keeps islocal
            // false.
            if (!Directory.Exists(addonPath))
            {
                MessageBox.Show("本地插件扫描失败，请设置正确的wow路径");
                return;
            }

            DirectoryInfo directory = new DirectoryInfo(addonPath);
            // An addon counts as installed if any of its module folder names matches a subfolder
            // of the AddOns directory, ignoring case. For example, module "Details" matches a
            // folder "details". islocal is only ever set to true here, which works because
            // FilterAddons builds new objects for each page.
            foreach (var dir in directory.GetDirectories())
            {
                foreach (var addon in _addonsDisplay)
                {
                    if (addon.modules.FindIndex(x => x.foldername.ToUpper() == dir.Name.ToUpper()) >= 0)
                    {
                        addon.islocal = true;
                    }
                }
            }
        }

        /// <summary>
        /// Grids the addons cell content click.
        /// </summary>
        /// <param name="sender">The object sender.</param>
        /// <param name="e">The e.</param>
        private void grid_addons_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only clicks on the download button column act. CurrentRow is the clicked row because
            // selection is single and full-row.
            if (e.ColumnIndex == grid_addons.Columns["op"].Index)
            {
                // Path.GetFileName keeps only the last segment of the server-supplied file name,
                // so the zip lands directly in the addons/ cache folder.
                var fileName = Path.GetFileName(grid_addons.CurrentRow.Cells["fileName"].Value.ToString());
                string url = grid_addons.CurrentRow.Cells["downloadUrl"].Value.ToString();
                tls_progressbar.Visible = true;
                // The download runs on the UI thread, so extraction below starts only after it has
                // returned.
                DownloadZip(url, "addons/", fileName, this.tls_progressbar, this.tls_lable);
                // Extraction happens only when the autounzip setting is exactly "1".
                if (autounzip == "1")
                {
                    Unzip(fileName, addonPath, this.tls_progressbar, this.tls_lable);
                }

                tls_progressbar.Visible = false;
            }
        }

        /// <summary>
        /// Downloads the zip.
        /// </summary>
        /// <param name="URL">The url.</param>
        /// <param name="path">The path.</param>
        /// <param name="filename">The filename.</param>
        /// <param name="prog">The prog.</param>
        /// <param name="lable">The lable.</param>
        private void DownloadZip(string URL, string path, string filename, ToolStripProgressBar prog, ToolStripLabel lable)
        {
            try
            {
                // A zip already in the cache is not downloaded again. Only fully downloaded files
                // carry the final name, because of the .part rename below.
                if (IsZipExist(path, filename)) return;
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                HttpWebRequest Myrq = (HttpWebRequest)HttpWebRequest.Create(URL);
                HttpWebResponse myrp = (HttpWebResponse)Myrq.GetResponse();
                // ContentLength from the response header is the total that progress and the
                // completion check are measured against.
                long totalBytes = myrp.ContentLength;
                if (prog != null)
                {
                    prog.Maximum = (int)totalBytes;
                }

                Stream st = myrp.GetResponseStream();
                // Data goes to a temporary .part file so that an interrupted transfer never takes
                // the cache name checked by IsZipExist.
                Stream so = new FileStream(path + filename + ".part", FileMode.Create);
                long totalDownloadedByte = 0;
                byte[] by = new byte[1024];
                int osize = st.Read(by, 0, by.Length);
                while (osize > 0)
                {
                    totalDownloadedByte = osize + totalDownloadedByte;
                    // DoEvents lets the form repaint and react to input while this synchronous
                    // loop runs on the UI thread.
                    Application.DoEvents();
                    so.Write(by, 0, osize);
                    if (prog != null)
                    {
                        prog.Value = (int)totalDownloadedByte;
                    }

                    osize = st.Read(by, 0, by.Length);

                    // Percent is floored. For example, 512 of 2048 bytes gives 25, and 2047 of
                    // 2048 gives 99.
                    double percent = Math.Floor((float)totalDownloadedByte / (float)totalBytes * 100);
                    lable.Text = filename + "下载进度" + percent + "%";
                    Application.DoEvents();
                }

                lable.Text = "[" + filename + "]下载完成。";
                prog.Value = 0;
                so.Close();
                st.Close();
                // The rename happens only when the byte count equals ContentLength. Otherwise the
                // .part file stays behind and the next click downloads again.
                if (totalDownloadedByte == totalBytes)
                {
                    File.Move(path + filename + ".part", path + filename);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Handles the Load event of the AddonsDuck control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void AddonsDuck_Load(object sender, EventArgs e)
        {
            // Each key read here must exist in appSettings; a missing key makes the indexer return
            // null and ToString throw.
            var copyright = ConfigurationManager.AppSettings["copyright"].ToString();
            this.Text += copyright == "1" ? "          by示例用户@示例服务器" : "";
            this.baseUrl = System.Configuration.ConfigurationManager.AppSettings["baseUrl"].ToString();
            this.txt_wowpath.Text = System.Configuration.ConfigurationManager.AppSettings["wowPath"].ToString();
            this.addonPath = System.Configuration.ConfigurationManager.AppSettings["addonPath"].ToString();
            this.autounzip = System.Configuration.ConfigurationManager.AppSettings["autounzip"].ToString();
            this.scanlocal = System.Configuration.ConfigurationManager.AppSettings["scanlocal"].ToString();
            // Progress<int> runs its callback on the context it was created on, here the UI
            // thread, so the bar can be updated even when Report is called after an await.
            progress = new Progress<int>(progressValue =>
                this.progressBarWebrequest.Value = progressValue);
            // Setting the selection raises SelectedIndexChanged, which runs the first search. That
            // is why progress and the settings must already be set on the lines above.
            cbb_gameVersionFlavor.SelectedItem = "wow_classic";
            // The category request is synchronous, so the form blocks until the tree is built.
            this.LoadCategory();
        }

        /// <summary>
        /// Formats the num.
        /// </summary>
        /// <param name="longnum">The longnum.</param>
        /// <returns>A string.</returns>
        private string FormatNum(decimal longnum)
        {
            // The comparisons are strict, so exactly 1000 prints "1000". Math.Round on a decimal
            // rounds halves to even: 1234567 gives 1.234567, which becomes "1.2M", and 1250 gives
            // 1.25, which becomes "1.2K".
            if (longnum > 1000000)
            {
                return System.Math.Round(longnum / 1000000, 1) + "M";
            }
            else if (longnum > 1000)
            {
                return System.Math.Round(longnum / 1000, 1) + "K";
            }
            else
            {
                return longnum.ToString();
            }
        }

        private void Unzip(string fileName, string targetFolder, ToolStripProgressBar prog, ToolStripLabel lable)
        {
            // Reads the zip from the same relative addons/ cache folder that DownloadZip writes
            // to.
            using (var zipFile = ZipFile.Read("addons/" + fileName))
            {
                if (prog != null)
                {
                    prog.Maximum = zipFile.Count;
                }

                prog.Value = 0;
                foreach (ZipEntry e in zipFile)
                {
                    // Entries whose path would resolve outside the target folder are skipped.
                    // Every other entry overwrites any existing file.
                    if (IsInsideFolder(targetFolder, e.FileName))
                    {
                        e.Extract(targetFolder, ExtractExistingFileAction.OverwriteSilently);
                    }
                    lable.Text = "解压..." + e.FileName;
                    Application.DoEvents();
                    // The bar advances once per entry, skipped ones included, so it reaches
                    // zipFile.Count at the end.
                    prog.Value++;
                }

                lable.Text = zipFile.Name + "解压完成。";
                prog.Value = 0;
            }
        }

        private static bool IsInsideFolder(string folder, string entryName)
        {
            // The base path gets exactly one trailing separator. Without it, a sibling such as
            // "C:/AddOns2/x" would pass a prefix test against "C:/AddOns".
            var basePath = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // GetFullPath collapses ".." segments. For example, "../evil.lua" combined with
            // "C:/AddOns/" becomes "C:/evil.lua", which fails the prefix check.
            var fullPath = Path.GetFullPath(Path.Combine(basePath, entryName));
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Rewrites the interface version in each .toc file found directly inside each subfolder of
        /// the addon path.
        /// </summary>
        private void UpdateAddonInterfaceVersion(string interfaceversion)
        {
            DirectoryInfo directory = new DirectoryInfo(addonPath);
            foreach (var dir in directory.GetDirectories())
            {
                foreach (FileInfo f in dir.GetFiles())
                {
                    if (f.Extension == ".toc")
                    {
                        var fileName = f.FullName;
                        string contents = System.IO.File.ReadAllText(fileName);
                        // ".*" does not cross a newline, so only the rest of each matching line is
                        // replaced. For example, "## Interface: 11302" becomes "## Interface:
                        // 11305" for the argument "11305".
                        contents = Regex.Replace(contents, "Interface: .*", string.Format("Interface: {0}", interfaceversion));
                        File.WriteAllText(fileName, contents);
                    }
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the btn_nextpage control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private async void btn_nextpage_Click(object sender, EventArgs e)
        {
            // Requests the page at offset index + pagesize. index is advanced only after a
            // successful response, so a failed request leaves the current page and offset as they
            // were. For example, with index 0 and pagesize 20, the request uses 20 and index then
            // becomes 20.
            jsonAddons = await AddonSearch(categoryid, index + pagesize, gameVersionFlavor, pagesize);
            if (String.IsNullOrEmpty(jsonAddons))
            {
                return;
            }

            FilterAddons(jsonAddons);
            showAddons();
            index += pagesize;
        }

        /// <summary>
        /// Handles the Click event of the btn_previouspage control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private async void btn_previouspage_Click(object sender, EventArgs e)
        {
            // With index 0 and pagesize 20 the new offset would be -20, so nothing is requested.
            // With index 20 the request uses offset 0.
            if (index - pagesize < 0)
            {
                return;
            }

            jsonAddons = await AddonSearch(categoryid, index - pagesize, gameVersionFlavor, pagesize);
            if (String.IsNullOrEmpty(jsonAddons))
            {
                return;
            }

            FilterAddons(jsonAddons);
            showAddons();
            index -= pagesize;
        }

        /// <summary>
        /// Adds the addon icon.
        /// </summary>
        private void ShowAddonIcon()
        {
            foreach (DataGridViewRow row in grid_addons.Rows)
            {
                // Rows are matched to their icons by addon id, both in the icons/ cache file name
                // and as the async download's user state.
                var addonId = row.Cells["id"].Value.ToString();
                if (!String.IsNullOrEmpty(row.Cells["iconurl"].Value.ToString()))
                {
                    // A cached icon file is used directly. Otherwise the icon is downloaded and
                    // wc_DownloadDataCompleted fills the cell later.
                    if (System.IO.File.Exists("icons/" + addonId))
                    {
                        row.Cells["icon"].Value = Image.FromFile("icons/" + addonId);
                    }
                    else
                    {
                        using (WebClient wc = new WebClient())
                        {
                            wc.DownloadDataCompleted +=
                                new DownloadDataCompletedEventHandler(wc_DownloadDataCompleted);
                            // The id string passed as user state is what the completion handler
                            // parses and compares against row ids.
                            wc.DownloadDataAsync(
                                new Uri(row.Cells["iconurl"].Value.ToString()),
                                addonId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the btn_reload control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private async void btn_reload_Click(object sender, EventArgs e)
        {
            // A reload always restarts at offset 0 for the current category and flavor.
            _addonsDisplay = null;
            index = 0;
            jsonAddons = await AddonSearch(categoryid, 0, gameVersionFlavor, pagesize);
            if (String.IsNullOrEmpty(jsonAddons))
            {
                return;
            }

            FilterAddons(jsonAddons);
            showAddons();
        }

        /// <summary>
        /// Dates the from now.
        /// </summary>
        /// <param name="dt">The dt.</param>
        /// <returns>A string.</returns>
        public static string DateStringFromNow(DateTime dt)
        {
            // A time in the future gives a negative span and falls through to "1秒前".
            TimeSpan span = DateTime.Now - dt;
            // Exactly 60 days is not above 60 and yields "1个月前".
            if (span.TotalDays > 60)
            {
                return "很久以前";
            }
            else if (span.TotalDays > 30)
            {
                return "1个月前";
            }
            else if (span.TotalDays > 14)
            {
                return "2周前";
            }
            else if (span.TotalDays > 7)
            {
                return "1周前";
            }
            else if (span.TotalDays > 1)
            {
                // Whole days are floored, so 1.5 days gives "1天前" and 3.9 days gives "3天前".
                return string.Format("{0}天前", (int)Math.Floor(span.TotalDays));
            }
            else if (span.TotalHours > 1)
            {
                // The tests are strict. Exactly one hour fails this test and yields "60分钟前".
                return string.Format("{0}小时前", (int)Math.Floor(span.TotalHours));
            }
            else if (span.TotalMinutes > 1)
            {
                return string.Format("{0}分钟前", (int)Math.Floor(span.TotalMinutes));
            }
            else if (span.TotalSeconds >= 1)
            {
                return string.Format("{0}秒前", (int)Math.Floor(span.TotalSeconds));
            }
            else
            {
                return "1秒前";
            }
        }

        /// <summary>
        /// Loads the category.
        /// </summary>
        private void LoadCategory()
        {
            var _client = new RestClient(this.baseUrl);
            _client.Timeout = -1;
            var request = new RestRequest("/api/v2/category", Method.GET);
            var response = _client.Execute(request).Content;
            // Only categories for game id 1 are kept. The root is the entry with no parent, and
            // there must be exactly one usable root, because Find returns null when none matches.
            var category = JsonConvert.DeserializeObject<List<Category>>(response).FindAll(x => x.gameId == 1);
            var rootNode = category.Find(t => t.parentGameCategoryId == null);
            TreeNode root = new TreeNode();
            // Node Name holds the category id as a string; treeViewCategory_AfterSelect parses it
            // back.
            root.Name = rootNode.id.ToString();
            root.Text = rootNode.name.ToString();
            treeViewCategory.Nodes.Add(root);
            GetSubNodes(root, category, rootNode.id);
            treeViewCategory.ExpandAll();
            // The handler is attached only after the tree is built and expanded, so it runs only
            // for selections made afterwards.
            treeViewCategory.AfterSelect += treeViewCategory_AfterSelect;
        }

        /// <summary>
        /// Binds the specified par node.
        /// </summary>
        /// <param name="parNode">The par node.</param>
        /// <param name="list">The list.</param>
        /// <param name="nodeId">The node id.</param>
        private void GetSubNodes(TreeNode parNode, List<Category> list, int nodeId)
        {
            // Recurses depth-first, adding each category's children in ascending id order under
            // their parent node.
            var subCategory = list.FindAll(t => t.parentGameCategoryId == nodeId).OrderBy(t => t.id);
            foreach (var subItem in subCategory)
            {
                TreeNode subNode = new TreeNode();
                subNode.Name = subItem.id.ToString();
                subNode.Text = subItem.name;
                parNode.Nodes.Add(subNode);
                GetSubNodes(subNode, list, subItem.id);
            }
        }

        /// <summary>
        /// Handles the AfterSelect event of the treeViewCategory control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="TreeViewEventArgs"/> instance containing the event data.</param>
        private async void treeViewCategory_AfterSelect(object sender, TreeViewEventArgs e)
        {
            var node = treeViewCategory.SelectedNode;
            // A node whose id is 1 is sent as categoryId 0; any other node sends its own id.
            categoryid = (int.Parse(node.Name) == 1 ? 0 : int.Parse(node.Name));
            index = 0;
            // Picking a category re-enables the paging buttons that a text search disables.
            btn_previouspage.Enabled = true;
            btn_nextpage.Enabled = true;
            jsonAddons = await AddonSearch(categoryid, 0, gameVersionFlavor, pagesize);
            if (String.IsNullOrEmpty(jsonAddons))
            {
                return;
            }

            FilterAddons(jsonAddons);
            showAddons();
        }

        /// <summary>
        /// Handles the KeyPress event of the txtSearchfilter control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyPressEventArgs"/> instance containing the event data.</param>
        private async void txt_searchfilter_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyPress fires before the typed character reaches Text, so the first key typed into
            // an empty box does nothing.
            if (string.IsNullOrEmpty(txt_searchfilter.Text))
            {
                return;
            }

            // Any key pressed with text present resets category and offset and turns paging off.
            // Only Enter, seen as '\r', actually runs the search.
            categoryid = 0;
            index = 0;
            btn_previouspage.Enabled = false;
            btn_nextpage.Enabled = false;
            if (e.KeyChar == '\r')
            {
                jsonAddons = await AddonSearch(categoryid, 0, gameVersionFlavor, pagesize, txt_searchfilter.Text);
                if (String.IsNullOrEmpty(jsonAddons))
                {
                    return;
                }

                FilterAddons(jsonAddons);
                showAddons();
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the cbb_gameVersionFlavor control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private async void cbb_gameVersionFlavor_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Updates the shared flavor that FilterAddons matches against, and rebuilds addonPath
            // from the displayed game path. A flavor other than the two listed keeps the previous
            // addonPath.
            gameVersionFlavor = cbb_gameVersionFlavor.Text.Trim();
            switch (gameVersionFlavor)
            {
                case "wow_classic":
                    addonPath = txt_wowpath.Text + "/_classic_/Interface/AddOns";
                    break;
                case "wow_retail":
                    addonPath = txt_wowpath.Text + "/_retail_/Interface/AddOns";
                    break;
            }

            index = 0;
            // The current category is kept, but the offset restarts at 0 and any search text is
            // ignored.
            jsonAddons = await AddonSearch(categoryid, 0, gameVersionFlavor, pagesize, "");
            if (String.IsNullOrEmpty(jsonAddons))
            {
                return;
            }

            FilterAddons(jsonAddons);
            showAddons();
        }
        private void wc_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            // Failed or cancelled icon downloads are ignored, so those rows keep the column's
            // default image.
            if ((e.Error == null) && (!e.Cancelled))
            {
                SaveIcon(e.Result, int.Parse((string)e.UserState));
                foreach (DataGridViewRow row in grid_addons.Rows)
                {
                    // Compares each row's id as a string with the user state from ShowAddonIcon,
                    // and sets the image on every matching row.
                    if (row.Cells["id"].Value.ToString() == (string)e.UserState)
                    {
                        row.Cells["icon"].Value = Image.FromStream(new MemoryStream(e.Result));
                    }
                }
            }

        }
        private void SaveIcon(byte[] imagebyte, int addonid)
        {
            Image image = Image.FromStream(new MemoryStream(imagebyte));
            if (!Directory.Exists("icons"))
            {
                Directory.CreateDirectory("icons");
            }

            // Saves under icons/ with the bare addon id as the file name, which is the path
            // ShowAddonIcon checks before downloading.
            image.Save("icons/" + addonid.ToString());
            image.Dispose();
        }
        #endregion
    }
}
