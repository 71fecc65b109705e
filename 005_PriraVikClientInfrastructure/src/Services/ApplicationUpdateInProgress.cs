using System;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Global flag to use to tell if the application update program is running
    /// </summary>
    public class ApplicationUpdateInProgress
    {
        /// <summary>
        /// true if the application update program is running, false otherwise
        /// </summary>
        public Boolean UpdateInProgress { get; set; }
    }
}
