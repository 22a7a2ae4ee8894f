using System;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Processes
{
    /// <summary>
    /// A snapshot of a process's progress.
    /// </summary>
    [Serializable]
    public class Progress : BusinessObject
    {
        private readonly ProcessProgress soapObject;

        internal Progress(ProcessProgress progress)
        {
            if (progress == null)
            {
                throw new ArgumentNullException("progress");
            }
            this.soapObject = progress;
        }

        public bool IsAlive { get { return soapObject.isAlive; } }

        /// <summary>
        /// The paths under which the process shares what it mounted.
        /// </summary>
        public string[] SharePathList { get { return soapObject.sharePathList; } }

        public string StatusMessage { get { return soapObject.statusMessage; } }

        public string ObjectName { get { return soapObject.objectName; } }

        public bool LocalMount { get { return soapObject.localMount; } }
    }
}
