using System;
using System.Collections.Generic;
using C = TalviVel.Shared.Constants;

namespace TalviVel.Utility
{
    public class Constants
    {
        // constants set to the string "UNDEFINED"
        public const string UNDEFINED = "UNDEFINED";

        // constant set to the string "UNKNOWN"
        public const string UNKNOWN = "UNKNOWN";

        // constant set to the string ":"
        public const string STRING_COLON = ":";

        // constant set to the string "/"
        public const string PATH_SEPERATOR_UNIX = "/";

        // constant set to the string "\"
        public const string PATH_SEPERATOR_WIN = "\\";

        // Constant sent back to the portal web service if the
        // paging sizes are undefined.
        public const int DEFAULT_PAGESIZE = -1;

        // Constant sent back to the portal web service if the
        // paging sizes are null.
        public const uint BASE_PAGESIZE = 100U;

        /// The length of the Safeset, which is a substring of the amp_offline directory
        public const int SAFESET_LENGTH = 8;

        // how long to wait before completely aborting
        // a thread.
        public const int TERMINATE_WAIT_PERIOD = 2000;

        // there are only 10 different plugins supported by
        // Monarch.
        public const int MAX_PLUGIN_COUNT = 10;

        // there are only 10 different retentions supported
        // by Monarch.
        public const int MAX_RETENTION_COUNT = 10;

        /// <summary>
        /// Compared against retention names as text, so the exact case matters where ordinal
        /// comparison is used.
        /// </summary>
        public const string RETENTION_DAILY = "Daily";
        public const string DEFAULT_LOG_FORMAT = "Full";
        public const string FILE_FILTER_ALL = "*.*";
        /// <summary>
        /// 32768 bytes, that is 32 KiB.
        /// </summary>
        public const int DEFAULT_DELTA_BLOCK_SIZE = 32768;
        public const int DEFAULT_DEFER_TIME = 480;

        /// <summary>
        /// Customer ID of WebCC, the admin company, which is always 00000000-0000-0000-0000-000000000000
        /// </summary>
        public const string WEBCC_ADMIN_COMPANY = "00000000-0000-0000-0000-000000000000";

        /// <summary>
        /// Account ID of the "Automated" customer used by the Cloud Distribution service.
        /// </summary>
        public const string AUTOMATED_CUSTOMER_ID = "aaaaaaaa-aaaa-aaaa-aaaa-aaaaaaaaaaaa";

        /// <summary>
        /// User ID of the "Automated" user used by the Cloud Distribution service.
        /// </summary>
        public const string AUTOMATED_USER_ID = "bbbbbbbb-bbbb-bbbb-bbbb-bbbbbbbbbbbb";

        /// <summary>
        /// Name of automated customer account.
        /// </summary>
        public const string AUTOMATED_CUSTOMER_NAME = "Automated Customer";

        /// <summary>
        /// Name of automated user account.
        /// </summary>
        public const string AUTOMATED_USER_NAME = "Automated User";

        /// <summary>
        /// Version for XML agent configuration that was introduced with version 8.2. Default apply version for the framework
        /// as well, which is compatible with 8.1 or older version by setting this attribute to 0
        /// </summary>
        public const int XML_AGENT_CONFIG_SCHEMA_VERSION = 1;

        /// <summary>
        /// Maximum number of vaults customer could attach.
        /// </summary>
        public const int MAX_VAULT_COUNT = 10;

        /// <summary>
        /// A date format which can be understood between the portal and agent
        /// </summary>
        public const string ISO_DATE_TIME_FORMAT = "d-MMM-yyyy H:mm:ss.ff zzz";

        /// <summary>
        /// A date format which can be understood between the portal and agent
        /// </summary>
        public const string ISO_DATE_TIME_NO_ZONE = "d-MMM-yyyy H:mm:ss.ff";

        /// <summary>
        /// Default value to be applied to target storage settings
        /// </summary>
        public const int DEF_VAULT_RETRYDELAY = 180;

        /// <summary>
        /// Default value to be applied target storage setting
        /// </summary>
        public const int DEF_VAULT_RETRYPERIOD = 10800;
        /// <summary>
        /// Default value to be applied target storage setting
        /// </summary>
        public const string DEF_VAULT_PORTS = "2546";

        /// <summary>
        /// Port field used in the target storage custom object
        /// </summary>
        public const string FIELD_PORT  = "PORT";
        /// <summary>
        /// Key name in the target storage custom object.
        /// </summary>
        public const string FIELD_MAILONERROR  = "MAILONERROR";


        /// <summary>
        /// Field used for storing instance name in custom object
        /// </summary>
        public const string CUSTOMOBJ_CRED_INSTANCE = "INSTANCE";

