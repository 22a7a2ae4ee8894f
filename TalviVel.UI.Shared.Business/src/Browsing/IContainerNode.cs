using System.Collections.Generic;

namespace TalviVel.UI.Shared.Business.Browsing
{
    /// <summary>
    /// A node that holds other nodes.
    /// </summary>
    public interface IContainerNode : INode
    {
        IEnumerable<INode> ChildNodes { get; }
    }
}
