namespace TalviVel.Shared.Constants
{
    /// <summary>
    /// Names of the parameters a job source carries.
    /// </summary>
    public static class FieldNames
    {
        /// <summary>
        /// The same key as TalviVel.Utility.Constants.Parameters.SUPPRESS_ARCHIVEBIT.
        /// </summary>
        public const string SuppressArchiveBitProcessing = TalviVel.Utility.Constants.Parameters.SUPPRESS_ARCHIVEBIT;
    }
}
