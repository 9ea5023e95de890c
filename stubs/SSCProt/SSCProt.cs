// Stand-in for the SSCProt copy-protection SDK (a COM library that can't be had).
// It ALWAYS refuses: no serial number, no activation, no validation, no trial.
namespace SSCProt
{
    /// <summary>Return codes of the protector; every name that the callers use, each with its own value.</summary>
    public enum RETURNCODES
    {
        ACTIVATION_ATTEMPT_NOT_SENT = 1000,
        ACT_CHANGE_REQUIRED = 1001,
        ACT_NEW_ACTIVATION_REQUIRED = 1002,
        ACT_UPGRADE_AVAILABLE = 1003,
        AUTHORIZATION_ID_REGISTER_CODE_NOT_FOUND = 1004,
        BAD_MSF = 1005,
        CANT_OPEN_LICENSE_FILE = 1006,
        CP_AUTO_ACTIVATION_FAILED = 1007,
        CP_AUTO_ACTIV_CONTRACT_DOWNLOADED = 1008,
        CP_AUTO_ACTIV_FAILED_NO_MAC_FP = 1009,
        CP_AUTO_ACTIV_FAILED_NO_SERIAL_NO = 1010,
        CP_AUTO_ACTIV_FAILED_SEND_REQ_TO_SRVR = 1011,
        CP_AUTO_ACTIV_FAILED_TO_END = 1012,
        CP_AUTO_ACTIV_FAILED_TO_START = 1013,
        CP_AUTO_ACTIV_OPERATION_PENDING = 1014,
        CP_CONNECTION_FAILED = 1015,
        CP_CORRUPTED_SYSTEM = 1016,
        CP_CORRUPT_TIMESTAMP = 1017,
        CP_EXPIRED_VALIDATION_FAILED = 1018,
        CP_EXPIRED_VALIDATION_FAILED_DUE_CON_INFO = 1019,
        CP_FALSE_NOT_CONFIGURED_FOR_PRODUCT_CODE = 1020,
        CP_FALSE_NOT_FINALIZED = 1021,
        CP_FALSE_NO_ACTIVATIONS = 1022,
        CP_FALSE_OUTOF_SERIALNO = 1023,
        CP_INCORRECT_PASSWORD = 1024,
        CP_INSTALLATION_VALIDATION_FAILED = 1025,
        CP_INVALID = 1026,
        CP_INVALID_PASSWORD = 1027,
        CP_INVALID_SERIAL_NO = 1028,
        CP_MISSING_MACHINE_LICENSE_FILE = 1029,
        CP_NO_CHECKPOINT_URL = 1030,
        CP_NO_SERIAL_NO = 1031,
        CP_REMOTELY_DEACTIVATED = 1032,
        CP_REMOTELY_DEACTIVATED_ALREADY = 1033,
        CP_SUCCESS_ACTIVATED = 1034,
        CP_SUCCESS_CHANGED_PROPERTIES = 1035,
        CP_SUCCESS_DEACTIVATED = 1036,
        CP_SUCCESS_DEACTIVATED_ALREADY = 1037,
        CP_SUCCESS_NEED_REVOCATION = 1038,
        CP_SUCCESS_NEED_REVOCATION_ALREADY = 1039,
        CP_SUCCESS_NOT_DEACTIVATED = 1040,
        CP_SUCCESS_SNBI = 1041,
        CP_SUCCESS_VALIDATE = 1042,
        CP_SUCCESS_VALIDATE_AFTER_UPGRADE = 1043,
        CP_SUCCESS_VALIDATE_EVAL = 1044,
        CP_WEB_ERROR_80070005 = 1045,
        CP_WEB_ERROR_80070021 = 1046,
        CP_WEB_ERROR_80072EFD = 1047,
        CP_WEB_ERROR_80072F19 = 1048,
        DISALLOW_ACTIVATION_AFTER_EXPIREDATE = 1049,
        EXCESSIVE_LICENSE_CHANGE = 1050,
        EXPIRE_DATE_NOT_REACHED = 1051,
        EXPIRE_DATE_NOT_SET = 1052,
        EXPIRE_DATE_REACHED_IN_GRACE_PERIOD = 1053,
        EXPIRE_DATE_REACHED_IN_WARN_PERIOD = 1054,
        FALSE_HARWARE_FAILURE_TYPE_A = 1055,
        FALSE_HARWARE_FAILURE_TYPE_B = 1056,
        FALSE_HARWARE_FAILURE_TYPE_C = 1057,
        FREE_SERVICE_NOT_ACCESSIBLE = 1058,
        GENERAL_ACTIVATION_ERROR = 1059,
        GLOBAL_FILE_RENAMED = 1060,
        GLOBAL_LICENSE_DISALLOWED = 1061,
        HARDWARE_CHANGED = 1062,
        HARDWARE_CHANGED_WARNINGCOUNT_REACHED = 1063,
        INSTALL_DATE_NOT_FOUND = 1064,
        INVALID_AUTHORIZATION_ID_REGISTER_CODE = 1065,
        INVALID_FINGERPRINT = 1066,
        INVALID_PRODUCT_FOR_FREE_LICENSING_SERVICE = 1067,
        MACHINE_FINGER_PRINT_MISMATCH = 1068,
        MA_INVALID_ACTIVATION_CODE = 1069,
        MA_SUCCESS_ACTIVATED = 1070,
        MA_SUCCESS_CONFIGURED_FOR_PRODUCT_CODE = 1071,
        MISMATCH_OF_HOSTNAME_WHILE_VALIDATING_AUTHORIZATION_ID = 1072,
        MLF_CORRUPT = 1073,
        MLF_DIR_NOT_FOUND = 1074,
        MLF_NOT_FOUND = 1075,
        NEW_ACTIVATION_REQUIRED = 1076,
        NO_CS_URL = 1077,
        NO_LICENSE_IF_COPY_PROTECTED = 1078,
        NO_PROD_CODE_GIVEN = 1079,
        NO_REG_URL = 1080,
        NO_SERIAL_NO = 1081,
        NO_SIGNING_CERT = 1082,
        NO_UNLOCK_CODE = 1083,
        OK = 1084,
        PACKAGE_RELEASE_COPY_PROTECTION_REMOVAL = 1085,
        PATH_LF_READ_ONLY = 1086,
        PATH_LICENSE_ERRORING = 1087,
        PROMOTED_VERSION_COPY = 1088,
        REGISTRATION_KEY_PROD_CODE_MISMATCH = 1089,
        REGISTRY_ERROR = 1090,
        RESERVATION_TOKEN_PROD_CODE_MISMATCH = 1091,
        RET_SCCP_BREAKDOWN_RECORD_ALREADYVALIDATED = 1092,
        RET_SCCP_BREAKDOWN_RECORD_BAD = 1093,
        RET_SCCP_BREAKDOWN_RECORD_BAD_MISSING = 1094,
        RET_SCCP_BREAKDOWN_RECORD_MISSING = 1095,
        RET_SCCP_BREAKDOWN_RECORD_OK_OK = 1096,
        RET_SCCP_CANNOT_ACCESS_RECORDFILE = 1097,
        RET_SCCP_CLOCK_TAMPERING = 1098,
        RET_SCCP_CMDLINE_MISSING_SERIALNUMBER = 1099,
        RET_SCCP_CMDLINE_WRONG_SERIALNUMBER = 1100,
        RET_SCCP_CUSTOM_PROGRAM_NOT_READY = 1101,
        RET_SCCP_FILE_ACCESS_DENIED = 1102,
        RET_SCCP_FILE_NOT_FOUND = 1103,
        RET_SCCP_INTERNET_ERR_FAILTOCONNECT = 1104,
        RET_SCCP_LICENSE_DEACTIVATED = 1105,
        RET_SCCP_LICENSE_EXCEED = 1106,
        RET_SCCP_LICENSE_EXCEED_BY_CUSTOMER = 1107,
        RET_SCCP_LIC_NOT_FOUND = 1108,
        RET_SCCP_LIC_SEC_FILE_READONLY = 1109,
        RET_SCCP_NO_SN_PERPETUAL = 1110,
        RET_SCCP_OTHER_INTERNAL_ERROR = 1111,
        RET_SCCP_REQUEST_UPGRADE_LICENSE_MIDDLEWARE_PATCH = 1112,
        RET_SCCP_REQUEST_UPGRADE_LICENSE_TO_VALIDATE = 1113,
        RET_SCCP_SECURED_CLOCK_ACCESS_ERROR = 1114,
        RET_SCCP_SECURED_CLOCK_HACKED = 1115,
        RET_SCCP_SN_ALREADY_HAS_AC = 1116,
        RET_SCCP_SN_DUPLICATE = 1117,
        RET_SCCP_SUCCESS = 1118,
        RET_SCCP_SUCCESS_ALREADYACTIVATED = 1119,
        RET_SCCP_SUCCESS_DEACTIVATED = 1120,
        RET_SCCP_SUCCESS_DEACTIVATE_CANCELLED = 1121,
        RET_SCCP_SUCCESS_DEACTIVATE_COMPLETE = 1122,
        RET_SCCP_SUCCESS_TRIAL_EXTENDED = 1123,
        RET_SCCP_SUCCESS_TRIAL_MODE = 1124,
        RET_SCCP_TRIALTIME_ELAPSED = 1125,
        RET_SCCP_TRIAL_ALREADY_ACTIVATED = 1126,
        RET_SCCP_TRIAL_EXPIRED = 1127,
        SERIALNUMBER_REMOVED = 1128,
        SERIAL_NO_LENGTH = 1129,
        SERIAL_NO_RANGE = 1130,
        SSLPROT_ACCESS_DENIED_DIRECTORY = 1131,
        SSLPROT_ACCESS_DENIED_FILE = 1132,
        SSLPROT_ACCESS_DENIED_REGISTRY = 1133,
        SSLPROT_ACTIVATION_CANCELLED = 1134,
        SSLPROT_ERROR_BUSY = 1135,
        SSLPROT_ERROR_CF_INVALID = 1136,
        SSLPROT_ERROR_CF_NOT_FOUND = 1137,
        SSLPROT_ERROR_CF_OPEN = 1138,
        SSLPROT_ERROR_CF_WRITE_FAILED = 1139,
        SSLPROT_ERROR_DONGLE_NOT_FOUND = 1140,
        SSLPROT_ERROR_EXPIRY = 1141,
        SSLPROT_ERROR_HOOK_FUNCTION_MISSING = 1142,
        SSLPROT_ERROR_INVALID_ACTIVATION_CODE = 1143,
        SSLPROT_ERROR_INVALID_ENCRYPTION_ALGORITHM = 1144,
        SSLPROT_ERROR_INVALID_ENCRYPTION_KEY = 1145,
        SSLPROT_ERROR_INVALID_INSTALL_DATE = 1146,
        SSLPROT_ERROR_INVALID_MAGIC_WORD_GIVEN = 1147,
        SSLPROT_ERROR_INVALID_SERIAL_NUMBER = 1148,
        SSLPROT_ERROR_JAMMED = 1149,
        SSLPROT_ERROR_MISSING_OS_PATH = 1150,
        SSLPROT_ERROR_MOUSE_FILE_NOT_FOUND = 1151,
        SSLPROT_ERROR_MULTIPLE_USER = 1152,
        SSLPROT_ERROR_NO_CS_URL = 1153,
        SSLPROT_ERROR_NO_SERIAL_NUMBER_PROVIDED = 1154,
        SSLPROT_ERROR_OTHER = 1155,
        SSLPROT_ERROR_SUBSYSTEM_REQUIRES_ADMIN_PRIVILEGES = 1156,
        SSLPROT_ERROR_TOO_LONG_ACTIVATION_ID = 1157,
        SSLPROT_ERROR_VARIABLE_NOT_DEFINED = 1158,
        SSLPROT_INVALID_LOAD_LIBRARY = 1159,
        SSLPROT_LICENSE_DEACTIVATED = 1160,
        SSLPROT_LICENSE_NEEDS_RECOVER = 1161,
        SSLPROT_MLF_CLONED = 1162,
        SSLPROT_MLF_DATA_ERROR = 1163,
        SSLPROT_MLF_OLD_SERIAL_NO = 1164,
        SSLPROT_READONLYDIRECTORY = 1165,
        SSLPROT_READONLYFILE = 1166,
        SSLPROT_READONLY_INI = 1167,
        SSLPROT_READONLY_INI_DIRECTORY = 1168,
        SSLPROT_READONLY_REGISTRY = 1169,
        SSLPROT_SUCCESS = 1170,
        SSLPROT_SYNCHRONIZATION_PENDING = 1171,
        SSPROT_CLONED_SYSTEM = 1172,
        TRIAL_NOT_EXPIRED = 1173,
        TURN_BACK_CLOCK_DETECTED = 1174,
        UNKNOWN_ACTIVATION_STATUS_FLAG_EXISTS = 1175,
        UNLOCK_CODE_MISMATCH = 1176,
        UPGRADE_NOT_NEEDED = 1177,
        USAGE_LIMIT_NOT_REACHED = 1178,
        USAGE_LIMIT_REACHED_IN_WARN_PERIOD = 1179,
    }

