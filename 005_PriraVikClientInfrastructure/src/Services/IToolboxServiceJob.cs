/*
 * A named, described toolbox job with a unique id, run with a dictionary of named parameters.
 */
using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.Services
{
    public interface IToolboxServiceJob
    {
        string Name { get; }
        string Description { get; }
        string UniqueID { get; }

        void Execute(Dictionary<string, object> parameters);
    }
}
