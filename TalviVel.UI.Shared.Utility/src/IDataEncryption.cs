/*
 * Declares string encryption and decryption, each taking an optional list of purpose strings.
 */
using System.Diagnostics.CodeAnalysis;

namespace TalviVel.UI.Shared.Utility
{
  [SuppressMessage("Microsoft.Design", "CA1040", Justification = "Temporary interface")]
  public interface IDataEncryption
  {
    string Encrypt(string data, params string[] purpose);

    string Decrypt(string data, params string[] purpose);
  }
}
