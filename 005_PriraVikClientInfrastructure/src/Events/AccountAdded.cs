using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
namespace PriraVik.Client.Infrastructure.Events
	{
    /// <summary>
    /// Carries one Sender. AccountsAdded is the channel for a list.
    /// </summary>
    public class AccountAdded : CompositePresentationEvent<Sender>
		{
        public AccountAdded() {	}
    }
}