        /// <summary>
        /// Field used for storing database name in custom object
        /// </summary>
        public const string CUSTOMOBJ_CRED_DATABASE = "DATABASE";

        /// <summary>
        /// Field used for storing subconsumer name in custom object
        /// </summary>
        public const string CUSTOMOBJ_CRED_SUBCONSUM = "TYPE";

        /// <summary>
        /// To use default setting on dedup chunk size and zone size.
        /// </summary>
        public const string CUSTOMOBJ_DEFAULT = "$DEFAULT$";

        /// <summary>
        /// Case-insensitive enum lookup; unknown text throws ArgumentException and null throws
        /// ArgumentNullException. Numeric text such as "3" parses even when 3 is not a defined
        /// member.
        /// </summary>
        public static T Parse<T>(string value)
        {
            return (T)Enum.Parse(typeof(T), value, true);
        }
        /// <summary>
        /// Falls back to def for any ArgumentException, a null value's ArgumentNullException
        /// included; numeric text still parses to an undefined value.
        /// </summary>
        public static T Parse<T>(string value, T def)
        {
            T result = def;
            try
            {
                result = (T)Enum.Parse(typeof(T), value, true);
            }
            catch (ArgumentException)
            {
            }
            return result;
        }
        /// <summary>
        /// Operating System type not supported
        /// </summary>
        public static readonly List<C.OperatingSystemType> UnsupportedOsTypeList = new List<C.OperatingSystemType>()
        {
            C.OperatingSystemType.AS400,
            C.OperatingSystemType.AIX,
            C.OperatingSystemType.HPUX,
            C.OperatingSystemType.HPUXPA_RISC,
            C.OperatingSystemType.HPUXIPF,
            C.OperatingSystemType.LINUX,
            C.OperatingSystemType.LINUX_IPS,
            C.OperatingSystemType.LINUX_IA64,
            C.OperatingSystemType.OPENSERVER,
            C.OperatingSystemType.UNIXWARE,
            C.OperatingSystemType.NETWARE,
            C.OperatingSystemType.SOLARIS,
            C.OperatingSystemType.SOLARISX86
        };

        /// <summary>
        /// WBI_BUTTON (image button) resource names
        /// Make sure INFX 2.0 has the same naming
        /// </summary>
        public class ImageButton 
        {
            /// <summary>
            /// Values are resource keys; case differs across entries, such as "iBtn_Yes" and
            /// "iBtn_continue", and must match the resource names exactly.
            /// </summary>
            public const string Yes = "iBtn_Yes";
            public const string No = "iBtn_No";
            public const string Close = "iBtn_Close";
            public const string Cancel = "iBtn_Cancel";
            public const string OK = "iBtn_OK";
            public const string Terminate = "iBtn_Terminate";
            public const string Stop = "iBtn_Stop";
            public const string Continue = "iBtn_continue";
            public const string YesToAll = "iBtn_yesToAll";
            public const string NoToAll = "iBtn_noToAll";
            public const string RebootNow = "iBtn_rebootNow";
            public const string RebootLater = "iBtn_rebootLater";
            public const string Init = "iBtn_initiate";
            public const string Ignore = "iBtn_ignore";
            public const string Eject = "iBtn_eject";
            public const string Tape = "iBtn_Tape";
            public const string Disk = "iBtn_Disk";
            public const string Network = "iBtn_Network";
            public const string Quit = "iBtn_Quit";
            public const string None = "iBtn_None";
            public const string File = "iBtn_File";
            public const string Directory = "iBtn_Directory";
            public const string Summary = "iBtn_Summary";
            public const string Full = "iBtn_Full";
            public const string Brief = "iBtn_Brief";
        }
        

        /// <summary>
        /// Parameter keys that BOL use to read job configuration
        /// Make sure INFX 2.0 has the same naming
        /// </summary>
        public class Parameters 
        {
            /// <summary>
            /// Keys are matched by string, so spelling and case must stay as they are on the agent
            /// side.
            /// </summary>
            public const string CREATESUBDIR = "createsubdirs";
            public const string IGNOREALTDATA = "IgnoreAlternateData";
            public const string IGNOREDATA = "ignoredata";
            public const string IGNORESECURITY = "ignoresecurity";
            public const string SUPPRESS_ARCHIVEBIT = "SuppressArchiveBitProcessing";
            public const string OVERWRITE = "overwrite";
            public const string REPLACELOCKED = "replacelocked";
            
