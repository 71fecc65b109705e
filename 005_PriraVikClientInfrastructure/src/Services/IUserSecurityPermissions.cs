/*
 * Holds a user's secured items: cleared, added singly or as a list, read as an array, or looked up
 * by key.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// The values are 0, 1, 3 and 5, not consecutive, so neither 2 nor 4 names a member, and
    /// ordering by value gives Global, User, Group, Unknown.
    /// </summary>
    public enum SecurityLevel
    {
        Global = 0,
        User = 1,
        Group = 3,
        Unknown = 5
    }

    public interface IUserSecurityPermissions
    {
        void Clear();

        SecuredItem[] SecuredItems { get; }

        void Add(SecuredItem item);

        void Add(System.Collections.Generic.List<SecuredItem> items);

        SecuredItem Value(string key);
    }
}
