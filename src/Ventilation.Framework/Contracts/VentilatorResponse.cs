/*
 * Carries the per-ventilator result, identified only by its id.
 */
namespace Ventilation.Framework.Contracts
{
	public class VentilatorResponse
	{
		public int Id { get; set; }
	}
}
