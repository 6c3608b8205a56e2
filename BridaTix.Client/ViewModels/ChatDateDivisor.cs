using BridaTix.Common;

namespace BridaTix.Client.ViewModels
{
    /// <summary>
    /// The divider in front of a day's messages; its SentDate is that day at midnight.
    /// </summary>
    public class ChatDateDivisor : MessageViewModel
    {
        public override string SentDateView
        {
            get { return DateUtility.DateFormatDate(SentDate); }
        }
    }
}
