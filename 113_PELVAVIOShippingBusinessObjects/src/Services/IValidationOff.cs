/*
 * Exposes one read-only Boolean, Enabled, with no setter here.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public interface IValidationOff
    {
        bool Enabled { get; }                
    }
}
