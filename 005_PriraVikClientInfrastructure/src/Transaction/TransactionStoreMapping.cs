using System;
using System.Xml.Serialization;

namespace PriraVik.Client.Infrastructure.Transaction
{
    /// <summary>
    /// Which class carries out a transaction interface: the interface's full name, the
    /// implementing type's full name, and a name to show. DefaultProvider marks the module's own
    /// choice when no mapping is saved. Saved mappings keep the names only.
    /// </summary>
    [Serializable]
    public class TransactionStoreMapping
    {
        public TransactionStoreMapping()
        {
        }

        public TransactionStoreMapping(Type interfaceType, Type implementorType, string descriptiveName, bool defaultProvider = false)
        {
            TransactionInterfaceTypeName = interfaceType.FullName;
            InterfaceType = interfaceType;
            ImplementorType = implementorType;
            TypeName = implementorType.FullName;
            DescriptiveName = descriptiveName;
            DefaultProvider = defaultProvider;
        }

        /// <summary>
        /// The choice made in the transaction broker: the interface and the implementing type's name.
        /// </summary>
        public TransactionStoreMapping(Type interfaceType, string typeName, string descriptiveName)
            : this(interfaceType.FullName, typeName, descriptiveName)
        {
            InterfaceType = interfaceType;
        }

        public TransactionStoreMapping(string transactionInterfaceTypeName, string typeName, string descriptiveName)
        {
            TransactionInterfaceTypeName = transactionInterfaceTypeName;
            TypeName = typeName;
            DescriptiveName = descriptiveName;
        }

        public string TransactionInterfaceTypeName { get; set; }
        public string TypeName { get; set; }
        public string DescriptiveName { get; set; }
        public bool DefaultProvider { get; set; }

        [XmlIgnore]
        public Type ImplementorType { get; set; }

        [XmlIgnore]
        public Type InterfaceType { get; set; }
    }
}
