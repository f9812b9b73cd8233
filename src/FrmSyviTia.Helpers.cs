/*
 * Provides the tool window's helpers for the browser, the results grid and the run state. Rows
 * reach the grid through SaveRow, and SavedListings rebuilds a lookup of them on each read.
 * SetControlStates sets the run flag in Session and locks or frees the inputs. OnCheckTimeOut
 * stops the run once the session has gone a minute without an update.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json.Linq;
using Obsalin.SyviTia;
using Sunny.UI;

namespace Obsalin
{
    public partial class FrmSyviTia : FrmWithCallBack
    {
        private readonly App PathConfig = new App();
        private dynamic btn;
        private bool loading;

        /// <summary>The listings already in the results, by the last path segment of their address.</summary>
        private Dictionary<string, Lead> SavedListings
        {
            get
            {
                // Rebuilt under the list lock on every read; rows that share a last segment keep
                // the first, so ".../a/42" and ".../b/42" both map to "42".
                lock (Result.Datas) return Result.Datas.Where(r => r.Url != null).GroupBy(r => Path.GetFileName(r.Url)).ToDictionary(g => g.Key, g => g.First());
            }
        }

        public class Options
        {
            public string block { get; set; }
            public string inline { get; set; }
        }

        private static class CallSites
        {
            public static CallSite<Action<CallSite, object, Account, string>> AccountTextSite;
        }

        private class WaitingTimerState
        {
            public FrmSyviTia Form;
            public int inSecond;

            public void Show()
            {
                Form.Waiting.Visible = true;
                // Converts seconds to milliseconds, with a floor of 1 because a timer interval
                // must be positive; 0 seconds gives 1 ms and 3 gives 3000.
                Form.TimerWaiting.Interval = Math.Max(1, inSecond * 1000);
                Form.TimerWaiting.Start();
            }
        }

        private Task<string> GetContent(string url) => TalnoraApi.GetString(Browser, url);

        private Lead ToLead(JToken json) => json.ToObject<Lead>();

        /// <summary>Keeps the item's download in a file of the data folder and gives the file's path.</summary>
        private string SaveDownload(string content)
        {
            // Creates the files folder when needed and names each file with a fresh GUID, so saves
            // don't overwrite each other.
            var path = Path.Combine(Directory.CreateDirectory(Path.Combine(App.DataFolder, "files")).FullName, Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(path, content);
            return path;
        }

        private void SaveRow(Lead row) => Result.AddData(row);

        /// <summary>
        /// Runs the label update on the UI thread and waits for it, so the run's thread can call
        /// this.
        /// </summary>
        private void UpdateDataCount() => Invoke(new Action(() => LblData.Text = $"{Result.Datas.Count} (MyObsaLin)"));

        private void ClearCache() => Browser.WebView.CoreWebView2?.CookieManager.DeleteAllCookies();

        private Task SaveAccessKey() => TalnoraApi.SaveCookiesFromBrowserAsync(Browser);

        private async Task OnCompleteStarting()
        {
            // With an empty url the driver starts without navigating, and then the inputs are
            // freed.
            await Browser.InitDriver("");
            ResetControlStates();
        }

        /// <summary>Blocks the settings' filtered addresses, one a line.</summary>
        private void ApplyUrlFilters()
        {
            // Splits on CR and LF and drops empty entries, so Windows line endings add no blank
            // filters.
            foreach (var url in Session.Cfg.FilterUrls.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                Browser.WebView.CoreWebView2.AddWebResourceRequestedFilter(url.Trim(), CoreWebView2WebResourceContext.All);
            }
        }

        private void UpdateControlStates() => SetControlStates(true);

        private void ResetControlStates() => SetControlStates(false);

        private void SetControlStates(bool running)
        {
            Session.IsProcessing = running;
            foreach (var control in new Control[] { Category, LimitResults, SaveToList, BtnAddList, BtnRefreshList, BtnOtherOptions, BtnActions, BtnContinue })
            {
                control.Enabled = !running;
            }
            // The process button stays enabled in both states because it both starts and stops the
            // run.
            BtnProses.Enabled = true;
            BtnProses.Text = running ? BaseConfig<FormTranslation>.Current.Stop : BaseConfig<FormTranslation>.Current.Start;
        }

        private void HideWaitingIndicator()
        {
            TimerWaiting.Stop();
            Waiting.Visible = false;
        }

        /// <summary>Waits before the next try, and stops the run once the tool has gone a minute without a session update.</summary>
        private void OnCheckTimeOut()
        {
            // Blocks the calling thread for three seconds before checking; with no update for over
            // a minute, for example 61 seconds, the run stops.
            Thread.Sleep(3000);
            if (DateTime.Now - LastUpdateSession > TimeSpan.FromMinutes(1)) StopScrape();
        }

        /// <summary>
        /// A node counts as a duplicate only when both Name and Text match.
        /// </summary>
        private bool CheckDuplicated(List<TreeNode> nodes, TreeNode node) => nodes.Any(n => n.Name == node.Name && n.Text == node.Text);

        private void MnSettings_Click(object sender, EventArgs e)
        {
            new FrmSyviTiaSetting(Session).ShowDialog(this);
        }
    }
}
