/*
 * Views an active call can show; NotApplicable is -1.
 */
namespace BridaTix.Common
{
    public enum CallActiveViewActions
    {
        Home = 0,

        CallForwarding = 1,

        NotApplicable = -1
    }
}
