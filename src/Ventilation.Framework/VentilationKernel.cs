/*
 * Computes a unit's ventilation flow from wind and stack pressures across facade openings and roof
 * ducts, plus mechanical fans. Resolve classifies the facade height and obstacle shielding and
 * sums the fan flows. CalculateFlow then searches for the internal pressure at which signed
 * inflows and outflows balance, and reports the sum of inflows and that sum per unit volume.
 * ResolvePartialSolution can bisect the extra bathroom window area needed to reach a target rate.
 * When fans run other than 24 hours, a ventilated and a fan-free solution are blended by the
 * running fraction, and a RECS Table52 request gets a further pass. All working state lives in
 * fields, and several steps write back into the request.
 */
using System;
using ProcessObjects.Framework;
using Ventilation.Domain.Enums;
using Ventilation.Framework.Contracts;
using OrientationEn = ProcessObjects.Domain.Enums.OrientationEn;

namespace Ventilation.Framework
{
	public class VentilationKernel
	{
		/// <summary>
		/// Every private method reads these two fields, so one kernel instance can serve only one
		/// Resolve call at a time.
		/// </summary>
		private VentilationResponse _response;
		private VentilationRequest _request;
		private const double Tref = 273.15 + 10;
		private const double RarRef = 1.22;
		/// <summary>
		/// Interior air temperature in °C; GetRarInt is the only reader.
		/// </summary>
		private const double Tint = 18;
		/// <summary>
		/// Set by CalculateInternalPressure and read by every opening and duct flow, so it must be
		/// solved before those flows are summed.
		/// </summary>
		private double _internalPressure;
		/// <summary>
		/// Kept as a negative sum, while _insufflationFlow is positive; both are zero whenever
		/// mechanical systems are disabled.
		/// </summary>
		private double _extractionFlow;
		private double _insufflationFlow;
		/// <summary>
		/// When true, CalculateFlow strips mechanically ventilated and unexposed spaces and leaves
		/// the main results alone.
		/// </summary>
		private bool _recsCalculationTable61;

		public VentilationResponse Resolve(VentilationRequest request)
		{
			// Reset here because the RECS pass at the end of an earlier call leaves it true.
			_recsCalculationTable61 = false;
			_request = request;
			_response = new VentilationResponse();
			// Ids must exist before CalculateFlow looks up duct responses by Id.
			CreateVentilatorsAndDuctsResponses();
			//Fachada
			CalculateFacadePart();
			//Sombréamento
			CalculateBuildingShield();
			// Stays true unless there are ventilators whose working hours differ from 24; in that
			// case a fan-free solution is blended in below.
			bool needToCalculateInfiltration = true;
			//Caudal de extração
			//Caudal de insulflação
			if (_request.Ventilators.Count == 0)
			{
				_request.MayUseMechanicalSystems = false;
			}
			else if (!_request.VentilatorsWorkingHours.AreEqual(24))
			{
				needToCalculateInfiltration = false;
			}
			else if (_request.VentilatorsWorkingHours.NearZero())
			{
				needToCalculateInfiltration = true;
				_request.MayUseMechanicalSystems = false;
			}

			// Fan flows are part of the pressure balance, so they must be set before
			// ResolvePartialSolution.
			CalculateExtractionFlow();
			CalculateInsufflationFlow();
			ResolvePartialSolution();

			#region RESPOSTA
			// HeatRecovery and MechanicalInfiltrationFlow divide by or subtract CalculationFlow,
			// so they must come after ResolvePartialSolution.
			_response.HeatRecovery = GetHeatRecovery();
			_response.VentilatorsEnergyUse = GetVentilatorsEnergyUse();
			_response.MechanicalInfiltrationFlow = GetMechanicalInfiltrationFlow();
			_response.VentilatorsPower = GetVentilatorsPowerEstimate();
			double flowForLogVentilatorsWithInfiltration = _response.CalculationFlow;
			double flowForLogVentilatorsNoInfiltration = _response.CalculationFlow;
			// For part-day operation the fan-on results are kept, the unit is solved again with
			// mechanical systems off, and the two are weighted by k.
			if (needToCalculateInfiltration == false)
			{
				double heatRecoveryCalc = _response.HeatRecovery;
				double ventilatorsEnergyUseCalc = _response.VentilatorsEnergyUse;
				double mechanicalInfiltrationFlowCalc = _response.MechanicalInfiltrationFlow;
				double ventilatorsPowerCalc = _response.VentilatorsPower;
				double extractionFlowCalc = _response.ExtractionFlow;
				double insufflationFlowCalc = _response.InsufflationFlow;
				double bathRoomWindowAreaUsedWithVentilators = _response.BathRoomWindowAreaUsedWithVentilators;
				_response = new VentilationResponse();
				CreateVentilatorsAndDuctsResponses();
				// Running fraction of the day: 12 hours gives k = 0.5, so the reported flow is
				// half the ventilated flow plus half the natural one.
				double k = _request.VentilatorsWorkingHours / 24;
				bool useMechanicalSystems = _request.MayUseMechanicalSystems;
				// Flows are zeroed directly because CalculateExtractionFlow and
				// CalculateInsufflationFlow are not called again in this branch.
				_request.MayUseMechanicalSystems = false;
				_extractionFlow = 0;
				_insufflationFlow = 0;
				ResolvePartialSolution();
				flowForLogVentilatorsNoInfiltration = _response.CalculationFlow;
				_response.MechanicalInfiltrationFlow = mechanicalInfiltrationFlowCalc * k + GetMechanicalInfiltrationFlow() * (1 - k);
				_response.CalculationFlow = flowForLogVentilatorsWithInfiltration * k + _response.CalculationFlow * (1 - k);
				_response.CalculationRph = _response.CalculationFlow / _request.UnitVolume;
				// Fan quantities exist only while fans run, so they scale by k alone; the power
				// figure is kept unscaled.
				_response.HeatRecovery = heatRecoveryCalc * k;
				_response.VentilatorsEnergyUse = ventilatorsEnergyUseCalc * k;
				_response.ExtractionFlow = extractionFlowCalc * k;
				_response.InsufflationFlow = insufflationFlowCalc * k;
				_response.VentilatorsPower = ventilatorsPowerCalc;
				_response.BathRoomWindowAreaUsedWithVentilators = bathRoomWindowAreaUsedWithVentilators;
				// Restores the caller's flag, which was cleared only for the natural pass.
				_request.MayUseMechanicalSystems = useMechanicalSystems;
			}
			// Without blending, both fields hold the same ventilated flow.
			_response.FlowWithVentilators = flowForLogVentilatorsWithInfiltration;
			_response.FlowWithoutVentilators = flowForLogVentilatorsNoInfiltration;
			// This pass only fills RecsVentilatorsOffCalculationFlow and the duct responses'
			// DuctsFlow, but it also changes window areas and UnitVolume in the request.
			if (_request.IsRecs && _request.CalculationMethod == VentilationCalculationMethodEn.En.Table52)
			{
				_recsCalculationTable61 = true;
				CalculateFlow();
			}
			#endregion RESPOSTA
			return _response;
		}

