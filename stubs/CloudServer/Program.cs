// STAND-IN, not the product's code: the LandeRen cloud server, as the client library LandeRen.API
// (LandeRen.API/: LandeRenApi and SignalRService) calls it, on http://127.0.0.1:<port>:
//  - REST under /api/v3/ (account/login, account/loginfree, the account data, endpoints/, devices/{id}/...,
//    endpoints/{id}/analyze and /commands, log, updates/{id}/latest);
//  - the SignalR 2 hub "LandeRenHub" at <base>/signalr/signalr (the client's HubConnection(base + "/signalr")
//    appends another /signalr), method EnsureEndpointRegistered() and client event "Message" {type, data};
//  - /admin/... routes (and the same as console lines on stdin) for what the web console would do: add an
//    account, push settings, allow a process, queue a process command, set the update offered.
// It keeps everything in memory: accounts it is told of, tokens it issues, devices, settings, snapshots,
// allowed processes, analyze requests and process commands.
//
//   mono CloudServer.exe [port] [--account user:password[:pro|free|admin]]... [--accounts FILE]
//                        [--command-ttl SECONDS] [--update VERSION URL]
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR;
using Microsoft.Owin;
using Microsoft.Owin.Hosting;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Owin;

namespace CloudServer
{
    internal sealed class Account { public long Id; public string Name, Password; public AccountType Type; public DateTime Created; }

    internal enum AccountType { Free, Pro, Admin }

    internal sealed class Device
    {
        public int Id; public long AccountId; public string MachineId, MachineName, OS, UserAgent;
        public DateTime Created; public DateTime? Updated;
        public JObject Settings;
        public List<JObject> Snapshot = new List<JObject>(), Allowed = new List<JObject>();
        public List<Command> Commands = new List<Command>();
    }

    internal sealed class Command
    {
        public long Id; public int? AccountProcessId; public string ActionType, Hash, Name, Path, Publisher;
        public long? FileSize; public DateTime RequestedUtc, ExpiresUtc;
        public string State = "Pending"; // Pending, Working, Processed, Failed, Expired
        public JObject Result;
    }

    internal sealed class Reply
    {
        public int Status; public object Body;
        public Reply(int status, object body) { Status = status; Body = body; }
        public static Reply Error(int status, string message) => new Reply(status, new { Message = message, ExceptionMessage = (string)null });
    }

    public class LandeRenHub : Hub
    {
        public bool EnsureEndpointRegistered() => Cloud.IsRegistered(Context.Headers[Cloud.MachineHeader], Context.Headers[Cloud.TokenHeader]);

        public override Task OnConnected() { Join(); return base.OnConnected(); }

        public override Task OnReconnected() { Join(); return base.OnReconnected(); }

        public override Task OnDisconnected(bool stopCalled)
        {
            Cloud.Connections.TryRemove(Context.ConnectionId, out string machineId);
            Console.WriteLine("hub: " + machineId + " disconnected");
            return base.OnDisconnected(stopCalled);
        }

        private void Join()
        {
            string machineId = Context.Headers[Cloud.MachineHeader];
            Cloud.Connections[Context.ConnectionId] = machineId;
            Groups.Add(Context.ConnectionId, machineId);
            Console.WriteLine("hub: " + machineId + " connected (" + Context.ConnectionId + ")");
        }
    }

    internal static class Cloud
    {
        internal const string MachineHeader = "X-VS-MASHINEID", TokenHeader = "voodoohub", Bearer = "Bearer ";
        internal static readonly string[] ActionTypes = { "AllowProcess", "DeleteProcess", "AnalyzeWithSirius" };
        internal static readonly ConcurrentDictionary<string, string> Connections = new ConcurrentDictionary<string, string>();

        private static readonly object Gate = new object();
        private static readonly List<Account> Accounts = new List<Account>();
        private static readonly Dictionary<string, Account> Tokens = new Dictionary<string, Account>();
        private static readonly List<Device> Devices = new List<Device>();
        private static readonly Dictionary<long, List<JObject>> AccountProcesses = new Dictionary<long, List<JObject>>();
        private static long _nextId;
        private static JObject _update;
        private static TimeSpan _commandTtl = TimeSpan.FromDays(1);

