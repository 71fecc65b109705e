/*
 * Wraps one product under the member item; a new wrapper starts with an empty product.
 */
namespace PriraVik.BusinessObjects.ReturnsTechnology.Models
{
    public class ReturnsTechnologyUploadItem
    {
        public ReturnsTechnologyProduct item { get; set; }

        public ReturnsTechnologyUploadItem()
        {
            item = new ReturnsTechnologyProduct();
        }
    }
}
