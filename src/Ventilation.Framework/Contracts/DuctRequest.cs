/*
 * Describes one roof duct for VentilationKernel: pressure-loss class and roof inclination pick
 * coefficients, DuctHeight and NumberEquals size its flow, and IsExtraction sets its direction.
 */
using Ventilation.Domain.Enums;

namespace Ventilation.Framework.Contracts
{
	public class DuctRequest
	{
		public int Id { get; set; } = -1;
		public DuctPressureLossEn.En PressureLoss { get; set; } = DuctPressureLossEn.Losses50to75;
		public RoofInclinationEn.En RoofInclination { get; set; } = RoofInclinationEn.Ratio17Percent;
		public double DuctHeight { get; set; } = 0;
		public int NumberEquals { get; set; } = 1;
		public bool IsExtraction { get; set; } = false;
	}
}
