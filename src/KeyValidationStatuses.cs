namespace PFSearch
{
    /// <summary>
    /// Product key validation statuses.
    /// </summary>
    public enum KeyValidationStatuses
    {
        /// <summary>
        /// Unnumbered, so this is 0 and also the default.
        /// </summary>
        ERROR_INVALIDKEY,
        ERROR_INVALIDPRODUCT,
        ERROR_EXPIREDKEY,
        ERROR_INVALIDMACHINE,
        ERROR_MAXCOUNT,
        SUCCESS,
        GENERAL_ERROR
    }
}
