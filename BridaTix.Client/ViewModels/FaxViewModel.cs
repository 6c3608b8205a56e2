/*
 * Describes one fax, either empty or built from an API record, which is always marked as received.
 * The download flag comes from whether FullPath names a file that exists when the path is
 * assigned.
 */
using BridaTix.Common;
using BridaTix.Common.JSON;
using BridaTix.Common.ViewModels;
using System;
using Newtonsoft.Json;
using System.IO;

namespace BridaTix.Client.ViewModels
{
    public class FaxViewModel : BaseModel
    {
        private bool _isDownloaded = false;
        private string _fullPath = string.Empty;

        public FaxViewModel()
		{

		}

        public FaxViewModel(JSONAPIFaxFields jsonFax)
        {
            this.ID = jsonFax.FaxId;
            this.CallerID = jsonFax.CallerId;
            // The API date string is turned into a DateTime by DateUtility.DateFormatNumbers.
            this.FaxDate = DateUtility.DateFormatNumbers(jsonFax.FaxDate);
            this.IsReceived = true;
        }

        public string ID { get; set; }
        public string CallerID { get; set; }
        public DateTime FaxDate { get; set; }
        public bool IsReceived { get; set; }

        public bool IsDowloaded
        {
            get
            {
                return _isDownloaded;
            }
        }

        public string FullPath
        {
            get
            {
                return _fullPath;
            }
            set
            {
                // The value must not be null, since Trim is called on it.
                _fullPath = value.Trim();
                // The file is checked only at assignment, and the flag is only ever set to true:
                // an empty or missing path assigned later leaves IsDowloaded true.
                if (!string.IsNullOrEmpty(_fullPath) && File.Exists(_fullPath))
                {
                    _isDownloaded = true;
                }
            }
        }

        public string FaxDateView
        {
            get
            {
                // Recomputed from FaxDate on every read, without change notification.
                return DateUtility.DateFormatDate(FaxDate);
            }
        }

		public string Data { get; set; }
        public string FileName { get; set; }
    }
}
