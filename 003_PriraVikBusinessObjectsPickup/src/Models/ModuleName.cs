/*
 * Holds one compile-time constant with this module's display name.
 */
namespace PriraVik.BusinessObjects.Pickup.Models
{
	public static class ModuleName
    {
		public const string Name = "Pickups Business Object";
    }
}
