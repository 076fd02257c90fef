/*
 * Lists heating and cooling system types and tells heat pumps apart from the single condensation
 * type, which the efficiency tests expect to read from its own table.
 */
namespace ProcessObjects.Domain.Enums;

public static class TechnicalSystemTypeEn
{
    public enum En
    {
        PrecisionAirConditionerCooling,
        VariableRefrigeratedFlowCooling,
        VariableRefificerantFlowMultisplitTypeCooling,
        WaterRefrificerantSingleSplitTypeCooling,
        AirRefrigeratedFixedSpeedCooling,
        WaterRefrigeratedFixedSpeedCooling,
        WaterRefrigeratedVariableSpeedCooling,
        FreeCoolingEquipmentsCooling,
        PrecisionAirConditionerCoolingAndHeating,
        FreeCoolingEquipmentsCoolingAndHeating,
        VariableRefificerantFlowCoolingAndHeating,
        AirRefrigeratedFixedSpeedCoolingAndHeating,
        WaterRefrigeratedVariableSpeedCoolingAndHeating,
        Condensation,
    }

    /// <summary>
    /// Any value other than Condensation counts, including an int cast to the enum outside its
    /// declared members.
    /// </summary>
    public static bool IsHeatPump(En systemType) => systemType != En.Condensation;
}
