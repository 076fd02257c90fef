/*
 * Lists what can lie on the other side of an envelope element.
 */
namespace ProcessObjects.Domain.Enums;

public static class SurroundingPlaceEn
{
    public enum En
    {
        Exterior,
        Interior,
        Other,
    }
}
