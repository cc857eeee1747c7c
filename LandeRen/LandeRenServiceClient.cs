using System;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using CyberLock.LandeRenService;

namespace CyberLock
{
    /// <summary>
    /// Static holder for the cached VSService gateway client.
    /// Provides thread safe acquisition with in-flight fault detection and automatic
    /// rebuild, plus explicit reset for when the existing channel has gone bad.
    /// </summary>
    internal static class CSM
    {
        private static LanroTor _client;

        private static readonly object _lock = new object();

        /// <summary>
        /// Retrieves the cached VSService channel, recreating if missing or faulted.
        /// </summary>
        internal static LanroTor Get()
        {
            lock (_lock)
            {
                if (_client == null)
                {
                    DeveloperLog.LogInfo("[VSService] Channel missing, creating new instance");
                    _client = CreateClient();
                }
                else
                {
                    try
                    {
                        var state = _client.State;
                        if (state == CommunicationState.Faulted
                            || state == CommunicationState.Closed
                            || state == CommunicationState.Closing)
                        {
                            DeveloperLog.LogInfo($"[VSService] Channel in state {state}, recreating");
                            SafeAbort(_client);
                            _client = CreateClient();
                        }
                    }
                    catch (Exception ex)
                    {
                        // State access itself failed - treat as broken.
                        DeveloperLog.LogError("[VSService] State check threw, rebuilding: " + ex);
                        SafeAbort(_client);
                        _client = CreateClient();
                    }
                }
                return _client;
            }
        }

        /// <summary>
        /// Forcibly tears down the cached channel and creates a fresh one.
        /// </summary>
        internal static void ResetVSService()
        {
            lock (_lock)
            {
                DeveloperLog.LogInfo("[VSService] Forcing channel reset");
                SafeAbort(_client);
                _client = CreateClient();
            }
        }

        /// <summary>
        /// Releases the cached client and aborts it.
        /// </summary>
        internal static void Shutdown()
        {
            LanroTor client;
            lock (_lock)
            {
                client = _client;
                _client = null;
            }
            SafeAbort(client);
        }

        /// <summary>
        /// Factory for new VSService clients with fault/close logging.
        /// </summary>
        private static LanroTor CreateClient()
        {
            LanroTor result = new LanroTor();
            try
            {
                LanroTor client = result;
                ((ICommunicationObject)result).Faulted += delegate (object s, EventArgs e)
                {
                    try
                    {
                        DeveloperLog.LogError("[VSService] Channel faulted");
                    }
                    catch
                    {
                    }
                };
                ((ICommunicationObject)client).Closed += delegate (object s, EventArgs e)
                {
                    try
                    {
                        DeveloperLog.LogInfo("[VSService] Channel closed");
                    }
                    catch
                    {
                    }
                };
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// Aborts a client without ever throwing.
        /// </summary>
        private static void SafeAbort(LanroTor c)
        {
            if (c != null)
            {
                try
                {
                    ((ICommunicationObject)c).Abort();
                }
                catch
                {
                }
            }
        }
    }
}
