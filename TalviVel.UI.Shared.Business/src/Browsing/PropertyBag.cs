using System.Collections.Generic;

namespace TalviVel.UI.Shared.Business.Browsing
{
    /// <summary>
    /// Named extra settings a caller hands to a browse tree.
    /// </summary>
    public class PropertyBag : Dictionary<string, object>
    {
    }
}
