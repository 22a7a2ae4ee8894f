/*
 * Supplies the standard retention set by turning each DefaultRetention member into a Retention
 * with a display name and fixed day and copy counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using DefaultRetention = TalviVel.Utility.Constants.DefaultRetention;

namespace TalviVel.UI.Shared.Business.Repositories
{
    /// <summary>
    /// The retention types every agent should have.
    /// </summary>
    public interface IDefaultRetentionRepository
    {
        IEnumerable<Retention> GetDefaultRetentions();
    }

    /// <summary>
    /// The default retentions of <see cref="DefaultRetention"/>: Daily (7 days, 7 copies),
    /// Weekly (35 days, 5 copies) and Monthly (365 days, 12 copies).
    /// </summary>
    public class DefaultRetentionRepository : IDefaultRetentionRepository
    {
        public IEnumerable<Retention> GetDefaultRetentions()
        {
            // Enum.GetValues returns members in order of their underlying values; ToList builds a
            // new list on every call.
            return Enum.GetValues(typeof(DefaultRetention)).Cast<DefaultRetention>().Select(CreateRetention).ToList();
        }

        private static Retention CreateRetention(DefaultRetention retention)
        {
            string name = retention.ToString();
            // Only the first letter stays upper case: DAILY becomes "D" + "aily" = "Daily".
            name = name.Substring(0, 1) + name.Substring(1).ToLowerInvariant();
            switch (retention)
            {
                case DefaultRetention.DAILY:
                    return new Retention(name, 7, 7);
                case DefaultRetention.WEEKLY:
                    return new Retention(name, 35, 5);
                // Every member other than DAILY and WEEKLY gets 365 and 12.
                default:
                    return new Retention(name, 365, 12);
            }
        }
    }
}
