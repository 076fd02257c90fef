/*
 * Holds window and door areas by class and shutter box areas, the same set the ventilation request
 * carries for the whole unit.
 */
namespace Ventilation.Framework.Contracts
{
	public class WindowAreasRequest
	{
		public double WindowAndDoorClass0Area { get; set; }
		public double WindowAndDoorClass1Area { get; set; }
		public double WindowAndDoorClass2Area { get; set; }
		public double WindowAndDoorClass3Area { get; set; }
		public double WindowAndDoorClass4Area { get; set; }
		public double WindowAreaShutterBoxHighPermeable { get; set; }
		public double WindowAreaShutterBoxLowPermeable { get; set; }
	}
}
