using PriraVik.BusinessObjects.Shipping;
namespace PriraVik.Desktop.Shipping.Models
{
    public class LTL : BaseModel
    {
    }
}
