/*
 * Chooses which registered implementation of a transaction interface to use for a sender, drawing
 * on the registrations in the Unity container. The one-argument overload takes the current sender
 * from ICurrentSender and passes it to the two-argument overload. That overload finds the sender
 * and then tries, in order: the sender's own mappings, GloablStoreMappings, the default entry in
 * TransactionMappedTypes and finally the first registered provider. A GloablStoreMappings or
 * MappedTransactions entry whose type is not registered ends in an exception rather than a
 * fallback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Client.Infrastructure.EnumHelpers;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.DataProviders;

namespace PriraVik.Client.Infrastructure.Services
{
    [Serializable]
    public class TransactionStore : ITransactionStore
    {
        public List<TransactionStoreMapping> GloablStoreMappings { get; set; }
        public List<TransactionStoreItem> TransactionTypes { get; private set; }
        public List<TransactionStoreMapping> TransactionMappedTypes { get; private set; }
        public List<TransactionStoreMapping> MappedTransactions { get; set; }

        /// <summary>
        /// Set from the constructor argument; when it is null, both resolve methods return null.
        /// </summary>
        private IUnityContainer _container;

        public object ResolveTransacationProvider(Type t)
        {
            if (_container == null)
                return null;

            // Only interface types are resolved; a class type returns null without touching the
            // container.
            if (t.IsInterface)
            {
                ICurrentSender cs = _container.Resolve<ICurrentSender>();
                var sender = cs.CurrentSender;
                var o = ResolveTransacationProvider(t, sender);
                return o;
            }
            else
                return null;
        }

        public object ResolveTransacationProvider(Type t, PriraVik.BusinessObjects.Sender sender)
        {

            if (_container == null)
                return null;

            if (t.IsInterface)
            {
                // Every later step picks from this list, so an implementation that is not
                // registered for t is never returned.
                var providers = _container.ResolveAll(t).ToList<object>();
                int count = providers.Count;
                bool resolved = false;
                // Takes the senders known to the integration service and treats a null list as
                // empty.
                List<Sender> senders = _container.Resolve<IIntegrationInteractionService>().GetSenders();
                if (senders == null)
                    senders = new List<Sender>();

                // When the sender has an ID that the list lacks, the list is replaced by that
                // single sender read from ISenderProvider. A failed or null read leaves the list
                // empty, which ends in the "could not be found" exception below.
                if (sender.DatabaseID != null)
                {
                    // Nullable comparison, so a listed sender without a DatabaseID never matches.
                    if (senders.Where(k => k.DatabaseID == sender.DatabaseID).Count() < 1)
                    {
                        var provider = _container.Resolve<ISenderProvider>();
                        senders = new List<Sender>();
                        try
                        {
                            var s = provider.Get(sender.DatabaseID.Value);
                            if (s != null)
                                senders.Add(s);
                        }
                        catch (Exception) { }
                    }
                }

                foreach (var targetsender in senders)
                {
                    // Compares int? values, so when the given sender has no DatabaseID it pairs
                    // with any listed sender that also has none.
                    if (targetsender.DatabaseID == sender.DatabaseID)
                    {
                        resolved = true;
                        if (targetsender.SenderAdditionalInformation != null)
                        {
                            // First choice is the sender's own store mappings, matched by
                            // interface full name and then by exact runtime type, so subclasses of
                            // ImplementorType do not count.
                            if (targetsender.SenderAdditionalInformation is TransacationStore)
                            {
                                var s = (TransacationStore)targetsender.SenderAdditionalInformation;
                                foreach (var m in s.Mappings)
                                {
                                    if (m.TransactionInterfaceTypeName == t.FullName)
                                    {
                                        foreach (var p in providers)
                                            if (p.GetType() == m.ImplementorType)
                                                return p;
                                    }
                                }
                            }
                        }
                        // Second choice is the first global mapping for t, compared by full type
                        // name. With providers A and B and a mapping TypeName equal to B's full
                        // name, B is returned; a name that matches no provider throws instead of
                        // falling through.
                        if (GloablStoreMappings.Where(k => k.TransactionInterfaceTypeName == t.FullName).Count() > 0)
                        {
                            TransactionStoreMapping map = GloablStoreMappings.Where(k => k.TransactionInterfaceTypeName == t.FullName).ToList()[0];
                            foreach (var p in providers)
                            {
                                var n = p.GetType().FullName;
                                if (n == map.TypeName)
                                    return p;
                            }

                            var message = "The transaction provider " + t.Name + " was not found in the framework.  Please verify that the module is loaded and the correct provider is selected in the setup.";
                            var ex = new Exception(message);
                            throw ex;

                        }

                        // Third choice is the TransactionMappedTypes entry flagged
                        // DefaultProvider; if several are flagged, First takes the earliest.
                        if (TransactionMappedTypes.Where(k => k.TransactionInterfaceTypeName == t.FullName && k.DefaultProvider == true).Count() > 0)
                        {
                            TransactionStoreMapping map = TransactionMappedTypes.First(k => k.TransactionInterfaceTypeName == t.FullName && k.DefaultProvider == true);
                            foreach (var p in providers)
                                if (p.GetType() == map.ImplementorType)
                                    return p;
                        }

                        // As a last resort, returns the first registration from ResolveAll. When
                        // there are no providers, the loop moves on to any further sender with the
                        // same ID.
                        if (providers.Count > 0)
                            return providers[0];
                    }
                }

                // No listed sender had a matching ID.
                if (resolved == false)
                {
                    throw new Exception("The specified sender could not be found.  A transaction store was not returned.");
                }

                // Reached after a matched sender only when providers is empty, so a
                // MappedTransactions entry for t ends in the exception below, and otherwise the
                // method returns null.
                if (MappedTransactions.Where(k => k.TransactionInterfaceTypeName == t.FullName).Count() > 0)
                {
                    TransactionStoreMapping map = MappedTransactions.Where(k => k.TransactionInterfaceTypeName == t.FullName).ToList()[0];
                    foreach (var p in providers)
                    {
                        var n = p.GetType().FullName;
                        if (n == map.TypeName)
                            return p;
                    }

                    var message = "The transaction provider " + t.Name + " was not found in the framework.  Please verify that the module is loaded and the correct provider is selected in the setup.";
                    var ex = new Exception(message);
                    throw ex;

                }

                if (TransactionMappedTypes.Where(k => k.TransactionInterfaceTypeName == t.FullName && k.DefaultProvider == true).Count() > 0)
                {
                    TransactionStoreMapping map = TransactionMappedTypes.First(k => k.TransactionInterfaceTypeName == t.FullName && k.DefaultProvider == true);
                    foreach (var p in providers)
                        if (p.GetType() == map.ImplementorType)
                            return p;
                }

                if (providers.Count > 0)
                    return providers[0];


            }

            return null;
        }


        /// <summary>
        /// All four lists start empty, so lookups run without null checks. TransactionTypes and
        /// TransactionMappedTypes have private setters and can only be filled in place.
        /// </summary>
        public TransactionStore(IUnityContainer container)
        {
            _container = container;
            TransactionTypes = new List<TransactionStoreItem>();
            TransactionMappedTypes = new List<TransactionStoreMapping>();
            MappedTransactions = new List<TransactionStoreMapping>();
            GloablStoreMappings = new List<TransactionStoreMapping>();

        }
    }
}
