using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
{
    /// <summary>
    /// Published with "AddAccount" after senders were added (092's sender batch, 124's AddSender),
    /// so that whoever keeps the account pool can check its status.
    /// </summary>
    public class AccountAddEvent : CompositePresentationEvent<string>
    {
    }
}
