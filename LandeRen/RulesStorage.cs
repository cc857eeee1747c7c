/*
 * Stores rule records in one SQLite table and provides insert, lookup, update, reorder, enable,
 * scan-result and delete operations on it. The table name and its 36 column names are string
 * constants. Each method opens its own connection through Storage.GetConnection for the stored
 * file path, builds one SQL statement from those constants, binds values with the Storage
 * parameter helpers, runs it and disposes everything before returning. The file path is the only
 * instance state, so calls share nothing but the database file and never share a transaction. Each
 * method catches SQLiteException, logs it through DeveloperLog and returns a fallback such as
 * false, 0 or an empty collection. No method here runs the CreateTable statement, so it must
 * already have been run against the file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Globalization;

namespace CyberLock
{
    /// <summary>
    /// Instances are cheap to create: nothing is opened in the constructor and no connection stays
    /// open between calls.
    /// </summary>
    internal class RulesStorage
    {
        /// <summary>
        /// Path of the SQLite database file, handed to Storage.GetConnection on every call and
        /// never changed after construction.
        /// </summary>
        private readonly string _filePath;

        /// <summary>
        /// Every statement in this class targets this one table.
        /// </summary>
        private const string TableRules = "Rules";

        private const string ColumnID = "ID";
        private const string ColumnTimeStamp = "TimeStamp";
        private const string ColumnUser = "User";
        private const string ColumnAction = "Action";
        private const string ColumnProcessName = "ProcessName";
        private const string ColumnProcessPath = "ProcessPath";
        private const string ColumnProcessHash = "ProcessHash";
        private const string ColumnProcessPublisher = "ProcessPublisher";
        /// <summary>
        /// CommandLine is the only column in the table that accepts NULL.
        /// </summary>
        private const string ColumnCommandLine = "CommandLine";
        private const string ColumnFileSize = "FileSize";
        private const string ColumnParentProcessName = "ParentProcessName";
        private const string ColumnParentProcessPath = "ParentProcessPath";
        private const string ColumnUserManuallyAllowed = "UserManuallyAllowed";
        private const string ColumnUserFalsePositive = "UserFalsePositive";
        /// <summary>
        /// ScanResult defaults to -1 in the table, the same value SetScanResultsToMinusOne writes
        /// and GetScanResult returns when no row matches.
        /// </summary>
        private const string ColumnScanResult = "ScanResult";
        private const string ColumnElneNorComposite = "ElneNorComposite";
        private const string ColumnRuleset = "Ruleset";
        /// <summary>
        /// RuleIndex orders rules within a ruleset: GetRuleIndex hands out the next value,
        /// UpdateRuleIndex moves a rule and both read methods sort by it.
        /// </summary>
        private const string ColumnRuleIndex = "RuleIndex";
        /// <summary>
        /// EnableRule defaults to 1 in the table and is changed by UpdateRule and UpdateEnableRule.
        /// </summary>
        private const string ColumnEnableRule = "EnableRule";
        private const string ColumnRuleType = "RuleType";
        private const string ColumnRulePath = "RulePath";
        /// <summary>
        /// This column is filled from the item's LandeRenMode property in every statement that
        /// writes or matches it.
        /// </summary>
        private const string ColumnCyberLockMode = "CyberLockMode";
        private const string ColumnIncludeDigitalSignature = "IncludeDigitalSignature";
        private const string ColumnIncludeElneNor = "IncludeElneNor";
        private const string ColumnIncludeWhitelistCloudScan = "IncludeWhitelistCloudScan";
        private const string ColumnSignerName = "SignerName";
        private const string ColumnSignerThumbprint = "SignerThumbprint";
        private const string ColumnDigitalSignatureValid = "DigitalSignatureValid";
        private const string ColumnDigitalSignatureVerified = "DigitalSignatureVerified";
        private const string ColumnAllDigitalSignatures = "AllDigitalSignatures";
        private const string ColumnElneNorLessMoreThan = "ElneNorLessMoreThan";
        private const string ColumnElneNorValue = "ElneNorValue";
        private const string ColumnOverrideElneNor = "OverrideElneNor";
        private const string ColumnWhitelistCloudResult = "WhitelistCloudResult";
        private const string ColumnOverrideCustomFolders = "OverrideCustomFolders";
        private const string ColumnSimpleDigitalSignature = "SimpleDigitalSignature";

        /// <summary>
        /// Placeholder {0} is the table and {1} through {36} follow the argument order after the
        /// format string, so inserting or moving a column means shifting every later index and
        /// argument together. IF NOT EXISTS makes the statement harmless to rerun, but an existing
        /// table keeps its old column set and gains no columns added here later. ID is an
        /// AUTOINCREMENT key, so inserts leave it out and SQLite assigns it.
        /// </summary>
        internal static readonly string CreateTable = string.Format(CultureInfo.InvariantCulture,
            @"CREATE TABLE IF NOT EXISTS {0}
(
    {1} INTEGER PRIMARY KEY AUTOINCREMENT,
    {2} DATETIME NOT NULL,
    {3} TEXT NOT NULL,
    {4} TEXT NOT NULL,
    {5} TEXT NOT NULL,
    {6} TEXT NOT NULL,
    {7} TEXT NOT NULL,
    {8} TEXT NOT NULL,
    {9} TEXT,
    {10} INT NOT NULL,
    {11} TEXT NOT NULL,
    {12} TEXT NOT NULL,
    {13} INT NOT NULL DEFAULT 0,
    {14} INT NOT NULL DEFAULT 0,
    {15} INT NOT NULL DEFAULT -1,
    {16} REAL NOT NULL DEFAULT -1,
    {17} TEXT NOT NULL,
    {18} INT NOT NULL DEFAULT 0,
    {19} INT NOT NULL DEFAULT 1,
    {20} TEXT NOT NULL,
    {21} TEXT NOT NULL,
    {22} INT NOT NULL DEFAULT 0,
    {23} INT NOT NULL DEFAULT 0,
    {24} INT NOT NULL DEFAULT 0,
    {25} INT NOT NULL DEFAULT 0,
    {26} TEXT NOT NULL DEFAULT '',
    {27} TEXT NOT NULL DEFAULT '',
    {28} INT NOT NULL DEFAULT 0,
    {29} INT NOT NULL DEFAULT 0,
    {30} INT NOT NULL DEFAULT 0,
    {31} INT NOT NULL DEFAULT 0,
    {32} REAL NOT NULL DEFAULT 0,
    {33} INT NOT NULL DEFAULT 1,
    {34} INT NOT NULL DEFAULT 0,
    {35} INT NOT NULL DEFAULT 0,
    {36} INT NOT NULL DEFAULT 0
)", TableRules, ColumnID, ColumnTimeStamp, ColumnUser, ColumnAction, ColumnProcessName, ColumnProcessPath,
                ColumnProcessHash, ColumnProcessPublisher, ColumnCommandLine, ColumnFileSize,
                ColumnParentProcessName, ColumnParentProcessPath, ColumnUserManuallyAllowed,
                ColumnUserFalsePositive, ColumnScanResult, ColumnElneNorComposite, ColumnRuleset, ColumnRuleIndex,
                ColumnEnableRule, ColumnRuleType, ColumnRulePath, ColumnCyberLockMode, ColumnIncludeDigitalSignature,
                ColumnIncludeElneNor, ColumnIncludeWhitelistCloudScan,
                ColumnSignerName, ColumnSignerThumbprint, ColumnDigitalSignatureValid,
                ColumnDigitalSignatureVerified,
                ColumnAllDigitalSignatures, ColumnElneNorLessMoreThan, ColumnElneNorValue,
                ColumnOverrideElneNor, ColumnWhitelistCloudResult, ColumnOverrideCustomFolders,
                ColumnSimpleDigitalSignature);

        /// <summary>
        /// Only records the path; nothing about the file is checked until a method runs a query.
        /// </summary>
        internal RulesStorage(string filePath)
        {
            _filePath = filePath;
        }

        /// <summary>
        /// Treats two rules as the same when all 18 rule-definition columns, Ruleset through
        /// SimpleDigitalSignature, match. ID, TimeStamp, User, Action, the process columns,
        /// RuleIndex and EnableRule are not compared, so a disabled copy at another index still
        /// counts as existing. Returns false both when no row matches and when SQLite reports an
        /// error, so false alone does not prove the rule is absent.
        /// </summary>
        internal bool DoesRuleExists(RulesItem item)
        {
            bool result;
            try
            {
                // The using blocks dispose the command before the connection, and nothing opened
                // here outlives the call.
                using (var connection = Storage.GetConnection(_filePath))
                using (var command = new SQLiteCommand(connection))
                {
                    // ElneNorValue is a REAL compared with plain equality, so the value has to
                    // match bit for bit. For example, 0.1 read back from a row matches a stored
                    // 0.1, but 0.3 - 0.2 evaluates to 0.09999999999999998 and does not.
                    command.CommandText = $@"SELECT * FROM {TableRules} WHERE 
{ColumnRuleset} = @{ColumnRuleset} 
AND {ColumnRuleType} = @{ColumnRuleType} 
AND {ColumnRulePath} = @{ColumnRulePath}  
AND {ColumnCyberLockMode} = @{ColumnCyberLockMode}
AND {ColumnIncludeDigitalSignature} = @{ColumnIncludeDigitalSignature} 
AND {ColumnIncludeElneNor} = @{ColumnIncludeElneNor} 
AND {ColumnIncludeWhitelistCloudScan} = @{ColumnIncludeWhitelistCloudScan} 
AND {ColumnSignerName} = @{ColumnSignerName} 
AND {ColumnSignerThumbprint} = @{ColumnSignerThumbprint} 
AND {ColumnDigitalSignatureValid} = @{ColumnDigitalSignatureValid} 
AND {ColumnDigitalSignatureVerified} = @{ColumnDigitalSignatureVerified} 
AND {ColumnAllDigitalSignatures} = @{ColumnAllDigitalSignatures} 
AND {ColumnElneNorLessMoreThan} = @{ColumnElneNorLessMoreThan} 
AND {ColumnElneNorValue} = @{ColumnElneNorValue} 
AND {ColumnOverrideElneNor} = @{ColumnOverrideElneNor} 
AND {ColumnWhitelistCloudResult} = @{ColumnWhitelistCloudResult} 
AND {ColumnOverrideCustomFolders} = @{ColumnOverrideCustomFolders}
AND {ColumnSimpleDigitalSignature} = @{ColumnSimpleDigitalSignature}";
                    // Each parameter name is built from the same constant as its placeholder in
                    // the statement text, which keeps the two in step if a constant changes.
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnRuleset}", item.Ruleset);
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnRuleType}", item.RuleType);
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnRulePath}", item.RulePath);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnCyberLockMode}", item.LandeRenMode);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnIncludeDigitalSignature}",
                        item.IncludeDigitalSignature);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnIncludeElneNor}", item.IncludeElneNor);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnIncludeWhitelistCloudScan}",
                        item.IncludeWhitelistCloudScan);

                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnSignerName}", item.SignerName);
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnSignerThumbprint}",
                        item.SignerThumbprint);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnDigitalSignatureValid}",
                        item.DigitalSignatureValid);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnDigitalSignatureVerified}",
                        item.DigitalSignatureVerified);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnAllDigitalSignatures}",
                        item.AllDigitalSignatures);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnElneNorLessMoreThan}",
                        item.ElneNorLessMoreThan);
                    // Bound as a double to match the REAL column, unlike the other conditions,
                    // which are text or integers.
                    Storage.SetDoubleTypeCommandParameters(command, $"@{ColumnElneNorValue}", item.ElneNorValue);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnOverrideElneNor}", item.OverrideElneNor);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnWhitelistCloudResult}",
                        item.WhitelistCloudResult);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnOverrideCustomFolders}",
                        item.OverrideCustomFolders);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnSimpleDigitalSignature}",
                        item.SimpleDigitalSignature);
                    using (var reader = command.ExecuteReader())
                    {
                        // Only whether a first row exists is checked. The selected columns are
                        // never read, and further duplicate rows make no difference.
                        result = reader.Read();
                    }
                }
            }
            catch (SQLiteException ex)
            {
                // Only SQLiteException is caught, so exceptions of other types from the connection
                // or the helpers reach the caller.
                DeveloperLog.LogError("Database SQLite Error: " + ex.Message + Environment.NewLine + ex.StackTrace);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Inserts a new row from every field of the item except ID, which SQLite assigns; this
        /// method does not write the new ID back into the item. No duplicate check is made here:
        /// two identical rules added one after the other give two rows unless the caller asks
        /// DoesRuleExists first. Returns true only when exactly one row was affected, and false on
        /// any SQLite error.
        /// </summary>
        internal bool AddRule(RulesItem item)
        {
            bool result;
            try
            {
                using (var connection = Storage.GetConnection(_filePath))
                using (var command = new SQLiteCommand(connection))
                {
                    // The column list and the VALUES list are in the same order. A column added to
                    // one must also be added to the other and to the bindings below, or the insert
                    // fails or stores values in the wrong columns.
                    command.CommandText =
                        $@"INSERT INTO {TableRules} ({ColumnTimeStamp}, {ColumnUser}, {ColumnAction}, {ColumnProcessName}, {ColumnProcessPath}, {ColumnProcessHash}, {ColumnProcessPublisher}, {ColumnCommandLine}, {ColumnFileSize}, {ColumnParentProcessName}, {ColumnParentProcessPath}, {ColumnUserManuallyAllowed}, {ColumnUserFalsePositive}, {ColumnScanResult}, {ColumnElneNorComposite}, {ColumnRuleset}, {ColumnRuleIndex}, {ColumnEnableRule}, {ColumnRuleType}, {ColumnRulePath}, {ColumnCyberLockMode}, {ColumnIncludeDigitalSignature}, {ColumnIncludeElneNor}, {ColumnIncludeWhitelistCloudScan}, {ColumnSignerName}, {ColumnSignerThumbprint}, {ColumnDigitalSignatureValid}, {ColumnDigitalSignatureVerified}, {ColumnAllDigitalSignatures}, {ColumnElneNorLessMoreThan}, {ColumnElneNorValue}, {ColumnOverrideElneNor}, {ColumnWhitelistCloudResult}, {ColumnOverrideCustomFolders}, {ColumnSimpleDigitalSignature})
VALUES (@{ColumnTimeStamp}, @{ColumnUser}, @{ColumnAction}, @{ColumnProcessName}, @{ColumnProcessPath}, @{ColumnProcessHash}, @{ColumnProcessPublisher}, @{ColumnCommandLine}, @{ColumnFileSize}, @{ColumnParentProcessName}, @{ColumnParentProcessPath}, @{ColumnUserManuallyAllowed}, @{ColumnUserFalsePositive}, @{ColumnScanResult}, @{ColumnElneNorComposite}, @{ColumnRuleset}, @{ColumnRuleIndex}, @{ColumnEnableRule}, @{ColumnRuleType}, @{ColumnRulePath}, @{ColumnCyberLockMode}, @{ColumnIncludeDigitalSignature}, @{ColumnIncludeElneNor}, @{ColumnIncludeWhitelistCloudScan}, @{ColumnSignerName}, @{ColumnSignerThumbprint}, @{ColumnDigitalSignatureValid}, @{ColumnDigitalSignatureVerified}, @{ColumnAllDigitalSignatures}, @{ColumnElneNorLessMoreThan}, @{ColumnElneNorValue}, @{ColumnOverrideElneNor}, @{ColumnWhitelistCloudResult}, @{ColumnOverrideCustomFolders}, @{ColumnSimpleDigitalSignature})";
                    // TimeStamp goes through the DateTime helper. How it is written into the
                    // DATETIME column is decided by Storage and the provider.
                    Storage.SetDateTimeTypeCommandParameters(command, $"@{ColumnTimeStamp}", item.TimeStamp);
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnUser}", item.User);
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnAction}", item.Action);
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnProcessName}", item.ProcessName);
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnProcessPath}", item.ProcessPath);
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnProcessHash}", item.ProcessHash);
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnProcessPublisher}",
                        item.ProcessPublisher);
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnCommandLine}", item.CommandLine);
                    // FileSize is bound as a 64-bit integer, so sizes above 2^31 - 1 bytes (about
                    // 2 GB) fit. GetRules reads it back with GetInt64.
                    Storage.SetInt64TypeCommandParameters(command, $"@{ColumnFileSize}", item.FileSize);
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnParentProcessName}",
                        item.ParentProcessName);
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnParentProcessPath}",
                        item.ParentProcessPath);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnUserManuallyAllowed}",
                        item.UserManuallyAllowed);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnUserFalsePositive}", item.UserFalsePositive);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnScanResult}", item.ScanResult);
                    Storage.SetDoubleTypeCommandParameters(command, $"@{ColumnElneNorComposite}",
                        item.ElneNorComposite);
                    // From here the bindings cover the 18 rule-definition columns that
                    // DoesRuleExists and RemoveRule compare, plus RuleIndex and EnableRule.
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnRuleset}", item.Ruleset);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnRuleIndex}", item.RuleIndex);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnEnableRule}", item.EnableRule);
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnRuleType}", item.RuleType);
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnRulePath}", item.RulePath);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnCyberLockMode}", item.LandeRenMode);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnIncludeDigitalSignature}",
                        item.IncludeDigitalSignature);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnIncludeElneNor}", item.IncludeElneNor);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnIncludeWhitelistCloudScan}",
                        item.IncludeWhitelistCloudScan);
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnSignerName}", item.SignerName);
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnSignerThumbprint}",
                        item.SignerThumbprint);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnDigitalSignatureValid}",
                        item.DigitalSignatureValid);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnDigitalSignatureVerified}",
                        item.DigitalSignatureVerified);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnAllDigitalSignatures}",
                        item.AllDigitalSignatures);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnElneNorLessMoreThan}",
                        item.ElneNorLessMoreThan);
                    Storage.SetDoubleTypeCommandParameters(command, $"@{ColumnElneNorValue}", item.ElneNorValue);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnOverrideElneNor}", item.OverrideElneNor);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnWhitelistCloudResult}",
                        item.WhitelistCloudResult);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnOverrideCustomFolders}",
                        item.OverrideCustomFolders);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnSimpleDigitalSignature}",
                        item.SimpleDigitalSignature);
                    // ExecuteNonQuery returns the affected row count, and a single-tuple INSERT
                    // gives 1 on success, so any other count is reported as false.
                    result = command.ExecuteNonQuery() == 1;
                }
            }
            catch (SQLiteException ex)
            {
                DeveloperLog.LogError("Database SQLite Error: " + ex.Message + Environment.NewLine + ex.StackTrace);
                result = false;
            }

            return result;
        }
        
        /// <summary>
        /// Rewrites User, Action, EnableRule and the rule-definition columns for the row whose ID
        /// equals item.ID. TimeStamp, the process columns, FileSize, ScanResult, ElneNorComposite
        /// and RuleIndex keep their stored values. Returns true only when exactly one row matched.
        /// An ID with no row gives false, for example 0, which AUTOINCREMENT never assigns.
        /// </summary>
        internal bool UpdateRule(RulesItem item)
        {
            bool result;
            try
            {
                using (var connection = Storage.GetConnection(_filePath))
                using (var command = new SQLiteCommand(connection))
                {
                    // Text columns take their values from parameters, while integer and real
                    // values are written into the statement as quoted literals from the item. For
                    // example, EnableRule 1 becomes '1', which the INT column's integer affinity
                    // stores as the number 1. ElneNorValue is formatted with the invariant
                    // culture, so 0.5 is written as '0.5' and not '0,5' under a comma-decimal
                    // locale.
                    command.CommandText =
                        $@"UPDATE {TableRules} SET
{ColumnUser} = @{ColumnUser},
{ColumnAction} = @{ColumnAction},
{ColumnRuleset} = @{ColumnRuleset},
{ColumnEnableRule} = '{item.EnableRule}',
{ColumnRuleType} = @{ColumnRuleType},
{ColumnRulePath} = @{ColumnRulePath},
{ColumnCyberLockMode} = '{item.LandeRenMode}',
{ColumnIncludeDigitalSignature} = '{item.IncludeDigitalSignature}',
{ColumnIncludeElneNor} = '{item.IncludeElneNor}',
{ColumnIncludeWhitelistCloudScan} = '{item.IncludeWhitelistCloudScan}',
{ColumnSignerName} = @{ColumnSignerName},
{ColumnSignerThumbprint} = @{ColumnSignerThumbprint},
{ColumnDigitalSignatureValid} = '{item.DigitalSignatureValid}',
{ColumnDigitalSignatureVerified} = '{item.DigitalSignatureVerified}',
{ColumnAllDigitalSignatures} = '{item.AllDigitalSignatures}',
{ColumnElneNorLessMoreThan} = '{item.ElneNorLessMoreThan}',
{ColumnElneNorValue} = '{item.ElneNorValue.ToString(CultureInfo.InvariantCulture)}',
{ColumnOverrideElneNor} = '{item.OverrideElneNor}',
{ColumnWhitelistCloudResult} = '{item.WhitelistCloudResult}',
{ColumnOverrideCustomFolders} = '{item.OverrideCustomFolders}',
{ColumnSimpleDigitalSignature} = '{item.SimpleDigitalSignature}'
WHERE {ColumnID} = @{ColumnID}";
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnID}", item.ID);
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnUser}", item.User);
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnAction}", item.Action);
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnRuleset}", item.Ruleset);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnEnableRule}", item.EnableRule);
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnRuleType}", item.RuleType);
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnRulePath}", item.RulePath);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnCyberLockMode}", item.LandeRenMode);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnIncludeDigitalSignature}",
                        item.IncludeDigitalSignature);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnIncludeElneNor}", item.IncludeElneNor);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnIncludeWhitelistCloudScan}",
                        item.IncludeWhitelistCloudScan);
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnSignerName}", item.SignerName);
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnSignerThumbprint}",
                        item.SignerThumbprint);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnDigitalSignatureValid}",
                        item.DigitalSignatureValid);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnDigitalSignatureVerified}",
                        item.DigitalSignatureVerified);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnAllDigitalSignatures}",
                        item.AllDigitalSignatures);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnElneNorLessMoreThan}",
                        item.ElneNorLessMoreThan);
                    Storage.SetDoubleTypeCommandParameters(command, $"@{ColumnElneNorValue}", item.ElneNorValue);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnOverrideElneNor}", item.OverrideElneNor);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnWhitelistCloudResult}",
                        item.WhitelistCloudResult);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnOverrideCustomFolders}",
                        item.OverrideCustomFolders);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnSimpleDigitalSignature}",
                        item.SimpleDigitalSignature);
                    // A matching ID yields 1 even when every new value equals the stored one,
                    // because SQLite counts matched rows as changed.
                    result = command.ExecuteNonQuery() == 1;
                }
            }
            catch (SQLiteException ex)
            {
                DeveloperLog.LogError("Database SQLite Error: " + ex.Message + Environment.NewLine + ex.StackTrace);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Returns the next RuleIndex for the given ruleset: one more than the current maximum, or
        /// 0 when the ruleset has no rows. For example, stored indexes 0, 1 and 4 give 5, because
        /// gaps are not refilled. A SQLite error also returns 0, the same value as for an empty
        /// ruleset.
        /// </summary>
        internal int GetRuleIndex(string CurrentRuleset)
        {
            int result;
            try
            {
                // Only a fallback in case the reader yields no row. An aggregate without GROUP BY
                // returns exactly one row, so this value is replaced or the method returns early.
                var ruleIndexValue = -1;
                using (var connection = Storage.GetConnection(_filePath))
                using (var command = new SQLiteCommand(connection))
                {
                    // MAX is taken within one ruleset only, so each ruleset has its own index
                    // sequence starting at 0.
                    command.CommandText = $@"SELECT MAX ({ColumnRuleIndex}) FROM {TableRules} 
WHERE {ColumnRuleset} = @{ColumnRuleset}";
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnRuleset}", CurrentRuleset);
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // MAX over zero rows yields a single NULL row, which is how an empty
                            // or new ruleset is detected. Returning here still disposes the
                            // reader, command and connection through the using blocks.
                            if (reader.IsDBNull(0))
                                return 0;

                            ruleIndexValue = reader.GetInt32(0) + 1;
                        }
                    }

                    result = ruleIndexValue;
                }
            }
            catch (SQLiteException ex)
            {
                DeveloperLog.LogError("Database SQLite Error: " + ex.Message +
                                      Environment.NewLine + ex.StackTrace);
                result = 0;
            }

            return result;
        }
        
        /// <summary>
        /// Moves one rule to newIndex. The row must match the item's ID, its ruleset and the
        /// RuleIndex the item still holds, so nothing is updated if the stored index changed after
        /// the item was read. Returns the number of rows changed, and 0 on error. The item's own
        /// RuleIndex is not changed here, so an item that has been moved no longer matches its row
        /// for another move.
        /// </summary>
        internal int UpdateRuleIndex(RulesItem item, int newIndex)
        {
            int num;
            try
            {
                using (var connection = Storage.GetConnection(_filePath))
                using (var command = new SQLiteCommand(connection))
                {
                    // newIndex is written into the statement text. No check is made that it is
                    // free in the ruleset, so two rules can end up with the same index, and SQLite
                    // then picks their relative order in GetRules.
                    command.CommandText =
                        $@"UPDATE {TableRules} SET {ColumnRuleIndex} = {newIndex} WHERE {ColumnID} = @{ColumnID} AND {ColumnRuleset} = @{ColumnRuleset} AND {ColumnRuleIndex} = @{ColumnRuleIndex}";

                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnID}", item.ID);
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnRuleset}", item.Ruleset);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnRuleIndex}", item.RuleIndex);
                    // At most 1, because ID is the primary key.
                    num = command.ExecuteNonQuery();
                }
            }
            catch (SQLiteException ex)
            {
                DeveloperLog.LogError("Database SQLite Error: " + ex.Message +
                                      Environment.NewLine + ex.StackTrace);
                num = 0;
            }

            return num;
        }

        /// <summary>
        /// Sets EnableRule for the row with the item's ID, provided its Ruleset also matches.
        /// Returns the changed row count: 1 on success, 0 when the ID and ruleset do not belong to
        /// the same row or on error. The value is written as a quoted literal, so 0 becomes '0' and
        /// is stored as the integer 0. Any integer is accepted, not only 0 and 1.
        /// </summary>
        internal int UpdateEnableRule(RulesItem item, int enabled)
        {
            int num;
            try
            {
                using (var connection = Storage.GetConnection(_filePath))
                using (var command = new SQLiteCommand(connection))
                {
                    command.CommandText =
                        $@"UPDATE {TableRules} SET {ColumnEnableRule} = '{enabled}' WHERE {ColumnID} = @{ColumnID} AND {ColumnRuleset} = @{ColumnRuleset}";

                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnID}", item.ID);
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnRuleset}", item.Ruleset);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnEnableRule}", enabled);
                    num = command.ExecuteNonQuery();
                }
            }
            catch (SQLiteException ex)
            {
                DeveloperLog.LogError("Database SQLite Error: " + ex.Message +
                                      Environment.NewLine + ex.StackTrace);
                num = 0;
            }

            return num;
        }

        /// <summary>
        /// Looks up rows with the item's ProcessPath and ProcessHash whose ScanResult equals the
        /// item's own ScanResult. It therefore returns that same value when such a row exists and
        /// -1 when none does. For example, an item with ScanResult 2 yields 2 if a matching row
        /// stores 2, and -1 if the matching rows store 0. A SQLite error returns 0, not -1.
        /// </summary>
        internal int GetScanResult(RulesItem item)
        {
            int result;
            try
            {
                var scanResult = -1;
                using (var connection = Storage.GetConnection(_filePath))
                using (var command = new SQLiteCommand(connection))
                {
                    command.CommandText =
                        $@"SELECT {ColumnScanResult} FROM {TableRules} WHERE {ColumnProcessPath} = @{ColumnProcessPath} AND {ColumnProcessHash} = @{ColumnProcessHash} AND {ColumnScanResult} = @{ColumnScanResult}";
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnProcessPath}", item.ProcessPath);
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnProcessHash}", item.ProcessHash);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnScanResult}", item.ScanResult);
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Each matching row overwrites scanResult, but the WHERE clause gives
                            // every row the same value, so the last row read gives the same result
                            // as the first.
                            if (!reader.IsDBNull(reader.GetOrdinal("ScanResult")))
                                scanResult = reader.GetInt32(reader.GetOrdinal("ScanResult"));
                        }
                    }

                    result = scanResult;
                }
            }
            catch (SQLiteException ex)
            {
                DeveloperLog.LogError("Database SQLite Error: " + ex.Message +
                                      Environment.NewLine + ex.StackTrace);
                result = 0;
            }

            return result;
        }

        /// <summary>
        /// Writes the item's publisher, file size, scan result and ElneNorComposite into every row
        /// with the same ProcessPath and ProcessHash, which can be several rules at once. Returns
        /// how many rows changed; 0 means no row has that path and hash, or an error occurred.
        /// </summary>
        internal int UpdateScanResult(RulesItem item)
        {
            int result;
            try
            {
                using (var connection = Storage.GetConnection(_filePath))
                using (var command = new SQLiteCommand(connection))
                {
                    // FileSize, ScanResult and ElneNorComposite are written as quoted literals,
                    // with the double formatted in the invariant culture so the decimal separator
                    // is a point. Only the publisher, path and hash come from parameters.
                    command.CommandText =
                        $@"UPDATE {TableRules} SET {ColumnProcessPublisher} = @{ColumnProcessPublisher}, {ColumnFileSize} = '{item.FileSize}', {ColumnScanResult} = '{item.ScanResult}', {ColumnElneNorComposite} = '{item.ElneNorComposite.ToString(CultureInfo.InvariantCulture)}' WHERE {ColumnProcessPath} = @{ColumnProcessPath} AND {ColumnProcessHash} = @{ColumnProcessHash}";
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnProcessPath}", item.ProcessPath);
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnProcessHash}", item.ProcessHash);
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnProcessPublisher}",
                        item.ProcessPublisher);
                    Storage.SetInt64TypeCommandParameters(command, $"@{ColumnFileSize}", item.FileSize);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnScanResult}", item.ScanResult);
                    Storage.SetDoubleTypeCommandParameters(command, $"@{ColumnElneNorComposite}",
                        item.ElneNorComposite);
                    result = command.ExecuteNonQuery();
                }
            }
            catch (SQLiteException ex)
            {
                DeveloperLog.LogError("Database SQLite Error: " + ex.Message +
                                      Environment.NewLine + ex.StackTrace);
                result = 0;
            }

            return result;
        }

        /// <summary>
        /// Resets ScanResult and ElneNorComposite to -1, the same values the table uses as
        /// defaults. Only rows with the item's path and hash whose ScanResult still equals the
        /// item's value are reset, so a row whose result changed since the item was read is left
        /// alone. Returns the number of rows reset, and 0 on error.
        /// </summary>
        internal int SetScanResultsToMinusOne(RulesItem item)
        {
            int num;
            try
            {
                using (var connection = Storage.GetConnection(_filePath))
                using (var command = new SQLiteCommand(connection))
                {
                    // The literal '-1' is stored as the real value -1.0 by the REAL column's
                    // affinity.
                    command.CommandText =
                        $@"UPDATE {TableRules} SET {ColumnScanResult} = -1, {ColumnElneNorComposite} = '-1' WHERE {ColumnProcessPath} = @{ColumnProcessPath} AND {ColumnProcessHash} = @{ColumnProcessHash} AND {ColumnScanResult} = @{ColumnScanResult}";

                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnProcessPath}", item.ProcessPath);
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnProcessHash}", item.ProcessHash);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnScanResult}", item.ScanResult);
                    Storage.SetDoubleTypeCommandParameters(command, $"@{ColumnElneNorComposite}",
                        item.ElneNorComposite);
                    num = command.ExecuteNonQuery();
                }
            }
            catch (SQLiteException ex)
            {
                DeveloperLog.LogError("Database SQLite Error: " + ex.Message +
                                      Environment.NewLine + ex.StackTrace);
                num = 0;
            }

            return num;
        }

        /// <summary>
        /// Reads every row of the table, across all rulesets, into RulesItem objects sorted by
        /// RuleIndex ascending. Rows from different rulesets with the same index appear next to
        /// each other in an order SQLite chooses. A SQLite error yields an empty list, so an empty
        /// result can mean either no rules or a failed read.
        /// </summary>
        internal List<RulesItem> GetRules()
        {
            List<RulesItem> result;
            try
            {
                var list = new List<RulesItem>();
                using (var connection = Storage.GetConnection(_filePath))
                using (var command = new SQLiteCommand(connection))
                {
                    command.CommandText = $@"SELECT * FROM {TableRules} ORDER BY {ColumnRuleIndex} ASC";
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Each column is looked up by its name string and read only when it is
                            // not NULL, otherwise a default is used: 0, an empty string or, for
                            // TimeStamp, the current time.
                            var uid = 0;
                            if (!reader.IsDBNull(reader.GetOrdinal("ID")))
                                uid = reader.GetInt32(reader.GetOrdinal("ID"));

                            // Convert.ToDateTime on a value that is already a DateTime returns it
                            // unchanged, so the format provider has no effect.
                            var dateTime = DateTime.Now;
                            if (!reader.IsDBNull(reader.GetOrdinal("TimeStamp")))
                                dateTime = Convert.ToDateTime(reader.GetDateTime(reader.GetOrdinal("TimeStamp")),
                                    CultureInfo.InvariantCulture.DateTimeFormat);

                            var user = string.Empty;
                            if (!reader.IsDBNull(reader.GetOrdinal("User")))
                                user = reader.GetString(reader.GetOrdinal("User"));

                            var action = string.Empty;
                            if (!reader.IsDBNull(reader.GetOrdinal("Action")))
                                action = reader.GetString(reader.GetOrdinal("Action"));

                            var processName = string.Empty;
                            if (!reader.IsDBNull(reader.GetOrdinal("ProcessName")))
                                processName = reader.GetString(reader.GetOrdinal("ProcessName"));

                            var processPath = string.Empty;
                            if (!reader.IsDBNull(reader.GetOrdinal("ProcessPath")))
                                processPath = reader.GetString(reader.GetOrdinal("ProcessPath"));

                            var processHash = string.Empty;
                            if (!reader.IsDBNull(reader.GetOrdinal("ProcessHash")))
                                processHash = reader.GetString(reader.GetOrdinal("ProcessHash"));

                            var processPublisher = string.Empty;
                            if (!reader.IsDBNull(reader.GetOrdinal("ProcessPublisher")))
                                processPublisher = reader.GetString(reader.GetOrdinal("ProcessPublisher"));

                            var commandLine = string.Empty;
                            if (!reader.IsDBNull(reader.GetOrdinal("CommandLine")))
                                commandLine = reader.GetString(reader.GetOrdinal("CommandLine"));

                            // Read as a 64-bit integer to match the Int64 binding used when
                            // writing.
                            var fileSize = 0L;
                            if (!reader.IsDBNull(reader.GetOrdinal("FileSize")))
                                fileSize = reader.GetInt64(reader.GetOrdinal("FileSize"));

                            var parentProcessName = string.Empty;
                            if (!reader.IsDBNull(reader.GetOrdinal("ParentProcessName")))
                                parentProcessName = reader.GetString(reader.GetOrdinal("ParentProcessName"));

                            var parentProcessPath = string.Empty;
                            if (!reader.IsDBNull(reader.GetOrdinal("ParentProcessPath")))
                                parentProcessPath = reader.GetString(reader.GetOrdinal("ParentProcessPath"));

                            var userManuallyAllowed = 0;
                            if (!reader.IsDBNull(reader.GetOrdinal("UserManuallyAllowed")))
                                userManuallyAllowed = reader.GetInt32(reader.GetOrdinal("UserManuallyAllowed"));

                            var userFalsePositive = 0;
                            if (!reader.IsDBNull(reader.GetOrdinal("UserFalsePositive")))
                                userFalsePositive = reader.GetInt32(reader.GetOrdinal("UserFalsePositive"));

                            // A NULL here would read as 0, although the table's own default for
                            // this column is -1.
                            var scanResult = 0;
                            if (!reader.IsDBNull(reader.GetOrdinal("ScanResult")))
                                scanResult = reader.GetInt32(reader.GetOrdinal("ScanResult"));

                            var elneNorComposite = 0d;
                            if (!reader.IsDBNull(reader.GetOrdinal("ElneNorComposite")))
                                elneNorComposite = Convert.ToDouble(reader.GetDouble(reader.GetOrdinal("ElneNorComposite")),
                                    CultureInfo.InvariantCulture.NumberFormat);

                            var ruleset = string.Empty;
                            if (!reader.IsDBNull(reader.GetOrdinal("Ruleset")))
                                ruleset = reader.GetString(reader.GetOrdinal("Ruleset"));

                            int ruleIndex = 0;
                            if (!reader.IsDBNull(reader.GetOrdinal("RuleIndex")))
                                ruleIndex = reader.GetInt32(reader.GetOrdinal("RuleIndex"));

                            int enableRule = 0;
                            if (!reader.IsDBNull(reader.GetOrdinal("EnableRule")))
                                enableRule = reader.GetInt32(reader.GetOrdinal("EnableRule"));

                            var ruleType = string.Empty;
                            if (!reader.IsDBNull(reader.GetOrdinal("RuleType")))
                                ruleType = reader.GetString(reader.GetOrdinal("RuleType"));

                            var rulePath = string.Empty;
                            if (!reader.IsDBNull(reader.GetOrdinal("RulePath")))
                                rulePath = reader.GetString(reader.GetOrdinal("RulePath"));

                            var cyberLockMode = 0;
                            if (!reader.IsDBNull(reader.GetOrdinal("CyberLockMode")))
                                cyberLockMode = reader.GetInt32(reader.GetOrdinal("CyberLockMode"));

                            var includeDigitalSignature = 0;
                            if (!reader.IsDBNull(reader.GetOrdinal("IncludeDigitalSignature")))
                                includeDigitalSignature = reader.GetInt32(reader.GetOrdinal("IncludeDigitalSignature"));

                            var includeElneNor = 0;
                            if (!reader.IsDBNull(reader.GetOrdinal("IncludeElneNor")))
                                includeElneNor = reader.GetInt32(reader.GetOrdinal("IncludeElneNor"));

                            var includeWhitelistCloudScan = 0;
                            if (!reader.IsDBNull(reader.GetOrdinal("IncludeWhitelistCloudScan")))
                                includeWhitelistCloudScan = reader.GetInt32(reader.GetOrdinal("IncludeWhitelistCloudScan"));

                            var signerName = string.Empty;
                            if (!reader.IsDBNull(reader.GetOrdinal("SignerName")))
                                signerName = reader.GetString(reader.GetOrdinal("SignerName"));

                            var signerThumbprint = string.Empty;
                            if (!reader.IsDBNull(reader.GetOrdinal("SignerThumbprint")))
                                signerThumbprint = reader.GetString(reader.GetOrdinal("SignerThumbprint"));

                            var digitalSignatureValid = 0;
                            if (!reader.IsDBNull(reader.GetOrdinal("DigitalSignatureValid")))
                                digitalSignatureValid = reader.GetInt32(reader.GetOrdinal("DigitalSignatureValid"));

                            var digitalSignatureVerified = 0;
                            if (!reader.IsDBNull(reader.GetOrdinal("DigitalSignatureVerified")))
                                digitalSignatureVerified = reader.GetInt32(reader.GetOrdinal("DigitalSignatureVerified"));

                            var allDigitalSignatures = 0;
                            if (!reader.IsDBNull(reader.GetOrdinal("AllDigitalSignatures")))
                                allDigitalSignatures = reader.GetInt32(reader.GetOrdinal("AllDigitalSignatures"));

                            var elneNorLessMoreThan = 0;
                            if (!reader.IsDBNull(reader.GetOrdinal("ElneNorLessMoreThan")))
                                elneNorLessMoreThan = reader.GetInt32(reader.GetOrdinal("ElneNorLessMoreThan"));

                            var elneNorValue = 0d;
                            if (!reader.IsDBNull(reader.GetOrdinal("ElneNorValue")))
                                elneNorValue = reader.GetDouble(reader.GetOrdinal("ElneNorValue"));

                            var overrideElneNor = 0;
                            if (!reader.IsDBNull(reader.GetOrdinal("OverrideElneNor")))
                                overrideElneNor = reader.GetInt32(reader.GetOrdinal("OverrideElneNor"));

                            var whitelistCloudResult = 0;
                            if (!reader.IsDBNull(reader.GetOrdinal("WhitelistCloudResult")))
                                whitelistCloudResult = reader.GetInt32(reader.GetOrdinal("WhitelistCloudResult"));

                            var overrideCustomFolders = 0;
                            if (!reader.IsDBNull(reader.GetOrdinal("OverrideCustomFolders")))
                                overrideCustomFolders = reader.GetInt32(reader.GetOrdinal("OverrideCustomFolders"));

                            var simpleDigitalSignature = 0;
                            if (!reader.IsDBNull(reader.GetOrdinal("SimpleDigitalSignature")))
                                simpleDigitalSignature = reader.GetInt32(reader.GetOrdinal("SimpleDigitalSignature"));
                            
                            // Arguments are positional, and the compiler cannot catch a swap
                            // between same-typed ints or strings, so the order must follow the
                            // RulesItem constructor exactly. The two literal 0 arguments come from
                            // no column.
                            var rulesItem = new RulesItem(uid, dateTime, user, action, 0, processName, processPath,
                                processHash, processPublisher, commandLine, fileSize, 0, parentProcessName, parentProcessPath,
                                userManuallyAllowed, userFalsePositive, scanResult, elneNorComposite, ruleset, ruleIndex,
                                enableRule,
                                ruleType, rulePath, cyberLockMode, includeDigitalSignature, includeElneNor, includeWhitelistCloudScan,
                                signerName, signerThumbprint,
                                digitalSignatureValid, digitalSignatureVerified, allDigitalSignatures, elneNorLessMoreThan,
                                elneNorValue, overrideElneNor, whitelistCloudResult, overrideCustomFolders,
                                simpleDigitalSignature);
                            list.Add(rulesItem);
                        }
                    }

                    result = list;
                }
            }
            catch (SQLiteException ex)
            {
                DeveloperLog.LogError("Database SQLite Error: " + ex.Message + Environment.NewLine + ex.StackTrace);
                result = new List<RulesItem>();
            }

            return result;
        }

        /// <summary>
        /// Returns the whole table sorted by RuleIndex as a DataTable instead of RulesItem objects.
        /// On a SQLite error it returns a new empty DataTable with no columns.
        /// </summary>
        internal DataTable GetAllRulesTable()
        {
            DataTable result;
            try
            {
                using (var dataTable = new DataTable())
                {
                    // Declaring columns before Fill fixes their order. Only TimeStamp is typed;
                    // the rest default to string, so values such as FileSize or ElneNorValue
                    // arrive as text. ID is not declared, so Fill appends it as an extra column at
                    // the end under the adapter's default schema handling.
                    dataTable.Columns.Add("TimeStamp", typeof(DateTime));
                    dataTable.Columns.Add("User");
                    dataTable.Columns.Add("Action");
                    dataTable.Columns.Add("ProcessName");
                    dataTable.Columns.Add("ProcessPath");
                    dataTable.Columns.Add("ProcessHash");
                    dataTable.Columns.Add("ProcessPublisher");
                    dataTable.Columns.Add("CommandLine");
                    dataTable.Columns.Add("FileSize");
                    dataTable.Columns.Add("ParentProcessName");
                    dataTable.Columns.Add("ParentProcessPath");
                    dataTable.Columns.Add("UserManuallyAllowed");
                    dataTable.Columns.Add("UserFalsePositive");
                    dataTable.Columns.Add("ScanResult");
                    dataTable.Columns.Add("ElneNorComposite");
                    dataTable.Columns.Add("Ruleset");
                    dataTable.Columns.Add("RuleIndex");
                    dataTable.Columns.Add("EnableRule");
                    dataTable.Columns.Add("RuleType");
                    dataTable.Columns.Add("RulePath");
                    dataTable.Columns.Add("CyberLockMode");
                    dataTable.Columns.Add("IncludeDigitalSignature");
                    dataTable.Columns.Add("IncludeElneNor");
                    dataTable.Columns.Add("IncludeWhitelistCloudScan");
                    dataTable.Columns.Add("SignerName");
                    dataTable.Columns.Add("SignerThumbprint");
                    dataTable.Columns.Add("DigitalSignatureValid");
                    dataTable.Columns.Add("DigitalSignatureVerified");
                    dataTable.Columns.Add("AllDigitalSignatures");
                    dataTable.Columns.Add("ElneNorLessMoreThan");
                    dataTable.Columns.Add("ElneNorValue");
                    dataTable.Columns.Add("OverrideElneNor");
                    dataTable.Columns.Add("WhitelistCloudResult");
                    dataTable.Columns.Add("OverrideCustomFolders");
                    dataTable.Columns.Add("SimpleDigitalSignature");
                    using (var connection = Storage.GetConnection(_filePath))
                    using (var command = new SQLiteCommand(connection))
                    {
                        command.CommandText = $"SELECT * FROM {TableRules} ORDER BY {ColumnRuleIndex} ASC";
                        using (var dataAdapter = new SQLiteDataAdapter(command))
                        {
                            // Fill matches result columns to table columns by name, so the names
                            // declared above must equal the column constants.
                            dataAdapter.Fill(dataTable);
                        }
                    }

                    result = dataTable;
                }
            }
            catch (SQLiteException ex)
            {
                DeveloperLog.LogError("Database SQLite Error: " + ex.Message + Environment.NewLine + ex.StackTrace);
                result = new DataTable();
            }

            return result;
        }

        /// <summary>
        /// Deletes every row that matches the item on the same 18 rule-definition columns
        /// DoesRuleExists compares. All identical copies of a rule go at once, whatever their
        /// RuleIndex or EnableRule. The remaining rules keep their indexes, so deleting a middle
        /// rule leaves a gap that GetRuleIndex does not refill.
        /// </summary>
        internal void RemoveRule(RulesItem item)
        {
            try
            {
                using (var connection = Storage.GetConnection(_filePath))
                using (var command = new SQLiteCommand(connection))
                {
                    // ElneNorValue uses exact equality, as in DoesRuleExists, so a row is deleted
                    // only if the item carries the stored value bit for bit.
                    command.CommandText = $@"DELETE FROM {TableRules} 
WHERE {ColumnRuleset} = @{ColumnRuleset} 
AND {ColumnRuleType} = @{ColumnRuleType} 
AND {ColumnRulePath} = @{ColumnRulePath}  
AND {ColumnCyberLockMode} = @{ColumnCyberLockMode}
AND {ColumnIncludeDigitalSignature} = @{ColumnIncludeDigitalSignature} 
AND {ColumnIncludeElneNor} = @{ColumnIncludeElneNor} 
AND {ColumnIncludeWhitelistCloudScan} = @{ColumnIncludeWhitelistCloudScan} 
AND {ColumnSignerName} = @{ColumnSignerName} 
AND {ColumnSignerThumbprint} = @{ColumnSignerThumbprint} 
AND {ColumnDigitalSignatureValid} = @{ColumnDigitalSignatureValid} 
AND {ColumnDigitalSignatureVerified} = @{ColumnDigitalSignatureVerified} 
AND {ColumnAllDigitalSignatures} = @{ColumnAllDigitalSignatures} 
AND {ColumnElneNorLessMoreThan} = @{ColumnElneNorLessMoreThan} 
AND {ColumnElneNorValue} = @{ColumnElneNorValue} 
AND {ColumnOverrideElneNor} = @{ColumnOverrideElneNor} 
AND {ColumnWhitelistCloudResult} = @{ColumnWhitelistCloudResult} 
AND {ColumnOverrideCustomFolders} = @{ColumnOverrideCustomFolders} 
AND {ColumnSimpleDigitalSignature} = @{ColumnSimpleDigitalSignature}";
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnRuleset}", item.Ruleset);
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnRuleType}", item.RuleType);
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnRulePath}", item.RulePath);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnCyberLockMode}", item.LandeRenMode);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnIncludeDigitalSignature}",
                        item.IncludeDigitalSignature);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnIncludeElneNor}", item.IncludeElneNor);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnIncludeWhitelistCloudScan}",
                        item.IncludeWhitelistCloudScan);
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnSignerName}", item.SignerName);
                    Storage.SetStringTypeCommandParameters(command, $"@{ColumnSignerThumbprint}",
                        item.SignerThumbprint);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnDigitalSignatureValid}",
                        item.DigitalSignatureValid);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnDigitalSignatureVerified}",
                        item.DigitalSignatureVerified);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnAllDigitalSignatures}",
                        item.AllDigitalSignatures);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnElneNorLessMoreThan}",
                        item.ElneNorLessMoreThan);
                    Storage.SetDoubleTypeCommandParameters(command, $"@{ColumnElneNorValue}", item.ElneNorValue);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnOverrideElneNor}", item.OverrideElneNor);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnWhitelistCloudResult}",
                        item.WhitelistCloudResult);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnOverrideCustomFolders}",
                        item.OverrideCustomFolders);
                    Storage.SetIntTypeCommandParameters(command, $"@{ColumnSimpleDigitalSignature}",
                        item.SimpleDigitalSignature);
                    // The affected row count is discarded, so callers cannot tell from this method
                    // whether anything was deleted.
                    command.ExecuteNonQuery();
                }
            }
            catch (SQLiteException ex)
            {
                DeveloperLog.LogError("Database SQLite Error: " + ex.Message +
                                      Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Deletes the rows of every ruleset. AUTOINCREMENT keeps its counter in sqlite_sequence,
        /// so IDs assigned afterwards continue from the highest ever used instead of restarting at
        /// 1.
        /// </summary>
        internal void ClearAll()
        {
            try
            {
                using (var connection = Storage.GetConnection(_filePath))
                using (var command = new SQLiteCommand(connection))
                {
                    command.CommandText = $@"DELETE FROM {TableRules}";
                    command.ExecuteNonQuery();
                }
            }
            catch (SQLiteException ex)
            {
                // Errors are only logged, and the caller gets no sign that the table was not
                // cleared.
                DeveloperLog.LogError("Database SQLite Error: " + ex.Message +
                                      Environment.NewLine + ex.StackTrace);
            }
        }

        internal void UpdateDatabaseFiles()
        {
        }
    }
}