		/// <summary>
		/// Without the bathroom window option this only computes the flow; with it, it searches for
		/// the window area, added to FixedOpeningsArea, that brings the rate to
		/// BathroomWindowRphTargetValue.
		/// </summary>
		private void ResolvePartialSolution()
		{
			CalculateFlow();
			if (_request.AllowBlindBoxAndFrame2 && _request.CanUseBathroomWindows)
			{
				double flowFrameArea = _request.MaxAreaForBathroomWindow * _request.NumberBathroomWindows;
				double flowFixedOpenings = _request.FixedOpeningsArea;
				double flowTargetRph = _request.BathroomWindowRphTargetValue;
				bool solutionResolved = false;
				// atmMax starts at the current fixed area and atmMin at that area with every
				// window fully open; 0.5 fixed and two windows of 1 give 0.5 and 2.5, so the first
				// tentative is 1.5.
				double atmMax = flowFixedOpenings;
				double atmMin = flowFixedOpenings + flowFrameArea;
				double atmCalculated = 0;
				// Already at or above the target, no window area is needed and atmCalculated stays
				// 0.
				if (_response.CalculationRph >= flowTargetRph)
				{
					solutionResolved = true;
				}
				if (!solutionResolved)
				{
					_request.FixedOpeningsArea = atmMin;
					CalculateFlow();
					// Even with all windows open the rate does not go above the target, so the
					// whole window area is used.
					if (_response.CalculationRph <= flowTargetRph)
					{
						solutionResolved = true;
						atmCalculated = flowFrameArea;
					}
				}
				int iterations = 0;
				// Bisection on area: a rate above the target moves atmMin down, a rate below moves
				// atmMax up; it stops within 0.003 of the target or once the counter passes 30.
				while (!solutionResolved)
				{
					double atmTentative = (atmMax + atmMin) / 2;
					_request.FixedOpeningsArea = atmTentative;
					CalculateFlow();
					if (_response.CalculationRph.AreNear(flowTargetRph, 0.003) || iterations > 30)
					{
						solutionResolved = true;
						// Math.Round defaults to banker's rounding to a whole number (1.5 gives 2,
						// 2.5 gives 2); the reported area is the rounded total minus the original
						// fixed area.
						_request.FixedOpeningsArea = Math.Round(_request.FixedOpeningsArea);
						atmCalculated = _request.FixedOpeningsArea - flowFixedOpenings;
					}
					else if (_response.CalculationRph > flowTargetRph)
					{
						atmMin = atmTentative;
					}
					else
					{
						atmMax = atmTentative;
					}
					iterations++;
				}

				// Recomputes at the final area before FixedOpeningsArea is restored, so the
				// reported flow matches the chosen window area.
				CalculateFlow();
				_request.FixedOpeningsArea = flowFixedOpenings;
				// Resolve's fan-free pass for part-day operation clears the flag, so its area
				// lands in the without-ventilators field.
				if (_request.MayUseMechanicalSystems && _request.Ventilators.Count > 0)
				{
					_response.BathRoomWindowAreaUsedWithVentilators = atmCalculated;
				}
				else
				{
					_response.BathRoomWindowAreaUsedWithoutVentilators = atmCalculated;
				}
			}
		}

		private void CalculateFacadePart()
		{
			// Up to 15 is Low, over 15 and up to 50 is Medium, above 50 is High; exactly 50 is
			// Medium unless Table52 applies.
			if (_request.UnitHeight <= 15)
			{
				_response.FacadePart = FacadePartEn.Low;
			}
			else if (_request.UnitHeight <= 50)
			{
				_response.FacadePart = FacadePartEn.Medium;
			}
			else
			{
				_response.FacadePart = FacadePartEn.High;
			}

			if (_request.UnitHeight.AreEqual(50) && _request.CalculationMethod == VentilationCalculationMethodEn.En.Table52)
			{
				_response.FacadePart = FacadePartEn.High;
			}
		}

