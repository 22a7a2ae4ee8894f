using System.Collections.Generic;

namespace TalviVel.UI.Shared.Business.Browsing
{
    /// <summary>
    /// A tree of nodes that can be browsed from its roots.
    /// </summary>
    public interface IBrowseTree
    {
        IEnumerable<INode> RootNodes { get; }
    }
}
