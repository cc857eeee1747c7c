#nullable disable
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace CyberLock;

internal partial class Main : Form
{
    private SrvRequestDispatcher? _srvRequestDispatcher;
    private Thread? _primaryThread;
    private Thread? _secondaryThread;

    internal MiniPrompt MiniPromptForm;
    private Utilities _utilities;
    private bool _stateFlag1;
    private bool _stateFlag2;
    private int _stateCounter1;
    private bool _stateFlag3;
    private bool _stateFlag4;
    private int _stateCounter2;
    private bool _stateFlag5;
    private bool _stateFlag6;
    private bool _stateFlag7;
    private bool _stateFlag8;
    private bool _stateFlag9;
    private bool _stateFlag10;
    private int _stateCounter3;
    private bool _stateFlag11;

    private bool _stateFlag12;
    private bool _stateFlag13;

    private readonly EndpointProcessCommandProcessor? _commandProcessor;

    private readonly WmcMaintenanceCoordinator? _maintenanceCoordinator;

    private Icon _currentIcon;
    private System.Timers.Timer _primaryTimer;
    private System.Timers.Timer _secondaryTimer;
    private System.Timers.Timer _tertiaryTimer;
    private Stopwatch _stopwatch;

    private int _numericSetting;
    private IContainer components;

    internal ToolStripMenuItem SnapshotScanToolStripMenuItem;

    internal ToolStripSeparator ToolStripSeparator4;

    internal ToolStripMenuItem MoveMeToolStripMenuItem;

    internal ToolStripMenuItem MinimizeToolStripMenuItem;

    internal ToolStripMenuItem OfflineModeToolStripMenuItem;

    internal ToolStripSeparator ToolStripSeparator5;

    internal ToolStripMenuItem CloseToolStripMenuItem;

    internal NotifyIcon TrayIcon;

    internal ContextMenuStrip ContextMenuStrip1;

    internal ToolStripMenuItem ModeToolStripMenuItem;

    internal ToolStripMenuItem ALWAYSONModeToolStripMenuItem;

    internal ToolStripMenuItem SMARTModeToolStripMenuItem;

    internal ToolStripMenuItem AUTOPILOTModeToolStripMenuItem;

    internal ToolStripMenuItem TRAININGModeToolStripMenuItem;

    internal ToolStripMenuItem DISABLEPROTECTIONModeToolStripMenuItem;

    internal ToolStripMenuItem SecurityPostureToolStripMenuItem;

    internal ToolStripMenuItem AggressiveToolStripMenuItem;

    internal ToolStripMenuItem ModerateToolStripMenuItem;

    internal ToolStripMenuItem RelaxedToolStripMenuItem;

    internal ToolStripMenuItem SilentToolStripMenuItem;

    internal ToolStripMenuItem ExpandingToolStripMenuItem;

    internal ToolStripSeparator ToolStripSeparator1;

    internal ToolStripMenuItem SettingsToolStripMenuItem;

    internal ToolStripMenuItem RulesToolStripMenuItem;

    internal ToolStripMenuItem ManagementConsoleSettingsToolStripMenuItem;

    internal ToolStripSeparator ToolStripSeparator2;

    internal ToolStripMenuItem RegisterToolStripMenuItem;

    internal ToolStripMenuItem HelpToolStripMenuItem;

    internal ToolStripMenuItem HIWToolStripMenuItem;

    internal ToolStripSeparator ToolStripSeparator3;

    internal Label lbUSB;

    internal System.Windows.Forms.Timer BlinkTimer;

    internal System.Windows.Forms.Timer IdleTimer;

    internal BackgroundWorker BackgroundWorkerAfterVSLoads;

    internal PictureBox pbFlash;

    internal PictureBox pbShieldProgressBar;

    internal System.Windows.Forms.Timer FadeTimer;

    internal BackgroundWorker BackgroundWorkerUpdateCheck;

    internal NotifyIcon SiriusGPTTrayIcon;

    internal PictureBox pbShield;

    internal ToolTip ToolTip;

    internal ToolStripMenuItem USBDriveToolStripMenuItem;

    private NoCopyLabel _noCopyLabel;