		private void CalculateBuildingShield()
		{
			_response.Shielding = BuildShieldingEn.Unblocked;
			// Without obstacles, and for a High facade part (which never sets
			// verifyShieldingValues), the building stays Unblocked.
			if (!_request.ExistsObstacles)
			{
				return;
			}
			double buildingHeight = _request.BuildingTotalHeight;
			bool verifyShieldingValues = false;
			// An obstacle counts only if it reaches half the band height: Low caps the building at
			// 15; Medium takes the part above 15, capped at 35, and adds 15, so a 30 building
			// needs 22.5.
			if (_response.FacadePart == FacadePartEn.Low)
			{
				double auxBuildingHeight = buildingHeight;
				if (auxBuildingHeight > 15)
				{
					auxBuildingHeight = 15;
				}
				if (_request.ObstaclesHeight >= 0.5 * auxBuildingHeight)
				{
					verifyShieldingValues = true;
				}
			}
			else if (_response.FacadePart == FacadePartEn.Medium)
			{
				double auxBuildingHeight = buildingHeight - 15;
				if (auxBuildingHeight > 35)
				{
					auxBuildingHeight = 35;
				}
				if (_request.ObstaclesHeight >= 15 + 0.5 * auxBuildingHeight)
				{
					verifyShieldingValues = true;
				}
			}

			if (verifyShieldingValues)
			{
				double x = 0;
				// With zero obstacle height x stays 0 and the result is Blocked; a distance of 50
				// to a 25 obstacle gives 2, which is MidBlocked.
				if (_request.ObstaclesHeight > 0)
				{
					x = _request.DistanceToObstacles / _request.ObstaclesHeight;
				}
				if (x > 4)
				{
					_response.Shielding = BuildShieldingEn.Unblocked;
				}
				else if (x >= 1.5)
				{
					_response.Shielding = BuildShieldingEn.MidBlocked;
				}
				else
				{
					_response.Shielding = BuildShieldingEn.Blocked;
				}
			}
		}

		/// <summary>
		/// Solves the internal pressure and then adds only positive (inward) flows; outward flows
		/// are left out of the sum and act only through the pressure they shift.
		/// </summary>
		private void CalculateFlow()
		{
			if (_recsCalculationTable61)
			{
				// segundo as regras da apêndice A.13 no ponto A.13.5 nos caudais de ventilação para o cálculo da taxa de renovação de ar
				_request.MayUseMechanicalSystems = false;
				// These subtractions and the volume reduction below change the request object, and
				// the reduced values remain after Resolve returns.
				_request.WindowAndDoorClass0Area -= _request.WindowsInSpacesWithMechanicalVentilation.WindowAndDoorClass0Area;
				_request.WindowAndDoorClass1Area -= _request.WindowsInSpacesWithMechanicalVentilation.WindowAndDoorClass1Area;
				_request.WindowAndDoorClass2Area -= _request.WindowsInSpacesWithMechanicalVentilation.WindowAndDoorClass2Area;
				_request.WindowAndDoorClass3Area -= _request.WindowsInSpacesWithMechanicalVentilation.WindowAndDoorClass3Area;
				_request.WindowAndDoorClass4Area -= _request.WindowsInSpacesWithMechanicalVentilation.WindowAndDoorClass4Area;
				_request.WindowAreaShutterBoxHighPermeable -= _request.WindowsInSpacesWithMechanicalVentilation.WindowAreaShutterBoxHighPermeable;
				_request.WindowAreaShutterBoxLowPermeable -= _request.WindowsInSpacesWithMechanicalVentilation.WindowAreaShutterBoxLowPermeable;
				foreach (var space in _request.Spaces)
				{
					// These spaces leave the unit volume; their volume comes back at the end as
					// fixed per-volume flows.
					if (space.HasMechanicalVentilation || space.FacadePermeabilityAndExposureType == FacadePermeabilityAndExposureTypeEn.Unexposed)
					{
						_request.UnitVolume -= space.Volume;
					}
				}
				// MayUseMechanicalSystems was just cleared, so both fan flows recompute to zero.
				CalculateExtractionFlow();
				CalculateInsufflationFlow();
			}

			CalculateInternalPressure();
			double ductsFlow = 0;

			// Openings are evaluated at a quarter and three quarters of the unit height on each
			// facade, and each call carries half of that facade's leakage.
			double z1 = 0.25;
			double z2 = 0.75;
			double openingsFlow1 = GetOpeningsFlow(z2, OrientationEn.North);
			double openingsFlow2 = GetOpeningsFlow(z1, OrientationEn.North);
			double openingsFlow3 = GetOpeningsFlow(z2, OrientationEn.South);
			double openingsFlow4 = GetOpeningsFlow(z1, OrientationEn.South);
			foreach (var duct in _request.Ducts)
			{
				double calculatedFlow = GetDuctFlow(duct);
				// Stores the signed flow, negative for outflow; the RECS pass overwrites the value
				// from the main pass.
				GetDuctResponse(duct).DuctsFlow = calculatedFlow;
				if (calculatedFlow > 0)
				{
					ductsFlow += calculatedFlow;
				}
			}

			if (openingsFlow1 > 0)
			{
				ductsFlow += openingsFlow1;
			}

			if (openingsFlow2 > 0)
			{
				ductsFlow += openingsFlow2;
			}

			if (openingsFlow3 > 0)
			{
				ductsFlow += openingsFlow3;
			}

			if (openingsFlow4 > 0)
			{
				ductsFlow += openingsFlow4;
			}

			if (_extractionFlow > 0)
			{
				ductsFlow += _extractionFlow;
			}

			if (_insufflationFlow > 0)
			{
				ductsFlow += _insufflationFlow;
			}
			// Writing only outside the RECS pass keeps the CalculationFlow and CalculationRph
			// found by ResolvePartialSolution.
			if (!_recsCalculationTable61)
			{
				_response.ExtractionFlow = _extractionFlow;
				_response.InsufflationFlow = _insufflationFlow;
				_response.CalculationFlow = ductsFlow;
				// A flow of 120 over a volume of 240 gives 0.5; a zero UnitVolume yields infinity
				// or NaN under double division.
				_response.CalculationRph = ductsFlow / _request.UnitVolume;
			}

			double unexposedFlow = 0;
			//Espaço não útil
			if (_recsCalculationTable61)
			{
				// segundo as regras da apêndice A.13 no ponto A.13.6 soma dos caudais de ventilação segundo pontos de A.13.5
				foreach (var space in _request.Spaces)
				{
					double flow = 0;
					// Rates per volume: 0.05 for unexposed spaces; mechanically ventilated spaces
					// get 0.2 (low permeability or complex facade), 0.1 (high) or 0.3 (medium);
					// any other space adds nothing, and a 30 unexposed volume adds 1.5.
					if (space.FacadePermeabilityAndExposureType == FacadePermeabilityAndExposureTypeEn.Unexposed)
					{
						flow = 0.05;
					}
					else if (space.HasMechanicalVentilation)
					{
						switch (space.FacadePermeabilityAndExposureType)
						{
							case FacadePermeabilityAndExposureTypeEn.LowPermeability:
							case FacadePermeabilityAndExposureTypeEn.ComplexFacade:
								flow = 0.2;
								break;
							case FacadePermeabilityAndExposureTypeEn.HighPermeability:
								flow = 0.1;
								break;
							case FacadePermeabilityAndExposureTypeEn.MediumPermeability:
								flow = 0.3;
								break;
						}
					}
					unexposedFlow += (space.Volume * flow);
				}
			}
			// Outside the RECS pass unexposedFlow is 0, so this equals the main flow.
			_response.RecsVentilatorsOffCalculationFlow = (unexposedFlow + ductsFlow);
		}

