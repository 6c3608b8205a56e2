/*
 * Carries received JSON text as a plain string in one settable property.
 */
namespace BridaTix.Common
{
    public class ReceivedJSONEventArgs
    {
        public string ReceivedJSON { get; set; }
    }
}
