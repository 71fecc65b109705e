using PriraVik.BusinessObjects.Shipping;
namespace PriraVik.Desktop.Shipping.Models
{
    public class LTLPickup : BaseModel
    {
    }
}
