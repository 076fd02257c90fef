/*
 * Lists duct pressure loss bands in steps of 25, with constants aliasing each band.
 */
namespace Ventilation.Domain.Enums
{
	public static class DuctPressureLossEn
	{
		public const En Losses0to25 = En.Losses0to25;
		public const En Losses25to50 = En.Losses25to50;
		public const En Losses50to75 = En.Losses50to75;

		public enum En
		{
			Losses0to25,
			Losses25to50,
			Losses50to75,
		}
	}
}
