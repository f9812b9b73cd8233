/*
 * Starts a scrape run from the form and prepares the browser once the form's handle exists.
 * PrepareScrape checks that a list was chosen, copies the form's settings into Session, clears
 * logs, results and counters, locks the inputs, turns on the save timers and saves the session
 * before awaiting driver setup. The handle-created handler loads list data, waits for Browser to
 * be assigned and then initializes it. Both handlers record the step reached, so a caught
 * exception can be logged with that step.
 */
using Microsoft.CSharp.RuntimeBinder;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Obsalin
{
    public partial class FrmSyviTia : FrmWithCallBack
    {
        private async void PrepareScrape(object sender, EventArgs e)
        {
            // The catch block reports this value, so it names the last step reached before a
            // failure.
            int currLine = 0;
            try
            {
                currLine = 1;
                if (string.IsNullOrEmpty(SaveToList.Text))
                {
                    ShowWarningDialog(BaseConfig<FormTranslation>.Current.SelectListBeforeStart, false);
                    return;
                }
                currLine = 2;
                BtnProses.Enabled = false;
                currLine = 3;
                Session.Category = Category.Text;
                // Convert.ToInt32 throws on non-numeric text; the catch logs step 3 and calls
                // StopScrape.
                Session.TargetLimit = Convert.ToInt32(LimitResults.Text);
                Session.IsDebug = IsDebug.Checked;
                Session.IsLoadImage = IsLoadImages.Checked;
                currLine = 4;
                Session.LastProcess = Module1.SERT("Ｑ６＃０６Ｑ！０＃２＇", 1580138338);
                AddLog(BaseConfig<FormTranslation>.Current.Starting, Module1.SERT("鏺鏝鏕鏜", 1996526515), true);
                // The dynamic call site is built only on the first run and cached, then reused to
                // invoke a member on FrmMenu with Account and a constant string, discarding any
                // result.
                if (CallSites.AccountTextSite == null) CallSites.AccountTextSite = CallSite<Action<CallSite, object, Account, string>>.Create(Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, Module1.SERT("", 81281741), null, typeof(FrmSyviTia), new CSharpArgumentInfo[3]
                { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                  CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null),
                  CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) }));
                CallSites.AccountTextSite.Target(CallSites.AccountTextSite, (object)FrmMenu, Account, Module1.SERT("\uF31B", 524153643));
                Log.ClearData();
                Result.ClearData();
                Session.Targets.Clear();
                // A single special limit value is replaced here, before the limit is parsed a
                // second time.
                if (LimitResults.Text == Module1.SERT("㦂", 2134391218))
                    LimitResults.Text = Module1.SERT("싃싂", 685425394);
                Session.SearchKeyword = "";
                Session.Category = Category.Text;
                Session.TargetLimit = Convert.ToInt32(LimitResults.Text);
                // Names and texts come from the same checked-node filter, so the two lists are
                // built side by side.
                Session.ListIds = TreeviewHelper.Descendants(SaveToList.Nodes).Where(n => n.Checked).Select(n => n.Name).ToList();
                Session.ListIdsStr = TreeviewHelper.Descendants(SaveToList.Nodes).Where(n => n.Checked).Select(n => n.Text).ToList();
                Session.IsDebug = IsDebug.Checked;
                Category.Enabled = false;
                LimitResults.Enabled = false;
                SaveToList.Enabled = false;
                BtnAddList.Enabled = false;
                BtnRefreshList.Enabled = false;
                BtnOtherOptions.Enabled = false;
                BtnActions.Enabled = false;
                Progres.Visible = false;
                BtnExportToExcel.Visible = Result.Datas.Count > 0;
                // Paging, scroll position and insert, update and ignore counters restart for every
                // run.
                Session.Page = 1;
                Session.ScrollKe = 1;
                Session.IsProcessing = true;
                Session.IsStopScroll = false;
                BtnProses.Text = BaseConfig<FormTranslation>.Current.Stop;
                Session.JmlInsert = 0;
                Session.JmlUpdate = 0;
                Session.JmlIgnored = 0;
                currLine = 5;
                // The timers start before the session is saved, so periodic saving covers the
                // whole run.
                timerSaveSetting.Enabled = true;
                timerSaveToDb.Enabled = true;
                Session.LastUpdate = DateTime.UtcNow;
                SaveSession(false);
                currLine = 6;
                await Browser.InitDriver("");
            }
            catch (Exception ex)
            {
                // After logging the step and message, StopScrape is called to end the run.
                AddLog(string.Format(Module1.SERT("", 1958758770), currLine, ex.Message), Module1.SERT("蝷蝀蝀蝝蝀", 391022386), true);
                StopScrape();
            }
        }
        private async void FrmSyviTia_HandleCreated(object sender, EventArgs e)
        {
            int currLine = 0;
            try
            {
                currLine = 1;
                await SetDataList(false);
                currLine = 2;
                int c = 0;
                // 10000 / 100 allows 100 checks 100 ms apart, about 10 seconds; if Browser is
                // still null, the next call throws and step 3 is logged.
                while (c < 10000 / 100 && Browser == null)
                {
                    await Task.Delay(100);
                    c++;
                }
                currLine = 3;
                await Browser.InitBrowser();
            }
            catch (Exception ex)
            {
                AddLog(string.Format(Module1.SERT("", 317864871), currLine, ex.Message), Module1.SERT("ㅜㅻㅳㅺ", 672477461), true);
            }
        }
    }
}