            public const string LOGTOFILE = "logtofile";
            public const string RENAMEOVERWRITE = "renameoverwrite";
            public const string SYSTEMSTATE_RESTOREALTLOC = "alternatelocation";
            public const string SYSTEMSTATE_RESTORESYSVOLTYPE = "sysvoltype";
            public const string SYSTEMSTATE_RESTORESYSVOLALTLOC = "sysvolalternatelocation";
            public const string SYSTEMSTATE_RESTORETYPE = "restoretype";
            public const string SYSTEMSTATE_RESTOREQUORUM = "clusterquorumonly";
            public const string SYSTEMSTATE_SYSFILES = "SystemFiles";
            public const string USEORIGDIR = "useorigdirs";
            public const string BACKUPTYPE = "backuptype";
            public const string DELETELOGS = "deletelogs";

            public const string SERVERNAME = "serverName";
            
            public const string ROLLFORWARD = "rollforward";
            public const string LOG_ALTLOCATION = "LogAlternateLocation";
            
            public const string HARDRECOVERY = "hardrecovery";
            public const string ENABLEBANDWIDTHTHROTTLING = "EnableBandwidthThrottling";
            public const string LOCALFILE_NETWARECOMPRESSION = "SupportNetwareFileCompression";
            public const string LOCALFILE_DETECTQFSCHANGES = "DetectQFSChanges";
            
            /// <summary>
            /// The following are new for Novell/NetWare.
            /// </summary>
            public const string SYSTEMSTATE_NDSPARTITION = "NDSPartition";
            public const string SYSTEMSTATE_NDSBACKUPTYPE = "NDSBackupType";
            public const string SYSTEMSTATE_NDSRESTORESECURITYOBJECTS = "NDSRestoreSecurityObjects";
            /// <summary>
            /// The misspelling is part of the key and must match what agents write.
            /// </summary>
            public const string SYSTEMSTATE_NDSRESTORESERVERDATA = "NDSRestoreServerDaata";

            /// <summary>
            /// Encryption hint.
            /// </summary>
            public const string ENCRYPTIONPASSWORDHINT = "EncryptionPasswordHint";

            /// <summary>
            /// Plugin parameters for Exchange
            /// </summary>
            public const string EXCLUDE_MAILBOX_MESSAGES            = "ExcludeMailboxMessages";
            public const string EXCLUDE_MAILBOX_CALENDAR            = "ExcludeMailboxCalendar";
            public const string EXCLUDE_MAILBOX_NOTE                = "ExcludeMailboxNote";
            public const string EXCLUDE_MAILBOX_TASKS               = "ExcludeMailboxTasks";
            public const string EXCLUDE_MAILBOX_OUTBOX              = "ExcludeMailboxOutbox";
            public const string EXCLUDE_MAILBOX_SENTMAIL            = "ExcludeMailboxSentmail";
            public const string EXCLUDE_MAILBOX_WASTEBASKET         = "ExcludeMailboxWastebasket";
            public const string EXCLUDE_MAILBOX_ATTACHMENTS         = "ExcludeMailboxAttachments";
            public const string EXCLUDE_MAILBOX_JOURNAL             = "ExcludeMailboxJournal";
            public const string EXCLUDE_MAILBOX_CONTACT             = "ExcludeMailboxContact";

            public const string EXCLUDE_PUBLICFOLDER_MESSAGES       = "ExcludePublicFolderMessages";
            public const string EXCLUDE_PUBLICFOLDER_CALENDAR       = "ExcludePublicFolderCalendar";
            public const string EXCLUDE_PUBLICFOLDER_NOTE           = "ExcludePublicFolderNote";
            public const string EXCLUDE_PUBLICFOLDER_TASKS          = "ExcludePublicFolderTasks";
            public const string EXCLUDE_PUBLICFOLDER_ATTACHMENTS    = "ExcludePublicFolderAttachments";
            public const string EXCLUDE_PUBLICFOLDER_JOURNAL        = "ExcludePublicFolderJournal";
            public const string EXCLUDE_PUBLICFOLDER_CONTACT        = "ExcludePublicFolderContact";
            public const string EXCLUDE_MAILBOX_ARCHIVE             = "ExcludeMailboxOnlineArchive";

            // Plugin parameters for SqlServerPlugin 
            public const string RESTORE_FOLDER = "restorefolder";
            public const string RESTORE_TO = "restoreto";

            // Plugin parameters for HyperV
            public const string HOSTNAME = "hostname";
            public const string TYPE = "type";
            public const string INTERFACE = "interface";

            // Plugin parameters for SqlServerPlugin and ParamikoSQL
            public const string NORECOVERY = "norecovery";
            public const string SQLINSTANCE = "instance";
            /// <summary>
            /// Same text as WITH_REPLACE; both names read the same setting.
            /// </summary>
            public const string SQLWITHREPLACE ="withreplace";
            public const string DATABASE="database";
            public const string SERVER = "server";
            
