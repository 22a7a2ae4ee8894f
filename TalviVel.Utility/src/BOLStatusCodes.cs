/*
 * Defines numeric status codes for BOL operations as members of the nested Errors enum. The
 * enclosing class has no fields, so its public constructor makes an object with no state, and the
 * enum is used by name. Codes fall into two runs that count down by one. The first covers general
 * job, agent, paging and load failures from -200000 to -200059. The second covers company, user,
 * quick link, count, dataset and search failures from -210000 to -210033.
 */
namespace TalviVel.Utility
{
    /// <summary>
    /// A list of all BOL error codes that we know of.
    /// by convention, only assign error codes to this file.
    /// the error codes start at -200000
    /// </summary>
    public class BOLStatusCodes
    {
        public BOLStatusCodes()
        {
        }

        /// <summary>
        /// The enum's underlying type is int, so any integer can be cast to Errors even when no
        /// member carries it; ToString then gives the bare number, and Enum.IsDefined tells the two
        /// cases apart. C# does not reject two members with the same value, so a new code must be
        /// checked against every existing one.
        /// </summary>
        public  enum Errors
        {
            /// <summary>
            /// Start of the first run; each later member in this run is one lower, so a code's
            /// distance from -200000 gives its place, for example -200007 is the eighth code.
            /// </summary>
            UNDEFINED = -200000,
            NULL_PARAMETER = -200001,
            RESTORE_OPTIONS_INVALID = -200002,
            NO_JOB_ID  = -200003,
            EXCEPTION_CAUGHT = -200004,
            NO_JOB_NAME = -200005,
            FAILED_TO_PARSE_JOB_CONFIG = -200006,
            /// <summary>
            /// INVALID_PAGE_NUMBER (-200007) and PAGE_NUMBER_INVALID (-200011) are separate codes,
            /// so a test for one does not match the other.
            /// </summary>
            INVALID_PAGE_NUMBER = -200007,
            NO_PREVIOUS_PAGE = -200008,
            FAILED_LOAD_TASK_STATUS = -200009,
            AGENT_CLASS_NULL = -200010,
            PAGE_NUMBER_INVALID = -200011,
            PAGE_SIZE_INVALID = -200012,
            CANNOT_LOAD_WITHOUT_PARENT_CONTAINER = -200013,
            CREDENTIALS_REQUIRED = -200014,
            CANNOT_LOAD_WITHOUT_CONTEXT = -200015,
            AGENT_OFFLINE = -200016,
            NO_SAFESET_NUMBER = -200017,
            AGENT_TIMEOUT = -200018,
            AMP_ERROR = -200019,
            FAILED_DOWNLOAD_CATALOG = -200020,
            NO_JOB_ID_RETURNED = -200021,
            FAILED_REMOVE_JOB_DATABASE = -200022,
            FAILED_LOAD_VAULT_LIST = -200023,
            FAILED_LOAD_FILE_MANAGERS = -200024,
            FAILED_VALIDATE_OPEN_FILE_LIC = -200025,
            FAILED_LOAD_SUBSTATE = -200026,
            FAILED_LOAD_AGENT_SETTINGS = -200027,
            FAILED_SAVE_AGENT_CONFIG = -200028,
            FAILED_LOAD_JOB_TYPES = -200029,
            FAILED_LOAD_ENCRYPTION = -200030,
            FAILED_LOAD_COMPRESSION = -200031,
            FAILED_LOAD_SCHEDULE_COMMANDS = -200032,
            FAILED_LOAD_SCHEDULE_SCRIPTS = -200033,
            FAILED_LOAD_SCHEDULE_CYCLE = -200034,
            FAILED_BROWSE_SYSTEM_STATE = -200035,
            FAILED_LOAD_LOG_LEVEL = -200036,
            FAILED_LOAD_CFF = -200037,
            FAILED_BROWSE_DEVICES = -200038,
            FAILED_LOAD_JOB_LIST = -200039,
            FAILED_LOAD_COMPUTER_JOBS = -200040,
            FAILED_LOAD_JOBS = -200041,
            FAILED_DELETE_JOB = -200042,
            FAILED_DELETE_CUSTOM = -200043,
            FAILED_LOAD_LOG_FILE_LIST = -200044,
            FAILED_LOAD_LOG_FILE = -200045,
            DUPLICATE_JOB_NAME_DB = -200046,
            FAILED_LOAD_SAFESET_LIST = -200047,
            FAILED_SAVE_JOB_DATABASE = 200001,
            DOWNLOAD_CATALOG_TIMEOUT = -200048,
            FAILED_RETENTION_MATCH = -200049,
            FAILED_LOAD_AGENTGROUP = -200050,
            PERMISSION_DENIED = -200051,
            AGENT_CONTEXT_FAILURE = -200052,
            FAILED_MAPI_VERIFY = -200053,
            FAILED_LOAD_AGENT_LIST =  -200054,
            UNKNOWN_SOURCE_TYPE = -200055,
            INVALID_PARAMETERS = -200056,
            FAILED_LOADING_ENCRYPTION_HINT = -200057,
            UNSUPPORTED_AGENT_MODE = -200058,
            FAILED_LOAD_BMR_ITEMS = -200059,

