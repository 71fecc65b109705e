using System.Collections.Generic;
using PriraVik.DataHelper.Translation;

namespace PriraVik.Client.Infrastructure.Integration
{
    /// <summary>
    /// The translation scripts are loaded through Load.
    /// </summary>
    public interface ITranslations
    {
        /// <summary>
        /// Returns the translations that are in Link for translating
        /// </summary>
        List<CustomTranslation> Scripts { get; }

        /// <summary>
        /// Load the translations one at a time.
        /// </summary>
        /// <param name="payload">Name of event we call</param>
        void Load(string payload = "");
    }
}