            // plugin parameters for Vault Restore
            public const string RESTORE_FILE = "restorefile";

            // plugin paramteres for Transaction Logs
            public const string WITH_REPLACE = "withreplace";

            // Vault attachment states
            public const string PRIMARY_VAULT = "primary";
            public const string ATTACHED_VAULT = "attached";
            public const string ATTACHED_CONTINUE_VAULT = "attachedcontinue";
            public const string DETACHED_VAULT = "detached";
            public const string DETACHED_CONTINUE_VAULT = "detachedcontinue";

            // Boolean values
            public const string TRUE = "true";
            public const string FALSE = "false";

            // VMware Plugin
            public const string QUIESCE_GUEST_SYSTEM = "SnapshotQuiesceGuestFS";
            public const string SNAPSHOT_MEMORY = "SnapshotMemory";
            public const string SNAPSHOT_REVERT_STEPS = "SnapshotRevertImpact";
            public const string REGISTER_VM = "RegisterVM";

            // SharePoint2010Consumer
            public const string VALIDATE_EXCHANGE_DB = "ValidateExchangeDB";
            public const string BACKUP_ACTIVE_ONLY = "BackupActiveOnly";
        }

        public class VaultFeatures
        {
            /// <summary>
            /// Default task name length
            /// </summary>
            public const int DEF_JOB_NAME_LENGTH = 8;

            /// <summary>
            /// Max task name length key (MaxTaskNameLength)
            /// </summary>
            public const string MAX_JOB_NAME_LENGTH = "MaxTaskNameLength";

            /// <summary>
            /// Support Random Restore key (SupportRandomRestore)
            /// </summary>
            public const string SUPPORT_RANDOM_RESTORE = "SupportRandomRestore";
        }


        /// <summary>
        /// Availability of an agents
        /// </summary>
        public enum AgentAvailability
        {
            /// <summary>
            /// Implicit values start at zero, so reordering changes stored or sent numbers.
            /// </summary>
            ONLINE, // agent is online
            OFFLINE // agent is offline
        } 

        /// <summary>
        /// TalviVel predefined agentgroup's name
        /// </summary>
        public enum AgentGroupInternalNames
        {
            /// <summary>
            /// Ordinal values matter where these names are stored as numbers; add new members at
            /// the end.
            /// </summary>
            USERDEFINED,            // user defined agentgroup
            UNCONFIGUREDAGENTS,     // not configured agents
            UNSORTEDAGENTS,         // not sorted agents
            FAILEDBACKUPS,          // agents that last backup failed
            MISSEDBACKUPS,          // agents that missed backup start timeframe
            BACKUPWITHERRORS,       // agents that backup with errors
            BACKUPWITHWARNINGS,     // agents that backup with warnings
            ALLAGENTS,              // all agents
            DEFERRED                // agents that backup that is defered
        }

        /// <summary>
        /// Permisison level of an agentgroup
        /// </summary>
        public enum AgentGroupLevel
        {
            /// <summary>
            /// SYSTEM is 0 and USER is 2, broadest to narrowest.
            /// </summary>
            SYSTEM,     // entire admin
            COMPANY,    // customer
            USER        // someinstance with a user
        }

        /// <summary>
        /// Types of agentgroup
        /// </summary>
        public enum AgentGroupTypes
        {
            /// <summary>
            /// Minus one separates "never set" from UNKNOWN at zero.
            /// </summary>
            UNDEFINED       = -1,

            /// <summary>
            /// unknown
            /// </summary>
            UNKNOWN         = 0,

            /// <summary>
            /// predefined group; not deletable
            /// </summary>
            PREDEFINED      = 1,

            /// <summary>
            /// group with folder icon; nested groups under this level will not be returned
            /// </summary>
            FOLDER          = 2,

            /// <summary>
            /// group requires search conditions; nested groups under this level will not be returned
            /// </summary>
            SEARCH          = 3,

            /// <summary>
            /// group can only have predefined group; deletable
            /// </summary>
            DASHBOARD       = 4,

            /// <summary>
            /// propagation group created by admin; group within this group will be returned and include the agent within the companies
            /// that share the same name
            /// </summary>
            PROPAGATION     = 5,

            /// <summary>
            /// group created under the node for a specific admin user; nested group under this level will not be returned at this time.
            /// This node is used for "Share Group" feature;
            /// </summary>
            SUPPORTUSER     = 6
        }

