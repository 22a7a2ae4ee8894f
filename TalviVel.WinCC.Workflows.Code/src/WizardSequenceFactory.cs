namespace TalviVel.WinCC.Workflows.Code
{
    /// <summary>
    /// Gives a wizard model its page sequence.
    /// </summary>
    public class WizardSequenceFactory
    {
        public virtual BaseWizardSequence GetWizardSequence(WinCCWizardModel wizardModel)
        {
            return new BaseWizardSequence(wizardModel);
        }
    }
}
