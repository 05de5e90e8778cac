// Stand-in for the web search engines that PFSearch's CheckUtils queries (Google, Google Books,
// Google Scholar, Yahoo, Bing, Ask); not the real engines. It searches a folder of .html pages and
// answers each engine's search in the markup that CheckUtils reads. It serves http://127.0.0.1:PORT/
// with /google, /books, /scholar, /bing, /ask (query q), /yahoo (query p), /pages/NAME and the
// Yahoo-style redirects /redirect/RU=ESCAPED_URL.
// Run: dotnet run --project stubs/SearchEngines -- PORT CORPUS_DIR
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace SearchEngines
{
    public class SearchEngineServer : IDisposable
    {
        // {0} the page's URL, {1} the snippet, {2} the title, {3} the Yahoo redirect to the URL.
        private static readonly Dictionary<string, string> ResultFormats = new Dictionary<string, string>
        {
            { "google", "<div class=\"g\"><a href=\"{0}\">{0}</a><h3>{1}</h3></div>" },
            { "books", "<div class=\"g\"><div class=\"r\"><a href=\"{0}\">{0}</a></div><h3>{1}</h3></div>" },
            { "scholar", "<div class=\"gs_ri\"><h3 class=\"gs_rt\"><a href=\"{0}\">{2}</a></h3><div class=\"gs_rs\">{1}</div></div>" },
            { "yahoo", "<div class=\"Sn\"><a class=\"ac-algo\">{3}</a><p class=\"lh-16\">{1}</p></div>" },
            { "bing", "<li class=\"b_algo\"><h2 href=\"{0}\">{2}</h2><p>{1}</p></li>" },
            { "ask", "<div class=\"m\"><div class=\"div_h3\" href=\"{0}\">{2}</div><div class=\"abstr\">{1}</div></div>" },
        };

        private readonly HttpListener listener = new HttpListener();
        private readonly string corpusDir;

        public string Root { get; }

        public SearchEngineServer(int port, string corpusDir)
        {
            this.corpusDir = corpusDir;
            Root = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Root);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                Handle(context);
            }
        }

        private void Handle(HttpListenerContext context)
        {
            string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).Trim('/');
            string html = null;
            if (path.StartsWith("pages/"))
            {
                string file = Path.Combine(corpusDir, Path.GetFileName(path.Substring("pages/".Length)));
                if (File.Exists(file)) html = File.ReadAllText(file);
            }
            else if (path.StartsWith("redirect/RU="))
            {
                context.Response.Redirect(path.Substring("redirect/RU=".Length));
            }
            else if (ResultFormats.TryGetValue(path, out string format))
            {
                html = Search(context.Request.QueryString[path == "yahoo" ? "p" : "q"] ?? string.Empty, format);
            }

            if (html != null)
            {
                byte[] body = Encoding.UTF8.GetBytes(html);
                context.Response.ContentType = "text/html; charset=utf-8";
                context.Response.OutputStream.Write(body, 0, body.Length);
            }
            else if (context.Response.StatusCode != 302)
            {
                context.Response.StatusCode = 404;
            }
            context.Response.Close();
        }

        /// <summary>
        /// One result for each page whose text holds the query, quotes dropped, case ignored; the
        /// snippet is the page's text from the match on: the query's words and five after them.
        /// </summary>
        private string Search(string query, string format)
        {
            string wanted = Collapse(query.Replace("\"", string.Empty));
            var results = new StringBuilder("<html><body>");
            foreach (string file in Directory.GetFiles(corpusDir, "*.html").OrderBy(f => f))
            {
                string text = Collapse(Regex.Replace(File.ReadAllText(file), "<[^>]*>", " "));
                int at = wanted.Length == 0 ? -1 : text.IndexOf(wanted, StringComparison.OrdinalIgnoreCase);
                if (at < 0) continue;

                string url = Root + "pages/" + Uri.EscapeDataString(Path.GetFileName(file));
                string snippet = string.Join(" ", text.Substring(at).Split(' ').Take(wanted.Split(' ').Length + 5));
                results.AppendFormat(format, url, snippet, Path.GetFileNameWithoutExtension(file), Root + "redirect/RU=" + Uri.EscapeDataString(url));
            }
            return results.Append("</body></html>").ToString();
        }

        private static string Collapse(string text)
        {
            return Regex.Replace(text, "\\s+", " ").Trim();
        }
    }
}
