/*
 * Groups the shingles matched at one URL with its source, a percentage and a display color.
 */
using System.Collections.Generic;
using System.Drawing;


namespace PFSearch
{
    public class PlagiarismSearchResultData
    {
        public string Url;
        public Sources Source;
        public List<ResultShingle> Shingles;
        public decimal Percentage;
        public Color SelectionColor;

    }
}
