using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace BridaTix.Common
{
    /// <summary>
    /// FileUtility
    /// Class used to manage files and folders.
    /// </summary>
    public static class FileUtility
    {
        /// <summary>
        /// returns the version assembly
        /// </summary>
        /// <returns></returns>
        public static Version GetVersion()
        {
            return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
        }

        /// <summary>
        /// Lock object for this class; nothing in the methods here takes it.
        /// </summary>
        private static Object _lock = new Object();

        /// <summary>
        /// GetDownloadFolder
        /// Gets the user's downloads directory.
        /// </summary>
        public static string GetDownloadFolder()
        {
            // KnownFolders resolves the real Downloads location, which can differ from a path
            // built from the user profile.
            return KnownFolders.GetPath(KnownFolder.Downloads);
        }

        /// <summary>
        /// GetMyDocumentsFolder
        /// Gets the user's documents directory.
        /// </summary>
        public static string GetMyDocumentsFolder()
        {
            return KnownFolders.GetPath(KnownFolder.Documents);
        }

        /// <summary>
        /// GetTemporaryFolder
        /// Gets the directory used to store temporary files.
        /// </summary>
        public static string GetTemporaryFolder()
        {
            return System.IO.Path.GetTempPath();
        }

        /// <summary>
        /// EnsureDirectoryExists
        /// Ensures that a directory exists in the underlying file system.
        /// If the directory already exists, the method does nothing.
        /// </summary>
        /// <param name="path">the path to check</param>
        public static void EnsureDirectoryExists(string path)
        {
            DirectoryInfo di = new DirectoryInfo(path);
            if (!di.Exists)
            {
                di.Create();
            }
        }

        /// <summary>
        /// GetUrlFromRelativePath
        /// Obtains the absolute url from relative one making a join of both.
        /// </summary>
        /// <param name="appFolder">the absolute root path</param>
        /// <param name="relativePath">the relative path</param>
        /// <returns>the absolute url from relative one making a join of both</returns>
        public static String GetUrlFromRelativePath(String appFolder, String relativePath)
        {
            // appFolder must be an absolute path or URI, or the Uri constructor throws. If it
            // lacks a trailing separator, its last segment is replaced: base "C:\App" with
            // "Images\a.png" gives "C:\Images\a.png", while "C:\App\" gives "C:\App\Images\a.png".
            Uri baseUri = new Uri(appFolder);
            Uri relativeUri = new Uri(baseUri, relativePath);
            return relativeUri.LocalPath;
        }

        /// <summary>
        /// ReadImageFromRelativePath
        /// Obtains the image bitmap from a relative path.
        /// </summary>
        /// <param name="appFolder">the absolute root path</param>
        /// <param name="relativePath">the relative path</param>
        /// <returns>the image bitmap</returns>
        public static BitmapImage ReadImageFromRelativePath(String appFolder, String relativePath)
        {
            BitmapImage image = new BitmapImage();
            bool success = false;
            // At most 6 attempts, 100 ms apart, each on a new image because BeginInit cannot be
            // repeated; after the last failure an empty, uninitialised BitmapImage is returned.
            int retries = 0;
            while (!success && retries < 6)
            {
                try
                {
                    Uri baseUri = new Uri(appFolder);
                    // Fallback image used when the requested file does not exist; it is resolved
                    // against appFolder in the same way.
                    Uri relativeUri = new Uri(baseUri, "Images\\UsersDefaults\\Generic.png");

                    if (FileUtility.ExistsFile(appFolder, relativePath))
                    {
                        String fileUri = FileUtility.GetUrlFromRelativePath(appFolder, relativePath);
                        relativeUri = new Uri(fileUri);
                    }
                    using (System.IO.FileStream stream = new System.IO.FileStream(relativeUri.LocalPath, System.IO.FileMode.Open))
                    {
                        image.BeginInit();
                        // OnLoad reads the whole image during EndInit, so the stream can be
                        // disposed right after and the file is not held open.
                        image.CacheOption = BitmapCacheOption.OnLoad;
                        image.StreamSource = stream;
                        image.EndInit();
                        // Freezing makes the bitmap read-only and usable from threads other than
                        // the one that created it.
                        image.Freeze();
                    }
                    success = true;
                }
                catch (Exception)
                {
                    success = false;
                    image = new BitmapImage();
                    Thread.Sleep(100);
                    retries++;
                }
            }
            return image;
        }

        /// <summary>
        /// ReadImageFromAbsolutePath
        /// Obtains the image bitmap from an absolute path.
        /// </summary>
        /// <param name="absolutePath">the absolute path</param>
        /// <returns>the image bitmap</returns>
        public static BitmapImage ReadImageFromAbsolutePath(String absolutePath)
        {
            BitmapImage image = new BitmapImage();
            bool success = false;
            // Attempts as in ReadImageFromRelativePath.
            int retries = 0;
            while (!success && retries < 6)
            {
                try
                {
                    Uri imageUri = null;

                    if (File.Exists(absolutePath))
                    {
                        imageUri = new Uri(absolutePath);
                    }

                    // A missing file is not an error: the loop ends and an empty, uninitialised
                    // BitmapImage is returned.
                    if (imageUri != null)
                    {
                        using (System.IO.FileStream stream = new System.IO.FileStream(imageUri.LocalPath, System.IO.FileMode.Open))
                        {
                            image.BeginInit();
                            image.CacheOption = BitmapCacheOption.OnLoad;
                            image.StreamSource = stream;
                            image.EndInit();
                            image.Freeze();
                        }
                    }
                    success = true;
                }
                catch (Exception)
                {
                    success = false;
                    image = new BitmapImage();
                    Thread.Sleep(100);
                    retries++;
                }
            }
            return image;
        }

        /// <summary>
        /// ExistsFile
        /// Checks if a file name exists in the underlying file system.
        /// </summary>
        /// <param name="appFolder">the absolute root path</param>
        /// <param name="filePath">the relative path</param>
        /// <returns>a boolean value indicating if the file name exists in the underlying file system</returns>
        public static bool ExistsFile(String appFolder, String filePath)
        {
            String fileUri = FileUtility.GetUrlFromRelativePath(appFolder, filePath);
            return File.Exists(fileUri);
        }

        /// <summary>
        /// CopyFile
        /// Makes an absolute copy of a relative path
        /// </summary>
        /// <param name="appFolder">the absolute root path</param>
        /// <param name="sourceFile">the relative source file path</param>
        /// <param name="targetFile">the relative target file path</param>
        public static void CopyFile(String appFolder, String sourceFile, String targetFile)
        {
            String sourceFileFull = FileUtility.GetUrlFromRelativePath(appFolder, sourceFile);
            String targetFileFull = FileUtility.GetUrlFromRelativePath(appFolder, targetFile);
            String targetDirectoryName = Path.GetDirectoryName(targetFileFull);
            FileUtility.EnsureDirectoryExists(targetDirectoryName);
            // Overwrites an existing target file; the target folder is created first because
            // File.Copy does not create folders.
            File.Copy(sourceFileFull, targetFileFull, true);
        }

        /// <summary>
        /// SaveBase64Image
        /// Saves a image from a encoded base64 string. 
        /// </summary>
        /// <param name="appFolder">the absolute root path</param>
        /// <param name="relativePath">the relative path</param>
        /// <param name="imageData">the base64 encoded string</param>
        public static void SaveBase64Image(String appFolder, String relativePath, String imageData)
        {
            //Convert base64 encoded string to image:
            byte[] bytes = Convert.FromBase64String(imageData);
            // The stream stays open until the image is disposed at the end, because
            // System.Drawing.Image requires its source stream to stay open for the image's lifetime.
            MemoryStream memoryStream = new MemoryStream(bytes);
            var image = System.Drawing.Image.FromStream(memoryStream);

            // Save file to path:
            bool success = false;
            // At most 6 attempts, one second apart, so a failing save blocks for about 6 seconds;
            // after the last failure the method returns without signalling the error.
            int retries = 0;
            while (!success && retries < 6)
            {

                try
                {
                    String fileUri = FileUtility.GetUrlFromRelativePath(appFolder, relativePath);
                    String directoryName = Path.GetDirectoryName(fileUri);
                    FileUtility.EnsureDirectoryExists(directoryName);
                    // The format is chosen by Image.Save from the image itself, not from the file
                    // extension in relativePath.
                    image.Save(fileUri);
                    success = true;
                }
                catch (Exception)
                {
                    Thread.Sleep(1000);
                    retries++;
                }

            }
            image.Dispose();
            memoryStream.Dispose();
        }

        /// <summary>
        /// SaveBinaryFile
        /// Saves a file from an encoded base64 string.
        /// </summary>
        /// <param name="fullName">the complete path</param>
        /// <param name="data">the base64 encoded string</param>
        public static void SaveBinaryFile(string fullName, string data)
        {
            byte[] bytes = Convert.FromBase64String(data);
            SaveBinaryFile(fullName, bytes);
        }

        /// <summary>
        /// SaveBinaryFile
        /// Saves a file from a byte array.
        /// </summary>
        /// <param name="fullName">the complete path</param>
        /// <param name="data">the byte array</param>
        public static void SaveBinaryFile(string fullName, Byte[] data)
        {
            String directoryName = Path.GetDirectoryName(fullName);
            FileUtility.EnsureDirectoryExists(directoryName);
            //Saving binary file 
            using (FileStream f = File.Create(fullName))
            {
                f.Write(data, 0, data.Length);
            }
        }

        /// <summary>
        /// LoadBinaryFile
        /// Loads a binary file from a file system.
        /// </summary>
        /// <param name="fullName">the complete path</param>
        /// <returns>a byte array representing the binary file</returns>
        public static byte[] LoadBinaryFile(string fullName)
        {
            Byte[] data;

            // FileShare.ReadWrite allows reading a file that another process still has open for
            // writing.
            using (System.IO.FileStream f = System.IO.File.Open(fullName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
            {
                // Convert.ToInt32 throws OverflowException for files of 2 GB or more. A single
                // Read may return fewer bytes than requested; its return value is not checked.
                int length = Convert.ToInt32(f.Length);
                data = new byte[length];
                f.Read(data, 0, length);
            }

            return data;
        }

        /// <summary>
        /// GetFileLength
        /// Obtains the file length for a file name in the underlying file system.
        /// </summary>
        /// <param name="fullName">the complete path</param>
        /// <returns>the size of file in bytes</returns>
        public static long GetFileLength(string fullName)
        {
            // A missing file yields 0, the same as an existing empty file.
            if (!File.Exists(fullName))
                return 0;

            FileInfo fileInfo = new FileInfo(fullName);
            return fileInfo.Length;
        }

        /// <summary>
        /// Gets the name of the file that was requested
        /// </summary>
        /// <param name="fullFileName">The fill filename of the file</param>
        /// <returns>Returns the file name</returns>
        public static string GetFileName(string fullFileName)
        {
            return System.IO.Path.GetFileName(fullFileName);
        }

        /// <summary>
        /// Returns the Directory name
        /// </summary>
        /// <param name="fullFileName">FUll directory path</param>
        /// <returns>A string with the name</returns>
        public static string GetDirectoryName(string fullFileName)
        {
            return System.IO.Path.GetDirectoryName(fullFileName);
        }

        /// <summary>
        /// Method When we need to open a file with the defualt manager of the OS
        /// </summary>
        /// <param name="finalPath">The path where is driven</param>
        public static void OpenFileWithDefaultManager(string finalPath)
        {
            // Opens the path with the program the shell associates with it; it also accepts URLs
            // and executables.
            Process.Start(finalPath);
        }
    }
}
