using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json;

namespace Obsalin.SyviTia
{
    /// <summary>
    /// The site's user search, and the browser's cookies to and from a file.
    /// </summary>
    public static class TalnoraApi
    {
        private static readonly Dictionary<string, int> Pages = new Dictionary<string, int>();
        private static readonly string PathCookies = Path.Combine(App.DataFolder, "cookies.json");

        /// <summary>The next page of the user search for the keyword; empty when no page is left.</summary>
        public static async Task<List<TROSPECTCustomer>> GetDataProspect(AxBrowser browser, string category, string type, string keyword)
        {
            var key = $"{category}|{type}|{keyword}";
            Pages.TryGetValue(key, out var page);
            Pages[key] = ++page;
            var root = browser.WebView.Source.GetLeftPart(UriPartial.Authority);
            var url = $"{root}/api/users?category={Uri.EscapeDataString(category)}&type={Uri.EscapeDataString(type)}&q={Uri.EscapeDataString(keyword)}&page={page}";
            var users = JsonConvert.DeserializeObject<List<OlxUser>>(await GetString(browser, url));
            return users.Select(u => new TROSPECTCustomer
            {
                ExtId = u.Data.id.ToString(),
                Name = u.Data.name,
                Phone = u.Data.phone,
                City = u.Data.showroom_address?.city,
                Address = u.Data.showroom_address?.addressLine1,
                Latitude = u.Data.showroom_address?.latitude,
                Longitude = u.Data.showroom_address?.longitude,
                Photo = u.Data.images?.FirstOrDefault()?.url,
                Category = category
            }).ToList();
        }

        /// <summary>Gets the address's text with the browser's cookies.</summary>
        internal static async Task<string> GetString(AxBrowser browser, string url)
        {
            var jar = new CookieContainer();
            foreach (var c in await browser.WebView.CoreWebView2.CookieManager.GetCookiesAsync(url))
            {
                jar.Add(new Cookie(c.Name, c.Value, c.Path, c.Domain));
            }
            using (var http = new HttpClient(new HttpClientHandler { CookieContainer = jar }))
            {
                return await http.GetStringAsync(url);
            }
        }

        public static async Task SaveCookiesFromBrowserAsync(AxBrowser browser)
        {
            var cookies = await browser.WebView.CoreWebView2.CookieManager.GetCookiesAsync(browser.WebView.Source.AbsoluteUri);
            File.WriteAllText(PathCookies, JsonConvert.SerializeObject(cookies, Formatting.Indented));
        }

        public static void Load(AxBrowser browser)
        {
            if (!File.Exists(PathCookies)) return;
            var manager = browser.WebView.CoreWebView2.CookieManager;
            foreach (var c in JsonConvert.DeserializeObject<List<CoreWebView2Cookie>>(File.ReadAllText(PathCookies)))
            {
                manager.AddOrUpdateCookie(manager.CreateCookie(c.Name, c.Value, c.Domain, c.Path));
            }
        }
    }
}
