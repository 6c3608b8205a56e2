/*
 * Talks to a remote HTTP API that answers the updater's latest-version query. A request is wrapped
 * in JSONAPIData and POSTed as a form field named json. This happens either synchronously, with
 * the reply text returned, or asynchronously, with the reply handed to the parsing path from a
 * callback. Replies pass through ReadReceivedJSON, which turns the text into message objects, and
 * ManageReceivedJSON, which builds a typed response per reply type and raises ReceivedMessage.
 * GetLatestVersion chains build, send, parse and unwrap in one call. The endpoint follows
 * PortSocket unless an ApiUrl app setting replaces it.
 */
namespace BridaTix.Updater
{
    using System;
    using System.Net;
    using System.Text;
    using System.IO;
    using System.Net.Sockets;
    using System.Linq;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Threading;
    using System.Data;
    using System.Configuration;
    using log4net;
    using Newtonsoft.Json;
    using BridaTix.Common;
    using BridaTix.Common.JSON;


    public class UpdaterManager
    {
        #region Constants

        private const int MAX_MILLISEC_WAIT_CONN = 1000;

        #endregion

        #region Fields

        private static ManualResetEvent _connectDone = new ManualResetEvent(false);
        private static ManualResetEvent _sendDone = new ManualResetEvent(false);
        private static ManualResetEvent _receiveDone = new ManualResetEvent(false);

        /// <summary>
        /// While this stays empty, the sessionId field is omitted from outgoing JSON, since an
        /// empty string equals its declared default.
        /// </summary>
        private string _sessionID = "";
        private string _connectedCTI;
        private int _portSocket;
        private string _peerType = "";
        /// <summary>
        /// Gates error reporting: parse failures raise ErrorThrown only while this is true, and are
        /// swallowed otherwise.
        /// </summary>
        private bool _online;
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Events

        public event APIReceiveHandler ReceivedMessage;
        public event ExceptionHandler ErrorThrown;

        #endregion


        #region Properties

        public string SessionID
        {
            get
            {
                return _sessionID;
            }
        }

        public string ConnectedCTI
        {
            get
            {
                return _connectedCTI;
            }
            set
            {
                _connectedCTI = value;
            }
        }

        public int PortSocket
        {
            get
            {
                return _portSocket;
            }
            // Setting the port also rebuilds PeerType, so one value decides both the peer string
            // and the endpoint chosen in SendRequest.
            set
            {
                _portSocket = value;

                PeerType = GetPeerType(_portSocket);
            }
        }

        public string PeerType
        {
            get
            {
                return _peerType;
            }
            set
            {
                _peerType = value;
            }
        }

        #endregion

        private string GetPeerType(int port)
        {
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            string osversione = Environment.OSVersion.Platform + "." + Environment.OSVersion.Version.Major + "." + Environment.OSVersion.Version.Minor;
            return NetworkMonitor.IPAddress + "&" + port + "&" + version + "&" + osversione;
        }

        /// <summary>
        /// Returns the typed response for the message processed; a null or empty string, a reply
        /// type with no case, or an unparsable message gives null. An exception is caught here, and
        /// whatever was last assigned is returned.
        /// </summary>
        private IJSONAPIRequest ManageReceivedJSON(string rawJSON, Dictionary<string, string> additionalOptions = null)
        {
            IJSONAPIRequest JSONMessage = null;
            if (!String.IsNullOrEmpty(rawJSON))
            {

                try
                {
                    List<JSONAPIData> msgReceivedCollection = ReadReceivedJSON(rawJSON);

                    foreach (JSONAPIData msgReceived in msgReceivedCollection)
                    {
                        // Reset per message so a reply type with no case never carries over an
                        // earlier message's response.
                        JSONMessage = null;
                        switch (msgReceived.Reply)
                        {

                            case APIRequestType.IMGetLatestVersion:
                                JSONMessage = ManageLatestVersionResponse(msgReceived);
                                break;

                        }

                        // Null marks fragments that failed to parse, and these are not announced.
                        // Reply types with no case are still announced, with null Content.
                        if (msgReceived.Reply != APIRequestType.Null)
                        {
                            // NOTIFY
                            var arg = new APIMessageReceivedEventArgs();
                            arg.Command = msgReceived.Reply;
                            arg.Content = JSONMessage;
                            arg.AdditionalOptions = additionalOptions;
                            if (ReceivedMessage != null)
                            {
                                ReceivedMessage(arg);
                            }
                        }
                    }

                    

                }
                catch (Exception ex)
                {
                    if (_online)
                    {
                        // NOTIFY
                        var arg = new ExceptionEventArgs();
                        arg.Exception = ex;
                        if (ErrorThrown != null)
                        {
                            ErrorThrown(arg);
                        }
                    }
                }
            }

            return JSONMessage;
        }

