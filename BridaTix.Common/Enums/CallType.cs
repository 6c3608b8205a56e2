/*
 * Call directions whose StringValue attributes give one-letter codes; InternalIncoming has no code
 * attached.
 */
namespace BridaTix.Common.Enums
{
    public enum CallType
    {
        [StringValue("I")]
        Incoming,
        [StringValue("O")]
        Outcoming,
        [StringValue("X")]
        Internal,
        [StringValue("C")]
        ExternalCallback,
        [StringValue("Y")]
        InternalCallback,
        [StringValue("D")]
        TwoExternalCallback,
        InternalIncoming
    }
}
