namespace TalviVel.WinCC.Workflows.Code
{
    /// <summary>
    /// One row of the wizard summary.
    /// </summary>
    public class SummaryItem
    {
        public SummaryItem(string label, string value)
        {
            Label = label;
            Value = value;
        }

        public string Label { get; private set; }
        public string Value { get; private set; }
    }
}
