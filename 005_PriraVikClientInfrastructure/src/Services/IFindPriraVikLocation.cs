/*
 * Takes a hold-at-location request and returns the reply with its locations.
 */
using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.Services
{
    public interface IFindPriraVikLocation
    {
        PriraVikHoldAtLocationReply FindLocations(PriraVikHoldAtLocationRequest r);
    }
}
