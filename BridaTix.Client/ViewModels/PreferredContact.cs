using BridaTix.Common.Models;

namespace BridaTix.Client.ViewModels
{
    /// <summary>
    /// One entry of the "preferred" preference. The entry's format is not in the code: it is read
    /// here as "CTI-ExtNum-PbxID", the '-' separated pieces in the order of IFavouriteContact.
    /// </summary>
    public class PreferredContact : IFavouriteContact
    {
        public PreferredContact(string entry)
        {
            string[] pieces = entry.Split('-');
            CTI = pieces[0];
            if (pieces.Length > 1)
                ExtNum = pieces[1];
            if (pieces.Length > 2)
                PbxID = pieces[2];
        }

        public string CTI { get; set; }

        public string ExtNum { get; set; }

        public string PbxID { get; set; }
    }
}
