/*
 * Tracks one agent process, found by id, and exposes its share and recovery state as bindable
 * properties for a view. The constructor loads the process and its job type, then blocks until a
 * share path is reported or the process dies. It also creates a timer that StartTimer must then
 * start. Each tick stops the timer, reloads progress, raises change notifications for the bound
 * properties, and restarts the timer only while the process is alive. Display properties derive
 * from the job type, the agent OS and the progress data, and ButtonName records the label that
 * StopProcess later acts on.
 */
using System;
using System.IO;
using System.Linq;
using System.Timers;
using System.Threading;

using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Utility;
using TalviVel.UI.Shared.Resources;
using TalviVel.UI.Shared.Logging;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Processes;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.I18NBridge.Utility;

using Timer = System.Timers.Timer;

namespace TalviVel.WinCC.Workflows.Code
{
  public class ProcessInformationViewModel : ViewModelBase
  {
    #region Declaration
    /// <summary>
    /// Polling period in milliseconds, used both by the constructor's wait loop and by the progress
    /// timer.
    /// </summary>
    internal const int TIME_INTERVAL = 5000;
    /// <summary>
    /// Milliseconds that StopProcess blocks the calling thread after asking the process to stop.
    /// </summary>
    internal const int STOP_PROCESS_WAITING_TIME = 7000;
    /// <summary>
    /// Initial value of buttonName; StopProcess does nothing while the field still holds it, that
    /// is, until ButtonName has been read.
    /// </summary>
    internal const string UNDEFINED = "Undefined";

    IAgent agent;
    int processId;
    string buttonName = UNDEFINED;

    JobType jobType;

    Process process;
    internal Timer timer;
    string buttonInitialName;
    
    string appPath;
    Base3PartyApp recoveryApp;

    /// <summary>
    /// Nullable so the agent lookup runs only on first read; null means not yet computed.
    /// </summary>
    bool? isVSphere;
    bool? isVRASingleVMGR;
    bool isExchange;
    bool isSQL;
    bool showNextSteps;
    #endregion Declaration

    #region Constructor

    public ProcessInformationViewModel(IAgent agent, int processId)
    {
      if (agent == null)
        throw new ArgumentNullException("agent");
      this.agent = agent;
      
      if (processId <= 0)
        throw new ArgumentOutOfRangeException("processId");
      this.processId = processId;

      try
      {
        LoadProcessByProcessId();

        // LoadProcessByProcessId throws when the process is missing, so this loop repeats, with no
        // delay between reloads, only while the process reports no command yet.
        while (process != null && process.Command == ProcessCommandType.None)
        {
          LoadProcessByProcessId();
        }

        if (process != null)
        {
          timer = new Timer(TIME_INTERVAL);          
          // Waits in 5-second steps until the first share path is non-blank or the process is no
          // longer alive. A null list skips the wait, but a non-null list must have at least one
          // entry for the index to succeed.
          while (process.Progress.IsAlive && process.Progress.SharePathList != null && String.IsNullOrEmpty(process.Progress.SharePathList[0].Trim()))
          {
            Thread.Sleep(TIME_INTERVAL);
            process.LoadProgress();
          }
          // The first button label is the unshare text; StopProcess compares buttonName against it
          // to pick the stop branch.
          buttonInitialName = ButtonText.RestoreWizard_UnshareButtonText;
          PropertiesChanged();
        }        
      }
      catch (Exception ex)
      {
        LogManager.Logger.Error(ex, "Load progress information failed for {0}, process Id {1}", agent.SystemInfo.SystemName, processId);
        throw ex;
      }
    }
    #endregion

    #region Public Properties

    public Base3PartyApp RecoveryApp
    {
      get { return GetRecoveryTool(); }
    }

    /// <summary>
    /// Picks the tool once, by priority vSphere, then Exchange, then SQL, and caches it. Any other
    /// job type throws, which also makes AppPath and RecoveryToolInstalled throw until a path has
    /// been stored.
    /// </summary>
    private Base3PartyApp GetRecoveryTool()
    {
      if (recoveryApp == null)
      {
        if (IsVSphere)
          recoveryApp = new GrtVSphere();
        else if (IsExchange)
          recoveryApp = new GrtExchange();
        else if (IsSQL)
          recoveryApp = new GrtSQL();
        else
          throw new Exception("Unexpected Job Type for Mounting!");
      }

      return recoveryApp;
    }
    