        private static int Main(string[] args)
        {
            int port = 5080;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--account") AddAccount(args[++i]);
                else if (args[i] == "--accounts") File.ReadAllLines(args[++i]).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).ToList().ForEach(l => AddAccount(l.Trim()));
                else if (args[i] == "--command-ttl") _commandTtl = TimeSpan.FromSeconds(int.Parse(args[++i]));
                else if (args[i] == "--update") { _update = new JObject { ["NewVersion"] = args[i + 1], ["DownloadUrl"] = args[i + 2] }; i += 2; }
                else if (!int.TryParse(args[i], out port)) { Console.Error.WriteLine("unknown argument " + args[i]); return 2; }
            }

            string url = "http://127.0.0.1:" + port;
            using (WebApp.Start(url + "/", Configure))
            {
                Console.WriteLine("LandeRen cloud stand-in listening on " + url + " (REST " + url + "/api/v3/, hub " + url + "/signalr/signalr)");
                string line;
                while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                {
                    if (line.Trim().Length > 0) Console.WriteLine(ConsoleLine(line.Trim()));
                }

                if (line == null) Thread.Sleep(Timeout.Infinite); // no console: serve until killed
            }

            return 0;
        }

        private static void Configure(IAppBuilder app)
        {
            app.Use(async (ctx, next) =>
            {
                string path = ctx.Request.Path.Value;
                if (path.StartsWith("/signalr/signalr", StringComparison.OrdinalIgnoreCase))
                {
                    if (string.IsNullOrEmpty(ctx.Request.Headers[MachineHeader]) || Lookup(ctx.Request.Headers[TokenHeader]) == null)
                    {
                        await Send(ctx, Reply.Error(401, "Authorization has been denied for this request."));
                        return;
                    }

                    await next();
                    return;
                }

                string body = await new StreamReader(ctx.Request.Body, Encoding.UTF8).ReadToEndAsync();
                Reply reply;
                try
                {
                    JToken json = body.Trim().Length == 0 ? null : JToken.Parse(body);
                    lock (Gate)
                    {
                        if (path.StartsWith("/api/v3/", StringComparison.OrdinalIgnoreCase))
                            reply = Api(ctx, path.Substring(8).Split('/'), json);
                        else if (path.StartsWith("/admin/", StringComparison.OrdinalIgnoreCase))
                            reply = Admin(ctx.Request.Method, path.Substring(7).Split('/'), json);
                        else if (path == "/") // the console's start page: Utilities.CheckForConnectionToVoodooURL opens the base URL
                            reply = new Reply(200, new { Service = "LandeRen cloud stand-in" });
                        else
                            reply = Reply.Error(404, "No HTTP resource was found that matches the request URI.");
                    }
                }
                catch (JsonException e)
                {
                    reply = Reply.Error(400, "The request body is not valid JSON: " + e.Message);
                }

                Console.WriteLine(ctx.Request.Method + " " + ctx.Request.Uri.PathAndQuery + " -> " + reply.Status);
                await Send(ctx, reply);
            });
            app.MapSignalR("/signalr/signalr", new HubConfiguration());
        }

        private static Task Send(IOwinContext ctx, Reply reply)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(reply.Body == null ? "" : JsonConvert.SerializeObject(reply.Body));
            ctx.Response.StatusCode = reply.Status;
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.ContentLength = bytes.Length;
            return ctx.Response.WriteAsync(bytes);
        }

        // ---- REST of the client: /api/v3/... ----

        private static Reply Api(IOwinContext ctx, string[] seg, JToken body)
        {
            string method = ctx.Request.Method, route = string.Join("/", seg);
            if (method == "POST" && route == "account/login")
            {
                Account account = Accounts.FirstOrDefault(a => Same(a.Name, Str(body, "Username")));
                if (account == null || account.Password == null || account.Password != Str(body, "Password"))
                    return Reply.Error(400, "The user name or password is incorrect.");
                return new Reply(200, new { UserName = account.Name, Token = Issue(account) });
            }

            if (method == "POST" && route == "account/loginfree")
            {
                string name = Str(body, "Username");
                if (string.IsNullOrWhiteSpace(name)) return Reply.Error(400, "The user name is required.");
                Account account = Accounts.FirstOrDefault(a => Same(a.Name, name));
                if (account != null && account.Password != null) return Reply.Error(400, "This account signs in with its password.");
                account = account ?? AddAccount(name, null, AccountType.Free);
                return new Reply(200, new { UserName = account.Name, Token = Issue(account) });
            }

            string auth = ctx.Request.Headers["Authorization"];
            Account user = Lookup(auth);
            if (auth != null && user == null) return Reply.Error(401, "Authorization has been denied for this request.");

            if (method == "PUT" && route == "log")
            {
                Console.WriteLine("log: [" + Str(body, "Level") + "] " + Str(body, "SenderId") + " " + Str(body, "SenderVersion") + ": " + Str(body, "Message") + " " + Str(body, "Exception"));
                return new Reply(200, body);
            }

            if (method == "GET" && seg.Length == 3 && seg[0] == "updates" && seg[2] == "latest")
                return new Reply(200, _update); // null: an empty body, no update

            if (user == null) return Reply.Error(401, "Authorization has been denied for this request.");

            if (method == "GET" && route == "")
                return new Reply(200, new
                {
                    user.Id, user.Name, DateCreated = user.Created, DateUpdated = (DateTime?)null, DateExpires = (DateTime?)null,
                    Email = user.Name.Contains("@") ? user.Name : null, Type = user.Type.ToString(),
                    Quantity = Devices.Count(d => d.AccountId == user.Id), MaxQuantity = 0, TypeValue = (int)user.Type
                });

            if (method == "POST" && route == "endpoints/")
            {
                string machineId = Str(body, "MachineID");
                if (string.IsNullOrWhiteSpace(machineId)) return Reply.Error(400, "MachineID is required.");
                Device device = Devices.FirstOrDefault(d => d.MachineId == machineId);
                if (device == null) Devices.Add(device = new Device { Id = Devices.Count + 1, MachineId = machineId, Created = DateTime.UtcNow });
                else device.Updated = DateTime.UtcNow;
                device.AccountId = user.Id;
                device.MachineName = Str(body, "MachineName");
                device.OS = Str(body, "OS");
                device.UserAgent = ctx.Request.Headers["User-Agent"];
                return new Reply(200, DeviceInfo(device));
            }

            if (seg.Length < 3 || (seg[0] != "devices" && seg[0] != "endpoints"))
                return Reply.Error(404, "No HTTP resource was found that matches the request URI.");
            Device dev = Devices.FirstOrDefault(d => d.MachineId == seg[1] && d.AccountId == user.Id);
            if (dev == null) return Reply.Error(404, "The device " + seg[1] + " is not registered to this account.");
            string what = seg[0] + "/" + string.Join("/", seg.Skip(2));

            switch (method + " " + what)
            {
                case "GET devices/settings":
                    return new Reply(200, dev.Settings); // none stored yet: an empty body
                case "POST devices/settings":
                    if (!(body is JObject)) return Reply.Error(400, "Settings must be a JSON object.");
                    dev.Settings = (JObject)body;
                    return new Reply(200, dev.Settings);
                case "GET devices/allowed":
                    return new Reply(200, dev.Allowed.Concat(dev.Snapshot).GroupBy(ProcessKey).Select(g => g.First()).ToList());
                case "GET devices/snapshot":
                    return new Reply(200, dev.Snapshot);
                case "POST devices/snapshot":
                case "PUT devices/snapshot":
                    if (!(body is JArray)) return Reply.Error(400, "The snapshot must be a JSON array of processes.");
                    List<JObject> items = body.OfType<JObject>().ToList();
                    HashSet<string> before = new HashSet<string>(dev.Snapshot.Select(ProcessKey)), after = new HashSet<string>(items.Select(ProcessKey));
                    int added = after.Count(k => !before.Contains(k)), removed = method == "POST" ? before.Count(k => !after.Contains(k)) : 0;
                    if (method == "POST") dev.Snapshot = items.GroupBy(ProcessKey).Select(g => g.First()).ToList();
                    else dev.Snapshot.AddRange(items.Where(i => !before.Contains(ProcessKey(i))).GroupBy(ProcessKey).Select(g => g.First()));
                    return new Reply(200, new { Uploaded = items.Count, NewProcess = added, RemovedProcesses = removed });
                case "POST endpoints/analyze":
                    if (!(body is JObject)) return Reply.Error(400, "The process must be a JSON object.");
                    JObject process = AccountProcess(user.Id, Str(body, "ProcessHash"), Str(body, "ProcessPath"), (JObject)body);
                    if (process == null) return Reply.Error(400, "ProcessPath or ProcessHash is required.");
                    return new Reply(200, new { Id = ++_nextId, AccountId = user.Id, EndpointId = dev.Id, ProcessId = (int)process["Id"], IsResolved = false, Resolution = (string)null, DateTime = DateTime.UtcNow });
                case "GET endpoints/commands":
                    int take = int.TryParse(ctx.Request.Query["take"], out int t) ? Math.Max(1, Math.Min(50, t)) : 50;
                    Expire(dev);
                    return new Reply(200, dev.Commands.Where(c => c.State == "Pending" || c.State == "Working").Take(take).Select(CommandView).ToList());
            }

            if (method == "PUT" && seg.Length == 5 && seg[0] == "endpoints" && seg[2] == "commands" && (seg[4] == "started" || seg[4] == "ack"))
                return Mark(dev, long.TryParse(seg[3], out long id) ? id : 0, seg[4] == "ack", body as JObject ?? new JObject());

            return Reply.Error(404, "No HTTP resource was found that matches the request URI.");
        }

        // started: Pending -> Working; ack: Pending/Working -> Processed (Failed when the endpoint says it failed)
        private static Reply Mark(Device dev, long id, bool ack, JObject request)
        {
            Expire(dev);
            Command cmd = dev.Commands.FirstOrDefault(c => c.Id == id);
            if (cmd == null) return Ack(404, id, false, null, "The command was not found.");
            if (cmd.State == "Expired") return Ack(409, id, false, "Expired", "The command has expired.");
            if (cmd.State == "Processed" || cmd.State == "Failed")
                return ack ? Ack(409, id, false, "AlreadyProcessed", "The command was already acknowledged.", true)
                           : Ack(409, id, false, "AlreadyTerminal", "The command was already acknowledged.");
            if (!ack)
            {
                bool again = cmd.State == "Working";
                cmd.State = "Working";
                return Ack(200, id, true, "AlreadyWorking", again ? "The command was already started." : "The command is started.", again);
            }

            bool success = (bool?)request["Success"] == true;
            cmd.State = success ? "Processed" : "Failed";
            cmd.Result = request;
            if (success && cmd.ActionType == "AllowProcess" && !dev.Allowed.Any(p => ProcessKey(p) == Key(cmd.Hash, cmd.Path)))
                dev.Allowed.Add(ProcessOf(cmd));
            if (success && cmd.ActionType == "DeleteProcess")
            {
                dev.Allowed.RemoveAll(p => ProcessKey(p) == Key(cmd.Hash, cmd.Path));
                dev.Snapshot.RemoveAll(p => ProcessKey(p) == Key(cmd.Hash, cmd.Path));
            }

            Console.WriteLine("command " + id + " " + cmd.ActionType + " acknowledged: " + cmd.State + " " + request.ToString(Formatting.None));
            return Ack(200, id, true, "Processed", "The command is acknowledged.");
        }

        private static Reply Ack(int status, long id, bool success, string state, string message, bool idempotent = false)
            => new Reply(status, new { Success = success, CommandId = id, Status = state, Message = message, Idempotent = idempotent });

        private static void Expire(Device dev)
        {
            foreach (Command c in dev.Commands.Where(c => (c.State == "Pending" || c.State == "Working") && c.ExpiresUtc < DateTime.UtcNow))
                c.State = "Expired";
        }

        // ---- the web console's side: /admin/... (no token; 127.0.0.1 only) ----

        private static Reply Admin(string method, string[] seg, JToken body)
        {
            string route = string.Join("/", seg);
            if (method == "POST" && route == "accounts")
            {
                if (string.IsNullOrWhiteSpace(Str(body, "Username"))) return Reply.Error(400, "Username is required.");
                if (Accounts.Any(a => Same(a.Name, Str(body, "Username")))) return Reply.Error(409, "The account exists.");
                AccountType type = Enum.TryParse(Str(body, "Type") ?? "Pro", true, out AccountType parsed) ? parsed : AccountType.Pro;
                Account account = AddAccount(Str(body, "Username"), Str(body, "Password"), type);
                return new Reply(200, new { account.Id, account.Name, Type = account.Type.ToString() });
            }

            if (method == "PUT" && route == "update")
            {
                _update = body is JObject o && o["NewVersion"] != null ? o : null;
                return new Reply(200, _update);
            }

            if (method == "GET" && route == "devices")
                return new Reply(200, Devices.Select(d => new { d.Id, d.MachineId, d.MachineName, Account = Accounts.First(a => a.Id == d.AccountId).Name, Connections = Connections.Values.Count(m => m == d.MachineId) }).ToList());

            Device dev = seg.Length == 3 && seg[0] == "devices" ? Devices.FirstOrDefault(d => d.MachineId == seg[1]) : null;
            if (dev == null) return Reply.Error(404, seg.Length == 3 && seg[0] == "devices" ? "The device " + seg[1] + " is not registered." : "No such admin route.");

            switch (method + " " + seg[2])
            {
                case "POST settings": // merge into the stored settings and push them to the device
                    if (!(body is JObject)) return Reply.Error(400, "Settings must be a JSON object.");
                    dev.Settings = dev.Settings ?? new JObject();
                    dev.Settings.Merge(body);
                    return new Reply(200, new { Pushed = Push(dev.MachineId, "DeviceSettings", dev.Settings), Settings = dev.Settings });
                case "POST allowed": // whitelist a process on the device and push it
                    if (!(body is JObject) || ProcessKey((JObject)body) == "p:") return Reply.Error(400, "A process with ProcessPath or ProcessHash is required.");
                    dev.Allowed.RemoveAll(p => ProcessKey(p) == ProcessKey((JObject)body));
                    dev.Allowed.Add((JObject)body);
                    return new Reply(200, new { Pushed = Push(dev.MachineId, "ProcessAllowed", body), Process = body });
                case "POST commands": // queue a process command for the device to poll
                    string action = ActionTypes.FirstOrDefault(a => Same(a, Str(body, "ActionType")));
                    if (action == null) return Reply.Error(400, "ActionType is one of " + string.Join(", ", ActionTypes) + ".");
                    JObject process = AccountProcess(dev.AccountId, Str(body, "Hash"), Str(body, "Path"), null, (int?)body["AccountProcessId"]);
                    if (process == null) return Reply.Error(400, "Hash, Path or a known AccountProcessId is required.");
                    Command cmd = new Command
                    {
                        Id = ++_nextId, AccountProcessId = (int)process["Id"], ActionType = action, RequestedUtc = DateTime.UtcNow,
                        Hash = Str(body, "Hash") ?? Str(process, "ProcessHash"), Path = Str(body, "Path") ?? Str(process, "ProcessPath"),
                        Name = Str(body, "Name") ?? Str(process, "ProcessName") ?? System.IO.Path.GetFileName(Str(body, "Path") ?? Str(process, "ProcessPath") ?? ""),
                        Publisher = Str(body, "Publisher") ?? Str(process, "ProcessPublisher"), FileSize = (long?)body["FileSize"] ?? (long?)process["FileSize"],
                    };
                    cmd.ExpiresUtc = cmd.RequestedUtc + ((int?)body["TtlSeconds"] is int ttl ? TimeSpan.FromSeconds(ttl) : _commandTtl);
                    dev.Commands.Add(cmd);
                    return new Reply(200, CommandView(cmd));
                case "GET commands":
                    Expire(dev);
                    return new Reply(200, dev.Commands.Select(c => new { c.Id, c.ActionType, c.Path, c.Hash, c.State, c.Result }).ToList());
            }

            return Reply.Error(404, "No such admin route.");
        }

        // Console lines map onto the admin routes.
        private static string ConsoleLine(string line)
        {
            string[] w = line.Split(new[] { ' ' }, 3);
            string[] rest = w.Length > 2 ? w[2].Split(' ') : new string[0];
            Reply reply;
            lock (Gate)
            {
                switch (w[0])
                {
                    case "account" when w.Length > 2:
                        reply = Admin("POST", new[] { "accounts" }, new JObject { ["Username"] = w[1], ["Password"] = rest[0], ["Type"] = rest.Length > 1 ? rest[1] : "Pro" });
                        break;
                    case "devices":
                        reply = Admin("GET", new[] { "devices" }, null);
                        break;
                    case "settings" when w.Length > 2:
                        reply = Admin("POST", new[] { "devices", w[1], "settings" }, JToken.Parse(w[2]));
                        break;
                    case "allow" when w.Length > 2:
                        reply = Admin("POST", new[] { "devices", w[1], "allowed" }, new JObject { ["ProcessPath"] = rest[0], ["ProcessName"] = Path.GetFileName(rest[0]), ["ProcessHash"] = rest.Length > 1 ? rest[1] : null, ["TimeStamp"] = DateTime.UtcNow });
                        break;
                    case "cmd" when w.Length > 2 && rest.Length > 1:
                        reply = Admin("POST", new[] { "devices", w[1], "commands" }, new JObject { ["ActionType"] = rest[0], ["Path"] = rest[1], ["Hash"] = rest.Length > 2 ? rest[2] : null });
                        break;
                    case "commands" when w.Length > 1:
                        reply = Admin("GET", new[] { "devices", w[1], "commands" }, null);
                        break;
                    case "update" when w.Length > 1:
                        reply = Admin("PUT", new[] { "update" }, w[1] == "none" ? null : new JObject { ["NewVersion"] = w[1], ["DownloadUrl"] = w.Length > 2 ? w[2] : null });
                        break;
                    default:
                        return "commands: account NAME PASSWORD [pro|free|admin] | devices | settings MACHINEID {json} | allow MACHINEID PATH [HASH]\n"
                             + "          cmd MACHINEID AllowProcess|DeleteProcess|AnalyzeWithSirius PATH [HASH] | commands MACHINEID | update VERSION URL | update none | quit";
                }
            }

            return reply.Status + " " + JsonConvert.SerializeObject(reply.Body);
        }

        // ---- state helpers ----

        private static int Push(string machineId, string type, JToken data)
        {
            GlobalHost.ConnectionManager.GetHubContext<LandeRenHub>().Clients.Group(machineId).Message(new JObject { ["type"] = type, ["data"] = data });
            return Connections.Values.Count(m => m == machineId);
        }

        private static void AddAccount(string spec)
        {
            string[] p = spec.Split(':');
            AddAccount(p[0], p.Length > 1 ? p[1] : null, p.Length > 2 ? (AccountType)Enum.Parse(typeof(AccountType), p[2], true) : AccountType.Pro);
        }

        private static Account AddAccount(string name, string password, AccountType type)
        {
            Account account = new Account { Id = Accounts.Count + 1, Name = name, Password = password, Type = type, Created = DateTime.UtcNow };
            Accounts.Add(account);
            return account;
        }

        private static string Issue(Account account)
        {
            string token = Guid.NewGuid().ToString("N");
            Tokens[token] = account;
            return token;
        }

        private static Account Lookup(string bearer)
        {
            lock (Gate)
                return bearer != null && bearer.StartsWith(Bearer) && Tokens.TryGetValue(bearer.Substring(Bearer.Length), out Account a) ? a : null;
        }

        internal static bool IsRegistered(string machineId, string bearer)
        {
            Account account = Lookup(bearer);
            lock (Gate)
                return account != null && Devices.Any(d => d.MachineId == machineId && d.AccountId == account.Id);
        }

        // The account's process table (ids for ProcessRequest.ProcessId and EndpointProcessCommand.AccountProcessId).
        private static JObject AccountProcess(long accountId, string hash, string path, JObject item, int? id = null)
        {
            if (!AccountProcesses.TryGetValue(accountId, out List<JObject> list)) AccountProcesses[accountId] = list = new List<JObject>();
            JObject found = id != null ? list.FirstOrDefault(p => (int)p["Id"] == id) : list.FirstOrDefault(p => ProcessKey(p) == Key(hash, path));
            if (found != null || (id != null && hash == null && path == null) || Key(hash, path) == "p:") return found;
            found = item != null ? (JObject)item.DeepClone() : new JObject { ["ProcessHash"] = hash, ["ProcessPath"] = path };
            found["Id"] = list.Count + 1;
            list.Add(found);
            return found;
        }

        private static object DeviceInfo(Device d) => new
        {
            d.Id, DateCreated = d.Created, DateUpdated = d.Updated, DateConfirmed = (DateTime?)null, d.UserAgent,
            MachineID = d.MachineId, d.MachineName, VSVersion = d.OS
        };

        private static object CommandView(Command c) => new
        {
            c.Id, c.AccountProcessId, c.ActionType, c.Hash, c.FileSize, c.Name, c.Path, c.Publisher, c.RequestedUtc
        };

        private static JObject ProcessOf(Command c) => new JObject
        {
            ["TimeStamp"] = DateTime.UtcNow, ["ProcessName"] = c.Name, ["ProcessPath"] = c.Path, ["ProcessHash"] = c.Hash,
            ["ProcessPublisher"] = c.Publisher, ["FileSize"] = c.FileSize ?? 0
        };

        private static string ProcessKey(JObject p) => Key(Str(p, "ProcessHash"), Str(p, "ProcessPath"));

        private static string Key(string hash, string path) => string.IsNullOrEmpty(hash) ? "p:" + (path ?? "").ToLowerInvariant() : "h:" + hash.ToLowerInvariant();

        private static string Str(JToken o, string name) => (o as JObject)?.GetValue(name, StringComparison.OrdinalIgnoreCase)?.Type == JTokenType.Null ? null : (string)(o as JObject)?.GetValue(name, StringComparison.OrdinalIgnoreCase);

        private static bool Same(string a, string b) => a != null && b != null && string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
    }
}
