/*
 * Sets a sender by string. Main registers a single ShellAbstract implementation.
 */
namespace PriraVik.BusinessObjects.ServiceJobs.Services
{
    public interface IShellAbstract
    {
        void SetSender(string s);

    }
}
