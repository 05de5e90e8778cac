/*
 * Hash is recomputed from Text on every read and hides the settable ShingleBase.Hash.
 */
namespace PFSearch
{
    public class Shingle:ShingleBase
    {
        public int Length { get; set; }
        public string OriginalText { get; set; }
        public string Text { get; set; } 
        public int Hash { get { return this.Text.GetHashCode(); } }
    }
}
