namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Handed to the transaction processing events around a transaction: the object going in,
    /// the transaction text, and what came back. A handler sets RequestCancel (with
    /// CancelMessage) to stop the transaction.
    /// </summary>
    public class TransactionSendingEventArgs
    {
        public object InputObject { get; set; }
        public object OutputObject { get; set; }
        public object Transaction { get; set; }
        public object OutputTransaction { get; set; }
        public TransactionType TransactionType { get; set; }
        public string TransactionProvider { get; set; }
        public string TransactionName { get; set; }
        public string TransactionGUID { get; set; }
        public int PackageIndex { get; set; }
        public bool RequestCancel { get; set; }
        public string CancelMessage { get; set; }
    }

    /// <summary>
    /// Handed to the events around the final send of a transaction's text.
    /// </summary>
    public class TransactionStringEventArgs
    {
        public string Transaction { get; set; }
        public string TransactionProvider { get; set; }
        public string TransactionName { get; set; }
        public string TransactionGUID { get; set; }
        public bool RequestCancel { get; set; }
        public string CancelMessage { get; set; }
    }
}
