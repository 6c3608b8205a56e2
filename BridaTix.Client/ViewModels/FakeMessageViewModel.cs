using System;

namespace BridaTix.Client.ViewModels
{
    /// <summary>
    /// The "sending" placeholder shown while the room waits for its own message to come back; it
    /// sorts after every message.
    /// </summary>
    public class FakeMessageViewModel : MessageViewModel
    {
        public FakeMessageViewModel()
        {
            SentDate = DateTime.MaxValue;
        }
    }
}
