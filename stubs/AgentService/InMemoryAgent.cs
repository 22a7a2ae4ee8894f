// Stand-in for the backup agent's web service, the remote server the business layer reaches
// through IAgentAccess: an in-memory agent whose state the caller fills through the setup
// methods, answering every call from that state with the agent's own failure codes.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using TalviVel.Shared;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.DataAccess;
using Errors = TalviVel.Shared.AgentStatusCodes.Errors;

namespace TalviVel.AgentService
{
    /// <summary>
    /// An agent held in memory. What goes in and out is copied through XML serialization, as
    /// over the wire, so callers never share objects with the agent's state.
    /// </summary>
    public partial class InMemoryAgent : IAgentAccess
    {
        private class VaultEntry
        {
            internal VaultSettings Settings;
            internal readonly List<VaultFeature> Features = new List<VaultFeature>();
            internal readonly List<VaultComputer> Computers = new List<VaultComputer>();
            internal readonly Dictionary<string, List<JobConfig>> Jobs = new Dictionary<string, List<JobConfig>>(StringComparer.OrdinalIgnoreCase);
        }

        private class ProcessEntry
        {
            internal ProcessInfo Info;
            internal List<ProcessProgress> Steps;
            internal int Polls;
            internal bool Terminated;

            /// <summary>The step the next poll reports; a terminated process reports it ended.</summary>
            internal ProcessProgress Current
            {
                get
                {
                    ProcessProgress step = Copy(Steps[Math.Min(Polls, Steps.Count - 1)]);
                    step.isAlive &= !Terminated;
                    return step;
                }
            }
        }

        private readonly object stateLock = new object();
        private SystemInformation systemInformation = new SystemInformation();
        private readonly HashSet<string> unsupportedOperations = new HashSet<string>();
        private readonly Dictionary<string, string[]> featureOptions = new Dictionary<string, string[]>();
        private readonly List<string> jobTypes = new List<string>();
        private RetentionSettings[] retentions = new RetentionSettings[0];
        private readonly List<VaultEntry> vaults = new List<VaultEntry>();
        /// <summary>The agent's own jobs, in the order added.</summary>
        private readonly List<JobSummary> jobs = new List<JobSummary>();
        private readonly Dictionary<string, List<string>> logs = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
        private readonly List<ProcessEntry> processes = new List<ProcessEntry>();
        private readonly List<Tuple<string, string, BrowseObject>> browseObjects = new List<Tuple<string, string, BrowseObject>>();
        private readonly List<Datastore> datastores = new List<Datastore>();
        private readonly Dictionary<string, Errors> failures = new Dictionary<string, Errors>();

        #region Setup
        public void SetSystemInformation(SystemInformation information) { lock (stateLock) systemInformation = Copy(information); }

        /// <summary>Whether the agent offers the named operation; all are offered at first.</summary>
        public void SetOperationSupported(string operationName, bool supported)
        {
            lock (stateLock)
            {
                if (supported) unsupportedOperations.Remove(operationName); else unsupportedOperations.Add(operationName);
            }
        }

        /// <summary>Sets the values of a feature option; null makes the option unknown again.</summary>
        public void SetFeatureOption(string featureOption, params string[] values)
        {
            lock (stateLock)
            {
                if (values == null) featureOptions.Remove(featureOption); else featureOptions[featureOption] = values.ToArray();
            }
        }

        public void SetJobTypes(params string[] types) { lock (stateLock) { jobTypes.Clear(); jobTypes.AddRange(types); } }

        /// <summary>The retention types of the agent's configuration.</summary>
        public RetentionSettings[] Retentions
        {
            get { lock (stateLock) return Copy(retentions); }
            set { lock (stateLock) retentions = Copy(value ?? new RetentionSettings[0]); }
        }

        public void AddVault(VaultSettings vault) { lock (stateLock) vaults.Add(new VaultEntry { Settings = Copy(vault) }); }

        public void SetVaultFeature(string vaultId, string name, string value)
        {
            lock (stateLock)
            {
                var features = FindVault(vaultId).Features;
                features.RemoveAll(f => f.name == name);
                features.Add(new VaultFeature { name = name, value = value });
            }
        }

