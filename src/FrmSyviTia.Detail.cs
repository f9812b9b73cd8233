/*
 * Walks a snapshot of the session's targets, opens each target URL in the embedded browser, reads
 * detail fields from the page and stores a filled Lead in Result, while keeping the progress bar,
 * the log and the saved session up to date. Each target runs inside a do/while(false) block, so
 * any break skips the rest of that target's extraction but still reaches the random wait before
 * the next target. A return leaves at once when Session.IsProcessing turns false. Session.Targets
 * shrinks as targets are handled, and the session is saved after every stored lead, so it always
 * holds only the targets not yet dealt with. After the loop the run is closed out, waits briefly
 * for stored results to finish, and reports completion, while any exception is caught and logged
 * with the last step marker and URL.
 */
using Mapster;
using Newtonsoft.Json;
using Sunny.UI;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using WebView2.DevTools.Dom;

namespace Obsalin
{
    public partial class FrmSyviTia : FrmWithCallBack
    {
        public async Task StartDetail()
        {
            // Step marker written into log lines and into the catch message, so a failure shows
            // which stage of a target was reached.
            int lastProcess = 0;
            Session.LastProcess = "";
            // Holds the last URL taken from a target; used in the error message and for the final
            // navigation.
            string url = "";
            try
            {
                lastProcess = 1;
                int processed = 0;
                // Counted from the live list before the snapshot is taken, so the progress maximum
                // matches the targets about to be walked.
                int total = Session.Targets.Count;
                // Invoke runs the update on the thread that owns the progress control, since this
                // method continues on other threads after its awaits.
                Invoke(new Action(() =>
                {
                    Progres.Maximum = total;
                    Progres.Value = 0;
                }));

                lastProcess = 2;
                // Convert snapshot to list to prevent mutation issues
                var targets = Session.Targets.ToList();
                foreach (var target in targets)
                {
                    do
                    {
                        if (!Session.IsProcessing) return;
                        lastProcess = 3;
                        // Adapt builds a new Lead from the matching properties of the target;
                        // later field writes go to this Lead, not to the target.
                        var data = target.Adapt<Lead>();  // Mapping LeadTarget to Lead 
                        // Counts every target reached, including ones skipped later, so the log
                        // shows a running position such as 3/10.
                        processed += 1;
                        url = data.Url;
                        AddLog(string.Format(Module1.SERT("{0}|{1} - {2}/{3} - {4}", 702075546), lastProcess, BaseConfig<CT>.Current.GetDetail, processed, total, data.Name), Module1.SERT("锈锯锧键", 640324929), true);


                        // Waits up to 30000 ms for navigation, then a further 500 ms before the
                        // page is queried.
                        await Browser.NavigateAndWaitAsync(data.Url, 30000);
                        await Task.Delay(500);
                        if (!Session.IsProcessing) return;
                        lastProcess = 5;
                        // Two separate not-found checks follow; when either element exists, every
                        // target with this URL is removed and the target is skipped without
                        // storing a lead or advancing the progress bar.
                        var e = await Driver.FindElementSafe(Module1.SERT("本大宋七代前开始于要过来三楼", 559738459), true); // detail not found
                        if (e != null)
                        {
                            AddLog(string.Format(Module1.SERT("{0}|{1} - {2} - {3}", 212802542), lastProcess, data.Url, BaseConfig<CT>.Current.DetailDataNotFound), Module1.SERT("\uE28D\uE2BB\uE2A8\uE2B4", 784655066), true);
                            Session.Targets.RemoveAll(x => x.Url == data.Url);
                            break;
                        }

                        e = await Driver.FindElementSafe(Module1.SERT("⽞⽞⼂⼔⼒⼅⼘⼞⼟⼪⼒⼞⼟⼅⼐⼘⼟⼂⽙⼱⼒⼝⼐⼂⼂⽝⽖⼔⼃⼃⼞⼃⽑⼒⼞⼟⼅⼔⼟⼅⽑⼓⼐⼒⼚⼖⼃⼞⼄⼟⼕⽖⽘⼬", 1950363505), true); // detail not found
                        if (e != null)
                        {
                            AddLog(string.Format(Module1.SERT("{0}|{1} - {2} - {3}", 2000937185), lastProcess, data.Url, BaseConfig<CT>.Current.DetailDataNotFound), Module1.SERT("뫤뫒뫁뫝", 899267251), true);
                            Session.Targets.RemoveAll(x => x.Url == data.Url);
                            break;
                        }

                        lastProcess = 6;
                        string userLink = "";
                        // When no element is returned, userLink stays empty and the target is
                        // dropped at the next check.
                        var userLinkElement = await Driver.WaitForXPathAsync(Module1.SERT("哥只是要做一名程序员", 413250015));
                        if (userLinkElement != null)
                        {
                            await userLinkElement.ScrollIntoViewIfNeededAsync();
                            userLink = await userLinkElement.EvaluateFunctionAsync<string>(Module1.SERT("本是同根生相煎何太急", 1622787010), userLinkElement);
                        }

                        lastProcess = 8;
                        if (string.IsNullOrEmpty(userLink))
                        {
                            AddLog(string.Format(Module1.SERT("{0}|{1} - {2} - {3}", 1261353856), lastProcess, data.Url, BaseConfig<CT>.Current.LinkToUserNotFound, data.Name), Module1.SERT("\uF17A\uF14D\uF14D\uF150\uF14D", 902754623), true);
                            Session.Targets.RemoveAll(x => x.Url == data.Url);
                            break;
                        }

                        data.Country = Module1.SERT("ﮍﮯﮣﮬﮡﮪﮧﮯ", 133692366);
                        data.Category = Session.Category;
                        lastProcess = 9;
                        // ExtId is the last segment of the user link; Split always returns at
                        // least one element, so a link without the separator gives the whole link.
                        data.ExtId = userLink.Split(Module1.SERT("酻", 1093964116), StringSplitOptions.None).LastOrDefault();
                        // A lead counts as a duplicate when one already collected has the same
                        // Category and ExtId; duplicates are dropped from Targets and not stored
                        // again.
                        var exists = Result.Datas.Where(x => x.Category == data.Category && x.ExtId == data.ExtId).FirstOrDefault();
                        if (exists != null)
                        {
                            AddLog(string.Format(Module1.SERT("ᵾᵜᵍᵽᵜᵍᵘᵐᵕᴙᵊᵍᵜᵉᴙᵂᴉᵄᴙᴃᴙᵂᴈᵄᴙᴔᴙᵂᴋᵄ", 286793017), lastProcess, data.Url, BaseConfig<CT>.Current.DuplicateData), Module1.SERT("馈馯馧馮", 744135105), true);
                            Session.Targets.RemoveAll(x => x.Url == data.Url);
                            break;
                        }

                        lastProcess = 10;
                        // From here each field is set only when its element is found; otherwise
                        // the value mapped from the target is kept.
                        e = await Driver.FindElementSafe(Module1.SERT("大宋文化陛下", 1581534123), true);
                        if (e != null)
                        {
                            await e.ScrollIntoViewIfNeededAsync();
                            data.Name = await e.EvaluateFunctionAsync<string>(Module1.SERT("一本相駬被海苔收购", 1091629780), e);
                        }

                        lastProcess = 11;
                        e = await Driver.FindElementSafe(Module1.SERT("曹操高声叫道阿米豆腐了吗", 669615930), true);
                        if (e != null)
                        {
                            data.Photo = await e.EvaluateFunctionAsync<string>(Module1.SERT("相见杯族群", 2002206183), e);
                        }

                        lastProcess = 12;
                        // The part of the configured PhoneFormat between two markers is used below
                        // as the text to replace in the scraped number.
                        string phoneFormat = StringHelper.GetBetween(Session.Cfg.PhoneFormat, Module1.SERT("\uF48B", 1866527904), Module1.SERT("輆", 1041076015));
                        e = await Driver.FindElementSafe(Module1.SERT("ᗯᗯᖳᖰᖡᖮᖛᖀᖣᖬᖡᖳᖳᗽᗧᖩᖤᖤᗧᖝ", 561190336), true);
                        if (e != null)
                        {
                            var phone = await e.EvaluateFunctionAsync<string>(Module1.SERT("超后期修饰语语义缺失语用习俗", 966844652), e);

                            if (!string.IsNullOrEmpty(phone))
                            {
                                // Strips each listed substring from the number before the format
                                // text is applied.
                                phone = phone.ReplaceByEmpty(new string[] {
                                    Module1.SERT("賬", 848596161),
                                    Module1.SERT("偈", 1624789091),
                                    Module1.SERT("曪", 2146592458),
                                    Module1.SERT("\u2D68", 576138560),
                                    Module1.SERT("띓", 2003875706),
                                    Module1.SERT("⢻", 1877485717),
                                    Module1.SERT("愙愈愁慗", 1022517613)});

                                // Escaping makes the format text match literally; if phoneFormat
                                // is null or empty, the empty pattern matches at index 0, so the
                                // replacement is inserted in front of the number.
                                var regex = new Regex(Regex.Escape(phoneFormat ?? ""));
                                // Checked again because the removals above can leave an empty
                                // string.
                                if (!string.IsNullOrEmpty(phone))
                                {
                                    // The count of 1 replaces only the first occurrence.
                                    data.Phone = regex.Replace(phone, Module1.SERT("䲗", 534400167), 1);
                                }
                            }
                        }

                        // Runs on any non-empty Phone, including a value carried over from the
                        // target when no phone element was found.
                        if (!string.IsNullOrEmpty(data.Phone)) data.Phone = StringHelper.FormatPhone(data.Phone, Session.Cfg.PhoneFormat, Session.Cfg.FilterPhoneInitial);

                        lastProcess = 13;
                        e = await Driver.FindElementSafe(Module1.SERT("⢀⢀⣜⣟⣎⣁⣴⣯⣌⣃⣎⣜⣜⢒⢈⣆⣋⣋⢞⢈⣲", 1946036399), true);
                        if (e != null)
                        {
                            data.Email = (await e.EvaluateFunctionAsync<string>(Module1.SERT("不是直径和半径而是概率分布的位置参数离散程度和偏度参数但固定区间样本量充足已知分布", 1622685244), e)).Trim();
                        }

                        lastProcess = 14;
                        e = await Driver.FindElementSafe(Module1.SERT("赌场内得到消息说高速公路已奉陛下之命停止封路和破环", 1344301257), true);
                        if (e != null)
                        {
                            // City keeps only the last segment of the text after splitting,
                            // trimmed.
                            data.City = (await e.EvaluateFunctionAsync<string>(Module1.SERT("不是光凭狂热情绪是可以上升开来的技术拦住不让继续上升", 1810404624), e)).Split(Module1.SERT("娩", 17062419), StringSplitOptions.None).LastOrDefault().Trim();
                        }

                        lastProcess = 15;
                        e = await Driver.FindElementSafe(Module1.SERT("显然你不知道那苏洵和苏徹是黑户只有从TWONEWS 上得知", 70064616), true);
                        if (e != null)
                        {
                            data.Address = (await e.EvaluateFunctionAsync<string>(Module1.SERT("一本相駬被海苔收购", 1852616504), e)).Split(Module1.SERT("\uE978", 617605442), StringSplitOptions.None).LastOrDefault().Trim();
                        }

                        lastProcess = 16;
                        e = await Driver.FindElementSafe(Module1.SERT("有一天电套子的情热来临，", 1738601289), true);
                        if (e != null)
                        {
                            var location = await e.EvaluateFunctionAsync<string>(Module1.SERT("一打开虚拟机就报错吗多线程的交叉编译生成一库动态库", 1458943887), e);
                            // Keeps the last segment; a value with one separator then gives the
                            // part before it as Longitude and the part after it as Latitude, and
                            // with no separator both receive the whole text.
                            location = location.Split(Module1.SERT("㛩", 1434990292), StringSplitOptions.None).LastOrDefault();

                            data.Longitude = location.Split(Module1.SERT("戁", 1596875309), StringSplitOptions.None).FirstOrDefault();
                            data.Latitude = location.Split(Module1.SERT("紐", 581991740), StringSplitOptions.None).LastOrDefault();
                        }

                        lastProcess = 19;
                        // The target is removed before the lead is added, and SaveSession then
                        // stores both changes together.
                        Session.Targets.RemoveAll(x => x.Url == data.Url);
                        Result.AddData(data);
                        Session.LastUpdate = DateTime.UtcNow;
                        SaveSession(false);
                        FrmMenu.ModeScrape(Account, Result.Datas.Count.ToString());
                        lastProcess = 20;
                        // The progress bar moves only for stored leads, so skipped targets leave
                        // it short of its maximum.
                        Invoke(new Action(() => { Progres.Value += 1; }));
                        lastProcess = 21;
                        if (Session.IsDebug) AddLog(JsonConvert.SerializeObject(data), Module1.SERT("\uEEBA\uEE9D\uEE95\uEE9C", 1259794163), true);
                        if (!Session.IsProcessing) return;
                    } while (false);

                    lastProcess = 22;
                    // Pause length in seconds is drawn from the configured detail interval range
                    // and shown to the user before the delay.
                    int intervalSeconds = new RandomGenerator().RandomNumber(Session.Cfg.IntervalDetailMin, Session.Cfg.IntervalDetailMax);
                    ShowWaiting(intervalSeconds);
                    await Task.Delay(intervalSeconds * 1000);
                }
                lastProcess = 23;

                timerSaveSetting.Enabled = false;

                // Clearing LastProcess and saving marks the run as finished in the stored session.
                Session.LastProcess = "";
                Session.LastUpdate = DateTime.UtcNow;
                SaveSession(false);
                StopScrape();

                lastProcess = 24;
                int timeoutMs = 10000;
                int waited = 0;

                // Each pass waits 100 ms, so at most 10000 / 100 = 100 passes (about ten seconds)
                // are made; the loop ends early once no lead has Progres below 2.
                while (waited < timeoutMs / 100)
                {
                    var processingLeftCount = Result.Datas.Where(x => x.Progres < 2).Count();
                    if (processingLeftCount == 0) break;

                    await Task.Delay(100);
                    waited += 1;
                }

                lastProcess = 25;
                // Navigates back to the last target URL, if any target was reached.
                if (!string.IsNullOrEmpty(url)) Browser.WebView.CoreWebView2.Navigate(url);
                // A placeholder in the Completed message is replaced with ToolName before it is
                // logged and shown.
                string msg = BaseConfig<CT>.Current.Completed.Replace(Module1.SERT("末史", 1549732822), ToolName);
                AddLog(msg, Module1.SERT("加劇劏劆", 1577341673), true);
                ShowSuccessDialog(msg, true);
            }
            catch
                (Exception e)
            {
                // The exception is only logged and not rethrown, so the awaiting caller completes
                // normally, and StopScrape is not called on this path.
                var msg = string.Format(Module1.SERT("{0}|{1}, Message:{2}", 491185801), lastProcess, url, e.Message);
                AddLog(msg, Module1.SERT("不是消耗的是创造", 1508711675), true);
            }
        }
    }
}
