// Stand-in for the scraped web site (the real one can't be had): an HttpListener on 127.0.0.1 serving
// the category listing, the item JSON of its links, a session cookie, and a user search API over
// data/users.json. Usage: Site <port> [data folder]
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

static class Program
{
    const int PageSize = 2;

    static void Main(string[] args)
    {
        var data = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
        var items = JArray.Parse(File.ReadAllText(Path.Combine(data, "items.json")));
        var users = JArray.Parse(File.ReadAllText(Path.Combine(data, "users.json")));
        var root = $"http://127.0.0.1:{args[0]}/";
        var listener = new HttpListener();
        listener.Prefixes.Add(root);
        listener.Start();
        Console.WriteLine("Listening on " + root);
        while (true)
        {
            var ctx = listener.GetContext();
            var path = ctx.Request.Url.AbsolutePath.Trim('/').Split('/');
            var query = ctx.Request.QueryString;
            var session = ctx.Request.Cookies["sid"];
            string body, type = "application/json";
            var status = 200;
            if (path[0] == "item")
            {
                var item = (JObject)items[int.Parse(path[1]) - 1].DeepClone();
                if (item["t7"]?["ListingDetailItem"] is JObject detail) detail["Url"] = root + "item/" + path[1];
                body = item.ToString();
            }
            else if (path[0] == "fav")
            {
                body = "favourite of item " + path[1];
                type = "text/plain";
            }
            else if (path[0] == "api" && session == null)
            {
                status = 401;
                body = "{\"error\":\"no session\"}";
            }
            else if (path[0] == "api")
            {
                var keyword = query["q"] ?? "";
                var found = users.Where(u => (string)u["category"] == query["category"]
                    && (bool)u["data"]["is_business"] == (query["type"] == "business")
                    && ((string)u["data"]["name"] + " " + (string)u["data"]["about"]).IndexOf(keyword, StringComparison.OrdinalIgnoreCase) >= 0);
                var page = int.Parse(query["page"] ?? "1");
                body = new JArray(found.Skip((page - 1) * PageSize).Take(PageSize)).ToString();
            }
            else
            {
                if (session == null) ctx.Response.SetCookie(new Cookie("sid", Guid.NewGuid().ToString("N"), "/"));
                type = "text/html";
                body = "<html><head><title>Listing</title></head><body><h1>Category listing</h1><ul class=\"mtb-ul\">"
                    + string.Concat(items.Select((item, i) => $"<li><a href=\"{root}item/{i + 1}\">{item["t7"]?["ListingDetailItem"]?["Name"] ?? "Item " + (i + 1)}</a>"
                        + $"<i class=\"favorite-icon\" data-url=\"{root}fav/{i + 1}\"></i></li>"))
                    + "</ul></body></html>";
            }
            var bytes = Encoding.UTF8.GetBytes(body);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = type + "; charset=utf-8";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }
}