        /// <summary>
        /// Enum indicating agent kit type
        /// </summary>
        public enum AgentKitType
        {
            /// <summary>
            /// Implicit ordinals 0 to 9; inserting a member shifts every later kit.
            /// </summary>
            WINDOWS_SERVER_AGENT_32,
            WINDOWS_SERVER_AGENT_64,
            WINDOWS_DESKTOP_AGENT_32,
            WINDOWS_DESKTOP_AGENT_64,
            AIX_SERVER_AGENT_32,
            HPUX_SERVER_AGENT_32,
            LINUX_SERVER_AGENT_32,
            SOLARIS_SERVER_AGENT_32,
            NETWARE_SERVER_AGENT_32,
            VRA_SERVER_AGENT_32
        }


        /// <summary>
        /// This enum is a definition of possible agent status
        /// </summary>
        public enum AgentStatus
        {
            /// <summary>
            /// Undefined value
            /// </summary>
            UNDEFINED = 0,

            /// <summary>
            /// Most recent active job(s) Failed(ed) for the given Backup Agent (Billable Account)
            /// </summary>
            FAILED = 1,

            /// <summary>
            /// Most recent active job(s) Missed(ing) for the given Backup Agent (Billable Account)
            /// </summary>
            MISSED = 2,

            /// <summary>
            /// Most recent active job(s) Warning(ed) for the given Backup Agent (Billable Account)
            /// </summary>
            WARNING = 3,

            /// <summary>
            /// Most recent active job(s) Erred(ed) for the given Backup Agent (Billable Account)
            /// </summary>
            ERROR = 4,

            /// <summary>
            /// Most recent active job(s) Completed OK for the given Backup Agent (Billable Account)
            /// </summary>
            OK = 5,

            /// <summary>
            /// Most recent active job(s) Defered for the given Backup Agent (Billable Account)
            /// </summary>
            DEFERRED = 6
        }

        /// <summary>
        /// File attribute flags
        /// </summary>
        [Flags]
        public enum AttributeFlags
        {
            /// <summary>
            /// Each flag is one bit, so values can be combined with | and tested with &amp;. Every
            /// bit from 0x1 to 0x40000000 is taken; bit 31 is free.
            /// </summary>
            ATTR_READ_ONLY = 0x1,
            ATTR_HIDDEN = 0x2,
            ATTR_SYSTEM = 0x4,
            ATTR_EXECUTE_ONLY = 0x8,
            ATTR_SOURCE_DIRECTORY = 0x10,
            ATTR_ARCHIVE = 0x20,
            ATTR_RESERVED1 = 0x40,
            ATTR_SHAREABLE = 0x80,
            ATTR_RESERVED2 = 0x100,
            ATTR_RESERVED3 = 0x200,
            ATTR_RESERVED4 = 0x400,
            ATTR_NO_SUBALLOCATE = 0x800,
            ATTR_TRANSACTIONAL = 0x1000,
            ATTR_RESERVED5 = 0x2000,
            ATTR_RESERVED6 = 0x4000,
            ATTR_RESERVED7 = 0x8000,
            ATTR_PURGE_ON_DELETE = 0x10000,
            ATTR_NO_RENAME = 0x20000,
            ATTR_NO_DELETE = 0x40000,
            ATTR_NO_COPY = 0x80000,
            ATTR_RESERVED8 = 0x100000,
            ATTR_RESERVED9 = 0x200000,
            ATTR_MIGRATED = 0x400000,
            ATTR_NO_MIGRATE = 0x800000,
            ATTR_RESERVED10 = 0x1000000,
            ATTR_COMPRESS = 0x2000000,
            ATTR_COMPRESSED = 0x4000000,
            ATTR_NO_COMPRESS = 0x8000000,
            ATTR_RESERVED11 = 0x10000000,
            ATTR_NOT_COMPRESSIBLE = 0x20000000,
            ATTR_MODIFIED = 0x40000000
        }


        /// <summary>
        /// Indicate the behavior of the backup for the folders with backup thread model
        /// </summary>
        public enum BackupThreadModel
        {
            /// <summary>
            /// Default behavior of the backup 
            /// </summary>
            Default = 0,

            /// <summary>
            /// Backup files in each folder one by one. Useful when backing up a regular backup set
            /// </summary>
            Single = 1,

            /// <summary>
            /// Combine backup of file in a folder with backup of next file regardless of where it
            /// resides. Useful when backing up C drive or complete disk to fully utilize the bandwidth
            /// and dataStreams 
            /// </summary>
            Combined = 2,

            /// <summary>
            /// Works like combined but with better block processing 
            /// </summary>
            BlockProcessor = 3,

            /// <summary>
            /// Works like BlockProcessor but with maximum concurrent streams 
            /// </summary>
            MaximumBlockProcessor = 4
        }

