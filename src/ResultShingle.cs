/*
 * Pairs a ShingleBase hash with one URL, or with a list of URLs.
 */
using System.Collections.Generic;

namespace PFSearch
{
    public class ResultShingle:ShingleBase
    {
        public string Url;
    }

    public class ResultShingleWithUrls : ShingleBase
    {
        public List<string> Urls;
    }

}
