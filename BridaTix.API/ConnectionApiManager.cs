/*
 * Holds the transport and dispatch core that the other ConnectionApiManager parts call. Requests
 * are logged, form-encoded as json=<url-encoded JSON> and POSTed over HTTP/1.0 to an endpoint
 * taken from the ApiUrl app setting or from PortSocket. ManageReceivedJSON splits each reply into
 * one or more JSON messages and hands each to the deserializer matching its reply type. It then
 * raises ReceivedMessage per message, or ErrorThrown when handling throws. Authentication comes
 * first: ManageLogonResponse stores the session ID that every later request copies, and clears
 * ConnectedCTI when login is refused.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Xml.Serialization;
using log4net;
using BridaTix.Common;
using BridaTix.Common.JSON;
using BridaTix.Common.Types;
using System;
using System.Net;
using System.Text;
using System.IO;

namespace BridaTix.API
{
    public partial class ConnectionApiManager : IConnectionApiManager
    {
        private const int MAX_MILLISEC_WAIT_CONN = 1000;

        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static int _currReqID = 1;

        private string _connectedCTI;
        private string _sessionID;
        private int _portSocket;
        private string _peerType = "";
        /// <summary>
        /// Receives one APIRequestLog per SendRequest or SendRequestAsync call, added before the
        /// send is attempted.
        /// </summary>
        private MTObservableCollection<APIRequestLog> _reqLog = new MTObservableCollection<APIRequestLog>();

        public ConnectionApiManager()
        {
        }

        #region Events

        /// <summary>
        /// Raised synchronously from ManageReceivedJSON once per parsed message whose Reply is not
        /// Null. For SendRequest-based calls, subscribers therefore run before the calling method
        /// returns; for SendRequestAsync they run on the response callback thread.
        /// </summary>
        public event APIReceiveHandler ReceivedMessage;

        /// <summary>
        /// Raised when parsing or handling a reply throws. Transport failures in SendRequest are
        /// only written to the debug log and do not raise it.
        /// </summary>
        public event ExceptionHandler ErrorThrown;

        #endregion

        #region " Properties "

        /// <summary>
        /// Read-only to callers. It is set only by ManageLogonResponse on a 200 login reply, and is
        /// null before that.
        /// </summary>
        public string SessionID
        {
            get
            {
                return _sessionID;
            }
        }

        /// <summary>
        /// Holds the user name of the last authentication attempt. ManageLogonResponse resets it to
        /// an empty string when login fails, and SendAuthenticationRequest reads that as failure.
        /// </summary>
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

        /// <summary>
        /// Used only by GetAPIUrl, and only when the ApiUrl setting is empty or absent.
        /// </summary>
        public int PortSocket
        {
            get
            {
                return _portSocket;
            }
            set
            {
                _portSocket = value;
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

        #region " Data methods "

        /// <summary>
        /// Returns the deserialized object for the last message in rawJSON only, because result is
        /// reset for each message; earlier messages reach callers only through ReceivedMessage. A
        /// null or empty rawJSON, which SendRequest returns on failure, yields null and raises no
        /// event. additionalOptions is attached unchanged to every event raised for this reply.
        /// </summary>
        private IJSONAPIRequest ManageReceivedJSON(string rawJSON, Dictionary<string, string> additionalOptions = null)
        {
            IJSONAPIRequest result = null;
            if (rawJSON != null && rawJSON != "")
            {
                try
                {
                    List<JSONAPIData> messages = ReadReceivedJSON(rawJSON);
                    foreach (JSONAPIData element in messages)
                    {
                        // Reset so that a message with no matching case, including Reply Null,
                        // does not inherit the previous message's object.
                        result = null;
                        switch (element.Reply)
                        {
                            case APIRequestType.AuthRequest:
                                result = ManageLogonResponse(element);
                                break;
                            case APIRequestType.NumbersGetList:
                                result = ManageNumbersGetListResponse(element);
                                break;
                            case APIRequestType.CdrDetailsGetList:
                                result = ManageGetCdrDetailsListResponse(element);
                                break;
                            case APIRequestType.CdrDetailsGetListFromId:
                                result = ManageNumbersGetListCdrIDFromResponse(element);
                                break;
                            case APIRequestType.NumbersGetListForCf:
                                result = ManageGetListForCfResponse(element);
                                break;
                            case APIRequestType.NumberGetCf:
                                result = ManageGetCfForNumberResponse(element);
                                break;
                            case APIRequestType.NumberSetCf:
                                result = ManageSetCfForNumberResponse(element);
                                break;
                            case APIRequestType.PbxExtGetList:
                                result = ManageGetPbxExtListResponse(element);
                                break;
                            case APIRequestType.PbxExtGetCf:
                                result = ManageGetPbxExtCfResponse(element);
                                break;
                            case APIRequestType.PbxExtGetCfFollowMe:
                                result = ManageGetPbxExtCfFollowMeResponse(element);
                                break;
                            case APIRequestType.PbxExtGetCfUnconditional:
                                result = ManageGetPbxExtCfUnconditionalResponse(element);
                                break;
                            case APIRequestType.PbxExtGetCfBusy:
                                result = ManageGetPbxExtCfBusyResponse(element);
                                break;
                            case APIRequestType.PbxExtGetCfNoAnswer:
                                result = ManageGetPbxExtCfNoAnswerResponse(element);
                                break;
                            case APIRequestType.PbxExtGetCfBackup:
                                result = ManageGetPbxExtCfBackupResponse(element);
                                break;
                            case APIRequestType.PbxExtVoicemailGetData:
                                result = ManageGetVoiceMailDataResponse(element);
                                break;
                            case APIRequestType.PbxExtSetCf:
                            case APIRequestType.PbxExtSetCfFollowMe:
                            case APIRequestType.PbxExtSetCfUnconditional:
                            case APIRequestType.PbxExtSetCfNoAnswer:
                            case APIRequestType.PbxExtSetCfBusy:
                            case APIRequestType.PbxExtSetCfBackup:
                            case APIRequestType.PbxExtVoicemailSetData:
                                result = ManageSetCfForPbxResponse(element);
                                break;
                            case APIRequestType.PbxExtensionsGetData:
                                result = ManageGetPbxExtensionsDataResponse(element);
                                break;
                            case APIRequestType.PbxExtGetData:
                                result = ManageGetPbxExtDataResponse(element);
                                break;
                            
                            case APIRequestType.FaxToMailGetFormats:
                                result = ManageFaxToMailGetFormatsResponse(element);
                                break;
                            case APIRequestType.FaxToMailGetNumbers:
                                result = ManageFaxToMailGetNumbersResponse(element);
                                break;
                            case APIRequestType.FaxToMailGetNumbersList:
                                result = ManageFaxToMailGetNumbersListResponse(element);
                                break;
                            case APIRequestType.FaxToMailGetNumberData:
                                result = ManageFaxToMailGetNumberDataResponse(element);
                                break;
                            case APIRequestType.FaxToMailSetNumberData:
                                result = ManageFaxToMailSetNumberDataResponse(element);
                                break;
                            case APIRequestType.FaxToMailGetFaxesList:
                                result = ManageFaxToMailGetFaxesListResponse(element);
                                break;
                            case APIRequestType.FaxToMailGetFaxDocument:
                                result = ManageFaxToMailGetFaxDocumentResponse(element);
                                break;
                            case APIRequestType.FaxToMailDeleteFaxDocument:
                                result = ManageFaxToMailDeleteFaxDocumentResponse(element);
                                break;
                            case APIRequestType.MailToFaxGetSendersList:
                                result = ManageMailToFaxGetSendersResponse(element);
                                break;
                            case APIRequestType.MailToFaxInsertSender:
                                result = ManageMailToFaxInsertSenderResponse(element);
                                break;
                            case APIRequestType.MailToFaxSetSenderData:
                                result = ManageMailToFaxSetSenderDataResponse(element);
                                break;
                            case APIRequestType.MailToFaxDeleteSender:
                                result = ManageMailToFaxDeleteSenderResponse(element);
                                break;
                            case APIRequestType.AbGetEntryDataTypes:
                                result = ManageAbGetDataTypesResponse(element);
                                break;
                            case APIRequestType.AbGetList:
                                result = ManageAbGetListResponse(element);
                                break;
                            case APIRequestType.AbGetEntryList:
                                result = ManageAbGetEntryListResponse(element);
                                break;
                            case APIRequestType.IMMsgDownloadBinary:
                                result = ManageChatAttachmentDownloadResponse(element);
                                break;
                        }
                        // A piece that failed to parse carries Reply Null and is skipped here. A
                        // known type with no case in the switch still raises the event, with
                        // Content null.
                        if (element.Reply != APIRequestType.Null)
                        {                    
                            // Send event (unless it was an Unlogged request)
                            APIMessageReceivedEventArgs args = new APIMessageReceivedEventArgs();
                            args.Command = element.Reply;
                            args.Content = result;
                            args.AdditionalOptions = additionalOptions;
                            // Checked because invoking an event with no subscribers would throw
                            // NullReferenceException.
                            if (ReceivedMessage != null)
                            {
                                ReceivedMessage(args);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Send event
                    ExceptionEventArgs args = new ExceptionEventArgs();
                    // The loop stops at the first exception, so later messages in the same reply
                    // are neither handled nor announced.
                    args.Exception = ex;
                    if (ErrorThrown != null)
                        ErrorThrown(args);
                }
            }
            return result;
        }

        /// <summary>
        /// Splits a reply that may hold several JSON objects separated by "}\n{" and restores the
        /// braces the split removed. For example, {"a":1}\n{"b":2} splits into {"a":1 and "b":2}.
        /// The first gains a closing brace because it has more { than }, and the second gains an
        /// opening brace because it does not start with {. A single object passes through
        /// unchanged.
        /// </summary>
        private List<JSONAPIData> ReadReceivedJSON(string rawJSON)
        {
            List<JSONAPIData> lst = new List<JSONAPIData>();
            // Empty pieces produced by the split are dropped rather than parsed.
            string[] single_rawjson = rawJSON.Split(new string[] { "}\n{" }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var raw in single_rawjson)
            {
                // Newline and NUL characters at either end are stripped before the brace checks,
                // so a reply ending in "}\n" still ends with }.
                string currJson = raw.Trim('\n', '\0');
                if (!currJson.StartsWith("{"))
                    currJson = "{" + currJson;
                // The counts include braces inside string values, and at most one closing brace is
                // appended per piece.
                int countStart = currJson.Count(f => f == '{');
                int countEnd = currJson.Count(f => f == '}');
                if (countStart > countEnd)
                    currJson = currJson + "}";
                JSONAPIData res;
                try
                {
                    res = new JSONAPIData(currJson);
                }
                catch (Exception)
                {
                    // An unparsable piece becomes a placeholder with Reply Null, which matches no
                    // switch case and raises no event; the remaining pieces are still parsed.
                    res = new JSONAPIData() { Reply = APIRequestType.Null };
                }
                lst.Add(res);
            }

            return lst;
        }

        /// <summary>
        /// On ReturnCode 200 it stores the session ID used by every later request. On any other
        /// code it leaves _sessionID as it was and blanks ConnectedCTI.
        /// </summary>
        private JSONAPILoginResponse ManageLogonResponse(JSONAPIData msgReceived)
        {
            JSONAPILoginResponse result = JSONHelper.JSONToObject<JSONAPILoginResponse>(msgReceived.ContentJSON);
            if (result.ReturnCode == 200)
                _sessionID = result.SessionID;
            else
                ConnectedCTI = "";
            return result;
        }

        #endregion

        #region " Interface methods "

        /// <summary>
        /// ConnectedCTI is set to the user name before sending, because ManageLogonResponse can
        /// only clear it. Success is judged afterwards from ConnectedCTI being non-empty and
        /// SessionID being set. The session type is the enum member's name from ToString, so a
        /// member X is sent as "X".
        /// </summary>
        public bool SendAuthenticationRequest(APIUserType UserType, string user, string pwd)
        {
            JSONAPILoginRequest request = new JSONAPILoginRequest();
            request.SessionType = UserType.ToString();
            request.Body.Username = user;
            request.Body.Password = pwd;
            ConnectedCTI = request.Body.Username;
            string rawJSON = SendRequest(request);
            ManageReceivedJSON(rawJSON);
            if (ConnectedCTI == "" || SessionID == null)
                return false;
            return true;
        }

        /// <summary>
        /// Blocks until the whole response body is read and returns it as a string. Any exception
        /// marks the log entry Failed, is written at debug level and yields "", which
        /// ManageReceivedJSON treats as no reply. Such exceptions include a bad URL, a connection
        /// failure, or an HTTP error status that GetResponse raises as WebException.
        /// </summary>
        public string SendRequest(IJSONAPIRequest requestJSON)
        {
            APIRequestLog currLog = new APIRequestLog();
            currLog.Id = _currReqID;
            currLog.SentData = requestJSON;
            currLog.Sent = DateTime.Now;
            // Added before the try, so the attempt is recorded even when building or sending the
            // request throws.
            _reqLog.Add(currLog);
            try
            {
                string url = GetAPIUrl();
                HttpWebRequest webReq = (HttpWebRequest)HttpWebRequest.Create(url);
                // With Proxy null no proxy is used, and HTTP/1.0 with KeepAlive off opens one
                // connection per request.
                webReq.Proxy = null;
                webReq.KeepAlive = false;
                webReq.ProtocolVersion = HttpVersion.Version10;
                webReq.Method = "POST";
                webReq.ContentType = "application/x-www-form-urlencoded";
                JSONAPIData wrapper = new JSONAPIData(requestJSON);
                // The URL-encoded text is pure ASCII, so encoding it as ASCII loses nothing; for
                // example, a body {"a":1} goes out as json=%7B%22a%22%3A1%7D.
                byte[] requestBytes = System.Text.Encoding.ASCII.GetBytes("json=" + UrlEncode(wrapper.ContentJSON));
                // ContentLength must be set before GetRequestStream is called and must match the
                // number of bytes written.
                webReq.ContentLength = requestBytes.Length;
                currLog.Request = wrapper.ContentJSON;
                // Sent is stamped again once the URL and body are ready, so it marks the moment of
                // sending rather than of entry.
                currLog.Sent = DateTime.Now;

                Stream requestStream = webReq.GetRequestStream();
                requestStream.Write(requestBytes, 0, requestBytes.Length);
                requestStream.Close();

                #region standard
                HttpWebResponse res = (HttpWebResponse)webReq.GetResponse();
                Stream stream = res.GetResponseStream();
                StreamReader reader = new StreamReader(stream);
                // ReadToEnd decodes as UTF-8 unless the body starts with a byte-order mark naming
                // another encoding.
                string result = reader.ReadToEnd();
                res.Close();
                currLog.Received = DateTime.Now;
                currLog.ReceivedData = result;
                
                return result;
                #endregion
            }
            catch (Exception ex)
            {
                currLog.Failed = true;
                Log.DebugFormat("!!! ApiManager Exception: {0} -> {1}", ex.GetType(), ex.Message);
            }
            return "";
        }

        /// <summary>
        /// Only the response is asynchronous here. The request body is still written on the calling
        /// thread, and then BeginGetResponse hands the reply to GetResponseAsyncCallback. Returns
        /// "" in every case, and failures in the synchronous part are only written to the debug
        /// log.
        /// </summary>
        public string SendRequestAsync(IJSONAPIRequest requestJSON)
        {
            APIRequestLog currLog = new APIRequestLog();
            currLog.Id = _currReqID;
            currLog.SentData = requestJSON;
            currLog.Sent = DateTime.Now;
            _reqLog.Add(currLog);
            try
            {
                string url = GetAPIUrl();
                HttpWebRequest webReq = (HttpWebRequest)HttpWebRequest.Create(url);
                webReq.Proxy = null;
                webReq.KeepAlive = false;
                webReq.ProtocolVersion = HttpVersion.Version10;
                webReq.Method = "POST";
                webReq.ContentType = "application/x-www-form-urlencoded";
                JSONAPIData wrapper = new JSONAPIData(requestJSON);
                byte[] requestBytes = System.Text.Encoding.ASCII.GetBytes("json=" + UrlEncode(wrapper.ContentJSON));
                webReq.ContentLength = requestBytes.Length;
                currLog.Request = wrapper.ContentJSON;
                currLog.Sent = DateTime.Now;

                Stream requestStream = webReq.GetRequestStream();
                requestStream.Write(requestBytes, 0, requestBytes.Length);
                requestStream.Close();

                webReq.BeginGetResponse(new AsyncCallback(GetResponseAsyncCallback), webReq);
            }
            catch (Exception ex)
            {
                Log.DebugFormat("!!! ApiManager Exception: {0} -> {1}", ex.GetType(), ex.Message);
            }
            return "";
        }

        private void FinishWebRequestAsync(IAsyncResult ar)
        {
            HttpWebRequest webReq = (HttpWebRequest)ar.AsyncState;
            Stream requestStream = webReq.EndGetRequestStream(ar);
            requestStream.Close();
            webReq.BeginGetResponse(new AsyncCallback(GetResponseAsyncCallback), webReq);
        }

        /// <summary>
        /// Runs on a thread-pool thread when the response arrives, so ManageReceivedJSON and any
        /// ReceivedMessage handlers run there too. Exceptions caught here, such as an HTTP error
        /// status from EndGetResponse, are only written to the debug log and do not raise
        /// ErrorThrown.
        /// </summary>
        private void GetResponseAsyncCallback(IAsyncResult ar)
        {
            try
            {
                HttpWebRequest webReq = (HttpWebRequest)ar.AsyncState;
                HttpWebResponse res = (HttpWebResponse)webReq.EndGetResponse(ar);
                Stream stream = res.GetResponseStream();
                StreamReader reader = new StreamReader(stream);
                string result = reader.ReadToEnd();
                Console.WriteLine(result);
                if (stream != null)
                    stream.Close();
                reader.Close();
                res.Close();
                ManageReceivedJSON(result);
            }
            catch (Exception ex)
            {
                Log.DebugFormat("!!! ApiManager Exception: {0} -> {1}", ex.GetType(), ex.Message);
            }
        }

        /// <summary>
        /// A non-empty ApiUrl app setting takes precedence over PortSocket. Otherwise ports 8080
        /// and 8084 select one endpoint, and 8081 and 8082 another. Any other port leaves url as
        /// "", which HttpWebRequest.Create rejects with UriFormatException, so SendRequest returns
        /// "" and the call behaves as if no reply came.
        /// </summary>
        private string GetAPIUrl()
        {
            // The ?? turns a missing key, which AppSettings returns as null, into an empty string,
            // so the check below covers both cases.
            string url = System.Configuration.ConfigurationManager.AppSettings["ApiUrl"] ?? "";
            if (url != "")
                return url;
            switch (PortSocket)
            {
                case 8080:
                    url = "http://api.telephony-host.example:8090/......api/api.php";
                    break;
                case 8081:
                    url = "http://apidev.telephony-host.example:8090/......api/api.php";
                    break;
                case 8082:
                    url = "http://apidev.telephony-host.example:8090/......api/api.php";
                    break;
                case 8084:
                    url = "http://api.telephony-host.example:8090/......api/api.php";
                    break;
            }
            return url;
        }

        // WebUtility gives the same form encoding as System.Web's HttpUtility, which under Mono takes over
        // the process's configuration (appSettings, such as ApiUrl) once it is first used.
        private string UrlEncode(string str)
        {
            return WebUtility.UrlEncode(str);
        }
        private string UrlDecode(string str)
        {
            return WebUtility.UrlDecode(str);
        }
        #endregion
    }
}
