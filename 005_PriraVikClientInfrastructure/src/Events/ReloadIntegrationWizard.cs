/*
 * Prism event whose subscribers receive a single string.
 */
using Microsoft.Practices.Prism.Events;
namespace PriraVik.Client.Infrastructure.Events
{
	public class ReloadIntegrationWizard : CompositePresentationEvent<string>
	{
		public ReloadIntegrationWizard()
		{
		}
	}
}