            /// <summary>
            /// Start of the second run at -210000; the values from -200060 down to -209999 are
            /// unassigned, so the first run can grow without meeting this one.
            /// </summary>
            FAILED_LOAD_COMPANY = -210000,
            FAILED_ADD_COMPANY = -210001,
            FAILED_SAVE_COMPANY = -210002,
            FAILED_DELETE_COMPANY = -210003,
            FAILED_LOAD_COMPANY_LIST = -210004,

            FAILED_LOAD_USER = -210005,
            FAILED_ADD_USER = -210006,
            FAILED_SAVE_USER = -210007,
            FAILED_DELETE_USER = -210008,
            FAILED_LOAD_USER_LIST = -210009,

            FAILED_DELETE_VAULT_PROFILE = -210010,
            CANNOT_DELETE_ADMIN_COMPANY = 210000,

            FAILED_LOAD_QUICKLINK_LIST = -210011,
            FAILED_DELETE_QUICKLINK = -210012,
            FAILED_CREATE_QUICKLINK = -210013,
            FAILED_UPDATE_QUICKLINK = -210014,

            FAILED_LOAD_NUMBEROF_COMPANIES = -210015,
            FAILED_LOAD_NUMBEROF_USERS = -210016,
            FAILED_LOAD_NUMBEROF_AGENTS = -210017,
            FAILED_LOAD_NUMBEROF_ONLINEAGENTS = -210018,
            FAILED_LOAD_NUMBEROF_OFFLINEAGENTS = -210019,
            FAILED_LOAD_NUMBEROF_JOBS = -210020,
            FAILED_LOAD_NUMBEROF_AMPPROXIES = -210021,
            FAILED_LOAD_ACTIVE_AMPPROXIES = -210022,

            WRONG_OBJECT_ID = -210023,
            WRONG_OBJECT_NAME = -210024,
            OPERATION_ALREADY_COMPLETED = -210025,
            
            FAILED_NO_DATASET_ID = -210026,
            NO_DATASET_ID_RETURNED = -210027,

            FAILED_SEARCH_COMPANY = -210028,
            FAILED_SEARCH_USER = -210029,
            FAILED_CREATE_EVREPORT_TOKEN = -210030,
            FAILED_ADD_DUPLICATE_VAULTPROFILE = -210031,
            FAILED_SAVE_DUPLICATE_VAULTPROFILE = -210032,

            /// <summary>
            /// Last member, with no trailing comma, so a comma must be added here before appending;
            /// the next free code in this run is -210034.
            /// </summary>
            CANNOT_CREATE_NEW_JOBS_WITH_NO_ENCRYPTION = -210033
        }
    }
}
