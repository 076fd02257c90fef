using System.Collections.Generic;
using Ventilation.Domain.Enums;

namespace Ventilation.Framework.Contracts
{
	/// <summary>
	/// Result of one Resolve call. A fresh instance is built on every call.
	/// </summary>
	public class VentilationResponse
	{
		public FacadePartEn.En FacadePart { get; set; }
		public BuildShieldingEn.En Shielding { get; set; }
		/// <summary>
		/// Air flow that enters the unit, in m3/h
		/// </summary>
		public double CalculationFlow { get; set; }
		/// <summary>
		/// Air changes per hour
		/// </summary>
		public double CalculationRph { get; set; }
		/// <summary>
		/// Never positive, because extraction is summed as negative flow.
		/// </summary>
		public double ExtractionFlow { get; set; }
		public double InsufflationFlow { get; set; }
		public double HeatRecovery { get; set; }
		/// <summary>
		/// Yearly energy use of the ventilators, in kWh
		/// </summary>
		public double VentilatorsEnergyUse { get; set; }
		/// <summary>
		/// Power of the ventilators, in kW
		/// </summary>
		public double VentilatorsPower { get; set; }
		public double MechanicalInfiltrationFlow { get; set; }
		public double FlowWithVentilators { get; set; }
		/// <summary>
		/// Equal to FlowWithVentilators unless the ventilators run for less than 24 hours.
		/// </summary>
		public double FlowWithoutVentilators { get; set; }
		public double BathRoomWindowAreaUsedWithVentilators { get; set; }
		public double BathRoomWindowAreaUsedWithoutVentilators { get; set; }
		public double RecsVentilatorsOffCalculationFlow { get; set; }
		public List<VentilatorResponse> VentilatorResults { get; set; } = new List<VentilatorResponse>();
		public List<DuctResponse> DuctsResults { get; set; } = new List<DuctResponse>();
	}
}