		/// <summary>
		/// Raising the internal pressure lowers every dp, so net flow falls as pressure rises, and
		/// the root lies between a pressure giving non-negative flow and one giving non-positive
		/// flow.
		/// </summary>
		private void CalculateInternalPressure()
		{
			//Pressão interna e caudal total de entrada    
			double Pmin = -5;
			double Pmax = 5;
			double limitI = 0.01;
			double incDeltaP = 2;
			_internalPressure = Pmin;
			double flowAtPmin = GetFlowResultForCurrentPressure();
			_internalPressure = Pmax;
			double flowAtPmax = GetFlowResultForCurrentPressure();

			#region Pesquisa iterativa
			bool solved = false;
			// Equal flows give no slope, and _internalPressure is left at Pmax, 5.
			if (flowAtPmin.AreEqual(flowAtPmax))
			{
				return;
			}
			bool invSignal = true;
			// [-5, 5] already brackets the root; otherwise the search goes down if -5 still gives
			// outflow, and up if 5 still gives inflow.
			if (flowAtPmin >= 0 && flowAtPmax <= 0)
			{
				solved = true;
			}
			if (!solved)
			{
				if (flowAtPmin < 0)
				{
					invSignal = false;
				}
				else if (flowAtPmax > 0)
				{
					invSignal = true;
				}
			}
			// A near-zero flow at Pmax is accepted at once, before any bracketing.
			if (Math.Abs(flowAtPmax) <= limitI)
			{
				_internalPressure = Pmax;
				return;
			}
			int iterations = 0;
			// Pushes one bound outward and moves the other to the old one, with steps 2, 4, 8 and
			// so on (upward: 5, 7, 11, 19); it stops after 26 steps.
			while (!solved)
			{
				if (invSignal)
				{
					if (flowAtPmax > 0)
					{
						Pmin = Pmax;
						flowAtPmin = flowAtPmax;
					}
					Pmax = Pmax + incDeltaP;
					_internalPressure = Pmax;
					flowAtPmax = GetFlowResultForCurrentPressure();
					if (flowAtPmin >= 0 && flowAtPmax <= 0)
					{
						solved = true;
					}
				}
				else
				{
					if (flowAtPmin < 0)
					{
						Pmax = Pmin;
						flowAtPmax = flowAtPmin;
					}
					Pmin = Pmin - incDeltaP;
					_internalPressure = Pmin;
					flowAtPmin = GetFlowResultForCurrentPressure();
					if (flowAtPmin >= 0 && flowAtPmax <= 0)
					{
						solved = true;
					}
				}
				iterations++;
				if (iterations > 25)
				{
					break;
				}
				incDeltaP *= 2;
			}
			// If no bracket was found, all three flows share a sign and the midpoint is kept.
			double middleP = (Pmin + Pmax) / 2;
			_internalPressure = middleP;
			double flowAtMiddleP = GetFlowResultForCurrentPressure();
			if (flowAtMiddleP > 0 && flowAtPmin > 0 && flowAtPmax > 0 || flowAtMiddleP < 0 && flowAtPmin < 0 && flowAtPmax < 0)
			{
				return;
			}
			// Replaces the bound whose flow has the midpoint's sign, halving the bracket until the
			// net flow is within 0.01.
			while (Math.Abs(flowAtMiddleP) > limitI)
			{
				if (flowAtMiddleP > 0 && flowAtPmin > 0)
				{
					Pmin = middleP;
					flowAtPmin = flowAtMiddleP;
				}
				if (flowAtMiddleP > 0 && flowAtPmax > 0)
				{
					Pmax = middleP;
					flowAtPmax = flowAtMiddleP;
				}
				if (flowAtMiddleP < 0 && flowAtPmax < 0)
				{
					Pmax = middleP;
					flowAtPmax = flowAtMiddleP;
				}
				if (flowAtMiddleP < 0 && flowAtPmin < 0)
				{
					Pmin = middleP;
					flowAtPmin = flowAtMiddleP;
				}
				middleP = (Pmin + Pmax) / 2;
				_internalPressure = middleP;
				flowAtMiddleP = GetFlowResultForCurrentPressure();
			}
			#endregion
		}

