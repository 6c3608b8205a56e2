/*
 * Owns one collection of open chats, created with the object and never replaced, so bindings to
 * ActiveChats stay valid.
 */
using BridaTix.Common.Types;

namespace BridaTix.Client.ViewModels
{
    /// <summary>
    /// The open chats shown as tabs.
    /// </summary>
    public class ChatsViewModel
    {
        private MTObservableCollection<ChatViewModel> _activeChats = new MTObservableCollection<ChatViewModel>();

        public MTObservableCollection<ChatViewModel> ActiveChats
        {
            get { return _activeChats; }
        }

        public void ExecuteCloseChat(ChatViewModel chat)
        {
            ActiveChats.Remove(chat);
        }
    }
}
