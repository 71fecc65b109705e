/*
 * Enumerations for the dimensioner model, link type (serial or network) and reply layout.
 */
namespace Priravik.Scale.Mettler.CargoScan.Enums
{
    public enum DimTypes
    {
        CSN810
    }
    public enum CommunicationType
    {
        COM,
        IP
    }
    public enum ReturnStringType
    {

        Delimited,
        Fixed
    }
}
