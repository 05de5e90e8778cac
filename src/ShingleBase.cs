/*
 * Holds the settable Hash by which result shingles are compared and deduplicated.
 */
namespace PFSearch
{
    public class ShingleBase
    {
        public int Hash { get; set;}
    }
}
