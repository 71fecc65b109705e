/*
 * Empty public class with no base type list and no members.
 */
using PriraVik.Client.Infrastructure.Integration;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    public class AfterAddPackageCreateShipment
    {
    }
}
