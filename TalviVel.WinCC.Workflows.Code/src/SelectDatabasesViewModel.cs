/*
 * Database selection step; all its behaviour comes from the catalog browsing base view model.
 */
using TalviVel.UI.Shared.Business.Jobs.Restore;

namespace TalviVel.WinCC.Workflows.Code
{
  public class SelectDatabasesViewModel : CatalogBrowseViewModel
  {
    public SelectDatabasesViewModel()
    {
    }

    public SelectDatabasesViewModel(WinCCWizardModel wizardModel) : base(wizardModel)
    {
    }
  }
}
