/*
 * Declares the JSONRequest wrapper whose payload is a list of JSONContact, tagged
 * RequestType.Contacts_list.
 */
using System.Collections.Generic;

namespace BridaTix.Common.JSON
{
    public class JSONContactsListResponse : JSONRequest<List<JSONContact>>
    {
        public JSONContactsListResponse()
            : base(RequestType.Contacts_list)
        {

        }
    }
}
