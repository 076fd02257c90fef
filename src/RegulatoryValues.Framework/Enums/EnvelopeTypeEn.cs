/*
 * Lists the envelope element kinds whose regulatory U-values are looked up.
 */
namespace ProcessObjects.Domain.Enums;

public static class EnvelopeTypeEn
{
    public enum En
    {
        OpaqueEnvelope,
        Window,
        PtpWallLowPermanence,
        PtpWallHighPermanence,
        ZoneSeparationWall,
        InEnvelopeWall,
    }
}
