/*
 * Tells Madeira terrain apart from any other terrain region.
 */
namespace Ventilation.Domain.Enums
{
	public static class TerrainRegionEn
	{
		public const En Madeira = En.Madeira;

		public enum En
		{
			Other,
			Madeira,
		}
	}
}
