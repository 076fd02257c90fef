/*
 * Checks minimal efficiencies read by system type, function and class: a plain table value, heat
 * pump values that differ between heating and cooling, a condensation value, and an
 * ArgumentException for a class the system's table lacks.
 */
using System;
using ProcessObjects.Domain.Enums;
using Xunit;

namespace RegulatoryValues.Framework.Tests;

public class TechnicalSystemEfficiencyTests
{
    [Fact]
    public void GetMinimalEfficiencyForSystemAndClass_ReturnsTheTableValue()
    {
        // Arguments run type, function, class; a cooling-only type still answers for heating.
        var efficiency = new TechnicalSystemEfficiency().GetMinimalEfficiencyForSystemAndClass(
            TechnicalSystemTypeEn.En.FreeCoolingEquipmentsCooling, TechnicalSystemFunctionEn.En.Heating, ClassValuesEn.En.B);

        Assert.Equal(4.1, efficiency);
    }

    [Theory]
    [InlineData(TechnicalSystemTypeEn.En.WaterRefrigeratedVariableSpeedCoolingAndHeating, TechnicalSystemFunctionEn.En.Heating, ClassValuesEn.En.E, 2.95)]
    [InlineData(TechnicalSystemTypeEn.En.WaterRefrigeratedVariableSpeedCoolingAndHeating, TechnicalSystemFunctionEn.En.Cooling, ClassValuesEn.En.E, 3.05)]
    [InlineData(TechnicalSystemTypeEn.En.Condensation, TechnicalSystemFunctionEn.En.Heating, ClassValuesEn.En.D, 0.77)]
    public void HeatPumpsAndBoilersHaveTheirOwnTables(TechnicalSystemTypeEn.En type, TechnicalSystemFunctionEn.En function, ClassValuesEn.En systemClass, double efficiency)
    {
        Assert.Equal(efficiency, new TechnicalSystemEfficiency().GetMinimalEfficiencyForSystemAndClass(type, function, systemClass));
    }

    [Theory]
    [InlineData(TechnicalSystemTypeEn.En.PrecisionAirConditionerCooling, ClassValuesEn.En.PlusPlus)]
    [InlineData(TechnicalSystemTypeEn.En.Condensation, ClassValuesEn.En.E)]
    public void AClassOutsideTheSystemTableIsNotAllowed(TechnicalSystemTypeEn.En type, ClassValuesEn.En systemClass)
    {
        // Function is fixed to heating; the class alone decides that the lookup fails.
        Assert.Throws<ArgumentException>(() => new TechnicalSystemEfficiency().GetMinimalEfficiencyForSystemAndClass(type, TechnicalSystemFunctionEn.En.Heating, systemClass));
    }
}
