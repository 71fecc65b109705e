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
        // The names the sending modules report in TransactionSendingEventArgs; each hands an
        // object to be translated, so each is Object.
        DesktopClient = Object,
        OpenShipments = Object,
        Request = Object,
        Shipment = Object,
        Translation = Object,
        Validation = Object,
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
