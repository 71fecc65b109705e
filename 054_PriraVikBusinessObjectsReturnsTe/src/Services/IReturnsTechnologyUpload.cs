/*
 * Contract for sending one wrapped product and getting a reply; production defaults to false.
 */
using PriraVik.BusinessObjects.ReturnsTechnology.Models;
using System.Threading.Tasks;

namespace PriraVik.BusinessObjects.ReturnsTechnology.Services
{
    public interface IReturnsTechnologyUpload
    {
        Task<ReturnsTechUploadReply> UploadReturnRequest(ReturnsTechnologyUploadItem request, bool production = false);
    }
}
