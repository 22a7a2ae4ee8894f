namespace TalviVel.UI.Shared.Business.Browsing
{
    /// <summary>
    /// A node of a browse tree.
    /// </summary>
    public interface INode
    {
        string Id { get; }

        string DisplayName { get; }

        string DisplayPath { get; }
    }
}
