/*
 * Holds per-CTI flags and an unread message count as public mutable fields.
 */
namespace BridaTix.Common.Types
{
    public class CTICounter
    {
        public string CTI;
        public bool IsPBX;
        public bool IsContact;
        public bool IsFavourite;
        public int UnreadMessages;
    }
}
