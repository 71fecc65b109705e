/*
 * A shared flag telling whether an update is in progress.
 */
namespace PriraVik.Client.Infrastructure.Services
{
    public interface IUpdateOccuring
    {
        bool Updating { get; set; }
    }
}
