/*
 * Holds one search hit: its address and its source.
 */
namespace PFSearch
{
    public class BasePlagiarismSearchSingleResultData
    {
        public string Url;

        public Sources Source;

        public BasePlagiarismSearchSingleResultData()
        {
        }
    }
}
