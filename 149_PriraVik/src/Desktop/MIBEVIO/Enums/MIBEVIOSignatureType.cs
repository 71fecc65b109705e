/*
 * Signature options: NONE is 0 and NO_SIGNATURE_REQUIRED is a separate value, 4.
 */
namespace PriraVik.Desktop.MIBEVIO.Enums
{
	public enum MIBEVIOSignatureType
	{
		NONE,
		ADULT,
		DIRECT,
		INDIRECT,
		NO_SIGNATURE_REQUIRED
	}
}
