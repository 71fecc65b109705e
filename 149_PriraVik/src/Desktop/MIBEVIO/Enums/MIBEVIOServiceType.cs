/*
 * Shipping service choices with NONE at 0; the rest count up in declared order, so
 * PRIRAVIK_SMARTPOST is 21. Two members use mixed case, so their ToString names differ in case.
 */
namespace PriraVik.Desktop.MIBEVIO.Enums
{
	public enum MIBEVIOServiceType
	{
		NONE,
		PRIRAVIK_1DAY_FREIGHT ,  
		PRIRAVIK_2_DAY,
		PRIRAVIK_2_DAY_AM,
		PRIRAVIK_2DAY_FREIGHT ,
		PRIRAVIK_3DAY_FREIGHT ,
		PRIRAVIK_FIRST_FREIGHT,
		EUROPE_FIRST ,
		PRIRAVIK_EXPRESS_SAVER ,   
		FIRST_OVERNIGHT,
		PRIRAVIK_GROUND ,  
		GROUND_HOME_DELIVERY ,
		INTERNATIONAL_ECONOMY ,
		INTERNATIONAL_ECONOMY_FREIGHT,
		INTERNATIONAL_FIRST,
		INTERNATIONAL_PRIORITY ,
		INTERNATIONAL_PRIORITY_FREIGHT ,
		PRIORITY_OVERNIGHT ,
		STANDARD_OVERNIGHT,
		PriraVik_Freight_Priority,
		PriraVik_Freight_Economy,
		PRIRAVIK_SMARTPOST
	}
}
