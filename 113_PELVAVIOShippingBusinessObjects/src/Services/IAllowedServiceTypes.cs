/*
 * Exposes three get-only lists, one of allowed offerings and two of blocked items; callers can
 * still change the lists' contents.
 */
using System.Collections.Generic;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public interface IAllowedServiceTypes
    {       
        List<PELVAVIOServiceOfferings> AllowedTypes { get; }
        List<SpecialServiceTypes> BlockedSpecialServices { get; }
        List<PELVAVIOServiceType> BlockedServiceTypes { get; }
    }
}
