/*
 * Exposes read-only facts about one environment: its ServerLevels level, gateway path, identifying
 * text and credentials.
 */
namespace PriraVik.BusinessObjects.FAME
{
    public interface IFameEnviroment
    {
        ServerLevels EnviromentLevel { get; }
        string BaseGateWayPath { get; }
        string Description { get; }
        string UniqueID { get; }
        Credentials Credentials { get; }
    }
}
