/*
 * Two phone status enums with unrelated numbering: a direct cast turns UserPhoneStatus.Busy (2)
 * into UserPhoneStatusFinal.IdleInternal.
 */
namespace BridaTix.Common
{
	public enum UserPhoneStatus
	{
        Idle = 0x00,
        In_Use = 0x01,
        Busy = 0x02,
        Unavailable = 0x04,
        Ringing = 0x08,
        On_Hold = 0x10,
        NotFound = -1,
	}

    public enum UserPhoneStatusFinal
    {
        IdleExternal = 1,
        IdleInternal = 2,
        Busy = 3,
        Unavailable = 4,
        Ringing = 5,
        NotFound = -1,
    }
}
