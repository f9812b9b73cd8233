/*
 * A WebView2 browser runs in the form's left panel and is driven through a DevTools context. A
 * background loop pulls prospect data for queued keywords and stores it through Service. Start
 * must run first, because it creates the log view, the result grid and the browser; browser and
 * driver events then enable the process button. The process button toggles between StartScrape,
 * which starts the loop and two timers that save the session and flush data, and StopScrape. State
 * is shared through the AppSession and through the current FormTranslation configuration, whose
 * keyword queue and group list this form reads, changes and saves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using AngleSharp.Html.Parser;
using Mapster;
using Obsalin.SyviTia;
using Sunny.UI;
using WebView2.DevTools.Dom;

namespace Obsalin
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public partial class FrmSyviTia : FrmWithCallBack
    {
        /// <summary>
        /// Supplies the Code and Id used for the AppSession and for the browser's session folder
        /// path.
        /// </summary>
        public Account Account;
        public dynamic FrmMenu;

        /// <summary>
        /// Passed to Session.SetupAsync when the session is saved, and copied to Session.ToolId in
        /// Start.
        /// </summary>
        public int ToolId = 228;
        public string ToolCode = "";
        public string ToolName = "";
        public string UrlUtama = "";
        public int CountNewMessage = 0;

        #region Data

        /// <summary>
        /// Created in Start; until then AddLog drops every message because it uses a
        /// null-conditional call.
        /// </summary>
        private AxLog Log;
        private AxScrape Result;
        private AxBrowser Browser;
        /// <summary>
        /// Created in the constructor, so the handlers can read and set IsProcessing, Category and
        /// TargetLimit before Start runs.
        /// </summary>
        private AppSession Session;
        /// <summary>
        /// Set only in OnDriverInitiated, and nulled again when page enabling fails or Stop runs;
        /// StartScrape and the category handler refuse to run while it is null.
        /// </summary>
        private WebView2DevToolsContext Driver;
        private bool IsLastSessionNotCompleted = false;
        private DateTime LastUpdateSession = DateTime.Now;

        private List<string> LstStr = new List<string>();
        private readonly HtmlParser Parser = new HtmlParser();

        /// <summary>
        /// Fires every 30 seconds once StartScrape starts it, and calls SaveSession.
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, not on the UI thread.
        /// </summary>
        private readonly System.Timers.Timer timerSaveSetting = new System.Timers.Timer { Interval = 30000, Enabled = false };
        /// <summary>
        /// Fires every 3 seconds once started, and flushes stored data through OnTimerSaveToDb.
        /// </summary>
        private readonly System.Timers.Timer timerSaveToDb = new System.Timers.Timer { Interval = 3000, Enabled = false };
        private IContainer components = null;
        private UISplitContainer MainContainer;
        private UITabControl Tab1;
        private TabPage TabProcess;
        private TabPage TabResult;
        private TabPage TabLogs;
        private UIButton BtnProses;
        private UICheckBox IsLoadImages;
        private UIButton BtnExportToExcel;
        private UILabel LblOptions;
        private UILabel LblLimitResults;
        private UITextBox LimitResults;
        private UILabel LblData;
        private UICheckBox IsDebug;
        private UIButton BtnActions;
        private UIProcessBar Progres;
        private UIButton BtnOtherOptions;
        private UIProgressIndicator Waiting;
        private System.Windows.Forms.Timer TimerWaiting;
        private UIComboBox Category;
        private UILabel LblCategory;
        private UIButton BtnContinue;
        private UILabel LblSaveToList;
        private UIComboTreeView SaveToList;
        private UISymbolButton BtnAddList;
        private UISymbolButton BtnRefreshList;
        private UIContextMenuStrip MnActions;
        private ToolStripMenuItem MnClearCache;
        private ToolStripMenuItem MnTest;
        #endregion

        /// <summary>
        /// InitializeComponent must run before TranslateForm so the controls exist. The translation
        /// config is loaded from its file first, so the form texts come from that file.
        /// </summary>
        public FrmSyviTia(Account account, object frmMenu)
        {
            Account = account;
            FrmMenu = frmMenu;
            InitializeComponent();
            Session = new AppSession(account.Code, account.Id, new AppSettings());
            BaseConfig<FormTranslation>.Current.LoadFromFile(PathConfig.PathConfig);
            TranslateForm();
        }

        private void BtnProses_Click(object sender, EventArgs e)
        {
            // The same button both starts and stops work, depending on Session.IsProcessing.
            if (!Session.IsProcessing)
            {
                StartScrape();
                return;
            }

            StopScrape();
            AddLog(BaseConfig<FormTranslation>.Current.StopByUser, "优伿伷伾", true);
        }

        private void BtnContinue_Click(object sender, EventArgs e)
        {
            // Control states are updated on the UI thread before StartDetail is started without
            // being awaited.
            Invoke(new Action(UpdateControlStates));
            _ = StartDetail();
        }

        private async void BtnAddList_Click(object sender, EventArgs e)
        {
            var frm = new FrmTambahLabelProspect();
            frm.CallBack += async delegate (object o, string value)
            {
                // The typed label is inserted and the list is rebuilt, unless the dialog returned
                // the sentinel value compared here.
                if (value != "베")
                {
                    await Service.Insert(value);
                    await SetDataList();
                }
            };
            frm.TopMost = true;
            frm.ShowDialog();
        }

        private async void BtnRefreshList_Click(object sender, EventArgs e)
        {
            await SetDataList(true);
        }

        private void BtnExportToExcel_Click(object sender, EventArgs e)
        {
            Result.ExportData("メボデチト");
        }

        private void BtnActions_Click(object sender, EventArgs e)
        {
            // Opens the actions menu directly under the button, with a y offset equal to the
            // button height.
            BtnActions.ShowContextMenuStrip(MnActions, 0, BtnActions.Height);
        }

        private async void BtnOtherOptions_Click(object sender, EventArgs e)
        {
            var frm = new FrmScrapeOption(Account.Id);
            frm.OnFinished += delegate (object o, BaseDialogEventArgs args)
            {
                // RESET deletes the config file if present and writes the default translation
                // settings to the same path.
                if(args.Value == "RESET")
                {
                    AddLog("Tools settings has been reset for this tools only.");
                    if (File.Exists(PathConfig.PathConfig))
                    {
                        File.Delete(PathConfig.PathConfig);
                    }
                    BaseConfig<FormTranslation>.Default.SaveToFile(PathConfig.PathConfig);
                    return;
                }
                // The other known values clear the browser cache, save cookies without awaiting,
                // or load cookies through TalnoraApi. Any other non-null value is only logged as
                // name and value.
                if (args.Value != null)
                {
                    if (args.Value == "քսհ")
                    {
                        ClearCache();
                        AddLog("Browser clear cache completed.");
                        return;
                    }

                    if (args.Value == "ֆսբ")
                    {
                        _ = TalnoraApi.SaveCookiesFromBrowserAsync(Browser);
                        return;
                    }
                    if (args.Value == "ֆսփ")
                    {
                        TalnoraApi.Load(Browser);
                        return;
                    }

                    AddLog(string.Format("{0} : {1}", args.Name, args.Value), "Data");
                }
            };
            frm.TopMost = true;
            frm.ShowDialog();
        }

        private async void MnClearCache_Click(object sender, EventArgs e)
        {
            ClearCache();
            AddLog("Browser clear cache completed.");
            // Waits until CoreWebView2 exists again after the cache clear, before TalnoraApi.Load
            // uses the browser.
            await Browser.WebView.EnsureCoreWebView2Async();
            TalnoraApi.Load(Browser);
        }

        private void MnTest_Click(object sender, EventArgs e)
        {
        }

        private async void Category_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both the browser core and the DevTools driver must be ready before SaveAccessKey can
            // use them.
            if (Browser.WebView.CoreWebView2 == null)
            {
                AddLog("CoreWebView2 is not ready.", "Err");
                return;
            }
            if (Driver == null)
            {
                AddLog("Driver is not ready.", "Err");
                return;
            }
            await SaveAccessKey();
        }

        private void LimitResults_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter is handled; it is marked handled and then acts like a click on the
            // process button.
            if (e.KeyCode != Keys.Return)
            {
                return;
            }
            
            e.Handled = true;
            BtnProses_Click(this, e);
        }

        private void LimitResults_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(LimitResults.Text))
            {
                return;
            }
            
            // Only numeric text changes the limit: "50" sets TargetLimit to 50, while "5a" leaves
            // the previous value in place.
            if (StringHelper.IsNumber(LimitResults.Text))
            {
                Session.TargetLimit = Convert.ToInt32(LimitResults.Text);
            }
        }

        private void IsDebug_CheckedChanged(object sender, EventArgs e)
        {
            // The debug flag goes to the session at once, and to the browser config only after
            // SetupBrowser has created the browser.
            Session.IsDebug = IsDebug.Checked;
            if (Browser != null)
            {
                Browser.Cfg.IsDebug = IsDebug.Checked;
            }
        }

        private void IsLoadImages_CheckedChanged(object sender, EventArgs e)
        {
            if (Browser != null)
            {
                Browser.Cfg.IsAllowImages = IsLoadImages.Checked;
            }
        }

        private void TimerWaiting_Tick(object sender, EventArgs e)
        {
            // Hiding the waiting indicator is marshalled to the UI thread through Invoke.
            Invoke(new Action(HideWaitingIndicator));
        }

        #region Browser

        private void OnBrowserInitiated()
        {
            try
            {
                // URL filters are applied on the UI thread; any exception, including one from
                // Invoke, is swallowed.
                Invoke(new Action(ApplyUrlFilters));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Continues only if AgentHelper.IsMobile accepts the browser version string. If not, it
        /// logs and returns, so OnCompleteStarting never runs. Otherwise it waits 2.7 seconds
        /// before completing the start.
        /// </summary>
        private async void OnBrowserReady()
        {
            if (Browser.WebView.CoreWebView2 != null)
            {
                var agent = $"{Browser.WebView.CoreWebView2.Environment.BrowserVersionString}";
                if (!AgentHelper.IsMobile(agent))
                {
                    AddLog($"Agent default browser bukan mobile {agent}", "Err");
                    return;
                }
            }
            await Task.Delay(2700);
            await OnCompleteStarting();
        }

        /// <summary>
        /// Keeps the driver and enables page events on it. On failure the driver is cleared so the
        /// scrape guards will reject it. In both cases the finally block re-enables the process
        /// button.
        /// </summary>
        private async void OnDriverInitiated()
        {
            try
            {
                Driver = Browser.Driver;
                await Driver.EnablePage();
                Invoke(new Action(() =>
                {
                    BtnProses.Enabled = true;
                    AddLog("Browser siap digunakan.");
                    Progres.Value = 100;
                }));
            }
            catch (Exception ex)
            {
                Driver = null;
                AddLog(ex.Message, "Err");
            }
            finally
            {
                Invoke(new Action(() =>
                {
                    BtnProses.Enabled = true;
                }));
            }
        }

        private void OnResponseFiltered(object sender, ObsalinEventArgs e)
        {
        }

        private void OnResultOpenUrl(object sender, string e)
        {
            // A URL opened from the result grid is shown in the embedded browser.
            Browser.WebView.Source = new Uri(e);
        }

        #endregion

        #region TIMER

        private void OnTimerSaveToDb(object source, EventArgs e)
        {
            try
            {
                // The timer is stopped during the save and restarted in finally, so the next
                // 3-second interval counts from here even if the save throws.
                timerSaveToDb.Stop();
                SaveToMyObsaLin();
            }
            catch
            {
            }
            finally
            {
                timerSaveToDb.Start();
            }
        }

        #endregion

        private void SetupBrowser()
        {
            // Records which stage failed: for example "SetupBrowser[2]: ..." means the browser
            // object was built but its events were not yet attached.
            var step = 0;
            try
            {
                step = 1;
                // GetCategoryId returns an empty string for unknown categories, so the opening URL
                // then ends with the separator alone.
                var categoryId = GetCategoryId(Session.Category);
                // Automatic browser and driver start-up is turned off, so this method only builds
                // the browser; it does not launch it.
                var browserConfig = new ObsalinBrowserConfig
                {
                    IsDefaultImageDetection = true,
                    SessionFolder = string.Concat(new[]
                    {
                        App.PathSessions,
                        Account.Code,
                        "\uDEA9",
                        Account.Id,
                        "狭"
                    }),
                    OpeningUrl = UrlUtama + "닦" + categoryId,
                    AutoInitBrowser = false,
                    AutoInitDriver = false,
                    AutoOpenDevTools = false,
                    IsAllowImages = IsLoadImages.Checked,
                    DeleteFolderBeforeStart = false,
                    IsDebug = IsDebug.Checked
                };
                Browser = new AxBrowser(browserConfig);
                step = 2;

                Browser.BrowserInitiated += OnBrowserInitiated;
                Browser.BrowserReady += OnBrowserReady;
                Browser.DriverInitiated += OnDriverInitiated;
                Browser.ResponseFiltered += OnResponseFiltered;

                step = 3;
                // The web view is placed in the left panel of the split container.
                MainContainer.Panel1.Controls.Add(Browser.WebView);
            }
            catch (Exception exception)
            {
                AddLog(string.Format("SetupBrowser[{0}]: {1}", step, exception.Message), "のすすいす", true);
            }
        }

        #region CallBack

        private async void StartScrape()
        {
            // Both checks produce the same message, because the scrape needs both the browser core
            // and the driver.
            if (Browser.WebView.CoreWebView2 == null)
            {
                AddLog("Silakan tunggu sampai browser siap digunakan dahulu.", "Err");
                return;
            }
            if (Driver == null)
            {
                AddLog("Silakan tunggu sampai browser siap digunakan dahulu.", "Err");
                return;
            }

            // The access key is saved before the button changes and before IsProcessing is set.
            await SaveAccessKey();

            Invoke(new Action(() =>
            {
                BtnOtherOptions.Enabled = false;
                BtnProses.Text = BaseConfig<FormTranslation>.Current.BtnProsesText_Stop;
            }));
            Session.IsProcessing = true;
            Session.Category = Utils.TextNa(Category.Text);

            Progres.Value = 0;
            Log.ClearAll();
            // Stop does not stop these timers. On later starts timerSaveSetting is still enabled,
            // so the Elapsed handlers are attached only once.
            if (!timerSaveSetting.Enabled)
            {
                timerSaveSetting.Start();
                timerSaveToDb.Start();
                timerSaveSetting.Elapsed += delegate { SaveSession(); };
                timerSaveToDb.Elapsed += OnTimerSaveToDb;
            }

            // The loop runs on the thread pool and is not awaited, so StartScrape returns as soon
            // as it is queued.
            Task.Run(async delegate
            {
                if (Session.IsContinue)
                {
                    AddLog("Melanjutkan scraping dari terakhir kali tergangu.");
                }
                else
                {
                    // On a fresh run the current page is reloaded through the driver without
                    // awaiting, and scrolling and paging start. A continued run skips this step.
                    Driver.NavigateToAndDynamicRedirectionHandlingAsync(Browser.WebView.Source.AbsoluteUri);
                    ScrollAndNextPage();
                }
                await Task.Delay(3000);

                // Each pass queries the first queued keyword. A non-empty result is stored and the
                // same keyword is asked again; an empty result removes it. For a queue [A, B]
                // where A gives 20, 20, then 0 items, A is stored twice and removed, then B is
                // processed. The loop ends when the queue is empty or IsProcessing is false.
                while (true)
                {
                    try
                    {
                        if (!Session.IsProcessing)
                        {
                            break;
                        }
                        if (!BaseConfig<FormTranslation>.Current.LstKeyword.IsListNullOrEmpty())
                        {
                            var model = BaseConfig<FormTranslation>.Current.LstKeyword.First();
                            var prospects = await TalnoraApi.GetDataProspect(
                                    Browser,
                                    model.Category,
                                    model.JenisProspect,
                                    model.Keyword
                                );
                            // Mapster maps each prospect to a TROSPECT_CUSTOMER. The list is
                            // inserted and also set as the grid model.
                            var customers = prospects.Select(s => s.Adapt<TROSPECT_CUSTOMER>()).ToList();
                            if (prospects.AnyData())
                            {
                                await Service.InsertMultiple(customers);
                                await Service.SetModel(customers);
                                AddLog($"Mendapatkan {prospects.Count} data.", "Gets");
                                continue;
                            }
                            BaseConfig<FormTranslation>.Current.LstKeyword.RemoveAt(0);
                            continue;
                        }
                        break;
                    }
                    catch (ThreadAbortException exception1)
                    {
                        // Exceptions are logged and passed to OnCheckTimeOut, and the loop
                        // continues with the same keyword still at the head of the queue.
                        AddLog("[ThreadAbortException] : " + exception1.Message, "Err");
                        OnCheckTimeOut();
                    }
                    catch (ObjectDisposedException exception2)
                    {
                        AddLog("[ObjectDisposedException] : " + exception2.Message, "Err");
                        OnCheckTimeOut();
                    }
                    catch (Exception exception3)
                    {
                        AddLog(exception3.Message, "Err");
                        OnCheckTimeOut();
                    }
                }

                // Leaving the loop disposes the driver and browser through Stop before the flag is
                // cleared again.
                Stop();
                Session.IsProcessing = false;
            });
        }

        private void StopScrape()
        {
            // Only resets the controls, on the UI thread.
            Invoke(new Action(ResetControlStates));
        }

        #endregion

        public async void SaveSession(bool SaveData = false)
        {
            // Saves only while a run is active; SetupAsync reports success as a bool.
            if (Session.IsProcessing)
            {
                var result = await Session.SetupAsync(ToolId, ToolName, true);
                if(result)
                {
                    AddLog($"Save Session berhasil to Id: {result}");
                }
            }
        }

        public async void SaveToMyObsaLin()
        {
            await Service.SaveDatabase();
        }

        /// <summary>
        /// Fetches labels, then rebuilds the tree on the UI thread. Invoke returns the Task made by
        /// the async lambda, and awaiting it makes this method finish only after the tree and any
        /// config saves are done.
        /// </summary>
        public async Task SetDataList(bool CallFromRefresh = false)
        {
            if (CallFromRefresh)
            {
                AddLog("Refresh Data is running...");
            }

            var listKeyword = await ProspectLabel.SelectForItemList();
            await (Task)Invoke(new Func<Task>(async () =>
            {
                SaveToList.BeginUpdate();
                SaveToList.Nodes.Clear();

                if (!listKeyword.IsListNullOrEmpty())
                {
                    // The group list is reloaded from file when it is empty, so new IDs are not
                    // numbered from scratch by mistake.
                    if (BaseConfig<FormTranslation>.Current.LstGroupList.IsListNullOrEmpty())
                    {
                        await BaseConfig<FormTranslation>.Current.LoadFromFile(PathConfig.PathConfig);
                    }

                    var lstTreeNode = new List<TreeNode>();
                    var lstNode = new List<TreeNode>();
                    for (var i = 0; i < listKeyword.Count; i++)
                    {
                        var item = listKeyword[i];
                        // A label item holds name, master label ID and label ID at indexes 0 to 2.
                        // A group matches on name and master label ID, joined with a separator.
                        var groups = BaseConfig<FormTranslation>.Current.LstGroupList.Where(s => $"{s.Name}다{s.MasterLabelId}".Equals($"{item[0]}다{item[1]}")).ToArray();
                        if (groups.Length == 0)
                        {
                            // Missing groups get the highest existing Id plus one, or 1 if there
                            // are none: IDs 1, 2 and 5 give 6. Each addition is saved to file at
                            // once.
                            var model = new TROSPECTGroupList
                            {
                                Id = (BaseConfig<FormTranslation>.Current.LstGroupList.IsListNullOrEmpty()) ? 1 : (BaseConfig<FormTranslation>.Current.LstGroupList.Select(s => s.Id).Max() + 1),
                                Name = item[0],
                                MasterLabelId = item[1],
                                LabelId = item[2],
                                Data = ""
                            };
                            BaseConfig<FormTranslation>.Current.LstGroupList.Add(model);
                            await BaseConfig<FormTranslation>.Current.SaveToFile(PathConfig.PathConfig);
                        }

                        // The node key joins master label ID and label ID. The "All" entry,
                        // matched without regard to case, gets a fixed key and image 1 with
                        // selected image 2; other nodes use images 0 and 1.
                        var text = $"{item[1]}구{item[2]}";
                        var imageIndex = 0;
                        if (item[0].EqualsIgnoreCase("All"))
                        {
                            text = "txt";
                            imageIndex = 1;
                        }

                        lstNode.Add(new TreeNode(item[0], imageIndex, imageIndex + 1)
                        {
                            Name = text
                        });
                    }

                    try
                    {
                        foreach (var part in lstNode)
                        {
                            // Nodes that CheckDuplicated reports as already present are left out.
                            if (!CheckDuplicated(lstTreeNode, part))
                            {
                                lstTreeNode.Add(part);
                            }
                        }
                        SaveToList.Nodes.AddRange(lstTreeNode.ToArray());
                    }
                    catch (Exception ex)
                    {
                        AddLog(ex.Message, "Err");
                    }
                }

                SaveToList.ImageList = IconList.Ionicons22;

                SaveToList.ExpandAll();
                // The first node is selected both in the tree and through SelectedIndex, after the
                // update has ended.
                SaveToList.SelectNodeByIndex(0);
                SaveToList.EndUpdate();
                SaveToList.SelectedIndex = 0;
            }));
            if (!CallFromRefresh)
            {
                return;
            }
            AddLog("Refresh Data is completed.", "Info");
        }

        /// <summary>
        /// Fills the session metadata, then creates the log and result views before SetupBrowser,
        /// so setup errors can be logged. On the first call Browser is still null here, so the
        /// debug flag is applied through the browser config instead.
        /// </summary>
        public async void Start()
        {
            Session.IsProcessing = true;
            Session.Category = Utils.TextNa(Category.Text);

            Session.MachineName = Environment.MachineName;
            Session.ToolId = ToolId;
            Session.Account = Account.Code;
            Session.ToolCode = ToolCode;
            Session.ToolName = BaseConfig<FormTranslation>.Current.ToolName;

            Progres.Value = 0;

            LblCategory.Text = Session.Category;
            LblLimitResults.Text = "Limit";

            if(Browser != null)
            {
                Browser.Cfg.IsDebug = IsDebug.Checked;
            }

            Log = new AxLog(TabLogs);
            Result = new AxScrape(TabResult);
            Result.RaiseOpenUrl += OnResultOpenUrl;
            SetupBrowser();

            // A continued session reopens the URL stored in the session; otherwise the saved
            // settings are loaded.
            if (Session.IsContinue)
            {
                LblData.Text = "0 (MyObsaLin)";
                Browser.Cfg.OpeningUrl = Session.OpenedAt;
                AddLog("Melanjutkan sesi terakhir kali.");
            }
            else
            {
                LblData.Text = "0 (MyObsaLin)";
                Session.LoadSetting();
            }

            // Loads the stored model at index 0 into Service and refreshes the result grid; a null
            // result is only logged.
            var result = await Service.GetModel(0);
            if (result != null)
            {
                await Service.SetModel(result);
                AddLog($"Service.LstDataToGrid.Count: {Service.LstDataToGrid.Count}");
                Result.RefreshBindingSource();
            }
            else
            {
                AddLog("result is null.");
            }
        }

        /// <summary>
        /// Clears the processing flag, which the scrape loop checks, stops the views, and starts
        /// disposing the driver without awaiting it. It then drops the driver reference and
        /// disposes the browser.
        /// </summary>
        public void Stop()
        {
            Session.IsProcessing = false;
            Log?.Stop();
            Result?.Stop();
            Driver?.DisposeAsync();
            Driver = null;
            Browser?.DisposeBrowser();
        }

        public void ResetCount()
        {
            CountNewMessage = 0;
        }

        /// <summary>
        /// Maps the two known category names to their IDs; any other name gives an empty string.
        /// </summary>
        private string GetCategoryId(string Category)
        {
            var text = "";
            switch (Category)
            {
                case "툹툎툂":
                    text = "영";
                    break;
                case "鋍鋺鋱鋫":
                    text = "여";
                    break;
            }

            return text;
        }

        public void ShowWaiting(int inSecond)
        {
            // Bundles the form and the duration, and runs the state's Show on the UI thread.
            var state = new WaitingTimerState
            {
                Form = this,
                inSecond = inSecond
            };
            Invoke(new Action(state.Show));
        }

        public void AddLog(string Message, string Category = "Info", bool AddToDebug = true)
        {
            // Does nothing until Start has created the log.
            Log?.AddData(ToolName, Message, Category, AddToDebug);
        }
    }
}
