/*
 * Supplies a Printer through one parameterless call.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public interface IPrinters
    {
        Printer GetPrinter();
    }
}
