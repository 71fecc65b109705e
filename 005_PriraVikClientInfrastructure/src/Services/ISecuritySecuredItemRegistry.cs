/*
 * Registers secured items singly or as a list, and reads the allowed items back as an array.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Client.Infrastructure.Services
{
    public interface ISecuritySecuredItemRegistry
    {
        void RegisterSecureItem(SecuredItem item);
        SecuredItem[] AllowedSecuredItems { get; }

        void RegisterSecureItem(System.Collections.Generic.List<SecuredItem> items);
    }
}
