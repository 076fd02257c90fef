/*
 * Chooses between the standard ventilation calculation and the Table52 method.
 */
namespace Ventilation.Domain.Enums
{
	public static class VentilationCalculationMethodEn
	{
		public enum En
		{
			Standard,
			Table52,
		}
	}
}
