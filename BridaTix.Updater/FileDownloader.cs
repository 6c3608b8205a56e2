/*
 * Downloads a file into a subfolder of the system temp directory and reports progress by polling
 * the file's size on disk. The remote size comes first from a HEAD request. The download then runs
 * asynchronously on a WebClient while the calling thread loops, rereading the local length and
 * raising DownloadProgress on each pass. When the loop ends with the local length equal to the
 * remote one, DownloadFinished carries the local path; otherwise the method returns without
 * raising it. Both events run on the thread that called DownloadFile.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;


namespace BridaTix.Updater
{
    public class FileDownloader
    {
        #region Fields

        #endregion

        #region Events

        public event FileDownloadProgressHandler DownloadProgress;

        public event FileDownloadFinishedHandler DownloadFinished;

        #endregion

        #region Methods


        public static string GetTempPath()
        {
            return Path.GetTempPath();
        }

        /// <summary>
        /// Folds each part onto the root with Path.Combine; a rooted part replaces everything
        /// before it, and no parts returns the root unchanged.
        /// </summary>
        public static string GeneratePath(string root, params string[] concatenated)
        {
            string path = root;
            foreach (var nestedPath in concatenated)
            {
                path = Path.Combine(path, nestedPath);
            }

            return path;
        }

        public static void EnsureDirectoryExists(string path)
        {
            DirectoryInfo pathInfo = new DirectoryInfo(path);
            if (!pathInfo.Exists)
            {
                pathInfo.Create();
            }
        }

        public static string GetTempPath(string nestedPath)
        {
            string tempPath = GeneratePath(FileDownloader.GetTempPath(), nestedPath);
            EnsureDirectoryExists(tempPath);
            return tempPath;
        }

        /// <summary>
        /// Asks for headers only; ContentLength is -1 when the server sends no length.
        /// </summary>
        private double CalculateFileSize(string uri)
        {
            var req = (HttpWebRequest)WebRequest.Create(uri);
            req.Method = "HEAD";
            var resp = (HttpWebResponse)req.GetResponse();
            double len = resp.ContentLength;
            resp.Close();

            return len;
        }


        public void DownloadFile(string url)
        {
            string localPath = FileDownloader.GetTempPath("CydeNiaTemp");
            var filename = Path.GetFileName(url);
            var destinationPath = Path.Combine(localPath, filename);

            using (WebClient wc = new WebClient())
            {
                wc.Headers["User-Agent"] = "Mozilla/4.0 (Compatible; Windows NT 5.1; MSIE 6.0) (compatible; MSIE 6.0; Windows NT 5.1; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";
                wc.Headers["Accept-Encoding"] = "gzip";

                // The remote size is read before starting so the polling loop has a target length
                // to stop at.
                var totalFileSize = CalculateFileSize(url);
                wc.DownloadFileAsync(new Uri(url), destinationPath);

                // 1048576 bytes make one MB, so 5242880 bytes shows as "5.00 MB".
                string totalSize = string.Format("{0:F2} MB", Math.Round((totalFileSize / 1048576), 2));

                // get the info
                FileInfo info = new FileInfo(destinationPath);
                bool busy = true;
                while (info.Length != totalFileSize && busy)
                {
                    // read before the file, so that a download that ends still reports its last length
                    busy = wc.IsBusy;
                    info = new FileInfo(destinationPath);

                    // Length is a long and the size a double, so this divides in floating point:
                    // 2621440 of 5242880 bytes gives 50.
                    int percent = (int)((info.Length / totalFileSize) * 100);
                    string downloadedSize = string.Format("{0:F2} MB", Math.Round(((double)info.Length / 1048576), 2));

                    // Notify
                    ProgressEventArgs progressArg = new ProgressEventArgs();
                    progressArg.Percentage = percent;
                    progressArg.Message = downloadedSize + " / " + totalSize;
                    if (DownloadProgress != null)
                    {
                        DownloadProgress(progressArg);
                    }
                }

                // a download that ended short of its size has failed: it is not reported as finished
                if (info.Length != totalFileSize)
                {
                    return;
                }
            }

            // Reached only when the local length matched the remote size; the event carries the
            // local path.
            if (DownloadFinished != null)
            {
                FileDownloadedEventArgs fileDownloadedEventArgs = new FileDownloadedEventArgs();
                fileDownloadedEventArgs.InstallUrl = destinationPath;
                DownloadFinished(fileDownloadedEventArgs);
            }
        }

        #endregion
    }
}