    internal Main()
    {
        _utilities = new();
        _stateFlag9 = true;
        _stateFlag12 = true;
        _primaryTimer = new System.Timers.Timer();
        _secondaryTimer = new System.Timers.Timer();
        _tertiaryTimer = new System.Timers.Timer();
        _stopwatch = new Stopwatch();
        _numericSetting = 537;
        aqq();
        _commandProcessor = CreateCommandProcessor();
        _maintenanceCoordinator = CreateMaintenanceCoordinator();
    }

    private EndpointProcessCommandProcessor CreateCommandProcessor()
    {
        try
        {
            var localActions = new EndpointProcessCommandLocalActions(
                whitelistStorage: CurrentData._whitelistStorage,
                getVisibleWhitelistRows: CurrentData.VisibleList,
                refreshWhitelistDisplay: CurrentData.GUIListRefresh,
                addToWhitelist: CurrentData.AddToWhitelist,
                markWhitelistCloudSyncPending: CurrentData.MarkWhitelistCloudSyncPending,
                hideProcess: CurrentData.HideProcess,
                stopProcess: CurrentData.StopProcess,
                logPrefix: df.cfj("", 4));

            return new EndpointProcessCommandProcessor(
                fetchPendingCommands: pageSize => LorviTo.FetchPendingProcessCommands(pageSize),
                acknowledgeCommand: commandId => LorviTo.AcknowledgeProcessCommand(commandId),
                reportCommandResult: (commandId, executed, status, message, pid) =>
                    LorviTo.ReportProcessCommandResult(commandId, executed, status, message, pid),
                executeCommand: command => ExecuteCommand(localActions, command),
                isEnabled: () => LocalSettings.CommandPollingEnabled,
                isDeviceEligible: aqr,
                nowUtc: () => DateTime.UtcNow,
                logInfo: message => DeveloperLog.LogInfo(message),
                logError: message => DeveloperLog.LogError(message));
        }
        catch (Exception ex)
        {
            DeveloperLog.LogError(df.cfj("", 4) + ex.Message + df.cfj("", 4) + ex.StackTrace);
            return null;
        }
    }

    private static EndpointProcessCommandLocalResult ExecuteCommand(EndpointProcessCommandLocalActions actions, LandeRen.API.Entities.EndpointProcessCommand endpointCommand)
    {
        var localActions = actions;
        var command = endpointCommand;
        if (RequiresWhitelistSyncLock(command))
        {
            return CurrentData.ExecuteWithWhitelistSyncLock(() => localActions.ApplyCommand(command));
        }

        return localActions.ApplyCommand(command);
    }

    private static bool RequiresWhitelistSyncLock(LandeRen.API.Entities.EndpointProcessCommand command)
    {
        return command == null || !string.Equals(command.ActionType, df.cfj("", 0), StringComparison.OrdinalIgnoreCase);
    }

    private WmcMaintenanceCoordinator CreateMaintenanceCoordinator()
    {
        try
        {
            if (_commandProcessor is not null)
            {
                return new WmcMaintenanceCoordinator(
                    commandProcessor: _commandProcessor,
                    registerDeviceIfNeeded: () => LorviTo.RegisterDevice(),
                    hasReconnectContext: () => LorviTo.Instance.InstantConnection.HasReconnectContext,
                    ensureRealtimeConnection: () => LorviTo.Instance.InstantConnection.EnsureConnectionHealthyAsync(default(CancellationToken)),
                    isCloudAuthenticated: () => !string.IsNullOrWhiteSpace(LorviTo.Instance.MachineKey)
                        && LorviTo.Instance.IsUserLoggedIn
                        && LorviTo.IsProUser(),
                    isOfflineMode: () => LocalSettings._OfflineMode,
                    isUserSignedIn: () => LorviTo.Instance.IsUserLoggedIn,
                    isBlocklistSyncDue: aqs,
                    nowUtc: () => DateTime.UtcNow,
                    logInfo: message => DeveloperLog.LogInfo(message),
                    logError: message => DeveloperLog.LogError(message));
            }

            return null;
        }
        catch (Exception ex)
        {
            DeveloperLog.LogError(df.cfj("", 1) + ex.Message + df.cfj("", 5) + ex.StackTrace);
            return null;
        }
    }

    private void OnConnectionStateChanged(object sender, LandeRen.API.EventArgs.ConnectionStateChangedEventArgs e)
    {
    }

    private void OnPowerModeChanged(object sender, Microsoft.Win32.PowerModeChangedEventArgs e)
    {
    }
}
