/*
 * Lists facade heights low, medium and high, with shorthand constants for each.
 */
namespace Ventilation.Domain.Enums
{
	public static class FacadePartEn
	{
		public const En Low = En.Low;
		public const En Medium = En.Medium;
		public const En High = En.High;

		public enum En
		{
			Low,
			Medium,
			High,
		}
	}
}
