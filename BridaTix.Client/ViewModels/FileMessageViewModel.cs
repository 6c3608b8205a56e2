/*
 * Chat message view model for a transferred file. It builds the message text, a size label and a
 * file-type category from FileInfo, and tracks downloading and availability flags that change the
 * text and notify bindings. Setting IsDownloading also sets IsAvailable to the opposite value, and
 * the IsAvailable setter raises the Text notification. FileInfo must be set before Text or
 * FileSizeView is read.
 */
using BridaTix.Common;
using BridaTix.Common.Resources;
using BridaTix.Common.ViewModels;
using System;
using System.IO;

namespace BridaTix.Client.ViewModels
{
    public class FileMessageViewModel : MessageViewModel
    {
        /// <summary>
        /// Null until FileInfo is assigned; the FileInfo setter raises no change notification.
        /// </summary>
        private BridaTix.Common.ViewModels.FileData _fileData;
        private bool _isAvailable = false;
        private bool _isDownloading = false;

        public FileMessageViewModel() : base() { }

        public FileData FileInfo
        {
            get
            {
                return _fileData;
            }

            set
            {
                this._fileData = value;
            }
        }

        public bool IsAvailable
        {
            get
            {
                return _isAvailable;
            }

            // Text reads this flag, so both notifications are raised to refresh bound views.
            set
            {
                _isAvailable = value;
                NotifyPropertyChanged("IsAvailable");
                NotifyPropertyChanged("Text");
            }
        }

        /// <summary>
        /// Throws if FileInfo is null.
        /// </summary>
        public string FileSizeView
        {
            get
            {
                string text = "";
                // Below 1 MiB the size is shown in KB, otherwise in MB, rounded to two decimals:
                // 1536 bytes gives "1.5 KB" and 3145728 gives "3 MB"; the decimal separator
                // follows the current culture.
                if (FileInfo.RealFileSize < 1048576)
                {
                    text = string.Format("{0} KB", Math.Round(FileInfo.RealFileSize / 1024.0, 2));
                }
                else if (FileInfo.RealFileSize >= 1048576)
                {
                    text = string.Format("{0} MB", Math.Round(FileInfo.RealFileSize / 1048576.0, 2));
                }
                return text;
            }
        }

        public string FileExtension
        {
            get
            {
                // Path.GetExtension keeps the leading dot, so ".pdf" is returned, while the
                // fallback "bin" has none; a name without an extension gives an empty string.
                if (FileInfo != null && !string.IsNullOrWhiteSpace(FileInfo.FileName))
                {
                    return Path.GetExtension(FileInfo.FileName);
                }
                return "bin";
            }
        }

        public string Extension
        {
            get
            {
                // Removing dots and uppercasing makes ".pdf" and "bin" both usable as case keys;
                // an empty extension falls through to "GENERIC".
                string currExt = FileExtension.ToUpper().Replace(".", "");
                // Groups many extensions into a few category keys: "report.docx" gives "DOC",
                // "clip.mkv" gives "AVI", and unlisted types give "GENERIC".
                switch (currExt)
                {
                    case "AVI":
                    case "MP4":
                    case "MOV":
                    case "MKV":
                    case "MPG":
                    case "MPEG":
                    case "WMV":
                        return "AVI";

                    case "MP3":
                    case "WAV":
                    case "WMA":
                    case "OGG":
                    case "FLAC":
                    case "AAC":
                    case "MID":
                        return "MP3";

                    case "BMP":
                    case "ICO":
                    case "PNG":
                    case "GIF":
                    case "JPG":
                    case "JPEG":
                    case "TIF":
                    case "TIFF":
                        return "BMP";

                    case "HTM":
                    case "HTML":
                        return "HTM";

                    case "DOC":
                    case "DOCX":
                    case "DOCM":
                    case "DOTX":
                    case "DOTM":
                    case "DOCB":
                    case "DOT":
                        return "DOC";

                    case "POT":
                    case "PPS":
                    case "PPTX":
                    case "PPTM":
                    case "PPT":
                        return "PPT";

                    // These three keep their own name as the category.
                    case "BIN":
                    case "PDF":
                    case "XML":
                        return currExt;

                    case "QVW":
                    case "QVD":
                    case "QAR":
                        return "QVW";

                    case "TXT":
                    case "CS":
                    case "JAVA":
                    case "CSS":
                    case "JSON":
                    case "JS":
                    case "DAT":
                    case "CSV":
                    case "TSV":
                        return "TXT";

                    case "XLS":
                    case "XLSX":
                    case "XLT":
                    case "XLSM":
                    case "XLSB":
                    case "XLTX":
                    case "XLA":
                    case "XLAM":
                        return "XLS";

                    case "ZIP":
                    case "GZIP":
                    case "RAR":
                    case "ARJ":
                    case "TAR":
                    case "ISO":
                    case "GZ":
                        return "ZIP";

                    default:
                        return "GENERIC";
                }
            }
        }

        public override string Text
        {
            get
            {
                string desc = FileInfo.FileName + " (" + this.FileSizeView + ")";
                // Only when the file is neither downloading nor available is the Italian
                // transfer-in-progress notice appended to the name and size.
                if (!IsDownloading && !IsAvailable)
                {
                    return (desc + " ...trasferimento in corso... ");
                }
                else
                {
                    return desc;
                }
            }
            // Assignments are ignored, so Text is always computed from FileInfo and the flags.
            set
            {
            }
        }

        public bool IsDownloading
        {
            get
            {
                return _isDownloading;
            }
            // Setting true makes the file unavailable and setting false makes it available, so
            // finishing a download leaves the plain name-and-size text.
            set
            {
                _isDownloading = value;
                NotifyPropertyChanged("IsDownloading");
                IsAvailable = !value;
                NotifyPropertyChanged("IsAvailable");
            }
        }
    }
}
