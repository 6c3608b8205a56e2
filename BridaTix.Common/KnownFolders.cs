/*
 * Resolves the path of the Downloads or Documents folder. On Windows NT it asks the shell for the
 * folder by its known-folder id. If the shell call fails, or the system is not Windows, it falls
 * back to the .NET special folders.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace BridaTix.Common
{
    public enum KnownFolder
    {
        Downloads,
        Documents
    }

    /// <summary>
    /// The user's known folders: asked of the Windows shell, else (other systems) under the home folder.
    /// </summary>
    public static class KnownFolders
    {
        [DllImport("shell32.dll")]
        private static extern int SHGetKnownFolderPath([MarshalAs(UnmanagedType.LPStruct)] Guid rfid, uint dwFlags, IntPtr hToken, [MarshalAs(UnmanagedType.LPWStr)] out string pszPath);

        public static string GetPath(KnownFolder folder)
        {
            Guid id = folder == KnownFolder.Downloads ? new Guid("374DE290-123F-4565-9164-39C4925E467B") : new Guid("FDD39AD0-238F-46AF-ADB4-6C85480369C7");
            string path;
            // A nonzero result from the shell means failure and leads to the fallback. On other
            // platforms the && short-circuits, so the native call is never made.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT && SHGetKnownFolderPath(id, 0, IntPtr.Zero, out path) == 0)
            {
                return path;
            }
            // SpecialFolder has no Downloads entry, so that path is built as a Downloads folder
            // under the user profile.
            return folder == KnownFolder.Documents
                ? Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Downloads");
        }
    }
}
