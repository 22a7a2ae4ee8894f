namespace TalviVel.UI.Shared.Business.Utils
{
    /// <summary>
    /// Access to the application configuration, replaceable in tests.
    /// </summary>
    public interface IConfigurationManagerWrapper
    {
    }

    public class ConfigurationManagerWrapper : IConfigurationManagerWrapper
    {
    }
}
