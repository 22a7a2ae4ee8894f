namespace TalviVel.UI.Shared.Business.Browsing
{
    /// <summary>
    /// A node of a safeset catalog, that is of backed-up data rather than of the agent's own
    /// objects.
    /// </summary>
    public interface ICatalogNode : INode
    {
        /// <summary>
        /// The safesets whose catalog the node was read from.
        /// </summary>
        uint[] SafesetIds { get; }
    }
}
