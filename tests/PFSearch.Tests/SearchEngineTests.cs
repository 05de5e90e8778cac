/*
 * Integration tests that run CheckUtils and WebUtils against SearchEngineServer on loopback.
 * StandIn writes four pages to a temporary folder, starts the server on a free port and points the
 * six static engine templates at it. xUnit builds a new test-class instance, and so a new StandIn,
 * for each test, and calls Dispose afterwards to stop the server and delete the folder. The tests
 * cover each engine alone, a phrase found on two pages, the cases that must give nothing, and
 * page-text extraction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using PFSearch;
using SearchEngines;
using Xunit;

namespace PFSearch.Tests
{
    /// <summary>
    /// Starts the search engines' stand-in on a free loopback port over a temporary corpus and
    /// points the six engine templates of CheckUtils at it.
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        /// <summary>
        /// A GUID-named folder keeps runs from sharing a corpus.
        /// </summary>
        public readonly string Corpus = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        public readonly SearchEngineServer Server;

        public StandIn()
        {
            // one.html holds both theory fragments, including the plus sign.
            File.WriteAllText(Path.Combine(Corpus, "one.html"), "<html><body><div>The quick brown fox jumps over the lazy dog near the river bank while the farmer watches from a wooden gate at dawn. He salts + peppers his eggs.</div></body></html>");
            // This page shares "quick brown fox jumps over the lazy dog" with one.html, so that
            // phrase matches both pages.
            File.WriteAllText(Path.Combine(Corpus, "two.html"), "<html><body><div>Every morning a quick brown fox jumps over the lazy dog and runs into the forest before anybody in the village wakes.</div></body></html>");
            // Three thousand repeats of an 18-character phrase make about 54,000 characters, with
            // the searched phrase only at the end.
            File.WriteAllText(Path.Combine(Corpus, "big.html"), "<html><body><div>" + string.Concat(Enumerable.Repeat("filler words here ", 3000)) + "zebra crossing signal lights</div></body></html>");
            // Mixes div, table cell and paragraph text to test which elements page extraction
            // keeps.
            File.WriteAllText(Path.Combine(Corpus, "table.html"), "<html><body><div>Alpha text</div><table><tr><td>Beta cell</td></tr></table><p>Gamma</p></body></html>");

            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            // Binding port 0 and stopping frees a port the system just chose, and the server then
            // binds it.
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server = new SearchEngineServer(port, Corpus);

            // The templates are static, so the StandIn built last decides where every search goes.
            CheckUtils.GoogleSearchUrl = Server.Root + "google?q={0}";
            CheckUtils.GoogleBookSearchUrl = Server.Root + "books?q={0}";
            CheckUtils.GoogleScholarSearchUrl = Server.Root + "scholar?q={0}";
            CheckUtils.YahooSearchUrl = Server.Root + "yahoo?p={0}";
            CheckUtils.BingSearchUrl = Server.Root + "bing?q={0}";
            CheckUtils.AskSearchUrl = Server.Root + "ask?q={0}";
        }

        public string Page(string name)
        {
            return Server.Root + "pages/" + name;
        }

        public void Dispose()
        {
            Server.Dispose();
            // Recursive delete runs after the server is closed.
            Directory.Delete(Corpus, true);
        }
    }

    public class SearchEngineTests : IDisposable
    {
        private readonly StandIn standIn = new StandIn();

        public void Dispose()
        {
            standIn.Dispose();
        }

        /// <summary>
        /// All six engines with shingle length 4, to suit the four-word fragments below.
        /// </summary>
        internal static CheckCriteria AllEngines()
        {
            return new CheckCriteria
            {
                IsUsingGoogle = true, IsUsingGoogleBooks = true, IsUsingGoogleScholar = true,
                IsUsingYahoo = true, IsUsingBing = true, IsUsingAsk = true,
                ShingleLength = 4, RestrictedUrs = new List<string>()
            };
        }

        // The rotation is static: a call may end on its reset to Google with nothing, and the
        // next call then walks every engine.
        private static List<ResultShingle> Search(CheckCriteria criteria, string fragment)
        {
            // Only the first shingle of the fragment is searched. If the first call returns
            // nothing, the search is repeated once.
            Shingle shingle = TextUtils.GetShinglesByCriteria(criteria.IsFastCheck, criteria.ShingleLength, fragment)[0];
            var result = CheckUtils.GetSearchEnginesResult(criteria, shingle);
            return result.Count > 0 ? result : CheckUtils.GetSearchEnginesResult(criteria, shingle);
        }

        [Theory]
        [InlineData("Google")]
        [InlineData("GoogleBooks")]
        [InlineData("GoogleScholar")]
        [InlineData("Yahoo")]
        [InlineData("Bing")]
        [InlineData("Ask")]
        public void EachEngineFindsThePageThatHoldsTheFragment(string engine)
        {
            var criteria = new CheckCriteria { ShingleLength = 4, RestrictedUrs = new List<string>() };
            // Reflection sets only the flag named by the theory data, so each value must match an
            // IsUsing property exactly.
            typeof(CheckCriteria).GetProperty("IsUsing" + engine).SetValue(criteria, true);

            // A plus sign reaches the engine as itself, not as a space.
            foreach (string fragment in new[] { "near the river bank", "salts + peppers his" })
            {
                var result = Search(criteria, fragment);

                Assert.NotEmpty(result);
                // Every result must point at one.html, since two.html contains neither fragment.
                Assert.All(result, r => Assert.Equal(standIn.Page("one.html"), r.Url));
                // The result must carry the same hash as the fragment's first non-fast shingle,
                // which is what ties a page back to the document.
                Assert.Contains(result, r => r.Hash == TextUtils.GetShinglesByCriteria(false, 4, fragment)[0].Hash);
            }
        }

        [Fact]
        public void AFragmentOnTwoPagesGivesBothUrls()
        {
            var urls = Search(AllEngines(), "brown fox jumps over").Select(r => r.Url).Distinct().OrderBy(u => u);
            // Distinct because several engines return the same pages. Ordinal sorting puts
            // one.html before two.html.
            Assert.Equal(new[] { standIn.Page("one.html"), standIn.Page("two.html") }, urls);
        }

        [Fact]
        public void RestrictedHostsBigPagesAndNoEnginesGiveNothing()
        {
            var restricted = AllEngines();
            restricted.RestrictedUrs.Add("127.0.0.1");
            Assert.Empty(Search(restricted, "near the river bank"));

            // The phrase is on big.html, yet no result is expected from that page of about 54,000
            // characters.
            Assert.Empty(Search(AllEngines(), "zebra crossing signal lights"));

            Assert.Empty(Search(new CheckCriteria { ShingleLength = 4, RestrictedUrs = new List<string>() }, "near the river bank"));

            var noList = AllEngines();
            // A null restriction list is expected to give no results, not an exception.
            noList.RestrictedUrs = null;
            Assert.Empty(Search(noList, "near the river bank"));
        }

        [Fact]
        public void WebPageContentJoinsDivAndTableText()
        {
            // Div and table-cell text are expected, each followed by a space, and the paragraph's
            // "Gamma" is not. A missing page, which the server answers with 404, gives an empty
            // string.
            Assert.Equal("Alpha text Beta cell ", WebUtils.GetWebPageContent(standIn.Page("table.html")));
            Assert.Equal(string.Empty, WebUtils.GetWebPageContent(standIn.Page("missing.html")));
        }
    }
}
