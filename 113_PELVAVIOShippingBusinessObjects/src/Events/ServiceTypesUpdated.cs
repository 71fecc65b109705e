/*
 * Prism event whose payload is a list of PELVAVIOServiceOfferings published to subscribers.
 */
using Microsoft.Practices.Prism.Events;
using System.Collections.Generic;

namespace PELVAVIO.Shipping.BusinessObjects.Events
{
    public class ServiceTypesUpdated : CompositePresentationEvent<List<PELVAVIOServiceOfferings>>
    {
    }
}
