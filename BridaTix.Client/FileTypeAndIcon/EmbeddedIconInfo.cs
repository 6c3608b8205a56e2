/*
 * Pairs a file name with an icon index in a plain value type.
 */
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Interop;
using Microsoft.Win32;

namespace FileTypeAndIcon
{
    public struct EmbeddedIconInfo
    {
        public string FileName;
        public int IconIndex;
    }
}
