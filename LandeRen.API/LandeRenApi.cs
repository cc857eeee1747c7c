using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using LandeRen.API.Entities;
using LandeRen.API.Exceptions;
using LandeRen.API.Utils;
using LandeRen.API.SignalR;
using Microsoft.Win32;
using Newtonsoft.Json;

namespace LandeRen.API
{
    public partial class LandeRenApi
    {
        private const string UserAgentSuffix = ".NET Api v3 AnalyzeWithSirius/1";

        // Global API settings
        private const string ApiPath = "/api/v3/";
        private const string TokenFileName = "landeren-token.json";
        private const string TokenDirectory = @"C:\ProgramData\LandeRen\";

        // Exception messages
        private const string InvalidCommandResponseMessage = "Invalid command response.";
        private const string InvalidCommandAckResponseMessage = "Invalid command acknowledgment response.";

        // These are just to simplify the code and make it
        // more readable when typing in the actions
        private string _landeRenApiUrl;
        private string _token;
        private LandeRen.API.SignalR.SignalRService _instantConnection;

        public LandeRen.API.SignalR.SignalRService InstantConnection 
        {
            get { return _instantConnection; }
            private set { _instantConnection = value; }
        }

        public string UserAgent { get; set; }

        // Account access
        private string LoginUrl               => _landeRenApiUrl + x(); 
        private string LoginAsFreeUrl         => _landeRenApiUrl + ApiPath + "account/loginfree"; 
        private string AccountAccessUrl       => _landeRenApiUrl + v();

        // The endpoint where you can monitor your devices (for UI)
        public string ManagementConsoleUrl => _landeRenApiUrl + "/console?token=" + _token;
               
        // Endpoints      
        private string RegisterEndpointUrl    => _landeRenApiUrl + v() + aq();
        private string LogUrl                 => _landeRenApiUrl + v() + "log";
        private string BinaryUpdateUrl        => _landeRenApiUrl + v() + at() + GetMachineIdentifier() + w();

        private string AnalyzeProcessUrl      => _landeRenApiUrl + v() + aq() + GetMachineIdentifier() + ah();

        private string SettingsUrl            => _landeRenApiUrl + v() + o() + GetMachineIdentifier() + s();

        // Settings
        private string AllowedProcessesUrl    => _landeRenApiUrl + v() + o() + GetMachineIdentifier() + r();

        // Snapshot handling 
        private string SnapshotUrl            => _landeRenApiUrl + v() + o() + GetMachineIdentifier() + n();

        // Process command polling
        private string ProcessCommandsUrl     => _landeRenApiUrl + v() + aq() + GetMachineIdentifier() + af();

        private string ProcessCommandStartedUrl(long commandId)
        {
            return ProcessCommandsUrl + ag() + commandId + aa();
        }

        private string ProcessCommandAckUrl(long commandId)
        {
            return ProcessCommandsUrl + ag() + commandId + ab();
        }

        private string TokenStoragePath
        {
            get
            {
                if (!System.IO.Directory.Exists(ap()))
                {
                    System.IO.Directory.CreateDirectory(ap());
                }

                return System.IO.Path.Combine(ap(), TokenFileName);
            }
        }

        private string GetMachineIdentifier()
        {
            string machineIdentifier;

            if (!string.IsNullOrEmpty(MachineKey))
            {
                return MachineKey;
            }

            try
            {
                Guid stableGuid = Guid.Empty;
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ad()))
                {
                    if (key != null)
                    {
                        string raw = key.GetValue(ac()) as string;
                        if (!string.IsNullOrEmpty(raw)
                            && Guid.TryParse(raw, out Guid parsed))
                        {
                            stableGuid = parsed;
                        }
                    }
                }

                if (stableGuid != Guid.Empty)
                {
                    machineIdentifier = stableGuid.ToString();
                }
                else
                {
                    machineIdentifier = LandeRen.API.Utils.HWID.Value();
                }
            }
            catch 
            {
                machineIdentifier = LandeRen.API.Utils.HWID.Value();
            }

