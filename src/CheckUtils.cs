/*
 * Checks one text fragment (a Shingle) against web search engines and returns the shingles of
 * pages whose search snippet contains the same fragment. GetSearchEnginesResult picks an engine
 * from the static CurrentSearchEngine and falls through to the next engine when one yields
 * nothing. After a success it advances that static position, so later calls start at a different
 * engine. Each private search method builds a query URL, fetches and parses the result page with
 * HtmlAgilityPack, and filters result URLs against criteria.RestrictedUrs. It then shingles the
 * snippet to confirm a match, downloads the page and hands it to TextUtils.GetResultShingles. A
 * failure inside a search method yields whatever results were gathered before the exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HtmlAgilityPack;

namespace PFSearch
{
    public class CheckUtils
    {
        /// <summary>
        /// In each template, {0} receives the Uri.EscapeDataString form of the query, so a quoted
        /// fragment "a b" is sent as %22a%20b%22. num=100 asks Google for up to 100 results on one
        /// page, which gives the per-result loops more candidates before the 10-URL limit.
        /// </summary>
        public static string GoogleSearchUrl = @"http://google.com/search?q={0}&num=100&pws=0&hl=en";
        /// <summary>
        /// The + before site: is a literal space in the query string, so the escaped fragment and
        /// the site:books.google.com filter form one search.
        /// </summary>
        public static string GoogleBookSearchUrl = @"https://www.google.com/search?q={0}+site:books.google.com&num=100&pws=0";
        public static string GoogleScholarSearchUrl = @"https://www.google.com/scholar?q={0}&num=100&pws=0";
        /// <summary>
        /// Bing's template uses {0} twice, so string.Format writes the same escaped query into both
        /// the q and pq parameters.
        /// </summary>
        public static string BingSearchUrl = @"http://www.bing.com/search?q={0}&qs=n&form=QBRE&sp=-1&pq={0}";
        public static string YahooSearchUrl = @"https://search.yahoo.com/yhs/search?p={0}";
        public static string AskSearchUrl = @"http://de.ask.com/web?q={0}";

        /// <summary>
        /// Checked with List.Contains against each full result URL. An entry skips a result only
        /// when it equals that URL exactly; entries are not compared with hosts.
        /// </summary>
        private static List<string> AvoidedHostsList = new List<string>();

        /// <summary>
        /// Static rotation position, shared by all callers and kept between calls.
        /// GetSearchEnginesResult reads it to choose where to start and rewrites it after each
        /// search.
        /// </summary>
        private static Engines CurrentSearchEngine = Engines.Google;

        /// <summary>
        /// Starts at the engine stored in CurrentSearchEngine and moves down the order Google,
        /// GoogleBooks, GoogleScholar, Yahoo, Bing, Ask until one returns results. Example: with
        /// the position at GoogleScholar, an empty Scholar result jumps to Yahoo; if Yahoo finds
        /// matches, the position becomes Bing and the Yahoo list is returned. An engine whose
        /// IsUsing flag is off returns an empty list, so it is passed over.
        /// </summary>
        public static List<ResultShingle> GetSearchEnginesResult(CheckCriteria criteria, Shingle shingle)
        {
            List<ResultShingle> searchRes = new List<ResultShingle>();
            switch (CurrentSearchEngine)
            {
                case Engines.Google:
                    searchRes = searchInGoogleEngine(criteria, shingle, false);
                    if (searchRes.Count == 0)
                    {
                        // goto case runs the next engine within this same call and leaves
                        // CurrentSearchEngine unchanged, so engines with empty results are tried
                        // one after another.
                        goto case Engines.GoogleBooks;
                    }
                    // A non-empty result moves the position one engine along, so the next call
                    // starts with a different engine even though this one succeeded.
                    CurrentSearchEngine = Engines.GoogleBooks;
                    break;
                case Engines.GoogleBooks:
                    searchRes = searchInGoogleBookEngine(criteria, shingle);
                    if (searchRes.Count == 0)
                    {
                        goto case Engines.GoogleScholar;
                    }
                    CurrentSearchEngine = Engines.GoogleScholar;
                    break;
                case Engines.GoogleScholar:
                    searchRes = searchInGoogleScholarEngine(criteria, shingle);
                    if (searchRes.Count == 0)
                    {
                        goto case Engines.Yahoo;
                    }
                    CurrentSearchEngine = Engines.Yahoo;
                    break;
                case Engines.Yahoo:
                    searchRes = searchInYahooEngine(criteria, shingle, false);
                    if (searchRes.Count == 0)
                    {
                        goto case Engines.Bing;
                    }
                    CurrentSearchEngine = Engines.Bing;
                    break;
                case Engines.Bing:
                    searchRes = searchInBingEngine(criteria, shingle);
                    if (searchRes.Count == 0)
                    {
                        goto case Engines.Ask;
                    }
                    CurrentSearchEngine = Engines.Ask;
                    break;
                case Engines.Ask:
                    searchRes = searchInAskEngine(criteria, shingle);
                    // Ask always resets the position to Google, closing the cycle whether or not
                    // it found anything.
                    CurrentSearchEngine = Engines.Google;
                    if (searchRes.Count == 0)
                    {
                        // Last attempt: Yahoo again with isQuoteNeeded true, which sends the
                        // fragment without surrounding quotes, so the exact phrase is no longer
                        // requested. This still returns empty when IsUsingYahoo is off.
                        searchRes = searchInYahooEngine(criteria, shingle, true);
                    }
                    break;
                // Reached only for an Engines value other than the six handled above.
                default:
                    searchRes = new List<ResultShingle>();
                    break;
            }
            return searchRes;
        }

        /// <summary>
        /// Queries Yahoo for the fragment and collects result shingles from matching pages until
        /// the results span 10 distinct URLs. Returns an empty list when IsUsingYahoo is false.
        /// </summary>
        private static List<ResultShingle> searchInYahooEngine(CheckCriteria criteria, Shingle shingle, bool isQuoteNeeded)
        {
            List<ResultShingle> result = new List<ResultShingle>();
            if (!criteria.IsUsingYahoo) return result;
            try
            {
                // Removes the variation selector U+FE0F and turns line breaks into spaces, so the
                // fragment becomes a single line of query text.
                string shingleText = shingle.OriginalText.Replace("\uFE0F", string.Empty).Replace('\r', ' ').Replace('\n', ' ');
                // With isQuoteNeeded true the text is sent as is. With false it is first wrapped
                // in double quotes, so big cat becomes %22big%20cat%22 and Yahoo is asked for the
                // exact phrase.
                string html = WebUtils.SendHTTPRequest(string.Format(YahooSearchUrl, Uri.EscapeDataString(isQuoteNeeded ? shingleText : "\"" + shingleText + "\"")));

                HtmlDocument resultDoc = new HtmlDocument();

                resultDoc.LoadHtml(html);

                if (resultDoc.DocumentNode == null) return result;
                // Each div whose class attribute contains the substring Sn is taken as one result;
                // contains() also matches longer class names that hold those letters.
                var items = resultDoc.DocumentNode.SelectNodes("//div[contains(@class,'Sn')]");
                if (items != null)
                {
                    var url = string.Empty;
                    foreach (var item in items)
                    {
                        // The result's inner HTML is parsed into its own document because an XPath
                        // starting with // searches from the document root. On the full page it
                        // would return the first matching link of the whole page instead of this
                        // result's link.
                        HtmlDocument itemDocument = new HtmlDocument();
                        itemDocument.LoadHtml(item.InnerHtml);
                        var r = itemDocument.DocumentNode.SelectNodes("//a[contains(@class,'ac-algo')]");
                        if (r != null)
                        {
                            var rawUrl = r[0].InnerHtml;
                            // Yahoo wraps the target in a redirect link. The escaped target follows
                            // the last "/RU=" marker, which is skipped whole before unescaping.
                            url = rawUrl.LastIndexOf("/RU=") > -1 ? Uri.UnescapeDataString(rawUrl.Substring(rawUrl.LastIndexOf("/RU=") + 4)) : Uri.UnescapeDataString(rawUrl);
                            if (!url.StartsWith("http"))
                            {
                                url = "http://" + url;
                            }
                            if (!AvoidedHostsList.Contains(url))
                            {
                                string urlHost = new Uri(url).Host;
                                List<string> matchedRestrictedUrls = criteria.RestrictedUrs.Where(x => x.ToLower().Contains(urlHost.ToLower())).ToList();
                                if (matchedRestrictedUrls.Count <= 0)
                                {
                                    r = itemDocument.DocumentNode.SelectNodes("//p[contains(@class,'lh-16')]");
                                    if (r != null)
                                    {
                                        string snippet = r[0].InnerText;
                                        // The snippet is cut into shingles of the query shingle's
                                        // Length. One with an equal Hash shows the snippet really
                                        // holds the fragment, and only then is the page
                                        // downloaded.
                                        List<Shingle> snippetShingles = TextUtils.GetShinglesByCriteria(criteria.IsFastCheck, shingle.Length, snippet);
                                        Shingle matchedShingle = snippetShingles.Where(shng => shng.Hash == shingle.Hash).FirstOrDefault();
                                        if (matchedShingle != null)
                                        {
                                            string webBody = WebUtils.GetWebPageContent(url);
                                            // Pages longer than 50000 characters are skipped with
                                            // continue, which also bypasses the 10-URL check below
                                            // for this result.
                                            if (webBody.Length > 50000) continue;
                                            result.AddRange(TextUtils.GetResultShingles(criteria.IsFastCheck, criteria.ShingleLength, webBody, url));
                                        }
                                        // The limit counts distinct Url values over all collected
                                        // result shingles and fires as soon as that count reaches
                                        // 10.
                                        if (result.Select(r1 => r1.Url).Distinct().Count() >= 10) { break; } //if we get more than 10 resulted urls we stop searching
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the search and returns the shingles already collected instead
                // of propagating. This covers the request, parsing, a missing node or attribute,
                // or a string new Uri rejects.
                return result;
            }

            return result;
        }

        /// <summary>
        /// Same flow as the Yahoo search, but the fragment is always quoted and each result comes
        /// from an li element whose class contains b_algo.
        /// </summary>
        private static List<ResultShingle> searchInBingEngine(CheckCriteria criteria, Shingle shingle)
        {
            List<ResultShingle> result = new List<ResultShingle>();
            if (!criteria.IsUsingBing) return result;

            try
            {
                string shingleText = shingle.OriginalText.Replace("\uFE0F", string.Empty).Replace('\r', ' ').Replace('\n', ' ');
                string html = WebUtils.SendHTTPRequest(string.Format(BingSearchUrl, Uri.EscapeDataString("\"" + shingleText + "\"")));

                HtmlDocument resultDoc = new HtmlDocument();

                resultDoc.LoadHtml(html);

                if (resultDoc.DocumentNode == null) return result;

                var items = resultDoc.DocumentNode.SelectNodes("//li[contains(@class,'b_algo')]");
                if (items != null)
                {
                    foreach (var item in items)
                    {
                        HtmlDocument itemDocument = new HtmlDocument();
                        itemDocument.LoadHtml(item.InnerHtml);
                        var r = itemDocument.DocumentNode.SelectNodes("//h2");
                        if (r != null)
                        {
                            // The link is read from the href attribute of the result's first h2,
                            // and the snippet from its first p element.
                            string url = r[0].Attributes["href"].Value;
                            if (!url.StartsWith("http"))
                            {
                                url = "http://" + url;
                            }
                            if (!AvoidedHostsList.Contains(url))
                            {
                                string urlHost = new Uri(url).Host;
                                List<string> matchedRestrictedUrls = criteria.RestrictedUrs.Where(x => x.ToLower().Contains(urlHost.ToLower())).ToList();
                                if (matchedRestrictedUrls.Count <= 0)
                                {
                                    r = itemDocument.DocumentNode.SelectNodes("//p");
                                    if (r != null)
                                    {
                                        string snippet = r[0].InnerText;
                                        List<Shingle> snippetShingles = TextUtils.GetShinglesByCriteria(criteria.IsFastCheck, shingle.Length, snippet);
                                        Shingle matchedShingle = snippetShingles.Where(shng => shng.Hash == shingle.Hash).FirstOrDefault();
                                        if (matchedShingle != null)
                                        {
                                            string webBody = WebUtils.GetWebPageContent(url);
                                            if (webBody.Length > 50000) continue;
                                            result.AddRange(TextUtils.GetResultShingles(criteria.IsFastCheck, criteria.ShingleLength, webBody, url));
                                        }
                                        if (result.Select(r1 => r1.Url).Distinct().Count() >= 10) { break; } //if we get more than 10 resulted urls we stop searching
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                return result;
            }

            return result;
        }

        /// <summary>
        /// Same flow for Ask: results are divs whose class contains m, the link comes from the href
        /// of a div_h3 element, and the snippet from an abstr element.
        /// </summary>
        private static List<ResultShingle> searchInAskEngine(CheckCriteria criteria, Shingle shingle)
        {
            List<ResultShingle> result = new List<ResultShingle>();
            if (!criteria.IsUsingAsk) return result;

            try
            {
                string shingleText = shingle.OriginalText.Replace("\uFE0F", string.Empty).Replace('\r', ' ').Replace('\n', ' ');

                string html = WebUtils.SendHTTPRequest(string.Format(AskSearchUrl, Uri.EscapeDataString("\"" + shingleText + "\"")));

                HtmlDocument resultDoc = new HtmlDocument();
                resultDoc.LoadHtml(html);

                if (resultDoc.DocumentNode == null) return result;

                var items = resultDoc.DocumentNode.SelectNodes("//div[contains(@class,'m')]");
                if (items != null)
                {

                    foreach (var item in items)
                    {
                        HtmlDocument itemDocument = new HtmlDocument();
                        itemDocument.LoadHtml(item.InnerHtml);
                        var r = itemDocument.DocumentNode.SelectNodes("//div[contains(@class,'div_h3')]");
                        if (r != null)
                        {
                            string url = r[0].Attributes["href"].Value;
                            if (!AvoidedHostsList.Contains(url))
                            {
                                string urlHost = new Uri(url).Host;
                                List<string> matchedRestrictedUrls = criteria.RestrictedUrs.Where(x => x.ToLower().Contains(urlHost.ToLower())).ToList();
                                if (matchedRestrictedUrls.Count <= 0)
                                {
                                    r = itemDocument.DocumentNode.SelectNodes("//div[contains(@class,'abstr')]");
                                    if (r != null)
                                    {
                                        string snippet = r[0].InnerText;
                                        List<Shingle> snippetShingles = TextUtils.GetShinglesByCriteria(criteria.IsFastCheck, shingle.Length, snippet);
                                        Shingle matchedShingle = snippetShingles.Where(shng => shng.Hash == shingle.Hash).FirstOrDefault();
                                        if (matchedShingle != null)
                                        {
                                            string webBody = WebUtils.GetWebPageContent(url);
                                            if (webBody.Length > 50000) continue;
                                            result.AddRange(TextUtils.GetResultShingles(criteria.IsFastCheck, criteria.ShingleLength, webBody, url));
                                        }
                                        if (result.Select(r1 => r1.Url).Distinct().Count() >= 10) { break; } //if we get more than 10 resulted urls we stop searching
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                return result;
            }

            return result;
        }

        /// <summary>
        /// Google web search. The flag check sits inside the try. isQuoteNeeded defaults to true,
        /// which sends the fragment unquoted, while GetSearchEnginesResult passes false to quote
        /// it. URLs containing books.google.com are left to the Google Books search.
        /// </summary>
        private static List<ResultShingle> searchInGoogleEngine(CheckCriteria criteria, Shingle shingle, bool isQuoteNeeded=true)
        {
            List<ResultShingle> result = new List<ResultShingle>();
            try
            {
                if (!criteria.IsUsingGoogle) return result;
                string shingleText = shingle.OriginalText.Replace("\uFE0F", string.Empty).Replace('\r', ' ').Replace('\n', ' ');
                string html = WebUtils.SendHTTPRequest(string.Format(GoogleSearchUrl, Uri.EscapeDataString(isQuoteNeeded ? shingleText : "\"" + shingleText + "\"")));

                HtmlDocument resultDoc = new HtmlDocument();

                resultDoc.LoadHtml(html);

                if (resultDoc.DocumentNode == null) return result;

                // Any div whose class contains the letter g counts as a result, including divs
                // whose class names merely contain that letter.
                var items = resultDoc.DocumentNode.SelectNodes("//div[contains(@class,'g')]");
                if (items != null)
                {
                    foreach (var item in items)
                    {
                        HtmlDocument itemDocument = new HtmlDocument();
                        itemDocument.LoadHtml(item.InnerHtml);
                        // Here the snippet compared against the fragment is the text of the
                        // result's first h3 heading.
                        var r = itemDocument.DocumentNode.SelectNodes("//h3");
                        if (r != null)
                        {
                            string snippet = r[0].InnerText;
                            // The URL is the inner text of the result's first anchor, not its
                            // href.
                            string url = itemDocument.DocumentNode.SelectNodes("//a")[0].InnerText;
                            if (!url.StartsWith("http"))
                            {
                                url = "http://" + url;
                            }
                            // Results whose text cannot be parsed as a Uri are skipped one by one
                            // here, instead of ending the loop through the outer catch.
                            try
                            {
                                new Uri(url);
                            }
                            catch(Exception ex)
                            { continue;
                            }
                            if (!AvoidedHostsList.Contains(url))
                            {
                                string urlHost = new Uri(url).Host;
                                List<string> matchedRestrictedUrls = criteria.RestrictedUrs.Where(x => x.ToLower().Contains(urlHost.ToLower())).ToList();
                                
                                if (matchedRestrictedUrls.Count <= 0 && !url.Contains("books.google.com"))
                                {
                                    List<Shingle> snippetShingles = TextUtils.GetShinglesByCriteria(criteria.IsFastCheck, shingle.Length, snippet);
                                    Shingle matchedShingle = snippetShingles.Where(shng => shng.Hash == shingle.Hash).FirstOrDefault();
                                    if (matchedShingle != null)
                                    {
                                        string webBody = WebUtils.GetWebPageContent(url);
                                        if (webBody.Length > 50000) continue;
                                        result.AddRange(TextUtils.GetResultShingles(criteria.IsFastCheck, criteria.ShingleLength, webBody, url));
                                    }
                                    if (result.Select(r1 => r1.Url).Distinct().Count() >= 10) { break; } //if we get more than 10 resulted urls we stop searching
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                return result;
            }

            return result;
        }

        /// <summary>
        /// Google search limited by the site: term in the template, with the fragment quoted.
        /// Results are g divs, the link comes from an r div, and the snippet is the result's first
        /// h3.
        /// </summary>
        private static List<ResultShingle> searchInGoogleBookEngine(CheckCriteria criteria, Shingle shingle)
        {
            List<ResultShingle> result = new List<ResultShingle>();
            if (!criteria.IsUsingGoogleBooks) return result; 
            try
            {
                string shingleText = shingle.OriginalText.Replace("\uFE0F", string.Empty).Replace('\r', ' ').Replace('\n', ' ');
                string html = WebUtils.SendHTTPRequest(string.Format(GoogleBookSearchUrl, Uri.EscapeDataString("\"" + shingleText + "\"")));

                HtmlDocument resultDoc = new HtmlDocument();

                resultDoc.LoadHtml(html);

                var items = resultDoc.DocumentNode.SelectNodes("//div[contains(@class,'g')]");
                if (items != null)
                {
                    foreach (var item in items)
                    {
                        HtmlDocument itemDocument = new HtmlDocument();
                        itemDocument.LoadHtml(item.InnerHtml);
                        var r = itemDocument.DocumentNode.SelectNodes("//div[contains(@class,'r')]");
                        if (r != null)
                        {
                            // SelectNodes("//a") on a child node still searches from the item
                            // document's root, so this yields the first anchor of the whole
                            // result. Its inner text becomes the URL.
                            string url = r[0].ChildNodes[0].SelectNodes("//a")[0].InnerText;
                            if (!url.StartsWith("http"))
                            {
                                url = "http://" + url;
                            }
                            if (!AvoidedHostsList.Contains(url))
                            {
                                string urlHost = new Uri(url).Host;
                                List<string> matchedRestrictedUrls = criteria.RestrictedUrs.Where(x => x.ToLower().Contains(urlHost.ToLower())).ToList();
                                if (matchedRestrictedUrls.Count <= 0)
                                {
                                    r = itemDocument.DocumentNode.SelectNodes("//h3");
                                    if (r != null)
                                    {
                                        string snippet = r[0].InnerText;
                                        List<Shingle> snippetShingles = TextUtils.GetShinglesByCriteria(criteria.IsFastCheck, shingle.Length, snippet);
                                        Shingle matchedShingle = snippetShingles.Where(shng => shng.Hash == shingle.Hash).FirstOrDefault();
                                        if (matchedShingle != null)
                                        {
                                            string webBody = WebUtils.GetWebPageContent(url);
                                            if (webBody.Length > 50000) continue;
                                            result.AddRange(TextUtils.GetResultShingles(criteria.IsFastCheck, criteria.ShingleLength, webBody, url));
                                        }
                                        if (result.Select(r1 => r1.Url).Distinct().Count() >= 10) { break; } //if we get more than 10 resulted urls we stop searching
                                    }

                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                return result;
            }

            return result;
        }

        /// <summary>
        /// Google Scholar search with the quoted fragment. Results are gs_ri divs, the link is the
        /// href of the first a child of the gs_rt heading, and the snippet is the first gs_rs div.
        /// </summary>
        private static List<ResultShingle> searchInGoogleScholarEngine(CheckCriteria criteria, Shingle shingle)
        {
            List<ResultShingle> result = new List<ResultShingle>();
            if (!criteria.IsUsingGoogleScholar) return result;
            try
            {
                string shingleText = shingle.OriginalText.Replace("\uFE0F", string.Empty).Replace('\r', ' ').Replace('\n', ' ');
                string html = WebUtils.SendHTTPRequest(string.Format(GoogleScholarSearchUrl, Uri.EscapeDataString("\"" + shingleText + "\"")));

                HtmlDocument resultDoc = new HtmlDocument();

                resultDoc.LoadHtml(html);

                var items = resultDoc.DocumentNode.SelectNodes("//div[contains(@class,'gs_ri')]");
                if (items != null)
                {
                    foreach (var item in items)
                    {
                        HtmlDocument itemDocument = new HtmlDocument();
                        itemDocument.LoadHtml(item.InnerHtml);
                        var r = itemDocument.DocumentNode.SelectNodes("//h3[contains(@class, 'gs_rt')]");
                        if (r != null)
                        {
                            HtmlNodeCollection childs = r[0].ChildNodes;
                            // Only direct children of the heading are examined. If none is an a
                            // element, FirstOrDefault yields null and the resulting exception ends
                            // the search through the outer catch.
                            string url = childs.Where(m => m.Name.Equals("a")).FirstOrDefault().Attributes["href"].Value;
                            if (!url.StartsWith("http"))
                            {
                                url = "http://" + url;
                            }
                            if (!AvoidedHostsList.Contains(url))
                            {
                                string urlHost = new Uri(url).Host;
                                List<string> matchedRestrictedUrls = criteria.RestrictedUrs.Where(x => x.ToLower().Contains(urlHost.ToLower())).ToList();
                                if (matchedRestrictedUrls.Count <= 0)
                                {
                                    r = itemDocument.DocumentNode.SelectNodes("//div[contains(@class,'gs_rs')]");
                                    if (r != null)
                                    {
                                        string snippet = r[0].InnerText;
                                        List<Shingle> snippetShingles = TextUtils.GetShinglesByCriteria(criteria.IsFastCheck, shingle.Length, snippet);
                                        Shingle matchedShingle = snippetShingles.Where(shng => shng.Hash == shingle.Hash).FirstOrDefault();
                                        if (matchedShingle != null)
                                        {
                                            string webBody = WebUtils.GetWebPageContent(url);
                                            if (webBody.Length > 50000) continue;
                                            result.AddRange(TextUtils.GetResultShingles(criteria.IsFastCheck, criteria.ShingleLength, webBody, url));
                                        }
                                        if (result.Select(r1 => r1.Url).Distinct().Count() >= 10) { break; } //if we get more than 10 resulted urls we stop searching
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                return result;
            }

            return result;
        }
        
        /// <summary>
        /// Returns null for every input, so callers get no SingleResultData from it.
        /// </summary>
        public static SingleResultData searchInWikipedia(CheckCriteria criteria, Shingle shingle)
        {
            return null;
        }
    }
}
