/*
 * Backs the wizard's summary page: the title depends on whether the wizard mounts or restores, and
 * the items are copied from the parent model's summary list.
 */
using System.Collections.ObjectModel;

using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Resources;

namespace TalviVel.WinCC.Workflows.Code
{
  public class RestoreSummaryViewModel : ViewModelBase
  {
    WizardType wizardType;

    public RestoreSummaryViewModel()
    {
    }

    public RestoreSummaryViewModel(WinCCWizardModel wizardModel) : base(wizardModel)
    {
      wizardType = ParentModel.WizType;
    }

    public ObservableCollection<SummaryItem> Summary
    {
      get
      {
        // A new collection is built on each read, in key order, skipping keys whose item is null.
        var summary = new ObservableCollection<SummaryItem>();

        foreach (var key in ParentModel.SummaryList.Keys)
        {
          if (ParentModel.SummaryList[key] != null)
          {
            summary.Add(ParentModel.SummaryList[key]);
          }
        }

        return summary;
      }
    }

    public string SummaryTitle
    {
      get
      {
        return wizardType == WizardType.Mount ? SharedResource.RestoreSummary_ShareTitle : SharedResource.RestoreSummary_RestoreTitle;
      }
    }

  }
}
