/*
 * Declares a keyed store of object instances: callers bind and unbind by key, clear all of it, and
 * fetch an instance typed by key, with overloads taking a disposal flag.
 */
namespace TalviVel.UI.Shared.Utility
{
  using System.Diagnostics.CodeAnalysis;

  /// <summary>
  /// Creates a simple Dependency Container.
  /// </summary>
  [SuppressMessage("Microsoft.Design", "CA1040", Justification = "Temporary interface")]
  public interface IDependencyContainer
  {
    void Clear(bool bDispose);

    void Clear();

    void BindInstance(object key, object dependency, bool bDisposeExisting);

    void BindInstance(object key, object dependency);

    void UnbindInstance(object key, bool bDispose);

    void UnbindInstance(object key);

    T Get<T>(object key);
  }
}