        /// <summary>
        /// Splits text holding back-to-back messages on "}\n{" and restores the braces the split
        /// removed. For example, {"a":1}\n{"b":2} yields {"a":1 and "b":2}. The first has one
        /// opening and no closing brace, so "}" is appended.
        /// </summary>
        private List<JSONAPIData> ReadReceivedJSON(string rawJSON)
        {
            List<JSONAPIData> resultList = new List<JSONAPIData>();


            string[] fragments = rawJSON.Split(new string[] { "}\n{" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string fragment in fragments)
            {
                // Strips newlines and NUL characters from both ends before the brace checks.
                string jsonMessage = fragment.Trim('\n', '\0');

                if (!jsonMessage.StartsWith("{"))
                {
                    jsonMessage = "{" + jsonMessage;
                }

                // Counts braces in the whole fragment, including any inside string values, and
                // appends at most one closing brace.
                int openedBrace = jsonMessage.Count(f => f == '{');
                int closedBrace = jsonMessage.Count(f => f == '}');
                if (openedBrace > closedBrace)
                {
                    jsonMessage += "}";
                }

                JSONAPIData msgReceived;

                // A fragment JSONAPIData cannot parse becomes an entry with reply Null instead of
                // an exception, so the caller skips it.
                try
                {
                    msgReceived = new JSONAPIData(jsonMessage);
                }
                catch (Exception)
                {
                    msgReceived = new JSONAPIData();
                    msgReceived.Reply = APIRequestType.Null;                    
                }

                resultList.Add(msgReceived);
                // Stops after the first fragment, so the list holds at most one entry.
                break;
            }

            return resultList;
        }

        /// <summary>
        /// Posts the request and blocks for the reply body. Any failure, including an unresolved
        /// endpoint, is logged at debug level and returns an empty string, which ManageReceivedJSON
        /// treats as no message.
        /// </summary>
        public string SendRequest(IJSONAPIRequest requestJSON)
        {
            try
            {

                string uri="";



                    // Ports 8080 and 8084 select one host and 8081 and 8082 another; any other
                    // port leaves uri empty. WebRequest.Create then throws, and the method returns
                    // empty, unless ApiUrl is set.
                    switch (PortSocket)
                    {
                        case 8080:
                            uri = "http://api.provider.example:8090/......api/api.php";
                            break;
                        case 8081:
                            uri = "http://apidev.provider.example:8090/......api/api.php";
                            break;
                        case 8082:
                            uri = "http://apidev.provider.example:8090/......api/api.php";
                            break;
                        case 8084:
                            uri = "http://api.provider.example:8090/......api/api.php";
                            break;

                    }
                    // Whenever the ApiUrl setting exists, it overrides the port-based choice.
                    uri = ConfigurationManager.AppSettings["ApiUrl"] ?? uri;
                

                    // build the web request obj
                    var req = (HttpWebRequest)WebRequest.Create(uri);
                    req.Proxy = null; // IPHOST. VEDI https://msdn.microsoft.com/en-us/library/746xdk18.aspx#Y514
                    // Without keep-alive and on HTTP 1.0, each call sends Connection: close and
                    // does not reuse the connection.
                    req.KeepAlive = false;
                    req.ProtocolVersion = HttpVersion.Version10;
                    req.Method = "POST";
                    req.ContentType = "application/x-www-form-urlencoded";

                JSONAPIData jsonData = new JSONAPIData(requestJSON);

                    // set encoding for the request
                    byte[] bytes = Encoding.ASCII.GetBytes("json=" + jsonData.ContentJSON);
                    // ContentLength has to be set before GetRequestStream opens the body for
                    // writing.
                    req.ContentLength = bytes.Length;
                    var os = req.GetRequestStream();
                    os.Write(bytes, 0, bytes.Length); // Push it out there
                    os.Close();

                    // render the response
                    var resp = (HttpWebResponse)req.GetResponse();
                    var sr = new StreamReader(resp.GetResponseStream());
                    string json = sr.ReadToEnd();
                    sr.Close();
                    resp.Close();

                    return json;
            }
            catch (Exception ex)
            {
                Log.DebugFormat("!!! ApiManager Exception: {0} -> {1}", ex.GetType(), ex.Message);
            }
            return "";
        }


        /// <summary>
        /// Sends the same POST as SendRequest, writing the body synchronously, but the reply is
        /// read later in GetResponseAsyncCallback. Results therefore arrive only through
        /// ReceivedMessage, and the return value is an empty string on every path.
        /// </summary>
        public string SendRequestAsync(IJSONAPIRequest requestJSON)
        {
            try
            {

                string uri = "";



                switch (PortSocket)
                {
                    case 8080:
                        uri = "http://api.provider.example:8090/......api/api.php";
                        break;
                    case 8081:
                        uri = "http://apidev.provider.example:8090/......api/api.php";
                        break;
                    case 8082:
                        uri = "http://apidev.provider.example:8090/......api/api.php";
                        break;
                    case 8084:
                        uri = "http://api.provider.example:8090/......api/api.php";
                        break;

                }
                uri = ConfigurationManager.AppSettings["ApiUrl"] ?? uri;


                // build the web request obj
                var req = (HttpWebRequest)WebRequest.Create(uri);
                req.Proxy = null; // IPHOST. VEDI https://msdn.microsoft.com/en-us/library/746xdk18.aspx#Y514
                req.KeepAlive = false;
                req.ProtocolVersion = HttpVersion.Version10;
                req.Method = "POST";
                req.ContentType = "application/x-www-form-urlencoded";

                JSONAPIData jsonData = new JSONAPIData(requestJSON);

                // set encoding for the request
                byte[] bytes = Encoding.ASCII.GetBytes("json=" + jsonData.ContentJSON);
                req.ContentLength = bytes.Length;
                var os = req.GetRequestStream();
                os.Write(bytes, 0, bytes.Length); // Push it out there
                os.Close();

                req.BeginGetResponse(new AsyncCallback(GetResponseAsyncCallback), req);
            }
            catch (Exception ex)
            {
                Log.DebugFormat("!!! ApiManager Exception: {0} -> {1}", ex.GetType(), ex.Message);
            }
            return "";
        }

        private void FinishWebRequestAsync(IAsyncResult ar)
        {
            var req = (HttpWebRequest)ar.AsyncState;
            var response = req.EndGetRequestStream(ar);
            response.Close();
           
            req.BeginGetResponse(new AsyncCallback(GetResponseAsyncCallback), req);
        }


        /// <summary>
        /// Runs when the response is ready, on a thread other than the caller's. It reads the whole
        /// body, echoes it to the console, closes the streams and parses it. ReceivedMessage fires
        /// on this thread, and a failed response is only logged.
        /// </summary>
        private void GetResponseAsyncCallback(IAsyncResult ar)
        {
            try
            {
                var req = (HttpWebRequest)ar.AsyncState;
                var httpResponse = (HttpWebResponse)req.EndGetResponse(ar);
                var responseStream = httpResponse.GetResponseStream();
                var responseReader = new StreamReader(responseStream);
                string json = responseReader.ReadToEnd();
                Console.WriteLine(json);

                responseStream.Close();
                responseReader.Close();
                httpResponse.Close();



                ManageReceivedJSON(json, null);
            }
            catch (Exception ex)
            {
                Log.DebugFormat("!!! ApiManager Exception: {0} -> {1}", ex.GetType(), ex.Message);
            }
        }

        #region API Methods
        /// <summary>
        /// Sends synchronously and returns null when the send fails, the reply cannot be parsed, or
        /// its reply type is not IMGetLatestVersion. ReceivedMessage subscribers are notified
        /// during this call, before the body is returned.
        /// </summary>
        public JSONAPILatestVersion GetLatestVersion(string osVersion)
        {
            JSONAPILatestVersion latestVersionInfo = null;

            var getLatestVersionRequest = new JSONAPIGetLatestVersionRequest();
            getLatestVersionRequest.SessionID = _sessionID;
            getLatestVersionRequest.OSVersion = osVersion;

            string responseMsg=SendRequest(getLatestVersionRequest);
            var getLatestVersionResponse = ManageReceivedJSON(responseMsg);

            if(getLatestVersionResponse!=null)
            {
                // Only the IMGetLatestVersion case produces a non-null response, and it is of this
                // type, so the cast succeeds here.
                JSONAPIGetLatestVersionResponse jsonResponse = getLatestVersionResponse as JSONAPIGetLatestVersionResponse;
                latestVersionInfo = jsonResponse.Body;
            }

           
            return latestVersionInfo;

        }
        #endregion

        #region Response Management

        private JSONAPIGetLatestVersionResponse ManageLatestVersionResponse(JSONAPIData msgReceived)
        {
            // Deserializes the message's full raw JSON, envelope included, into the typed
            // response.
            return JSONHelper.JSONToObject<JSONAPIGetLatestVersionResponse>(msgReceived.ContentJSON);
        }

        #endregion
    }
}
