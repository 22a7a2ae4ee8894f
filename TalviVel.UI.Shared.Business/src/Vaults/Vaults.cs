using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Security;
using TalviVel.Shared;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.DataAccess;
using System.Net;
using SOAP = TalviVel.Shared.AgentAPI.SOAP;
using Errors = TalviVel.Shared.AgentStatusCodes.Errors;

namespace TalviVel.UI.Shared.Business.Vaults
{
	/// <summary>
	/// Represents a computer that is associated with Vault.
	/// <para>This class is serializable.</para>
	/// </summary>
    [Serializable]
    public class Computer : BusinessObject
    {
        private SOAP.VaultComputer soapObject;
        private IAgentInternal agent;
        private VaultReference vaultReference;
        private Guid internalComputerId;

        #region Constructors
        /// <summary>
        /// Internal constructor to create a Computer.
        /// </summary>
        /// <param name="computer"><see cref="SOAP.VaultComputer"/> object; cannot be null.</param>        
        /// <param name="vaultReference">Vault Reference</param>
        /// <param name="agent"><see cref="IAgentInternal"/> object; cannot be null.</param>        
        internal Computer(
            SOAP.VaultComputer computer,
            VaultReference vaultReference,
            IAgentInternal agent
            )
        {
            // Only computer and agent are checked; vaultReference may be null and VaultReference
            // then returns null.
            if (computer == null)
            {
                throw new ArgumentNullException("computer");
            }
            if (agent == null)
            {
                throw new ArgumentNullException("agent");
            }

            try
            {
                // A computerId that is not a Guid string is replaced by a fresh random Guid, so
                // ComputerId for such a computer differs on every construction and cannot be used
                // to match the same computer across loads.
                internalComputerId = new Guid(computer.computerId);                
            }
            catch (FormatException)
            {
                // If the computerId is not a Guid, we just create a random Guid.
                internalComputerId = Guid.NewGuid();
            }

            // Fields are assigned only after the Guid parse, so a null argument fails before any
            // state is set.
            this.soapObject = computer;
            this.vaultReference = vaultReference;
            this.agent = agent;
        }

        /// <summary>
        /// Builds the SOAP object locally from the given values, so ToSoapObject returns data that
        /// did not come from the vault; computerId is stored as the Guid's default "D" string form.
        /// </summary>
        internal Computer(Guid vaultComputerId, Guid computerId,
            string hostName, string ipAddress, string domain,
            bool bypassSatellite, uint customerLocationId, IAgentInternal agent)
        {
            if (agent == null)
            {
                throw new ArgumentNullException("agent");
            }

            internalComputerId = computerId;
            this.agent = agent;
            // The first Guid identifies the vault-side record and becomes the VaultReference,
            // while computerId becomes ComputerId.
            this.vaultReference = new VaultReference(vaultComputerId);

            this.soapObject = new SOAP.VaultComputer()
            {
                BypassSatellite = bypassSatellite,
                computerId = computerId.ToString(),
                customerLocationId = customerLocationId,
                domain = domain,
                hostName = hostName,
                ipAddress = ipAddress
            };
        }
        #endregion

        #region Properties
        /// <summary>
        /// Comes from the parsed or generated Guid, not from the SOAP object's computerId string.
        /// </summary>
        public Guid ComputerId
        {
            get
            {
                return internalComputerId;
            }
        }

        /// <summary>
        /// Host name of the computer.
        /// </summary>
        public string HostName
        {
            get { return soapObject.hostName; }
        }

        /// <summary>
        /// IP Address of the computer
        /// </summary>
        public string IPAddress
        {
            get { return soapObject.ipAddress; }
        }

