/*
 * Tells new buildings or spaces apart from refurbishments in envelope requests.
 */
namespace ProcessObjects.Domain.Enums;

public static class ProcessTypeEn
{
    public enum En
    {
        NewBuildingOrSpace,
        Refurbishment,
    }
}
