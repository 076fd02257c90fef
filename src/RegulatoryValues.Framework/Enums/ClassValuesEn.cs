/*
 * Lists the classes used to pick minimal technical system efficiencies.
 */
namespace ProcessObjects.Domain.Enums;

public static class ClassValuesEn
{
    public enum En
    {
        PlusPlusPlus,
        PlusPlus,
        Plus,
        A,
        B,
        C,
        D,
        E,
    }
}