        /// <summary>
        /// VaultReference associated with the computer
        /// </summary>
        public VaultReference VaultReference
        {
            get { return vaultReference; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Load a list of jobs from the Vault
        /// </summary>
        public ReadOnlyCollection<JobInfo> LoadJobInfoListFromVault()
        {
            // Every failure except WebException is wrapped as LoadJobInfoListForComputerFailed; a
            // BamsException keeps its localized text as the message.
            try
            {
                return agent.LoadJobInfoListForComputerFromVault(this);
            }
            catch (BamsException bex)
            {
                // BamsException is caught before the general Exception clause; reordering would
                // lose the localized message.
                throw new VaultBusinessException(VaultBusinessException.ReasonType.LoadJobInfoListForComputerFailed, bex.ToLocalizedString(), bex);
            }
            // note:  System.Net.WebException must be excluded because only the caller of this method is supposed to handle it.
            catch (WebException)
            {
                // re-throw the exception to the caller of this method.  The caller of this method
                // is expected to re-catch the exception.
                throw;
            }
            catch (Exception ex)
            {
                throw new VaultBusinessException(VaultBusinessException.ReasonType.LoadJobInfoListForComputerFailed, ex);
            }
        }

        /// <summary>
        /// Download a job from the Vault
        /// </summary>
        public void DownloadJobFromVault(JobInfo jobInfo)
        {
            // jobInfo.JobReference is not checked, so a null JobReference reaches the general
            // catch as a wrapped NullReferenceException.
            if (jobInfo == null)
            {
                throw new ArgumentNullException("jobInfo");
            }
            try
            {
                agent.DownloadJobForComputerFromVault(this, jobInfo.Name, jobInfo.JobReference.JobId);
            }
            catch (BamsException bex)
            {
                // Maps the root cause's error code to a specific reason so the caller can tell an
                // incompatible local job, bad job data and a save failure apart from a generic
                // download failure.
                switch (bex.RootCause.ErrorCode)
                {
                    case Errors.configFileExists:
                        throw new VaultBusinessException(VaultBusinessException.ReasonType.DownloadJobIsIncompatible, bex.ToLocalizedString(), bex);
                    case Errors.badData:
                        throw new VaultBusinessException(VaultBusinessException.ReasonType.VaultJobInvalid, bex.ToLocalizedString(), bex);
                    // This code is swallowed: the method returns normally as if the download
                    // succeeded.
                    case Errors.configInternal:
                        break;
                    case Errors.configLoadSaveFailed:
                        throw new VaultBusinessException(VaultBusinessException.ReasonType.CannotSaveJobConfig, bex.ToLocalizedString(), bex);
                    default:
                        throw new VaultBusinessException(VaultBusinessException.ReasonType.DownloadJobForComputerFailed, bex.ToLocalizedString(), bex);
                }
            }
            // note:  System.Net.WebException must be excluded because only the caller of this method is supposed to handle it.
            catch (WebException)
            {
                // re-throw the exception to the caller of this method.  The caller of this method
                // is expected to re-catch the exception.
                throw;
            }
            catch (Exception ex)
            {
                throw new VaultBusinessException(VaultBusinessException.ReasonType.DownloadJobForComputerFailed, ex);
            }
        }
        #endregion

        /// <summary>
        /// Returns the held instance itself, so changes made through it are visible through this
        /// Computer's properties.
        /// </summary>
        internal SOAP.VaultComputer ToSoapObject()
        {
            return soapObject;
        }

        public string Domain
        {
            get { return soapObject.domain; }
        }

        public bool BypassSatellite
        {
            get { return soapObject.BypassSatellite; }
        }

        public uint CustomerLocationId
        {
            get { return soapObject.customerLocationId; }
        }
    }

    #region Exception
	/// <summary>
	/// Carries a ReasonType plus an optional message used as the format argument for most reasons.
	/// </summary>
	public class VaultBusinessException : BusinessException<VaultBusinessException.ReasonType>
    {
        public enum ReasonType
        {
            /// <summary>
            /// The agent port number is invalid.
            /// </summary>
            InvalidPortValue,

            /// <summary>
            /// The agent network address has no value.
            /// </summary>
            NetworkAddressIsEmpty,

            /// <summary>
            /// The agent port number has no value.
            /// </summary>
            PortIsEmpty,

            /// <summary>
            /// The vault host name is null or empty.
            /// </summary>
            AgentHostNameIsNullOrEmpty,

            /// <summary>
            /// The vault account is null or empty.
            /// </summary>
            AccountIsNullOrEmpty,

            /// <summary>
            /// The vault account name is null or empty.
            /// </summary>
            UserNameIsNullOrEmpty,

            /// <summary>
            /// The vault account password is null or empty.
            /// </summary>
            PassworIsNullOrEmpty,

            /// <summary>
            /// When registering a vault, the user-specified port conflicts with an existing vault.
            /// </summary>
            PortExists,

            /// <summary>
            /// When registering a vault, the user-specified network address conflicts with an existing vault.
            /// </summary>
            NetworkAddressExists,

            /// <summary>
            /// When registering a vault, invalid network address (such as IP addresses starting with 0) are not allowed.
            /// </summary>
            InvalidNetworkAddress,

            /// <summary>
            /// Caused by attempting to re-register an existing vault to the Agent (which is currently not supported).
            /// </summary>
            ReregisterToVaultNotSupported,

            /// <summary>
            /// Password is too short; or the password does not match the confirm password.
            /// </summary>
            InvalidPassword,
            
            /// <summary>
            /// The retry period is invalid.
            /// </summary>
            InvalidRetryPeriod,

            /// <summary>
            /// The retry delay is invalid.
            /// </summary>
            InvalidRetryDelay,

            /// <summary>
            /// Encapsulates an exception from the underlying CreateVault call.
            /// </summary>
            CreateVaultFailed,

            /// <summary>
            /// Unable to Register to the Central Vault.
            /// </summary>
            CannotRegisterAgent,

            /// <summary>
            /// Unable to connect to the Central Vault.
            /// </summary>
            CannotConnect,

            /// <summary>
            /// Cannot connect to the Central Vault specified by the user.
            /// Could be because of bad username, password, or network connectivity problem.
            /// </summary>
            CannotConnectToExistingVault,

            /// <summary>
            /// Other failures.
            /// </summary>
            GenericCannotRegisterAgent,

            /// <summary>
            /// Encapsulates an exception from the underlying SaveVault call.
            /// </summary>
            SaveVaultFailed,

            /// <summary>
            /// Encapsulates an exception from the underlying LoadComputers call.
            /// </summary>
            LoadComputersFailed,

            /// <summary>
            /// Encapsulates an exception from the underlying LoadJobInfoListForComputer call.
            /// </summary>
            LoadJobInfoListForComputerFailed,

            /// <summary>
            /// Encapsulates an exception from the underlying DownloadJobForComputer call.
            /// </summary>
            DownloadJobForComputerFailed,

            /// <summary>
            /// Downloading the job failed because an identically named job already exists
            /// locally but is completely different from the job that you are trying to download.
            /// </summary>
            DownloadJobIsIncompatible,

            /// <summary>
            /// Downloading the job failed because the job contains invalid values.
            /// </summary>
            VaultJobInvalid,

            /// <summary>
            /// Downloading the job failed because the local job configuration file
            /// could not be saved to the data directory.  Normally caused by invalid
            /// data directory with read-only or locked-down permissions.
            /// </summary>
            CannotSaveJobConfig,

            /// <summary>
            /// ReRegisterToVault() block requires a non-null computer in the underlying SOAP object to download jobs.
            /// </summary>
            ReRegisterAsComputerIsNull,

            /// <summary>
            /// Encapsulates an exception from the underlying DeleteVault call.
            /// </summary>
            DeleteVaultFailed,

            /// <summary>
            /// Encapsulates an exception from the underlying TestVault call.
            /// </summary>
            TestVaultFailed,

            /// <summary>
            /// Attempt to delete the vault registration that is still associated with a job on the Agent.
            /// </summary>
            CannotDeleteVaultRegistrationAssociatedWithJob,

            /// <summary>
            /// Host name cannot exceed the limit of 256 characters.
            /// </summary>
            AgentHostNameCannotExceedMaxLength,

            /// <summary>
            /// The vault id is invalid.  Possible cases:
            /// 1. vault id is null;
            /// 2. not yet defined;
            /// </summary>
            InvalidVaultId,

            /// <summary>
            /// The vault name is null or empty.
            /// </summary>
            VaultNameIsNullOrEmpty,

            /// <summary>
            /// A user cannot have multiple registrations to the same Vault.
            /// </summary>
            CannotHaveDuplicateVaultRegistration,

            /// <summary>
            /// The user tried to re-register to a Vault, but the target Agent machine already have a registration with the same Vault.
            /// </summary>
            TargetAgentAlreadyHasVaultRegistration,

            /// <summary>
            /// The attempt to register to a vault was rejected by the vault.
            /// BAMS server will throw this exception if a user's EV Discovery profile attempts to register an Agent to a vault when the
            /// software profile used by the EV Discovery profile does not have the appropriate privilege
            /// to support the native Vault product of the target Vault.
            /// </summary>
            VaultDoesNotSupportTheAgent,

            /// <summary>
            /// Cannot find the specified vault profile on the Agent.
            /// </summary>
            CannotFindSpecifiedVaultProfile,

            /// <summary>
            /// Unable to find the computer.  This exception is thrown when the Agent attempts to download a job from the Vault
            /// where the job's parent machine has a hostname that does not match any existing machine record of the Vault.
            /// </summary>
            CannotFindComputerFromVaultThatHasMatchingHostName,

            /// <summary>
            /// Vault name cannot exceed the limit of 256 characters.
            /// </summary>
            VaultNameExceedsMaxLength,
        }

        private string message;

        /// <summary>
        /// message may be null; it is passed as the only format argument for every reason except
        /// the two retry ones.
        /// </summary>
        public VaultBusinessException(ReasonType reasonType, string message, Exception innerException)
            : base(reasonType, innerException) 
		{
            this.message = message;
		}

		public VaultBusinessException(ReasonType reasonType, Exception innerException)
            : this(reasonType, null, innerException) 
		{
		}

        public VaultBusinessException(ReasonType reasonType, string message)
            : this(reasonType, message, null)
        {
        }

		public VaultBusinessException(ReasonType reasonType)
            : this(reasonType, null, null) 
		{
		}

		/// <summary>
		/// Retry reasons are formatted with their minimum and maximum limits from Vault and ignore
		/// message; all other reasons get a single-element array holding message, which may be
		/// null.
		/// </summary>
		protected override object[] GetMessageFormatObjects()
		{
			object[] formatArguments = null;

            switch (Reason)
            {
                case ReasonType.InvalidRetryPeriod:
                    formatArguments = new object[] { Vault.RETRY_PERIOD_MINIMUM_IN_MINUTES, Vault.RETRY_PERIOD_MAXIMUM_IN_MINUTES };
                    break;
                case ReasonType.InvalidRetryDelay:
                    formatArguments = new object[] { Vault.RETRY_DELAY_MINIMUM_IN_SECONDS, Vault.RETRY_DELAY_MAXIMUM_IN_SECONDS };
                    break;
                default:
                    formatArguments = new object[] { message };
                    break;
            }
			return formatArguments;
		}
    }
    #endregion

    #region VaultCollection
    /// <summary>
    /// Represents the list of Vaults associated with the Agent.
    /// </summary>
    public class VaultCollection : BusinessObject, ICollection<Vault>
    {
        /// <summary>
        /// Internal and virtual so a replacement loader can be installed through Loader.
        /// </summary>
        internal class VaultCollectionLoader
        {
            internal virtual VaultCollection Load(IAgentAccess agentAccess, IAgentInternal agent)
            {
                if (agent == null)
                {
                    throw new ArgumentNullException("agent");
                }

                Collection<SOAP.VaultSettings> vaultListSoapList;

                // Any data-layer failure while fetching the list is wrapped as
                // LoadVaultListFailed; nothing is added to a collection in that case.
                try
                {
                    vaultListSoapList = agentAccess.LoadVaultList();
                }
                catch (Exception ex)
                {
                    throw new VaultCollectionBusinessException(VaultCollectionBusinessException.ReasonType.LoadVaultListFailed, ex);
                }
                
                VaultCollection vaultCollection = new VaultCollection(agent);

                // Each returned settings entry becomes one Vault in the same order; an empty list
                // yields an empty collection.
                foreach (SOAP.VaultSettings v in vaultListSoapList)
                {
                    vaultCollection.Add(new Vault(v, agent));
                }

                return vaultCollection;
            }
        }

        /// <summary>
        /// Static, so a loader set through Loader applies to every later Load call in the
        /// application domain.
        /// </summary>
        private static VaultCollectionLoader vaultCollectionLoader = new VaultCollectionLoader();

        private IAgentInternal agent;
        private List<Vault> vaultList;

        internal VaultCollection(IAgentInternal agent)
        {
            if (agent == null)
            {
                throw new ArgumentNullException("agent");
            }
            
            this.agent = agent;
            this.vaultList = new List<Vault>();
        }

        /// <summary>
        /// Write-only; assigning null makes later Load calls fail with NullReferenceException.
        /// </summary>
        internal static VaultCollectionLoader Loader
        {
            set
            {
                vaultCollectionLoader = value;
            }
        }

        internal static VaultCollection Load(IAgentAccess agentAccess, IAgentInternal agent)
        {
            return vaultCollectionLoader.Load(agentAccess, agent);
        }

        #region Accessors
        public Vault this[int index]
        {
            get { return this.vaultList[index]; }
        }

        /// <summary>
        /// Linear search by VaultReference.Equals; returns the first match, or null when no vault
        /// matches.
        /// </summary>
        public Vault this[VaultReference index]
        {
            get
            {
                foreach (Vault v in vaultList)
                {
                    if (v.VaultReference.Equals(index))
                    {
                        return v;
                    }
                }
                return null;
            }
        }
        #endregion

        #region ICollection<Vault> Members

        /// <summary>
        /// Null is rejected; duplicates are not checked, so the same vault can be added twice.
        /// </summary>
        public void Add(Vault item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item", "vault cannot be null");
            }
            vaultList.Add(item);
        }

        public void Clear()
        {
            vaultList.Clear();
        }

        public bool Contains(Vault item)
        {
            return vaultList.Contains(item);
        }

        /// <summary>
        /// Always throws, so APIs relying on ICollection&lt;T&gt;.CopyTo, such as List&lt;T&gt;
        /// construction from this collection, fail.
        /// </summary>
        public void CopyTo(Vault[] array, int arrayIndex)
        {
            throw new NotSupportedException("The method or operation is not implemented.");
        }

        public int Count
        {
            get { return this.vaultList.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(Vault item)
        {
            return vaultList.Remove(item);
        }

        #endregion

        #region IEnumerable<Vault> Members

        /// <summary>
        /// Returns the inner list's enumerator, so adding or removing vaults during enumeration
        /// throws InvalidOperationException.
        /// </summary>
        public IEnumerator<Vault> GetEnumerator()
        {
            return this.vaultList.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.vaultList.GetEnumerator();
        }

        #endregion
    }    
    #endregion
}
