using Microsoft.Practices.Unity;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Names the two kinds of transaction: tagged or object.
    /// </summary>
    public enum TransactionType
    {
        Taged,
        Object
    }
    
    /// <summary>
    /// Debug mode, client type and automatic sending settings for transactions.
    /// </summary>
    public interface ITransactionDebuging
    {
        bool DebugOn { get; set; }
        ClientType ClientType { get; set; }
        bool AutoSend { get; set; }
    }
}