    public string Status
    {
      get { return Translate(process.Progress.StatusMessage); }
    }
    
    private string Translate(string message)
    {
      return XmlLocalize.translateXML("en-US", false, message, false); 
    }

    public void StartTimer()
    {
      if (timer != null)
      {
        // Each start adds one subscription and each stop removes one, so calls must stay paired or
        // ticks run the handler more than once.
        timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
        timer.Start();
      }
    }

    public void StopTimer()
    {
      if (timer != null)
      {
        timer.Elapsed -= new ElapsedEventHandler(timer_Elapsed);
        timer.Stop();
      }
    }

    private void timer_Elapsed(object sender, ElapsedEventArgs e)
    {
      TimerElapsedEvent();
    }

    internal void TimerElapsedEvent()
    {
      // A tick that arrives after StopTimer, including one queued while a previous tick had the
      // timer stopped, is ignored.
      if(!timer.Enabled)
      {
        return;
      }
      try
      {
        // Stopping first keeps ticks from overlapping while progress reloads; because restart
        // happens only while alive, polling ends on its own once the process finishes.
        StopTimer();
        process.LoadProgress();

        PropertiesChanged();

        if (process.Progress.IsAlive)
        {
          StartTimer();
        }
      }
      catch (Exception ex)
      {
        LogManager.Logger.Error(ex, "Load progress information failed for {0}, process Id {1}", agent.SystemInfo.SystemName, processId);
        // Errors go to the view model's exception handler instead of escaping the timer thread,
        // and the timer stays stopped.
        this.OnExceptionCaught(ex);
      }
    }

    /// <summary>
    /// Reloads the whole process list from the agent, takes the entry with this id and throws
    /// NotFound if there is none. While jobType is null, it finds the job by job id when the
    /// process has one, otherwise by the job name extracted from the display name, both compared
    /// case-insensitively; if no job matches, jobType is left as it was.
    /// </summary>
    private void LoadProcessByProcessId()
    {
      var processList = agent.LoadProcessCollection();
      process = processList.FirstOrDefault(item => item.ProcessId == processId);
      if (process == null)
      {
        throw new ProcessBusinessException(ProcessBusinessException.ReasonType.NotFound);
      }
      else
      {
        if(jobType == null)
        {
          var jobInfoList = agent.LoadJobInfoCollection();
          JobInfo jobInfo = null;
          if (string.IsNullOrEmpty(process.JobId))
          {
            var jobName = JobInfoDisplayHelper.ExtractJobName(process.JobName);
            jobInfo = jobInfoList.FirstOrDefault(item => string.Compare(item.Name, jobName, true) == 0);
          }
          else
          {
            jobInfo = jobInfoList.FirstOrDefault(item => string.Compare(item.JobReference.JobId, process.JobId, true) == 0);
          }
          
          if (jobInfo != null)
          {
            this.jobType = jobInfo.JobType;
          }
        }
      }
    }
    #endregion Public Properties

    #region Public Read-Only Properties
    public bool RecoveryToolInstalled
    {
      get { return !String.IsNullOrEmpty(AppPath); }
    }

    public string AppPath
    {
      get 
      {
        // If we can access the remote agent, we will store the app path for the future usage
        if (appPath == null)
          appPath = RecoveryApp.Path;

        return appPath;
      }
    }

    public JobType JobType
    {
     get { return jobType; }
    }

    private void PropertiesChanged()
    {
      OnPropertyChanged("ObjectName");
      OnPropertyChanged("ObjectLabel");
      OnPropertyChanged("PathList");
      OnPropertyChanged("PathLabel");
      OnPropertyChanged("ShowWarning");
      OnPropertyChanged("ButtonName");
      OnPropertyChanged("ShowRecoveryButton");
      OnPropertyChanged("ToolMessage");
      OnPropertyChanged("ProcessAlive");
      OnPropertyChanged("ShareHeader");
      OnPropertyChanged("WarningMessage");
      OnPropertyChanged("JobType");
    }
    #endregion Public Read-Only Properties

    #region Exposed Properties for WPF Bindings

    public string AgentName
    {
      get { return agent.SystemInfo.SystemName; }
    }

    public string ProcessId
    {
      get { return processId.ToString(); }
    }

    public string JobName
    {
      get { return JobInfoDisplayHelper.ExtractJobName(process.JobName); }
    }

