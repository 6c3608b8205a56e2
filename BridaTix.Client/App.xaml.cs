using System;
using System.IO;
using System.Windows;
using BridaTix.Client.Utilities;
using BridaTix.Core;
using BridaTix.Notifier;
using H.NotifyIcon;
using log4net.Config;

namespace BridaTix.Client
{
    /// <summary>
    /// The program's start: logging from the config, the core, the main window and the tray icon.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>The program's folder, absolute and ending with a separator.</summary>
        public static string AppFolder
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        public static string GetVersion()
        {
            return typeof(App).Assembly.GetName().Version.ToString();
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            XmlConfigurator.Configure();
            // The monitor's timers belong to the thread that first touches it: this one.
            NetworkMonitor.StartMonitoring();

            string dataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BridaTix");
            var core = new CoreManager(AppFolder, dataFolder);
            var window = new NewUserWindow();
            MainWindow = window;
            window.AssigneCore(core);

            var icon = new TaskbarIcon() { ToolTipText = "BridaTix", LeftClickCommand = new ActivateMainWindow() };
            icon.ForceCreate(false);
            MessageNotifier.SetNotifyIcon(icon);

            window.Show();
        }
    }
}
