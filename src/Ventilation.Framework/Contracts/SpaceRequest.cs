/*
 * One space for the RECS pass: unexposed or mechanically ventilated spaces leave the unit volume
 * and come back as per-volume flows.
 */
using Ventilation.Domain.Enums;

namespace Ventilation.Framework.Contracts
{
	public class SpaceRequest
	{
		public FacadePermeabilityAndExposureTypeEn.En FacadePermeabilityAndExposureType { get; set; } = FacadePermeabilityAndExposureTypeEn.Unexposed;
		public bool HasMechanicalVentilation { get; set; }
		public double Volume { get; set; }
	}
}
