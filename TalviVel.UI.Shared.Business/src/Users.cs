using System;

namespace TalviVel.UI.Shared.Business
{
    #region Exception classes
	/// <summary>
	/// The account does not exist.
	/// </summary>
	public class UserDoesNotExistException : Exception
	{
		/// <summary>
		/// Thrown with the base Exception message only; no account name or id is attached.
		/// </summary>
		public UserDoesNotExistException()
		{
		}
	}

	/// <summary>
	/// The account cannot be created on the vault because another
	/// account with the same user name already exists on the vault.
	/// </summary>
	public class DuplicateUsernameException : Exception
	{
		/// <summary>
		/// Carries no user name; the caller already knows which name it submitted.
		/// </summary>
		public DuplicateUsernameException()
		{
		}
	}

	/// <summary>
	/// The account cannot be created or modified on the vault because another account
	/// with the same external user id already exists on the vault.
	/// </summary>
	public class DuplicateExternalUserIdException : Exception
	{
		public DuplicateExternalUserIdException()
		{
		}
	}

    /// <summary>
    /// The account cannot be modified because the account is an
    /// external user account and is promoted to a local account
    /// on the vault.
    /// </summary>
    public class CannotChangeExternalUserToNonExternalUserException : Exception
    {
        /// <summary>
        /// External accounts cannot be turned into local accounts; the change is refused on the
        /// vault side.
        /// </summary>
        public CannotChangeExternalUserToNonExternalUserException()
        {
        }
    }

    /// <summary>
    /// The account cannot be modified because the account is not an
    /// external user account and cannot be demoted to an external user
    /// account on the vault.
    /// </summary>
    public class CannotChangeNonExternalUserToExternalUserException : Exception
    {
        public CannotChangeNonExternalUserToExternalUserException()
        {
        }
    }
    #endregion
}
