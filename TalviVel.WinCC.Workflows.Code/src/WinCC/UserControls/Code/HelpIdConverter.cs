namespace TalviVel.WinCC.UserControls.Code
{
    /// <summary>
    /// Turns a help topic resource, the topic's number as text, into the help id.
    /// </summary>
    public static class HelpIdConverter
    {
        /// <summary>
        /// Text that is not a number gives 0, the help index.
        /// </summary>
        public static int ConvertHelpResourceToID(string helpResource)
        {
            int id;
            return int.TryParse(helpResource, out id) ? id : 0;
        }
    }
}
