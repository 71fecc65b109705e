/*
 * Members are fixed at 15 and 30; default(EDIUploadFileType) is 0, which names neither.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public enum EDIUploadFileType
    {
        FilePath = 15,
        Stream = 30
    }
}
