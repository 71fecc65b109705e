/*
 * Declares edit and save Prism events for a custom transaction store, both carrying a
 * Transaction.TransactionStoreSavePayload.
 */
using PriraVik.Client.Infrastructure.IntegrationWizard;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
{
    public class EditCustomTransactionStore : CompositePresentationEvent<Transaction.TransactionStoreSavePayload>
    {
    }
    public class SaveCustomTransactionStore : CompositePresentationEvent<Transaction.TransactionStoreSavePayload>
    {
    }
}
