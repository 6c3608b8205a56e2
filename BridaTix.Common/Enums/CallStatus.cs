/*
 * Call states, each a distinct bit (Ongoing 16, Parked 256, Hold 4096), so values can be combined
 * with bitwise OR.
 */
namespace BridaTix.Common.Enums
{
    public enum CallStatus
    {
        None = 0,
        Waiting = 1 << 0, // 1
        Started = 1 << 1, // 2
        RingingIn = 1 << 2, // 4
        RingingOut = 1 << 3, // 8
        Ongoing = 1 << 4,
        Cancelled = 1 << 5, // 32
        Transferred = 1 << 6, //64
        Parked = 1<<8,
        // PBX channel states of a call
        Ringing = 1 << 9,
        Dialing = 1 << 10,
        Hold = 1 << 12,
        Down = 1 << 13
    }
}
