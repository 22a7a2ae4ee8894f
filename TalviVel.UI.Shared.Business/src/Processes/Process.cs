using System;
using TalviVel.Shared;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Agents;

namespace TalviVel.UI.Shared.Business.Processes
{
    /// <summary>
    /// A process running on the agent (a backup, restore, share...).
    /// </summary>
    public class Process : BusinessObject
    {
        private readonly ProcessInfo soapObject;
        private readonly IAgentInternal agent;
        private Progress progress;

        internal Process(ProcessInfo process, IAgentInternal agent)
        {
            if (process == null)
            {
                throw new ArgumentNullException("process");
            }
            this.soapObject = process;
            this.agent = agent;
        }

        public int ProcessId { get { return soapObject.processId; } }

        public string JobId { get { return soapObject.jobId; } }

        /// <summary>
        /// The job name as the agent decorates it; see <see cref="Jobs.JobInfoDisplayHelper"/>.
        /// </summary>
        public string JobName { get { return soapObject.jobName; } }

        public ProcessCommandType Command
        {
            get
            {
                ProcessCommandType command;
                return Enum.TryParse(soapObject.command, true, out command) ? command : ProcessCommandType.None;
            }
        }

        public bool StopPending { get { return soapObject.stopPending; } }

        /// <summary>
        /// The last loaded progress; loaded on first use.
        /// </summary>
        public Progress Progress
        {
            get
            {
                if (progress == null)
                {
                    LoadProgress();
                }
                return progress;
            }
        }

        public void LoadProgress()
        {
            Run(() => progress = agent.LoadProcessProgress(ProcessId));
        }

        /// <summary>
        /// Asks the agent to stop the process; it stays stop-pending until it ends.
        /// </summary>
        public void Stop()
        {
            Run(() => agent.StopProcess(ProcessId));
            soapObject.stopPending = true;
        }

        public void Terminate()
        {
            Run(() => agent.TerminateProcess(ProcessId));
            progress = null;
        }

        /// <summary>
        /// Removes the ended process from the agent's list.
        /// </summary>
        public void Clear()
        {
            Run(() => agent.ClearProcess(ProcessId));
        }

        private static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (BamsException ex)
            {
                throw new ProcessBusinessException(ex.RootCause.ErrorCode == AgentStatusCodes.Errors.objectNotFound
                    ? ProcessBusinessException.ReasonType.NotFound
                    : ProcessBusinessException.ReasonType.OperationFailed, ex);
            }
        }
    }
}
