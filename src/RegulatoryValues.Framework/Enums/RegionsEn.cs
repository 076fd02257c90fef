/*
 * Lists the regions an envelope request can be located in.
 */
namespace ProcessObjects.Domain.Enums;

public static class RegionsEn
{
    public enum En
    {
        Mainland,
        Madeira,
        Acores,
    }
}
