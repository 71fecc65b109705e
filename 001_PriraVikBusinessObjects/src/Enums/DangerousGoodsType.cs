/*
 * Dangerous-goods states, with NONE as 0, the value of any unset field.
 */
namespace PriraVik.BusinessObjects.Enums
{
	public enum DangerousGoodsType
	{
		NONE = 0,
		Accessible = 1,
		Inacessible = 2
	}
}
