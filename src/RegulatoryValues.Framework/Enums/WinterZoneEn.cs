/*
 * Lists the three winter climate zones used by envelope lookups.
 */
namespace ProcessObjects.Domain.Enums;

public static class WinterZoneEn
{
    public enum En
    {
        Zone1,
        Zone2,
        Zone3,
    }
}