		/// <summary>
		/// Unlike CalculateFlow, this is the signed net flow, so outflows and the negative
		/// extraction flow are included.
		/// </summary>
		private double GetFlowResultForCurrentPressure()
		{
			double z1 = 0.25;
			double z2 = 0.75;
			double openingsFlow1 = GetOpeningsFlow(z2, OrientationEn.North);
			double openingsFlow2 = GetOpeningsFlow(z1, OrientationEn.North);
			double openingsFlow3 = GetOpeningsFlow(z2, OrientationEn.South);
			double openingsFlow4 = GetOpeningsFlow(z1, OrientationEn.South);
			double ductsFlow = 0;
			foreach (var duct in _request.Ducts)
			{
				ductsFlow += GetDuctFlow(duct);
			}
			return openingsFlow1 + openingsFlow2 + openingsFlow3 + openingsFlow4 + ductsFlow + _extractionFlow + _insufflationFlow;
		}

		/// <summary>
		/// With one exposed facade all leakage sits on North, and dividing by one facade leaves it
		/// whole across the two heights.
		/// </summary>
		private double GetOpeningsFlow(double z, OrientationEn.En orientation)
		{
			if (_request.NumberExposedFacades == 1 && orientation == OrientationEn.South)
			{
				return 0;
			}
			double cp = GetFacadeCp(orientation);
			double hz = z * _request.UnitNumberFloors * _request.UnitCeiling;
			double pst = GetPst(hz);
			double pw = GetPw(cp);
			// A positive dp drives air inward; each component below is a magnitude, and the sign
			// of dp is applied at the end.
			double dp = pw - _internalPressure + pst;
			double wFlow = GetWindowFlow(dp);
			double bbFlow = GetBlindBoxFlow(dp);
			double fixedFlow = GetFixedOpeningsFlow(dp);
			double n50Flow = GetN50Flow(dp);
			// Each call passes a single device type, so that type's own rating curve applies.
			double aut1Flow = GetAutoRegFlow(_request.A2RegOpeningsFlow, 0, 0, dp);
			double aut2Flow = GetAutoRegFlow(0, _request.A10RegOpeningsFlow, 0, dp);
			double aut3Flow = GetAutoRegFlow(0, 0, _request.A20RegOpeningsFlow, dp);
			double providedFlow = bbFlow + aut1Flow + aut2Flow + aut3Flow + wFlow + fixedFlow + n50Flow;
			if (dp < 0)
			{
				providedFlow = -providedFlow;
			}
			return providedFlow;
		}

		/// <summary>
		/// Coefficients are positive on North and negative on South, and shielding shrinks them for
		/// Low and Medium parts; High ignores shielding (0.8 and -0.7), and any other orientation
		/// gives 0.
		/// </summary>
		private double GetFacadeCp(OrientationEn.En orientation)
		{
			FacadePartEn.En part = _response.FacadePart;
			BuildShieldingEn.En shielding = _response.Shielding;
			if (orientation == OrientationEn.North)
			{
				if (part == FacadePartEn.Low)
				{
					if (shielding == BuildShieldingEn.Unblocked)
					{
						return 0.5;
					}
					if (shielding == BuildShieldingEn.MidBlocked)
					{
						return 0.25;
					}

					return 0.05;
				}
				if (part == FacadePartEn.Medium)
				{
					if (shielding == BuildShieldingEn.Unblocked)
					{
						return 0.65;
					}
					if (shielding == BuildShieldingEn.MidBlocked)
					{
						return 0.45;
					}

					return 0.25;
				}

				return 0.8;
			}
			if (orientation == OrientationEn.South)
			{
				if (part == FacadePartEn.Low)
				{
					if (shielding == BuildShieldingEn.Unblocked)
					{
						return -0.7;
					}
					if (shielding == BuildShieldingEn.MidBlocked)
					{
						return -0.5;
					}

					return -0.3;
				}
				if (part == FacadePartEn.Medium)
				{
					if (shielding == BuildShieldingEn.Unblocked)
					{
						return -0.7;
					}
					if (shielding == BuildShieldingEn.MidBlocked)
					{
						return -0.5;
					}

					return -0.3;
				}

				return -0.7;
			}

			return 0;
		}

		private double GetPst(double z)
		{
			// At 0 °C outside the density gap is about 0.078, so a point 0.75 below zMax gets
			// about +0.58 Pa, which pushes air in.
			return -1 * (z - GetZmax()) * (GetRarExt() - GetRarInt()) * 9.81;
		}

