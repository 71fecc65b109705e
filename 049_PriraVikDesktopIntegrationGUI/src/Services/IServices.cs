// The contracts this module's bootstrapper registers its services
// under. It resolves each once at start so that the service subscribes to its events; no caller
// uses a member through them.
namespace PriraVik.Desktop.Integration.GUI.Services
{
    /// <summary>Relays the transaction processing hooks to the Link engine (TransactionListenerService).</summary>
    public interface ITransactionListenerService { }

    /// <summary>Polls for client restart requests and restarts this client (ClientRestartService).</summary>
    public interface IClientRestartService { }
}

namespace PriraVik.Desktop.Integration.GUI
{
    /// <summary>Opens the batch screens and relays hot keys and start events to the engine (HandleBatchEdit).</summary>
    public interface IHandleRegistrationsAndBatch { }
}
