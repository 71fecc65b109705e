/*
 * RelationshipType tells ISecurityProvider delete calls how to read an id (the default is ID);
 * RelationShip takes its own value, 4.
 */
namespace PriraVik.Client.Infrastructure.Security
{
    public enum RelationshipType
    {
        User,
        Group,
        Role,
        ID,
        // Further names the modules use.
        RelationShip,
    }

    public enum SecuredItemsSelectionMethod
    {
        User,
        Group,
        Role,
        All
    }
}
