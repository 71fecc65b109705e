/*
 * Declares an asynchronous post of a Device to a given URL that returns a success flag.
 */
using PriraVik.BusinessObjects;
using PriraVik.Reporting.Service.BusinessObjects;
using System.Threading.Tasks;

#pragma warning disable CS1591
#pragma warning disable IDE1006 // Naming Styles



namespace PriraVik.Reporting.Service
{
    public interface ICloudCommunicationService
    {
        Task<bool> PostDevice(Device device, string URL);
    }
}
