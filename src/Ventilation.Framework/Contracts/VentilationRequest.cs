/*
 * Describes one dwelling or unit for the ventilation calculation: its ventilators, ducts and
 * spaces, geometry, wind exposure, window and door areas by class, bathroom window options and how
 * mechanical systems run. The three lists start empty so callers can add items directly, and
 * WindowsInSpacesWithMechanicalVentilation starts as an empty set of areas rather than null.
 */
using System.Collections.Generic;
using Ventilation.Domain.Enums;

namespace Ventilation.Framework.Contracts
{
	public class VentilationRequest
	{
		public List<VentilatorRequest> Ventilators { get; set; } = new List<VentilatorRequest>();
		public List<DuctRequest> Ducts { get; set; } = new List<DuctRequest>();
		public List<SpaceRequest> Spaces { get; set; } = new List<SpaceRequest>();
		/// <summary>
		/// The tests divide the calculation flow by this volume to get air changes per hour, so 100
		/// m3/h over 200 m3 is 0.5.
		/// </summary>
		public double UnitVolume { get; set; }
		public double UnitHeight { get; set; }
		public double UnitCeiling { get; set; }
		public int UnitNumberFloors { get; set; }
		public int NumberExposedFacades { get; set; }
		public double BuildingTotalHeight { get; set; }
		public bool ExistsObstacles { get; set; }
		public double ObstaclesHeight { get; set; }
		public double DistanceToObstacles { get; set; }
		public double ExternalTemperature { get; set; }
		public TerrainRoughnessEn.En TerrainRoughness { get; set; }
		public TerrainRegionEn.En TerrainRegion { get; set; }
		public bool IsDefaultWindVelocity { get; set; }
		public double WindVelocity10MSet { get; set; }
		public double WindowAndDoorClass0Area { get; set; }
		public double WindowAndDoorClass1Area { get; set; }
		public double WindowAndDoorClass2Area { get; set; }
		public double WindowAndDoorClass3Area { get; set; }
		public double WindowAndDoorClass4Area { get; set; }
		public double WindowAreaShutterBoxHighPermeable { get; set; }
		public double WindowAreaShutterBoxLowPermeable { get; set; }
		/// <summary>
		/// Area of the fixed openings, in cm2
		/// </summary>
		public double FixedOpeningsArea { get; set; }
		public double A2RegOpeningsFlow { get; set; }
		public double A10RegOpeningsFlow { get; set; }
		public double A20RegOpeningsFlow { get; set; }
		public bool AllowBlindBoxAndFrame2 { get; set; }
		public bool WasMeasuredN50 { get; set; }
		public double N50 { get; set; }
		public bool CanUseBathroomWindows { get; set; }
		/// <summary>
		/// A per-window cap: in the tests two windows with 100 each let at most 200 be opened.
		/// </summary>
		public double MaxAreaForBathroomWindow { get; set; }
		public int NumberBathroomWindows { get; set; }
		/// <summary>
		/// Air changes per hour that opening bathroom windows aims for; the tests expect no opening
		/// when natural flows already reach it.
		/// </summary>
		public double BathroomWindowRphTargetValue { get; set; }
		public bool MayUseMechanicalSystems { get; set; }
		public double MechanicalFlowFactor { get; set; }
		/// <summary>
		/// Hours a day the ventilators run; in the tests 12 of 24 weighs flows with and without
		/// ventilators equally.
		/// </summary>
		public double VentilatorsWorkingHours { get; set; }
		public bool HasHybridVentilation { get; set; }
		public bool IsExistingBuilding { get; set; }
		public bool VentilatorConsumptionJuly2021 { get; set; }
		public bool IsRecs { get; set; }
		public VentilationCalculationMethodEn.En CalculationMethod { get; set; }
		/// <summary>
		/// Window areas of the spaces with mechanical ventilation, left out of the RECS ventilators-off flow
		/// </summary>
		public WindowAreasRequest WindowsInSpacesWithMechanicalVentilation { get; set; } = new WindowAreasRequest();
	}
}
