/*
 * Prism event with a single string payload, found by subscribers through its type.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
{
    public class WriteDatabaseMigrationFlags : CompositePresentationEvent<string>
    {
        public WriteDatabaseMigrationFlags()
            : base()
        { }
    }
}
