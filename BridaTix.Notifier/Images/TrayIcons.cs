using System.Drawing;

namespace BridaTix.Notifier.Images
{
    /// <summary>
    /// Tray icons shown by MessageNotifier for the network state. Connected.ico and
    /// Disconnected.ico beside this file are blank placeholder art, embedded in the assembly.
    /// </summary>
    public static class TrayIcons
    {
        public static Icon Connected
        {
            get { return Load("Connected"); }
        }

        public static Icon Disconnected
        {
            get { return Load("Disconnected"); }
        }

        private static Icon Load(string name)
        {
            using (var stream = typeof(TrayIcons).Assembly.GetManifestResourceStream("BridaTix.Notifier.Images." + name + ".ico"))
            {
                return new Icon(stream);
            }
        }
    }
}
