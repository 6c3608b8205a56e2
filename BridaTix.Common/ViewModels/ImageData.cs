/*
 * Image variant of FileData. Instead of encrypting, it re-encodes the file as PNG, hashes those
 * PNG bytes with MD5 into lowercase hex, and stores them as Base64. RealFileSize still comes from
 * the original file on disk, while EncryptedFileSize is left unchanged. IsSelected raises a change
 * notification; Name and IsCustom are plain properties.
 */
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace BridaTix.Common.ViewModels
{
    public class ImageData : FileData
    {
        private bool _isSelected;

        public string Name { get; set; }

        public bool IsCustom { get; set; }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                NotifyPropertyChanged("IsSelected");
            }
        }

        public override void CalculateHashes(string basefolder)
        {
            if (!string.IsNullOrEmpty(FileName))
            {
                byte[] bytes;
                string FinalPath = FileUtility.GetUrlFromRelativePath(basefolder, FileName);
                SetRealFileSize(FinalPath);
                // Image.FromFile keeps the file open until it is disposed; the using block
                // releases it before hashing.
                using (Image img = Image.FromFile(FinalPath))
                {
                    using (MemoryStream str = new MemoryStream())
                    {
                        // Because of the re-encoding, HashData and Base64Data describe the PNG
                        // output, not the file as stored.
                        img.Save(str, System.Drawing.Imaging.ImageFormat.Png);
                        bytes = str.ToArray();
                    }
                }

                using (MD5CryptoServiceProvider p = new MD5CryptoServiceProvider())
                {
                    byte[] h = p.ComputeHash(bytes);
                    StringBuilder sBuilder = new StringBuilder();
                    for (int i = 0; i < h.Length; i++)
                    {
                        sBuilder.Append(h[i].ToString("x2").ToLower());
                    }
                    // This uses the public HashData setter, which raises no notification of its
                    // own, hence the explicit call below.
                    HashData = sBuilder.ToString();

                    NotifyPropertyChanged("HashData");
                    SetBase64Data(bytes);
                    bytes = System.Convert.FromBase64String(Base64Data);
                    NotifyPropertyChanged("Base64Data");
                    NotifyPropertyChanged("FileName");
                }
            }
        }
    }
}
