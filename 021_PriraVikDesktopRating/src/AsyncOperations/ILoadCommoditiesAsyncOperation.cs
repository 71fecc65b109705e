/*
 * Contract for loading commodities asynchronously; Commodities holds the result once
 * LoadCommodities finishes.
 */
using PriraVik.BusinessObjects;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PriraVik.Desktop.Rating.AsyncOperations
{
    public interface ILoadCommoditiesAsyncOperation
    {
        List<Commodity> Commodities { get; set; }
        Task LoadCommodities();
    }
}
