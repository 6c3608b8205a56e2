/*
 * Makes the whole control act as one selectable option. Releasing the left button anywhere inside
 * it checks RbtSelection, and checking RbtSelection raises the control's own bubbling Checked
 * event for ancestors to handle. Both steps do nothing while the control is disabled.
 */
namespace BridaTix.Client.UserControls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for BackgroundImage.xaml
    /// </summary>
    public partial class BackgroundImage : UserControl
    {
        #region Events Declaration

        public event RoutedEventHandler Checked
        {
            add { AddHandler(CheckedEvent, value); }
            remove { RemoveHandler(CheckedEvent, value); }
        }

        #endregion
        #region Event routing

        public static readonly RoutedEvent CheckedEvent = EventManager.RegisterRoutedEvent(
            "Checked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(BackgroundImage));

        #endregion

        public BackgroundImage()
        {
            this.InitializeComponent();
        }

        private void UIElement_OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.IsEnabled)
            {
                // Checked only fires when IsChecked actually changes, so releasing over a control
                // that is already selected raises nothing.
                RbtSelection.IsChecked = true;
            }
        }

        private void RbtSelection_Checked(object sender, RoutedEventArgs e)
        {
            if (this.IsEnabled)
            {
                RoutedEventArgs eventArgs = new RoutedEventArgs(CheckedEvent);
                // Source is set to the sender, RbtSelection, instead of defaulting to this
                // control.
                eventArgs.Source = sender;
                RaiseEvent(eventArgs);
            }
        }
    }
}
