/*
 * Describes a chat room: id, topic, type, date text, oldest message time and unread count.
 */
namespace BridaTix.Common
{
	public interface IChatRoom
	{
        string Id {get;set;}
        string Topic {get;set;}
        string RoomType {get;set;}
        string RoomDate {get;set;}
        string OldestMessageTime { get; set; }
        int UnReadMessages { get; set; }
	}
}
