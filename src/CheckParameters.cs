namespace PFSearch
{
    /// <summary>
    /// Engines to use for searching.
    /// </summary>
    public enum Engines
    {
        /// <summary>
        /// Numbering starts at 1, so GoogleScholar is 7 and the default value 0 matches no engine.
        /// </summary>
        Google = 1,
        Yahoo,
        Bing,
        Ask,
        GoogleBooks,
        Wikipedia,
        GoogleScholar
    }

    /// <summary>
    /// Check statuses of each sentence.
    /// </summary>
    public enum CheckStatus
    {
        /// <summary>
        /// Zero, so a new status defaults to Waiting.
        /// </summary>
        Waiting,
        InProcess,
        Checked
    }

    /// <summary>
    /// Selected sources.
    /// </summary>
    public enum Sources
    {
        Other,
        GoogleBooks,
        GoogleScholar,
        Wikipedia
    }

    /// <summary>
    /// Plagiarism Check Intensity.
    /// </summary>
    public enum CheckIntensities
    {
        Sentences,
        Custom
    }
}
