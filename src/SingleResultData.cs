/*
 * Adds one matched Shingle and a display color to BasePlagiarismSearchSingleResultData.
 */
using System.Drawing;

namespace PFSearch
{
    public class SingleResultData : BasePlagiarismSearchSingleResultData
    {
        public Shingle Shingle;
        public Color SelectionColor;
    }
}
