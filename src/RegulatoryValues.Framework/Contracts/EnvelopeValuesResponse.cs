namespace RegulatoryValues.Framework.Contracts;

public class EnvelopeValuesResponse
{
    /// <summary>
    /// Maximum thermal transmittance, -1 when there is no limit
    /// </summary>
    public double ThermalTransmittanceLimit { get; set; }
    /// <summary>
    /// -1 only for an undefined winter zone. A null request leaves both properties at 0.
    /// </summary>
    public double ThermalTransmittanceReference { get; set; }
}
