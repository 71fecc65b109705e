/*
 * Prism event carrying a List of Sender objects, so one publish hands subscribers several senders.
 */
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.Events
{
    public class AccountsAdded : CompositePresentationEvent<List<Sender>>
    {
        public AccountsAdded() {}
    }
}
