/*
 * Chat presence states from Offline 0 to Invisible 4; Connecting is 99 and NotApplicable is -1.
 */
namespace BridaTix.Common
{
    public enum UserChatStatus
    {
        Offline = 0x00,
        Online = 0x01,
        DoNotDisturb = 0x02,
        Busy = 0x03,
        Invisible = 0x04,
        NotApplicable = -0x01,

        Connecting = 99,
    }
}
