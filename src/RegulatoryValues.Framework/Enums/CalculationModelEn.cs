/*
 * Names the calculation models that the envelope value lookups distinguish between.
 */
namespace CalculationModel.Domain.Enums;

public static class CalculationModelEn
{
    public enum En
    {
        Rccte2007,
        Jan2016,
        NPB52Empirical,
    }
}
