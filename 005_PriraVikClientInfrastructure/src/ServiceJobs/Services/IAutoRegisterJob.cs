using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Client.Infrastructure.ServiceJobs.Services
{
    /// <summary>
    /// Update the system to autoload any module that contains a class that implements this interface by adding to the end of the
    /// job listing
    /// </summary>
    public interface IAutoRegisterJob
    {
        /// <summary>
        /// Gets the name of the flag.
        /// example AUTO_SDK_UPGRADE
        /// </summary>
        /// <value>The name of the flag.</value>
        string FlagName { get; }

        /// <summary>
        /// Gets the description.
        /// example upgrade the ZPL SDK
        /// </summary>
        /// <value>The description.</value>
        string Description { get; }

        /// <summary>
        /// Runs the job.
        /// </summary>
        /// <param name="args">The args.</param>
        void RunJob(string[] args);
    }
}