    public bool IsVSphere
    {
      get
      {
        // Any agent whose OS super type is not Windows is treated as vSphere.
        if (!isVSphere.HasValue)
          isVSphere = (agent.SystemInfo.OsSuperType != OperatingSystemSuperType.Windows);
        return isVSphere.GetValueOrDefault();
      }
    }

    private bool IsVRASingleVMGR
    {
      get
      {
        // The agent is cast to IVsphereAgent only when IsVSphere holds; otherwise the value is
        // false.
        if (!isVRASingleVMGR.HasValue)
          isVRASingleVMGR = IsVSphere ? ((IVsphereAgent)agent).SupportSingleVMMount() : false;
        return isVRASingleVMGR.GetValueOrDefault();
      }
    }

    public bool IsExchange
    {
      get
      {
        return isExchange =
          (JobType == JobType.Exchange) ||
          (JobType == JobType.ExchangeVss) ||
          (JobType == JobType.Exchange2010);
      }
    }

    public bool IsSQL
    {
      get
      {
        return isSQL =
          (JobType == JobType.SqlServer) ||
          (JobType == JobType.SqlServer2012);
      }
    }

    public bool ShowNextSteps
    {
      get
      {
        return showNextSteps = IsSQL;
      }
    }

    public bool HideNextSteps
    {
      get { return !ShowNextSteps; }
    }

    public string ShareHeader
    {
      get
      {
        // The share exists while the process runs with no stop pending. Otherwise, a missing path
        // means creation failed, and a known path gives a not-available message. On Windows that
        // message carries the status with trailing periods removed, so "Stopped." becomes
        // "Stopped".
        if (process.Progress != null && process.Progress.IsAlive && !process.StopPending)
        {
          return Messages.ShareCreated;
        }
        else
        {
          if (!ShowPath)
            return Messages.FailedToCreateShare;

          return IsVSphere 
            ? Messages.ShareNotAvailable_NoStatus
            : String.Format(Messages.ShareNotAvailable, Status.TrimEnd(new char[] { '.' }));
        }
      }
    }

    public bool ShowPath
    {
      get 
      {
        // A null path list shows no path; an empty path array throws here.
        if(process.Progress != null && !String.IsNullOrEmpty(PathList?[0]) && !String.IsNullOrEmpty(PathList[0].Trim()))
          return true;
        return false;        
      }
    }

    public string ObjectLabel
    {
      get 
      {
        // vSphere labels depend on whether the agent supports single-VM mounting; other agents get
        // an empty label.
        return IsVSphere 
          ? ( IsVRASingleVMGR ? SharedResource.RestoreSummary_ShareVM : SharedResource.RestoreSummary_ShareVMDK ) 
          : String.Empty;
      }
    }

    public string ObjectName
    {
      get { return process.Progress.ObjectName; }
    }

    public string PathLabel
    {
      get { return ProcessAlive ? Messages.SharePathLabel : Messages.ShareOriginalPathLabel; }
    }

    public String[] PathList
    {
      get { return process.Progress.SharePathList; }
    }

    public string ButtonInitialName
    {
      get { return buttonInitialName; }
    }

    public bool ShowRecoveryButton
    {
      get 
      {
        // A dead process short-circuits before the path is read, so SharePathList is only indexed
        // while alive, and a null list shows no button.
        return ProcessAlive && !String.IsNullOrEmpty(process.Progress.SharePathList?[0].Trim())
          && (IsVSphere || RecoveryToolInstalled)
          ;
      }
    }

    public bool ProcessAlive
    {
      get { return process.Progress != null && process.Progress.IsAlive && !process.StopPending; }
    }

