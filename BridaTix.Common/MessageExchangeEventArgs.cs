namespace BridaTix.Common
{
    /// <summary>
    /// Class that contains info about incoming chat messages
    /// </summary>
    public class MessageExchangeEventArgs
    {
        /// <summary>
        /// Command type for open chat
        /// </summary>
        public RequestType Command { get; set; }

        /// <summary>
        /// Message sender
        /// </summary>
        public string Sender { get; set; }

        /// <summary>
        /// Chat token utilizzato per la apertura di una chat
        /// </summary>
        public string ChatToken { get; set; }

        /// <summary>
        /// Contenuto del messaggio
        /// </summary>
        public string Message { get; set; }
    }
}
