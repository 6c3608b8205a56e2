using System.Windows.Controls;

namespace BridaTix.Client.UserControls
{
    /// <summary>
    /// The button of every control's toolbar: a Button, so Click and ButtonBase.Click triggers work.
    /// </summary>
    public class ImageButton : Button
    {
    }
}
