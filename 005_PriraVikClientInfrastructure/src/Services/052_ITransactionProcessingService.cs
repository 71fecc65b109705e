/*
 * Declares the hook points of a transaction send as seven events and seven methods. Each method
 * shares its name, apart from a capital first letter, and its argument type with one of the
 * events. The stages covered are translating an object to a transaction, sending it, converting
 * the reply to an object, and sending the final string transaction.
 */
namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// The five object-stage events take this handler shape, which receives
    /// TransactionSendingEventArgs.
    /// </summary>
    public delegate void TransactionSendEvent(TransactionSendingEventArgs e);
    /// <summary>
    /// The two final-transaction events take this handler shape, which receives string-based
    /// arguments.
    /// </summary>
    public delegate void TransactionStringSendEvent(TransactionStringEventArgs e);
    
    public interface ITransactionProcessingService
    {
        event TransactionSendEvent beforeTranslationOfObjectToTransaction;
        event TransactionSendEvent afterTranslationOfObjectToTransaction;

        event TransactionSendEvent beforeSendTransaction;
        event TransactionSendEvent afterSendTransaction;
        event TransactionSendEvent afterTransactionConvertedToObject;

        event TransactionStringSendEvent beforeSendFinalTransaction;
        event TransactionStringSendEvent afterSendFinalTransaction;

        void BeforeTranslationOfObjectToTransaction(TransactionSendingEventArgs e);
        void AfterTranslationOfObjectToTransaction(TransactionSendingEventArgs e);

        void BeforeSendTransaction(TransactionSendingEventArgs e);
        void AfterSendTransaction(TransactionSendingEventArgs e);
        void AfterTransactionConvertedToObject(TransactionSendingEventArgs e);

        void AfterSendFinalTransaction(TransactionStringEventArgs e);
        void BeforeSendFinalTransaction(TransactionStringEventArgs e);
    }
}