    public delegate void OnAttemptReleaseCPEventHandler(string releaseCPAuthRequestCode, out string inputActivationCode);

    public delegate void OnAttemptDeactivateEventHandler(out bool allowDeactivate);

    /// <summary>The protector. Every call fails: nothing is ever licensed through it.</summary>
    public class SSCProtectorClass
    {
        // Never raised: the stand-in asks nothing before it refuses.
        public event OnAttemptReleaseCPEventHandler OnAttemptReleaseCP;

        public event OnAttemptDeactivateEventHandler OnAttemptDeactivate;

        /// <summary>Opens and validates the licence file; no licence file is ever made or read here.</summary>
        public void ValidateLicenseFile(string licenseFileName, string password, string authorizationCodePassword, int fingerPrintOptions, out int returnCode)
        {
            returnCode = (int)RETURNCODES.CP_MISSING_MACHINE_LICENSE_FILE;
        }

        public void GetAllSerialNumbers(out string serialNumbers)
        {
            serialNumbers = string.Empty;
        }

        public void GetHostMachineFingerPrints(out int fingerPrints, out string hostMachineName)
        {
            fingerPrints = 0;
            hostMachineName = System.Environment.MachineName;
        }

        public void InputActivationCode(string activationCode, out int returnCode)
        {
            returnCode = (int)RETURNCODES.MA_INVALID_ACTIVATION_CODE;
        }