        public void AddVaultComputer(string vaultId, VaultComputer computer) { lock (stateLock) FindVault(vaultId).Computers.Add(Copy(computer)); }

        /// <summary>A job the computer backed up to the vault, with the configuration the vault holds.</summary>
        public void AddVaultJob(string vaultId, string computerId, JobConfig job)
        {
            lock (stateLock)
            {
                var vault = FindVault(vaultId);
                List<JobConfig> computerJobs;
                if (!vault.Jobs.TryGetValue(computerId, out computerJobs))
                {
                    vault.Jobs[computerId] = computerJobs = new List<JobConfig>();
                }
                computerJobs.Add(Copy(job));
            }
        }

        public void AddJob(JobSummary job) { lock (stateLock) jobs.Add(Copy(job)); }

        /// <summary>A log of the agent; "&lt;job name&gt;/&lt;log name&gt;" names a job's log.</summary>
        public void AddLog(string logName, params string[] lines) { lock (stateLock) logs[logName] = lines.ToList(); }

        /// <summary>
        /// Starts a process (an id is given when it has none) whose polls report the given
        /// progress steps one after the other, staying on the last. Returns the process id.
        /// </summary>
        public int AddProcess(ProcessInfo process, params ProcessProgress[] progressSteps)
        {
            if (progressSteps == null || progressSteps.Length == 0) throw new ArgumentException("A process needs a progress step.", "progressSteps");
            lock (stateLock)
            {
                var info = Copy(process);
                if (info.processId == 0) info.processId = processes.Select(p => p.Info.processId).DefaultIfEmpty(0).Max() + 1;
                processes.Add(new ProcessEntry { Info = info, Steps = progressSteps.Select(Copy).ToList() });
                return info.processId;
            }
        }

        /// <summary>An object the agent can back up with that job type, below the parent (null for a root).</summary>
        public void AddBrowseObject(string jobType, string parentId, BrowseObject browseObject)
        {
            lock (stateLock) browseObjects.Add(Tuple.Create(jobType, parentId, Copy(browseObject)));
        }

        public void AddDatastore(Datastore datastore) { lock (stateLock) datastores.Add(Copy(datastore)); }

        /// <summary>Makes every call of the named IAgentAccess operation fail with that code.</summary>
        public void FailOperation(string operationName, Errors errorCode) { lock (stateLock) failures[operationName] = errorCode; }

        public void ClearFailure(string operationName) { lock (stateLock) failures.Remove(operationName); }
        #endregion

        #region IAgentAccess
        public SystemInformation GetSystemInformation()
        {
            lock (stateLock) { Check("GetSystemInformation"); return Copy(systemInformation); }
        }

        public bool IsOperationSupported(string operationName)
        {
            lock (stateLock) { Check("IsOperationSupported"); return !unsupportedOperations.Contains(operationName); }
        }

        public string[] GetFeatureOptions(string featureOption)
        {
            lock (stateLock)
            {
                Check("GetFeatureOptions");
                string[] values;
                return featureOptions.TryGetValue(featureOption, out values) ? values.ToArray() : null;
            }
        }

        public string[] LoadJobTypes()
        {
            lock (stateLock) { Check("LoadJobTypes"); return jobTypes.ToArray(); }
        }

        public AgentConfig LoadAgentConfiguration()
        {
            lock (stateLock) { Check("LoadAgentConfiguration"); return new AgentConfig { retentions = Copy(retentions) }; }
        }

        /// <summary>Retention names must be given and unique (in any case), else badData.</summary>
        public void SaveAgentConfiguration(AgentConfig configuration)
        {
            lock (stateLock)
            {
                Check("SaveAgentConfiguration");
                var names = (configuration.retentions ?? new RetentionSettings[0]).Select(r => r.name).ToList();
                if (names.Any(string.IsNullOrEmpty) || names.Distinct(StringComparer.OrdinalIgnoreCase).Count() != names.Count)
                {
                    throw Failure(Errors.badData, "Retention names must be given and unique.");
                }
                retentions = Copy(configuration.retentions ?? new RetentionSettings[0]);
            }
        }

        public Collection<VaultSettings> LoadVaultList()
        {
            lock (stateLock) { Check("LoadVaultList"); return new Collection<VaultSettings>(vaults.Select(v => Copy(v.Settings)).ToList()); }
        }

