namespace CyberLock
{
    // Written from its callers (SQL.cs, CurrentData.cs, Settings.cs): only the members they call.
    internal static class Strings
    {
        // SQL parameter names, as the SQL text of SQL.cs spells them
        internal const string AtAction = "@Action";
        internal const string AtApproved = "@Approved";
        internal const string AtArguments = "@Arguments";
        internal const string AtCommandLine = "@CommandLine";
        internal const string AtFileHash = "@FileHash";
        internal const string AtFileName = "@FileName";
        internal const string AtFilePath = "@FilePath";
        internal const string AtFilePublisher = "@FilePublisher";
        internal const string AtFileSize = "@FileSize";
        internal const string AtGUID = "@GUID";
        internal const string AtInstallerType = "@InstallerType";
        internal const string AtInstructionType = "@InstructionType";
        internal const string AtMachineId = "@MachineId";
        internal const string AtMachineName = "@MachineName";
        internal const string AtMalwareAnalysis = "@MalwareAnalysis";
        internal const string AtMalwareAnalyst = "@MalwareAnalyst";
        internal const string AtMalwareName = "@MalwareName";
        internal const string AtMalwareType = "@MalwareType";
        internal const string AtManualVerdict = "@ManualVerdict";
        internal const string AtManualVerdictDate = "@ManualVerdictDate";
        internal const string AtParentProcessPath = "@ParentProcessPath";
        internal const string AtProcessPath = "@ProcessPath";
        internal const string AtProductType = "@ProductType";
        internal const string AtProductVersion = "@ProductVersion";
        internal const string AtSafeFile = "@SafeFile";
        internal const string AtSigner = "@Signer";
        internal const string AtSiriusModelResults = "@SiriusModelResults";
        internal const string AtSmartScreenResult = "@SmartScreenResult";
        internal const string AtThumbsDown = "@ThumbsDown";
        internal const string AtThumbsUp = "@ThumbsUp";
        internal const string AtTokens = "@Tokens";
        internal const string AtTotalBlocks = "@TotalBlocks";
        internal const string AtTrustedFile = "@TrustedFile";
        internal const string AtUser = "@User";
        internal const string AtUserFalsePositive = "@UserFalsePositive";
        internal const string AtUserManuallyAllowed = "@UserManuallyAllowed";

        // Column names and the keys of the SiriusModelResults JSON (written as new { m, r })
        internal const string Active = "Active";
        internal const string Tokens = "Tokens";
        internal const string ModelColumn = "m";
        internal const string ResultInt = "r";

        // SQL text
        internal const string SQLSelectStar = "SELECT * FROM ";
        internal const string SQLWhereSignerEquals = " WITH (NOLOCK) WHERE Signer = @Signer";

        // Error messages
        internal const string SQLTokenEmptyMachine = "Machine ID is empty.";
        internal const string SQLMachineDeactivated = "Machine {0} is deactivated.";
        internal const string SQLInvalidMachine = "Machine {0} was not found.";
        internal const string SQLTokenRetrievalError = "SQL error while retrieving tokens: {0} (error {1})";
        internal const string SQLTokenUnexpectedError = "Unexpected error while retrieving tokens: ";
        internal const string SqlEmptyMachineID = "Machine ID is empty.";
        internal const string SqlTokenPositive = "Tokens to deduct must be positive.";
        internal const string SqlMachineNotFound = "Machine not found.";
        internal const string SqlInsufficientTokens = "Insufficient tokens: {0} available, {1} requested.";
        internal const string SqlConstraintTokenError = "Token deduction violates a constraint (tokens cannot go below zero).";
        internal const string SqlPositiveConstraintError = "SQL error while deducting tokens: ";
        internal const string SqlUnexpectedTokenError = "Unexpected error while deducting tokens: ";
        internal const string LogIsVoodooverifiedError = "IsDigitalSignatureVoodooVerified: ";
        internal const string LogIsVoodooVerifiedErrorDetails = "\r\n";
        internal const string LoadRulesetError = "LoadRulesItems: ";
        internal const string HandleQuarantineActionError = "UpdateCurrentRule: the rule could not be updated";
        internal const string LoadCommunityRulesetError = "LoadCommunityRulesets: ";
        internal const string LoadCustomFolderError = "LoadCustomFolderItems: ";
        internal const string updateCustomFolderError = "UpdateCustomFolder: ";
        internal const string RemoveSubFolderError = "RemoveCustomSubFolder: ";

        // Placeholder text of the Settings search box ("Search..." in the Localizations)
        internal const string SearchString = "Search...";
    }
}
