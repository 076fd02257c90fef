/*
 * Lists two orientations, with constants so callers can skip the nested enum.
 */
namespace ProcessObjects.Domain.Enums;

public static class OrientationEn
{
    public const En North = En.North;
    public const En South = En.South;

    public enum En
    {
        North,
        South,
    }
}