		private double GetZmax()
		{
			// Three quarters of the unit height, raised to the top of the tallest duct: a 2.7
			// ceiling on one floor gives 2.025, and a duct of 3 lifts it to 5.7.
			double unitCeiling = _request.UnitCeiling;
			double unitNumberFloors = _request.UnitNumberFloors;
			double zMax = .75 * unitCeiling * unitNumberFloors;
			foreach (var duct in _request.Ducts)
			{
				if (duct.DuctHeight + (unitCeiling * unitNumberFloors) > zMax)
				{
					zMax = duct.DuctHeight + (unitCeiling * unitNumberFloors);
				}
			}

			return zMax;
		}

		private double GetRarExt()
		{
			// Density is this constant over absolute temperature in kelvin, the same form as the
			// interior value.
			return 345.443 / (273.15 + _request.ExternalTemperature);
		}

		private double GetRarInt()
		{
			return 345.443 / (273.15 + Tint);
		}

		private double GetPw(double cp)
		{
			// cp·½·v²·density; cp 0.5, v 6 and density 1.26 give about 11.3 Pa.
			return cp * 0.5 * Math.Pow(GetWindVelocity(), 2) * GetRarExt();
		}

		private double GetWindVelocity()
		{
			// Power-law profile: open terrain uses alfa 0.2 and Zo 400, forest 0.30 and 480,
			// urbanized 0.4 and 550, evaluated at the building's total height.
			double cWD = 0.0;
			double alfa = 0.2;
			double Zo = 400;
			if (_request.TerrainRoughness == TerrainRoughnessEn.Urbanized)
			{
				alfa = 0.4;
				Zo = 550;
			}
			else if (_request.TerrainRoughness == TerrainRoughnessEn.Forest)
			{
				alfa = 0.30;
				Zo = 480;
			}
			double z = _request.BuildingTotalHeight;
			if (_request.IsDefaultWindVelocity == false)
			{
				// A speed given at 10 is first scaled to height Zo, then to the building height,
				// and the result is never below the given speed.
				double VoZo = (_request.WindVelocity10MSet) / Math.Pow((10 / Zo), alfa);
				if (VoZo < 0)
				{
					VoZo = 0.0;
				}
				cWD = VoZo * Math.Pow((z / Zo), alfa);
				if (cWD < _request.WindVelocity10MSet)
				{
					cWD = _request.WindVelocity10MSet;
				}
			}
			else
			{
				// The default is 12.6·(10/400)^0.2 ≈ 6.0 for open terrain at height 10; urbanized
				// terrain gives about 2.5, which is raised to the 3.6 floor.
				if (_request.TerrainRegion == TerrainRegionEn.Madeira)
				{
					cWD = 11.5 * Math.Pow((z / Zo), alfa);
				}
				else
				{
					cWD = 12.6 * Math.Pow((z / Zo), alfa);
				}
				if (cWD < 3.6)
				{
					cWD = 3.6;
				}
			}
			return cWD;
		}

		private double GetWindowFlow(double dp)
		{
			double conductance = 0;
			double wFlow = 0;
			if (!_request.WasMeasuredN50)
			{
				// Classes 0 to 2 count only with AllowBlindBoxAndFrame2; a measured n50 replaces
				// all window leakage with GetN50Flow.
				if (_request.AllowBlindBoxAndFrame2)
				{
					conductance += (_request.WindowAndDoorClass0Area * 100);
					conductance += (_request.WindowAndDoorClass1Area * 50);
					conductance += (_request.WindowAndDoorClass2Area * 27);
				}
				conductance += (_request.WindowAndDoorClass3Area * 9);
				conductance += (_request.WindowAndDoorClass4Area * 3);
				// A class 3 area of 10 on two facades gives 90/21.9/2/2 ≈ 1.03 before the
				// |dp|^0.67 factor.
				conductance /= Math.Pow(100, 0.67);
				conductance = (conductance / 2) / _request.NumberExposedFacades;
				wFlow = conductance * Math.Pow(Math.Abs(dp), 0.67);
			}
			return wFlow;
		}

		private double GetBlindBoxFlow(double dp)
		{
			if (!_request.AllowBlindBoxAndFrame2)
			{
				return 0;
			}
			double conductance1 = 0;
			double conductance2h = 0;
			double bbFlow = 0;
			if (!_request.WasMeasuredN50)
			{
				// Low-permeability boxes follow a 0.67 exponent and high-permeability boxes a 0.5
				// exponent.
				conductance1 += (_request.WindowAreaShutterBoxLowPermeable * 0.7);
				conductance2h += (_request.WindowAreaShutterBoxHighPermeable * 7);

				conductance1 = (conductance1 / 2) / _request.NumberExposedFacades;
				conductance2h = (conductance2h / 2) / _request.NumberExposedFacades;
				bbFlow = conductance1 * Math.Pow(Math.Abs(dp), 0.67);
				bbFlow += conductance2h * Math.Pow(Math.Abs(dp), 0.5);
			}
			return bbFlow;
		}

		/// <summary>
		/// Counted whether or not n50 was measured, with a square-root law in |dp|.
		/// </summary>
		private double GetFixedOpeningsFlow(double dp) => (_request.FixedOpeningsArea / _request.NumberExposedFacades) * 0.281 / 2 * Math.Pow(Math.Abs(dp), 0.50);

