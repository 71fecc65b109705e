/*
 * Declares a transaction processing service as pairs of an event and a public method that raises
 * it. There is one pair for each step: before and after translating an object to a transaction,
 * before and after sending it, before and after sending the final transaction string, and after a
 * transaction is converted back to an object. Code outside the class subscribes to the events and
 * fires them through the methods.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Transaction;

namespace PriraVik.Client.Infrastructure.Services
{
    #region Interface

    public interface ITransactionProcessingService
    {
        event TransactionStringSendEvent beforeSendFinalTransaction;
        void BeforeSendFinalTransaction(TransactionStringEventArgs e);
        
        event TransactionStringSendEvent afterSendFinalTransaction;
        void AfterSendFinalTransaction(TransactionStringEventArgs e);

        event TransactionSendEvent beforeTranslationOfObjectToTransaction;
        void BeforeTranslationOfObjectToTransaction(TransactionSendingEventArgs e);

        event TransactionSendEvent afterTranslationOfObjectToTransaction;
        void AfterTranslationOfObjectToTransaction(TransactionSendingEventArgs e);

        event TransactionSendEvent beforeSendTransaction;
        void BeforeSendTransaction(TransactionSendingEventArgs e);
        
        event TransactionSendEvent afterSendTransaction;
        void AfterSendTransaction(TransactionSendingEventArgs e);
        
        event TransactionSendEvent afterTransactionConvertedToObject;
        void AfterTransactionConvertedToObject(TransactionSendingEventArgs e);
    }

    #endregion
}
