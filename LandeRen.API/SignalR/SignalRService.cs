/*
 * Keeps one SignalR hub connection open for a stored machine identity and token, retries it in the
 * background, checks its health on request and turns incoming hub messages into .NET events.
 * Public Connect stores the credentials and increments a generation counter, then the private
 * Connect closes any old connection, builds a new HubConnection, publishes it as the active
 * context and blocks on Start. State changes flow from the connection's StateChanged into
 * OnConnectionStateChanged, which accepts them only from the current context and, on Disconnected,
 * starts a single detached retry loop. Every Connect, Disconnect or reset increments the
 * generation under _syncRoot, so attempts and events from an older generation are dropped.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR.Client;
using log4net;
using LandeRen.API.EventArgs;
using Newtonsoft.Json;
using LandeRen.API.Entities;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace LandeRen.API.SignalR
{
    /// <summary>
    /// Управляет ЖЦ SignalR-подключения, его состоянием и машиной состояний
    /// </summary>
    public partial class SignalRService : IDisposable
    {
        #region Объявления констант, событий и локальных переменных

        /// <summary>
        /// Журнал трассировки выполнения
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(SignalRService));

        /// <summary>
        /// Ключ авторизации клиента на SignalR-сервере
        /// </summary>
        private const string HeaderSecretKey = "voodoohub";

        /// <summary>
        /// Путь к основному хабу SignalR
        /// </summary>
        private const string BaseHubEndpoint = "/signalr";

        /// <summary>
        /// Заголовок с машинным идентификатором устройства
        /// </summary>
        private const string MachineHeaderName = "X-VS-MASHINEID";

        /// <summary>
        /// Имя метода хаба для регистрации конечной точки клиента
        /// </summary>
        private const string EndpointRegistrationMethod = "EnsureEndpointRegistered";

        /// <summary>
        /// Максимальное число попыток переподключения за один цикл
        /// </summary>
        private const int MaxReconnectAttempts = 10;

        /// <summary>
        /// Таймаут на корректный останов существующего подключения
        /// </summary>
        private static readonly TimeSpan DisconnectTimeout = TimeSpan.FromSeconds(3);

        /// <summary>
        /// Задержка между попытками переподключения
        /// </summary>
        private static readonly TimeSpan ReconnectAttemptDelay = TimeSpan.FromSeconds(5);

        /// <summary>
        /// Таймаут на фоновый вызов метода регистрации конечной точки
        /// </summary>
        private static readonly TimeSpan EndpointRegistrationTimeout = TimeSpan.FromSeconds(15);

        /// <summary>
        /// Допустимый возраст состояния Connecting/Reconnecting до принудительного переподключения,
        /// ловит зависшее подключение, которое так и не завершило установку связи
        /// </summary>
        private static readonly TimeSpan StaleDisconnectedThreshold = TimeSpan.FromSeconds(90);

        /// <summary>
        /// Базовый путь подключения к SignalR-концу
        /// </summary>
        private readonly string _baseUrl;

        /// <summary>
        /// Межпотоковая синхронизация для всех операций машины состояний
        /// </summary>
        private readonly object _syncRoot = new object();

        /// <summary>
        /// Текущее SignalR-подключение
        /// </summary>
        private HubConnection _transport;

        /// <summary>
        /// Прокси хаба текущего подключения
        /// </summary>
        private IHubProxy _proxy;

        /// <summary>
        /// Текущий владелец подключения, при отсутствии === null
        /// </summary>
        private ConnectionContext _activeContext;

        /// <summary>
        /// Признак освобождения сервиса
        /// </summary>
        private volatile bool _disposed;

        /// <summary>
        /// Machine identifier sent as a header on each new connection; read and written only under
        /// _syncRoot, and set to null by ClearCredentialsAndDisconnect.
        /// </summary>
        private string _machineId;

        /// <summary>
        /// Authorization token, appended to CMSG_TOKEN_PREFIX in the HeaderSecretKey header; with
        /// _machineId it decides whether a reconnect is possible at all.
        /// </summary>
        private string _authToken;
        
        /// <summary>
        /// Whether the service should keep itself connected. It starts true, but
        /// HasReconnectContext still stays false until both credentials are stored. Disconnect sets
        /// it to false; UpdateSignalRServiceHostingState sets it again from whether credentials
        /// exist.
        /// </summary>
        private bool _desiredConnected = true;

        /// <summary>
        /// Эпоха подключения, увеличивается при каждой смене желаемого состояния
        /// </summary>
        private int _connectionGeneration;

        /// <summary>
        /// Flag that is 0 or 1, changed only through Interlocked: Reconnect and
        /// ReconnectAndWaitAsync set it from 0 to 1 before running WaitUntilConnectedAsync, whose
        /// finally block puts it back to 0, so at most one retry loop runs at a time.
        /// </summary>
        private int _reconnectLoopActive;

        /// <summary>
        /// State reported to callers through CurrentState, IsConnected and the health check; it is
        /// set by UpdateConnectionState, TryPublishConnectingContext, Disconnect and the
        /// hosting-state reset, never read directly from the HubConnection.
        /// </summary>
        private ConnectionState _lastKnownState = ConnectionState.Disconnected;

        /// <summary>
        /// UTC moment _lastKnownState was last set; GetLastKnownSnapshot subtracts it from the
        /// current time to tell a stale Connecting or Reconnecting state from a fresh one.
        /// </summary>
        private DateTime _lastKnownStateSinceUtc = DateTime.UtcNow;

        /// <summary>
        /// Generation that produced _lastKnownState. UpdateConnectionState rejects a context whose
        /// Version is lower, so after Disconnect sets this to, say, 6, a late event from a context
        /// of version 5 cannot overwrite the Disconnected state.
        /// </summary>
        private int _lastKnownStateGeneration;

        /// <summary>
        /// Подписчики на получение любого сообщения по SignalR-каналу
        /// </summary>
        private EventHandler<MessageReceivedEventArgs> _messageReceived;

        /// <summary>
        /// Подписчики на получение новых настроек от сервера
        /// </summary>
        private EventHandler<DeviceSettingsEventArgs> _deviceSettingsChanged;

        /// <summary>
        /// Подписчики на изменение ConnectionState
        /// </summary>
        private EventHandler<ConnectionStateChangedEventArgs> _connectionStateChange;

        /// <summary>
        /// Subscribers to ProcessAllowed, raised by OnProcessAllowedReceived when a message of the
        /// process-allowed type arrives.
        /// </summary>
        private EventHandler<ProcessAllowedEventArgs> _processAllowed;

        #endregion

        #region Подписки на события
        #region Листенеры событий


        /// <summary>
        /// Вызывается по получению любого сообщения по SignalR-каналу
        /// </summary>
        public event EventHandler<MessageReceivedEventArgs> MessageReceived
        {
            // Adds a subscriber without a lock: it builds the combined delegate from the value it
            // read and swaps it in with CompareExchange only if the field still holds that value;
            // otherwise it retries with the newer list, so two concurrent subscriptions cannot
            // lose each other.
            add
            {
                // commandsInQueue is the delegate the combined list was built from; isOnServer is
                // what CompareExchange found in the field, and the loop ends once the two match.
                EventHandler<MessageReceivedEventArgs> commandsInQueue;
                EventHandler<MessageReceivedEventArgs> isOnServer = _messageReceived;
                do
                {
                    commandsInQueue = isOnServer;
                    isOnServer = System.Threading.Interlocked.CompareExchange(ref _messageReceived, (EventHandler<MessageReceivedEventArgs>)Delegate.Combine(commandsInQueue, value), commandsInQueue);
                } while (isOnServer != commandsInQueue);
            }
            // Same compare-and-swap loop as add, using Delegate.Remove; removing a handler that is
            // not subscribed leaves the list unchanged.
            remove
            {

                EventHandler<MessageReceivedEventArgs> commandsInQueue;
                EventHandler<MessageReceivedEventArgs> isOnServer = _messageReceived;
                do
                {
                    commandsInQueue = isOnServer;
                    isOnServer = System.Threading.Interlocked.CompareExchange(ref _messageReceived, (EventHandler<MessageReceivedEventArgs>)Delegate.Remove(commandsInQueue, value), commandsInQueue);
                } while (isOnServer != commandsInQueue);
            }
        }

        /// <summary>
        /// Событие, вызываемое после получения новых настроек от сервера
        /// </summary>
        public event EventHandler<DeviceSettingsEventArgs> DeviceSettingsChanged
        {
            // Lock-free subscription using the same CompareExchange retry loop as MessageReceived,
            // here on _deviceSettingsChanged.
            add
            {
                EventHandler<DeviceSettingsEventArgs> commandsInQueue;
                EventHandler<DeviceSettingsEventArgs> isOnServer = _deviceSettingsChanged;
                do
                {
                    commandsInQueue = isOnServer;
                    isOnServer = System.Threading.Interlocked.CompareExchange(ref _deviceSettingsChanged, (EventHandler<DeviceSettingsEventArgs>)Delegate.Combine(commandsInQueue, value), commandsInQueue);
                } while (isOnServer != commandsInQueue);
            }
            // Lock-free removal through the CompareExchange retry loop; the loop exits once the
            // field held the list the new value was built from.
            remove
            {

                EventHandler<DeviceSettingsEventArgs> commandsInQueue;
                EventHandler<DeviceSettingsEventArgs> isOnServer = _deviceSettingsChanged;
                do
                {
                    commandsInQueue = isOnServer;
                    isOnServer = System.Threading.Interlocked.CompareExchange(ref _deviceSettingsChanged, (EventHandler<DeviceSettingsEventArgs>)Delegate.Remove(commandsInQueue, value), commandsInQueue);
                } while (isOnServer != commandsInQueue);
            }
        }

        /// <summary>
        /// Вызывается при каждом изменении ConnectionState (Connecting, Connected, Reconnecting, Disconnected)
        /// </summary>
        public event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChange
        {
            // Lock-free subscription to state changes; OnConnectionStateChanged reads
            // _connectionStateChange once per raise, so a handler added during a raise is called
            // only from the next change onward.
            add
            {
                EventHandler<ConnectionStateChangedEventArgs> commandsInQueue;
                EventHandler<ConnectionStateChangedEventArgs> isOnServer = _connectionStateChange;
                do
                {
                    commandsInQueue = isOnServer;
                    isOnServer = System.Threading.Interlocked.CompareExchange(ref _connectionStateChange, (EventHandler<ConnectionStateChangedEventArgs>)Delegate.Combine(commandsInQueue, value), commandsInQueue);
                } while (isOnServer != commandsInQueue);
            }
            // Lock-free removal through the same compare-and-swap retry loop as the other events.
            remove
            {

                EventHandler<ConnectionStateChangedEventArgs> commandsInQueue;
                EventHandler<ConnectionStateChangedEventArgs> isOnServer = _connectionStateChange;
                do
                {
                    commandsInQueue = isOnServer;
                    isOnServer = System.Threading.Interlocked.CompareExchange(ref _connectionStateChange, (EventHandler<ConnectionStateChangedEventArgs>)Delegate.Remove(commandsInQueue, value), commandsInQueue);
                } while (isOnServer != commandsInQueue);
            }
        }

        /// <summary>
        /// Вызывается при получении от сервера разрешенного процесса
        /// </summary>
        public event EventHandler<ProcessAllowedEventArgs> ProcessAllowed
        {
            // Lock-free subscription to ProcessAllowed using the shared CompareExchange pattern.
            add
            {
                EventHandler<ProcessAllowedEventArgs> commandsInQueue;
                EventHandler<ProcessAllowedEventArgs> isOnServer = _processAllowed;
                do
                {
                    commandsInQueue = isOnServer;
                    isOnServer = System.Threading.Interlocked.CompareExchange(ref _processAllowed, (EventHandler<ProcessAllowedEventArgs>)Delegate.Combine(commandsInQueue, value), commandsInQueue);
                } while (isOnServer != commandsInQueue);
            }
            // Lock-free removal from ProcessAllowed through the same retry loop.
            remove
            {

                EventHandler<ProcessAllowedEventArgs> commandsInQueue;
                EventHandler<ProcessAllowedEventArgs> isOnServer = _processAllowed;
                do
                {
                    commandsInQueue = isOnServer;
                    isOnServer = System.Threading.Interlocked.CompareExchange(ref _processAllowed, (EventHandler<ProcessAllowedEventArgs>)Delegate.Remove(commandsInQueue, value), commandsInQueue);
                } while (isOnServer != commandsInQueue);
            }
        }

        #endregion
    #endregion

    #region Активация

        /// <summary>
        /// Инициализирует экземпляр SignalR-сервиса по базовому пути API
        /// </summary>
        /// <param name="baseUrl">Путь к API</param>
        public SignalRService(string baseUrl)
        {

            // The constructor only stores the URL; nothing connects until the internal Connect
            // supplies credentials.
            _baseUrl = baseUrl;
        }

        #endregion

        #region Управление состоянием

        /// <summary>
        /// Открытое подключение SignalR-канала
        /// </summary>
        public HubConnection Connection
        {
            get
            {
                // Read under _syncRoot so callers see the reference CloseTransport or
                // TryPublishConnectingContext last wrote. The value is null whenever no connection
                // is active.
                lock (_syncRoot)
                {
                    return this._transport;
                }
            }
        }

        /// <summary>
        /// Показывает, что последнее известное состояние - Connected
        /// </summary>
        public bool IsConnected => CurrentState == ConnectionState.Connected;

        /// <summary>
        /// Последнее известное состояние подключения по SignalR-каналу
        /// </summary>
        public ConnectionState CurrentState
        {
            get
            {
                lock (_syncRoot)
                {
                    // Returns the cached state, not HubConnection.State, so events from superseded
                    // connections never show through.
                    return _lastKnownState;
                }
            }
        }

        
        /// <summary>
        /// Показывает наличие сохраненных идентификатора машины и токена авторизации
        /// </summary>
        public bool HasCachedIdentity
        {
            get
            {
                lock (_syncRoot)
                {
                    // Only checks that both credentials are stored; unlike HasReconnectContext it
                    // ignores disposal and the Disconnect flag.
                    return !string.IsNullOrWhiteSpace(_machineId) && !string.IsNullOrWhiteSpace(_authToken);
                }
            }
        }

        /// <summary>
        /// Возвращает true, если восстановление подключения все еще разрешено и полные учетные данные сохранены
        /// </summary>
        public bool HasReconnectContext
        {
            get
            {
                lock (_syncRoot)
                {
                    // EnsureConnected, the health check, Reconnect and the end of the retry loop
                    // all test this before attempting anything; Disconnect makes it false while
                    // keeping credentials, and ClearCredentialsAndDisconnect makes it false by
                    // erasing them.
                    return !_disposed && _desiredConnected
                        && !string.IsNullOrWhiteSpace(_machineId)
                        && !string.IsNullOrWhiteSpace(_authToken);
                }
            }
        }

        /// <summary>
        /// Выполняет попытку подключения
        /// </summary>
        /// <param name="machineId">Машинный идентификатор компьютера</param>
        /// <param name="token">Токен авторизации на SignalR-сервере</param>
        internal void Connect(string machineId, string token)
        {
            int desiredGeneration;

            // A disposed service silently ignores Connect; blank credentials are rejected with a
            // warning before any stored value changes.
            if (_disposed)
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(machineId) || string.IsNullOrWhiteSpace(token))
            {
                log.Warn(CMSG_RECONNECT_WITHOUT_CREDENTIALS);
                return;
            }

            // Storing the credentials and incrementing the generation in one locked step makes any
            // attempt still running with the previous generation fail its IsDesiredConnection
            // check and stop.
            lock (_syncRoot)
            {
                _machineId = machineId;
                _authToken = token;
                _desiredConnected = true;
                desiredGeneration = ++_connectionGeneration;
            }

            try
            {
                // Runs the whole attempt on the caller's thread, including the blocking
                // Start().Wait(); a failure is logged here and not rethrown, so the caller learns
                // the result only from state events or CurrentState.
                Connect(machineId, token, desiredGeneration);
            }
            catch (Exception err)
            {
                log.Error(CMSG_CONNECTION_FAILED_AUTH, err);
            }
        }

        /// <summary>
        /// Выполняет отключение, не меняя сохраненных учетных данных
        /// </summary>
        public void Disconnect()
        {
            // Stops reconnecting but keeps credentials, so a later Connect or HasCachedIdentity
            // still sees them.
            Disconnect(clearCredentials: false, logMessage: CMSG_CLOSED_CONNECTION);
        }

        /// <summary>
        /// Удаляет локальные учетные данные и отключает клиент
        /// </summary>
        public void ClearCredentialsAndDisconnect()
        {
            // After this, HasCachedIdentity and HasReconnectContext are both false until Connect
            // is called again.
            Disconnect(clearCredentials: true, logMessage: CMSG_CREDENTIALS_CLEARED);
        }

        /// <summary>
        /// Запускает фоновое переподключение, если подключение не установлено и не устанавливается
        /// </summary>
        public void EnsureConnected()
        {
            // Nothing happens without stored credentials and permission to connect, or while a
            // connection is up or being set up; only a Disconnected state leads to a background
            // retry loop.
            if (_disposed || !HasReconnectContext) { return;}

            ConnectionState state = CurrentState;
            switch (state)
            {
                case ConnectionState.Connected:
                case ConnectionState.Connecting:
                case ConnectionState.Reconnecting: return;
            }

            // Fire-and-forget: Reconnect returns at once, and a loop that is already running is
            // not started twice.
            Reconnect(HeaderSecretKey);
        }

        /// <summary>
        /// Asynchronously validates the current hub endpoint and restores the connection when it is
        /// unhealthy. Returns true when a fresh registration call succeeds or the connection is restored.
        /// </summary>
        /// <param name="cancellationToken">Cancels the validation wait.</param>
        public async Task<bool> EnsureConnectionHealthyAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            // Returns false at once when reconnecting is not allowed, so callers cannot tell that
            // from a failed check by the result alone.
            if (_disposed || !HasReconnectContext) { return false; }

            // One snapshot gives state and age from the same locked read, so the age always
            // belongs to the state being judged.
            ConnectionSnapshot snapshot = GetLastKnownSnapshot();

            if (snapshot.State == ConnectionState.Connected)
            {
                // A Connected state is trusted only after the hub answers the registration call
                // within EndpointRegistrationTimeout; a true answer ends the check with success.
                if (await ConnectAndValidateAsync(cancellationToken))
                {
                    return true;
                }

                log.Warn(CMSG_HEALTH_CHECK_FAILED);
                // The reset marks the state Disconnected and closes the transport; without it
                // ReconnectAndWaitAsync would still see Connected and return true without
                // reconnecting.
                UpdateSignalRServiceHostingState(CMSG_HEALTH_CHECK_RESET);
                return await ReconnectAndWaitAsync(cancellationToken, CMSG_HEALTH_CHECK_RECONNECT);
            }

            if (snapshot.State == ConnectionState.Disconnected)
            {
                // Waits for the retry loop instead of starting it detached, so the caller gets the
                // loop's result.
                return await ReconnectAndWaitAsync(cancellationToken, CMSG_DISCONNECTED_HEALTH_RECONNECT);
            }

            if (snapshot.State == ConnectionState.Connecting || snapshot.State == ConnectionState.Reconnecting)
            {
                // A young Connecting or Reconnecting state is left to finish and reported as not
                // healthy yet; only after StaleDisconnectedThreshold is it treated as stuck.
                if (snapshot.AgeUtc < StaleDisconnectedThreshold)
                {
                    return false;
                }

                // Example: a Reconnecting state set 120.4 s ago is past the 90 s threshold, so the
                // warning shows 120 and the connection is reset and retried.
                log.Warn(CMSG_STALE_STATE + snapshot.State.ToString() + CMSG_STALE_STATE_AGE
                    + Math.Round(snapshot.AgeUtc.TotalSeconds).ToString() + CMSG_STALE_STATE_SUFFIX);
                UpdateSignalRServiceHostingState(CMSG_STALE_STATE_RESET);
                return await ReconnectAndWaitAsync(cancellationToken, CMSG_STALE_STATE_RECONNECT);
            }

            // Any other state value is reported as unhealthy without action.
            return false;
        }

        #endregion

        #region Внутренний класс контекста SignalR-подключения

        /// <summary>
        /// Внутренний класс - контекст --  SignalR-подключения
        /// </summary>
        private sealed class ConnectionContext
        {
            /// <summary>
            /// The HubConnection this context owns; CloseContextOnce stops and disposes it.
            /// </summary>
            public HubConnection Connection { get; set; }
            /// <summary>
            /// Hub proxy used by ConnectAndValidateAsync to call the registration method on this
            /// connection.
            /// </summary>
            public IHubProxy Proxy { get; set; }
            /// <summary>
            /// Generation the context was created for; UpdateConnectionState compares it with
            /// _lastKnownStateGeneration to drop events from contexts older than the recorded
            /// state.
            /// </summary>
            public int Version { get; set; }
            /// <summary>
            /// Kept so CloseContextOnce can unsubscribe the exact delegate instance that was
            /// attached to StateChanged.
            /// </summary>
            public Action<StateChange> StateChangedHandler { get; set; }
        }

        /// <summary>
        /// Снимок последнего известного состояния подключения
        /// </summary>
        private sealed class ConnectionSnapshot
        {
            /// <summary>
            /// Последнее известное состояние
            /// </summary>
            public ConnectionState State { get; set; }

            /// <summary>
            /// Момент (UTC), с которого действует состояние
            /// </summary>
            public DateTime SinceUtc { get; set; }

            /// <summary>
            /// Возраст состояния на момент снимка
            /// </summary>
            public TimeSpan AgeUtc { get; set; }
        }

        #endregion

        #region Локальные обработчики подключения

        /// <summary>
        /// Body of the detached task started by Reconnect: it has no token to cancel it, and it
        /// logs any exception so the unawaited task never ends faulted.
        /// </summary>
        private async Task ReconnectLoopAsync(string reason)
        {
            try
            {
                // WaitUntilConnectedAsync also clears _reconnectLoopActive in its finally block,
                // which lets the next Disconnected event start a new loop.
                await WaitUntilConnectedAsync(CancellationToken.None, reason);
            }
            catch (Exception err)
            {
                log.Error(CMSG_RECONNECT_LOOP_FAILED, err);
            }
        }

        /// <summary>
        /// Обрабатывает смену состояния подключения, оповещает подписчиков и при разрыве запускает переподключение
        /// </summary>
        /// <param name="context">Контекст подключения, сообщившего о смене состояния</param>
        /// <param name="change">Смена состояния подключения</param>
        private void OnConnectionStateChanged(ConnectionContext context, StateChange change)
        {
            // Events from a context that is no longer active, or older than the recorded state,
            // are dropped before logging or notifying; this also covers the Disconnected caused by
            // closing an old connection.
            if (!UpdateConnectionState(context, change.NewState))
            {
                return;
            }

            log.Info(CMSG_CONNECTION_STATE + change.OldState.ToString() + CMSG_IS_NEW + change.NewState.ToString());
            try
            {
                // Subscriber exceptions are caught and logged, so a failing handler cannot keep
                // the reconnect check below from running.
                _connectionStateChange?.Invoke(this, new ConnectionStateChangedEventArgs(change.OldState, change.NewState));
            }
            catch (Exception err)
            {
                log.Error(CMSG_CONNECTION_STATE_CHANGED, err);
            }

            // Only a Disconnected state that was accepted from the active context, with
            // reconnecting still allowed, starts the background retry loop.
            if (change.NewState == ConnectionState.Disconnected && HasReconnectContext)
            {
                Reconnect(CMSG_DISCONNECT_RECONNECT_REASON);
            }
        }

        #endregion

        #region Локальные методы управления подключением

        /// <summary>
        /// Запускает фоновый цикл переподключения, если он еще не выполняется
        /// </summary>
        private void Reconnect(string reason)
        {
            // Same guard as EnsureConnected: no credentials, disposal, a Disconnect call, or a
            // connection that is up or in progress all skip the loop.
            if (_disposed || !HasReconnectContext) { return; }

            ConnectionState state = CurrentState;
            switch (state)
            {
                case ConnectionState.Connected:
                case ConnectionState.Connecting:
                case ConnectionState.Reconnecting: return;
            }

            // Only one detached loop may poll the hub state.
            if (Interlocked.CompareExchange(ref _reconnectLoopActive, 1, 0) != 0)
            {
                // Another loop already holds the flag; that loop will run the attempts, so this
                // request is dropped.
                return;
            }

            // Task.Run moves the loop off the calling thread, which may be a connection
            // StateChanged callback, because each attempt blocks on Start().Wait().
            Task.Run(() => ReconnectLoopAsync(reason));
        }

        /// <summary>
        /// Запускает цикл переподключения и ожидает его результат, если цикл еще не выполняется
        /// </summary>
        private async Task<bool> ReconnectAndWaitAsync(CancellationToken cancellationToken, string reason)
        {
            // Returns true only on a confirmed Connected state; a connection still being set up
            // returns false without waiting.
            if (_disposed || !HasReconnectContext)
            {
                return false;
            }

            ConnectionState state = CurrentState;
            if (state == ConnectionState.Connected)
            {
                return true;
            }

            if (state == ConnectionState.Connecting || state == ConnectionState.Reconnecting)
            {
                return false;
            }

            // When a detached loop is already running, this returns the current state instead of
            // waiting for that loop's result.
            if (Interlocked.CompareExchange(ref _reconnectLoopActive, 1, 0) != 0)
            {
                return IsConnected;
            }

            // This path holds the loop flag itself, and WaitUntilConnectedAsync releases it when
            // done.
            return await WaitUntilConnectedAsync(cancellationToken, reason);
        }

        /// <summary>
        /// Создает новый SignalR-корень, регистрирует обработчики и выполняет подключение
        /// </summary>
        private bool Connect(string machineId, string token, int generation)
        {
            IHubProxy proxy;
            bool connected;

            // Blank credentials or a disposed service end the attempt with false and without
            // closing the current transport.
            if (_disposed || string.IsNullOrWhiteSpace(machineId) || string.IsNullOrWhiteSpace(token))
            {
                return false;
            }

            // The first check avoids closing a working connection for an attempt that is already
            // out of date.
            if (!IsDesiredConnection(machineId, token, generation))
            {
                return false;
            }

            // Only one transport is kept at a time, so the old one is stopped, for up to
            // DisconnectTimeout, before the new one is made.
            CloseTransport();

            // Rechecked because closing can block and a Connect or Disconnect call may have
            // changed the generation meanwhile.
            if (!IsDesiredConnection(machineId, token, generation))
            {
                return false;
            }

            ConnectionContext newContext = null;
            try
            {
                HubConnection connection = new HubConnection(_baseUrl + BaseHubEndpoint);
                // Each new HubConnection carries the token under the HeaderSecretKey header name
                // and the machine id under MachineHeaderName.
                connection.Headers.Add(HeaderSecretKey, CMSG_TOKEN_PREFIX + token);
                connection.Headers.Add(MachineHeaderName, machineId);

                proxy = connection.CreateHubProxy("LandeRenHub");
                proxy.Subscribe("Message");
                // Incoming "Message" calls are passed to OnMessage as a JObject.
                proxy.On<JObject>("Message", OnMessage);

                newContext = new ConnectionContext
                {
                    Connection = connection,
                    Proxy = proxy,
                    Version = generation
                };

                // The lambda captures newContext, so each event names the context it came from and
                // UpdateConnectionState can reject events from a replaced connection.
                newContext.StateChangedHandler = change => OnConnectionStateChanged(newContext, change);
                connection.StateChanged += newContext.StateChangedHandler;

                // Published before Start so the Connecting and Connected events raised during
                // Start pass the active-context check; publishing fails if a newer generation
                // already exists.
                if (!TryPublishConnectingContext(newContext, machineId, token, generation))
                {
                    // Not published, so only this method knows the connection: it is unsubscribed
                    // and disposed here.
                    CloseContextOnce(newContext);
                    return false;
                }

                // Blocks until Start finishes; a failed start surfaces from Wait as an exception
                // handled by the catch below.
                connection.Start().Wait();
                // Records the state after Start directly, so the cached state is correct even if
                // no StateChanged event was accepted.
                UpdateConnectionState(newContext, connection.State);

                // Recheck that no newer credentials won while we were blocked in Wait().
                if (!IsDesiredConnection(machineId, token, generation))
                {
                    // A newer Connect or Disconnect happened while blocked; this connection is
                    // removed only if it is still the active one and is then stopped, so it never
                    // stays open under outdated credentials.
                    ClearContext(newContext);
                    CloseContextOnce(newContext);
                    return false;
                }

                // The result is true only for Connected; other end states return false without an
                // exception.
                connected = connection.State == ConnectionState.Connected;
            }
            catch
            {
                // A failure before the context was created leaves nothing to clean up; otherwise
                // the context is removed and closed before the exception goes to the caller.
                if (newContext != null)
                {
                    ClearContext(newContext);
                    CloseContextOnce(newContext);
                }

                throw;
            }

            return connected;
        }

        /// <summary>
        /// Запрещает продолжение попыток подключения, при необходимости очищает машинный идентификатор
        /// и токен авторизации, закрывает текущее подключение
        /// </summary>
        /// <param name="clearCredentials">Очистка машинного идентификатора и токена авторизации</param>
        /// <param name="logMessage">Сообщение о выполнении Disconnect (может быть '(null)')</param>
        private void Disconnect(bool clearCredentials, string logMessage)
        {
            int generation;
            lock (_syncRoot)
            {
                // Clearing the desire and incrementing the generation together makes any running
                // Connect fail its next IsDesiredConnection check and stops the retry loop at its
                // next credential check.
                _desiredConnected = false;
                generation = ++_connectionGeneration;

                if (clearCredentials)
                {
                    _machineId = null;
                    _authToken = null;
                }

                // The state is set here because CloseContextOnce unsubscribes before stopping, so
                // no Disconnected event reaches the service; the new generation also blocks late
                // events from the old context.
                _lastKnownState = ConnectionState.Disconnected;
                _lastKnownStateSinceUtc = DateTime.UtcNow;
                _lastKnownStateGeneration = generation;
            }

            // Closed outside the lock because Stop may wait up to DisconnectTimeout.
            CloseTransport();


            // Dispose passes null to stay silent; other callers pass a message that is logged at
            // Info level.
            if (!string.IsNullOrWhiteSpace(logMessage))
            {
                log.Info(logMessage);
            }
        }

        /// <summary>
        /// Сбрасывает текущее подключение в состояние Disconnected, сохраняя разрешение на переподключение
        /// при наличии учетных данных, и закрывает транспорт
        /// </summary>
        /// <param name="logMessage">Предупреждение о причине сброса (может быть '(null)')</param>
        private void UpdateSignalRServiceHostingState(string logMessage = null)
        {
            int generation;
            lock (_syncRoot)
            {
                // After Dispose the reset does nothing, so the health check cannot reopen a
                // disposed service.
                if (_disposed)
                {
                    return;
                }

                generation = ++_connectionGeneration;
                // Unlike Disconnect, this keeps reconnecting allowed whenever both credentials are
                // stored, so the ReconnectAndWaitAsync call that follows passes its
                // HasReconnectContext guard.
                _desiredConnected = !string.IsNullOrWhiteSpace(_machineId) && !string.IsNullOrWhiteSpace(_authToken);
                _lastKnownState = ConnectionState.Disconnected;
                _lastKnownStateSinceUtc = DateTime.UtcNow;
                // Marking Disconnected under a new generation makes ReconnectAndWaitAsync start a
                // loop instead of returning early, and rejects any later event from the connection
                // being closed.
                _lastKnownStateGeneration = generation;
            }

            // Stopping the old connection makes the retry loop build a new one with the new
            // generation, read through TryGetReconnectCredentials.
            CloseTransport();

            if (!string.IsNullOrWhiteSpace(logMessage))
            {
                log.Warn(logMessage);
            }
        }

        /// <summary>
        /// Обнуляет ссылки на активный SignalR-транспорт и закрывает его
        /// </summary>
        private void CloseTransport()
        {
            ConnectionContext oldContext;
            lock (_syncRoot)
            {
                // The references are taken and cleared under the lock, so each context is handed
                // to CloseContextOnce by only one caller.
                oldContext = _activeContext;
                _activeContext = null;
                _transport = null;
                _proxy = null;
            }

            // Closing runs outside the lock; by now the context is no longer active, so its own
            // state events are rejected.
            CloseContextOnce(oldContext);
        }

        /// <summary>
        /// Удаляет ссылки на контекст, если он все еще является активным
        /// </summary>
        private void ClearContext(ConnectionContext context)
        {
            lock (_syncRoot)
            {
                // Only removes the context if it is still the active one, so a failed or outdated
                // attempt cannot drop a newer connection published by another call.
                if (!ReferenceEquals(_activeContext, context))
                {
                    return;
                }

                _activeContext = null;
                _transport = null;
                _proxy = null;
            }
        }

        /// <summary>
        /// Отписывается от событий подключения контекста, останавливает и освобождает его
        /// </summary>
        private void CloseContextOnce(ConnectionContext context)
        {
            // Null is allowed, so CloseTransport can pass an empty active slot without checking
            // first.
            if (context == null || context.Connection == null)
            {
                return;
            }

            try
            {
                if (context.StateChangedHandler != null)
                {
                    // Unsubscribing before Stop keeps the Disconnected caused by this close from
                    // reaching OnConnectionStateChanged and starting a reconnect.
                    context.Connection.StateChanged -= context.StateChangedHandler;
                }

                if (context.Connection.State != ConnectionState.Disconnected)
                {
                    // Stop is skipped for a connection that is already Disconnected; otherwise it
                    // is given DisconnectTimeout to finish.
                    context.Connection.Stop(DisconnectTimeout);
                }
            }
            catch (Exception err)
            {
                log.Warn(CMSG_STOP_TRANSPORT_COMMS_FAILURE, err);
            }
            finally
            {
                try
                {
                    // Dispose runs in finally, so the connection is disposed even when
                    // unsubscribing or stopping threw; its own failure is only logged.
                    context.Connection.Dispose();
                }
                catch (Exception err)
                {
                    log.Warn(CMSG_STOP_TRANSPORT_COMMS_FAILURE, err);
                }
            }
        }

        /// <summary>
        /// Проверяет регистрацию конечной точки на хабе для текущего подключения
        /// </summary>
        private async Task<bool> ConnectAndValidateAsync(CancellationToken cancellationToken)
        {
            ConnectionContext context;

            lock (_syncRoot)
            {
                // Taken under the lock together with the state check, so the proxy used belongs to
                // the connection that was reported Connected.
                context = _activeContext;
                if (context == null || context.Proxy == null || _lastKnownState != ConnectionState.Connected)
                {
                    return false;
                }
            }

            try
            {
                Task<bool> registrationTask = context.Proxy.Invoke<bool>(EndpointRegistrationMethod);
                // The registration call races a EndpointRegistrationTimeout delay; whichever
                // finishes first decides the result.
                Task timeoutTask = Task.Delay(EndpointRegistrationTimeout, cancellationToken);
                Task completedTask = await Task.WhenAny(registrationTask, timeoutTask);

                // Cancelling the token ends the delay task first, so cancellation also leads here
                // and is reported through the TimeoutException path.
                if (!ReferenceEquals(completedTask, registrationTask))
                {
                    throw new TimeoutException(CMSG_ENDPOINT_REGISTRATION_TIMEOUT);
                }

                // The hub's own bool answer is the result; a false answer also counts as
                // unhealthy.
                return await registrationTask;
            }
            catch (OperationCanceledException)
            {
                return false;
            }
            catch (Exception err)
            {
                // Timeouts and hub call failures are logged and reported as false, leading the
                // caller to reset and reconnect.
                log.Warn(CMSG_ENDPOINT_REGISTRATION_FAILED, err);
                return false;
            }
        }

        #endregion

        #region Асинхронные цикличного подключения

        /// <summary>
        /// Выполняет до MaxReconnectAttempts попыток подключения с паузой между ними
        /// </summary>
        private async Task<bool> WaitUntilConnectedAsync(CancellationToken cancellationToken, string reason)
        {
            try
            {
                // The reason is logged once per loop, not once per attempt.
                if (!string.IsNullOrWhiteSpace(reason))
                {
                    log.Info(reason);
                }

                // Up to MaxReconnectAttempts tries; Dispose ends the loop before the next attempt.
                for (int attempt = 0; attempt < MaxReconnectAttempts && !_disposed; attempt++)
                {
                    // Credentials and generation are re-read every attempt, so a Disconnect stops
                    // the loop and a new Connect is picked up by the next attempt.
                    if (!TryGetReconnectCredentials(out string machineId, out string token, out int generation))
                    {
                        return false;
                    }

                    ConnectionState state = CurrentState;
                    // Another path may have connected during the pause; the loop then stops with
                    // success without making a new connection.
                    if (state == ConnectionState.Connected)
                    {
                        return true;
                    }

                    // A connection being set up elsewhere is left alone; the loop ends with false
                    // and releases its flag.
                    if (state == ConnectionState.Connecting || state == ConnectionState.Reconnecting)
                    {
                        return false;
                    }

                    try
                    {
                        if (Connect(machineId, token, generation))
                        {
                            return true;
                        }
                    }
                    catch (Exception err)
                    {
                        // A failed attempt is logged with its number counted from 1 and the loop
                        // goes on to the pause.
                        log.Error(CMSG_RECONNECT_ATTEMPT_FAILED + (attempt + 1) + CMSG_RECONNECT_ATTEMPT_FAILED_SUFFIX, err);
                    }

                    // Pause only between attempts: with 10 attempts and 5 s between them there are
                    // 9 pauses, so about 45 s of waiting plus connect time.
                    if (attempt < MaxReconnectAttempts - 1)
                    {
                        try
                        {
                            await Task.Delay(ReconnectAttemptDelay, cancellationToken);
                        }
                        catch (OperationCanceledException)
                        {
                            // Cancelling the caller's token during a pause ends the loop with
                            // false; the detached loop passes CancellationToken.None, so only this
                            // path can be cancelled.
                            return false;
                        }
                    }
                }

                // The exhaustion warning is skipped when disposal or a Disconnect call ended the
                // loop.
                if (!_disposed && HasReconnectContext)
                {
                    log.Warn(CMSG_RECONNECT_EXHAUSTED);
                }

                return IsConnected;
            }
            finally
            {
                // Always releases the loop flag, including on return, cancellation or exception,
                // so later reconnects are not blocked forever.
                Interlocked.Exchange(ref _reconnectLoopActive, 0);
            }
        }

        #endregion

        #region Локальные методы приватного класса

        /// <summary>
        /// Возвращает сохраненные учетные данные и номер активной эпохи подключения
        /// </summary>
        private bool TryGetReconnectCredentials(
            out string machineId,
            out string token,
            out int generation)
        {
            // The three values and the permission test come from one locked read, so the
            // generation matches the credentials returned.
            lock (_syncRoot)
            {
                machineId = _machineId;
                token = _authToken;
                generation = _connectionGeneration;
                // The out values are filled even when the result is false; callers use them only
                // on true.
                return !_disposed && _desiredConnected
                    && !string.IsNullOrWhiteSpace(machineId)
                    && !string.IsNullOrWhiteSpace(token);
            }
        }

        /// <summary>
        /// Применяет новое состояние, если контекст все еще активен и не устарел
        /// </summary>
        private bool UpdateConnectionState(ConnectionContext context, ConnectionState state)
        {
            lock (_syncRoot)
            {
                // Three conditions reject an update: the context is no longer active, it is null,
                // or a newer generation already set the state, as Disconnect does.
                if (!ReferenceEquals(_activeContext, context) || context == null || _lastKnownStateGeneration > context.Version)
                {
                    return false;
                }

                _lastKnownState = state;
                _lastKnownStateSinceUtc = DateTime.UtcNow;
                // Records which generation set the state, so a later update from an older context
                // is refused.
                _lastKnownStateGeneration = context.Version;
            }

            return true;
        }

        /// <summary>
        /// Возвращает снимок последнего известного состояния подключения
        /// </summary>
        private ConnectionSnapshot GetLastKnownSnapshot()
        {
            ConnectionSnapshot snapshot;
            lock (_syncRoot)
            {
                // Age is computed inside the lock from the same since value, so state, start time
                // and age all describe one moment.
                snapshot = new ConnectionSnapshot
                {
                    State = _lastKnownState,
                    SinceUtc = _lastKnownStateSinceUtc,
                    AgeUtc = DateTime.UtcNow - _lastKnownStateSinceUtc
                };
            }

            return snapshot;
        }

        /// <summary>
        /// Определяет, что переданные учетные данные и эпоха являются последними
        /// </summary>
        private bool IsDesiredConnection(string machineId, string token, int generation)
        {
            lock (_syncRoot)
            {
                // True only when not disposed, reconnecting is allowed, the generation is
                // unchanged and both credentials match exactly with ordinal comparison.
                return !_disposed && _desiredConnected && _connectionGeneration == generation
                    && string.Equals(_machineId, machineId, StringComparison.Ordinal)
                    && string.Equals(_authToken, token, StringComparison.Ordinal);
            }
        }

        /// <summary>
        /// Сохраняет контекст как активный, пока учетные данные остаются актуальными
        /// </summary>
        private bool TryPublishConnectingContext(ConnectionContext context, string machineId, string token, int generation)
        {
            lock (_syncRoot)
            {
                // Repeats the IsDesiredConnection test inside the same lock that publishes, so no
                // Disconnect or Connect can slip in between test and publish.
                if (_disposed || !_desiredConnected || _connectionGeneration != generation
                    || !string.Equals(_machineId, machineId, StringComparison.Ordinal)
                    || !string.Equals(_authToken, token, StringComparison.Ordinal))
                {
                    return false;
                }

                _activeContext = context;
                _transport = context.Connection;
                _proxy = context.Proxy;
                // Takes the new connection's current state as the cached state under this
                // generation, replacing whatever the previous connection reported.
                _lastKnownState = context.Connection.State;
                _lastKnownStateSinceUtc = DateTime.UtcNow;
                _lastKnownStateGeneration = context.Version;
                return true;
            }
        }

        /// <summary>
        /// Разбирает входящее сообщение хаба и вызывает соответствующие события
        /// </summary>
        private void OnMessage(JObject json)
        {
            try
            {
                // The message type is read as a string and the data part is kept as JSON text,
                // which the typed cases deserialize again.
                SignalMessage message = new SignalMessage
                {
                    MessageType = json[CMSG_MESSAGE_TYPE].Value<string>(),
                    Data = json[CMSG_MESSAGE_DATA].ToString()
                };

                // MessageReceived is raised for every message before the typed dispatch, and its
                // subscriber errors are caught there, so typed events still follow.
                OnMessageReceived(message);

                // Unknown message types reach only MessageReceived; the two known types are also
                // deserialized and raised as their own events.
                switch (message.MessageType)
                {
                    case CMSG_DEVICE_SETTINGS_MESSAGE_TYPE:
                        {
                            DeviceSettings settings = JsonConvert.DeserializeObject<DeviceSettings>(message.Data);
                            OnDeviceSettingsReceived(settings);
                            break;
                        }
                    case CMSG_PROCESS_ALLOWED_MESSAGE_TYPE:
                        {
                            ProcessItem process = JsonConvert.DeserializeObject<ProcessItem>(message.Data);
                            OnProcessAllowedReceived(process);
                            break;
                        }
                }
            }
            catch (Exception err)
            {
                // Any exception while reading or deserializing is logged and the message dropped,
                // so a bad payload does not break the connection's message callback.
                log.Error(CMSG_MESSAGE_HANDLER_ERROR, err);
            }
        }

        /// <summary>
        /// Вызывает событие - MessageReceived
        /// </summary>
        /// <param name="message">Данные сообщения</param>
        private void OnMessageReceived(SignalMessage message)
        {
            try
            {
                // The subscriber list is read once; a handler exception is logged and does not
                // stop OnMessage.
                _messageReceived?.Invoke(this, new MessageReceivedEventArgs(message));
            }
            catch (Exception err)
            {
                log.Error(CMSG_PRESENT_MESSAGE_ERROR, err);
            }
        }

        /// <summary>
        /// Вызывает событие - DeviceSettingsChanged
        /// </summary>
        /// <param name="settings">Новые настройки устройства</param>
        private void OnDeviceSettingsReceived(DeviceSettings settings)
        {
            try
            {
                // A handler exception is logged and swallowed, so the hub callback always
                // completes.
                _deviceSettingsChanged?.Invoke(this, new DeviceSettingsEventArgs(settings));
            }
            catch (Exception err)
            {
                log.Error(CMSG_PRESENT_DEVICE_SETTINGS_ERROR, err);
            }
        }

        /// <summary>
        /// Вызывает событие - ProcessAllowed
        /// </summary>
        /// <param name="process">Разрешенный процесс</param>
        private void OnProcessAllowedReceived(ProcessItem process)
        {
            try
            {
                // Errors from ProcessAllowed subscribers are logged with the same message constant
                // as MessageReceived errors.
                _processAllowed?.Invoke(this, new ProcessAllowedEventArgs(process));
            }
            catch (Exception err)
            {
                log.Error(CMSG_PRESENT_MESSAGE_ERROR, err);
            }
        }

        #endregion

        #region Реализация деструктора IDisposable

        /// <summary>
        /// Запрещает дальнейшие подключения и закрывает текущее SignalR-подключение
        /// </summary>
        public void Dispose()
        {
            // A second Dispose call returns at once.
            if (_disposed)
            {
                return;
            }

            // Set before Disconnect so every retry loop, Connect and guard sees a disposed service
            // at once, even while the transport is still closing.
            _disposed = true;
            try
            {
                // Credentials are kept and nothing is logged; the call stops reconnecting, marks
                // Disconnected and closes the transport.
                Disconnect(clearCredentials: false, logMessage: null);
            }
            catch (Exception err)
            {
                log.Warn(CMSG_DISCONNECT_FAILED, err);
            }
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
