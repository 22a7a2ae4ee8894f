/*
 * Drives the restore-mode step of a wizard. The offered items come from the wizard sequence, and
 * checking an item records its mode in a static field shared by every RestoreModeViewModel. The
 * view model falls back to a default mode derived from the plugin name, and changing the mode
 * through its setter resets the summary and the wizard's view models. IsChanged compares against a
 * baseline captured whenever IsChanged is set to false.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using System.Drawing;

using TalviVel.UI.Shared.Resources;
using TalviVel.UI.Shared.Utility;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Jobs;

namespace TalviVel.WinCC.Workflows.Code
{
  public class RestoreModeItem 
  {
    #region declarations
    private bool isChecked = false;
    private bool isEnabled = false;
    #endregion
    
    public RestoreModeItem() { }

    public RestoreModeItem(WizardMode mode, string name, string description, bool chk, bool enabled) 
    {
      this.Mode = mode;
      this.Name = name;
      this.Description = description;
      this.isChecked = chk;
      this.isEnabled = enabled;
    }

    /// <summary>
    /// name_n_description must contain a '#'. The text before it becomes Name, and the text after
    /// it is a format string filled from args, so "Full#Restore {0}" with "db1" gives Name "Full"
    /// and Description "Restore db1".
    /// </summary>
    public RestoreModeItem(WizardMode mode, string name_n_description, bool chk, bool enabled, params string[] args) 
    {
      this.Mode = mode;
      this.Name = name_n_description.Split('#')[0];
      var description = name_n_description.Split('#')[1];
      this.Description = string.Format(description, args);
      this.isChecked = chk;
      this.isEnabled = enabled;
    }

    public WizardMode Mode { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }

    public bool IsChecked 
    {
      get 
      {
        return this.isChecked;
      }
      set 
      {
        this.isChecked = value;
        // Only checking writes the shared mode, and it writes the static field directly, so the
        // reset in SelectedRestoreMode's setter does not run; unchecking leaves the mode
        // unchanged.
        if (this.isChecked) 
        {
          RestoreModeViewModel.selectedRestoreMode = this.Mode;
        }
      }
    }
    public bool IsEnabled 
    {
      get 
      {
        return this.isEnabled;
      }
      set 
      {
        this.isEnabled = value;
      }
    }
  }

  public class RestoreModeViewModel : ViewModelBase
  {
    #region Declare
    internal static WizardMode selectedRestoreMode = WizardMode.UNKNOWN__;

    private WizardMode oldWizardMode = WizardMode.UNKNOWN__;

    private ObservableCollection<RestoreModeItem> restoreModes;
    string agentWarning;
    string vaultWarning;
    #endregion

    public override bool IsChanged
    {
      // Setting false takes the current mode as the new baseline; setting true has no effect.
      set
      {
        if (!value)
        {
          this.oldWizardMode = this.SelectedRestoreMode;
        }
      }
      get
      {
        return !(this.oldWizardMode == this.SelectedRestoreMode);
      }
    }

    public RestoreModeViewModel(WinCCWizardModel wizardModel): base(wizardModel)
    {
      // Assigned to the field rather than the property, so construction does not reset the summary
      // or view models.
      selectedRestoreMode = DefaultWizardMode;
    }

    public WizardMode SelectedRestoreMode
    {
      get 
      {
        return selectedRestoreMode != WizardMode.UNKNOWN__ ? selectedRestoreMode : DefaultWizardMode;
      }
      set 
      {
        // Only a real change resets the summary list and the wizard's view models, passing this
        // step's type name.
        if (selectedRestoreMode != value)
        {
          selectedRestoreMode = value;
          // reset wizard
          this.ParentModel.SummaryList.Reset();
          this.ParentModel.ViewModels.Reset(typeof(RestoreModeViewModel).Name);
          OnPropertyChanged("SelectedRestoreMode");
        }
      }
    }

    public WizardMode DefaultWizardMode
    {
      get
      {
        // Keeps the text of each mode name before the first "__" and returns the first mode, in
        // Enum.GetValues order, whose prefix equals the plugin's name; for example, a mode named
        // "X__Y" matches plugin "X".
        var job = Enum.GetValues(typeof(WizardMode)).Cast<WizardMode>().ToList()
          .Select(item => item.ToString())
          .FirstOrDefault(str => str.Split(new string[] { "__" }, StringSplitOptions.None)[0] == this.ParentModel.Plugin.ToString());

        if (job != null) return (WizardMode)Enum.Parse(typeof(WizardMode), job);
        return WizardMode.UNKNOWN__;
      }
    }

    // this can be used from xaml directly.
    public ObservableCollection<RestoreModeItem> RestoreModes 
    {
      get 
      {
        // Fetched from the wizard sequence on first read and kept; a null result is fetched again
        // on the next read, as with both warnings below.
        if (restoreModes == null)
        {
          restoreModes = this.ParentModel.SequenceFactory.GetWizardSequence(this.ParentModel).GetAvailableModes(this.ParentModel);
        }

        return restoreModes;
      }
    }

    public string AgentWarning
    {
      get 
      {
        if (agentWarning == null) 
        {
          agentWarning = this.ParentModel.SequenceFactory.GetWizardSequence(this.ParentModel).AgentWarningText;
        }

        return agentWarning;
      }
    }

    public string VaultWarning
    {
      get
      {
        if (vaultWarning == null)
        {
          vaultWarning = this.ParentModel.SequenceFactory.GetWizardSequence(this.ParentModel).VaultWarningText;
        }

        return vaultWarning;
      }
    }

    Icon WarningImage
    {
      get
      {
        return SharedResource.Warning16x16;
      }
    }

    public bool HasAgentWarning
    {
      get
      {
        // Null and empty warnings both count as no warning.
        return (this.AgentWarning??string.Empty).Length == 0 ? false : true;
      }
    }

    public bool HasVaultWarning
    {
      get
      {
        return (this.VaultWarning?? string.Empty).Length == 0? false : true;
      }
    }
  }
}