    public string ToolMessage
    {
      get 
      {
        if (IsVSphere)
        {
          // On vSphere, a non-local mount reports whether the recovery tool is installed, and a
          // local mount points to Windows Explorer instead.
          if (!LocalMount)
            return RecoveryToolInstalled ? Messages.DDTToolInstalled : Messages.DDTToolNotInstalled;
          else
            return Messages.LaunchWindowsExplorer;
        }
        else
        {
          if (ShowNextSteps)
          {
            return Messages.ui_NextSteps;
          }
          else if (RecoveryToolInstalled)
          {
            string pluginName = GetToolMessageForWindowsPlugin ();
            // Only the plugin job types in GetToolMessageForWindowsPlugin are accepted; a plain
            // Exchange job makes this throw, while SQL jobs return the next steps above.
            if (pluginName == null)
            {
              throw new Exception (SharedResource.NotSupportedPluginForRestore);
            }
            return String.Format (Messages.GRTLaunch, pluginName);
          }
          else 
          {
            return Messages.GRTNotInstalled;
          }
        }
      }
    }
    public string[] GRRestoreNextSteps
    {
      get
      {
        // SQL jobs get four bullet-prefixed steps; all other jobs get an empty array, never null.
        if (IsSQL) 
        {
          return new[] { 
            "• " + Messages.ui_SQL_GR_Restore_Step1, 
            "• " + Messages.ui_SQL_GR_Restore_Step2, 
            "• " + Messages.ui_SQL_GR_Restore_Step3, 
            "• " + Messages.ui_GR_Restore_StepFinal,
          };
        }
        else 
        {
          return new string [0];
        }
      }
    }

    /// <summary>
    /// Get Short plugin name for message
    /// </summary>
    private string GetToolMessageForWindowsPlugin()
    {
      // Only these three job types yield a name: ExchangeVss and Exchange2010 give the Exchange
      // label, SqlServer2012 gives the SQL label, and anything else returns null.
      JobType[] pluginJobTypes = new [] { JobType.ExchangeVss, JobType.Exchange2010, JobType.SqlServer2012 };

      string pluginName = null;

      foreach(var pluginJobType in pluginJobTypes)
      {
        if (JobType == pluginJobType)
        {
          if (IsExchange)
          {
            pluginName = Messages.Exchange;
            break;
          }
          else if (IsSQL)
          {
            pluginName = Messages.SQL;
            break;
          }
        }
      }

      return pluginName;
    }

    public bool LocalMount
    {
      get { return process.Progress.LocalMount; }
    }

    public bool ShowWarning
    {
      // There are three options: DDT, GRT, native menu.
      get
      {
        // vSphere warns only for non-local mounts, SQL never warns, and other jobs warn when the
        // recovery tool path is empty.
        if (IsVSphere)
          return !LocalMount;
        else if (IsSQL)
          return false;
        return !RecoveryToolInstalled;
      }
    }

    public string WarningMessage
    {
      get
      {
        return IsVSphere ? Messages.DDTWarning : Messages.GRTWarning;
      }
    }

    public string ButtonName
    {
      get
      {
        // The chosen label is also stored in buttonName for StopProcess, so reading it has a side
        // effect. Alive with a stop pending gives terminate, alive otherwise gives the initial
        // unshare text, and not alive gives delete entry.
        if (process.Progress != null && process.Progress.IsAlive)
        {
          if(process.StopPending)
          {
            buttonName = ButtonText.RestoreWizard_TerminateProcessButtonText;
          }
          else
            buttonName = buttonInitialName;
        }
        else
        {
          buttonName = ButtonText.RestoreWizard_DeleteEntryButtonText;
        }

        return buttonName;
      }
    }
    #endregion Exposed Properties for WPF Bindings

    #region Public Methods

    /// <summary>
    /// Stop the process completely. This delegate will be used by main form. 
    /// Return true if the process is deleted without running.
    /// </summary>
    public bool StopProcess()
    {
      // UNDEFINED means ButtonName was never read, so no action is taken.
      if(buttonName == UNDEFINED)
        return false;

      // Unshare: asks the process to stop, refreshes the affected bindings, then blocks for 7
      // seconds before returning false.
      if (buttonName == buttonInitialName)
      {
        process.Stop();
        OnPropertyChanged("ButtonName");
        OnPropertyChanged("ShowRecoveryButton");
        OnPropertyChanged("ProcessAlive");
        OnPropertyChanged("ShareHeader");
        OnPropertyChanged("PathLabel");
        Thread.Sleep(STOP_PROCESS_WAITING_TIME);
        return false;
      }
      else
      {
        // A stop is already pending, so termination is forced; the entry itself remains.
        if (buttonName == ButtonText.RestoreWizard_TerminateProcessButtonText)
        {
          process.Terminate();
          OnPropertyChanged("ButtonName");
          return false;
        }
        else
        {
          // Delete entry: the process is no longer alive, so its entry is cleared and true reports
          // the removal.
          process.Clear();
          return true;
        }        
      }
    }

    #endregion Public Methods
  }
}
