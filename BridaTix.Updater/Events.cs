/*
 * Declares the argument types and delegate signatures the updater raises for download progress,
 * download completion and network checks.
 */
namespace BridaTix.Updater
{
    using System.Net.NetworkInformation;
    using System.Windows.Threading;
    using BridaTix.Updater;

    public class ProgressEventArgs
    {
        #region Properties

        public int Percentage { get; set; }

        public string Message { get; set; }

        #endregion
    }

    public class FileDownloadedEventArgs
    {
        /// <summary>
        /// FileDownloader fills this with the local path of the downloaded file.
        /// </summary>
        public string InstallUrl { get; set; }
    }

    public delegate void NetworkAvailableHandler(NetworkCheckEventArgs e);

    public delegate void FileDownloadProgressHandler(ProgressEventArgs e);

    public delegate void FileDownloadFinishedHandler(FileDownloadedEventArgs e);

}
