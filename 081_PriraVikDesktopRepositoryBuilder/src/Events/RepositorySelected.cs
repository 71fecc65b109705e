/*
 * Prism event that hands the chosen ModuleRepositorySettingItem to event aggregator subscribers.
 */
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.ModuleRepository;


namespace PriraVik.Desktop.RepositoryBuilder.Events
{
    public class RepositorySelected : CompositePresentationEvent<ModuleRepositorySettingItem> { }
}
