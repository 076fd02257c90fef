/*
 * Lists roof inclination bands; constants alias the 17 and 23 percent members.
 */
namespace Ventilation.Domain.Enums
{
	public static class RoofInclinationEn
	{
		public const En Ratio17Percent = En.Ratio17Percent;
		public const En Ratio23Percent = En.Ratio23Percent;

		public enum En
		{
			Ratio17Percent,
			Ratio23Percent,
			RatioAbove23Percent,
		}
	}
}
