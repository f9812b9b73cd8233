/*
 * Scrapes a listing page in the embedded browser and saves each entry as a row. ScrollAndNextPage
 * scrolls the page to load items, then hands off to GetDetail, which reads the items through
 * GetList and fetches each item's content. Entries already in SavedListings are skipped. Each new
 * entry is saved together with its download, and the data count is updated after every save.
 */
using Newtonsoft.Json.Linq;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using WebView2.DevTools.Dom;

namespace Obsalin
{
	public partial class FrmSyviTia : FrmWithCallBack
	{

		public void TranslateForm()
		{
			var ct = FormTranslation.Current;
			LblCategory.Text = ct.Category;
			LblLimitResults.Text = ct.LimitResults;
			LblData.Text = ct.Data;
			LblSaveToList.Text = ct.SaveToList;
			LblOptions.Text = ct.Options;
			IsDebug.Text = ct.IsDebug;
			IsLoadImages.Text = ct.IsLoadImages;
			BtnProses.Text = ct.Start;
			BtnContinue.Text = ct.Continue;
			BtnExportToExcel.Text = ct.ExportToExcel;
			BtnOtherOptions.Text = ct.OtherOptions;
			BtnActions.Text = ct.Actions;
			MnClearCache.Text = ct.ClearCache;
			MnSettings.Text = ct.Settings;
			MnTest.Text = ct.Test;
			TabProcess.Text = ct.Process;
			TabResult.Text = ct.Results;
			TabLogs.Text = ct.Logs;

			this.Log?.Translate();
			this.Result?.Translate();
		}
		async public void ScrollAndNextPage()
		{
			// Makes at most 14 passes, each scrolling to the bottom and waiting 500 ms; it stops
			// early once a non-empty item count is divisible by 12, so 24 items stop it but 13 do
			// not.
			for (var i = 1; i < 15; i++)
			{
				var list = Browser.WebView.MySelect("ul.mtb-ul>li");
				if (list.Length != 0 && list.Length % 12 == 0)
				{
					break;
				}
				//节点定位到底部
				Browser.WebView.ExecuteScriptAsync("document.scrollingElement.scrollTop = document.scrollingElement.scrollHeight");

				await Task.Delay(500);

			}
			GetDetail();
		}
		async public Task<List<HtmlElement>> GetList()
		{
			await Browser.WebView.WaitDocument();
			HtmlElement[] items;
			// Has no retry limit, so this loop keeps polling every 3 seconds until at least one
			// item appears.
			while (true)
			{
				try
				{
					items = (await Browser.WebView.GetDocument()).MySelect("ul.mtb-ul>li");
					if (items.Length == 0)
					{
						// An empty list is queried again after 3 seconds, as after an exception.
						await Task.Delay(3000);
						continue;
					}
					break;
				}
				catch (Exception ex)
				{
					await Task.Delay(3000);
				}
			}

			return items.ToList();

		}
		async public void GetDetail()
		{
			btn?.Release();
			loading = false;
			var list = await GetList();
			toolStripStatusLabel1.Text = "总数:" + list.Count;
			var i = 0;
			foreach (var x in list)
			{

				x.ScrollIntoView(new Options
				{
					block = "end",
					inline = "nearest"
				});
				// A match on the link's file name counts the item toward the progress text without
				// fetching it again.
				if (SavedListings.TryGetValue(Path.GetFileName(x.GetA().Href), out _))

				{
					toolStripStatusLabel1.Text = "正在采集第 " + ++i + " 页";
					continue;
				}

				string data = await GetContent(x.GetA().Href);
				JToken json = data.ToJson();
				if (json == null)
				{
					continue;
				}
				// Fewer than 5 children under "t7", or a missing "t7", gets one retry after
				// re-scrolling with 300 ms pauses on each side; a second short result skips the
				// item.
				if ((json["t7"]?.Count() ?? 0) < 5)
				{
					await Task.Delay(300);
					x.ScrollIntoView(new Options
					{
						block = "end",
						inline = "nearest"
					});
					await Task.Delay(300);

					data = await GetContent(x.GetA().Href);
					json = data.ToJson();
					if ((json?["t7"]?.Count() ?? 0) < 5)
					{
						continue;
					}
				}

				var download = await GetContent(x.MySelect("i.favorite-icon")[0].GetAttribute("data-url"));


				// Only the ListingDetailItem part of "t7" is mapped by ToLead.
				json = json["t7"]["ListingDetailItem"];

				var row = ToLead(json);
				row.OrgId = row.AgentId + "";
				row.RowUrl = row.Url;

				toolStripStatusLabel1.Text = "正在采集第 " + ++i + " 页";

				row.attach = SaveDownload(download);


				SaveRow(row);

				UpdateDataCount();
			}
			btn?.Reset();
		}

		#region 组件代码

		///// <summary>
		///// 清理所有正在使用的资源。
		///// </summary>
		///// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
		protected override void Dispose(bool disposing)
		{
			// Disposes components only on an explicit dispose, not from a finalizer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		#endregion
	}
}
