/*
 * Declares an empty CheckReturnScreenPriorToShip class with no members.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.QuickCreateEvents
{
    public class CheckReturnScreenPriorToShip
    {
    }
}
