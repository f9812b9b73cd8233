/*
 * Drives the tool window through its handlers and controls: each test opens a fresh tool with Open
 * or OpenReady, then checks the log, the session, the grid rows and the files under
 * App.DataFolder. Handlers are called by name on the UI thread with Call, except those that show a
 * modal dialog, which are started with Post so the test thread can find the dialog with Dialog and
 * press its buttons. Waits go through Until. The store file, Service.LstDataToGrid and the keyword
 * list in BaseConfig<FormTranslation>.Current are never reset between tests here, so tests compare
 * against counts taken beforehand rather than fixed totals.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MiniExcelLibs;
using Obsalin;
using Obsalin.SyviTia;
using Sunny.UI;
using Xunit;
using static Tests.Ui;

namespace Tests
{
    /// <summary>The tool window's jobs, run on the tool as the program opens it, against the stand-in site.</summary>
    public class JobTests
    {
        /// <summary>
        /// Reads store.json again on every access, so each assertion sees what the tool has written
        /// to disk at that moment.
        /// </summary>
        private static string Store => File.ReadAllText(Path.Combine(App.DataFolder, "store.json"));

        /// <summary>
        /// Counts the cookies the WebView2 cookie manager holds for the page now shown, running the
        /// lookup on the UI thread and blocking on its result.
        /// </summary>
        private static int Cookies(FrmSyviTia tool)
        {
            var browser = Get<AxBrowser>(tool, "Browser");
            return Do(() => browser.WebView.CoreWebView2.CookieManager.GetCookiesAsync(browser.WebView.Source.AbsoluteUri).Result.Count);
        }

        [Fact]
        public void StartUpLoadsTheListingTheListsAndTheStoredProspects()
        {
            // OpenReady returns only once Driver is set and nothing is processing, so the start-up
            // loading has finished before the checks below.
            var tool = OpenReady();
            var browser = Get<AxBrowser>(tool, "Browser");
            Assert.Contains("Toyota Avanza 2019", Do(() => browser.WebView.Text));
            Assert.True(Logged(tool, "Browser siap digunakan."));
            // "All" is the single list seeded into store.json by the Ui static constructor.
            Assert.Contains("All", Do(() => Get<UIComboTreeView>(tool, "SaveToList").Nodes.Cast<TreeNode>().Select(n => n.Text).ToList()));
            // "Stored listing" is the one prospect seeded into the store, so this row proves the
            // grid was filled from the store.
            Assert.Contains(Service.LstDataToGrid, r => r.Name == "Stored listing");
            Assert.True(Do(() => Get<UIButton>(tool, "BtnProses").Enabled));
        }

        [Fact]
        public void AddListAddsTheNameAndCancelAddsNothing()
        {
            var tool = OpenReady();
            var tree = Get<UIComboTreeView>(tool, "SaveToList");
            // Posted rather than called because the handler shows a modal dialog, and Invoke would
            // block the test thread until that dialog closed.
            Post(() => Call(tool, "BtnAddList_Click", null, null));
            var dialog = Dialog<FrmTambahLabelProspect>();
            // Single fails unless the dialog has exactly one TextBox, which takes the list name.
            Do(() => Descendants(dialog).OfType<TextBox>().Single().Text = "Dealers");
            Press(dialog, "OK");
            // The tree changes after the dialog closes, on the UI thread, so it is polled rather
            // than read once.
            Until(() => tree.Nodes.Cast<TreeNode>().Any(n => n.Text == "Dealers"));
            // The quoted name in the store's JSON shows the list was saved to disk, not only added
            // to the tree.
            Assert.Contains("\"Dealers\"", Store);

            // Counted before the second attempt, so Cancel is checked as "no change" whatever
            // lists earlier tests have added.
            var count = Do(() => tree.Nodes.Count);
            Post(() => Call(tool, "BtnAddList_Click", null, null));
            Press(Dialog<FrmTambahLabelProspect>(), "Cancel");
            // Waits for the dialog to close so the handler has returned before the nodes are
            // counted again.
            Until(() => Application.OpenForms.OfType<FrmTambahLabelProspect>().Count() == 0);
            Assert.Equal(count, Do(() => tree.Nodes.Count));
        }

        [Fact]
        public void RefreshRebuildsTheTreeFromTheStore()
        {
            var tool = OpenReady();
            var tree = Get<UIComboTreeView>(tool, "SaveToList");
            // Emptying the tree first means the final count can only come from the refresh.
            Do(() => tree.Nodes.Clear());
            Call(tool, "BtnRefreshList_Click", null, null);
            Until(() => Logged(tool, "Refresh Data is completed."));
            Assert.True(Logged(tool, "Refresh Data is running..."));
            // The expected count is read straight from ProspectLabel.SelectForItemList, so it
            // follows the store as earlier tests left it.
            Assert.Equal(ProspectLabel.SelectForItemList().Result.Count, Do(() => tree.Nodes.Count));
        }

        [Fact]
        public void StartBeforeTheBrowserIsReadyRunsNothing()
        {
            // Open does not wait for the driver, so Driver is still unset when Start is pressed.
            var tool = Open();
            // Pressed twice; after both presses the log must carry the wait message and
            // IsProcessing must still be false.
            Call(tool, "BtnProses_Click", null, null);
            Call(tool, "BtnProses_Click", null, null);
            Assert.True(Logged(tool, "Silakan tunggu sampai browser siap digunakan dahulu."));
            Assert.False(Get<AppSession>(tool, "Session").IsProcessing);
        }

        [Fact]
        public void StartScrapesTheListingAndTheKeywordPagesIntoResultsAndTheStore()
        {
            var tool = OpenReady();
            var browser = Get<AxBrowser>(tool, "Browser");
            // On a page without the listing, the list is waited for, and read once the listing is back.
            Do(() => browser.NavigateAndWaitAsync(Site + "item/4", 5000)).Wait();
            // GetList returns a task at once; it must stay incomplete while item/4 is shown.
            var list = Do(() => tool.GetList());
            Assert.False(Do(() => list.IsCompleted));
            Do(() => browser.NavigateAndWaitAsync(Site, 5000)).Wait();
            Until(() => list.IsCompleted);
            // The site's start page lists twelve items.
            Assert.Equal(12, list.Result.Count);
            // Adds a keyword so the run also reads a keyword page; nothing in this test removes it
            // again.
            BaseConfig<FormTranslation>.Current.LstKeyword.Add(new ProspectKeyword { Category = "cars", JenisProspect = "business", Keyword = "toyota" });
            // Taken before the run because the grid list is shared, so only the rows this run
            // appends are checked.
            var before = Service.LstDataToGrid.Count;
            Call(tool, "BtnProses_Click", null, null);
            // The button reads "Stop" as soon as the handler returns, while the run goes on.
            Assert.Equal("Stop", Do(() => Get<UIButton>(tool, "BtnProses").Text));
            // Twelve new rows are expected: nine listings plus three seller names.
            Until(() => !Get<AppSession>(tool, "Session").IsProcessing && Service.LstDataToGrid.Count == before + 12);
            var rows = Service.LstDataToGrid.Skip(before).Select(r => r.Name).ToList();
            // Item 1 is already saved, item 11 has a short t7 and item 12 none: the other nine listings.
            Assert.Equal(9, rows.Count(n => n.Contains("20")));
            Assert.DoesNotContain("Toyota Avanza 2019", rows);
            // The three seller rows are checked in order, so they must be appended in exactly this
            // sequence.
            Assert.Equal(new[] { "Budi Motor", "Sinar Mobil", "Garasi Toyota" }, rows.Where(n => !n.Contains("20")));
            Assert.Equal(2, Get<AxLog>(tool, "Log").Datas.Count(l => l.Message.StartsWith("Mendapatkan")));
            // Saving to the store and setting Progres to 2 can finish after IsProcessing clears,
            // so both are polled; every grid row must reach 2, including rows from earlier runs.
            Until(() => Store.Contains("Garasi Toyota") && Service.LstDataToGrid.All(r => r.Progres == 2));
        }

        [Fact]
        public void StopDuringARunResetsTheControls()
        {
            var tool = OpenReady();
            // The first press starts a run and the second, made at once, stops it.
            Call(tool, "BtnProses_Click", null, null);
            Call(tool, "BtnProses_Click", null, null);
            Assert.True(Logged(tool, "Stopped by the user."));
            Assert.False(Get<AppSession>(tool, "Session").IsProcessing);
            Assert.Equal("Start", Do(() => Get<UIButton>(tool, "BtnProses").Text));
        }

        [Fact]
        public void ContinueVisitsTheSavedTargetsAndSavesTheSession()
        {
            // The session file is named from tool id and account, as 228_local.json here and
            // 1_dialog.json in RuleTests.
            var path = Path.Combine(App.PathSessions, "228_local.json");
            Directory.CreateDirectory(App.PathSessions);
            // Written before the tool opens so it is loaded at start-up: zero detail intervals, no
            // URL filter, and two saved targets at item/2 and item/3.
            File.WriteAllText(path, "{\"Cfg\":{\"IntervalDetailMin\":0,\"IntervalDetailMax\":0,\"PhoneFormat\":\"(+62) [PHONE_INITIAL_8]\",\"FilterUrls\":\"\"},"
                + $"\"Targets\":[{{\"Url\":\"{Site}item/2\",\"Name\":\"two\"}},{{\"Url\":\"{Site}item/3\",\"Name\":\"three\"}}]}}");
            var tool = OpenReady();
            Call(tool, "BtnContinue_Click", null, null);
            Until(() => Logged(tool, "Scraping is completed."));
            // Each of the two target pages yields this message once, so the count is two.
            Assert.Equal(2, Get<AxLog>(tool, "Log").Datas.Count(l => l.Message.Contains("Link to the user not found.")));
            // Once the run ends, the session is saved again with Targets emptied; the spacing
            // matches indented JSON.
            Assert.Contains("\"Targets\": []", File.ReadAllText(path));
            // Closes the "Success" window shown on completion so it does not stay open into later
            // tests.
            Do(() => Application.OpenForms.OfType<Form>().Last(f => f.Text == "Success").Close());
        }

        [Fact]
        public void ExportWritesTheResultsToAnXlsx()
        {
            var tool = OpenReady();
            // The file is read straight after Call returns, so the export must be written within
            // the handler.
            Call(tool, "BtnExportToExcel_Click", null, null);
            var rows = MiniExcel.Query<Lead>(Path.Combine(App.DataFolder, "メボデチト.xlsx")).ToList();
            // MiniExcel maps the sheet's header row onto Lead properties; names must match the
            // grid in the same order.
            Assert.Equal(Service.LstDataToGrid.Select(r => r.Name), rows.Select(r => r.Name));
        }

        [Fact]
        public void OtherOptionsSaveClearAndLoadTheCookiesAndResetTheSettings()
        {
            var tool = OpenReady();
            // Posts the handler because it shows FrmScrapeOption modally, then presses the dialog
            // button with the given text.
            void Option(string name)
            {
                Post(() => Call(tool, "BtnOtherOptions_Click", null, null));
                Press(Dialog<FrmScrapeOption>(), name);
            }
            Option("Save cookies");
            // The saved file must exist and mention "sid".
            Until(() => File.Exists(Path.Combine(App.DataFolder, "cookies.json")) && File.ReadAllText(Path.Combine(App.DataFolder, "cookies.json")).Contains("sid"));
            Option("Clear browser cache");
            // Clearing the browser cache must leave no cookies for the page, and loading the saved
            // file brings one back.
            Until(() => Cookies(tool) == 0);
            Assert.True(Logged(tool, "Browser clear cache completed."));
            Option("Load cookies");
            Until(() => Cookies(tool) == 1);
            // Writes a keyword "kept" to the config file so the reset can be seen removing it from
            // disk.
            BaseConfig<FormTranslation>.Current.LstKeyword.Add(new ProspectKeyword { Keyword = "kept" });
            BaseConfig<FormTranslation>.Current.SaveToFile(Get<App>(tool, "PathConfig").PathConfig);
            Option("Reset tool settings");
            Until(() => !File.ReadAllText(Get<App>(tool, "PathConfig").PathConfig).Contains("kept"));
            // Empties the shared keyword list so later tests start without keywords.
            BaseConfig<FormTranslation>.Current.LstKeyword.Clear();
        }

        [Fact]
        public void ActionsClearTheCacheThenLoadTheCookiesAndOpenTheSettings()
        {
            var tool = OpenReady();
            // Closes any option dialog left open so that the one found next is the one opened
            // below.
            Do(() => Application.OpenForms.OfType<FrmScrapeOption>().ToList().ForEach(f => f.Close()));
            Post(() => Call(tool, "BtnOtherOptions_Click", null, null));
            // Saves cookies first so that loading after the cache is cleared restores one cookie.
            Press(Dialog<FrmScrapeOption>(), "Save cookies");
            Call(tool, "MnClearCache_Click", null, null);
            Until(() => Logged(tool, "Browser clear cache completed.") && Cookies(tool) == 1);
            // Posted because the settings window opens modally; the test thread then finds it and
            // closes it.
            Post(() => Call(tool, "MnSettings_Click", null, null));
            Do(() => Dialog<FrmSyviTiaSetting>().Close());
        }

        [Fact]
        public void CategoryChangeSavesTheAccessKeyOnlyWhenTheDriverIsUp()
        {
            // With the driver not yet up, changing the category only logs that it is not ready.
            var early = Open();
            Do(() => Get<UIComboBox>(early, "Category").SelectedIndex = 1);
            Assert.True(Logged(early, "is not ready."));

            var tool = OpenReady();
            var cookies = Path.Combine(App.DataFolder, "cookies.json");
            // Deleting the file first means its reappearance can only come from the category
            // change.
            File.Delete(cookies);
            Do(() => Get<UIComboBox>(tool, "Category").SelectedIndex = 1);
            Until(() => File.Exists(cookies));
        }

        [Fact]
        public void LimitDebugAndImagesReachTheSessionAndTheBrowser()
        {
            var tool = OpenReady();
            var session = Get<AppSession>(tool, "Session");
            var browser = Get<AxBrowser>(tool, "Browser");
            Do(() => Get<UITextBox>(tool, "LimitResults").Text = "25");
            // "x" is not a number, so TargetLimit keeps the 25 set just before.
            Do(() => Get<UITextBox>(tool, "LimitResults").Text = "x");
            Assert.Equal(25, session.TargetLimit);
            Do(() => Get<UICheckBox>(tool, "IsDebug").Checked = true);
            Do(() => Get<UICheckBox>(tool, "IsLoadImages").Checked = true);
            // One pair of checkboxes sets the flags on both the session and the browser's config.
            Assert.True(session.IsDebug && browser.Cfg.IsDebug && browser.Cfg.IsAllowImages);
        }

        [Fact]
        public void TheSettingsFilteredAddressIsNotLoaded()
        {
            Directory.CreateDirectory(App.PathSessions);
            File.WriteAllText(Path.Combine(App.PathSessions, "228_local.json"), "{\"Cfg\":{\"FilterUrls\":\"" + Site + "item/*\\n\"}}");
            var tool = OpenReady();
            var browser = Get<AxBrowser>(tool, "Browser");
            var blocked = 0;
            // Counts every ResponseFiltered event raised during the navigation below.
            browser.ResponseFiltered += (s, e) => blocked++;
            Do(() => browser.NavigateAndWaitAsync(Site + "item/4", 5000)).Wait();
            // Exactly one response is filtered, and the page text must not contain the blocked
            // address.
            Assert.Equal(1, blocked);
            Assert.DoesNotContain("item/4", Do(() => browser.WebView.Text));
        }
    }
}
