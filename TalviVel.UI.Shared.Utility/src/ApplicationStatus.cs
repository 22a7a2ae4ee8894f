/*
 * Lists application states; NotInstalled is the only negative value, at -1.
 */
namespace TalviVel.UI.Shared.Utility
{
    public enum ApplicationStatus
    {
      Available = 0,
      Unavailable = 1,
      UndefinedVersion = 2,
      NotInstalled = -1,
    }
}
