using System.Diagnostics;

namespace PriraVik.Desktop.Rating.Utilities
{
    /// <summary>
    /// Handles the starting of an external process.
    /// </summary>
    public interface IProcessHelper
    {
        // Methods

        /// <summary>
        /// Starts a new process with the specified process and start-up information.
        /// </summary>
        /// <param name="process">The process instance to start.</param>
        /// <param name="info">The start-up information for the process.</param>
        void Start(Process process, ProcessStartInfo info);

        /// <summary>
        /// Starts a new process using the specified process start-up information.
        /// </summary>
        /// <param name="info">The start-up information that will be used to start the new process.</param>
        void Start(ProcessStartInfo info);
    }
}
