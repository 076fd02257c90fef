/*
 * Carries the inputs for looking up the regulatory limit and reference U-values of one envelope
 * element: process and operation, element type, calculation model, unit, placement, region and
 * winter zone, the adjacent space's reduction factor and the adjacent element's U-value.
 */
using CalculationModel.Domain.Enums;
using ProcessObjects.Domain.Enums;

namespace RegulatoryValues.Framework.Contracts;

public class EnvelopeValuesRequest
{
    public bool IsInContactWithSoil { get; set; }
    public ProcessTypeEn.En ProcessType { get; set; }
    public bool WasChanged { get; set; }
    public OperationTypeEn.En OperationType { get; set; }
    public EnvelopeTypeEn.En EnvelopeType { get; set; }
    public CalculationModelEn.En CalculationModel { get; set; }
    public UnitTypeEn.En UnitType { get; set; }
    public SurroundingPlaceEn.En EnvelopePlace { get; set; }
    public RegionsEn.En Region { get; set; }
    public WinterZoneEn.En WinterZone { get; set; }
    /// <summary>
    /// Temperature reduction factor of the adjacent space; below 0 when it has none
    /// </summary>
    public double Btr { get; set; }
    public double AdjacentEnvelopeUValue { get; set; }
}
