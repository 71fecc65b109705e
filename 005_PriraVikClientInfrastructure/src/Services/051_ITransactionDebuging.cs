using Unity;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Names the two kinds of transaction: tagged or object.
    /// </summary>
    public enum TransactionType
    {
        Taged,
        Object,
        // The kinds of transaction the sending modules report in TransactionSendingEventArgs.
        DesktopClient,
        OpenShipments,
        Request,
        Shipment,
        Translation,
        Validation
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
