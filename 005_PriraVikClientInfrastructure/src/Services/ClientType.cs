/*
 * Tells a Windows client from a web client; Windows is 0.
 */
namespace PriraVik.Client.Infrastructure.Services
{
    public enum ClientType
    {
        Windows,
        Web,
    }
}
