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
    private Thread? _modeMonitorThread;
    private Thread? _maintenanceThread;

    internal MiniPrompt MiniPromptForm;
    private Utilities _utilities;
    private bool _isDraggingShield;
    private bool _shieldWasDragged;
    private int _usbDriveCount;
    private bool _usbLabelWasVisible;
    private bool _blinkFlashPhase;
    private int _flashesRemaining;
    private bool _idleDeactivated;
    private bool _exitRequested;
    private bool _conflictingWindowHandled;
    private bool _browserFocusPromptOpen;
    private bool _awaitingFirstClick;
    private bool _doubleClickDetected;
    private int _clickElapsedMs;
    private bool _stateFlag11;

    private bool _allowMenuClose;
    private bool _isClosing;

    private readonly EndpointProcessCommandProcessor? _commandProcessor;

    private readonly WmcMaintenanceCoordinator? _maintenanceCoordinator;

    private Icon _currentIcon;
    private System.Timers.Timer _reactivateTimer;
    private System.Timers.Timer _notifyOffTimer;
    private System.Timers.Timer _clickTimer;
    private Stopwatch _stopwatch;

    private int _wmDeviceChange;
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
        _awaitingFirstClick = true;
        _allowMenuClose = true;
        _reactivateTimer = new System.Timers.Timer();
        _notifyOffTimer = new System.Timers.Timer();
        _clickTimer = new System.Timers.Timer();
        _stopwatch = new Stopwatch();
        _wmDeviceChange = 537;
        InitializeComponent();
        _commandProcessor = CreateCommandProcessor();
        _maintenanceCoordinator = CreateMaintenanceCoordinator();
    }

    private EndpointProcessCommandProcessor CreateCommandProcessor()
    {
        try
        {
            var localActions = new EndpointProcessCommandLocalActions(
                whitelistStorage: CurrentData._whitelistStorage,
                loadSnapshotItems: CurrentData.GetWhiteListItemsSnapshotCopy,
                replaceSnapshotItems: CurrentData.ResetWhiteListItems,
                removeFirewallRule: path => CSM.Get().CheckRemoveFirewallRule(df.cfj("", 4), path),
                markWhitelistPendingSync: CurrentData.MarkWhitelistCloudSyncPending);

            return new EndpointProcessCommandProcessor(
                pullCommands: pageSize => LorviTo.FetchPendingProcessCommands(pageSize),
                markCommandStarted: commandId => LorviTo.AcknowledgeProcessCommand(commandId),
                acknowledgeCommand: (commandId, executed, status, message, pid) =>
                    LorviTo.ReportProcessCommandResult(commandId, executed, status, message, pid),
                applyLocalCommand: command => ExecuteCommand(localActions, command),
                isEligible: () => LocalSettings.CommandPollingEnabled,
                isShuttingDown: IsShuttingDown,
                utcNow: () => DateTime.UtcNow,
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
                    endpointProcessCommandProcessor: _commandProcessor,
                    registerDevice: () => LorviTo.RegisterDevice(),
                    hasSignalRReconnectContext: () => LorviTo.Instance.InstantConnection.HasReconnectContext,
                    ensureSignalRHealthyAsync: () => LorviTo.Instance.InstantConnection.EnsureConnectionHealthyAsync(default(CancellationToken)),
                    isEligible: () => !string.IsNullOrWhiteSpace(LorviTo.Instance.MachineKey)
                        && LorviTo.Instance.IsUserLoggedIn
                        && LorviTo.IsProUser(),
                    isOffline: () => LocalSettings._OfflineMode,
                    isLoggedIn: () => LorviTo.Instance.IsUserLoggedIn,
                    isShuttingDown: IsShuttingDownForMaintenance,
                    utcNow: () => DateTime.UtcNow,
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
