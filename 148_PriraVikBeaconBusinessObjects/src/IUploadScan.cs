/*
 * Contract for a service that processes one uploaded scan request into a reply.
 */
using PriraVik.Beacon.BusinessObjects;

namespace PriraVik.Beacon.BusinessObjects
{
    public interface IUploadScan
    {
        UploadScanReply ProcessScan(UploadScanRequest req);
    }
}
