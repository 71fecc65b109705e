/*
 * Declares two Prism events: ReloadJobListEvent carrying a string, and UpdateJobItem carrying a
 * JobSettings instance.
 */
using PriraVik.Client.Infrastructure.Command;

namespace PriraVik.Desktop.ServiceJobs.Configuration.Events
{
  public class ReloadJobListEvent : Microsoft.Practices.Prism.Events.CompositePresentationEvent<string>
  {
  }

  public class UpdateJobItem : Microsoft.Practices.Prism.Events.CompositePresentationEvent<Client.Infrastructure.ServiceJobs.JobSettings>
  {
  }
}
