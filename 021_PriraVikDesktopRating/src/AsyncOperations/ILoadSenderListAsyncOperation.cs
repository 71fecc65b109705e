/*
 * Contract for loading sender accounts asynchronously into SenderAccountList through
 * LoadSenderList.
 */
using PriraVik.BusinessObjects;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PriraVik.Desktop.Rating.AsyncOperations
{
    public interface ILoadSenderListAsyncOperation
    {
        List<Sender> SenderAccountList { get; set; }
        Task LoadSenderList();
    }
}
