using System;

namespace TalviVel.UI.Shared.Business
{
    /// <summary>
    /// Base of every business object handed out by the business layer.
    /// </summary>
    [Serializable]
    public class BusinessObject
    {
        protected BusinessObject()
        {
        }
    }
}
