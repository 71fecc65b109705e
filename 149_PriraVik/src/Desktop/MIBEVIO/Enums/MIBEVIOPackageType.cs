/*
 * Package choices: NONE is 0, YOUR_PACKAGING 1, then four PRIRAVIK_ kinds.
 */
namespace PriraVik.Desktop.MIBEVIO.Enums
{
	public enum MIBEVIOPackageType
	{
		NONE,
		YOUR_PACKAGING,
		PRIRAVIK_BOX,
		PRIRAVIK_ENVELOPE,
		PRIRAVIK_PAK,
		PRIRAVIK_TUBE,
	}
}
