namespace BridaTix.Common
{
    /// <summary>
    /// Hold Actual forwarding information
    /// </summary>
    public class CallNumberForwardingFields
    {
        /// <summary>
        /// Call's source number
        /// </summary>
        public string Number { get; set; }

        /// <summary>
        /// Unconditional forwarding destination
        /// </summary>
        public int Unconditional { get; set; }

        /// <summary>
        /// Unconditional to Voicemail
        /// </summary>
        public int UnconditionalVM { get; set; }

        /// <summary>
        /// Unconditional number
        /// </summary>
        public string UnconditionalNum { get; set; }

        /// <summary>
        /// Busy forwarding destination
        /// </summary>
        public int Busy { get; set; }

        /// <summary>
        /// Busy to Voicemail
        /// </summary>
        public int BusyVM { get; set; }

        /// <summary>
        /// Busy number
        /// </summary>
        public string BusyNum { get; set; } 


        /// <summary>
        /// NoAnswer forwarding destination
        /// </summary>
        public int NoAnswer { get; set; }

        /// <summary>
        /// NoAnswer to Voicemail
        /// </summary>
        public int NoAnswerVM { get; set; }

        /// <summary>
        /// NoAnswer number
        /// </summary>
        public string NoAnswerNum { get; set; }

        /// <summary>
        /// Back up forwarding destination
        /// </summary>
        public int Backup { get; set; }

        /// <summary>
        /// Back up to Voicemail
        /// </summary>
        public int BackupVM { get; set; }

        /// <summary>
        /// Back up number
        /// </summary>
        public string BackupNum { get; set; }  
    }
}
