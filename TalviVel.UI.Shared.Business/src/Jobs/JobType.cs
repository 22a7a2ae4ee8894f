/*
 * Wraps the agent's job type text, handing the base both a parsed Kind member and the raw text;
 * the static instances give one ready-made value per kind.
 */
using System;

namespace TalviVel.UI.Shared.Business.Jobs
{
    /// <summary>
    /// Job type as the agent names it; text the agent sends that is not listed here is kept as an
    /// unknown type.
    /// </summary>
    [Serializable]
    public class JobType : EnumeratedType
    {
        /// <summary>
        /// Eleven members, kept one for one with the eleven static instances below.
        /// </summary>
        public enum Kind
        {
            Unc,
            LocalFile,
            VolumeImage,
            Exchange,
            ExchangeVss,
            Exchange2010,
            SqlServer,
            SqlServer2012,
            VSphere,
            VMware,
            SharePoint
        }

        /// <summary>
        /// Each text is the agent's spelling, which can differ in case from the Kind name, as UNC
        /// against Unc or vSphere against VSphere.
        /// </summary>
        public static readonly JobType Unc = new JobType("UNC");
        public static readonly JobType LocalFile = new JobType("LocalFile");
        public static readonly JobType VolumeImage = new JobType("VolumeImage");
        public static readonly JobType Exchange = new JobType("Exchange");
        public static readonly JobType ExchangeVss = new JobType("ExchangeVSS");
        public static readonly JobType Exchange2010 = new JobType("Exchange2010");
        public static readonly JobType SqlServer = new JobType("SQLServer");
        public static readonly JobType SqlServer2012 = new JobType("SQLServer2012");
        public static readonly JobType VSphere = new JobType("vSphere");
        public static readonly JobType VMware = new JobType("VMware");
        public static readonly JobType SharePoint = new JobType("SharePoint");

        /// <summary>
        /// Public, so any text the agent sends, as JobInfo passes it, can be wrapped, not only the
        /// listed ones.
        /// </summary>
        public JobType(string jobType)
            : base(ParseMember<Kind>(jobType), jobType)
        {
        }
    }
}
