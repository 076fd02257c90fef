/*
 * Runs three separate sample calculations against the regulatory-value and ventilation libraries
 * and prints each result to the console. Each kernel or helper is created new for its own call, so
 * nothing carries from one example to the next. The ventilation request gets its ducts and
 * ventilators added after construction, so they must be in place before Resolve is called.
 */
using System;
using CalculationModel.Domain.Enums;
using ProcessObjects.Domain.Enums;
using RegulatoryValues.Framework;
using RegulatoryValues.Framework.Contracts;
using Ventilation.Framework;
using Ventilation.Framework.Contracts;

// 1. limit and reference U-value of an exterior wall refurbished in mainland winter zone 2
var envelope = new EnvelopeValuesKernel().GetRegulatoryValues(new EnvelopeValuesRequest
{
	ProcessType = ProcessTypeEn.En.Refurbishment,
	WasChanged = true,
	EnvelopeType = EnvelopeTypeEn.En.OpaqueEnvelope,
	CalculationModel = CalculationModelEn.En.Jan2016,
	UnitType = UnitTypeEn.En.Residential,
	EnvelopePlace = SurroundingPlaceEn.En.Exterior,
	Region = RegionsEn.En.Mainland,
	WinterZone = WinterZoneEn.En.Zone2,
	Btr = 1,
});
// Both U-values are printed with default number formatting, unlike the ventilation figures below.
Console.WriteLine($"Envelope U limit: {envelope.ThermalTransmittanceLimit} W/m2.K, reference: {envelope.ThermalTransmittanceReference} W/m2.K");

// 2. minimal efficiency of a heat pump heating in class A
var efficiency = new TechnicalSystemEfficiency().GetMinimalEfficiencyForSystemAndClass(
	TechnicalSystemTypeEn.En.AirRefrigeratedFixedSpeedCoolingAndHeating, TechnicalSystemFunctionEn.En.Heating, ClassValuesEn.En.A);
Console.WriteLine($"Minimal efficiency: {efficiency}");

// 3. air flow of a 200 m3 dwelling with one natural duct and one extraction ventilator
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
	WindowAndDoorClass3Area = 12,
	FixedOpeningsArea = 100,
	MayUseMechanicalSystems = true,
	MechanicalFlowFactor = 1,
	VentilatorsWorkingHours = 24,
};
// Ducts and Ventilators are filled through Add, so a new request must already hold these
// collections.
request.Ducts.Add(new DuctRequest { IsExtraction = true, DuctHeight = 1 });
request.Ventilators.Add(new VentilatorRequest { Flow = 60 });
var ventilation = new VentilationKernel().Resolve(request);
// F1 and F2 round the printed values to one and two decimals.
Console.WriteLine($"Calculation flow: {ventilation.CalculationFlow:F1} m3/h, {ventilation.CalculationRph:F2} air changes per hour");
Console.WriteLine($"Ventilators power: {ventilation.VentilatorsPower:F3} kW, energy use: {ventilation.VentilatorsEnergyUse:F0} kWh/year");
// Prints one line per duct result, labelled by its Id.
foreach (var duct in ventilation.DuctsResults)
	Console.WriteLine($"Duct {duct.Id} flow: {duct.DuctsFlow:F1} m3/h");
