/*
 * Looks up a minimum efficiency for a technical system from its type, function and class.
 * GetMinimalEfficiencyForSystemAndClass first has GetValuesForSystem load a per-type table into an
 * instance field, then reads one entry by class. Condensation uses a seven-entry table, and heat
 * pump types use six-entry ones. The tables live in fields, so concurrent calls on one instance
 * share them.
 */
using ProcessObjects.Domain.Enums;
using System;

namespace RegulatoryValues.Framework;

public class TechnicalSystemEfficiency
{
    /// <summary>
    /// The starting arrays have five entries. GetValuesForSystem replaces them only for the system
    /// types its switch lists, and other types leave the field as it was.
    /// </summary>
    private double[] _heatPumpValues = new double[5] { -1, -2, -1, -1, -1 };
    private double[] _boilerValues = new double[5] { -1, -2, -1, -1, -1 };
    /// <summary>
    /// For Condensation, classes PlusPlusPlus through D map to indexes 0 to 6. For types where
    /// TechnicalSystemTypeEn.IsHeatPump is true, Plus through E map to 0 to 5. Any other class or
    /// system type throws ArgumentException. Example: Condensation with class B reads index 4,
    /// which is 0.83.
    /// </summary>
    public double GetMinimalEfficiencyForSystemAndClass(TechnicalSystemTypeEn.En systemType, TechnicalSystemFunctionEn.En function, ClassValuesEn.En systemClass)
    {
        GetValuesForSystem(systemType, function);
        if (systemType == TechnicalSystemTypeEn.En.Condensation)
        {
            return systemClass switch
            {
                ClassValuesEn.En.PlusPlusPlus => _boilerValues[0],
                ClassValuesEn.En.PlusPlus => _boilerValues[1],
                ClassValuesEn.En.Plus => _boilerValues[2],
                ClassValuesEn.En.A => _boilerValues[3],
                ClassValuesEn.En.B => _boilerValues[4],
                ClassValuesEn.En.C => _boilerValues[5],
                ClassValuesEn.En.D => _boilerValues[6],
                _ => throw new ArgumentException("System not allowed"),
            };
        }
        else if (TechnicalSystemTypeEn.IsHeatPump(systemType))
        {
            return systemClass switch
            {
                ClassValuesEn.En.Plus => _heatPumpValues[0],
                ClassValuesEn.En.A => _heatPumpValues[1],
                ClassValuesEn.En.B => _heatPumpValues[2],
                ClassValuesEn.En.C => _heatPumpValues[3],
                ClassValuesEn.En.D => _heatPumpValues[4],
                ClassValuesEn.En.E => _heatPumpValues[5],
                _ => throw new ArgumentException("System not allowed"),
            };
        }
        else
        {
            throw new ArgumentException("System not allowed");
        }
    }

    /// <summary>
    /// Heat pump types choose between two tables by function: Heating takes the first and any other
    /// function the second. Condensation ignores the function. Example:
    /// VariableRefrigeratedFlowCooling for Heating with class A reads index 1 of the first table,
    /// which is 3.4.
    /// </summary>
    private void GetValuesForSystem(TechnicalSystemTypeEn.En systemType, TechnicalSystemFunctionEn.En function)
    {
        switch (systemType)
        {
            case TechnicalSystemTypeEn.En.PrecisionAirConditionerCooling:
            case TechnicalSystemTypeEn.En.VariableRefrigeratedFlowCooling:
            case TechnicalSystemTypeEn.En.VariableRefificerantFlowMultisplitTypeCooling:
                if (function == TechnicalSystemFunctionEn.En.Heating)
                    _heatPumpValues = new double[6] { 3.6, 3.4, 3.2, 2.8, 2.6, 2.4 };
                else
                    _heatPumpValues = new double[6] { 3.2, 3.0, 2.8, 2.6, 2.4, 2.2 };
                break;
            case TechnicalSystemTypeEn.En.WaterRefrificerantSingleSplitTypeCooling:
                if (function == TechnicalSystemFunctionEn.En.Heating)
                    _heatPumpValues = new double[6] { 3.4, 3.2, 3.0, 2.6, 2.4, 2.2 };
                else
                    _heatPumpValues = new double[6] { 3.0, 2.8, 2.6, 2.4, 2.2, 2.0 };
                break;
            case TechnicalSystemTypeEn.En.AirRefrigeratedFixedSpeedCooling:
            case TechnicalSystemTypeEn.En.WaterRefrigeratedFixedSpeedCooling:
            case TechnicalSystemTypeEn.En.WaterRefrigeratedVariableSpeedCooling:
                if (function == TechnicalSystemFunctionEn.En.Heating)
                    _heatPumpValues = new double[6] { 4.0, 3.7, 3.4, 3.1, 2.8, 2.5 };
                else
                    _heatPumpValues = new double[6] { 3.6, 3.3, 3.1, 2.8, 2.5, 2.2 };
                break;
            case TechnicalSystemTypeEn.En.FreeCoolingEquipmentsCooling:
                if (function == TechnicalSystemFunctionEn.En.Heating)
                    _heatPumpValues = new double[6] { 4.7, 4.4, 4.1, 3.8, 3.5, 3.2 };
                else
                    _heatPumpValues = new double[6] { 4.4, 4.1, 3.8, 3.5, 3.2, 2.9 };
                break;
            case TechnicalSystemTypeEn.En.PrecisionAirConditionerCoolingAndHeating:
                if (function == TechnicalSystemFunctionEn.En.Heating)
                    _heatPumpValues = new double[6] { 3.4, 3.2, 3.0, 2.6, 2.4, 2.2 };
                else
                    _heatPumpValues = new double[6] { 3.0, 2.8, 2.6, 2.4, 2.2, 2.0 };
                break;
            case TechnicalSystemTypeEn.En.FreeCoolingEquipmentsCoolingAndHeating:
                if (function == TechnicalSystemFunctionEn.En.Heating)
                    _heatPumpValues = new double[6] { 4.7, 4.4, 4.1, 3.8, 3.5, 3.2 };
                else
                    _heatPumpValues = new double[6] { 4.4, 4.1, 3.8, 3.5, 3.2, 2.9 };
                break;
            case TechnicalSystemTypeEn.En.VariableRefificerantFlowCoolingAndHeating:
            case TechnicalSystemTypeEn.En.AirRefrigeratedFixedSpeedCoolingAndHeating:
                if (function == TechnicalSystemFunctionEn.En.Heating)
                    _heatPumpValues = new double[6] { 3.2, 3.0, 2.8, 2.6, 2.4, 2.2 };
                else
                    _heatPumpValues = new double[6] { 3.1, 2.9, 2.7, 2.5, 2.3, 2.1 };
                break;
            case TechnicalSystemTypeEn.En.WaterRefrigeratedVariableSpeedCoolingAndHeating:
                // Here the non-heating figures are higher than the heating ones, unlike every
                // other listed heat pump type.
                if (function == TechnicalSystemFunctionEn.En.Heating)
                    _heatPumpValues = new double[6] { 4.45, 4.15, 3.85, 3.55, 3.25, 2.95 };
                else
                    _heatPumpValues = new double[6] { 5.05, 4.65, 4.25, 3.85, 3.45, 3.05 };
                break;
            case TechnicalSystemTypeEn.En.Condensation:
                _boilerValues = new double[7] { 0.96, 0.92, 0.89, 0.86, 0.83, 0.8, 0.77 };
                break;
        }
    }
}
