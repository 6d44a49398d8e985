/*
 * Tests the AddonsDuck form's rules for shortening numbers, wording dates relative to now,
 * filtering the addon list by flavour, reusing and unpacking downloaded zips, paging, and scanning
 * local addons. The form's private members are reached by name through reflection or DuckSession,
 * so renaming one fails only when the tests run. Tests that change the UI wait with
 * DuckSession.PumpUntil, passing a condition and a label for it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace AddonsDuck.Tests
{
    public class RulesTests
    {
        [Fact]
        public void FormatNumShortensThousandsAndMillions()
        {
            using (var form = new AddonsDuck())
            {
                // GetMethod returns null if FormatNum is renamed or made static, and the Invoke
                // call on the next line then throws.
                var formatNum = typeof(AddonsDuck).GetMethod("FormatNum", BindingFlags.NonPublic | BindingFlags.Instance);
                Func<decimal, string> format = n => (string)formatNum.Invoke(form, new object[] { n });
                // A value of 1000 keeps all its digits, and 1,000,000 is expected as 1000K, not
                // 1M. The M suffix only starts above one million, and 2,345,678 shows one decimal
                // as 2.3M.
                Assert.Equal("1000", format(1000));
                Assert.Equal("1.5K", format(1500));
                Assert.Equal("1000K", format(1000000));
                Assert.Equal("2.3M", format(2345678));
            }
        }

        [Fact]
        public void DateStringFromNowNamesTheSpanInCoarseSteps()
        {
            // Every offset is taken from this one instant. The half units in -3.5 days, -5.5 hours
            // and so on keep each case away from a unit boundary, so the time that passes between
            // calls cannot change the expected text.
            var now = DateTime.Now;
            Assert.Equal("很久以前", AddonsDuck.DateStringFromNow(now.AddDays(-61)));
            Assert.Equal("1个月前", AddonsDuck.DateStringFromNow(now.AddDays(-31)));
            Assert.Equal("2周前", AddonsDuck.DateStringFromNow(now.AddDays(-15)));
            Assert.Equal("1周前", AddonsDuck.DateStringFromNow(now.AddDays(-8)));
            Assert.Equal("3天前", AddonsDuck.DateStringFromNow(now.AddDays(-3.5)));
            Assert.Equal("5小时前", AddonsDuck.DateStringFromNow(now.AddHours(-5.5)));
            Assert.Equal("7分钟前", AddonsDuck.DateStringFromNow(now.AddMinutes(-7.5)));
            Assert.Equal("30秒前", AddonsDuck.DateStringFromNow(now.AddSeconds(-30.5)));
            // A time five seconds in the future is expected to read as one second ago.
            Assert.Equal("1秒前", AddonsDuck.DateStringFromNow(now.AddSeconds(5)));
        }

        [Fact]
        public void FilterAddonsKeepsReleaseFilesOfTheFlavourWithFallbacks()
        {
            using (var duck = new DuckSession())
            {
                var shown = duck.Field<List<AddonDisplay>>("_addonsDisplay");
                // These two addons are expected to be filtered out of the list shown for the
                // default flavour.
                Assert.DoesNotContain(shown, a => a.name == "Unit Frames Plus" || a.name == "Portal Buttons");
                Assert.Equal("wow_classic", shown.Single(a => a.name == "Pet Trainer").gameVersion);
                // An addon without a thumbnail is expected to get an empty icon URL.
                Assert.Equal("", shown.Single(a => a.name == "Quest Log Plus").iconurl);
                Assert.EndsWith("/thumbnails/2001.png", shown.Single(a => a.name == "Auctioneer Duck").iconurl);
                Assert.Equal("98M", shown.Single(a => a.name == "Boss Timers").downloadCount);

                // Choosing the retail flavour reloads the list, so the test waits until a
                // retail-only addon appears.
                duck.Field<ToolStripComboBox>("cbb_gameVersionFlavor").SelectedItem = "wow_retail";
                DuckSession.PumpUntil(() => duck.Names.Contains("Gold Tracker"), "the retail addons");
                Assert.Equal("Boss Timers 9.0.5", duck.Row("Boss Timers").Cells["displayName"].Value);
            }
        }

        [Fact]
        public void APresentZipIsNotFetchedAgainAndEntriesOutsideTheAddOnsFolderAreSkipped()
        {
            using (var duck = new DuckSession())
            {
                Directory.CreateDirectory("addons");
                // The zip is created under the file name the download would use, so the form
                // should unpack this copy instead of fetching it.
                using (var zip = ZipFile.Open("addons/AuctioneerDuck-8.2.1-wow_classic.zip", ZipArchiveMode.Create))
                {
                    zip.CreateEntry("Present/Present.toc");
                    // This entry's path climbs out of the extraction folder.
                    zip.CreateEntry("../outside.lua");
                }

                duck.Download("Auctioneer Duck");
                Assert.True(File.Exists(Path.Combine(duck.AddOns("_classic_"), "Present/Present.toc")));
                // Only the folder from the existing zip may end up in the AddOns folder.
                Assert.Equal(new[] { "Present" }, Directory.GetFileSystemEntries(duck.AddOns("_classic_")).Select(Path.GetFileName));
                Assert.False(File.Exists(Path.Combine(duck.AddOns("_classic_"), "../outside.lua")));
            }
        }

        [Fact]
        public void EmptySearchAndPreviousOnTheFirstPageDoNothing()
        {
            using (var duck = new DuckSession())
            {
                var box = duck.Field<ToolStripTextBox>("txt_searchfilter");
                // Enter is sent while the search box is empty.
                duck.Call("txt_searchfilter_KeyPress", box, new KeyPressEventArgs('\r'));
                Assert.True(duck.Field<ToolStripButton>("btn_nextpage").Enabled);
                duck.Field<ToolStripButton>("btn_previouspage").PerformClick();
                // Waiting a full second gives any late page change time to show up.
                var second = DateTime.Now.AddSeconds(1);
                DuckSession.PumpUntil(() => DateTime.Now > second, "a second");
                Assert.Equal(0, duck.Field<int>("index"));
                Assert.Equal(FormTests.FirstClassicPage, duck.Names);
            }
        }

        [Fact]
        public void AMissingAddOnsFolderIsReportedAndNothingIsTicked()
        {
            // The callback gets the game folder and deletes the classic AddOns folder before the
            // form scans it.
            using (var duck = new DuckSession(game => Directory.Delete(Path.Combine(game, "_classic_"), true)))
            {
                Assert.Equal(new[] { "本地插件扫描失败，请设置正确的wow路径" }, duck.Messages);
                Assert.Equal(FormTests.FirstClassicPage, duck.Names);
            }
        }
    }
}
