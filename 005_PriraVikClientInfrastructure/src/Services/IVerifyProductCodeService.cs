/*
 * Checks a module's check digit, solution GUID and name, returning a bool.
 */
namespace PriraVik.Client.Infrastructure.Services
{
    public interface IVerifyProductCodeService
    {
        bool Verify(string moduleCheckDigit, string moduleSoutionGUID, string moduleName);
    }
}
