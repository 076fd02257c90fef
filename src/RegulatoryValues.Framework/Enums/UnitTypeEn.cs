/*
 * Tells residential units apart from non-residential ones in envelope requests.
 */
namespace ProcessObjects.Domain.Enums;

public static class UnitTypeEn
{
    public enum En
    {
        Residential,
        NonResidential,
    }
}
