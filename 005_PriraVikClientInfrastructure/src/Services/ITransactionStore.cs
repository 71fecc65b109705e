/*
 * Registry of transaction types and their mappings. It resolves a transaction provider for a type,
 * optionally for a given sender. The provider comes back as object, so callers must cast it to the
 * type they expect.
 */
using System;
using System.Collections.Generic;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Transaction;

namespace PriraVik.Client.Infrastructure.Services
{
    public interface ITransactionStore
    {
        List<TransactionStoreItem> TransactionTypes { get; }

        List<TransactionStoreMapping> TransactionMappedTypes {  get; }

        /// <summary>
        /// Unlike the two read-only lists above, this list and GloablStoreMappings can be replaced.
        /// </summary>
        List<TransactionStoreMapping> MappedTransactions { get; set; }

        object ResolveTransacationProvider(Type t);

        List<TransactionStoreMapping> GloablStoreMappings { get; set; }


        object ResolveTransacationProvider(Type t, Sender s);
    }
}
