/*
 * Read-only path box with a browse button, built in code rather than XAML; the path lives only in
 * the text box.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace BridaTix.Client.UserControls
{
    /// <summary>
    /// Shows the chosen file's path and a browse button that picks it with the open-file dialog.
    /// </summary>
    public class FileSelector : UserControl
    {
        private readonly TextBox _fileName = new TextBox() { IsReadOnly = true };

        public FileSelector()
        {
            Button browse = new Button() { Content = "...", Margin = new Thickness(2, 0, 0, 0) };
            browse.Click += (sender, e) =>
            {
                OpenFileDialog dialog = new OpenFileDialog();
                // Cancelling the dialog leaves the current path unchanged.
                if (dialog.ShowDialog() == true)
                    FileName = dialog.FileName;
            };

            DockPanel panel = new DockPanel();
            // The button is docked right before the text box is added, so the text box, as the
            // last child, fills the rest of the row.
            DockPanel.SetDock(browse, Dock.Right);
            panel.Children.Add(browse);
            panel.Children.Add(_fileName);
            Content = panel;
        }

        public string FileName
        {
            get { return _fileName.Text; }
            set { _fileName.Text = value; }
        }
    }
}
