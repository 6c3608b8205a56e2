namespace BridaTix.Updater
{
    using System.Windows;

    /// <summary>
    /// The updater program: it opens the one window that runs the update check.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            new UpdaterWindow().Show();
        }
    }
}