        public VaultFeature[] GetVaultFeatures(string vaultId)
        {
            lock (stateLock) { Check("GetVaultFeatures"); return Copy(FindVault(vaultId).Features.ToArray()); }
        }

        public VaultComputer[] LoadVaultComputers(string vaultId)
        {
            lock (stateLock) { Check("LoadVaultComputers"); return Copy(FindVault(vaultId).Computers.ToArray()); }
        }

        public JobSummary[] LoadVaultComputerJobs(string vaultId, string computerId)
        {
            lock (stateLock) { Check("LoadVaultComputerJobs"); return FindComputerJobs(vaultId, computerId).Select(Summary).ToArray(); }
        }

        /// <summary>
        /// Copies the vault's job and its configuration to the agent. A local job of that name with another id gives
        /// configFileExists; a vault job without name or type gives badData.
        /// </summary>
        public void DownloadVaultJob(string vaultId, string computerId, string jobName, string jobId)
        {
            lock (stateLock)
            {
                Check("DownloadVaultJob");
                JobConfig job = FindComputerJobs(vaultId, computerId).FirstOrDefault(j => string.Equals(j.id, jobId, StringComparison.OrdinalIgnoreCase));
                if (job == null) throw Failure(Errors.objectNotFound, "No job " + jobId + " on the vault.");
                if (string.IsNullOrEmpty(job.name) || string.IsNullOrEmpty(job.Type)) throw Failure(Errors.badData, "The vault's job is incomplete.");
                ListJob(jobName, Summary(job));
                OnJobDownloaded(job);
            }
        }

        /// <summary>Lets the job part copy a downloaded job's configuration.</summary>
        partial void OnJobDownloaded(JobConfig job);

        public JobSummary[] LoadJobList()
        {
            lock (stateLock) { Check("LoadJobList"); return Copy(jobs.ToArray()); }
        }

        public LogPage GetLogPage(string logName, LogBrowseInfo browseInfo)
        {
            lock (stateLock)
            {
                Check("GetLogPage");
                return CutPage(FindLog(logName), browseInfo, new LogPage());
            }
        }