        public void ValidateExpiration(out int returnCode)
        {
            returnCode = (int)RETURNCODES.MLF_NOT_FOUND;
        }

        public void RequestDeactivation(out string hostMachineName, out int returnCode)
        {
            hostMachineName = System.Environment.MachineName;
            returnCode = (int)RETURNCODES.MLF_NOT_FOUND;
        }

        public void AutoActivateSerialNumber(string serialNumber, out int returnCode)
        {
            returnCode = (int)RETURNCODES.CP_INVALID_SERIAL_NO;
        }

        public void RequestActivation(int authorizationId, out string authorizationCode, out int returnCode)
        {
            authorizationCode = string.Empty;
            returnCode = (int)RETURNCODES.GENERAL_ACTIVATION_ERROR;
        }

        public void SNCheckInBySN(string serialNumber, out int returnCode)
        {
            returnCode = (int)RETURNCODES.CP_NO_SERIAL_NO;
        }

        public void ReturnCodeToMessage(int returnCode, out string message)
        {
            message = ((RETURNCODES)returnCode).ToString();
        }

        /// <summary>No expiry date: the date parts are 0 and the flag is false.</summary>
        public void GetExpireDate(out int year, out int month, out int day, out int hour, out int minute, out bool isSet)
        {
            year = month = day = hour = minute = 0;
            isSet = false;
        }

        public void GetExpirePeriodDate(out int year, out int month, out int day, out int hour, out int minute, out bool isSet)
        {
            year = month = day = hour = minute = 0;
            isSet = false;
        }

        /// <summary>No trial: a period of 0 days.</summary>
        public void GetExpirePeriodDuration(out int limit, out int unit)
        {
            limit = unit = 0;
        }

        public void SetCheckPointURL(string url)
        {
        }

        public void SetProxyServerInfo(bool useProxy, string host, int port, bool authenticate, string userName, string password, out bool proxySet)
        {
            // The settings are taken; every activation still fails.
            proxySet = true;
        }

        public void GetUDString(int index, out string value)
        {
            value = string.Empty;
        }
    }
}
