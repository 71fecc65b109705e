using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.DataProviders
{
    public static class SenderProviderExtensions
    {
        /// <summary>
        /// Stores the sender for the user and group it already names; returns its database ID.
        /// </summary>
        public static int Insert(this ISenderProvider provider, Sender address)
        {
            return provider.Insert(address, address.UserID, address.GroupID);
        }
    }
}
