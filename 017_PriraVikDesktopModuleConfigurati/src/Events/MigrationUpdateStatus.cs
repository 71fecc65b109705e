/*
 * Defines a Prism event whose payload is an int, so subscribers receive one integer value per
 * publish.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.ModuleConfigurationRepair.Events
{
    public class MigrationUpdateStatus : CompositePresentationEvent<int>
    {
        public MigrationUpdateStatus() : base()
        {
        }
    }
}
