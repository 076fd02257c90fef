/*
 * Runs the ventilation kernel on one small dwelling, varied per test, and checks the resulting
 * flows. The cases cover an extraction ventilator that outweighs natural flows, distinct results
 * for ducts with clashing or missing ids, ventilators running half the day, the search for
 * bathroom window area against a target air change rate, and the RECS Table52 flow with
 * ventilators off.
 */
using System;
using Ventilation.Domain.Enums;
using Ventilation.Framework.Contracts;
using Xunit;

namespace Ventilation.Framework.Tests
{
	public class VentilationKernelTests
	{
		// a 200 m3 dwelling with two exposed facades, tight windows and one natural extraction duct
		private static VentilationRequest Dwelling(params VentilatorRequest[] ventilators)
		{
			// 24 working hours and a flow factor of 1 keep ventilator flows unweighted and
			// unscaled.
			var request = new VentilationRequest
			{
				UnitVolume = 200,
				UnitHeight = 3,
				UnitCeiling = 2.5,
				UnitNumberFloors = 1,
				NumberExposedFacades = 2,
				BuildingTotalHeight = 10,
				ExternalTemperature = 10,
				IsDefaultWindVelocity = true,
				WindowAndDoorClass4Area = 10,
				MayUseMechanicalSystems = true,
				MechanicalFlowFactor = 1,
				VentilatorsWorkingHours = 24,
			};
			request.Ducts.Add(new DuctRequest { IsExtraction = true, DuctHeight = 1 });
			request.Ventilators.AddRange(ventilators);
			return request;
		}

		[Fact]
		public void Resolve_WithAnExtractionStrongerThanTheNaturalFlows_LetsInTheExtractedFlow()
		{
			// The first ventilator leaves IsExtraction at its default, which the asserts treat as
			// extraction; the second blows 40 m3/h in.
			var request = Dwelling(new VentilatorRequest { Flow = 100 }, new VentilatorRequest { IsExtraction = false, Flow = 40, HasHeatRecovery = true });

			var response = new VentilationKernel().Resolve(request);

			Assert.Equal(100, response.CalculationFlow, 0.01);
			Assert.Equal(0.5, response.CalculationRph, 0.0001);
			Assert.Equal(-100, response.ExtractionFlow);
			Assert.Equal(40, response.InsufflationFlow);
			// the 60 m3/h that the ventilators do not bring in enter through the openings and the duct
			Assert.InRange(Assert.Single(response.DuctsResults).DuctsFlow, 0, 60);
			// 0.3 W per m3/h of each ventilator whose pressure is unknown, all year long
			Assert.Equal(0.042, response.VentilatorsPower, 1e-9);
			// 365 × 24 = 8760 hours, since the ventilators run all day.
			Assert.Equal(0.042 * 8760, response.VentilatorsEnergyUse, 1e-6);
			// half of the 40 m3/h insufflated, over the flow that enters
			Assert.Equal(0.2, response.HeatRecovery, 0.0001);
		}

		[Fact]
		public void EachDuctGetsItsOwnResult_WhenTheCallerNumberedOnlySome()
		{
			var request = Dwelling();
			request.Ducts[0].Id = 1;
			// The second duct keeps Id 0 while the first has 1; however the kernel numbers
			// unnumbered ducts, the two results must stay apart.
			request.Ducts.Add(new DuctRequest { IsExtraction = true, DuctHeight = 1 });

			var results = new VentilationKernel().Resolve(request).DuctsResults;

			Assert.NotEqual(results[0].Id, results[1].Id);
			// two alike ducts carry the same flow out of the dwelling
			Assert.True(results[1].DuctsFlow < 0);
			Assert.Equal(results[0].DuctsFlow, results[1].DuctsFlow);
		}

		[Fact]
		public void VentilatorsWorkingPartOfTheDay_WeighTheFlowsByTheirHours()
		{
			var natural = new VentilationKernel().Resolve(Dwelling());
			var request = Dwelling(new VentilatorRequest { Flow = 100 });
			request.VentilatorsWorkingHours = 12;

			var response = new VentilationKernel().Resolve(request);

			Assert.Equal(100, response.FlowWithVentilators, 0.01);
			Assert.Equal(natural.CalculationFlow, response.FlowWithoutVentilators, 1e-9);
			// 12 of 24 hours gives each flow a weight of one half.
			Assert.Equal((response.FlowWithVentilators + response.FlowWithoutVentilators) / 2, response.CalculationFlow, 1e-9);
			// -100 m3/h over half the day.
			Assert.Equal(-50, response.ExtractionFlow);
			// Power is not weighted: 100 m3/h at 0.3 W is 30 W; only the energy is halved.
			Assert.Equal(0.03, response.VentilatorsPower, 1e-9);
			Assert.Equal(0.03 * 8760 / 2, response.VentilatorsEnergyUse, 1e-6);
		}

		[Fact]
		public void BathroomWindows_OpenOnlyWhatTheTargetAirChangesNeed()
		{
			VentilationResponse ResolveForTarget(double target)
			{
				var request = Dwelling();
				request.AllowBlindBoxAndFrame2 = true;
				request.CanUseBathroomWindows = true;
				request.MaxAreaForBathroomWindow = 100;
				request.NumberBathroomWindows = 2;
				request.BathroomWindowRphTargetValue = target;
				return new VentilationKernel().Resolve(request);
			}

			// A target the natural flow already exceeds opens no window.
			Assert.Equal(0, ResolveForTarget(0.01).BathRoomWindowAreaUsedWithoutVentilators);
			var unreachable = ResolveForTarget(5);
			// Two windows of at most 100 each cap the area at 200, and the rate still falls short.
			Assert.Equal(200, unreachable.BathRoomWindowAreaUsedWithoutVentilators);
			Assert.True(unreachable.CalculationRph < 5);
			var searched = ResolveForTarget(0.6);
			// The found area lies strictly inside the bounds and meets 0.6 within 0.01.
			Assert.InRange(searched.BathRoomWindowAreaUsedWithoutVentilators, 1, 199);
			Assert.Equal(0.6, searched.CalculationRph, 0.01);
		}

		[Fact]
		public void RecsTable52_VentilatorsOffFlowLeavesOutMechanicallyVentilatedSpaces()
		{
			var request = Dwelling(new VentilatorRequest { Flow = 100 });
			request.IsRecs = true;
			request.CalculationMethod = VentilationCalculationMethodEn.En.Table52;
			request.WindowsInSpacesWithMechanicalVentilation.WindowAndDoorClass4Area = 4;
			request.Spaces.Add(new SpaceRequest { Volume = 20 });
			request.Spaces.Add(new SpaceRequest { Volume = 30, HasMechanicalVentilation = true, FacadePermeabilityAndExposureType = FacadePermeabilityAndExposureTypeEn.MediumPermeability });
			var withoutThoseWindows = Dwelling();
			// 10 m2 of class 4 windows minus the 4 in mechanically ventilated spaces leaves 6 for
			// the baseline.
			withoutThoseWindows.WindowAndDoorClass4Area = 6;
			var natural = new VentilationKernel().Resolve(withoutThoseWindows);

			var response = new VentilationKernel().Resolve(request);

			Assert.Equal(100, response.CalculationFlow, 0.01);
			// 0.05 air changes of the unexposed 20 m3 and 0.3 of the mechanically ventilated 30 m3
			Assert.Equal(natural.CalculationFlow + 1 + 9, response.RecsVentilatorsOffCalculationFlow, 1e-6);
		}
	}
}
