/*
 * Lists terrain roughness kinds, with constants for urbanized and forest terrain.
 */
namespace Ventilation.Domain.Enums
{
	public static class TerrainRoughnessEn
	{
		public const En Urbanized = En.Urbanized;
		public const En Forest = En.Forest;

		public enum En
		{
			OpenTerrain,
			Urbanized,
			Forest,
		}
	}
}
