/*
 * Exposes one string constant, CALLATORLoginTime, as a shared key name.
 */
namespace PriraVik.Client.Infrastructure.Services
{
    public class CICSalesAuthentcation
    {
        public const string USER_KEY = "CALLATORLoginTime";
    }
}
