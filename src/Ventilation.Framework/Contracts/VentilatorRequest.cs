namespace Ventilation.Framework.Contracts
{
	/// <summary>
	/// Defaults describe an extraction ventilator whose 250 Pa pressure is unused until
	/// KnowPressure is set true.
	/// </summary>
	public class VentilatorRequest
	{
		/// <summary>
		/// Id of the ventilator
		/// </summary>
		public int Id { get; set; } = -1;
		/// <summary>
		/// The ventilator is extraction when true and is insufflation when false
		/// </summary>
		public bool IsExtraction { get; set; } = true;
		public double Flow { get; set; } = 100;
		/// <summary>
		/// Pressure in Pa
		/// </summary>
		public double Pressure { get; set; } = 250;
		/// <summary>
		/// Yield of the ventilator
		/// </summary>
		public double Yield { get; set; } = 0.30;
		/// <summary>
		/// Yield of the heat recovery
		/// </summary>
		public double HeatRecoveryYield { get; set; } = 0.5;
		/// <summary>
		/// When false, a ventilator model will be selected by default on calcs. When true, pressure will be used for the calcs
		/// </summary>
		public bool KnowPressure { get; set; } = false;
		/// <summary>
		/// Defaults to false even though HeatRecoveryYield is preset to 0.5.
		/// </summary>
		public bool HasHeatRecovery { get; set; }
	}
}