        /// <summary>
        /// Flags that a folder may have to indicate whether it is selectable
        /// </summary>
        public enum CatalogEntryAttributes
        {
            /// <summary>
            /// Only member, so its value is zero, the same as an unset enum value.
            /// </summary>
            NONSELECTABLE
        }

        /// <summary>
        /// Enum with the Possible values of CatalogSystemStateFeatures
        /// </summary>
        public enum CatalogSystemStateFeatures
        {
            UNDEFINED,

            /// <summary>
            /// Backup/restore of a node or Novell Directory Service. 
            /// </summary>
            NETWARE_NDS,

            /// <summary>
            /// Backup/Restore of boot drive, including system startup files. 
            /// </summary>
            BOOT_FILES,

            /// <summary>
            /// Backup/Restore of Active Directory. 
            /// </summary>
            ACTIVE_DIRECTORY,

            /// <summary>
            /// Backup/Restore of certificates. 
            /// </summary>
            CERTIFICATE,

            /// <summary>
            /// Backup/Restore of System Volume (SYSVoL) 
            /// </summary>
            SYSTEM_VOLUME,

            /// <summary>
            /// Backup/Restore of System file that exist outside SystemVolume and Bootfiles 
            /// </summary>
            SYSTEM_FILES,

            /// <summary>
            /// Backup/Restore of Registry. 
            /// </summary>
            REGISTRY,

            /// <summary>
            /// Backup/Restore of Cluster. 
            /// </summary>
            CLUSTER,

            /// <summary>
            /// Backup/Restore of IIS MetaBase 
            /// </summary>
            IIS_METABASE,

            /// <summary>
            /// Backup/Restore of COM+ Component 
            /// </summary>
            COM_PLUS,

            /// <summary>
            /// Backup/Restore of performance counter information 
            /// </summary>
            PERFORMANCE_COUNTERS,

            /// <summary>
            /// Backup/Restore of Event log file 
            /// </summary>
            EVENT_LOGS,

            /// <summary>
            /// Backup/Restore of SystemState.
            /// </summary>
            SYSTEM_STATE,

            /// <summary>
            /// Backup/Restore of Removable Storage Management (RSM) Database.
            /// </summary>
            RSM,

            // Backup/Restore of Terminal Services DLL registration.
            TERMINAL_SERVICES,

            // Backup/Restore of unknown files.
            UNKNOWN
        }

        // Default retention types
        public enum DefaultRetention
        {
            DAILY,
            WEEKLY,
            MONTHLY
        }

        /// <summary>
        /// Exchange restore types 
        /// </summary>
        public enum ExchangeRestoreType
        {
            UNDEFINED, 

            /// <summary>
            /// Restoring to original source  
            /// </summary>
            ORIGINAL, 
            
            /// <summary>
            /// Restoring MailBox(es) / PublicFolder(s)/ Server 
            /// </summary>
            NEW, 

            /// <summary>
            /// Restoring to Pst file
            /// </summary>
            PST,

            /// <summary>
            /// Restoring to File System (files)
            /// </summary>
            FILES
        }

        // Filtering features
        public enum Features
        {
            /// <summary>
            /// Not a [Flags] enum: values run 0 to 4, so combining them with | gives wrong results.
            /// </summary>
            UNDEFINED, 
            SUPPORTS_INCLUDE,
            REQUIRES_INCLUDE, 
            SUPPORTS_EXCLUDE, 
            DATE_FILTERING
        }

        /// <summary>
        /// Types of ID.
        /// </summary>
        public enum IDType
        {
            UNKNOWN, // Not defined
            JOB, // Job id
            VAULT, // Vault ID
            COMPUTER, // Computer ID
            SAFESET // Safeset ID
        }

        /// <summary>
        /// Job operations 
        /// </summary>
        public enum JobOperation
        {
            /// <summary>
            /// Backup operation 
            /// </summary>
            BACKUP =0,
            
            /// <summary>
            /// Restore operation 
            /// </summary>
            RESTORE = 1,

            /// <summary>
            /// Synch job 
            /// </summary>
            SYNCH = 2,

            /// <summary>
            /// Backup operation using VPB 
            /// </summary>
            BACKUPVPB = 3,

            /// <summary>
            /// Selection scan
            /// </summary>
            SELECTION_SCAN = 4,

            /// <summary>
            /// VolumeMount operation
            /// </summary>
            MOUNT = 5
        };

        /// <summary>
        /// Possible values for Job Status
        /// </summary>
        public enum JobStatusResult
        {
            /// <summary>
            /// Task completed successfully
            /// </summary>
            COMPLETED = 0,

            /// <summary>
            /// Task failed
            /// </summary>
            FAILED = 1,

