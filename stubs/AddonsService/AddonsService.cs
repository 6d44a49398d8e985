// Stand-in for the CurseForge addons service, which can't be reached here: serves the few /api/v2 calls that
// AddonsDuck makes, from addons.json, with zips and thumbnails made at request time. Not the real service.
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace AddonsService
{
    /// <summary>
    /// The addons service stand-in.
    /// </summary>
    public class AddonsService
    {
        #region Fields

        /// <summary>
        /// The data read from addons.json
        /// </summary>
        private readonly Data data;

        /// <summary>
        /// The listener
        /// </summary>
        private readonly HttpListener listener = new HttpListener();

        #endregion

        /// <summary>
        /// Reads the data file.
        /// </summary>
        /// <param name="dataFile">The data file.</param>
        public AddonsService(string dataFile)
        {
            data = JsonConvert.DeserializeObject<Data>(File.ReadAllText(dataFile));
        }

        /// <summary>
        /// Runs the stand-in on a free port of 127.0.0.1, printing its address, until the process is ended.
        /// </summary>
        public static void Main()
        {
            var service = new AddonsService(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "addons.json"));
            Console.WriteLine(service.Start());
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Starts serving on a free port of 127.0.0.1.
        /// </summary>
        /// <returns>The base url.</returns>
        public string Start()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            var baseUrl = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(baseUrl + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
            return baseUrl;
        }

        /// <summary>
        /// Answers requests for as long as the listener runs.
        /// </summary>
        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        /// <summary>
        /// Answers one request.
        /// </summary>
        /// <param name="context">The context.</param>
        private void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            var site = request.Url.GetLeftPart(UriPartial.Authority);
            var path = request.Url.AbsolutePath.Split('/');
            byte[] body = null;
            try
            {
                if (request.Url.AbsolutePath == "/api/v2/category")
                {
                    body = Json(data.categories);
                }
                else if (request.Url.AbsolutePath == "/api/v2/addon/search")
                {
                    body = Json(Search(request.QueryString).Select(a => Shape(a, site)));
                }
                else if (path.Length == 5 && path[1] == "files")
                {
                    var file = data.addons.Single(a => a.id == int.Parse(path[2])).files[int.Parse(path[3])];
                    body = Zip(file);
                    response.ContentType = "application/zip";
                }
                else if (path.Length == 3 && path[1] == "thumbnails")
                {
                    body = Thumbnail(int.Parse(Path.GetFileNameWithoutExtension(path[2])));
                    response.ContentType = "image/png";
                }
            }
            catch (Exception)
            {
                body = null;
            }

            if (body == null)
            {
                response.StatusCode = 404;
                body = new byte[0];
            }

            // a fresh connection each request: Mono's client may reuse one that this listener has dropped
            response.KeepAlive = false;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }

        /// <summary>
        /// The addons of a search, skipped and taken by index and pageSize.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns>The addons.</returns>
        private IEnumerable<AddonData> Search(System.Collections.Specialized.NameValueCollection query)
        {
            var categoryId = int.Parse(query["categoryId"] ?? "0");
            var filter = query["searchFilter"] ?? "";
            var flavor = query["gameVersionFlavor"];
            return data.addons
                .Where(a => query["gameId"] == "1")
                .Where(a => categoryId == 0 || a.categoryId == categoryId)
                .Where(a => a.name.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)
                .Where(a => string.IsNullOrEmpty(flavor) || a.files.Any(f => f.flavor == flavor))
                .Skip(int.Parse(query["index"] ?? "0"))
                .Take(int.Parse(query["pageSize"] ?? "20"));
        }

        /// <summary>
        /// An addon in the service's JSON shape.
        /// </summary>
        /// <param name="addon">The addon.</param>
        /// <param name="site">The address the request came to.</param>
        /// <returns>The shaped addon.</returns>
        private object Shape(AddonData addon, string site)
        {
            return new
            {
                addon.id,
                addon.name,
                addon.summary,
                addon.downloadCount,
                attachments = new[] { new { isDefault = addon.defaultAttachment, thumbnailUrl = site + "/thumbnails/" + addon.id + ".png" } },
                latestFiles = addon.files.Select((f, i) => new
                {
                    id = addon.id * 100 + i,
                    displayName = addon.name + " " + f.version,
                    fileName = FileName(f),
                    fileDate = DateTime.UtcNow.AddDays(-f.daysAgo).ToString("o"),
                    fileLength = Zip(f).Length,
                    releaseType = f.releaseType,
                    downloadUrl = site + "/files/" + addon.id + "/" + i + "/" + FileName(f),
                    gameVersion = f.gameVersion,
                    gameVersionFlavor = f.flavor,
                    modules = f.modules.Select(m => new { foldername = m }),
                }),
            };
        }

        /// <summary>
        /// The zip of a file: a folder for each module, holding its .toc.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <returns>The zip's bytes.</returns>
        private static byte[] Zip(FileData file)
        {
            var version = file.gameVersion.Count > 0 ? file.gameVersion[0] : file.flavor == "wow_retail" ? "9.0.2" : "1.13.6";
            var interfaceVersion = version.Split('.').Select(int.Parse).Aggregate(0, (n, part) => n * 100 + part);
            using (var stream = new MemoryStream())
            {
                using (var zip = new ZipArchive(stream, ZipArchiveMode.Create))
                {
                    foreach (var module in file.modules)
                    {
                        using (var toc = new StreamWriter(zip.CreateEntry(module + "/" + module + ".toc").Open()))
                        {
                            toc.Write("## Interface: {0}\n## Title: {1}\n## Version: {2}\n", interfaceVersion, module, file.version);
                        }
                    }
                }

                return stream.ToArray();
            }
        }

        /// <summary>
        /// A thumbnail, one colour for each addon.
        /// </summary>
        /// <param name="addonId">The addon id.</param>
        /// <returns>The PNG's bytes.</returns>
        private static byte[] Thumbnail(int addonId)
        {
            using (var bitmap = new Bitmap(32, 32))
            using (var graphics = Graphics.FromImage(bitmap))
            using (var stream = new MemoryStream())
            {
                graphics.Clear(Color.FromArgb(255, addonId * 53 % 256, addonId * 97 % 256, addonId * 29 % 256));
                graphics.FillEllipse(Brushes.White, 8, 8, 16, 16);
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// The zip's name of a file.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <returns>The file name.</returns>
        private static string FileName(FileData file)
        {
            return file.modules[0] + "-" + file.version + "-" + file.flavor + ".zip";
        }

        /// <summary>
        /// The JSON of a value, as UTF-8.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The bytes.</returns>
        private static byte[] Json(object value)
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value));
        }
    }

    /// <summary>
    /// The data file.
    /// </summary>
    public class Data
    {
        public List<Dictionary<string, object>> categories { get; set; }

        public List<AddonData> addons { get; set; }
    }

    /// <summary>
    /// An addon of the data file.
    /// </summary>
    public class AddonData
    {
        public int id { get; set; }

        public string name { get; set; }

        public string summary { get; set; }

        public long downloadCount { get; set; }

        public int categoryId { get; set; }

        public bool defaultAttachment { get; set; } = true;

        public List<FileData> files { get; set; }
    }

    /// <summary>
    /// A file of an addon in the data file.
    /// </summary>
    public class FileData
    {
        public string version { get; set; }

        public string flavor { get; set; }

        public int releaseType { get; set; }

        public List<string> gameVersion { get; set; }

        public double daysAgo { get; set; }

        public List<string> modules { get; set; }
    }
}
