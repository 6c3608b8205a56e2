/*
 * Holds call forwarding settings for one PBX extension, identified by IdPbx and ExtNum. The
 * unconditional, busy, no answer and backup cases each have an int setting, an int voicemail
 * setting and a string number, and follow-me adds an int and a number.
 */
namespace BridaTix.Common
{
    public class CallPbxForwardingFields
    {
        public int IdPbx { get; set; }
        public int ExtNum { get; set; }
        public int Unconditional { get; set; }
        public int UnconditionalVM { get; set; }
        public string UnconditionalNum { get; set; }
        public int Busy { get; set; }
        public int BusyVM { get; set; }
        public string BusyNum { get; set; }
        public int NoAnswer { get; set; }
        public int NoAnswerVM { get; set; }
        public string NoAnswerNum { get; set; }
        public int Backup { get; set; }
        public int BackupVM { get; set; }
        public string BackupNum { get; set; }
        public int FollowMe { get; set; }
        public string FollowMeNum { get; set; }
    }   
}
