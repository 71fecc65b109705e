/*
 * A single check that returns whether an override code was verified.
 */
namespace PriraVik.Client.Infrastructure.Services
{
    public interface IOverrideCodeBox
    {
        bool VerifyOverrideCode();
    }
}
