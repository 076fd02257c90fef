/*
 * Lists facade permeability and exposure types; Unexposed is the first member, so it is the
 * default value of any field of this type.
 */
namespace Ventilation.Domain.Enums
{
	public static class FacadePermeabilityAndExposureTypeEn
	{
		public const En Unexposed = En.Unexposed;
		public const En LowPermeability = En.LowPermeability;
		public const En ComplexFacade = En.ComplexFacade;
		public const En HighPermeability = En.HighPermeability;
		public const En MediumPermeability = En.MediumPermeability;

		public enum En
		{
			Unexposed,
			LowPermeability,
			ComplexFacade,
			HighPermeability,
			MediumPermeability,
		}
	}
}
