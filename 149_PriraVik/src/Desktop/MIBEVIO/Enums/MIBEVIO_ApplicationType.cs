/*
 * Three application modes valued 0 to 2: Basic, Advanced, Screen.
 */
namespace PriraVik.Desktop.MIBEVIO.Enums
{
    public enum MIBEVIO_ApplicationType
    {
        Basic,
        Advanced,
        Screen
    }
}