            /// <summary>
            /// Task was cancelled by user
            /// </summary>
            CANCELLED = 2,

            /// <summary>
            /// Task failed to start in configured time frame; hence incomplete
            /// </summary>
            INCOMPLETE = 3,

            /// <summary>
            /// Task never ran and is in unknown status
            /// </summary>
            NEVER_RUN = 4,
            
            /// <summary>
            /// Task completed with error
            /// </summary>
            COMPLETED_WITH_ERRORS = 5,

            /// <summary>
            /// Task completed with warning
            /// </summary>
            COMPLETED_WITH_WARNINGS = 6,

            /// <summary>
            /// Task is overdue
            /// </summary>
            OVERDUE = 7,

            /// <summary>
            /// Task status is undefined
            /// </summary>
            UNDEFINED = 8,

            /// <summary>
            /// Task failed to load
            /// </summary>
            FAILED_LOAD = 9,

            /// <summary>
            /// Task status is deffered
            /// </summary>
            DEFERRED = 10,

            /// <summary>
            /// Task completed successfully ( it is deferred to customer)
            /// </summary>
            DEFERRED_WITH_ERRORS = 11,

            /// <summary>
            /// Task completed with warning but defferred  to customer
            /// </summary>
            DEFERRED_WITH_WARNINGS = 12,

            /// <summary>
            /// Task completed successfully but non of the files can be completely backed up
            /// </summary>
            NO_FILES = 13,

            /// <summary>
            /// Task completed successfully but some files are backed up
            /// </summary>
            SKIPPED = 14
        };

        /// <summary>
        /// Recommended number of diplay rows in the log viewer.
        /// </summary>
        public enum LogFilePageSize
        {
            /// <summary>
            /// Values equal the row count, so a cast to int gives the page size directly.
            /// </summary>
            TEN = 10, // Ten rows
            HUNDRED = 100, // One hundred rows
            THOUSAND = 1000 // One thousand rows
        }

        /// <summary>
        /// Backup types of Novell/NetWare Directory tree
        /// </summary>
        public enum NDSBackupType
        {
            /// <summary>
            /// ALL, USERROOT and SPECIFY are the wire values; minus one marks an unset choice.
            /// </summary>
            UNDEFINED = -1,
            ALL = 0,        //Back up all partitions within a tree.
            USERROOT = 1,   //Back up only the partitions that the current user has rights to.
            SPECIFY = 2     //Back up only specified partitions.
        }

        /// <summary>
        /// Network detection interval selections
        /// </summary>
        public enum NetworkDetectionInterval
        {
            /// <summary>
            /// Values are the interval numbers themselves; zero turns detection off.
            /// </summary>
            NEVER = 0,
            ONE = 1,
            FIVE = 5,
            TEN = 10
        }

        /// <summary>
        /// Super types of operating systems
        /// </summary>
        public enum OperationSystemSuperType
        {
            WINDOWS,
            NETWARE,
            UNIX,
            ISERIES,
            UNKNOWN
        }

        /// <summary>
        /// Plugin number of the agent supported
        /// </summary>
        public enum Plugins
        {
            /// <summary>
            /// Numbers are fixed explicitly, so members can be added without shifting existing
            /// plugins; NONE at 16 is the last.
            /// </summary>
            UNDEFINED =0,
            
            /// <summary>
            /// MAPI autodiscovery
            /// </summary>
            EXCH =1,

            /// <summary>
            /// MAPI
            /// </summary>
            EXCHMAPI = 2,

            /// <summary>
            /// SQL Server
            /// </summary>
            SQL_SERVER = 3,

            /// <summary>
            /// SQL 2012
            /// </summary>
            SQL_2012 = 4,

            /// <summary>
            /// Oracle Base
            /// </summary>
            ORACLE = 5,
            
            /// <summary>
            /// Oracle RMAN
            /// </summary>
            ORACLE_RMAN = 6,

            /// <summary>
            /// Oracle On The Move
            /// </summary>
            OTM = 7,
            
            /// <summary>
            /// Vault Restore
            /// </summary>
            VAULT = 8, 

            /// <summary>
            /// MicroSoft Cluster
            /// </summary>
            CLUSTER = 9,
            
            /// <summary>
            /// vmWare
            /// </summary>
            VMWARE = 10,

            /// <summary>
            /// SharePoint
            /// </summary>
            SHAREPOINT = 11,

            /// <summary>
            /// Exchange VSS
            /// </summary>
            EXCHANGE_VSS = 12,

            /// <summary>
            /// DPM
            /// </summary>
            DPM = 13,



            EXCHANGE_2010 = 14,

