namespace BridaTix.Common
{
    /// <summary>
    /// Home and CallForwarding share values 0 and 1 with CallActiveViewActions, and NotApplicable
    /// is -1 in both.
    /// </summary>
    public enum HomeViewStatus
    {
        Home = 0, //Home View

        CallForwarding = 1, //Call Forwarding

        VoiceMail = 2, //Voicemail

        Sms = 3, //SMS

        FollowMe = 4, //Follow Me

        CallWaiting = 5, //Call Waiting

        Twin = 6, //Twin

        NotApplicable = -1
    }
}
