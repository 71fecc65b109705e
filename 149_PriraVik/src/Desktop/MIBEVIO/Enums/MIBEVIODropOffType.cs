/*
 * Five drop-off choices, valued 0 for Business_Service_Center through 4 for Station.
 */
namespace PriraVik.Desktop.MIBEVIO.Enums
{
	public enum MIBEVIODropOffType
	{
		Business_Service_Center,
		Drop_Box,
		Regular_Pickup,
		Request_Courier,
		Station
	}
}
