/*
 * Kinds of counter: favourites, PBXs, contacts, conferences, fax and calls.
 */
namespace BridaTix.Common
{
    public enum CounterType
    {
        Favourites,
        PBXs,
        Contacts,
        Conferences,
        FAX,
        Calls
    }
}
