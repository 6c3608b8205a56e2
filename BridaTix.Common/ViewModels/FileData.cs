/*
 * View model for a file addressed relative to a base folder. CalculateHashes loads the file,
 * encrypts it with Encryptor.EncryptFile, and keeps the MD5 of the encrypted bytes as lowercase
 * hex, plus those bytes as Base64. It records both the size on disk and the encrypted size, then
 * raises change notifications for HashData, Base64Data and FileName. Subclasses reuse the
 * protected setters to fill Base64Data and the sizes in their own way. Nothing happens while
 * FileName is null or empty.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using BridaTix.Common.Encryption;

namespace BridaTix.Common.ViewModels
{
    public class FileData : BaseModel
    {
        private long _realFileSize;
        private long _encryptedFileSize;

        private string _fileName = "";

        /// <summary>
        /// Set by CalculateHashes or directly through HashData; the setter raises no change
        /// notification.
        /// </summary>
        private string _hashData = "";

        public string HashData
        {
            get
            {
                return _hashData;
            }
            set
            {
                _hashData = value;
            }
        }

        /// <summary>
        /// Read-only from outside; only SetBase64Data changes it.
        /// </summary>
        private string _base64Data = "";

        public string Base64Data
        {
            get
            {
                return _base64Data;
            }
        }

        public string FileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                _fileName = value;
                NotifyPropertyChanged("FileName");
            }
        }

        /// <summary>
        /// The size setters are public and raise no notification, unlike FileName.
        /// </summary>
        public long RealFileSize
        {
            get { return _realFileSize; }
            set { _realFileSize = value; }
        }

        public long EncryptedFileSize
        {
            get { return _encryptedFileSize; }
            set { _encryptedFileSize = value; }
        }

        protected void SetBase64Data(byte[] bytes)
        {
            _base64Data = Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// Reads the size from the file on disk, not from loaded bytes; FileInfo.Length throws if
        /// the file does not exist.
        /// </summary>
        protected void SetRealFileSize(string finalPath)
        {
            _realFileSize = new FileInfo(finalPath).Length;
        }

        protected void SetEncryptedFileSize(long length)
        {
            _encryptedFileSize = length;
        }

        public virtual void CalculateHashes(string basefolder)
        {
            if (!String.IsNullOrEmpty(FileName))
            {
                string FinalPath = FileUtility.GetUrlFromRelativePath(basefolder, FileName);
                byte[] bytes = FileUtility.LoadBinaryFile(FinalPath);
                SetRealFileSize(FinalPath);
                byte[] EncryptedBytes = Encryptor.EncryptFile(bytes);
                SetEncryptedFileSize(EncryptedBytes.Length);
                // The hash is taken over the encrypted bytes, so HashData identifies the encrypted
                // content, not the plain file.
                byte[] h;
                using (MD5CryptoServiceProvider p = new MD5CryptoServiceProvider())
                    h = p.ComputeHash(EncryptedBytes);
                StringBuilder sBuilder = new StringBuilder();

                // Each byte becomes two hex digits, so the 16-byte MD5 gives a 32-character
                // string, e.g. byte 0x0A becomes "0a".
                for (int i = 0; i < h.Length; i++)
                {
                    sBuilder.Append(h[i].ToString("x2").ToLower());
                }

                _hashData = sBuilder.ToString();
                NotifyPropertyChanged("HashData");


                // Base64Data holds the same encrypted bytes that the hash was computed over.
                SetBase64Data(EncryptedBytes);
                NotifyPropertyChanged("Base64Data");
                NotifyPropertyChanged("FileName");
            }
        }

        /// <summary>
        /// Returns the length FileUtility reports for the resolved path, or 0 when FileName is null
        /// or empty. It does not touch the hash or Base64 state.
        /// </summary>
        public long GatherFileInfo(string basefolder)
        {
            if (!String.IsNullOrEmpty(FileName))
            {
                string FinalPath = FileUtility.GetUrlFromRelativePath(basefolder, FileName);
                return FileUtility.GetFileLength(FinalPath);
            }
            return 0;
        }
    }
}
