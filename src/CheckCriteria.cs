/*
 * Bundles the options for one check: on/off flags per search source, a list of URL strings, a
 * fast-check flag and a shingle length. Each option is a plain get/set property over a private
 * field, with no validation.
 */
using System.Collections.Generic;

namespace PFSearch
{
    public class CheckCriteria
    {
        /// <summary>
        /// Every flag starts false, so a new instance enables no source until one is set.
        /// </summary>
        private bool _useYahoo;
        private bool _useGoogle;
        private bool _useBing;
        private bool _useAsk;
        private bool _useGoogleBooks;
        private bool _useWikipedia;

        private bool _useGoogleScholar;

        /// <summary>
        /// Null until assigned, since nothing here creates the list.
        /// </summary>
        private List<string> _restrictedUrls;

        private bool _fastCheck;

        /// <summary>
        /// Starts at zero, and any value, even a negative one, is accepted.
        /// </summary>
        private int _shingleLength;

        public bool IsUsingYahoo
        {
            get { return _useYahoo; }
            set { _useYahoo = value; }
        }

        public bool IsUsingGoogle
        {
            get { return _useGoogle; }
            set { _useGoogle = value; }
        }

        public bool IsUsingBing
        {
            get { return _useBing; }
            set { _useBing = value; }
        }

        public bool IsUsingAsk
        {
            get { return _useAsk; }
            set { _useAsk = value; }
        }

        public bool IsUsingGoogleBooks
        {
            get { return _useGoogleBooks; }
            set { _useGoogleBooks = value; }
        }

        public bool IsUsingWikipedia
        {
            get { return _useWikipedia; }
            set { _useWikipedia = value; }
        }

        public bool IsUsingGoogleScholar
        {
            get { return _useGoogleScholar; }
            set { _useGoogleScholar = value; }
        }

        /// <summary>
        /// The getter hands back the stored list itself, so changes made through it alter these
        /// criteria.
        /// </summary>
        public List<string> RestrictedUrs
        {
            get { return _restrictedUrls; }
            set { _restrictedUrls = value; }
        }

        public bool IsFastCheck
        {
            get { return _fastCheck; }
            set { _fastCheck = value; }
        }

        public int ShingleLength
        {
            get { return _shingleLength; }
            set { _shingleLength = value; }
        }
    }
}
