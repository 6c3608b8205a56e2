/*
 * Holds small client helpers: an event-args type carrying extensions, a command that reopens the
 * main window, and FocusHolder. FocusHolder is static state through which a chat view asks that
 * its message box be focused on a later layout pass.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using BridaTix.Common;
using BridaTix.Common.JSON;

namespace BridaTix.Client
{
    public class ExtensionSelectionEventArgs
    {
        public List<JSONExtension> AvailableExtensions { get; set; }
    }

    public class ContactsListEventArgs
    {
    }

    public class ActivateMainWindow : ICommand
    {
        public void Execute(object parameter)
        {
            // Does nothing when the main window is absent or is not a NewUserWindow; CanExecute
            // always allows the call.
            NewUserWindow window = Application.Current.MainWindow as NewUserWindow;
            if (window != null)
            {
                window.ActionOpen(false);
            }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public event EventHandler CanExecuteChanged;
    }

    public static class FocusHolder
    {
        public static FocusTarget _target;
        public static bool _done;

        public static FocusTarget Target
        {
            get { return _target; }
            set
            {
                // Assigning a target re-arms the request: Done goes back to false so the next
                // layout pass can act on it.
                _target = value;
                Done = false;
            }
        }
        public static BridaTix.Client.ViewModels.ChatViewModel  CurrentChat { get; set; }
        public static bool Done
        {
            get
            {
                return _done;
            }
            set
            {
                _done = value;
                // Marking the request done also drops the chat it was meant for, so no view
                // matches it afterwards.
                if (value)
                {
                    CurrentChat = null;
                }
            }
        }
    }

}
