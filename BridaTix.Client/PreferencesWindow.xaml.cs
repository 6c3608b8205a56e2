/*
 * Preferences dialog whose choices take effect as soon as an item is checked, with no save step.
 * On load it binds both image lists from ImagesHolder and reads the current startup registration
 * into the checkbox. Each handler writes straight to Core or StartUpManager, and OK only closes
 * the window.
 */
using System.Windows;
using BridaTix.Common.ViewModels;

namespace BridaTix.Client
{
    /// <summary>
    /// Chat background, the user's picture from the default contact images, and start with Windows.
    /// </summary>
    public partial class PreferencesWindow : BridaTixWindow
    {
        public PreferencesWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LstBackgrounds.ItemsSource = ImagesHolder.Backgrounds;
            LstContactImages.ItemsSource = ImagesHolder.ContactImages;
            ChkStartUp.IsChecked = StartUpManager.HasApplicationToCurrentUserStartup();
        }

        private void Background_Checked(object sender, RoutedEventArgs e)
        {
            // The checked element's DataContext is the list item; anything that is not an
            // ImageData is ignored.
            var image = ((FrameworkElement)e.OriginalSource).DataContext as ImageData;
            if (image != null)
            {
                // Both the value Core uses now and the one in Core.Preferences are set.
                Core.ChatBackgroundImage = image.FileName;
                Core.Preferences.ChatBackgroundImage = image.FileName;
            }
        }

        private void ContactImage_Checked(object sender, RoutedEventArgs e)
        {
            var image = ((FrameworkElement)e.OriginalSource).DataContext as ImageData;
            if (image != null)
            {
                // Hashes are computed against the application folder before the image is handed to
                // Core.
                image.CalculateHashes(App.AppFolder);
                Core.SetUserImage(image);
            }
        }

        private void ChkStartUp_Click(object sender, RoutedEventArgs e)
        {
            if (ChkStartUp.IsChecked == true)
                StartUpManager.AddApplicationToCurrentUserStartup();
            else
                StartUpManager.RemoveApplicationFromCurrentUserStartup();
        }

        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
