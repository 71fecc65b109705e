/*
 * Class with no state; its only member is an empty constructor.
 */
namespace PriraVik.Desktop.LargeBatch.Models
{
    public class BatchReadRecord
    {
        public BatchReadRecord()
        {

        }
    }
}
