/*
 * Lists the two functions a technical system's efficiency is asked for.
 */
namespace ProcessObjects.Domain.Enums;

public static class TechnicalSystemFunctionEn
{
    public enum En
    {
        Heating,
        Cooling,
    }
}
