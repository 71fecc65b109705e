using System;

namespace PriraVik.Client.Infrastructure.Transaction
{
    /// <summary>
    /// A kind of transaction a module offers (its interface), with the name the transaction
    /// broker shows.
    /// </summary>
    public class TransactionStoreItem
    {
        public TransactionStoreItem(Type interfaceType, string descriptiveName)
        {
            InterfaceType = interfaceType;
            DescriptiveName = descriptiveName;
        }

        public Type InterfaceType { get; private set; }

        /// <summary>
        /// The transaction's interface (the transaction broker's name for InterfaceType).
        /// </summary>
        public Type TransacationType { get { return InterfaceType; } }
        public string DescriptiveName { get; private set; }
    }
}
