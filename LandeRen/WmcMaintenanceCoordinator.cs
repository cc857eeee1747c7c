/*
 * Coordinates a recurring maintenance pass that can re-register the device, processes pending
 * endpoint commands and then checks SignalR health, with every condition, clock and action
 * supplied as a delegate. RunIfDue runs a pass only once the stored due time is reached, RunNow
 * forces one on the calling thread, and RequestImmediateRun queues a request that merges with
 * other queued ones and runs on a thread-pool task. Two interlocked flags allow at most one pass
 * and one background runner at a time; callers that lose the race return at once instead of
 * waiting. Each pass ends by checking for queued requests.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CyberLock
{
    internal sealed class WmcMaintenanceCoordinator
    {
        private static readonly TimeSpan DefaultMaintenanceInterval = TimeSpan.FromMinutes(3);
        private readonly EndpointProcessCommandProcessor _endpointProcessCommandProcessor;
        private readonly Func<bool> _registerDevice;
        private readonly Func<bool> _hasSignalRReconnectContext;
        private readonly Func<Task<bool>> _ensureSignalRHealthyAsync;
        private readonly Func<bool> _isEligible;
        private readonly Func<bool> _isOffline;
        private readonly Func<bool> _isLoggedIn;
        private readonly Func<bool> _isShuttingDown;
        private readonly Func<DateTime> _utcNow;
        private readonly Action<string> _logInfo;
        private readonly Action<string> _logError;
        private readonly TimeSpan _maintenanceInterval;
        private readonly object _gate;
        /// <summary>
        /// Holds the time from which an unforced run is due (the finish time of the last counted
        /// pass plus the interval), as UTC ticks; 0 means nothing has counted yet. Stored as a long
        /// so Interlocked gives atomic 64-bit reads and writes.
        /// </summary>
        private long _lastMaintenanceRunUtcTicks;
        /// <summary>
        /// 1 while a pass is inside TryRun and 0 otherwise; it is set by compare-exchange, so a
        /// second caller returns instead of running alongside.
        /// </summary>
        private int _executionState;
        /// <summary>
        /// _maintenancePending, _forcePendingMaintenance and _pendingReason together form the
        /// queued request and are only touched under _gate.
        /// </summary>
        private bool _maintenancePending;
        private bool _forcePendingMaintenance;
        private string _pendingReason;
        /// <summary>
        /// 1 from the moment TryRunPending schedules a background task until that task's finally
        /// block, which keeps queued requests to a single runner.
        /// </summary>
        private int _asyncExecutionState;

        internal WmcMaintenanceCoordinator(
            EndpointProcessCommandProcessor endpointProcessCommandProcessor,
            Func<bool> registerDevice,
            Func<bool> hasSignalRReconnectContext,
            Func<Task<bool>> ensureSignalRHealthyAsync,
            Func<bool> isEligible,
            Func<bool> isOffline,
            Func<bool> isLoggedIn,
            Func<bool> isShuttingDown,
            Func<DateTime> utcNow,
            Action<string> logInfo = null,
            Action<string> logError = null,
            TimeSpan? maintenanceInterval = null)
        {
            _gate = new object();
            _endpointProcessCommandProcessor = endpointProcessCommandProcessor
                ?? throw new ArgumentNullException(nameof(endpointProcessCommandProcessor));
            _registerDevice = registerDevice ?? throw new ArgumentNullException(nameof(registerDevice));
            _hasSignalRReconnectContext = hasSignalRReconnectContext
                ?? throw new ArgumentNullException(nameof(hasSignalRReconnectContext));
            _ensureSignalRHealthyAsync = ensureSignalRHealthyAsync
                ?? throw new ArgumentNullException(nameof(ensureSignalRHealthyAsync));
            _isEligible = isEligible ?? throw new ArgumentNullException(nameof(isEligible));
            _isOffline = isOffline ?? throw new ArgumentNullException(nameof(isOffline));
            _isLoggedIn = isLoggedIn ?? throw new ArgumentNullException(nameof(isLoggedIn));
            _isShuttingDown = isShuttingDown ?? throw new ArgumentNullException(nameof(isShuttingDown));
            _utcNow = utcNow ?? throw new ArgumentNullException(nameof(utcNow));
            _logInfo = logInfo;
            _logError = logError;
            _maintenanceInterval = maintenanceInterval ?? DefaultMaintenanceInterval;
        }

        internal void RunIfDue()
        {
            TryRun(forceRun: false, forceRegisterDevice: false);
        }

        internal void RunNow(bool forceRegisterDevice, string reason = null)
        {
            TryRun(true, forceRegisterDevice, reason);
        }

        internal void RequestImmediateRun(bool forceRegisterDevice, string reason = null)
        {
            if (_isShuttingDown())
            {
                return;
            }

            RequestRunInBackground(forceRegisterDevice, reason);
            TryRunPending();
        }

        private void TryRun(bool forceRun, bool forceRegisterDevice, string reason = null)
        {
            // Example with the default interval: a pass finishing at 10:00:05 stores 10:03:05, so
            // RunIfDue calls before then return here; forced runs skip this check.
            if (!forceRun && _utcNow() < GetLastRunUtc())
            {
                return;
            }

            if (Interlocked.CompareExchange(ref _executionState, 1, 0) != 0)
            {
                return;
            }

            var runCompleted = false;

            try
            {
                // Returning here leaves runCompleted false, so the due time is not moved and the
                // next RunIfDue tries again straight away.
                if (_isShuttingDown() || _isOffline())
                {
                    return;
                }

                // From here on the pass counts toward the interval even if it is ineligible, stops
                // early or throws.
                runCompleted = true;

                if (!_isEligible())
                {
                    return;
                }

                var registerDevice = false;

                if (forceRegisterDevice)
                {
                    registerDevice = true;
                    _logInfo?.Invoke(reason ?? "WMC maintenance requested an explicit device re-registration.");
                    _registerDevice();
                }

                _endpointProcessCommandProcessor.ProcessPendingCommands();

                // Conditions are read again after each step that can take time, so a shutdown,
                // disconnect or logout during that step ends the pass.
                if (_isShuttingDown() || _isOffline() || !_isLoggedIn())
                {
                    return;
                }

                // registerDevice is already true after a forced re-registration, which prevents
                // registering twice in one pass.
                if (!_hasSignalRReconnectContext() && !registerDevice)
                {
                    registerDevice = true;
                    _logInfo?.Invoke("WMC maintenance is missing the SignalR reconnect context, so it re-registered the device.");
                    _registerDevice();
                }

                if (_isShuttingDown() || _isOffline() || !_isLoggedIn() || !_hasSignalRReconnectContext())
                {
                    return;
                }

                try
                {
                    // Blocks the calling thread until the health check ends; the inner catch logs
                    // a SignalR failure with its own message.
                    _ensureSignalRHealthyAsync().GetAwaiter().GetResult();
                }
                catch (Exception ex)
                {
                    _logError?.Invoke("Error during WMC SignalR maintenance: " + ex.Message);
                }
            }
            catch (Exception ex)
            {
                _logError?.Invoke("Error during WMC maintenance: " + ex.Message);
            }
            finally
            {
                if (runCompleted)
                {
                    // The due time is counted from the finish, not the start, so a slow pass still
                    // leaves a full interval before the next unforced run.
                    SetLastRunUtc(_utcNow().Add(_maintenanceInterval));
                }

                // The flag is released before TryRunPending, because TryRunPending returns early
                // while it is set.
                Interlocked.Exchange(ref _executionState, 0);
                TryRunPending();
            }
        }

        private void RequestRunInBackground(bool forceRegisterDevice, string reason)
        {
            lock (_gate)
            {
                _maintenancePending = true;
                // Requests merge: once any request asks for re-registration it stays requested,
                // and the last non-blank reason wins.
                _forcePendingMaintenance |= forceRegisterDevice;

                if (!string.IsNullOrWhiteSpace(reason))
                {
                    _pendingReason = reason;
                }
            }
        }

        private void TryRunPending()
        {
            // While a pass runs nothing is scheduled here, since that pass's finally calls this
            // again; when offline the request stays queued.
            if (_isShuttingDown()
                || _isOffline()
                || Volatile.Read(ref _executionState) != 0)
            {
                return;
            }

            if (Interlocked.CompareExchange(ref _asyncExecutionState, 1, 0) != 0)
            {
                return;
            }

            bool hasPendingMaintenance;

            lock (_gate)
            {
                hasPendingMaintenance = _maintenancePending;
            }

            if (!hasPendingMaintenance)
            {
                Interlocked.Exchange(ref _asyncExecutionState, 0);
                return;
            }

            Task.Run(RunPendingBackground);
        }

        private DateTime GetLastRunUtc()
        {
            var ticks = Interlocked.Read(ref _lastMaintenanceRunUtcTicks);

            // 0 maps to DateTime.MinValue, which every clock reading is at or after, so an
            // unforced pass is due.
            return ticks > 0L
                ? new DateTime(ticks, DateTimeKind.Utc)
                : DateTime.MinValue;
        }

        private void SetLastRunUtc(DateTime value)
        {
            if (value.Kind != DateTimeKind.Utc)
            {
                value = DateTime.SpecifyKind(value, DateTimeKind.Utc);
            }

            Interlocked.Exchange(ref _lastMaintenanceRunUtcTicks, value.Ticks);
        }

        private void RunPendingBackground()
        {
            bool forceRegisterDevice;
            string reason;

            try
            {
                // The queued request is taken and cleared in one locked step, so requests arriving
                // during the run build a new one.
                lock (_gate)
                {
                    forceRegisterDevice = _forcePendingMaintenance;
                    reason = _pendingReason;
                    _maintenancePending = false;
                    _forcePendingMaintenance = false;
                    _pendingReason = null;
                }

                // Forced, so the due-time check is skipped; TryRun's own call to TryRunPending
                // returns early because this runner still holds its flag.
                TryRun(true, forceRegisterDevice, reason);
            }
            finally
            {
                // Released before calling TryRunPending so that requests queued during the run can
                // start a new runner.
                Interlocked.Exchange(ref _asyncExecutionState, 0);

                if (!_isShuttingDown())
                {
                    TryRunPending();
                }
            }
        }
    }
}
