using System.Windows;

namespace BridaTix.Client
{
    /// <summary>
    /// Placeholder until the client's start is written: only the members other files read.
    /// </summary>
    public partial class App : Application
    {
        public static string AppFolder { get; }

        public static string GetVersion()
        {
            return null;
        }
    }
}
