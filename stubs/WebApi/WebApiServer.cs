// Stand-in for the provider's web-API server (api.php), not the real service: a plain local
// replacement so that the API client (003), the client and the updater run here. It answers POSTed
// `json=` bodies with `reply`, `returnCode` and `body` computed from its own in-memory state: login
// against the users data file (stubs/users.json), call forwarding, follow-me, voicemail and extension
// data that a Set changes and a Get returns, address book built from the listed users, fax numbers,
// faxes and documents, mail-to-fax senders, number lists, call history (CDR), chat attachments that
// the CTI stand-in received (it keeps them in the "attachments" folder beside the users file, named
// by hash) and the updater's latest version. It also answers the public-IP lookup (YOURIP=127.0.0.1)
// and serves the installer file named by --installer. Calls and faxes enter through AddCall and
// AddFax (called by a host such as the CTI stand-in, or by tests); each file of a "faxes" folder beside
// the users file is also a fax received on the first fax number at start.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BridaTix.Stubs.WebApi
{
    public class WebApiServer
    {
        private readonly object _gate = new object();
        private readonly HttpListener _listener = new HttpListener();
        private readonly List<JObject> _users;
        private readonly string _folder;
        private readonly Dictionary<string, JObject> _sessions = new Dictionary<string, JObject>();
        private readonly Dictionary<string, JObject> _state = new Dictionary<string, JObject>();
        private readonly List<JObject> _faxes = new List<JObject>();
        private readonly List<JObject> _senders = new List<JObject>();
        private readonly List<JObject> _calls = new List<JObject>();
        private int _nextId = 1;

        public WebApiServer(int port, string usersFile)
        {
            Port = port;
            _users = JArray.Parse(File.ReadAllText(usersFile)).Cast<JObject>().ToList();
            _folder = Path.GetDirectoryName(Path.GetFullPath(usersFile));
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            string faxes = Path.Combine(_folder, "faxes");
            if (Directory.Exists(faxes) && _users.Count > 0)
                foreach (string file in Directory.GetFiles(faxes).OrderBy(f => f))
                    AddFax((string)_users[0]["extension"], "", Path.GetFileName(file), File.ReadAllBytes(file));
        }

        public int Port { get; private set; }

        /// <summary>Version that IMGetLatestVersion announces.</summary>
        public string LatestVersion { get; set; } = "1.0.0.0";

        /// <summary>File served at /download/&lt;its name&gt;, the link IMGetLatestVersion gives.</summary>
        public string InstallerPath { get; set; }

        public void Start()
        {
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener.Close();
        }

        public void AddCall(string callerId, string calledId, DateTime date, int seconds, bool busy = false, bool forwarded = false)
        {
            lock (_gate)
                _calls.Add(new JObject { ["callerId"] = callerId, ["calledId"] = calledId, ["callDate"] = date.ToString("dd/MM/yy HH:mm:ss", CultureInfo.InvariantCulture),
                    ["callDuration"] = seconds.ToString(), ["callForwarded"] = forwarded ? "1" : "0", ["busy"] = busy ? "1" : "0", ["idCdr"] = (_nextId++).ToString() });
        }

        public void AddFax(string number, string callerId, string fileName, byte[] data)
        {
            lock (_gate)
                _faxes.Add(new JObject { ["faxId"] = (_nextId++).ToString(), ["faxDate"] = DateTime.Now.ToString("yyyyMMddHHmmss"), ["callerId"] = callerId,
                    ["number"] = number, ["faxFileName"] = fileName, ["faxFileData"] = data });
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = _listener.GetContext(); }
                catch (Exception) { return; }
                try { Handle(ctx); }
                catch (Exception ex) { Console.WriteLine(ex.Message); }
                try { ctx.Response.Close(); } catch (Exception) { }
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath;
            if (path.EndsWith("myipaddress.php"))
            {
                Write(ctx, Encoding.ASCII.GetBytes("YOURIP=127.0.0.1"));
                return;
            }
            if (path.StartsWith("/download/") && InstallerPath != null && path.Substring(10) == Path.GetFileName(InstallerPath))
            {
                Write(ctx, File.ReadAllBytes(InstallerPath));
                return;
            }
            // The body is form-encoded (json=...), decoded as a PHP server would; System.Web is left out
            // because under Mono it replaces the process's configuration (appSettings) when first used.
            string json = new StreamReader(ctx.Request.InputStream).ReadToEnd().Split('&').Where(p => p.StartsWith("json="))
                .Select(p => WebUtility.UrlDecode(p.Substring(5))).FirstOrDefault();
            if (json == null)
            {
                ctx.Response.StatusCode = 400;
                return;
            }
            JObject answer;
            lock (_gate)
                answer = Answer(JObject.Parse(json));
            Write(ctx, Encoding.UTF8.GetBytes(answer.ToString(Formatting.None)));
        }

        private static void Write(HttpListenerContext ctx, byte[] data)
        {
            ctx.Response.ContentLength64 = data.Length;
            if (ctx.Request.HttpMethod != "HEAD")
                ctx.Response.OutputStream.Write(data, 0, data.Length);
        }

        private static JObject Reply(string action, int code, JToken body = null)
        {
            return new JObject { ["reply"] = action, ["returnCode"] = code, ["returnDesc"] = code == 200 ? "OK" : "Error", ["body"] = body ?? new JObject() };
        }

        private JObject Answer(JObject request)
        {
            string action = (string)request["action"];
            JObject b = request["body"] as JObject ?? new JObject();
            if (action == "AuthRequest")
                return Login(b);
            if (action == "IMGetLatestVersion")
                return Reply(action, 200, new JObject { ["Version"] = LatestVersion, ["DownloadLink"] = InstallerPath == null ? "" : "http://127.0.0.1:" + Port + "/download/" + Path.GetFileName(InstallerPath) });
            if (!_sessions.ContainsKey((string)request["sessionId"] ?? ""))
                return Reply("Null", 401);
            string ext = (string)b["extNum"] ?? (string)b["idExt"];
            switch (action)
            {
                case "NumbersGetList":
                case "NumbersGetListForCf":
                    return Reply(action, 200, NumberList());
                case "NumberGetCf":
                    return Reply(action, 200, State("numberCf:" + b["number"], new JObject { ["number"] = b["number"] }));
                case "NumberSetCf":
                    return Reply(action, 200, SetCf(State("numberCf:" + b["number"], new JObject { ["number"] = b["number"] }), b, "cf"));
                case "PbxExtGetList":
                    return Reply(action, 200, new JObject { ["idPbx"] = b["idPbx"], ["extensions"] = new JArray(_users.Select(u => new JObject { ["idExt"] = u["extension"], ["extNum"] = u["extension"] })) });
                case "PbxExtGetCf":
                case "PbxExtGetCfFollowMe":
                case "PbxExtGetCfUnconditional":
                case "PbxExtGetCfBusy":
                case "PbxExtGetCfNoAnswer":
                case "PbxExtGetCfBackup":
                    return Reply(action, 200, State("extCf:" + ext, new JObject { ["idPbx"] = b["idPbx"], ["extNum"] = ext }));
                case "PbxExtSetCf":
                case "PbxExtSetCfFollowMe":
                case "PbxExtSetCfUnconditional":
                case "PbxExtSetCfBusy":
                case "PbxExtSetCfNoAnswer":
                case "PbxExtSetCfBackup":
                    return Reply(action, 200, SetCf(State("extCf:" + ext, new JObject { ["idPbx"] = b["idPbx"], ["extNum"] = ext }), b, "cf" + action.Substring("PbxExtSetCf".Length)));
                case "PbxExtensionsGetData":
                    return Reply(action, 200, new JArray(_users.Select(u => ExtData((string)u["extension"], b["idPbx"]))));
                case "PbxExtGetData":
                    return Reply(action, 200, ExtData(ext, b["idPbx"]));
                case "PbxExtSetData":
                    return Reply(action, Merge(ExtData(ext, b["idPbx"]), b));
                case "PbxExtVoicemailGetData":
                    return Reply(action, 200, Voicemail(ext, b["idPbx"]));
                case "PbxExtVoicemailSetData":
                    return Reply(action, Merge(Voicemail(ext, b["idPbx"]), b));
                case "FaxToMailGetFormats":
                    return Reply(action, 200, new JObject { ["faxFormats"] = new JArray(Formats.Select(f => new JObject { ["formatId"] = f.Key, ["formatLabel"] = f.Value })) });
                case "FaxToMailGetNumbers":
                case "FaxToMailGetNumbersList":
                    return Reply(action, 200, FaxNumberList());
                case "FaxToMailGetNumberData":
                    return Reply(action, 200, FaxNumber((string)b["number"]));
                case "FaxToMailSetNumberData":
                    JObject number = FaxNumber((string)b["number"]);
                    Merge(number, b);
                    number["formatLabel"] = Formats.ContainsKey((string)number["formatId"] ?? "") ? Formats[(string)number["formatId"]] : null;
                    return Reply(action, 200, number);
                case "FaxToMailGetFaxesList":
                    return FaxesList(action, b);
                case "FaxToMailGetFaxDocument":
                    JObject fax = _faxes.FirstOrDefault(f => (string)f["faxId"] == (string)b["faxId"]);
                    return fax == null ? Reply(action, 404) : Reply(action, 200, new JObject { ["faxFileName"] = fax["faxFileName"], ["faxFileData"] = fax["faxFileData"] });
                case "FaxToMailDeleteFaxDocument":
                    return Reply(action, _faxes.RemoveAll(f => (string)f["faxId"] == (string)b["faxId"]) > 0 ? 200 : 404);
                case "MailToFaxGetSendersList":
                    return Reply(action, 200, new JObject { ["sendersList"] = new JArray(_senders) });
                case "MailToFaxInsertSender":
                    JObject sender = new JObject { ["mailToFaxId"] = (_nextId++).ToString(), ["number"] = b["number"], ["email"] = b["email"] };
                    _senders.Add(sender);
                    return Reply(action, 200, sender);
                case "MailToFaxSetSenderData":
                    JObject known = _senders.FirstOrDefault(s => (string)s["mailToFaxId"] == (string)b["mailToFaxId"]);
                    return known == null ? Reply(action, 404) : Reply(action, Merge(known, b), known);
                case "MailToFaxDeleteSender":
                    return Reply(action, _senders.RemoveAll(s => (string)s["number"] == (string)b["number"] && (string)s["email"] == (string)b["email"]) > 0 ? 200 : 404);
                case "AbGetEntryDataTypes":
                    return Reply(action, 200, new JObject { ["dataTypes"] = new JArray(new JObject { ["typeId"] = "1", ["typeLabel"] = "Extension" }) });
                case "AbGetList":
                    return Reply(action, 200, new JObject { ["abList"] = new JArray(new JObject { ["abId"] = "1", ["abName"] = "Users" }) });
                case "AbGetEntryList":
                    return Reply(action, 200, new JObject { ["entryList"] = new JArray(Page(_users.Where(u => Matches(u, b)).Select(Entry), b)) });
                case "CdrDetailsGetList":
                case "CdrDetailsGetListFromId":
                    return CallsList(action, b, _sessions[(string)request["sessionId"]]);
                case "IMMsgDownloadBinary":
                    string file = Path.Combine(_folder, "attachments", Path.GetFileName((string)b["file_hash"] ?? ""));
                    if (!File.Exists(file))
                        return Reply(action, 404);
                    JObject data = (JObject)b.DeepClone();
                    data["file_data"] = File.ReadAllText(file);
                    return Reply(action, 200, data);
            }
            return Reply(action, 400);
        }

        private static readonly Dictionary<string, string> Formats = new Dictionary<string, string> { { "1", "PDF" }, { "2", "TIFF" } };

        private JObject Login(JObject b)
        {
            JObject user = _users.FirstOrDefault(u => (string)u["username"] == (string)b["username"] && (string)u["password"] == (string)b["password"]);
            if (user == null)
                return Reply("AuthRequest", 401);
            string sessionId = Guid.NewGuid().ToString("N");
            _sessions[sessionId] = user;
            JObject reply = Reply("AuthRequest", 200, new JObject { ["username"] = user["username"] });
            reply["sessionId"] = sessionId;
            return reply;
        }

        private JObject State(string key, JObject initial)
        {
            JObject value;
            if (!_state.TryGetValue(key, out value))
                _state[key] = value = initial;
            return value;
        }

        /// <summary>Replaces the forwarding fields whose keys start with the prefix by those sent
        /// (keys left out of the request are the switched-off ones).</summary>
        private static JObject SetCf(JObject stored, JObject sent, string prefix)
        {
            foreach (JProperty p in stored.Properties().Where(p => p.Name.StartsWith(prefix)).ToList())
                p.Remove();
            foreach (JProperty p in sent.Properties().Where(p => p.Name.StartsWith(prefix)))
                stored[p.Name] = p.Value;
            return stored;
        }

        private static int Merge(JObject stored, JObject sent)
        {
            foreach (JProperty p in sent.Properties())
                stored[p.Name] = p.Value;
            return 200;
        }

        private JObject User(string ext)
        {
            return _users.FirstOrDefault(u => (string)u["extension"] == ext);
        }

        private static string Part(JObject user, int index)
        {
            string[] parts = ((string)user?["name"] ?? "").Split(new[] { ' ' }, 2);
            return parts.Length > index ? parts[index] : "";
        }

        private JObject ExtData(string ext, JToken idPbx)
        {
            JObject user = User(ext);
            return State("extData:" + ext, new JObject { ["idPbx"] = idPbx, ["idExt"] = ext, ["extNum"] = ext, ["name"] = Part(user, 0), ["surname"] = Part(user, 1) });
        }

        private JObject Voicemail(string ext, JToken idPbx)
        {
            JObject user = User(ext);
            return State("voicemail:" + ext, new JObject { ["idPbx"] = idPbx, ["idExt"] = ext, ["extNum"] = ext, ["name"] = Part(user, 0), ["surname"] = Part(user, 1) });
        }

        private JObject FaxNumber(string number)
        {
            return State("faxNumber:" + number, new JObject { ["number"] = number });
        }

        private JObject NumberList()
        {
            return new JObject { ["numbers"] = new JArray(_users.Select(u => u["extension"])) };
        }

        private JObject FaxNumberList()
        {
            return new JObject { ["numbers"] = new JArray(_users.Select(u => FaxNumber((string)u["extension"]))) };
        }

        private static bool Matches(JObject user, JObject b)
        {
            string number = (string)b["numberToSearch"], text = (string)b["entryDataToSearch"];
            return (string.IsNullOrEmpty(number) || (string)user["extension"] == number)
                && (string.IsNullOrEmpty(text) || ((string)user["name"] ?? "").IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        private JObject Entry(JObject user)
        {
            return new JObject { ["abId"] = "1", ["entryId"] = user["extension"], ["name"] = Part(user, 0), ["surname"] = Part(user, 1), ["company"] = "", ["abName"] = "Users",
                ["entryData"] = new JArray(new JObject { ["dataId"] = user["extension"], ["typeId"] = "1", ["typeLabel"] = "Extension", ["data"] = user["extension"], ["shortNumber"] = user["extension"] }) };
        }

        private JObject FaxesList(string action, JObject b)
        {
            List<JObject> found = _faxes.Where(f => string.IsNullOrEmpty((string)b["number"]) || (string)f["number"] == (string)b["number"]).ToList();
            JArray page = new JArray(Page(found, b).Select(f => new JObject { ["faxId"] = f["faxId"], ["faxDate"] = f["faxDate"], ["callerId"] = f["callerId"] }));
            return Reply(action, 200, new JObject { ["idCliente"] = b["idCliente"], ["number"] = b["number"], ["numberOfResults"] = found.Count.ToString(), ["resultsPerPage"] = b["resultsPerPage"],
                ["numberOfPages"] = Pages(found.Count, b).ToString(), ["pageNumber"] = b["startFromPage"], ["senderPrefix"] = b["senderPrefix"], ["faxesList"] = page });
        }

        private JObject CallsList(string action, JObject b, JObject user)
        {
            string number = (string)b["number"], type = (string)b["callType"], from = (string)b["dateFrom"], to = (string)b["dateTo"];
            // The refresh (FromId) names the owner of the history in number; a search is the session user's
            // history, number being the other party and dateFrom/dateTo (yyyyMMdd) the days, both included.
            bool search = action == "CdrDetailsGetList";
            string owner = search ? (string)user["extension"] : number;
            int fromId;
            int.TryParse((string)b["fromId"], out fromId);
            // callType as the client's store names them: in (answered), out, missed (unanswered), busy;
            // fromId is the last CDR the client knows (its store says "1" when it knows none).
            List<JObject> found = _calls.Where(c => int.Parse((string)c["idCdr"]) >= fromId
                && (string.IsNullOrEmpty(owner) || (string)c["callerId"] == owner || (string)c["calledId"] == owner)
                && (!search || string.IsNullOrEmpty(number) || (string)c["callerId"] == number || (string)c["calledId"] == number)
                && (string.IsNullOrEmpty(from) || string.CompareOrdinal(Day(c), from) >= 0)
                && (string.IsNullOrEmpty(to) || string.CompareOrdinal(Day(c), to) <= 0)
                && (string.IsNullOrEmpty(type) || CallTypeOf(c, owner) == type)).ToList();
            JArray page = new JArray(Page(found, b).Select(c =>
            {
                JObject call = (JObject)c.DeepClone();
                call["CallType"] = CallTypeOf(c, owner);
                return call;
            }));
            return Reply(action, 200, new JObject { ["numberOfResults"] = found.Count.ToString(), ["resultsPerPage"] = b["resultsPerPage"], ["startFromPage"] = b["startFromPage"],
                ["pageNumber"] = b["startFromPage"], ["number"] = number, ["callType"] = type, ["callsList"] = page });
        }

        private static string Day(JObject call)
        {
            return DateTime.ParseExact((string)call["callDate"], "dd/MM/yy HH:mm:ss", CultureInfo.InvariantCulture).ToString("yyyyMMdd");
        }

        private static string CallTypeOf(JObject call, string number)
        {
            if ((string)call["callerId"] == number)
                return "out";
            if ((string)call["busy"] == "1")
                return "busy";
            return (string)call["callDuration"] == "0" ? "missed" : "in";
        }

        private static int PerPage(JObject b)
        {
            int perPage;
            return int.TryParse((string)b["resultsPerPage"], out perPage) && perPage > 0 ? perPage : int.MaxValue;
        }

        private static int Pages(int count, JObject b)
        {
            int perPage = PerPage(b);
            return perPage == int.MaxValue ? 1 : (count + perPage - 1) / perPage;
        }

        private static IEnumerable<JObject> Page(IEnumerable<JObject> items, JObject b)
        {
            int page;
            if (!int.TryParse((string)b["startFromPage"], out page) || page < 1)
                page = 1;
            int perPage = PerPage(b);
            return perPage == int.MaxValue ? items : items.Skip((page - 1) * perPage).Take(perPage);
        }
    }
}
