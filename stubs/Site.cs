// Stand-in for the classifieds site: list pages and the user API, computed from a JSON file of users.
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Obsalin.Stubs
{
    public class Site
    {
        public const int AdsPerPage = 3;
        readonly HttpListener Listener = new HttpListener();
        readonly JArray Users;

        public Site(int port, string dataFile)
        {
            Users = JArray.Parse(File.ReadAllText(dataFile));
            Listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            Listener.Start();
            Task.Run(async () => { while (true) Answer(await Listener.GetContextAsync()); });
        }

        void Answer(HttpListenerContext c)
        {
            var path = c.Request.Url.AbsolutePath;
            var body = "";
            if (path.StartsWith("/api/users/"))
            {
                var user = Users.FirstOrDefault(u => (string)u["id"] == path.Substring(11));
                if (user == null) c.Response.StatusCode = 404;
                else body = new JObject { ["data"] = user }.ToString();
            }
            else
            {
                int.TryParse(c.Request.QueryString["page"], out var page);
                body = string.Concat(Users.Skip((page - 1) * AdsPerPage).Take(AdsPerPage)
                    .Select(u => $"<a data-user-id=\"{u["id"]}\" href=\"/ad/{u["id"]}\">{u["name"]}</a>"));
            }
            var bytes = Encoding.UTF8.GetBytes(body);
            c.Response.OutputStream.Write(bytes, 0, bytes.Length);
            c.Response.Close();
        }

        public static void Main(string[] args)
        {
            new Site(int.Parse(args[0]), args[1]);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
