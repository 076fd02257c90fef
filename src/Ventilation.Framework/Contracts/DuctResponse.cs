/*
 * Carries the computed air flow of one duct, keyed by its id.
 */
namespace Ventilation.Framework.Contracts
{
	public class DuctResponse
	{
		public int Id { get; set; }
		public double DuctsFlow { get; set; }
	}
}
