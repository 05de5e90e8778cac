/*
 * Extends a search hit with the list of shingles attached to it.
 */
using System.Collections.Generic;

namespace PFSearch
{
    public class CachedPlagiarismSearchSingleResultData : BasePlagiarismSearchSingleResultData
    {
        public List<ShingleBase> Shingles;
    }
}
