/*
 * Plain data record of one API exchange: request text, sent and received payloads, their
 * timestamps, and a failure flag.
 */
namespace BridaTix.API
{
    internal class APIRequestLog
    {
        public int Id { get; set; }

        public string Request { get;  set; }

        /// <summary>
        /// Typed as object, so any payload shape can be stored without conversion.
        /// </summary>
        public object SentData { get;  set; }

        public System.DateTime Sent { get; set; }

        public object ReceivedData { get;  set; }

        public System.DateTime Received { get;  set; }

        public bool Failed { get;  set; }
    }
}
