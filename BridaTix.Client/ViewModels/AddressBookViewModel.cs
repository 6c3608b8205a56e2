/*
 * Holds an address book's ID and name taken from its JSON description, with a Loaded flag that
 * starts false.
 */
using BridaTix.Common.JSON;
using BridaTix.Common.ViewModels;

namespace BridaTix.Client.ViewModels
{
    public class AddressBookViewModel : BaseModel
    {
        public AddressBookViewModel(JSONAPIAbName addressBook)
        {
            ID = addressBook.AbId;
            Name = addressBook.AbName;
            Loaded = false;
        }

        public string ID { get; set; }
        public string Name { get; set; }

        public bool Loaded { get; set; }
    }
}
