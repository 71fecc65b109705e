using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using System;

namespace PriraVik.Client.Infrastructure.Transaction
{
    /// <summary>
    /// Writes a request or reply that an engine exchanges with a host to the log, as XML text,
    /// and publishes it to the transaction sent/received subscribers.
    /// </summary>
    public static class LogTransacation
    {
        public static void Log(TransacationType type, ILogger logger, IEventAggregator eventaggregator, object transaction, string source, string moduleName, string server)
        {
            string text = AsText(transaction);
            if (logger != null && logger.LoggingEnabled())
            {
                logger.Log(type.ToString() + " (" + server + "):" + Environment.NewLine + text, moduleName, Priority.Low, 0, TraceEventType.Information);
            }
            if (eventaggregator != null)
            {
                TransactionEventArgs args = new TransactionEventArgs();
                args.TransacationSource = source;
                args.Transacation = text;
                args.TransacationType = type;
                args.Server = server;
                eventaggregator.GetEvent<TransacationSentReceivedEvent>().Publish(args);
            }
        }

        /// <summary>
        /// Strings pass as they are; other objects are written with the XML serializer, or by
        /// their ToString where the type cannot be serialized.
        /// </summary>
        public static string AsText(object transaction)
        {
            if (transaction == null) return "";
            if (transaction is string) return (string)transaction;
            try
            {
                return SerializerString.Save(transaction);
            }
            catch (InvalidOperationException)
            {
                return transaction.ToString();
            }
        }
    }

    /// <summary>
    /// The customer transaction ID sent with a web services request: the caller's name for the
    /// exchange and the local time, so a reply can be matched to its request.
    /// </summary>
    public static class TransactionID
    {
        public static string ID(string name)
        {
            return name + "_" + DateTime.Now.ToString("yyyyMMddHHmmssfff");
        }
    }
}
