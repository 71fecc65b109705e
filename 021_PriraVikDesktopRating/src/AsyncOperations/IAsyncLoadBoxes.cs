/*
 * Contract for an operation that loads box items asynchronously and exposes them through a list
 * property.
 */
using PriraVik.Desktop.Rating.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PriraVik.Desktop.Rating.AsyncOperations
{
    public interface IAsyncLoadBoxes
    {
        Task LoadBoxes();
        List<RatingPackageBoxItem> _RatingPackageList { get; set; }
    }
}
