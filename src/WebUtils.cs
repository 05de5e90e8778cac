/*
 * Downloads a page as text with a randomly chosen user-agent header, then flattens its table and
 * div elements into one space-separated plain-text string. GetWebPageContent calls
 * SendHTTPRequest, which picks its header through GetRandomUserAgent. The user-agent list is
 * cached in a static field shared by all calls. Failures at any stage yield an empty string rather
 * than an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.IO;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using HtmlAgilityPack;

namespace PFSearch
{
    public class WebUtils
    {
        /// <summary>
        /// User-agent lines read from useragents.txt beside the assembly, filled on first use and
        /// reused afterwards.
        /// </summary>
        public static List<string> uAgents = new List<string>();

        public static string SendHTTPRequest(string url)
        {
            String result = String.Empty;

            // Any network, file or decoding failure is swallowed, so the caller sees only an empty
            // result.
            try
            {
                // Installs the check before the request so HTTPS connections accept only
                // certificates with no policy errors.
                System.Net.ServicePointManager.ServerCertificateValidationCallback += RemoteCertificateValidate;
                WebClient client = new WebClient();

                client.Headers.Add("user-agent", GetRandomUserAgent());
                Stream data = client.OpenRead(url);
                // The true argument lets the reader pick the encoding from a byte order mark.
                StreamReader reader = new StreamReader(data, true);
                result = reader.ReadToEnd();
                data.Close();
                reader.Close();
            }
            catch (Exception)
            {
            }
            return result;
        }

        public static string GetWebPageContent(string url)
        {
            HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
            string html = SendHTTPRequest(url);

            if (string.IsNullOrEmpty(html))
            {
                return string.Empty;
            }

            try
            {
                doc.LoadHtml(html);
            }
            catch (Exception)
            {
                return string.Empty;
            }

            StringBuilder contentBuilder = new StringBuilder();

            // Nested tables and divs are each selected, so inner text can appear more than once.
            HtmlNodeCollection nodes = doc.DocumentNode.SelectNodes("//table|//div");
            if (nodes == null)
            {
                return string.Empty;
            }

            foreach (var node in nodes)
            {
                // Line breaks become spaces, and each node's text is followed by one space.
                string cleanText = node.InnerText.Replace("&nbsp;", " ").
                    Replace('\r', ' ').Replace('\n', ' ').Replace("&#...)", string.Empty).
                    Trim();

                contentBuilder.Append(cleanText);
                contentBuilder.Append(' ');
            }

            return contentBuilder.ToString();
        }

        private static bool RemoteCertificateValidate(object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors error)
        {
            return error == SslPolicyErrors.None;
        }

        private static string GetRandomUserAgent()
        {
            string newUserAgent;
            try
            {
                if (uAgents.Count == 0)
                {
                    StreamReader uAgentsFile = new StreamReader(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + Path.DirectorySeparatorChar + "useragents.txt");
                    string uAgentsDataFull = uAgentsFile.ReadToEnd();
                    uAgentsFile.Close();

                    uAgents = new List<string>(uAgentsDataFull.Split(new [] { Environment.NewLine }, StringSplitOptions.None));
                }

                // Next excludes its upper bound, so with 3 entries the index is 0, 1 or 2.
                newUserAgent = uAgents[new Random().Next(0, uAgents.Count)];
            }
            catch (Exception)
            {
                // Used when the file is missing or unreadable, or the cached list is empty.
                newUserAgent = "Mozilla/5.0 (Windows; U; Windows NT 6.1; en-US; rv:1.9) Gecko/2008052906 BonEcho/2.0";
            }

            return newUserAgent;
        }
    }
}