            return machineIdentifier;
        }

        public bool IsUserLoggedIn
        {
            get { return !string.IsNullOrEmpty(_token); } 
        }

        public string MachineKey { get; set; }

        public LandeRenApi(string baseUrl)
        {
            _landeRenApiUrl = baseUrl;
            InstantConnection = new LandeRen.API.SignalR.SignalRService(baseUrl);
            LoadLocalTokenIfAny();
        }

        /// <summary>
        /// Authenticate a user.
        /// </summary>
        /// <param name="username">The username to authenticate.</param>
        /// <param name="password">The password to use for the authentication process.</param>
        /// <returns>True if login was successful. Otherwise False.</returns>
        public bool Login(string username, string password,string LandeRenURL)
        {
            Logout();// important for allowing individual users to login if other users exist on the machine
           _landeRenApiUrl = LandeRenURL;
            TokenData data = PostResource<TokenData>(LoginUrl, new
            {
                Username = username,
                Password = password
            });

            if (data != null)
            {
                SaveToken(data.Token);
            }

            return data != null;
        }

        /// <summary>
        /// Login as free user.
        /// </summary>
        /// <param name="username">The username to authenticate.</param>
        /// <returns>True if login was successful. Otherwise False.</returns>
        public bool LoginAsFree(string username)
        {
            Logout();

            TokenData data = PostResource<TokenData>(LoginAsFreeUrl, new
            {                
                Username = username
            });

            if (data != null)
            {
                SaveToken(data.Token);
            }

            return data != null;
        }

        /// <summary>
        /// Deletes the access token, effectively logging out the user.
        /// </summary>
        public void Logout()
        {
            if (File.Exists(TokenStoragePath))
            {
                File.Delete(TokenStoragePath);
            }

            _token = null;
            InstantConnection.ClearCredentialsAndDisconnect();
        }

        /// <summary>
        /// Fetches basic information about the current account.
        /// </summary>
        /// <returns>An AccountData object containing the requested data.</returns>
        public AccountData GetAccountData()
        {
            if (!IsUserLoggedIn)
            {
                throw new LandeRenApiException("User hasn't properly logged in.");
            }

            return GetResource<AccountData>(AccountAccessUrl);
        }

        /// <summary>
        /// Registers a device, if it hasn't already been registered.
        /// </summary>
        /// <returns>The registered device.</returns>
        public DeviceInfo RegisterDevice(string vsVersion)
        {
            DeviceInfo device = PostResource<DeviceInfo>(RegisterEndpointUrl, new
            {
                MachineID = GetMachineIdentifier(),
                MachineName = System.Environment.MachineName,
                OS = vsVersion
            });

            if (device != null) {
                _instantConnection.Connect(device.MachineID, _token);
            }

            return device;

        }

        /// <summary>
        /// Uploads the snapshot to the server, replacing the existing snapshot if there's one.
        /// </summary>
        /// <param name="processItems">The list of process items that constitute the snapshot.</param>
        /// <returns>A SnapshotResponse object containing the request status.</returns>
        public SnapshotResponse UploadSnapshot(List<ProcessItem> processItems)
        {
            return PostResource<SnapshotResponse>(SnapshotUrl, processItems);
        }

        /// <summary>
        /// Uploads the items contained in the snapshot to the server, appending it to the existing snapshot (if there is one)
        /// </summary>
        /// <param name="processItems">The snapshot to upload to the server.</param>
        /// <returns>A SnapshotResponse object containing the request status.</returns>
        public SnapshotResponse AddToExistedSnapshot(List<ProcessItem> processItems)
        {
            return PutResource<SnapshotResponse>(SnapshotUrl, processItems);
        }

        /// <summary>
        /// Gets a list of the processes that were part of your last uploaded snapshot. 
        /// </summary>
        public List<ProcessItem> DownloadSnapshot()
        {
            return GetResource<List<ProcessItem>>(SnapshotUrl);
        }

        /// <summary>
        /// Fetches the list of process items that act as the process whitelist.
        /// </summary>
        /// <returns>The list of allowed items</returns>
        public List<ProcessItem> GetAllowedProcesses()
        {
            return GetResource<List<ProcessItem>>(AllowedProcessesUrl);
        }

        /// <summary>
        /// Explicitly fetches the settings.
        /// </summary>
        /// <returns>The settings for the current device.</returns>
        public DeviceSettings GetSettings()
        {
            return GetResource<DeviceSettings>(SettingsUrl);
        }

        /// <summary>
        /// Explicitly sets the settings.
        /// </summary>
        /// <param name="settings">The settings to store.</param>
        public void SetDeviceSettings(DeviceSettings settings)
        {
            PostResource<DeviceSettings>(SettingsUrl, settings);
        }

        /// <summary>
        /// Logs an event.
        /// </summary>
        /// <param name="data">The data to include in the log.</param>
        /// <returns>True if the operation was successful, False otherwise.</returns>
        public bool LogEvent(LogData data)
        {
            try
            {
                PutResource<LogData>(LogUrl, data);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Checks if an update is available.
        /// </summary>
        /// <returns>A model containing information about the update. Always null if no update is available.</returns>
        public UpdateInfo CheckForUpdates()
        {
            return GetResource<UpdateInfo>(BinaryUpdateUrl);
        }

        /// <summary>
        /// Sends a process data to the server and receives a result.
        /// </summary>
        /// <param name="process">The process to send to the server.</param>
        public ProcessRequest RequestProcess(ProcessItem process)
        {
            return PostResource<ProcessRequest>(AnalyzeProcessUrl, process);
        }

        /// <summary>
        /// Fetches pending process commands for this endpoint.
        /// </summary>
        /// <param name="take">Maximum commands to fetch (1..50)</param>
        /// <returns>Pending process commands.</returns>
        public List<EndpointProcessCommand> GetPendingProcessCommands(int take = 50)
        {
            int boundedTake = NormalizeTakeCount(take);
            string url = ProcessCommandsUrl + "?take=" + boundedTake;
            return GetStructuredResource<List<EndpointProcessCommand>>(url);
        }

        /// <summary>
        /// Marks a pending process command as started.
        /// </summary>
        /// <param name="commandId">The command ID.</param>
        /// <returns>The command ack response payload.</returns>
        public EndpointProcessCommandAckResponse MarkProcessCommandStarted(long commandId)
        {
            if (commandId <= 0)
                throw new ArgumentOutOfRangeException(nameof(commandId), "Command id must be positive.");

            return PostProcessCommandAck(
                ProcessCommandStartedUrl(commandId),
                commandId,
                new EndpointProcessCommandAckRequest());
        }

        /// <summary>
        /// Acknowledges command execution completion or failure.
        /// </summary>
        /// <param name="commandId">The command ID.</param>
        /// <param name="success">Execution success flag.</param>
        /// <param name="errorMessage">Optional error message.</param>
        /// <param name="errorCode">Optional structured error code.</param>
        /// <param name="resultScore">Optional analyze score normalized 0..100.</param>
        /// <returns>The command ack response payload.</returns>
        public EndpointProcessCommandAckResponse AckProcessCommand(
            long commandId,
            bool success,
            string errorMessage = null,
            string errorCode = null,
            int? resultScore = null)
        {
            if (commandId <= 0)
                throw new ArgumentOutOfRangeException(nameof(commandId), "Command id must be positive.");

            EndpointProcessCommandAckRequest request = new EndpointProcessCommandAckRequest
            {
                Success = success,
                ErrorMessage = errorMessage,
                ErrorCode = errorCode,
                ResultScore = resultScore
            };

            return PostProcessCommandAck(
                ProcessCommandAckUrl(commandId),
                commandId,
                request);
        }

        private void ClearSession()
        {
            if (File.Exists(TokenStoragePath))
            {
                File.Delete(TokenStoragePath);
            }

            _token = null;
            InstantConnection.ClearCredentialsAndDisconnect();
        }

        private void SaveToken(string token)
        {
            _token = token;
            File.WriteAllText(TokenStoragePath, token, Encoding.UTF8);
        }

        private void LoadLocalTokenIfAny()
        {
            if (File.Exists(TokenStoragePath))
            {
                _token = File.ReadAllText(TokenStoragePath, Encoding.UTF8);
            }
        }

        private int NormalizeTakeCount(int take)
        {
            if (take < 1)
                return 1;

            if (take > 50)
                return 50;

            return take;
        }

        /// <summary>
        /// Sends a POST request to a specified URL and deserializes the returned JSON into the specified model.
        /// </summary>
        /// <typeparam name="TResult">The model to deserialize to.</typeparam>
        /// <param name="url">The URL to which to send the request.</param>
        /// <param name="item">The object to serialize as the data sent.</param>
        /// <returns>An instance of the specified model if it is possible to deserialize the returned contents. Otherwise, null.</returns>
        private TResult PostResource<TResult>(string url, object item)
        {
            TResult result = default(TResult);

            using (HttpWebResponse response = HttpWebResponseExt.GetResponse(GetRequest(url, aj(), item), false))
            {
                CaptureAuthResponse(response);

                if (response.StatusCode == HttpStatusCode.NoContent)
                {
                    return default(TResult);
                }

                result = ReadResponse<TResult>(response);
            }

            return result;
        }

        private TResult PatchResource<TResult>(string url, object item)
        {
            TResult result = default(TResult);

            using (HttpWebResponse response = HttpWebResponseExt.GetResponse(GetRequest(url, ae(), item), false))
            {
                CaptureAuthResponse(response);

                result = ReadResponse<TResult>(response);
            }

            return result;
        }

        /// <summary>
        /// Sends a GET request to a specified URL and deserializes the returned JSON into the specified model.
        /// </summary>
        /// <typeparam name="TResult">The model to deserialize to.</typeparam>
        /// <param name="url">The URL to which to send the request.</param>
        /// <returns>An instance of the specified model if it is possible to deserialize the returned contents. Otherwise, null.</returns>
        private TResult GetResource<TResult>(string url)
        {
            TResult result = default(TResult);

            using (HttpWebResponse response = HttpWebResponseExt.GetResponse(GetRequest(url, a(), null), false))
            {
                CaptureAuthResponse(response);

                result = ReadResponse<TResult>(response);
            }

            return result;
        }

        /// <summary>
        /// Sends a PUT request to a specified URL and deserializes the returned JSON into the specified model.
        /// </summary>
        /// <typeparam name="TResult">The model to deserialize to.</typeparam>
        /// <param name="url">The URL to which to send the request.</param>
        /// <returns>An instance of the specified model if it is possible to deserialize the returned contents. Otherwise, null.</returns>
        private TResult PutResource<TResult>(string url, object item)
        {
            TResult result = default(TResult);

            using (HttpWebResponse response = HttpWebResponseExt.GetResponse(GetRequest(url, ak(), item), false))
            {
                CaptureAuthResponse(response);

                result = ReadResponse<TResult>(response);
            }

            return result;
        }

        /// <summary>
        /// Sends a request to a specified URL and deserializes the returned structured JSON into the specified model.
        /// </summary>
        /// <typeparam name="TResult">The model to deserialize to.</typeparam>
        /// <param name="url">The URL to which to send the request.</param>
        /// <returns>An instance of the specified model.</returns>
        private TResult GetStructuredResource<TResult>(string url)
        {
            TResult result = default(TResult);

            using (HttpWebResponse response = HttpWebResponseExt.GetResponse(GetRequest(url, a(), null), false))
            {
                ResponseBody responseBody = ReadRawResponse(response);

                if (responseBody.StatusCode == HttpStatusCode.OK)
                {
                    result = ReadStructuredResponse<TResult>(responseBody, InvalidCommandResponseMessage);
                }
                else
                {
                    ThrowErrorResponse(responseBody);
                }
            }

            return result;
        }

        private EndpointProcessCommandAckResponse PostProcessCommandAck(
            string url,
            long expectedCommandId,
            EndpointProcessCommandAckRequest request)
        {
            EndpointProcessCommandAckResponse result = null;

            using (HttpWebResponse response = HttpWebResponseExt.GetResponse(GetRequest(url, ak(), request), false))
            {
                ResponseBody responseBody = ReadRawResponse(response);

                bool isAllowedStatusCode = responseBody.StatusCode == HttpStatusCode.OK
                    || responseBody.StatusCode == HttpStatusCode.NotFound
                    || responseBody.StatusCode == HttpStatusCode.Conflict;

                if (isAllowedStatusCode)
                {
                    EndpointProcessCommandAckResponse responseModel =
                        ReadStructuredResponse<EndpointProcessCommandAckResponse>(responseBody, InvalidCommandAckResponseMessage);

                    if (IsUsableProcessCommandAckResponse(
                            responseBody.StatusCode,
                            expectedCommandId,
                            responseModel))
                    {
                        result = responseModel;
                    }
                    else
                    {
                        if (IsMeaningfulProcessCommandAckResponse(responseModel))
                        {
                            throw new LandeRenApiException(InvalidCommandAckResponseMessage);
                        }

                        ThrowErrorResponse(responseBody, InvalidCommandAckResponseMessage);
                    }
                }
                else
                {
                    ThrowErrorResponse(responseBody);
                }
            }

            return result;
        }
        
        private TResult ReadResponse<TResult>(HttpWebResponse response)
        {
            if (response.StatusCode == HttpStatusCode.OK)
            {
                return ReadSuccessfulResponse<TResult>(response);
            }
            else
            {
                ErrorResponse errorResponse = ReadSuccessfulResponse<ErrorResponse>(response);

                if (errorResponse == null)
                {
                    throw new LandeRenApiException(f() + response.StatusCode);
                }

                throw new LandeRenApiException(errorResponse.ExceptionMessage ?? errorResponse.Message);
            }
        }

        private ResponseBody ReadRawResponse(HttpWebResponse response)
        {
            CaptureAuthResponse(response);

            return new ResponseBody
            {
                StatusCode = response.StatusCode,
                ContentType = response.ContentType,
                Body = ReadResponseBody(response)
            };
        }

        private string ReadResponseBody(HttpWebResponse response)
        {
            string body;

            using (Stream responseStream = response.GetResponseStream())
            {
                if (responseStream == null)
                {
                    body = null;
                }
                else
                {
                    byte[] bytes = ReadResponseBytes(responseStream);

                    if (bytes == null || bytes.Length == 0)
                    {
                        body = null;
                    }
                    else
                    {
                        body = Encoding.UTF8.GetString(bytes);
                    }
                }
            }

            return body;
        }

        private TResult ReadStructuredResponse<TResult>(ResponseBody response, string validationFailureMessage)
        {
            if (!IsUsableStructuredResponse(response))
            {
                throw new LandeRenApiException(validationFailureMessage);
            }

            try
            {
                TResult result = JsonConvert.DeserializeObject<TResult>(response.Body);

                if (result == null)
                {
                    throw new LandeRenApiException(validationFailureMessage);
                }

                return result;
            }
            catch (JsonException jsonException)
            {
                throw new LandeRenApiException(validationFailureMessage, jsonException);
            }
        }

        private bool IsJsonContentType(string contentType)
        {
            if (string.IsNullOrWhiteSpace(contentType))
            {
                return false;
            }

            return contentType.IndexOf("application/json", StringComparison.OrdinalIgnoreCase) >= 0
                || contentType.IndexOf("application/problem+json", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private bool IsUsableProcessCommandAckResponse(
            HttpStatusCode statusCode,
            long expectedCommandId,
            EndpointProcessCommandAckResponse response)
        {
            if (response == null || response.CommandId != expectedCommandId)
            {
                return false;
            }

            switch (statusCode)
            {
                case HttpStatusCode.OK:
                    return response.Success && !string.IsNullOrWhiteSpace(response.Status);

                case HttpStatusCode.NotFound:
                    return !response.Success && response.Status == null;

                case HttpStatusCode.Conflict:
                    return !response.Success && !string.IsNullOrWhiteSpace(response.Status);

                default:
                    return false;
            }
        }

        private bool IsMeaningfulProcessCommandAckResponse(EndpointProcessCommandAckResponse response)
        {
            return response != null
                && (response.CommandId != 0
                    || response.Success
                    || response.Idempotent
                    || !string.IsNullOrWhiteSpace(response.Status));
        }

        private bool IsUsableStructuredResponse(ResponseBody response)
        {
            return response != null
                && !string.IsNullOrWhiteSpace(response.Body)
                && IsJsonContentType(response.ContentType);
        }

        private bool TryDeserializeStructuredResponse<TResult>(
            ResponseBody response,
            out TResult result,
            out JsonException jsonException)
        {
            result = default(TResult);
            jsonException = null;

            if (!IsUsableStructuredResponse(response))
            {
                return false;
            }

            try
            {
                result = JsonConvert.DeserializeObject<TResult>(response.Body);
                return true;
            }
            catch (JsonException ex)
            {
                jsonException = ex;
                return false;
            }
        }

        private void ThrowErrorResponse(
            ResponseBody response,
            string fallbackMessage = null)
        {
            ErrorResponse errorResponse;
            JsonException jsonException;

            if (TryDeserializeStructuredResponse(response, out errorResponse, out jsonException))
            {
                if (errorResponse != null)
                {
                    string message = errorResponse.ExceptionMessage ?? errorResponse.Message;

                    if (!string.IsNullOrWhiteSpace(message))
                    {
                        throw new LandeRenApiException(message);
                    }
                }
            }
            else if (jsonException != null
                     && !string.IsNullOrWhiteSpace(fallbackMessage))
            {
                throw new LandeRenApiException(fallbackMessage, jsonException);
            }

            if (!string.IsNullOrWhiteSpace(fallbackMessage))
            {
                throw new LandeRenApiException(fallbackMessage);
            }

            throw new LandeRenApiException(f() + response.StatusCode);
        }

        private TResult ReadSuccessfulResponse<TResult>(HttpWebResponse response)
        {
            if (!response.ContentType.Contains(q()) || response.ContentLength < 0)
            {
                return default(TResult);
            }
            else 
            using (Stream contentStream = response.GetResponseStream())
            {
                byte[] bytes = ReadResponseBytes(contentStream);

                return JsonConvert.DeserializeObject<TResult>(System.Text.Encoding.UTF8.GetString(bytes));
            }
        }

        /// <summary>
        /// Creates an HttpWebRequest object and optionally serializes a model to JSON and posts it to the specified endpoint.
        /// </summary>
        /// <param name="url">The URL to which to send the request.</param>
        /// <param name="object">The object to serialize.</param>
        /// <param name="verb">The verb of the request.</param>
        /// <returns>An instance of the HttpWebRequest object.</returns>
        private HttpWebRequest GetRequest(string url, string verb, object @object = null)
        {
            string json = null;
            HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
            request.Method = verb;
            request.Timeout = 3000;

            if (!string.IsNullOrEmpty(_token))
            {
                request.Headers.Add(c(), t() + _token);
            }

            request.UserAgent = UserAgent + UserAgentSuffix;

            if (@object != null)
            {
                request.ContentType = l();

                json = JsonConvert.SerializeObject(@object);

                using (Stream stream = request.GetRequestStream())
                {
                    byte[] data = Encoding.UTF8.GetBytes(json);
                    stream.Write(data, 0, data.Length);
                }
            }

            return request;
        }

        /// <summary>
        /// Reads from a stream on demand without knowing the size of the stream in advance.
        /// </summary>
        /// <param name="stream">The stream to read from.</param>
        /// <returns>A byte array containing the contents of the stream.</returns>
        private byte[] ReadResponseBytes(Stream stream)
        {
            byte[] buffer = new byte[1024];
            int readBytes = -1;
            List<byte> receivedBytes = new List<byte>();


            while ((readBytes = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                for (int index = 0; index < readBytes; index++)
                {
                    receivedBytes.Add(buffer[index]);
                }
            }

            return receivedBytes.ToArray();
        }

        private void CaptureAuthResponse(HttpWebResponse response)
        {
            if (response != null && response.StatusCode == HttpStatusCode.Unauthorized)
            {
                ClearSession();
            }
        }

        private sealed class ResponseBody
        {
            public HttpStatusCode StatusCode { get; set; }

            public string ContentType { get; set; }

            public string Body { get; set; }
        }
    }
}
