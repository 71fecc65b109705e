/*
 * Subclass of LTLFreightCapacity that adds no members; its constructor only calls the base
 * constructor.
 */
namespace PriraVik.Desktop.Rating.Models
{
    public class LTLAlignmentCheck : LTLFreightCapacity
    {
        public LTLAlignmentCheck()
            : base()
        {

        }
    }
}
