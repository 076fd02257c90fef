/*
 * Checks the envelope kernel's lookup of limit and reference U-values against fixed cases. Each
 * case starts from a refurbished, changed, residential, exterior, mainland, zone 1 element and
 * overrides one or two inputs. The cases cover zone values, the -1 meaning no limit for soil
 * contact, new buildings and 2007 windows, limits for operation X by element and btr, walls to
 * unheated spaces under each model, and window references by model and region.
 */
using CalculationModel.Domain.Enums;
using ProcessObjects.Domain.Enums;
using RegulatoryValues.Framework.Contracts;
using Xunit;

namespace RegulatoryValues.Framework.Tests;

public class EnvelopeValuesKernelTests
{
    /// <summary>
    /// OperationType, IsInContactWithSoil and AdjacentEnvelopeUValue stay at their defaults:
    /// OtherOperation, false and 0.
    /// </summary>
    private static EnvelopeValuesRequest Refurbished(EnvelopeTypeEn.En envelopeType, CalculationModelEn.En model, double btr) => new()
    {
        ProcessType = ProcessTypeEn.En.Refurbishment,
        WasChanged = true,
        EnvelopeType = envelopeType,
        CalculationModel = model,
        UnitType = UnitTypeEn.En.Residential,
        EnvelopePlace = SurroundingPlaceEn.En.Exterior,
        Region = RegionsEn.En.Mainland,
        WinterZone = WinterZoneEn.En.Zone1,
        Btr = btr,
    };

    [Fact]
    public void GetRegulatoryValues_ReturnsTheLimitAndTheReferenceOfTheZone()
    {
        var request = Refurbished(EnvelopeTypeEn.En.OpaqueEnvelope, CalculationModelEn.En.Jan2016, 0.5);
        // Set after the helper, since the helper always uses zone 1.
        request.WinterZone = WinterZoneEn.En.Zone3;

        var response = new EnvelopeValuesKernel().GetRegulatoryValues(request);

        Assert.Equal(1.90, response.ThermalTransmittanceLimit);
        Assert.Equal(0.6, response.ThermalTransmittanceReference);
    }

    [Fact]
    public void AKernelServesEachRequestOnItsOwn()
    {
        var kernel = new EnvelopeValuesKernel();
        // Keeping the first response and comparing it again after two later calls shows that a
        // call does not alter results already returned.
        var external = kernel.GetRegulatoryValues(Refurbished(EnvelopeTypeEn.En.OpaqueEnvelope, CalculationModelEn.En.Jan2016, 1.0));
        var limit = external.ThermalTransmittanceLimit;

        // a 2007 window sets no limit
        Assert.Equal(-1, kernel.GetRegulatoryValues(Refurbished(EnvelopeTypeEn.En.Window, CalculationModelEn.En.Rccte2007, 0.5)).ThermalTransmittanceLimit);
        Assert.Equal(limit, external.ThermalTransmittanceLimit);
        // Same element as the first call but with btr 0.5, which gives 2.0 whatever limit btr 1.0
        // gave.
        Assert.Equal(2.0, kernel.GetRegulatoryValues(Refurbished(EnvelopeTypeEn.En.OpaqueEnvelope, CalculationModelEn.En.Jan2016, 0.5)).ThermalTransmittanceLimit);
    }

    [Theory]
    [InlineData(true, ProcessTypeEn.En.Refurbishment, 0.5)]
    [InlineData(false, ProcessTypeEn.En.NewBuildingOrSpace, 0.8)]
    public void SoilContactAndNewBuildingsHaveNoLimit(bool inContactWithSoil, ProcessTypeEn.En processType, double reference)
    {
        var request = Refurbished(EnvelopeTypeEn.En.OpaqueEnvelope, CalculationModelEn.En.Jan2016, 0.5);
        request.IsInContactWithSoil = inContactWithSoil;
        // The first case is a refurbishment in soil contact, the second a new building off the
        // soil; both still get a reference value.
        request.ProcessType = processType;

        var response = new EnvelopeValuesKernel().GetRegulatoryValues(request);

        Assert.Equal(-1, response.ThermalTransmittanceLimit);
        Assert.Equal(reference, response.ThermalTransmittanceReference);
    }

    [Theory]
    [InlineData(EnvelopeTypeEn.En.OpaqueEnvelope, OperationTypeEn.En.ReplaceXOperation, 1.0, 1.7)]
    [InlineData(EnvelopeTypeEn.En.Window, OperationTypeEn.En.WindowReplaceWithHighbeadedX, 0.5, 4.5)]
    // with btr from 0 to 0.7 only windows are replaced as operation X
    [InlineData(EnvelopeTypeEn.En.OpaqueEnvelope, OperationTypeEn.En.ReplaceXOperation, 0.5, 2.0)]
    public void OperationXHasItsOwnLimits(EnvelopeTypeEn.En envelopeType, OperationTypeEn.En operation, double btr, double limit)
    {
        var request = Refurbished(envelopeType, CalculationModelEn.En.Jan2016, btr);
        // Replaces the helper's default OtherOperation.
        request.OperationType = operation;

        Assert.Equal(limit, new EnvelopeValuesKernel().GetRegulatoryValues(request).ThermalTransmittanceLimit);
    }

    [Theory]
    // Rccte2007: the opaque limit, capped at twice the adjacent element's U-value
    [InlineData(CalculationModelEn.En.Rccte2007, 1.0)]
    [InlineData(CalculationModelEn.En.Jan2016, 0.9)]
    [InlineData(CalculationModelEn.En.NPB52Empirical, 1.75)]
    public void WallLimitsToUnheatedSpacesFollowTheModel(CalculationModelEn.En model, double limit)
    {
        var request = Refurbished(EnvelopeTypeEn.En.PtpWallLowPermanence, model, 1.0);
        // With 0.5 here, twice the adjacent value is 1.0, the Rccte2007 result.
        request.AdjacentEnvelopeUValue = 0.5;

        Assert.Equal(limit, new EnvelopeValuesKernel().GetRegulatoryValues(request).ThermalTransmittanceLimit);
    }

    [Theory]
    [InlineData(CalculationModelEn.En.Rccte2007, RegionsEn.En.Mainland, 2.9)]
    [InlineData(CalculationModelEn.En.Jan2016, RegionsEn.En.Acores, 2.9)]
    [InlineData(CalculationModelEn.En.Jan2016, RegionsEn.En.Mainland, 2.8)]
    [InlineData(CalculationModelEn.En.NPB52Empirical, RegionsEn.En.Acores, 2.8)]
    public void WindowReferencesFollowTheModelAndRegion(CalculationModelEn.En model, RegionsEn.En region, double reference)
    {
        var request = Refurbished(EnvelopeTypeEn.En.Window, model, 0.5);
        // Zone stays 1, so only model and region vary the reference; Acores gives 2.9 under
        // Jan2016 but 2.8 under NPB52Empirical.
        request.Region = region;

        Assert.Equal(reference, new EnvelopeValuesKernel().GetRegulatoryValues(request).ThermalTransmittanceReference);
    }
}
