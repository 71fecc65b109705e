/*
 * Declares an internal class whose only member is an empty constructor.
 */
namespace PriraVik.BusinessObjects.Shipping.Enums
{
    class NumberOfReportCopies
    {
        public NumberOfReportCopies()
        {
            
        }
    }
}