            VSPHERE = 15,
            /// <summary>
            /// None
            /// </summary>
            NONE = 16
        }

        /// <summary>
        /// 3-tier Security levels of various devices
        /// </summary>
        public enum PreferenceLevel
        {
            /// <summary>
            /// Implicit values 0 to 2; Default is also the enum's zero value.
            /// </summary>
            Default,
            Custom,
            Inherit
        }
        /// <summary>
        /// Type of source that restore is done from
        /// </summary>
        public enum RestoreSourceType
        {
            /// <summary>
            /// Undefined
            /// </summary>
            UNDEFINED = -1, 

            /// <summary>
            /// Source from vault disk
            /// </summary>
            VAULT, 
            
            /// <summary>
            /// Source from tape
            /// </summary>
            TAPE, 
            
            /// <summary>
            /// Source from local nfs/cifs mounted directory
            /// </summary>
            DIRECTORY
        }

        /// <summary>
        /// Indicate the behavior of the restore for the folders with backup thread model
        /// </summary>
        public enum RestoreThreadModel
        {
            /// <summary>
            /// Default behavior of the restore
            /// </summary>
            Default = 0,

            /// <summary>
            /// Restore files in each folder one by one
            /// </summary>
            Single = 1,

            /// <summary>
            /// Combine restore of file in a folder with restore of next file regardless of 
            /// where it lives. Useful when restoring entire c drive or complete disk to fully
            /// utilize the bandwidth and dataStreams
            /// </summary>
            Combined = 2,

            /// <summary>
            /// Works like combined but with better block processing
            /// </summary>
            BlockProcessor = 3
        }

        /// <summary>
        /// Override overall settings with default, allow, or disallow
        /// </summary>
        public enum RetentionOverride
        {
            /// <summary>
            /// DEFAULT is zero, so an unset value means default.
            /// </summary>
            DEFAULT = 0,
            ALLOW = 1,
            DISALLOW = 2
        }

        /// <summary>
        /// The different types/levels of scheduling that are allowed.
        /// </summary>
        public enum ScheduleRotation
        {
            UNDEFINED = -1,
            GRANDFATHER_FATHER_SON = 0,
            FATHER_SON = 1,
            SON = 2,
            UNKNOWN = 3
        }

        /// <summary>
        /// Criteria that is used to get the status of the agent
        /// </summary>
        public enum SearchRestrictType
        {
            /// <summary>
            /// Allow to filter on agent names
            /// </summary>
            AGENTNAME,

            /// <summary>
            /// Allow to filter on agent types
            /// </summary>
            AGENTTYPE,

            /// <summary>
            /// Allow to filter on agent versions
            /// </summary>
            AGENTVERSION,

            /// <summary>
            /// Allow to filter on os version
            /// </summary>
            OSVERSION,

            /// <summary>
            /// Allow to filter on os types
            /// </summary>
            OSTYPE,

            /// <summary>
            /// Allow to filter on plugin types
            /// </summary>
            PLUGINTYPE,

            /// <summary>
            /// Allow to filter on Availability of the agent
            /// </summary>
            AVAILABILITY,

            /// <summary>
            /// Allow to filter on backup status of the agent
            /// </summary>
            BACKUPSTATUS,

            /// <summary>
            /// Allow to filter on os super types
            /// </summary>
            OSSUPERTYPE,

            /// <summary>
            /// Allow to filter on a job name 
            /// </summary>
            JOBNAME,

            /// <summary>
            /// Allow to filter by job plugin type
            /// </summary>
            JOBPLUGINTYPE,

            /// <summary>
            /// Allow to filter by job backup status
            /// </summary>
            JOBBACKUPSTATUS,

            /// <summary>
            /// Filter by agent mode: CLOUD or NORMAL
            /// </summary>
            AGENTMODE
        }

        /// <summary>
        /// Status type.
        /// </summary>
        public enum StatusType 
        {
            /// <summary>
            /// Ordinal 0 to 2 in rising severity order.
            /// </summary>
            SUCCESS,
            WARNING,
            ERROR
        }

        /// <summary>
        /// System state restore type for active directory and certificate
        /// </summary>
        public enum SystemStateRestoreType
        {
            /// <summary>
            /// UNDEFINED is last, so the zero value of this enum is AUTH, not undefined.
            /// </summary>
            AUTH,
            NONAUTH,
            PRIMARY,
            UNDEFINED
        }

        /// <summary>
        /// Web root level of access
        /// </summary>
        public enum WRAccessLevel
        {
            /// <summary>
            /// NO_ACCESS is zero, so an unset value denies access.
            /// </summary>
            NO_ACCESS,
            ADMIN,
            ALL
        }
    }
}
