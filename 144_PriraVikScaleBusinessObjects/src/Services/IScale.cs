using System;
using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.Scale.BusinessObjects.Services
{
    /// <summary>
    /// A scale or dimensioner provider. Modules register their implementation by name; the scale
    /// screen offers every registered one and the master scale starts, reads and stops the chosen
    /// ones.
    /// </summary>
    public interface IScale : IDisposable
    {
        string ScaleName { get; }
        string Description { get; }
        string UniqueID { get; }
        string VersionNumber { get; }

        /// <summary>
        /// Type resolved from the container to edit this provider's settings; null when it has none.
        /// </summary>
        Type ControlForEditing { get; }
        bool ControlForEditingRequired { get; }

        object Settings { get; set; }

        ScaleResults Read();
        void StartScale();
        void StopScale();
    }
}
