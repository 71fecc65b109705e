/*
 * Tracks running jobs that should hold off exit. Add takes a name and an id, while Remove takes
 * only the id, so the id identifies each job.
 */
namespace PriraVik.Client.Infrastructure.Services
{
    public interface IProcessRunningPreventingExit
    {
        void Add(string name, string id);

        void Remove(string id);

        int JobsRunningCount { get; }

        string JobsRunning { get; }
    }
}
