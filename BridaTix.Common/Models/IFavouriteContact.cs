/*
 * A favourite entry identified by CTI, extension number and PBX id.
 */
using BridaTix.Common.Resources;

namespace BridaTix.Common.Models
{
    public interface IFavouriteContact
    {
        string CTI { get; set; }

        string ExtNum { get; set; }

        string PbxID { get; set; }


    }
}