		private double GetN50Flow(double dp)
		{
			double n50Flow = 0;
			if (_request.WasMeasuredN50)
			{
				// n50·volume over 50^0.67, halved and shared among facades, takes the place of
				// window and box leakage.
				n50Flow = _request.N50 * _request.UnitVolume / Math.Pow(50, 0.67) / 2 /
							 _request.NumberExposedFacades * Math.Pow(Math.Abs(dp), 0.67);
			}
			return n50Flow;
		}

		/// <summary>
		/// Openings rated at 2, 10 or 20 Pa: below the rating the flow is share·sqrt(|dp|/rating),
		/// above it the flow rises linearly to 1.5× the share at 100 Pa; a 10 Pa device at 40 Pa
		/// gives 1 + 30·0.5/90 ≈ 1.17.
		/// </summary>
		private double GetAutoRegFlow(double a2, double a10, double a20, double dp)
		{
			double f1 = 0;
			double f2 = 0;
			double f3 = 0;
			double a2f = a2 / (_request.NumberExposedFacades * 2);
			if (a2 > 0)
			{
				if (Math.Abs(dp) < 2)
				{
					f1 = Math.Pow(0.5, 0.50) * Math.Pow(Math.Abs(dp), 0.5) * a2f;
				}
				else
				{
					f1 = (1 + (Math.Abs(dp) - 2) * 0.5 / 98) * a2f;
				}
			}
			double a10f = a10 / (_request.NumberExposedFacades * 2);
			if (a10 > 0)
			{
				if (Math.Abs(dp) < 10)
				{
					f2 = Math.Pow(0.10, 0.50) * Math.Pow(Math.Abs(dp), 0.5) * a10f;
				}
				else
				{
					f2 = (1 + (Math.Abs(dp) - 10) * 0.5 / 90) * a10f;
				}
			}
			double a20f = a20 / (_request.NumberExposedFacades * 2);
			if (a20 > 0)
			{
				if (Math.Abs(dp) < 20)
				{
					f3 = Math.Pow(0.05, 0.50) * Math.Pow(Math.Abs(dp), 0.5) * a20f;
				}
				else
				{
					f3 = (1 + (Math.Abs(dp) - 20) * 0.5 / 80) * a20f;
				}
			}
			return f1 + f2 + f3;
		}

		private double GetDuctFlow(DuctRequest duct)
		{
			// Extraction ducts use the roof coefficient and are measured to their top above the
			// unit; insufflation ducts use the facade average at height -DuctHeight.
			double cp = GetDuctCp(_response.Shielding, duct.RoofInclination, duct.IsExtraction);
			double pw = GetPw(cp);
			double hz = duct.DuctHeight + (_request.UnitCeiling * _request.UnitNumberFloors);
			double c = GetDuctC(duct);
			if (!duct.IsExtraction)
			{
				hz = -duct.DuctHeight;
			}
			double pst = GetPst(hz);
			double dp = pw - _internalPressure + pst;
			// Square-root law; a negative dp means the duct draws air out.
			double flow = c * Math.Pow(Math.Abs(dp), 0.5);
			if (dp < 0)
			{
				flow = -flow;
			}
			return flow;
		}

		private double GetDuctCp(BuildShieldingEn.En bs, RoofInclinationEn.En inclination, bool extraction)
		{
			// Ratio17Percent gives -0.7, -0.6 or -0.5 and Ratio23Percent gives -0.6, -0.5 or -0.4
			// by shielding; any other inclination gives -0.2.
			if (extraction)
			{
				if (inclination == RoofInclinationEn.Ratio17Percent)
				{
					if (bs == BuildShieldingEn.Unblocked)
					{
						return -0.7;
					}
					if (bs == BuildShieldingEn.MidBlocked)
					{
						return -0.6;
					}

					return -0.5;
				}
				if (inclination == RoofInclinationEn.Ratio23Percent)
				{
					if (bs == BuildShieldingEn.Unblocked)
					{
						return -0.6;
					}
					if (bs == BuildShieldingEn.MidBlocked)
					{
						return -0.5;
					}

					return -0.4;
				}

				return -0.2;
			}
			else
			{
				double north = GetFacadeCp(OrientationEn.North);
				double south = GetFacadeCp(OrientationEn.South);
				return (north + south) / 2;
			}
		}

		/// <summary>
		/// Losses0to25 at height 0 gives 113/√2.03 ≈ 79.3, and two such ducts give 158.6; any class
		/// other than the first two uses the last formula.
		/// </summary>
		private double GetDuctC(DuctRequest duct)
		{
			double factor = 0;
			if (duct.PressureLoss == DuctPressureLossEn.Losses0to25)
			{
				factor = 113 / Math.Pow(2.03 + 0.14 * Math.Abs(duct.DuctHeight), 0.5);
			}
			else if (duct.PressureLoss == DuctPressureLossEn.Losses25to50)
			{
				factor = 44.2 / Math.Pow(1.93 + 0.14 * Math.Abs(duct.DuctHeight), 0.5);
			}
			else
			{
				factor = 28.3 / Math.Pow(3.46 + 0.21 * Math.Abs(duct.DuctHeight), 0.5);
			}
			factor *= duct.NumberEquals;
			return factor;
		}

		private void CalculateExtractionFlow()
		{
			_extractionFlow = 0;
			if (_request.MayUseMechanicalSystems)
			{
				foreach (var vent in _request.Ventilators)
				{
					if (vent.IsExtraction)
					{
						// Negative because it is outflow; MechanicalFlowFactor scales each fan's
						// rated flow.
						_extractionFlow -= (vent.Flow * _request.MechanicalFlowFactor);
					}
				}
			}
		}

