using System.Collections.Generic;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Transaction;
using Unity;
using Xunit;

namespace PriraVik.Tests.TransactionProviders
{
    public class TransactionProviderTests
    {
        public interface ISampleTransaction { }
        public class SampleProvider : ISampleTransaction { }

        /// <summary>
        /// A sender not yet saved among the integration's senders leaves the transaction provider
        /// of a saved sender to be resolved.
        /// </summary>
        [Fact]
        public void ProviderResolvesWhenAnotherSenderHasNoDatabaseID()
        {
            var c = new UnityContainer();
            c.RegisterType<ISampleTransaction, SampleProvider>("sample");
            var sender = new Sender { DatabaseID = 7 };
            var interaction = new IntegationInteractionService();
            interaction.GetSendersEvent += args => args.Sender = new List<Sender> { new Sender(), sender };
            c.RegisterInstance<IIntegrationInteractionService>(interaction);
            var store = new TransactionStore(c);
            store.TransactionMappedTypes.Add(new TransactionStoreMapping(typeof(ISampleTransaction), typeof(SampleProvider), "Sample", true));

            Assert.IsType<SampleProvider>(store.ResolveTransacationProvider(typeof(ISampleTransaction), sender));
        }
    }
}
