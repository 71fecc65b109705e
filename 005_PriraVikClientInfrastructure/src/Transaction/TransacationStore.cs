using System;
using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.Transaction
{
    /// <summary>
    /// A saved set of transaction mappings: the program's global choice, or a sender's own
    /// (kept as the sender's additional information).
    /// </summary>
    [Serializable]
    public class TransacationStore
    {
        public TransacationStore()
        {
            Mappings = new List<TransactionStoreMapping>();
        }

        public List<TransactionStoreMapping> Mappings { get; set; }

        public void Add(TransactionStoreMapping mapping)
        {
            Mappings.Add(mapping);
        }
    }
}