        public FilteredLogPage GetFilteredLogPage(string jobName, string logName, FilteredLogBrowseInfo browseInfo)
        {
            lock (stateLock)
            {
                Check("GetFilteredLogPage");
                var lines = FindLog(string.IsNullOrEmpty(jobName) ? logName : jobName + "/" + logName)
                    .Where(l => string.IsNullOrEmpty(browseInfo.filter) || l.IndexOf(browseInfo.filter, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
                return CutPage(lines, browseInfo, new FilteredLogPage());
            }
        }

        /// <summary>The processes; a job name is given as "&lt;job name&gt; (&lt;command&gt;)".</summary>
        public ProcessInfo[] LoadProcesses()
        {
            lock (stateLock)
            {
                Check("LoadProcesses");
                return processes.Select(p =>
                {
                    var info = Copy(p.Info);
                    if (!string.IsNullOrEmpty(info.command)) info.jobName = info.jobName + " (" + info.command + ")";
                    return info;
                }).ToArray();
            }
        }

        public ProcessProgress GetProcessProgress(int processId)
        {
            lock (stateLock)
            {
                Check("GetProcessProgress");
                var process = FindProcess(processId);
                var progress = process.Current;
                process.Polls++;
                return progress;
            }
        }

        public void StopProcess(int processId)
        {
            lock (stateLock) { Check("StopProcess"); FindProcess(processId).Info.stopPending = true; }
        }

        public void TerminateProcess(int processId)
        {
            lock (stateLock) { Check("TerminateProcess"); FindProcess(processId).Terminated = true; }
        }

        /// <summary>Removes an ended process; a running one gives processActive.</summary>
        public void ClearProcess(int processId)
        {
            lock (stateLock)
            {
                Check("ClearProcess");
                var process = FindProcess(processId);
                if (process.Current.isAlive) throw Failure(Errors.processActive, "Process " + processId + " is running.");
                processes.Remove(process);
            }
        }

        public BrowseObject[] BrowseObjects(string jobType, string parentId)
        {
            lock (stateLock)
            {
                Check("BrowseObjects");
                return browseObjects.Where(o => string.Equals(o.Item1, jobType, StringComparison.OrdinalIgnoreCase) && o.Item2 == parentId)
                    .Select(o => Copy(o.Item3)).ToArray();
            }
        }

        /// <summary>Only a vSphere appliance has datastores; other agents give operationNotSupported.</summary>
        public Datastore[] LoadVsphereDatastores(string filter)
        {
            lock (stateLock)
            {
                Check("LoadVsphereDatastores");
                if (systemInformation.agentType != AgentType.VSphere) throw Failure(Errors.operationNotSupported, "Not a vSphere agent.");
                return datastores.Where(d => string.IsNullOrEmpty(filter) || (d.name ?? "").IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)
                    .Select(Copy).ToArray();
            }
        }
        #endregion

        #region Helpers
        private void Check(string operationName)
        {
            Errors code;
            if (failures.TryGetValue(operationName, out code)) throw Failure(code, operationName + " failed.");
        }

        private static BamsException Failure(Errors code, string message)
        {
            return new BamsException(code, message);
        }

        /// <summary>
        /// Lists the job in place of the one with its id; a job named so with another id gives
        /// configFileExists.
        /// </summary>
        private void ListJob(string name, JobSummary job)
        {
            if (jobs.Any(j => string.Equals(j.name, name, StringComparison.OrdinalIgnoreCase) && !string.Equals(j.id, job.id, StringComparison.OrdinalIgnoreCase)))
            {
                throw Failure(Errors.configFileExists, "A job named " + name + " already exists.");
            }
            jobs.RemoveAll(j => string.Equals(j.id, job.id, StringComparison.OrdinalIgnoreCase));
            jobs.Add(job);
        }

        private VaultEntry FindVault(string vaultId)
        {
            Guid id;
            var vault = Guid.TryParse(vaultId, out id) ? vaults.FirstOrDefault(v => new Guid(v.Settings.id) == id) : null;
            if (vault == null) throw Failure(Errors.objectNotFound, "No vault " + vaultId + ".");
            return vault;
        }

        private List<JobConfig> FindComputerJobs(string vaultId, string computerId)
        {
            var vault = FindVault(vaultId);
            if (!vault.Computers.Any(c => string.Equals(c.computerId, computerId, StringComparison.OrdinalIgnoreCase)))
            {
                throw Failure(Errors.objectNotFound, "No computer " + computerId + " on the vault.");
            }
            List<JobConfig> computerJobs;
            return vault.Jobs.TryGetValue(computerId, out computerJobs) ? computerJobs : new List<JobConfig>();
        }

        private static JobSummary Summary(JobConfig job)
        {
            return new JobSummary { id = job.id, name = job.name, type = job.Type };
        }

        private List<string> FindLog(string logName)
        {
            List<string> lines;
            if (logName == null || !logs.TryGetValue(logName, out lines)) throw Failure(Errors.objectNotFound, "No log " + logName + ".");
            return lines;
        }

        private ProcessEntry FindProcess(int processId)
        {
            var process = processes.FirstOrDefault(p => p.Info.processId == processId);
            if (process == null) throw Failure(Errors.objectNotFound, "No process " + processId + ".");
            return process;
        }

        /// <summary>The page of pageSize lines at pageIndex (zero-based); badData for a page size below 1.</summary>
        private static T CutPage<T>(List<string> lines, LogBrowseInfo browseInfo, T page) where T : LogPage
        {
            if (browseInfo == null || browseInfo.pageSize < 1 || browseInfo.pageIndex < 0) throw Failure(Errors.badData, "Invalid page.");
            page.lines = lines.Skip(browseInfo.pageIndex * browseInfo.pageSize).Take(browseInfo.pageSize).ToArray();
            page.pageIndex = browseInfo.pageIndex;
            page.pageCount = (lines.Count + browseInfo.pageSize - 1) / browseInfo.pageSize;
            return page;
        }

        private static T Copy<T>(T value)
        {
            if (value == null) return value;
            var serializer = new XmlSerializer(typeof(T));
            using (var stream = new MemoryStream())
            {
                serializer.Serialize(stream, value);
                stream.Position = 0;
                return (T)serializer.Deserialize(stream);
            }
        }
        #endregion
    }
}