		private void CalculateInsufflationFlow()
		{
			_insufflationFlow = 0;
			if (_request.MayUseMechanicalSystems)
			{
				foreach (var vent in _request.Ventilators)
				{
					if (!vent.IsExtraction)
					{
						_insufflationFlow += (vent.Flow * _request.MechanicalFlowFactor);
					}
				}
			}
		}

		/// <summary>
		/// Specific power without a usable pressure is 0.3 by default, 0.32 for existing buildings,
		/// 5/9 under VentilatorConsumptionJuly2021 and 0.03 for hybrid; later settings override
		/// earlier ones.
		/// </summary>
		private double GetVentilatorsPowerEstimate()
		{
			double limitHybridPressure = -1;
			if (_request.HasHybridVentilation)
			{
				limitHybridPressure = 20;
			}
			double powerUnknownPressure = 0.3;
			double ec = 0;
			if (_request.IsExistingBuilding)
			{
				powerUnknownPressure = 0.32;
			}

			if (_request.VentilatorConsumptionJuly2021)
			{
				powerUnknownPressure = 5.0 / 9.0;
			}

			if (_request.HasHybridVentilation)
			{
				powerUnknownPressure = 0.03;
			}
			if (_request.MayUseMechanicalSystems)
			{
				foreach (var vent in _request.Ventilators)
				{
					double flow = vent.Flow * _request.MechanicalFlowFactor;
					// A zero pressure or yield forces the estimate and writes KnowPressure = false
					// back into the caller's ventilator.
					if (vent.Pressure.AreEqual(0) || vent.Yield.AreEqual(0))
					{
						vent.KnowPressure = false;
					}
					if (vent.KnowPressure)
					{
						double pressure = vent.Pressure;
						if (limitHybridPressure > 0 && pressure > limitHybridPressure)
						{
							pressure = limitHybridPressure;
						}

						// 100 at 250 Pa and yield 0.3 gives 100/3600·250/0.3/1000 ≈ 0.023; hybrid
						// systems cap pressure at 20.
						ec += (flow / 3600 * pressure / vent.Yield / 1000);
					}
					else
					{
						double ventilatorPower = powerUnknownPressure;
						if (_request.VentilatorConsumptionJuly2021 && vent.HasHeatRecovery)
						{
							ventilatorPower += 0.083;
						}
						// 0.3·100/1000 = 0.03; under VentilatorConsumptionJuly2021 a heat-recovery
						// fan adds 0.083 to its specific power.
						ec += (ventilatorPower * flow / 1000);
					}
				}
			}
			return ec;
		}

		/// <summary>
		/// Power over 8760 hours; for part-day operation Resolve scales it by k.
		/// </summary>
		private double GetVentilatorsEnergyUse() => GetVentilatorsPowerEstimate() * 365 * 24;

		/// <summary>
		/// Supply delivered through heat recovery as a share of CalculationFlow, which must already
		/// be set: 100 supplied at yield 0.5 over 200 gives 0.25.
		/// </summary>
		private double GetHeatRecovery()
		{
			double totalAirFlow = 0;
			double heatRecoveryFlow = 0;
			if (_request.MayUseMechanicalSystems)
			{
				foreach (var vent in _request.Ventilators)
				{
					if (!vent.IsExtraction)
					{
						double flow = vent.Flow * _request.MechanicalFlowFactor;
						totalAirFlow += flow;
						if (vent.HasHeatRecovery)
						{
							heatRecoveryFlow += (flow * vent.HeatRecoveryYield);
						}
					}
				}
			}

			return totalAirFlow == 0 ?
				0 : (heatRecoveryFlow) / _response.CalculationFlow;
		}

		private double GetMechanicalInfiltrationFlow()
		{
			if (_request.Ventilators.Count == 0)
			{
				return 0;
			}
			// Inflow not supplied by fans: 150 in total with 60 insufflation gives 90.
			return _response.CalculationFlow - _response.InsufflationFlow;
		}

		/// <summary>
		/// Linear search by Id; returns null when no response has that Id.
		/// </summary>
		private DuctResponse GetDuctResponse(DuctRequest request)
		{
			foreach (var response in _response.DuctsResults)
			{
				if (request.Id == response.Id)
				{
					return response;
				}
			}
			return null;
		}
		private VentilatorResponse GetVentilatorResponse(VentilatorRequest request)
		{
			foreach (var response in _response.VentilatorResults)
			{
				if (request.Id == response.Id)
				{
					return response;
				}
			}
			return null;
		}

		/// <summary>
		/// Requests with Id 0 or below get the counter, while positive Ids are kept and push the
		/// counter past them, so -1, 5, -1 become 0, 5, 6; the Ids are written back into the
		/// requests.
		/// </summary>
		private void CreateVentilatorsAndDuctsResponses()
		{
			int localIndex = 0;
			foreach (var request in _request.Ventilators)
			{
				if (request.Id > 0)
				{
					if (localIndex <= request.Id)
					{
						localIndex = request.Id + 1;
					}
				}
				else
				{
					request.Id = localIndex++;
				}
				_response.VentilatorResults.Add(new VentilatorResponse { Id = request.Id });
			}
			localIndex = 0;
			foreach (var request in _request.Ducts)
			{
				if (request.Id > 0)
				{
					if (localIndex <= request.Id)
					{
						localIndex = request.Id + 1;
					}
				}
				else
				{
					request.Id = localIndex++;
				}
				_response.DuctsResults.Add(new DuctResponse { Id = request.Id });
			}
		}
	}
}
